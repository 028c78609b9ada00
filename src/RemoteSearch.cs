/*
 * Walks a remote FTP folder tree through an Ftp connection and collects matching files and
 * folders, using the same stack-of-names path building as the local search. Search validates a
 * non-empty start folder and confirms it exists. SearchFolder then lists each visited folder once
 * and hands files, folders and symlinks to their handlers. Folders and symlinks are handled only
 * when recursion is on, and every listing and size request runs in depth-first order on the one
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Limilabs.FTP.Client;
using Limilabs.FTP.Licensing;

/// <summary>
/// Searches for remote files and folders.
/// </summary>
internal class RemoteSearch
{
    private readonly Ftp ftp;
    private readonly RemoteSearchOptions options;
    private List<RemoteSearchItem> items;
    private Stack<string> folders;

    /// <summary>
    /// Initializes a new instance of the <see cref="RemoteSearch" /> class.
    /// </summary>
    /// <param name="ftp">Ftp.</param>
    public RemoteSearch(Ftp ftp) : this(ftp, new RemoteSearchOptions()) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="RemoteSearch" /> class.
    /// </summary>
    /// <param name="ftp">Ftp.</param>
    /// <param name="options">Options.</param>
    public RemoteSearch(Ftp ftp, RemoteSearchOptions options)
    {
        GuardAgainstUtility.IsNotNull(options, "options");

        this.ftp = ftp;
        this.options = options;
    }

    /// <summary>
    /// Searches the specified directory.
    /// </summary>
    /// <param name="directory">Directory path to begin search with.</param>
    public List<RemoteSearchItem> Search(string directory)
    {
        GuardAgainstUtility.IsNotNull(directory, "directory");

        // An empty directory skips validation and the existence check and is passed to GetList as
        // given.
        if (!string.IsNullOrEmpty(directory))
        {
            SearchValidation.Validate(directory);

            if (!this.ftp.FolderExists(directory))
            {
                throw new FtpException("Given folder doesn't exist: {0}", directory);
            }
        }

        this.items = new List<RemoteSearchItem>();
        this.folders = new Stack<string>();

        SearchFolder(directory);

        return this.items;
    }

    private void SearchFolder(string directory)
    {
        // Makes one listing request per visited folder. Each item's flags then decide which
        // handler it goes to.
        var list = this.ftp.GetList(directory);
        foreach (var item in list)
        {
            if (item.IsFile)
            {
                AddFile(directory, item);
                continue;
            }

            // Without recursion, only files are collected; folders and symlinks are ignored.
            if (!this.options.Recursive)
            {
                continue;
            }

            if (item.IsFolder)
            {
                AddFolder(directory, item);
                continue;
            }

            if (item.IsSymlink)
            {
                HandleSymlink(directory, item);
            }
        }
    }

    private void AddFile(string directory, FtpItem item)
    {
        if (!this.options.FileMatcher.Matches(item))
        {
            return;
        }

        // When the listing gave no size, a separate size request is sent for the combined path.
        // That costs one extra round trip per such file.
        var size = item.Size ?? this.ftp.GetFileSize(FtpPath.Combine(directory, item.Name));
        this.items.Add(RemoteSearchItem.CreateFile(GetPath(), directory, item, size));
    }

    private void AddFolder(string directory, FtpItem item)
    {
        if (!this.options.FolderMatcher.Matches(item))
        {
            return;
        }

        this.items.Add(RemoteSearchItem.CreateFolder(GetPath(), directory, item));

        // Push, descend and pop keep the stack equal to the folder names between the start folder
        // and the current one. For example, an item in start/a/b gets the path [a, b].
        this.folders.Push(item.Name);
        SearchFolder(FtpPath.Combine(directory, item.Name));
        this.folders.Pop();
    }

    private void HandleSymlink(string directory, FtpItem item)
    {
        // Skip ignores the link, Throw ends the whole search with an FtpException, and Follow
        // descends into it. A value not listed here does nothing.
        switch (this.options.SymlinkAction)
        {
            case SearchSymlinkAction.Skip:
                return;
            case SearchSymlinkAction.Throw:
                throw new FtpException("Symlinks are not supported: {0}", FtpPath.Combine(directory, item.Name));
            case SearchSymlinkAction.Follow:
                // A followed symlink is treated as a folder. It must pass FolderMatcher and is
                // listed by its own name under the current directory.
                AddFolder(directory, item);
                break;
        }
    }

    /// <summary>
    /// Reverses the stack's newest-first order into root-to-leaf order.
    /// </summary>
    private string[] GetPath()
    {
        var list = new List<string>(this.folders);
        list.Reverse();
        return list.ToArray();
    }
}
