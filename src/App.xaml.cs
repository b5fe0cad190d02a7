using System;
using System.Windows;

namespace LensUtility
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The main window's title bar shows whether the program has the focus.
        /// </summary>
        private void Application_Activated(object sender, EventArgs e)
        {
            if (MainWindow is MainWindow window)
            {
                window.ActiveWindow = true;
            }
        }

        private void Application_Deactivated(object sender, EventArgs e)
        {
            if (MainWindow is MainWindow window)
            {
                window.ActiveWindow = false;
            }
        }
    }
}
