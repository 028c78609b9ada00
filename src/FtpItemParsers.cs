/*
 * Turns one line of an FTP directory listing into an FtpItem, using one parser for Unix-style
 * lines and another for DOS-style lines. The Unix parser splits the line into tokens and looks for
 * a date in three shapes in turn: month, day and time-or-year; a day-month token plus
 * time-or-year; then two tokens joined by a hyphen. Where that date sits tells it where to find
 * the type and permissions (first token), the size (token before the date) and the name (text
 * after the date). The DOS parser reads a fixed order of date, time, size or <DIR>, and name.
 * CanRead tells whether a line has that DOS date shape.
 */
using System;
using Limilabs.FTP;

internal class UnixFtpItemParser : IFtpItemParser
{
    public Limilabs.FTP.Client.FtpItem Parse(string item)
    {
        var blocks = new WordParser(item).Parse(int.MaxValue);

        // Lines with fewer than three tokens are rejected with null rather than an exception, as
        // are lines where no date shape is found.
        if (blocks.Count < 3)
        { return null; }

        int dateIndex;
        int dateEndIndex;
        // The shapes are tried in a fixed order and the first match wins. Each search also reports
        // the token index where the date begins and the character offset where it ends; the size
        // and name steps below depend on both.
        var date = TryGetDate(blocks, out dateIndex, out dateEndIndex);
        if (date == null)
        {
            date = TryGetDateByYear(blocks, out dateIndex, out dateEndIndex) ??
                   TryGetDateByTime(blocks, out dateIndex, out dateEndIndex);
        }
        if (date == null)
        { return null; }

        var ftpItem = new Limilabs.FTP.Client.FtpItem(item);
        // The first character of the first token gives the type: 'd' for a folder, 'l' for a
        // symlink, '-' for a file. Any other character leaves all three flags false.
        var firstChar = blocks[0].Value[0];
        ftpItem.IsFolder = firstChar == 'd';
        ftpItem.IsSymlink = firstChar == 'l';
        ftpItem.IsFile = firstChar == '-';

        var rights = blocks[0].Value.Substring(1);
        // Only a rights string of exactly nine characters, such as rwxr-xr-x, is parsed. Any other
        // length leaves UnixPermissions unset.
        if (rights.Length == 9)
        {
            ftpItem.UnixPermissions = new Limilabs.FTP.Client.UnixPermissionSet();
            ftpItem.UnixPermissions.ParseText(rights);
        }

        // The size is the token just before the date and must parse as a long, or long.Parse
        // throws. For example, in "-rw-r--r-- 1 u g 4096 Jan 10 12:30 a.txt", when the date is
        // found starting at Jan, the size comes from 4096.
        ftpItem.Size = long.Parse(blocks[dateIndex - 1].Value);
        ftpItem.ModifyDate = date.Value;
        // The name is all text after the date's end offset plus one separator character, so a name
        // with inner spaces is kept whole.
        ftpItem.Name = item.Substring(dateEndIndex + 1);

        if (ftpItem.IsSymlink)
        {
            // A symlink line ends in "name -> target", and the four-character separator is
            // removed. For example, "lib -> /usr/lib" gives Name lib and SymlinkPath /usr/lib.
            int i = ftpItem.Name.IndexOf(" -> ", System.StringComparison.Ordinal);
            if (i != -1)
            {
                ftpItem.SymlinkPath = ftpItem.Name.Substring(i + 4);
                ftpItem.Name = ftpItem.Name.Substring(0, i);
            }
        }

        return ftpItem;
    }

    private static System.DateTime? TryGetDate(
        System.Collections.Generic.List<Token> blocks,
        out int dateIndex, out int dateEndIndex)
    {
        System.DateTime? result = null;
        dateIndex = -1;
        dateEndIndex = -1;
        // Stopping below Count - 3 keeps the time-or-year token at most second-to-last, so at
        // least one token remains for the name.
        for (int i = 0; i < blocks.Count - 3; i++)
        {
            var month = blocks[i].Value;
            var day = blocks[i + 1].Value;
            var timeOrYear = blocks[i + 2];

            System.DateTime date;
            if (TryGetDate(month, day, timeOrYear.Value, out date))
            {
                result = date;
                dateIndex = i;
                // This is an end offset into the original line, which Parse uses to cut out the
                // name. It relies on Position being the token's start within that line.
                dateEndIndex = timeOrYear.Position + timeOrYear.Value.Length;
                break;
            }
        }
        return result;
    }


    private static System.DateTime? TryGetDateByTime(
        System.Collections.Generic.List<Token> blocks,
        out int dateIndex, out int dateEndIndex)
    {
        System.DateTime? result = null;
        dateIndex = -1;
        dateEndIndex = -1;
        // The bound keeps at least one token after the joined pair for the name.
        for (int i = 0; i < blocks.Count - 2; i++)
        {
            // Two adjacent tokens are joined with a hyphen and tried as a single value.
            var date = blocks[i].Value + "-" + blocks[i + 1].Value;

            System.DateTime resultTmp;
            if (TryGetDateByTime(date, out resultTmp))
            {
                result = resultTmp;
                dateIndex = i;
                dateEndIndex = blocks[i + 1].Position + blocks[i + 1].Value.Length;
                break;
            }
        }
        return result;
    }

    private static System.DateTime? TryGetDateByYear(
        System.Collections.Generic.List<Token> blocks,
        out int dateIndex, out int dateEndIndex)
    {
        System.DateTime? result = null;
        dateIndex = -1;
        dateEndIndex = -1;
        // As in the other searches, the bound leaves at least one token after the pair.
        for (int i = 0; i < blocks.Count - 2; i++)
        {
            var dayAndMonth = blocks[i].Value;
            var yearOrTime = blocks[i + 1];

            System.DateTime resultTmp;
            if (TryGetDateByYear(dayAndMonth, yearOrTime.Value, out resultTmp))
            {
                result = resultTmp;
                dateIndex = i;
                dateEndIndex = yearOrTime.Position + yearOrTime.Value.Length;
                break;
            }
        }
        return result;
    }


    private static bool TryGetDate(string createdMonth,
        string createdDay, string createTimeOrYear, out System.DateTime date)
    {
        var timeProvided = false;
        var time = System.TimeSpan.Zero;
        int createdYear;
        // A colon means the entry shows a time and no year, so the current year is assumed.
        // Otherwise the token must be a whole-number year, or the match fails.
        if (createTimeOrYear.Contains(":"))
        {
            createdYear = DateTimeProvider.Now.Year;
            // If the time does not parse, TryParse leaves it at zero and the date still counts.
            System.TimeSpan.TryParse(createTimeOrYear, out time);
            timeProvided = true;
        }
        else
        {
            if (!System.Int32.TryParse(createTimeOrYear, out createdYear))
            {
                date = System.DateTime.MinValue;
                return false;
            }
        }

        // Polish month names are translated to English abbreviations before the exact parse. Any
        // other text passes through lowercased.
        var mapped = MapMonth(createdMonth);

        System.DateTime createdDate;
        var isOk = System.DateTime.TryParseExact(string.Format("{0} {1} {2}", mapped, createdDay, createdYear),
                               new[] { "" },
                               System.Globalization.CultureInfo.InvariantCulture,
                               System.Globalization.DateTimeStyles.None,
                               out createdDate);

        if (timeProvided)
        {
            // A yearless date later than today is taken to belong to last year. For example, a
            // December entry read in March moves back one year.
            if (createdDate > DateTimeProvider.Now.Date)
            {
                createdDate = createdDate.AddYears(-1);
            }
        }

        // The time is added only after the year check, so that comparison looks at the day alone.
        date = createdDate + time;
        return isOk;
    }

    private static bool TryGetDateByYear(
        string dayAndMonth, string createTimeOrYear, out DateTime date)
    {
        var timeProvided = false;
        var time = System.TimeSpan.Zero;
        int createdYear;

        // Uses the same year and time rules as the month-day overload above, including the roll
        // back to last year.
        if (createTimeOrYear.Contains(":"))
        {
            createdYear = DateTimeProvider.Now.Year;
            System.TimeSpan.TryParse(createTimeOrYear, out time);
            timeProvided = true;
        }
        else
        {
            if (!System.Int32.TryParse(createTimeOrYear, out createdYear))
            {
                date = System.DateTime.MinValue;
                return false;
            }
        }

        System.DateTime createdDate;
        var isOk = System.DateTime.TryParseExact(string.Format("{0} {1}", dayAndMonth, createdYear),
                               new[] { "" },
                               System.Globalization.CultureInfo.InvariantCulture,
                               System.Globalization.DateTimeStyles.None,
                               out createdDate);

        if (timeProvided)
        {
            if (createdDate > DateTimeProvider.Now.Date)
            {
                createdDate = createdDate.AddYears(-1);
            }
        }

        date = createdDate + time;
        return isOk;
    }


    private static bool TryGetDateByTime(string day, out DateTime date)
    {
        return System.DateTime.TryParseExact(day,
            new[] { "" },
            System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.None,
            out date);
    }


    /// <summary>
    /// Lowercases the input and looks it up among the twelve Polish month names. A hit returns the
    /// English abbreviation at the same index.
    /// </summary>
    private static string MapMonth(string input)
    {
        input = input.ToLower();
        var polishMonths = new System.Collections.Generic.List<string>();
        polishMonths.Add("stycznia");
        polishMonths.Add("lutego");
        polishMonths.Add("marca");
        polishMonths.Add("kwietnia");
        polishMonths.Add("maja");
        polishMonths.Add("czerwca");
        polishMonths.Add("lipca");
        polishMonths.Add("sierpnia");
        polishMonths.Add("września");
        polishMonths.Add("października");
        polishMonths.Add("listopada");
        polishMonths.Add("grudnia");

        var englishMonths = new System.Collections.Generic.List<string>
                       {
                           "jan",
                           "feb",
                           "mar",
                           "apr",
                           "may",
                           "jun",
                           "jul",
                           "aug",
                           "sep",
                           "oct",
                           "nov",
                           "dec"
                       };

        var index = polishMonths.IndexOf(input);
        if (index == -1)
        {
            return input;
        }
        return englishMonths[index];
    }

    /// <summary>
    /// Throwing counterpart of TryGetDate. The exception message names all three inputs.
    /// </summary>
    internal static DateTime GetDate(string month, string day, string timeOrYear)
    {
        DateTime result;
        if (TryGetDate(month, day, timeOrYear, out result))
        {
            return result;
        }

        throw new Exception(string.Format("Cannot parse date using patterns: ('{0}' '{1}' '{2}')", month, day, timeOrYear));
    }
}


internal class DosFtpItemParser : IFtpItemParser
{
    /// <summary>
    /// Month-day-year followed by 12-hour time and an AM/PM designator, written either as one
    /// letter or in full. For example: 01-15-21 03:45PM.
    /// </summary>
    private static readonly string[] Formats = { "M-d-y hh:mmt", "M-d-yy hh:mmt", "M-d-y hh:mmtt", "M-d-yy hh:mmtt" };

    public Limilabs.FTP.Client.FtpItem Parse(string item)
    {
        // Blocks 0 to 3 are read as date, time, size or <DIR>, and name, so a line yielding fewer
        // blocks throws when indexed.
        var blocks = new WordParser(item).Parse(4);

        var ftpItem = new Limilabs.FTP.Client.FtpItem(item);

        var date = blocks[0].Value + " " + blocks[1].Value;
        // ParseExact throws FormatException when no format matches, whereas the Unix parser
        // returns null in that case.
        ftpItem.ModifyDate = DateTime.ParseExact(date, Formats, System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.None);

        // <DIR> in the third block marks a folder, which gets no size. Anything else is treated as
        // a file size and must parse as a long.
        ftpItem.IsFolder = blocks[2].Value == "<DIR>";
        ftpItem.IsFile = !ftpItem.IsFolder;

        if (!ftpItem.IsFolder)
        {
            ftpItem.Size = long.Parse(blocks[2].Value);
        }

        ftpItem.Name = blocks[3].Value;
        return ftpItem;
    }


    /// <summary>
    /// Detects the DOS shape by trying each adjacent pair of blocks as date and time. The bound
    /// leaves at least one block after the pair.
    /// </summary>
    public static bool CanRead(string item)
    {
        var blocks = new WordParser(item).Parse(4);
        for (int i = 0; i < blocks.Count - 2; i++)
        {
            var date0 = blocks[i].Value;
            var date1 = blocks[i + 1].Value;

            if (TryGetDate(date0, date1))
            {
                return true;
            }
        }
        return false;
    }

    public static bool TryGetDate(string date0, string date1)
    {
        DateTime result;
        return DateTime.TryParseExact(date0 + " " + date1, Formats,
            System.Globalization.DateTimeFormatInfo.InvariantInfo,
            System.Globalization.DateTimeStyles.None,
            out result);
    }
}
