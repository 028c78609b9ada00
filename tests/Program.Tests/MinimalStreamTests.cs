/*
 * Checks that ReadUInt64 keeps the high bits: 4294967297 is 2^32 + 1, which a 32-bit read would
 * lose.
 */
using System;
using Xunit;

public class MinimalStreamTests
{
    [Fact]
    public void ReadsUnsignedSixtyFourBitValueBeyondThirtyTwoBits()
    {
        var stream = new MinimalStream(BitConverter.GetBytes(4294967297UL));

        Assert.Equal(4294967297UL, stream.ReadUInt64());
    }
}
