/*
 * Binds a radio button's checked state to an enum. The parameter names the member that button
 * stands for.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace LensUtility.Frameworks
{
	public class RadioBoolToEnumConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,System.Globalization.CultureInfo culture)
		{
			string param = parameter as string;
			if (param == null)
			{
				return DependencyProperty.UnsetValue;
			}

			// Values that are not a defined member of their enum type give UnsetValue, for example
			// a number cast to the enum with no name.
			if (Enum.IsDefined(value.GetType(), value) == false)
			{
				return DependencyProperty.UnsetValue;
			}

			return Enum.Parse(value.GetType(), param).Equals(value);
		}

		public object ConvertBack(object value, Type targetType, object parameter,System.Globalization.CultureInfo culture)
		{
			string param = parameter as string;
			if (param == null)
			{
				return DependencyProperty.UnsetValue;
			}

			// Only a button turning checked writes back, parsing the parameter into targetType.
			// Unchecking returns UnsetValue, so the source keeps the value set by the newly
			// checked button.
			if (true.Equals(value))
			{
				return Enum.Parse(targetType, param);
			}
			else
			{
				return DependencyProperty.UnsetValue;
			}
		}
	}
}
