/*
 * A point geometry with a radius, whose flag decides whether XmlSerializer writes it, plus its own
 * labels and element nodes.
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
	public class Marker : Geometry
	{
		public Marker()
		{
			// These lists are separate from the Tags and Children inherited from Geometry, whose
			// constructor has already run and created those.
			this.elements = new List<Node>();
			this.labels = new List<string>();
			this.radius = 0.0;
		}

		public double Radius
		{
			get
			{
				return this.radius;
			}
			set
			{
				this.radius = value;
			}
		}

		/// <summary>
		/// Radius starts at 0 and is left out of the XML while this flag is false.
		/// </summary>
		[XmlIgnore]
		public bool RadiusSpecified
		{
			get
			{
				return this.radiusSpecified;
			}
			set
			{
				this.radiusSpecified = value;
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

		public List<Node> Elements
		{
			get
			{
				return this.elements;
			}
			set
			{
				this.elements = value;
			}
		}

		private double radius;

		private bool radiusSpecified;

		private List<string> labels;

		private List<Node> elements;
	}
}
