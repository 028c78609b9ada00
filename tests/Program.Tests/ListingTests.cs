/*
 * Checks that TryGetDate accepts a month-day-year date with a 10:30PM time.
 */
using Xunit;

public class ListingTests
{
    [Fact]
    public void DosListingDateWithAmPmSuffixIsRecognised()
    {
        Assert.True(DosFtpItemParser.TryGetDate("01-15-24", "10:30PM"));
    }
}
