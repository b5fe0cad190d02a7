/*
 * Shows an element when an enum value's name matches one of the comma-separated names in the
 * converter parameter, and collapses it otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace LensUtility.Frameworks
{
	public class EnumToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null || parameter == null || !(value is Enum))
			{
				return Visibility.Collapsed;
			}

			string enumValue = value.ToString();

			// Each name is trimmed before comparison. For example, with parameter "Linear,
			// NonLinear" and value RingResponse.NonLinear, the second entry matches and the result
			// is Visible.
			string[] param = parameter.ToString().Split(',');
			bool result = false;

			foreach (var item in param)
			{
				result = enumValue == item.Trim();
				if (result)
					break;
			}

			return result ? Visibility.Visible : Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
