/*
 * Holds a document's layout priority, thumbnail bytes, notes, column count, keywords and blocks,
 * plus two runtime-only flags that are kept out of XML. The constructor creates every list, sets
 * low priority and sets two columns. An instance read back from XML therefore keeps those values
 * for any element the input leaves out.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor
{
	public class Document2 : Container
	{
		private Priority _layout;
		private bool _isVisible;
		private byte[] _thumbnail;
		private List<Note> _notes;
		private int _columnCount;
		private bool _isReadOnly;
		private List<string> _keywords2;
		private List<Node> _blocks;

		public Document2()
		{
			this._blocks = new List<Node>();
			this._keywords2 = new List<string>();
			this._notes = new List<Note>();
			this._layout = Priority.LowPriority;
			this._columnCount = 2;
		}

		public Priority Layout
		{
			get { return this._layout; }
			set { this._layout = value; }
		}
		/// <summary>
		/// XmlSerializer never writes or reads this flag or IsReadOnly, so both are false after
		/// every load.
		/// </summary>
		[XmlIgnore]
		public bool IsVisible
		{
			get { return this._isVisible; }
			set { this._isVisible = value; }
		}
		public byte[] Thumbnail
		{
			get { return this._thumbnail; }
			set { this._thumbnail = value; }
		}
		public List<Note> Notes
		{
			get { return this._notes; }
			set { this._notes = value; }
		}
		public int ColumnCount
		{
			get { return this._columnCount; }
			set { this._columnCount = value; }
		}
		[XmlIgnore]
		public bool IsReadOnly
		{
			get { return this._isReadOnly; }
			set { this._isReadOnly = value; }
		}
		public List<string> Keywords2
		{
			get { return this._keywords2; }
			set { this._keywords2 = value; }
		}
		public List<Node> Blocks
		{
			get { return this._blocks; }
			set { this._blocks = value; }
		}
	}
}
