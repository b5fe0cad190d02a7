/*
 * Negates a bool in both binding directions.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace LensUtility.Frameworks
{
	public class InverseBoolConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			bool val;
			if (value is bool)
			{
				val = (bool)value;
			}
			else
			{
				// Any non-bool input, null included, yields UnsetValue, so the binding uses its
				// fallback instead of a guessed value.
				return DependencyProperty.UnsetValue;
			}

			return !val;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			bool val;
			if (value is bool)
			{
				val = (bool)value;
			}
			else
			{
				return DependencyProperty.UnsetValue;
			}

			return !val;
		}
	}
}
