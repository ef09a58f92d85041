/*
 * Adapts a LicenseRecord to the framework License type, reporting the record's key and releasing
 * the record on disposal.
 */
namespace AliasEditor
{
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	[ComVisible(false)]
	internal class WrappedLicense : License
	{
		public WrappedLicense(LicenseRecord record)
		{
			this.record = record;
		}

		public override string LicenseKey
		{
			get
			{
				return this.record.Key;
			}
		}

		public override void Dispose()
		{
			this.record.Release();
		}

		/// <summary>
		/// Returns the wrapped record itself, the same instance that Dispose releases.
		/// </summary>
		public LicenseRecord Handle
		{
			get
			{
				return this.record;
			}
		}

		private LicenseRecord record;
	}
}
