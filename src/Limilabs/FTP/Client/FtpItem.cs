/*
 * Holds one directory-listing entry: name, symlink target, size, modify date, type flags, Unix and
 * FTP permissions, extra facts and the raw text. Setters are internal or private, so library code
 * fills the values in after construction and outside callers only read them. The constructor
 * stores the raw text and creates an empty Extensions dictionary, so Extensions is not null on a
 * new item. Permissions and UnixPermissions stay null until set. ToString treats folders
 * differently from every other entry.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

#endregion

namespace Limilabs.FTP.Client
{
    [ComVisible(true)]
    public class FtpItem
    {
        string                                  _name;
        string                                  _symlinkPath;
        /// <summary>
        /// Nullable, so null means no size was ever set rather than a size of zero.
        /// </summary>
        long?                                   _size;
        /// <summary>
        /// Not nullable, so it stays at default(DateTime) when no date is set.
        /// </summary>
        DateTime                                _modifyDate;
        /// <summary>
        /// The type flags are independent booleans. Nothing here stops several from being true
        /// together, for example IsSymlink and IsFolder, or all from being false.
        /// </summary>
        bool                                    _isParentFolder;
        bool                                    _isCurrentFolder;
        bool                                    _isFolder;
        bool                                    _isFile;
        bool                                    _isSymlink;
        UnixPermissionSet                       _unixPermissions;
        List<FtpPermission>                     _permissions;
        /// <summary>
        /// Assigned only in the constructor, through the private setter, so the same dictionary
        /// instance lives as long as the item.
        /// </summary>
        IDictionary<string, string>             _extensions;
        /// <summary>
        /// Exactly the string passed to the constructor. It is not checked, so it may be null.
        /// </summary>
        string                                  _raw;

        public string Name
        {
            get { return _name; }
            internal set { _name = value; }
        }

        public string SymlinkPath
        {
            get { return _symlinkPath; }
            internal set { _symlinkPath = value; }
        }

        public long? Size
        {
            get { return _size; }
            internal set { _size = value; }
        }

        public DateTime ModifyDate
        {
            get { return _modifyDate; }
            internal set { _modifyDate = value; }
        }

        public bool IsParentFolder
        {
            get { return _isParentFolder; }
            internal set { _isParentFolder = value; }
        }

        public bool IsCurrentFolder
        {
            get { return _isCurrentFolder; }
            internal set { _isCurrentFolder = value; }
        }

        public bool IsFolder
        {
            get { return _isFolder; }
            internal set { _isFolder = value; }
        }

        public bool IsFile
        {
            get { return _isFile; }
            internal set { _isFile = value; }
        }

        public bool IsSymlink
        {
            get { return _isSymlink; }
            internal set { _isSymlink = value; }
        }

        public UnixPermissionSet UnixPermissions
        {
            get { return _unixPermissions; }
            internal set { _unixPermissions = value; }
        }

        public List<FtpPermission> Permissions
        {
            get { return _permissions; }
            internal set { _permissions = value; }
        }

        /// <summary>
        /// Dictionary with extended file information, e.g. CRC and MD5.
        /// </summary>
        public IDictionary<string, string> Extensions
        {
            get { return _extensions; }
            // Private, so callers can add to the dictionary but cannot swap it out.
            private set { _extensions = value; }
        }

        public string Raw
        {
            get { return _raw; }
            private set { _raw = value; }
        }

        /// <summary>
        /// Creates a new instance of Item.
        /// </summary>
        internal FtpItem(string raw)
        {
            // ReSharper disable once UseObjectOrCollectionInitializer
            Extensions = new SafeDictionary<string, string>();

            // Stored as given, with no validation or copying of the text.
            Raw = raw;
        }

        /// <summary>
        /// Describes folder
        /// </summary>
        public override string ToString()
        {
            // A folder's Name is concatenated between two StringDecryptor.Decrypt results. Any
            // other entry returns Name directly, which is null if it was never set.
            if (IsFolder)
                return StringDecryptor.Decrypt("") + Name + StringDecryptor.Decrypt("");

            return Name;
        }
    }
}
