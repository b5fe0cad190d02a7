using System;
using System.Windows;
using System.Windows.Input;

namespace LensUtility.Frameworks
{
	public partial class ViewModelBase
	{
		/// <summary>
		/// Visible for true, Collapsed for false, so a hidden element takes no room.
		/// </summary>
		protected static Visibility ToVisibility(bool visible)
		{
			return visible ? Visibility.Visible : Visibility.Collapsed;
		}

		protected ICommand CreateCommand(Action<object> command, Func<object, bool> canExecute)
		{
			return new DelegateCommand(command, canExecute);
		}
	}
}
