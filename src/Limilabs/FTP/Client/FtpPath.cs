#region

using System;
using System.Collections.Generic;

#endregion

namespace Limilabs.FTP.Client
{
    internal class FtpPath
    {
        const string                        backslashString    = "\\";
        const string                        slashString        = "/";

        public static string Combine(string path, string other)
        {
            if (string.IsNullOrEmpty(path) || IsRooted(other))
                return other;

            bool pathHasTrailingSlash = EndsWithSeparator(path);
            bool wantsHasPrecedingSlash = StartsWithSeparator(other);

            if (!wantsHasPrecedingSlash && !pathHasTrailingSlash)
                return path + EncodedStrings.Get("eaW2MTcravxvxBr7FGIBQQ==") + other;

            if (wantsHasPrecedingSlash && pathHasTrailingSlash)
                return path + other.Remove(0, 1);

            return path + other;
        }

        static bool StartsWithSeparator(string path)
        {
            return path.StartsWith(EncodedStrings.Get("eaW2MTcravxvxBr7FGIBQQ==")) ||
                    path.StartsWith(EncodedStrings.Get(""));
        }

        static bool EndsWithSeparator(string path)
        {
            return path.EndsWith(EncodedStrings.Get("eaW2MTcravxvxBr7FGIBQQ==")) ||
                    path.EndsWith(EncodedStrings.Get(""));
        }

        public static string Join(string[] segments)
        {
            return string.Join(EncodedStrings.Get("eaW2MTcravxvxBr7FGIBQQ=="), segments);
        }

        public static List<string> Split(string path)
        {
            Guard.ArgumentNotNullOrEmpty(path, EncodedStrings.Get(""));

            char? prefix = null;
            if (IsRooted(path))
                prefix = path[0];

            var servers = new List<string>();
            string[] segments = path.Split(new[] { EncodedStrings.Get("eaW2MTcravxvxBr7FGIBQQ==")[0], EncodedStrings.Get("")[0] }, StringSplitOptions.RemoveEmptyEntries);

            servers.AddRange(segments);

            if (servers.Count > 0 && prefix != null)
                servers[0] = prefix + servers[0];

            return servers;
        }

        public static bool IsRooted(string path)
        {
            Guard.ArgumentNotNull(path, EncodedStrings.Get(""));

            return FirstSeparatorIndex(path) == 0;
        }

        public static string ReplaceFileName(string path, string fileName)
        {
            Guard.ArgumentNotNull(path, EncodedStrings.Get(""));
            Guard.ArgumentNotNull(fileName, EncodedStrings.Get(""));

            return path.Substring(0, LastSeparatorIndex(path) + 1) + fileName;
        }

        public static string GetFileName(string path)
        {
            Guard.ArgumentNotNull(path, EncodedStrings.Get(""));

            return path.Substring(LastSeparatorIndex(path) + 1);
        }

        public static string GetExtension(string path)
        {
            Guard.ArgumentNotNull(path, EncodedStrings.Get(""));

            int i = path.LastIndexOf('.');
            if (i != -1)
                return path.Substring(i + 1);

            return null;
        }

        public static string GetFolder(string path)
        {
            Guard.ArgumentNotNull(path, EncodedStrings.Get(""));

            return path.Substring(0, LastSeparatorIndex(path) + 1);
        }

        static int LastSeparatorIndex(string path)
        {
            Guard.ArgumentNotNull(path, EncodedStrings.Get(""));

            int posSlash = path.LastIndexOf(EncodedStrings.Get(""));
            int posBackslash = path.LastIndexOf(EncodedStrings.Get("eaW2MTcravxvxBr7FGIBQQ=="));

            return Math.Max(posSlash, posBackslash);
        }

        static int FirstSeparatorIndex(string path)
        {
            Guard.ArgumentNotNull(path, EncodedStrings.Get(""));

            int posSlash = path.IndexOf(EncodedStrings.Get(""));
            int posBackslash = path.IndexOf(EncodedStrings.Get("eaW2MTcravxvxBr7FGIBQQ=="));

            if (posSlash == -1)
                return posBackslash;
            if (posBackslash == -1)
                return posSlash;

            return Math.Min(posSlash, posBackslash);
        }
    }
}
