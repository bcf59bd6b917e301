/*
 * Checks the app's four value converters one at a time. Each call passes the invariant culture, so
 * the expected text does not depend on the machine's culture.
 */
using System;
using System.Globalization;
using System.Windows;
using QuataRel.GasMileage.Converters;
using Xunit;

namespace QuataRel.GasMileage.Tests
{
    public class ConverterTests
    {
        private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

        [Fact]
        public void DateTimeConverterFormatsWithOrWithoutAPatternAndParsesBack()
        {
            var converter = new DateTimeConverter();
            var date = new DateTime(2026, 12, 1);

            // With the invariant culture, "d" gives MM/dd/yyyy; with no pattern, the full date and
            // time is expected.
            Assert.Equal("12/01/2026", converter.Convert(date, typeof(string), "d", Culture));
            Assert.Equal("12/01/2026 00:00:00", converter.Convert(date, typeof(string), null, Culture));
            // A value that is not a DateTime converts to null instead of throwing.
            Assert.Null(converter.Convert("not a date", typeof(string), null, Culture));
            Assert.Equal(date, converter.ConvertBack("12/01/2026", typeof(DateTime), "d", Culture));
            // A null string converts back to null, not to a default DateTime.
            Assert.Null(converter.ConvertBack(null, typeof(DateTime), "d", Culture));
        }

        [Fact]
        public void NoZerosConverterShowsZeroAsEmpty()
        {
            var converter = new NoZerosConverter();

            Assert.Equal("", converter.Convert(0.0, typeof(string), null, Culture));
            // Non-zero values come back as the same double, not as text, so only zero is replaced.
            Assert.Equal(12.5, converter.Convert(12.5, typeof(string), null, Culture));
            Assert.Null(converter.Convert(null, typeof(string), null, Culture));
        }

        [Fact]
        public void TextFormatConverterFormatsMilesPerGallonAndLeavesNullAlone()
        {
            var converter = new TextFormatConverter();

            // The parameter is a composite format string, so 27.94 with {0:0.0} rounds to 27.9.
            Assert.Equal("27.9 mpg", converter.Convert(27.94, typeof(string), "{0:0.0} mpg", Culture));
            Assert.Null(converter.Convert(null, typeof(string), "{0:0.0} mpg", Culture));
        }

        [Fact]
        public void VisibilityConverterGoesBothWays()
        {
            var converter = new VisibilityConverter();

            Assert.Equal(Visibility.Visible, converter.Convert(true, typeof(Visibility), null, Culture));
            Assert.Equal(Visibility.Collapsed, converter.Convert(false, typeof(Visibility), null, Culture));
            // ConvertBack maps Visible to true and Collapsed to false, reversing Convert.
            Assert.Equal(true, converter.ConvertBack(Visibility.Visible, typeof(bool), null, Culture));
            Assert.Equal(false, converter.ConvertBack(Visibility.Collapsed, typeof(bool), null, Culture));
        }
    }
}
