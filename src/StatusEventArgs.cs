/*
 * An operation's outcome: whether it succeeded, and the text describing it.
 */
using System;

namespace AliasEditor
{
    public class StatusEventArgs : EventArgs
	{
		public bool Succeeded;

		public string Text;
	}
}
