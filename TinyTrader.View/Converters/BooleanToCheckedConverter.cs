/*
 * Turns a bound boolean into the relative path of a small checked or access-denied icon.
 */
using System;
using System.Windows.Data;
using System.Globalization;
namespace TinyTrader.View.Converters
{
    class BooleanToCheckedConverter:IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // A null or non-boolean value yields an empty string instead of either path.
            return (!(value is bool)) ? string.Empty : ((bool)value) ? "Images\\CheckedSmall.png" : "Images\\AccessDeniedSmall.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return false;
        }

        #endregion
    }
}
