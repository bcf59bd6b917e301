/*
 * Applies the converter parameter as a composite format string in both directions; for example,
 * parameter "{0:F1} mpg" turns 23.456 into "23.5 mpg" under a culture with a period decimal
 * separator.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace QuataRel.GasMileage.Converters
{
    public class TextFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Format(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Format(value, parameter);
        }

        private static object Format(object value, object param)
        {
            // Null values pass through, but param must be non-null whenever value is not, since it
            // is dereferenced here.
            if (value != null)
                return String.Format(param.ToString(), value);

            return value;
        }
    }
}
