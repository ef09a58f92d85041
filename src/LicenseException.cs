/*
 * Defines an exception that carries only a caller-supplied message.
 */
namespace AliasEditor
{
	using System;

	internal class LicenseException : Exception
	{
		internal LicenseException(string message) : base(message)
		{
		}
	}
}
