/*
 * Carries progress figures for one transfer event: bytes transferred so far, the expected total
 * and a separate Transferred count. Percentage is derived from the first two, and only the library
 * can construct instances.
 */
namespace Limilabs.FTP.Client
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ProgressEventArgs : System.EventArgs
	{
		private long totalBytesTransferred;

		private long totalBytesToTransfer;

		private long transferred;

		public long TotalBytesTransferred
		{
			get
			{
				return this.totalBytesTransferred;
			}
			private set
			{
				this.totalBytesTransferred = value;
			}
		}

		public long TotalBytesToTransfer
		{
			get
			{
				return this.totalBytesToTransfer;
			}
			private set
			{
				this.totalBytesToTransfer = value;
			}
		}

		public long Transferred
		{
			get
			{
				return this.transferred;
			}
			set
			{
				this.transferred = value;
			}
		}

		/// <summary>
		/// Percentage returns -1 for a negative total and 100 for a zero total. Otherwise it uses
		/// float division, so 250 of 1000 gives 25. Results above 100 are clamped, so 1200 of 1000
		/// gives 100.
		/// </summary>
		public long Percentage
		{
			get
			{
				if (this.TotalBytesToTransfer < 0)
				{
					return -1;
				}
				if (this.TotalBytesToTransfer == 0)
				{
					return 100;
				}
				int percentage = (int)(this.TotalBytesTransferred * 100f / this.TotalBytesToTransfer);
				return (percentage > 100) ? 100 : percentage;
			}
		}

		/// <summary>
		/// The two totals are fixed once constructed, while Transferred keeps a public setter.
		/// </summary>
		internal ProgressEventArgs(long totalBytesTransferred, long totalBytesToTransfer, long transferred)
		{
			this.TotalBytesTransferred = totalBytesTransferred;
			this.TotalBytesToTransfer = totalBytesToTransfer;
			this.Transferred = transferred;
		}
	}
}
