/*
 * Describes an outline shape: a line thickness starting at 1.0, a dash flag kept out of XML, and
 * pattern strings and anchor nodes in lists the constructor creates.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor
{
	public class Outline : Shape2
	{
		private double _thickness;
		private bool _isDashed;
		private List<string> _patterns;
		private List<Node> _anchors;

		public Outline()
		{
			_anchors = new List<Node>();
			_patterns = new List<string>();
			_thickness = 1.0;
		}

		public double Thickness
		{
			get { return this._thickness; }
			set { this._thickness = value; }
		}
		/// <summary>
		/// Not serialized, so this flag is false after every load.
		/// </summary>
		[XmlIgnore]
		public bool IsDashed
		{
			get { return this._isDashed; }
			set { this._isDashed = value; }
		}
		public List<string> Patterns
		{
			get { return this._patterns; }
			set { this._patterns = value; }
		}
		public List<Node> Anchors
		{
			get { return this._anchors; }
			set { this._anchors = value; }
		}
	}
}
