/*
 * Walks a local directory tree and collects the files and folders whose names pass the option
 * matchers into a flat list. Search resets the result list and a stack of folder names.
 * SearchFolder then adds matching files and, when the options ask for recursion, descends depth
 * first into matching subfolders. Each item is stamped with the stack's folder names, root first,
 * as its path below the start folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Limilabs.FTP.Client;
using Limilabs.FTP.Licensing;

/// <summary>
/// Searches for local files and folders.
/// </summary>
internal class LocalSearch
{
    private readonly LocalSearchOptions options;
    /// <summary>
    /// Per-search state, replaced by each Search call. The list itself is what Search hands back.
    /// </summary>
    private List<LocalSearchItem> items;
    private Stack<string> folders;

    /// <summary>
    /// Initializes a new instance of the <see cref="LocalSearch" /> class.
    /// </summary>
    public LocalSearch() : this(new LocalSearchOptions()) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="LocalSearch" /> class.
    /// </summary>
    /// <param name="options">Options.</param>
    public LocalSearch(LocalSearchOptions options)
    {
        GuardAgainstUtility.IsNotNull(options, "options");
        this.options = options;
    }

    /// <summary>
    /// Searches the specified directory.
    /// </summary>
    /// <param name="directory">Directory path to begin search with.</param>
    public List<LocalSearchItem> Search(string directory)
    {
        this.items = new List<LocalSearchItem>();
        this.folders = new Stack<string>();

        SearchFolder(directory);

        return this.items;
    }

    private void SearchFolder(string directory)
    {
        // Files are added before subfolders are visited, so a folder's own files come ahead of its
        // subfolders' entries in the result.
        var files = Directory.GetFiles(directory, "*", SearchOption.TopDirectoryOnly);
        foreach (var file in files)
        {
            AddFile(file);
        }

        if (this.options.Recursive)
        {
            var subFolders = Directory.GetDirectories(directory, "*", SearchOption.TopDirectoryOnly);
            foreach (var folder in subFolders)
            {
                AddFolder(folder);
            }
        }
    }

    private void AddFolder(string directory)
    {
        // A folder whose name fails FolderMatcher is skipped along with its whole subtree, not
        // just left out of the results.
        if (this.options.FolderMatcher.Matches(Path.GetFileName(directory)))
        {
            this.items.Add(LocalSearchItem.CreateFolder(GetPath(), directory));

            // Pushing before the recursion and popping after it gives items found inside the path
            // down to this folder, and restores the stack for the next sibling. For example, a
            // file in start/a/b gets the path [a, b].
            this.folders.Push(Path.GetFileName(directory));
            SearchFolder(directory);
            this.folders.Pop();
        }
    }

    private void AddFile(string path)
    {
        if (this.options.FileMatcher.Matches(Path.GetFileName(path)))
        {
            var length = new FileInfo(path).Length;
            this.items.Add(LocalSearchItem.CreateFile(GetPath(), path, length));
        }
    }

    private string[] GetPath()
    {
        // The stack enumerates newest first, so reversing gives root-to-leaf order.
        var list = new List<string>(this.folders);
        list.Reverse();
        return list.ToArray();
    }
}
