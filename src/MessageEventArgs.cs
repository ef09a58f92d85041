/*
 * One posted message: its category plus either a radio response or a status.
 */
using System;

namespace AliasEditor
{
    public class MessageEventArgs : EventArgs
	{
		public MessageCategory Category;

		public ResponseEventArgs Radio;

		public StatusEventArgs Status;
	}
}
