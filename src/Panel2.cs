/*
 * Holds a panel's zoom, rotation, position, scale settings, captions and element nodes, plus
 * hidden and pinned flags that XmlSerializer skips. The constructor builds the nested position and
 * scale objects as well as both lists. Callers can therefore read Scale.ScaleX or add to Elements
 * on a new panel without a null check. Zoom starts at 1.0 and rotation at 0.0.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor
{
	public class Panel2 : Shape2
	{
		private double _zoom;
		private bool _isHidden;
		private double _rotation;
		private bool _isPinned;
		private NodeVariant08 _position;
		private ScaleSettings _scale;
		private List<string> _captions;
		private List<Node> _elements;

		public Panel2()
		{
			this._elements = new List<Node>();
			this._captions = new List<string>();
			this._scale = new ScaleSettings();
			this._position = new NodeVariant08();
			this._zoom = 1.0;
			this._rotation = 0.0;
		}

		public double Zoom
		{
			get { return this._zoom; }
			set { this._zoom = value; }
		}
		/// <summary>
		/// Skipped by XmlSerializer along with IsPinned, so both flags are false after a load.
		/// </summary>
		[XmlIgnore]
		public bool IsHidden
		{
			get { return this._isHidden; }
			set { this._isHidden = value; }
		}
		public double Rotation
		{
			get { return this._rotation; }
			set { this._rotation = value; }
		}
		[XmlIgnore]
		public bool IsPinned
		{
			get { return this._isPinned; }
			set { this._isPinned = value; }
		}
		public NodeVariant08 Position
		{
			get { return this._position; }
			set { this._position = value; }
		}
		public ScaleSettings Scale
		{
			get { return this._scale; }
			set { this._scale = value; }
		}
		public List<string> Captions
		{
			get { return this._captions; }
			set { this._captions = value; }
		}
		public List<Node> Elements
		{
			get { return this._elements; }
			set { this._elements = value; }
		}
	}
}
