/*
 * String helpers for culture-invariant, case-insensitive comparison and for splitting text into
 * lines.
 */
using System;
using System.IO;
using System.Collections.Generic;

static internal class Lines
{
    public static bool CompareCaseInsensitive(string x, string y)
    {
        return string.Compare(x, y, StringComparison.InvariantCultureIgnoreCase) == 0;
    }

    /// <summary>
    /// Returns true if x equals any item while ignoring case; with no items it returns false.
    /// </summary>
    public static bool ContainsCaseInsensitive(string x, params string[] items)
    {
        foreach (var item in items)
        {
            if (CompareCaseInsensitive(x, item))
            {
                return true;
            }
        }

        return false;
    }

    public static List<string> ReadLinesSafe(string text)
    {
        List<string> lines = new List<string>();
        if (text == null)
        {
            return lines;
        }

        // StringReader.ReadLine splits on "\r\n", "\n" or "\r" and drops the terminators; a
        // trailing line break adds no empty last line, and null text gives an empty list.
        using (StringReader reader = new StringReader(text))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lines.Add(line);
            }
        }

        return lines;
    }
}
