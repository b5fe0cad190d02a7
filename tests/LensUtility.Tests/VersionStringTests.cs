/*
 * Tests VersionString. Each part of the string is parsed as hex and shown as two uppercase digits.
 * A string that does not have exactly two parts shows as NoVersion. Comparison goes by major part,
 * then minor part, and an unparsed version sorts before any parsed one.
 */
using LensUtility.Frameworks;
using LensUtility.Models;
using Xunit;

namespace LensUtility.Tests
{
    public class VersionStringTests
    {
        [Fact]
        public void HexPartsAreParsedAndShownAsTwoDigits()
        {
            Assert.Equal("15.00", new VersionString("15.00").ToString());
            Assert.Equal("0F.01", new VersionString("f.1").ToString());
            Assert.Equal(StringDefines.NoVersion, new VersionString("1.2.3").ToString());
            Assert.Equal(StringDefines.NoVersion, new VersionString("").ToString());
        }

        [Fact]
        public void VersionsOrderByMajorThenMinorAndUnparsedFirst()
        {
            // As hex, 0x10 is greater than 0x0F.
            Assert.True(new VersionString("1.10").CompareTo(new VersionString("1.0F")) > 0);
            // 0x0A beats 9 on the major part, whatever the minor part is.
            Assert.True(new VersionString("0A.00").CompareTo(new VersionString("9.FF")) > 0);
            Assert.Equal(0, new VersionString("01.02").CompareTo(new VersionString("1.2")));
            Assert.True(new VersionString("x").CompareTo(new VersionString("0.0")) < 0);
        }
    }
}
