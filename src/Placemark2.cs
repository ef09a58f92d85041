/*
 * A named placemark node with a style, a palette value, tags and child nodes. It starts with
 * Style2.Default and empty lists, and its Hidden flag is not serialized.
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
	public class Placemark2 : Node
	{
		public Placemark2()
		{
			this.children = new List<Node>();
			this.tags = new List<string>();
			this.style = Style2.Default;
		}

		public Style2 Style
		{
			get
			{
				return this.style;
			}
			set
			{
				this.style = value;
			}
		}

		/// <summary>
		/// XmlIgnore keeps Hidden out of the XML, so a placemark read back from XML always has
		/// Hidden false.
		/// </summary>
		[XmlIgnore]
		public bool Hidden
		{
			get
			{
				return this.hidden;
			}
			set
			{
				this.hidden = value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		/// <summary>
		/// Palette has no default and holds its type's default value until set.
		/// </summary>
		public NodeVariant41 Palette
		{
			get
			{
				return this.palette;
			}
			set
			{
				this.palette = value;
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

		private Style2 style;

		private bool hidden;

		private string name;

		private NodeVariant41 palette;

		private List<string> tags;

		private List<Node> children;
	}
}
