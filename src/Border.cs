/*
 * Data class for a bordered shape: a width, a rounding flag kept out of XML, and string and node
 * lists, all created by the constructor so a new instance has no null members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor
{
	public class Border : Shape2
	{
		private double _width;
		private bool _isRounded;
		private List<string> _styles;
		private List<Node> _layers;

		public Border()
		{
			_layers = new List<Node>();
			_styles = new List<string>();
			// When XML is read back and has no Width element, the width stays 1.0.
			_width = 1.0;
		}

		public double Width
		{
			get { return this._width; }
			set { this._width = value; }
		}
		[XmlIgnore]
		public bool IsRounded
		{
			get { return this._isRounded; }
			set { this._isRounded = value; }
		}
		public List<string> Styles
		{
			get { return this._styles; }
			set { this._styles = value; }
		}
		public List<Node> Layers
		{
			get { return this._layers; }
			set { this._layers = value; }
		}
	}
}
