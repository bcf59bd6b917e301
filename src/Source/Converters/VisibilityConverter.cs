/*
 * Maps true to Visible and false to Collapsed, and back. The value is unboxed directly, so null
 * throws NullReferenceException and any non-bool throws InvalidCastException.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QuataRel.GasMileage.Converters
{
    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isVisible = (bool) value;
            return isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var visibility = (Visibility)value;
            return visibility == Visibility.Visible;
        }
    }
}
