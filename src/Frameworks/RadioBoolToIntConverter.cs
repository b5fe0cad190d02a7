using System;
using System.Windows;
using System.Windows.Data;

namespace LensUtility.Frameworks
{
	/// <summary>
	/// Checked when the bound int equals the parameter parsed as an int. ConvertBack returns the
	/// parameter for a checked button and UnsetValue for an unchecked one, so only the checked
	/// one writes back.
	/// </summary>
	public class RadioBoolToIntConverter : IValueConverter
	{
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {       
            if ((int)value == int.Parse(parameter.ToString()))
            {
                return true;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (true.Equals(value))
            {
                return parameter;
            }
            return DependencyProperty.UnsetValue;
        }
    }
}
