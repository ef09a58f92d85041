/*
 * A sized geometry with a width, a height and a drawing mode, adding its own labels and part nodes
 * beside the tags and children inherited from Geometry. Feature2 creates one for each new feature,
 * and the base constructor sets the coordinate bounds before this constructor runs.
 */
using SharpKml.Engine;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Device.Location;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Xml.Serialization;

namespace AliasEditor
{
	[Serializable]
	public class Shape : Geometry
	{
		public Shape()
		{
			this.parts = new List<Node>();
			this.labels = new List<string>();
			// Width and height start at 0, and while their Specified flags are false they are not
			// written to XML.
			this.width = 0.0;
			this.height = 0.0;
			this.mode = Mode.Default;
		}

		public double Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.width = value;
			}
		}

		[XmlIgnore]
		public bool WidthSpecified
		{
			get
			{
				return this.widthSpecified;
			}
			set
			{
				this.widthSpecified = value;
			}
		}

		public double Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.height = value;
			}
		}

		[XmlIgnore]
		public bool HeightSpecified
		{
			get
			{
				return this.heightSpecified;
			}
			set
			{
				this.heightSpecified = value;
			}
		}

		public Mode Mode
		{
			get
			{
				return this.mode;
			}
			set
			{
				this.mode = value;
			}
		}

		public List<string> Labels
		{
			get
			{
				return this.labels;
			}
			set
			{
				this.labels = value;
			}
		}

		public List<Node> Parts
		{
			get
			{
				return this.parts;
			}
			set
			{
				this.parts = value;
			}
		}

		private double width;

		private bool widthSpecified;

		private double height;

		private bool heightSpecified;

		private Mode mode;

		private List<string> labels;

		private List<Node> parts;
	}
}
