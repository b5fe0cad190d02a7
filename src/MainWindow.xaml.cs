/*
 * Code-behind for a main window that draws its own title bar and buttons and shares the single
 * AppViewModel.Current instance as its data context. Both the system close path and the close
 * button refuse to end the app while a firmware update runs, or while a camera is connected
 * outside safe mode, and show one message at a time. Maximise and restore are done by hand: the
 * window is resized to the work area, and the maximized flag records this. Window_SizeChanged and
 * the title-bar drag handler read that flag, so it must be set or cleared before any bounds
 * change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LensUtility.ViewModels;
using LensUtility.Utilities;
using LensUtility.Properties;

namespace LensUtility
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// True only while the window fills the work area through MaxWindow_Click; a window
        /// maximised by the system leaves it false.
        /// </summary>
        private bool maximized;
        /// <summary>
        /// Bounds saved by MaxWindow_Click and put back by RestoreWindow_Click after a maximise by
        /// the button; they stay 0 until the window has been maximised that way once.
        /// </summary>
        private double HeightBackup;
        private double WidthBackup;
        private double LeftBackup;
        private double TopBackup;

        public MainWindow()
        {
            this.DataContext = AppViewModel.Current;
            InitializeComponent();

        }

        /// <summary>
        /// Write-only: true gives the title bar the primary brush and false gives it the main-area
        /// brush. FindResource throws if a key is missing.
        /// </summary>
        public bool ActiveWindow
        {
            set
            {
                if (value)
                {
                    title_bar.Background = FindResource("primaryBackgroundBrush") as System.Windows.Media.Brush;
                }
                else
                {
                    title_bar.Background = FindResource("mainAreaBackgroundBrush") as System.Windows.Media.Brush;
                }
            }
        }



        /// <summary>
        /// 画面を閉じる
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The firmware check runs first, so during an update its message wins even when a
            // camera is also connected. A message is shown only if none is visible, so repeated
            // close attempts do not stack prompts.
            if (LensClient.IsFirmwareUpdating)
            {
                // ファームウェアの更新中はアプリを終了できない。
                if (AppViewModel.Current.Message.MessageVisibility != Visibility.Visible)
                {
                    AppViewModel.Current.Message.Show(Properties.Resources.Common_UpdatingCannotEnd, () =>
                    {
                        AppViewModel.Current.Message.Close();
                    });
                }
                // Cancelling keeps the window open; when neither condition holds, closing goes
                // ahead.
                e.Cancel = true;
            }
            else if (AppViewModel.Current.ConnectState == ConnectState.CONNECT_COMPLETE &&
                !AppViewModel.Current.IsSafeMode)
            {
                // カメラが接続中の場合は、アプリを終了できない。
                if (AppViewModel.Current.Message.MessageVisibility != Visibility.Visible)
                {
                    AppViewModel.Current.Message.Show(Properties.Resources.Common_AppEndError, () =>
                    {
                        AppViewModel.Current.Message.Close();
                    });
                }
                e.Cancel = true;
            }
        }


        /// <summary>
        /// 画面を閉じる
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Runs the same checks as Window_Closing but does not cancel anything; Close() then
            // raises Closing, which repeats them.
            if (LensClient.IsFirmwareUpdating)
            {
                // ファームウェアの更新中はアプリを終了できない。
                if (AppViewModel.Current.Message.MessageVisibility != Visibility.Visible)
                {
                    AppViewModel.Current.Message.Show(Properties.Resources.Common_UpdatingCannotEnd, () =>
                    {
                        AppViewModel.Current.Message.Close();
                    });
                }
            }
            else if (AppViewModel.Current.ConnectState == ConnectState.CONNECT_COMPLETE &&
                !AppViewModel.Current.IsSafeMode)
            {
                // カメラが接続中の場合は、アプリを終了できない。
                if (AppViewModel.Current.Message.MessageVisibility != Visibility.Visible)
                {
                    AppViewModel.Current.Message.Show(Properties.Resources.Common_AppEndError, () =>
                    {
                        AppViewModel.Current.Message.Close();
                    });
                }
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// ウィンドウを最大化する。
        /// </summary>
        private void MaxWindow_Click(object sender, RoutedEventArgs e)
        {
            // Set before the bounds change because the Width and Height assignments raise
            // Window_SizeChanged, which reads this flag to show the restore button.
            maximized = true;
            WindowState = WindowState.Normal;
            // Blocks resizing while the window fills the work area.
            ResizeMode = ResizeMode.NoResize;

            HeightBackup = this.Height;
            WidthBackup = this.Width;
            LeftBackup = Left;
            TopBackup = Top;

            // モニタの作業領域に収まっていないと、リサイザーが機能しない。
            this.Width = System.Windows.SystemParameters.WorkArea.Width;
            this.Height = System.Windows.SystemParameters.WorkArea.Height;
            // The window is placed at the work area's corner, so on a multi-monitor setup it always
            // lands on the primary work area.
            Left = System.Windows.SystemParameters.WorkArea.Left;
            Top = System.Windows.SystemParameters.WorkArea.Top;
        }

        /// <summary>
        /// ウィンドウを最大化前のサイズに戻す
        /// </summary>
        private void RestoreWindow_Click(object sender, RoutedEventArgs e)
        {
            // The flag is cleared before the state change so that Window_SizeChanged shows the
            // maximise button again.
            bool maximizedByButton = maximized;
            maximized = false;

            WindowState = WindowState.Normal;
            ResizeMode = ResizeMode.CanResize;
            // A window maximised by the system gets its own bounds back from WindowState.Normal.
            if (!maximizedByButton) return;

            // For example, a 800x600 window at (100,50) that was maximised by the button returns
            // to 800x600 at (100,50).
            Left = LeftBackup;
            Top = TopBackup;
            this.Height = HeightBackup;
            this.Width = WidthBackup;
        }

        /// <summary>
        /// ウィンドウを最小化する
        /// </summary>
        private void MinWindow_Click(object sender, RoutedEventArgs e)
        {
            // The maximized flag is left as it is, so a window maximised by the button still fills
            // the work area when it comes back.
            WindowState = WindowState.Minimized;
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The flag is checked before WindowState because a window maximised by the button
            // stays in the Normal state. Without this check, the Normal case would show the
            // maximise button.
            if (maximized)
            {
                restore_btn.Visibility = Visibility.Visible;
                maxwin_btn.Visibility = Visibility.Collapsed;
                window_base.Margin = new Thickness(5);
            }
            else
            {
                switch (WindowState)
                {
                    case WindowState.Normal:
                        restore_btn.Visibility = Visibility.Collapsed;
                        maxwin_btn.Visibility = Visibility.Visible;
                        window_base.Margin = new Thickness(0);
                        break;

                    // The Maximized and Minimized states share the restore button and the 5-unit
                    // margin.
                    case WindowState.Maximized:
                    case WindowState.Minimized:
                        {
                            restore_btn.Visibility = Visibility.Visible;
                            maxwin_btn.Visibility = Visibility.Collapsed;
                            window_base.Margin = new Thickness(5);
                        }
                        break;
                }
            }

        }

        private void DockPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging is disabled while the window is maximised by the button, so it stays on the
            // work area.
            if (maximized)
            {
                return;
            }

            // DragMove throws unless the left button is down, so other buttons are ignored.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
    }
}
