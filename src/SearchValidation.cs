/*
 * Rejects a search start path containing square brackets by throwing ArgumentException, after a
 * null guard. RemoteSearch calls it only for a non-empty start folder.
 */
using System;
using Limilabs.FTP.Licensing;

/// <summary>
/// Code executed before/after search.
/// </summary>
static class SearchValidation
{
    public static void Validate(string path)
    {
        GuardAgainstUtility.IsNotNull(path, "path");

        if (path.Contains("[") || path.Contains("]"))
        {
            throw new ArgumentException(
                "Currently folders containing [] can't be searched. Check RFC 3659 for more information.");
        }
    }
}
