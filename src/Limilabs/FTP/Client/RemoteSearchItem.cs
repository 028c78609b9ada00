/*
 * Describes one item found by a remote search: its FtpItem, the remote folder holding it, whether
 * it is a folder, its size for files, and the chain of local subfolders that mirrors its position
 * under the search root. Instances come only from the two internal factory methods. GetRemotePath
 * joins the folder and name on the server side. GetLocalPath places the item under a caller-given
 * local folder and throws if the result would land outside that folder.
 */
using System.IO;
using System.Linq;

namespace Limilabs.FTP.Client
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class RemoteSearchItem
	{
		private string[] localSubfolders;

		private FtpItem ftpItem;

		private string remoteFolder;

		private bool isFolder;

		private long size;

		public FtpItem FtpItem
		{
			get
			{
				return this.ftpItem;
			}
			private set
			{
				this.ftpItem = value;
			}
		}

		public string RemoteFolder
		{
			get
			{
				return this.remoteFolder;
			}
			private set
			{
				this.remoteFolder = value;
			}
		}

		public bool IsFolder
		{
			get
			{
				return this.isFolder;
			}
			private set
			{
				this.isFolder = value;
			}
		}

		internal long Size
		{
			get
			{
				return this.size;
			}
			private set
			{
				this.size = value;
			}
		}

		/// <summary>
		/// Folder items leave Size at its default of 0.
		/// </summary>
		internal static RemoteSearchItem CreateFolder(string[] subfolders, string folder, FtpItem item)
		{
			return new RemoteSearchItem
			{
				FtpItem = item,
				RemoteFolder = folder,
				IsFolder = true,
				localSubfolders = subfolders
			};
		}

		internal static RemoteSearchItem CreateFile(string[] subfolders, string folder, FtpItem item, long fileSize)
		{
			return new RemoteSearchItem
			{
				FtpItem = item,
				RemoteFolder = folder,
				IsFolder = false,
				Size = fileSize,
				localSubfolders = subfolders
			};
		}

		public string GetRemotePath()
		{
			return FtpPath.Combine(this.RemoteFolder, this.FtpItem.Name);
		}

		public string GetLocalPath(string localFolder)
		{
			// Joins the subfolders into one segment, places it under localFolder, then appends the
			// item name.
			string path = Path.Combine(Path.Combine(localFolder, string.Join(StringDecryptor.Decrypt(""), this.localSubfolders)), this.FtpItem.Name);
			// A null or empty localFolder is anchored to the current directory, so both sides of
			// the containment check are full paths.
			string root = Path.GetFullPath(string.IsNullOrEmpty(localFolder) ? Directory.GetCurrentDirectory() : localFolder);
			// The trailing separator stops a sibling such as /data2 from passing a prefix check
			// against /data.
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), System.StringComparison.Ordinal))
			{
				root += Path.DirectorySeparatorChar;
			}
			string fullPath = Path.GetFullPath(path);
			// The comparison ignores case. Names whose .. segments climb above the root fail here.
			if (!fullPath.StartsWith(root, System.StringComparison.OrdinalIgnoreCase))
			{
				throw new System.ArgumentException("Remote item path resolves outside of the local folder.", "localFolder");
			}
			// Returns the combined path rather than fullPath, so a relative localFolder gives a
			// relative result.
			return path;
		}
	}
}
