/*
 * A label paired with a text value. XmlText makes Text the element's inner text rather than a
 * child element, while Label is written as a child element.
 */
using System;
using System.CodeDom;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Xml;
using System.Xml.Serialization;

namespace AliasEditor
{
	[Serializable]
	public class NamedText
	{
		public NamedText()
		{
		}

		public string Label
		{
			get
			{
				return this.label;
			}
			set
			{
				this.label = value;
			}
		}

		[XmlText]
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}

		private string label;

		private string text;
	}
}
