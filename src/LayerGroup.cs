/*
 * Groups entities together with labels and plain nodes. Because Layer and LayerGroup both derive
 * from Entity, Members can hold layers and nested groups alike.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Xml.Serialization;

namespace AliasEditor
{
	[Serializable]
	public class LayerGroup : Entity
	{
		public LayerGroup()
		{
			this.elements = new List<Node>();
			this.labels = new List<string>();
			this.members = new List<Entity>();
		}

		public List<Entity> Members
		{
			get
			{
				return this.members;
			}
			// The setter stores the given list itself, so later changes to the caller's list show
			// up here, and null is accepted.
			set
			{
				this.members = value;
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

		private List<Entity> members;

		private List<string> labels;

		private List<Node> elements;
	}
}
