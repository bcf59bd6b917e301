/*
 * Formats DateTime values for display, using the converter parameter as the format string, and
 * parses text back into a DateTime with the binding's culture.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace QuataRel.GasMileage.Converters
{
    public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other value, including null, converts to null.
            if (value is DateTime)
            {
                var dt = (DateTime) value;
                if (parameter != null)
                    return dt.ToString(parameter as string, culture);
                return dt.ToString(culture);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var input = value as string;
            if (input == null)
                return null;

            // DateTime.Parse throws FormatException on text it cannot read; null input returns
            // null above.
            return DateTime.Parse(input, culture);
        }
    }
}
