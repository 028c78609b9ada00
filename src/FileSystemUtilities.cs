/*
 * Turns the stored path into a bare file name for the local file system. Characters invalid in
 * paths are replaced with '_' first, then Path.GetFileName drops the directory part, and
 * characters invalid in file names are replaced in what remains.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

internal class FileSystemUtilities
{
    private readonly string filePath;

    public FileSystemUtilities(string filePath)
    {
        this.filePath = filePath;
    }

    public string GetFileNameSafeFilePath()
    {
        // Null and empty paths are returned unchanged.
        if (string.IsNullOrEmpty(filePath))
        {
            return filePath;
        }

        return RemoveInvalidFileNameCharacters(Path.GetFileName(RemoveInvalidPathCharacters(filePath)));
    }

    static string RemoveInvalidFileNameCharacters(string fileNameWithoutPath)
    {
        return RemoveInvalidCharacters(fileNameWithoutPath, InvalidFileNameChars);
    }

    static string RemoveInvalidPathCharacters(string filePath)
    {
        return RemoveInvalidCharacters(filePath, InvalidPathChars);
    }

    /// <summary>
    /// Each character found in the set becomes '_', so the result keeps the input's length; with
    /// '|' in the set, "a|b" becomes "a_b".
    /// </summary>
    static string RemoveInvalidCharacters(string text, ICollection<char> invalidChars)
    {
        StringBuilder stringBuilder = new StringBuilder(text.Length);
        foreach (char c in text)
        {
            if (invalidChars.Contains(c))
            {
                stringBuilder.Append('_');
            }
            else
            {
                stringBuilder.Append(c);
            }
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Both sets come from the running platform, so which characters get replaced differs between
    /// operating systems.
    /// </summary>
    readonly static List<char> InvalidPathChars = new List<char>(Path.GetInvalidPathChars());
    readonly static List<char> InvalidFileNameChars = new List<char>(Path.GetInvalidFileNameChars());
}
