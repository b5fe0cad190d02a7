/*
 * Static helpers that show a standard Windows save or open file dialog and pass the chosen path to
 * a callback. The first filter entry starts selected, and the callback runs only after the user
 * confirms the dialog.
 */
using Microsoft.Win32;
using System;

namespace LensUtility.Frameworks
{
	public class CommonFileUtils
	{
		public static void SaveWithDialog(string filename, string filter, Action<string> action)
		{
			if (action == null)
			{
				return;
			}

			var fileDialog = new SaveFileDialog();
			fileDialog.FileName = filename;
			fileDialog.FilterIndex = 1;
			fileDialog.Filter = filter;

			// ShowDialog returns a nullable bool, so cancelling (false) or closing the dialog
			// (null) both skip the action.
			if (fileDialog.ShowDialog() == true)
			{
				action(fileDialog.FileName);
			}
		}

		public static void LoadWithDialog(string filter, Action<string> action)
		{
			if (action == null)
			{
				return;
			}

			var fileDialog = new OpenFileDialog();
			fileDialog.FilterIndex = 1;
			fileDialog.Filter = filter;

			if (fileDialog.ShowDialog() == true)
			{
				action(fileDialog.FileName);
			}
		}
	}
}
