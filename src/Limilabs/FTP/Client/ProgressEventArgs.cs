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

		public long Percentage
		{
			get
			{
				if (this.TotalBytesToTransfer < 0L)
				{
					return -1L;
				}
				if (this.TotalBytesToTransfer == 0L)
				{
					return 100L;
				}
				int num = (int)((float)this.TotalBytesTransferred * 100f / (float)this.TotalBytesToTransfer);
				return (num > 100) ? 100 : num;
			}
		}

		internal ProgressEventArgs(long totalBytesTransferred, long totalBytesToTransfer, long transferred)
		{
			this.TotalBytesTransferred = totalBytesTransferred;
			this.TotalBytesToTransfer = totalBytesToTransfer;
			this.Transferred = transferred;
		}
	}
}
