/// <summary>
/// Detects and strips a leading U+FEFF byte order mark character. Null or empty strings count as
/// not prefixed and are returned unchanged, and RemoveBOM removes only the first such character.
/// </summary>
internal static class StringExtensions
{
    public static bool IsPrefixedWithBOM(this string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }

        return value[0] == '\uFEFF';
    }

    public static string RemoveBOM(this string value)
    {
        if (value.IsPrefixedWithBOM())
        {
            return value.Substring(1);
        }

        return value;
    }
}
