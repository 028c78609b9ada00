/*
 * Progress data for a batch of file transfers: files done, files to do, total bytes and the
 * current file. Only the internal constructor sets these values, and Percentage is derived from
 * them.
 */
using System;
using System.Runtime.InteropServices;

namespace Limilabs.FTP.Client
{
	[ComVisible(true)]
	public class BatchProgressEventArgs : EventArgs
	{
		private string currentFile;

		private long totalFilesTransferred;

		private long totalFilesToTransfer;

		private long totalBytesToTransfer;

		public string CurrentFile { get { return this.currentFile; } private set { this.currentFile = value; } }

		public long TotalFilesTransferred { get { return this.totalFilesTransferred; } private set { this.totalFilesTransferred = value; } }

		public long TotalFilesToTransfer { get { return this.totalFilesToTransfer; } private set { this.totalFilesToTransfer = value; } }

		public long TotalBytesToTransfer { get { return this.totalBytesToTransfer; } private set { this.totalBytesToTransfer = value; } }

		/// <summary>
		/// The percentage is based on file counts, not bytes. A negative total gives -1 and a total
		/// of zero gives 100. Otherwise the ratio is computed in float, truncated and capped at
		/// 100; for example, 3 of 8 files gives 300/8 = 37.5, which is returned as 37.
		/// </summary>
		public long Percentage
		{
			get
			{
				if (this.TotalFilesToTransfer < 0)
				{
					return -1;
				}
				if (this.TotalFilesToTransfer == 0)
				{
					return 100;
				}
				int percentage = (int)(this.TotalFilesTransferred * 100f / this.TotalFilesToTransfer);
				if (percentage <= 100)
				{
					return percentage;
				}
				return 100;
			}
		}

		internal BatchProgressEventArgs(long totalFilesTransferred, long totalFilesToTransfer, long totalBytesToTransfer, string currentFile)
		{
			this.TotalBytesToTransfer = totalBytesToTransfer;
			this.TotalFilesTransferred = totalFilesTransferred;
			this.TotalFilesToTransfer = totalFilesToTransfer;
			this.CurrentFile = currentFile;
		}
	}
}
