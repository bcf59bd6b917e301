/*
 * Blanks out values whose text form is exactly "0", so an unset double such as 0.0 shows an empty
 * box, while 0.5 or "00" pass through unchanged; ConvertBack returns its input untouched.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace QuataRel.GasMileage.Converters
{
    public class NoZerosConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            if (value.ToString() == "0")
                return "";
            return value;
        }



        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
