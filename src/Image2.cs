/*
 * Stores an image's raw content, preview bytes, caption, compression mode, and label and part
 * lists. The crop rectangle and lock flag are kept out of XML. The constructor creates both lists
 * and starts with no compression. Content, preview and caption start null until they are assigned.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor
{
	public class Image2 : Container
	{
		private byte[] _content;
		private CropRect _crop;
		private byte[] _preview;
		private string _caption;
		private CompressionMode2 _compression;
		private bool _isLocked;
		private List<string> _labels;
		private List<Node> _parts;

		public Image2()
		{
			this._parts = new List<Node>();
			this._labels = new List<string>();
			this._compression = CompressionMode2.None;
		}

		[XmlChoiceIdentifier("ItemElementName")]
		public byte[] Content
		{
			get { return this._content; }
			set { this._content = value; }
		}
		/// <summary>
		/// Excluded from XML, so a crop set at runtime is lost when the image is saved and
		/// reloaded, and IsLocked likewise comes back false.
		/// </summary>
		[XmlIgnore]
		public CropRect Crop
		{
			get { return this._crop; }
			set { this._crop = value; }
		}
		public byte[] Preview
		{
			get { return this._preview; }
			set { this._preview = value; }
		}
		public string Caption
		{
			get { return this._caption; }
			set { this._caption = value; }
		}
		public CompressionMode2 Compression
		{
			get { return this._compression; }
			set { this._compression = value; }
		}
		[XmlIgnore]
		public bool IsLocked
		{
			get { return this._isLocked; }
			set { this._isLocked = value; }
		}
		public List<string> Labels
		{
			get { return this._labels; }
			set { this._labels = value; }
		}
		public List<Node> Parts
		{
			get { return this._parts; }
			set { this._parts = value; }
		}
	}
}
