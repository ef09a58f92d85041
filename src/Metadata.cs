/*
 * A titled node holding named text entries and a list of arbitrary extra objects. Both lists start
 * empty and Title starts null.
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
	public class Metadata : Node
	{
		public Metadata()
		{
			this.extras = new List<object>();
			this.entries = new List<NamedText>();
		}

		public List<NamedText> Entries
		{
			get
			{
				return this.entries;
			}
			set
			{
				this.entries = value;
			}
		}

		/// <summary>
		/// The setters store the given lists by reference and accept null.
		/// </summary>
		public List<object> Extras
		{
			get
			{
				return this.extras;
			}
			set
			{
				this.extras = value;
			}
		}

		public string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				this.title = value;
			}
		}

		private List<NamedText> entries;

		private List<object> extras;

		private string title;
	}
}
