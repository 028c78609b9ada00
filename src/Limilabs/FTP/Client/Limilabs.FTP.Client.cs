using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Limilabs.FTP.Client;
using Limilabs.FTP.Licensing;
using Limilabs.FTP;

namespace Limilabs.FTP.Client
{
	[ComVisible(true)]
	public class FtpResponse
	{
		#region Properties

		private bool _isMultiLine;

		private int? _code;
		/// <summary>
		/// Numeric response code.
		/// </summary>
		public int? Code
		{
			get
			{
				return _code;
			}
			private set {
				_code = value;
			}
		}

		private string _message;
		/// <summary>
		/// Text response (only the first line) - could be null;
		/// </summary>
		public string Message
		{
			get
			{
				return _message;
			}
			private set {
				_message = value;
			}
		}

		/// <summary>
		/// any kind of positive reply 1xx, 2xx or 3xx
		/// </summary>
		public bool IsPositive
		{
			get
			{
				return Code >= 100 && Code < 400;
			}
		}

		/// <summary>
		/// positive preliminary reply 1xx
		/// </summary>
		public bool IsPositivePreliminary
		{
			get
			{
				return Code >= 100 && Code < 200;
			}
		}

		/// <summary>
		/// positive completion reply 2xx
		/// </summary>
		public bool IsPositiveCompletion
		{
			get
			{
				return Code >= 200 && Code < 300;
			}
		}

		/// <summary>
		/// positive intermediate reply 3xx
		/// </summary>
		public bool IsPositiveIntermediate
		{
			get
			{
				return Code >= 300 && Code < 400;
			}
		}

		/// <summary>
		/// any kind of negative reply 4xx or 5xx
		/// </summary>
		public bool IsNegative
		{
			get
			{
				return Code >= 400 && Code < 600;
			}
		}

		/// <summary>
		/// negative permanently reply 5xx
		/// </summary>
		public bool IsNegativePermanently
		{
			get
			{
				return Code >= 500 && Code < 600;
			}
		}

		private List<string> _lines;
		/// <summary>
		/// Lines without the first one or the last one with end mark.
		/// </summary>
		public List<string> Lines
		{
			get
			{
				return _lines;
			}
			private set {
				_lines = value;
			}
		}

		private string _endLine;
		/// <summary>
		/// Last response line containing response code and termination mark.
		/// </summary>
		public string EndLine
		{
			get
			{
				return _endLine;
			}
			private set {
				_endLine = value;
			}
		}

		#endregion

		internal FtpResponse ()
		{
			DelayedCheckScheduler.Start();
			Lines = new List<string>();
			Code = -1;
		}

		#region func members

		internal async Task ReadAsync (ResponseReader reader)
		{
			FtpResponseLine line = await ReadLineAsync (reader);
			ParseFirstLine (line);
			if (_isMultiLine) {
				await ReadRemainingLinesAsync (reader);
			}
		}

		private static async Task<FtpResponseLine> ReadLineAsync (ResponseReader reader)
		{
			return FtpResponseLine.Parse (await reader.ReadLineAsync());
		}

		private async Task ReadRemainingLinesAsync (ResponseReader reader)
		{
			while (true) {
				FtpResponseLine line = await ReadLineAsync (reader);
				if (IsEndLine (line)) {
					EndLine = line.Message;
					return;
				}
				Lines.Add (line.Message);
			}
		}

		internal void Read (ResponseReader reader)
		{
			FtpResponseLine line = ReadLine (reader);
			ParseFirstLine (line);
			if (_isMultiLine) {
				ReadRemainingLines (reader);
			}
		}

		private static FtpResponseLine ReadLine (ResponseReader reader)
		{
			return FtpResponseLine.Parse (reader.ReadLine());
		}

		private void ReadRemainingLines (ResponseReader reader)
		{
			while (true) {
				FtpResponseLine line = ReadLine (reader);
				if (IsEndLine (line)) {
					EndLine = line.Message;
					return;
				}
				Lines.Add (line.Message);
			}
		}

		private void ParseFirstLine (FtpResponseLine line)
		{
			_isMultiLine = line.Separator == '-';
			Message = line.Message;
			Code = line.Code;
		}

		private bool IsEndLine (FtpResponseLine line)
		{
			if (line.Separator == ' ') {
				return line.Code == Code;
			}
			return false;
		}
		#endregion
		#region static func members

		internal static FtpResponse Parse (string text)
		{
			FtpResponse response = new FtpResponse ();
			response.Read (new ResponseReader (new MemoryStream (Encoding.ASCII.GetBytes (text)), Encoding.ASCII));
			return response;
		}
		#endregion

		public override string ToString ()
		{
			List<string> e = new List<string> ();
			e.Add (Message);
			if (_isMultiLine) {
				e.AddRange (Lines);
				e.Add (EndLine);
			}
			return string.Join (StringDecryptor.Decrypt(""), e.ToArray ());
		}
	}

	[Serializable]
	[ComVisible(true)]
	public class FtpResponseException: FtpException
	{
		private FtpResponse _response;
		public FtpResponse Response
		{
			get
			{
				return _response;
			}
			private set {
				_response = value;
			}
		}

		internal FtpResponseException (FtpResponse response): this (response, null)
		{
		}

		internal FtpResponseException (FtpResponse response, Exception innerException): base (response.Message, innerException)
		{
			Response = response;
		}

		protected FtpResponseException (SerializationInfo info, StreamingContext context): base (info, context)
		{
		}
	}

	[ComVisible(true)]
	public class FtpTransferMode: BasicConstant
	{
		private FtpTransferMode (string name): base (name)
		{
		}

		public static FtpTransferMode Stream = new FtpTransferMode (StringDecryptor.Decrypt(""));

		public static FtpTransferMode Zlib = new FtpTransferMode (StringDecryptor.Decrypt(""));
	}

	[ComVisible(true)]
	public class IBMListFormat: BasicConstant
	{
		internal IBMListFormat (string name): base (name)
		{
		}

		public static IBMListFormat IBM = new IBMListFormat (StringDecryptor.Decrypt(""));

		public static IBMListFormat Unix = new IBMListFormat (StringDecryptor.Decrypt(""));
	}

	[ComVisible(true)]
	public class LocalSearchOptions
	{
		#region Properties

		private PathMatcher _folderMatcher;
		/// <summary>
		/// Matches folders during local search.
		/// Default value: wildcard matcher.
		/// </summary>
		internal PathMatcher FolderMatcher
		{
			get
			{
				return _folderMatcher;
			}
			private set {
				_folderMatcher = value;
			}
		}

		private PathMatcher _fileMatcher;

		/// <summary>
		/// Matches files during local search.
		/// Default value: wildcard matcher.
		/// </summary>
		internal PathMatcher FileMatcher
		{
			get
			{
				return _fileMatcher;
			}
			private set {
				_fileMatcher = value;
			}
		}

		private string _folderPattern;

		/// <summary>
		/// Obsolete. Use UseRegexMatch or UseWildcardMatch instead.
		/// </summary>
		[Obsolete("Please use UseRegexMatch or UseWildcardMatch instead.")]
		public string FolderPattern
		{
			get
			{
				return _folderPattern;
			}
			set {
				_folderPattern = value;
				UpdateMatchers ();
			}
		}

		private string _filePattern;

		/// <summary>
		/// Obsolete. Use UseRegexMatch or UseWildcardMatch instead.
		/// </summary>
		[Obsolete("Please use UseRegexMatch or UseWildcardMatch instead.")]
		public string FilePattern
		{
			get
			{
				return _filePattern;
			}
			set {
				_filePattern = value;
				UpdateMatchers ();
			}
		}

		private bool _ignoreCase;

		/// <summary>
		/// Obsolete. Use UseRegexMatch or UseWildcardMatch instead.
		/// </summary>
		[Obsolete("Please use UseRegexMatch or UseWildcardMatch instead.")]
		public bool IgnoreCase
		{
			get
			{
				return _ignoreCase;
			}
			set {
				_ignoreCase = value;
				UpdateMatchers ();
			}
		}

		private bool _useRegex;

		/// <summary>
		/// Obsolete. Use UseRegexMatch, UseWildcardMatch or UseLambdaMatch instead.
		/// </summary>
		[Obsolete("Please use UseRegexMatch, UseWildcardMatch or UseLambdaMatch instead.")]
		public bool UseRegex
		{
			get
			{
				return _useRegex;
			}
			set {
				_useRegex = value;
				UpdateMatchers ();
			}
		}

		[Obsolete]
		private void UpdateMatchers ()
		{
			if (_useRegex) {
				FolderMatcher = new RegexMatcher (FolderPattern, IgnoreCase);
				FileMatcher = new RegexMatcher (FilePattern, IgnoreCase);
				return;
			}
			FolderMatcher = new WildcardMatcher (FolderPattern, IgnoreCase);
			FileMatcher = new WildcardMatcher (FilePattern, IgnoreCase);
		}

		private bool _recursive;

		/// <summary>
		/// Enables or disables recursive file matching. Default: true
		/// </summary>
		public bool Recursive
		{
			get
			{
				return _recursive;
			}
			set {
				_recursive = value;
			}
		}
		#endregion

		#region constructor
		/// <summary>
		/// Creates new search object.
		/// </summary>
		public LocalSearchOptions (): this (StringDecryptor.Decrypt(""), true)
		{
		}

		/// <summary>
		/// Creates new search object.
		/// </summary>
		/// <param name="filePattern">Wildcarded file pattern.</param>
		/// <param name="recursive">Enables or disables recursive file matching.</param>
		public LocalSearchOptions (string filePattern, bool recursive)
		{
			GuardAgainstUtility.IsNotEmpty (filePattern, StringDecryptor.Decrypt(""));
			Recursive = recursive;
			UseWildcardMatch (StringDecryptor.Decrypt(""), filePattern, false);
		}
		#endregion

		/// <summary>
		/// Sets up new regex matching rules for local search.
		/// </summary>
		/// <param name="filePattern">File name regex</param> 
		public void UseRegexMatch (string filePattern)
		{
			UseRegexMatch (StringDecryptor.Decrypt(""), filePattern, false);
		}

		/// <summary>
		/// Sets up new regex matching rules for local search.
		/// </summary>
		/// <param name="folderPattern">Folder name regex</param> 
		/// <param name="filePattern">File name regex</param>
		/// <param name="ignoreCase">Ignore case</param>
		public void UseRegexMatch (string folderPattern, string filePattern, bool ignoreCase)
		{
			GuardAgainstUtility.IsNotEmpty (folderPattern, StringDecryptor.Decrypt(""));
			GuardAgainstUtility.IsNotEmpty (filePattern, StringDecryptor.Decrypt(""));
			FolderMatcher = new RegexMatcher (folderPattern, ignoreCase);
			FileMatcher = new RegexMatcher (filePattern, ignoreCase);
			this._folderPattern = folderPattern;
			this._filePattern = filePattern;
			this._ignoreCase = ignoreCase;
			this._useRegex = true;
		}

		/// <summary>
		/// Sets up new wildcard matching rules for local search.
		/// </summary>
		/// <param name="filePattern">Wildcarded file pattern.</param> 
		public void UseWildcardMatch (string filePattern)
		{
			UseWildcardMatch (StringDecryptor.Decrypt(""), filePattern, false);
		}

		/// <summary>
		/// Sets up new wildcard matching rules for local search.
		/// </summary>
		/// <param name="folderPattern">Wildcarded folder pattern.</param> 
		/// <param name="filePattern">Wildcarded file pattern.</param>
		/// <param name="ignoreCase">Case insensitive</param>
		public void UseWildcardMatch (string folderPattern, string filePattern, bool ignoreCase)
		{
			FolderMatcher = new WildcardMatcher (folderPattern, ignoreCase);
			FileMatcher = new WildcardMatcher (filePattern, ignoreCase);
			this._folderPattern = folderPattern;
			this._filePattern = filePattern;
			this._ignoreCase = ignoreCase;
			this._useRegex = false;
		}
	}

	[ComVisible(true)]
	public class MLSTExtension: FtpExtension
	{
		private List<string> _parameters;
		public List<string> Parameters
		{
			get
			{
				return _parameters;
			}
			private set {
				_parameters = value;
			}
		}

		internal MLSTExtension (): base (StringDecryptor.Decrypt(""))
		{
			Parameters = new List<string>();
		}

		internal override void Parse (string text)
		{
			foreach (string x in text.Split (new char[] { ';' })) {
				if (!string.IsNullOrEmpty (x)) {
					Parameters.Add (x);
				}
			}
		}
	}

	[Serializable]
	[ComVisible(true)]
	public class ModeExtension: FtpExtension
	{
		private List<ModeMethod> _methods;

		public List<ModeMethod> Methods
		{
			get
			{
				return _methods;
			}
			set {
				_methods = value;
			}
		}

		internal ModeExtension (): base (StringDecryptor.Decrypt(""))
		{
			Methods = new List<ModeMethod>();
		}

		internal override void Parse (string text)
		{
			foreach (string x in text.Split (new char[] { ' ' })) {
				Methods.Add (new ModeMethod (x));
			}
		}
	}

	[Serializable]
	[ComVisible(true)]
	public class ModeMethod: BasicConstant
	{
		internal ModeMethod (string name): base (name)
		{
		}

		public static ModeMethod ZLib = new ModeMethod (StringDecryptor.Decrypt(""));
	}
}

internal class FtpResponseValidator
{
	public static void EnsurePositive (FtpResponse response)
	{
		if (!response.IsPositive) {
			throw new FtpResponseException (response);
		}
	}
}

internal class FtpInternalConstant: Limilabs.FTP.BasicConstant
{
	internal FtpInternalConstant(string name): base (name)
	{
	}

	public static FtpInternalConstant First = new FtpInternalConstant (StringDecryptor.Decrypt(""));

	public static FtpInternalConstant Second = new FtpInternalConstant (StringDecryptor.Decrypt(""));

	public static FtpInternalConstant Third = new FtpInternalConstant (StringDecryptor.Decrypt(""));

	public static FtpInternalConstant Fourth = new FtpInternalConstant (StringDecryptor.Decrypt(""));
}

internal class FtpResponseLine
{

	private int? _code;

	private string _message;

	private char? _separator;

	private string _line;

	public int? Code
	{
		get
		{
			return _code;
		}
		private set {
			_code = value;
		}
	}

	public string Message
	{
		get
		{
			return _message;
		}
		private set {
			_message = value;
		}
	}

	public char? Separator
	{
		get
		{
			return _separator;
		}
		private set {
			_separator = value;
		}
	}

	public string Line
	{
		get
		{
			return _line;
		}
		private set {
			_line = value;
		}
	}

	internal static FtpResponseLine Parse (string line)
	{
		FtpResponseLine result = new FtpResponseLine ();
		result.Line = line;
		result.Message = line;
		int code;
		if (!(line.StartsWith (StringDecryptor.Decrypt(""))) && line.Length >= 3 && int.TryParse (line.Substring (0, 3), NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out code)) {
			result.Code = code;
			if (line.Length == 3) {
				result.Message = null;
			} else if (line.Length > 3) {
				result.Separator = line [3];
				result.Message = line.Substring (4);
			}
		}
		if (result.Message != null) {
			result.Message = result.Message.Trim ();
		}
		return result;
	}
}

internal class LocalSearchItem
{
	private string[] _folders;

	private string _localPath;

	private bool _isFolder;

	private long _size;


	public string LocalPath
	{
		get
		{
			return _localPath;
		}
		private set {
			_localPath = value;
		}
	}

	public bool IsFolder
	{
		get
		{
			return _isFolder;
		}
		private set {
			_isFolder = value;
		}
	}

	public long Size
	{
		get
		{
			return _size;
		}
		private set {
			_size = value;
		}
	}

	public static LocalSearchItem CreateFolder (string[] folders, string localPath)
	{
		return new LocalSearchItem () {
			LocalPath = localPath,
			IsFolder = true,
			_folders = folders
		};
	}

	public static LocalSearchItem CreateFile (string[] folders, string localPath, long size)
	{
		return new LocalSearchItem () {
			LocalPath = localPath,
			Size = size,
			IsFolder = false,
			_folders = folders
		};
	}

	public string GetLocalPath ()
	{
		return LocalPath;
	}

	public string GetRemotePath (string remoteFolder)
	{
		return FtpPath.Combine (FtpPath.Combine (remoteFolder, FtpPath.Join (_folders)), Path.GetFileName (LocalPath));
	}
}

internal abstract class FtpReplyCodes
{
	public const int DirectoryStatus = 212;

	public const int FileStatus = 213;

	/// <summary>
	/// Syntax error, command unrecognized
	/// </summary>
	public const int SyntaxError = 500;

	/// <summary>
	/// Syntax error in parameters or arguments
	/// </summary>
	public const int SyntaxErrorInParameters = 501;

	/// <summary>
	/// Command not implemented
	/// </summary>
	public const int CommandNotImplemented = 502;

	/// <summary>
	/// Command not implemented for that parameter.
	/// </summary>
	public const int CommandNotImplementedForParameter = 504;

	/// <summary>
	/// Requested action not taken. File unavailable (e.g., file not found, no access) OR Requested action not taken. Directory exists, but no implicit create directory capability exists
	/// </summary>
	public const int FileUnavailable = 550;
}
