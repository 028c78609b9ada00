/*
 * Static string helpers that treat a path as segments divided by either of two separators and
 * never touch a file system. IsRooted, GetFileName, GetFolder and ReplaceFileName rest on
 * FirstSeparatorIndex and LastSeparatorIndex, which search for both separators and take the nearer
 * or farther hit. Combine and Join insert one fixed separator string between parts. Most methods
 * reject null through GuardAgainstUtility.IsNotNull, while Split calls IsNotEmpty instead.
 */
#region

using System;
using System.Collections.Generic;
using Limilabs.FTP.Licensing;

#endregion

namespace Limilabs.FTP.Client
{
    internal class FtpPath
    {
        const string                        backslashString    = "\\";
        const string                        slashString        = "/";

        /// <summary>
        /// The || short-circuits, so when path is null or empty, other is returned without
        /// IsRooted, even if other is null. When path is non-empty, a rooted other replaces path
        /// entirely.
        /// </summary>
        public static string Combine(string path, string other)
        {
            if (string.IsNullOrEmpty(path) || IsRooted(other))
                return other;

            bool pathHasTrailingSlash = EndsWithSeparator(path);
            bool otherHasPrecedingSlash = StartsWithSeparator(other);

            // Neither side supplies a separator at the join, so exactly one is inserted. If only
            // path ends with one, plain concatenation below already yields a single separator.
            if (!otherHasPrecedingSlash && !pathHasTrailingSlash)
                return path + StringDecryptor.Decrypt("eaW2MTcravxvxBr7FGIBQQ==") + other;

            if (otherHasPrecedingSlash && pathHasTrailingSlash)
                return path + other.Remove(0, 1);

            return path + other;
        }

        static bool StartsWithSeparator(string path)
        {
            return path.StartsWith(StringDecryptor.Decrypt("eaW2MTcravxvxBr7FGIBQQ==")) ||
                    path.StartsWith(StringDecryptor.Decrypt(""));
        }

        static bool EndsWithSeparator(string path)
        {
            return path.EndsWith(StringDecryptor.Decrypt("eaW2MTcravxvxBr7FGIBQQ==")) ||
                    path.EndsWith(StringDecryptor.Decrypt(""));
        }

        /// <summary>
        /// A separator goes only between elements, so an empty array gives an empty string.
        /// Segments that already contain separators are joined as they are.
        /// </summary>
        public static string Join(string[] segments)
        {
            return string.Join(StringDecryptor.Decrypt("eaW2MTcravxvxBr7FGIBQQ=="), segments);
        }

        /// <summary>
        /// Splitting on both separators with RemoveEmptyEntries drops the empty entry before a
        /// leading separator and collapses repeated separators. That is why the root character is
        /// saved first and put back onto the first segment.
        /// </summary>
        public static List<string> Split(string path)
        {
            GuardAgainstUtility.IsNotEmpty(path, StringDecryptor.Decrypt(""));

            char? prefix = null;
            if (IsRooted(path))
                prefix = path[0];

            var parts = new List<string>();
            string[] segments = path.Split(new[] { StringDecryptor.Decrypt("eaW2MTcravxvxBr7FGIBQQ==")[0], StringDecryptor.Decrypt("")[0] }, StringSplitOptions.RemoveEmptyEntries);

            parts.AddRange(segments);

            // A rooted path made only of separators yields no segments, so the saved prefix is
            // dropped and an empty list is returned.
            if (parts.Count > 0 && prefix != null)
                parts[0] = prefix + parts[0];

            return parts;
        }

        /// <summary>
        /// True only when a separator sits at index 0. An empty string gives -1 from
        /// FirstSeparatorIndex, so it is not rooted.
        /// </summary>
        public static bool IsRooted(string path)
        {
            GuardAgainstUtility.IsNotNull(path, StringDecryptor.Decrypt(""));

            return FirstSeparatorIndex(path) == 0;
        }

        public static string ReplaceFileName(string path, string fileName)
        {
            GuardAgainstUtility.IsNotNull(path, StringDecryptor.Decrypt(""));
            GuardAgainstUtility.IsNotNull(fileName, StringDecryptor.Decrypt(""));

            // Keeps everything up to and including the last separator. With no separator the index
            // is -1, so Substring(0, 0) is empty and the result is just fileName.
            return path.Substring(0, LastSeparatorIndex(path) + 1) + fileName;
        }

        public static string GetFileName(string path)
        {
            GuardAgainstUtility.IsNotNull(path, StringDecryptor.Decrypt(""));

            // With no separator this returns the whole path. A trailing separator gives an empty
            // string.
            return path.Substring(LastSeparatorIndex(path) + 1);
        }

        public static string GetExtension(string path)
        {
            GuardAgainstUtility.IsNotNull(path, StringDecryptor.Decrypt(""));

            // Searches for the last dot anywhere in the whole path, not just the file name. If a
            // folder name contains the only dot, the result includes the separator and the file
            // name after it. A trailing dot returns an empty string, and no dot returns null.
            int i = path.LastIndexOf('.');
            if (i != -1)
                return path.Substring(i + 1);

            return null;
        }

        public static string GetFolder(string path)
        {
            GuardAgainstUtility.IsNotNull(path, StringDecryptor.Decrypt(""));

            // The result keeps the trailing separator; with none, it is an empty string.
            return path.Substring(0, LastSeparatorIndex(path) + 1);
        }

        static int LastSeparatorIndex(string path)
        {
            GuardAgainstUtility.IsNotNull(path, StringDecryptor.Decrypt(""));

            int posSlash = path.LastIndexOf(StringDecryptor.Decrypt(""));
            int posBackslash = path.LastIndexOf(StringDecryptor.Decrypt("eaW2MTcravxvxBr7FGIBQQ=="));

            // A missing separator gives -1, so Max returns the position of whichever one exists,
            // or -1 when both are absent.
            return Math.Max(posSlash, posBackslash);
        }

        static int FirstSeparatorIndex(string path)
        {
            GuardAgainstUtility.IsNotNull(path, StringDecryptor.Decrypt(""));

            int posSlash = path.IndexOf(StringDecryptor.Decrypt(""));
            int posBackslash = path.IndexOf(StringDecryptor.Decrypt("eaW2MTcravxvxBr7FGIBQQ=="));

            // These checks are needed because Math.Min would return -1 whenever only one separator
            // occurs. The minimum is taken only when both are found.
            if (posSlash == -1)
                return posBackslash;
            if (posBackslash == -1)
                return posSlash;

            return Math.Min(posSlash, posBackslash);
        }
    }
}
