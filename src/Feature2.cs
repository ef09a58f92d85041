/*
 * Holds a feature's shape, region, tags and child nodes as plain read-write properties for XML and
 * binary serialization. The constructor gives every member a fresh empty instance, so a newly
 * built feature has no null members.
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
	public class Feature2 : Node
	{
		public Feature2()
		{
			this.children = new List<Node>();
			this.tags = new List<string>();
			this.region = new Region();
			// Shape's base constructor runs first, so this shape also gets the default coordinate
			// bounds and its own empty lists.
			this.shape = new Shape();
		}

		public Shape Shape
		{
			get
			{
				return this.shape;
			}
			set
			{
				this.shape = value;
			}
		}

		public Region Region
		{
			get
			{
				return this.region;
			}
			set
			{
				this.region = value;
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

		private Shape shape;

		private Region region;

		private List<string> tags;

		private List<Node> children;
	}
}
