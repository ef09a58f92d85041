/*
 * Holds option flags and alias and source lists for a shape. IsEnabled and IsExpanded start true.
 * IsCollapsed and IsFrozen start false and are kept out of XML, so they reset to false on every
 * load while the other two persist.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor
{
	public class Options : Shape2
	{
		private bool _isEnabled;
		private bool _isCollapsed;
		private bool _isExpanded;
		private bool _isFrozen;
		private List<string> _aliases;
		private List<Node> _sources;

		public Options()
		{
			_sources = new List<Node>();
			_aliases = new List<string>();
			// Both start true, and a loaded instance keeps true unless its XML holds another
			// value.
			_isEnabled = true;
			_isExpanded = true;
		}

		public bool IsEnabled
		{
			get { return this._isEnabled; }
			set { this._isEnabled = value; }
		}
		[XmlIgnore]
		public bool IsCollapsed
		{
			get { return this._isCollapsed; }
			set { this._isCollapsed = value; }
		}
		public bool IsExpanded
		{
			get { return this._isExpanded; }
			set { this._isExpanded = value; }
		}
		[XmlIgnore]
		public bool IsFrozen
		{
			get { return this._isFrozen; }
			set { this._isFrozen = value; }
		}
		public List<string> Aliases
		{
			get { return this._aliases; }
			set { this._aliases = value; }
		}
		public List<Node> Sources
		{
			get { return this._sources; }
			set { this._sources = value; }
		}
	}
}
