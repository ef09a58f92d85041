/*
 * Holds X and Y bounds, each with a Specified flag that governs whether XmlSerializer writes the
 * value, along with notes and child nodes. Feature2 builds one of these for each new feature, and
 * the defaults below apply until a caller changes them.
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
	public class Region : Node
	{
		public Region()
		{
			this.children = new List<Node>();
			this.notes = new List<string>();
			// Starting values are MinX 0, MaxX -1, MinY 0 and MaxY 0. With every Specified flag
			// false, none of these four values is written to XML.
			this.minX = 0.0;
			this.maxX = -1.0;
			this.minY = 0.0;
			this.maxY = 0.0;
		}

		public double MinX
		{
			get
			{
				return this.minX;
			}
			set
			{
				this.minX = value;
			}
		}

		/// <summary>
		/// When XML is read, XmlSerializer sets this true if a MinX element is present. If the
		/// element is absent, the flag stays false and MinX keeps its constructor value.
		/// </summary>
		[XmlIgnore]
		public bool MinXSpecified
		{
			get
			{
				return this.minXSpecified;
			}
			set
			{
				this.minXSpecified = value;
			}
		}

		public double MaxX
		{
			get
			{
				return this.maxX;
			}
			set
			{
				this.maxX = value;
			}
		}

		[XmlIgnore]
		public bool MaxXSpecified
		{
			get
			{
				return this.maxXSpecified;
			}
			set
			{
				this.maxXSpecified = value;
			}
		}

		public double MinY
		{
			get
			{
				return this.minY;
			}
			set
			{
				this.minY = value;
			}
		}

		[XmlIgnore]
		public bool MinYSpecified
		{
			get
			{
				return this.minYSpecified;
			}
			set
			{
				this.minYSpecified = value;
			}
		}

		public double MaxY
		{
			get
			{
				return this.maxY;
			}
			set
			{
				this.maxY = value;
			}
		}

		[XmlIgnore]
		public bool MaxYSpecified
		{
			get
			{
				return this.maxYSpecified;
			}
			set
			{
				this.maxYSpecified = value;
			}
		}

		public List<string> Notes
		{
			get
			{
				return this.notes;
			}
			set
			{
				this.notes = value;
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

		private double minX;

		private bool minXSpecified;

		private double maxX;

		private bool maxXSpecified;

		private double minY;

		private bool minYSpecified;

		private double maxY;

		private bool maxYSpecified;

		private List<string> notes;

		private List<Node> children;
	}
}
