/*
 * Describes a reference node by a target, a description and a second label string, with a list of
 * untyped detail objects. Only Details is created in the constructor, so the three strings stay
 * null until set.
 */
using SharpKml.Base;
using SharpKml.Engine;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Xml.Serialization;

namespace AliasEditor
{
	[Serializable]
	public class Reference2 : Node
	{
		public Reference2()
		{
			this.details = new List<object>();
		}

		public string Target
		{
			get
			{
				return this.target;
			}
			set
			{
				this.target = value;
			}
		}

		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}

		/// <summary>
		/// The setter replaces the list reference outright, and items in the old list are not
		/// carried over.
		/// </summary>
		public List<object> Details
		{
			get
			{
				return this.details;
			}
			set
			{
				this.details = value;
			}
		}

		public string Label2
		{
			get
			{
				return this.label2;
			}
			set
			{
				this.label2 = value;
			}
		}

		private string target;

		private string description;

		private List<object> details;

		private string label2;
	}
}
