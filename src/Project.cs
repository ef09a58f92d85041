/*
 * Aggregates one instance of each content type: main panel, outline, border, options, picture and
 * document. It also holds name and item lists. The constructor creates all eight members, so a new
 * project is a complete tree of default objects. Each setter swaps in a whole sub-object, and
 * assigning null leaves that slot empty for any caller that reads it.
 */
using System.Collections.Generic;

namespace AliasEditor
{
	public class Project : NodeVariant41
	{
		private Panel2 _mainPanel;
		private Outline _outline;
		private Border _border;
		private Options _options;
		private Image2 _picture;
		private Document2 _document;
		private List<string> _names;
		private List<Node> _items;

		public Project()
		{
			_items = new List<Node>();
			_names = new List<string>();
			_document = new Document2();
			_picture = new Image2();
			_options = new Options();
			_border = new Border();
			_outline = new Outline();
			_mainPanel = new Panel2();
		}

		public Panel2 MainPanel
		{
			get { return this._mainPanel; }
			set { this._mainPanel = value; }
		}
		public Outline Outline
		{
			get { return this._outline; }
			set { this._outline = value; }
		}
		public Border Border
		{
			get { return this._border; }
			set { this._border = value; }
		}
		public Options Options
		{
			get { return this._options; }
			set { this._options = value; }
		}
		public Image2 Picture
		{
			get { return this._picture; }
			set { this._picture = value; }
		}
		public Document2 Document
		{
			get { return this._document; }
			set { this._document = value; }
		}
		public List<string> Names
		{
			get { return this._names; }
			set { this._names = value; }
		}
		public List<Node> Items
		{
			get { return this._items; }
			set { this._items = value; }
		}
	}
}
