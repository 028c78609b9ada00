/*
 * Ordinal, case-insensitive string tests for equality, prefix, match against a list and
 * containment.
 */
using System;
using Limilabs.FTP.Licensing;

internal static class StringHelperExtensions
{
    public static bool ValueEquals(this string left, string right)
    {
        // Two nulls are equal, and null never equals a non-null string.
        return string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
    }

    public static bool ExtendedStartsWith(this string value, string find)
    {
        GuardAgainstUtility.IsNotEmpty(find, "find");
        if (value == null)
        {
            return false;
        }

        return value.StartsWith(find, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Each candidate is compared for whole-string equality ignoring case through ValueEquals, so
    /// "abc" matches "ABC" but not "ab".
    /// </summary>
    public static bool ExtendedStartsWithAny(this string value, params string[] find)
    {
        foreach (string each in find)
        {
            if (value.ValueEquals(each))
            {
                return true;
            }
        }

        return false;
    }

    public static bool ExtendedContains(this string context, string find)
    {
        GuardAgainstUtility.IsNotEmpty(find, "find");
        // Both strings are upper-cased with the invariant culture and then searched with Contains,
        // so "Hello" contains "ELL".
        return context.ToUpperInvariant().Contains(find.ToUpperInvariant());
    }
}
