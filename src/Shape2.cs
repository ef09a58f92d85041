/*
 * Defines the two abstract bases of the shape hierarchy. Container gives derived nodes tag strings
 * and child nodes. Shape2 adds raw data bytes, a kind, a dirty flag kept out of XML, and label and
 * link lists. The XmlInclude attributes register the subclasses, so XmlSerializer can write and
 * read them where a member is typed as the base, naming the actual subtype through xsi:type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor
{
	[XmlInclude(typeof(Outline))]
	[XmlInclude(typeof(Panel2))]
	[XmlInclude(typeof(Options))]
	[XmlInclude(typeof(Border))]
	public abstract class Shape2 : Container
	{
		private byte[] _data;
		private ShapeKind _kind;
		private bool _isDirty;
		private List<string> _labels;
		private List<Node> _links;

		public Shape2()
		{
			this._links = new List<Node>();
			this._labels = new List<string>();
			this._kind = ShapeKind.None;
		}

		public byte[] Data
		{
			get { return this._data; }
			set { this._data = value; }
		}
		public ShapeKind Kind
		{
			get { return this._kind; }
			set { this._kind = value; }
		}
		/// <summary>
		/// Not serialized, so a shape always reads back as not dirty.
		/// </summary>
		[XmlIgnore]
		public bool IsDirty
		{
			get { return this._isDirty; }
			set { this._isDirty = value; }
		}
		public List<string> Labels
		{
			get { return this._labels; }
			set { this._labels = value; }
		}
		public List<Node> Links
		{
			get { return this._links; }
			set { this._links = value; }
		}
	}

	[XmlInclude(typeof(Border))]
	[XmlInclude(typeof(Outline))]
	[XmlInclude(typeof(Panel2))]
	[XmlInclude(typeof(Options))]
	[XmlInclude(typeof(Document2))]
	[XmlInclude(typeof(Image2))]
	[XmlInclude(typeof(Shape2))]
	public abstract class Container : Node
	{
		private List<string> _tags;
		private List<Node> _children;

		public Container()
		{
			this._children = new List<Node>();
			this._tags = new List<string>();
		}

		public List<string> Tags
		{
			get { return this._tags; }
			set { this._tags = value; }
		}
		public List<Node> Children
		{
			get { return this._children; }
			set { this._children = value; }
		}
	}
}
