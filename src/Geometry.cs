/*
 * Abstract base for shapes and markers that keeps minimum and maximum longitude and latitude, plus
 * tags and child nodes. Each bound is paired with a flag that tells XmlSerializer whether to write
 * that value. XmlInclude names the two subclasses, so a member typed as Geometry can be written
 * and read back as either one.
 */
using SharpKml.Base;
using SharpKml.Engine;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Xml.Serialization;

namespace AliasEditor
{
	[Serializable]
	[XmlInclude(typeof(Shape))]
	[XmlInclude(typeof(Marker))]
	public abstract class Geometry : Node
	{
		public Geometry()
		{
			this.children = new List<Node>();
			this.tags = new List<string>();
			// The bounds start at -180 to 180 on both axes. The matching Specified flags start
			// false, so these defaults are left out of the XML until a caller sets a flag.
			this.maxLongitude = 180.0;
			this.minLongitude = -180.0;
			this.maxLatitude = 180.0;
			this.minLatitude = -180.0;
		}

		public double MaxLongitude
		{
			get
			{
				return this.maxLongitude;
			}
			set
			{
				this.maxLongitude = value;
			}
		}

		/// <summary>
		/// This follows XmlSerializer's Specified pattern: while the flag is false, MaxLongitude is
		/// not written, and when reading, the serializer sets it true if the element is present.
		/// XmlIgnore keeps the flag itself out of the XML.
		/// </summary>
		[XmlIgnore]
		public bool MaxLongitudeSpecified
		{
			get
			{
				return this.maxLongitudeSpecified;
			}
			set
			{
				this.maxLongitudeSpecified = value;
			}
		}

		public double MinLongitude
		{
			get
			{
				return this.minLongitude;
			}
			set
			{
				this.minLongitude = value;
			}
		}

		[XmlIgnore]
		public bool MinLongitudeSpecified
		{
			get
			{
				return this.minLongitudeSpecified;
			}
			set
			{
				this.minLongitudeSpecified = value;
			}
		}

		public double MaxLatitude
		{
			get
			{
				return this.maxLatitude;
			}
			set
			{
				this.maxLatitude = value;
			}
		}

		[XmlIgnore]
		public bool MaxLatitudeSpecified
		{
			get
			{
				return this.maxLatitudeSpecified;
			}
			set
			{
				this.maxLatitudeSpecified = value;
			}
		}

		public double MinLatitude
		{
			get
			{
				return this.minLatitude;
			}
			set
			{
				this.minLatitude = value;
			}
		}

		[XmlIgnore]
		public bool MinLatitudeSpecified
		{
			get
			{
				return this.minLatitudeSpecified;
			}
			set
			{
				this.minLatitudeSpecified = value;
			}
		}

		public List<string> Tags
		{
			get
			{
				return this.tags;
			}
			set
			{
				this.tags = value;
			}
		}

		public List<Node> Children
		{
			get
			{
				return this.children;
			}
			set
			{
				this.children = value;
			}
		}

		private double maxLongitude;

		private bool maxLongitudeSpecified;

		private double minLongitude;

		private bool minLongitudeSpecified;

		private double maxLatitude;

		private bool maxLatitudeSpecified;

		private double minLatitude;

		private bool minLatitudeSpecified;

		private List<string> tags;

		private List<Node> children;
	}
}
