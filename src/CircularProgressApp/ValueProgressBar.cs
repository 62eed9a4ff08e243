/*
 * Binding converter that turns a percentage into the fraction a progress bar expects.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CircularProgressApp
{
    public class ValueProgressBar : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double, so 75 becomes 0.75, and inputs outside 0–100 give
            // fractions outside 0–1.
            return (double)value / 100;

        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                             CultureInfo culture)
        {
            return new NotImplementedException();
        }
    }

}
