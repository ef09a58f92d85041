/*
 * Describes a named layer with visibility, a drawing mode, tags and child nodes. New layers start
 * hidden, with Mode.Default and empty lists.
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
	public class Layer : Entity
	{
		public Layer()
		{
			this.children = new List<Node>();
			this.tags = new List<string>();
			this.visible = false;
			this.mode = Mode.Default;
		}

		public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				this.visible = value;
			}
		}

		/// <summary>
		/// Dirty is excluded from XML, so it is not saved, and a layer read back from XML starts
		/// with Dirty false whatever it was when written.
		/// </summary>
		[XmlIgnore]
		public bool Dirty
		{
			get
			{
				return this.dirty;
			}
			set
			{
				this.dirty = value;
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

		/// <summary>
		/// Name has no default and stays null until set.
		/// </summary>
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

		private bool visible;

		private bool dirty;

		private Mode mode;

		private string name;

		private List<string> tags;

		private List<Node> children;
	}
}
