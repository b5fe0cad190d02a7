/*
 * An ICommand that runs a given action and asks an optional predicate whether it may run.
 * CanExecuteChanged is forwarded to CommandManager.RequerySuggested, so WPF re-queries the
 * predicate on its own schedule.
 */
using System;
using System.Windows.Input;

namespace LensUtility.Frameworks
{
	class DelegateCommand : ICommand
	{
		Action<object> _command;
		Func<object, bool> _canExecute;

		public DelegateCommand(Action<object> command, Func<object, bool> canExecute = null)
		{
			if (command == null)
			{
				throw new ArgumentNullException();
			}

			_command = command;
			_canExecute = canExecute;
		}

		void ICommand.Execute(object parameter)
		{
			_command(parameter);
		}

		bool ICommand.CanExecute(object parameter)
		{
			// With no predicate given, the command can always run.
			if (_canExecute == null)
			{
				return true;
			}
			else
			{
				return _canExecute(parameter);
			}
		}

		event EventHandler ICommand.CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}
	}
}
