/*
 * Holds the settings for a remote search: whether to recurse, how to treat symbolic links, and a
 * pair of matchers, one for folders and one for files. Each Use...Match call replaces both
 * matchers together, so the last call wins. The constructors set Recursive, default SymlinkAction
 * to Skip and install case-sensitive wildcard matchers built from the given file pattern.
 */
using System;
using Limilabs.FTP.Licensing;

namespace Limilabs.FTP.Client
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class RemoteSearchOptions
	{
		private FtpItemMatcher folderMatcher;

		private FtpItemMatcher fileMatcher;

		private bool recursive;

		private SearchSymlinkAction symlinkAction;

		/// <summary>
		/// These matchers are assigned only through the Use...Match methods.
		/// </summary>
		internal FtpItemMatcher FolderMatcher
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

		internal FtpItemMatcher FileMatcher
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

		/// <summary>
		/// The parameterless form delegates to the two-argument constructor with recursion turned
		/// on.
		/// </summary>
		public RemoteSearchOptions()
			: this(StringDecryptor.Decrypt(""), recursive: true)
		{
		}

		public RemoteSearchOptions(string filePattern, bool recursive)
		{
			// The file pattern is checked for emptiness before any state is set.
			GuardAgainstUtility.IsNotEmpty(filePattern, StringDecryptor.Decrypt(""));
			this.Recursive = recursive;
			this.SymlinkAction = SearchSymlinkAction.Skip;
			this.UseWildcardMatch(StringDecryptor.Decrypt(""), filePattern, false);
		}

		public void UseRegexMatch(string filePattern)
		{
			this.UseRegexMatch(StringDecryptor.Decrypt(""), filePattern, false);
		}

		/// <summary>
		/// Checks both patterns for emptiness, then builds regex matchers that share the same case
		/// setting.
		/// </summary>
		public void UseRegexMatch(string folderPattern, string filePattern, bool ignoreCase)
		{
			GuardAgainstUtility.IsNotEmpty(folderPattern, StringDecryptor.Decrypt(""));
			GuardAgainstUtility.IsNotEmpty(filePattern, StringDecryptor.Decrypt(""));
			this.FolderMatcher = new RegexMatcher(folderPattern, ignoreCase);
			this.FileMatcher = new RegexMatcher(filePattern, ignoreCase);
		}

		public void UseWildcardMatch(string filePattern)
		{
			this.UseWildcardMatch(StringDecryptor.Decrypt(""), filePattern, false);
		}

		/// <summary>
		/// Unlike the regex overload, this overload performs no emptiness check of its own on the
		/// patterns.
		/// </summary>
		public void UseWildcardMatch(string folderPattern, string filePattern, bool ignoreCase)
		{
			this.FolderMatcher = new WildcardMatcher(folderPattern, ignoreCase);
			this.FileMatcher = new WildcardMatcher(filePattern, ignoreCase);
		}

		/// <summary>
		/// One predicate drives both folder and file matching, so it receives both kinds of
		/// FtpItem.
		/// </summary>
		public void UseLambdaMatch(Func<FtpItem, bool> func)
		{
			GuardAgainstUtility.IsNotNull(func, StringDecryptor.Decrypt(""));
			this.FolderMatcher = new FtpItemFuncMatcher(func);
			this.FileMatcher = new FtpItemFuncMatcher(func);
		}
	}
}
