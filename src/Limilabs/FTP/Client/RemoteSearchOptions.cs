using System;

namespace Limilabs.FTP.Client
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class RemoteSearchOptions
	{
		private __00___00 folderMatcher;

		private __00___00 fileMatcher;

		private bool recursive;

		private SearchSymlinkAction symlinkAction;

		internal __00___00 FolderMatcher
		{
			get
			{
				return this.folderMatcher;
			}
			private set
			{
				this.folderMatcher = value;
			}
		}

		internal __00___00 FileMatcher
		{
			get
			{
				return this.fileMatcher;
			}
			private set
			{
				this.fileMatcher = value;
			}
		}

		public bool Recursive
		{
			get
			{
				return this.recursive;
			}
			set
			{
				this.recursive = value;
			}
		}

		public SearchSymlinkAction SymlinkAction
		{
			get
			{
				return this.symlinkAction;
			}
			set
			{
				this.symlinkAction = value;
			}
		}

		public RemoteSearchOptions()
			: this(_____0._0(""), recursive: true)
		{
		}

		public RemoteSearchOptions(string filePattern, bool recursive)
		{
			__000_00.__00(filePattern, _____0._0(""));
			this.Recursive = recursive;
			this.SymlinkAction = SearchSymlinkAction.Skip;
			this.UseWildcardMatch(_____0._0(""), filePattern, false);
		}

		public void UseRegexMatch(string filePattern)
		{
			this.UseRegexMatch(_____0._0(""), filePattern, false);
		}

		public void UseRegexMatch(string folderPattern, string filePattern, bool ignoreCase)
		{
			__000_00.__00(folderPattern, _____0._0(""));
			__000_00.__00(filePattern, _____0._0(""));
			this.FolderMatcher = new __00_____(folderPattern, ignoreCase);
			this.FileMatcher = new __00_____(filePattern, ignoreCase);
		}

		public void UseWildcardMatch(string filePattern)
		{
			this.UseWildcardMatch(_____0._0(""), filePattern, false);
		}

		public void UseWildcardMatch(string folderPattern, string filePattern, bool ignoreCase)
		{
			this.FolderMatcher = new __0_00000(folderPattern, ignoreCase);
			this.FileMatcher = new __0_00000(filePattern, ignoreCase);
		}

		public void UseLambdaMatch(Func<FtpItem, bool> func)
		{
			__000_00._0(func, _____0._0(""));
			this.FolderMatcher = new __00____0(func);
			this.FileMatcher = new __00____0(func);
		}
	}
}
