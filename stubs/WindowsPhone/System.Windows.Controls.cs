// A plain stand-in for Silverlight for Windows Phone's controls, data, input and navigation types, which can't be had or run here:
// only the members that Gas Mileage calls, with no bindings, styles, layout or drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new List<object>();
        }

        public IList Children { get; private set; }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class ScrollViewer : ContentControl
    {
        public void ScrollToVerticalOffset(double offset)
        {
            // Nothing to scroll: the stand-in has no layout.
        }
    }

    public class TextBox : Control
    {
        public static readonly DependencyProperty TextProperty = new DependencyProperty();

        public event KeyEventHandler KeyUp;

        // The stand-in holds no bindings.
        public BindingExpression GetBindingExpression(DependencyProperty dp)
        {
            return null;
        }

        // The phone's side: the user releases a key in this box.
        public void RaiseKeyUp(Key key)
        {
            if (KeyUp != null)
                KeyUp(this, new KeyEventArgs(key));
        }
    }

    public class ListBox : Control
    {
        private object _selectedItem;

        public event SelectionChangedEventHandler SelectionChanged;

        public object SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem == value)
                    return;
                _selectedItem = value;
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs());
            }
        }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public class BindingExpression
    {
        /// <summary>
        /// Does nothing here; in Silverlight, it writes the target's current value back to the
        /// bound source.
        /// </summary>
        public void UpdateSource()
        {
        }
    }
}

namespace System.Windows.Input
{
    public static class FocusManager
    {
        internal static object FocusedElement { get; set; }

        public static object GetFocusedElement()
        {
            return FocusedElement;
        }
    }

    /// <summary>
    /// Only two keys exist here, whereas Silverlight's Key has one value for each keyboard key.
    /// </summary>
    public enum Key
    {
        None,
        Enter
    }

    public class KeyEventArgs : EventArgs
    {
        internal KeyEventArgs(Key key)
        {
            Key = key;
        }

        public Key Key { get; private set; }
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}
