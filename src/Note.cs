/*
 * A node carrying a title, body text, a tag list and child nodes. The constructor creates both
 * lists, while title and body start null until they are set.
 */
using System.Collections.Generic;

namespace AliasEditor
{
	public class Note : Node
	{
		private string _title;
		private string _body;
		private List<string> _tags;
		private List<Node> _children;

		public Note()
		{
			this._children = new List<Node>();
			this._tags = new List<string>();
		}

		public string Title
		{
			get { return this._title; }
			set { this._title = value; }
		}
		public string Body
		{
			get { return this._body; }
			set { this._body = value; }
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
