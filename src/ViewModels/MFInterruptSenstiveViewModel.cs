/*
 * Holds the popup for the MF interrupt sensitivity setting, a value the Up and Down commands
 * change through the shared LensSetting view model. Setup must run first: it stores the close
 * action and snapshots the current value. OK closes and keeps whatever Up and Down produced.
 * Cancel writes the snapshot back, then closes once that write reports success. The Browser and
 * ToolTip commands only show help and leave the value alone.
 */
using System;
using LensUtility.Frameworks;
using LensUtility.Models;
using LensUtility.Properties;

namespace LensUtility.ViewModels
{
    class MFInterruptSenstiveViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned only in Setup. The OK and Cancel paths call it without a null check, so Setup
        /// must run before either command is used.
        /// </summary>
        private Action OnClose = null;

        public System.Windows.Input.ICommand OkCommand { set; get; }

        public System.Windows.Input.ICommand CancelCommand { set; get; }
        public System.Windows.Input.ICommand UpCommand { set; get; }
        public System.Windows.Input.ICommand DownCommand { set; get; }
        public System.Windows.Input.ICommand BrowserCommand { set; get; }
        public System.Windows.Input.ICommand ToolTipCommand { set; get; }
        /// <summary>
        /// Value captured by Setup that Cancel restores. It is refreshed on each Setup, so it
        /// always holds the value from when the popup was last opened.
        /// </summary>
        private int lastMFInterruptSenstive;

        public MFInterruptSenstiveViewModel()
        {
            CancelCommand = CreateCommand((v) =>
            {
                restore_MFInterruptSenstive();
            }, (v) => { return true; });
            UpCommand = CreateCommand((v) =>
            {
                LensSetting.IncrementSenstive();
            }, (v) => { return true; });
            DownCommand = CreateCommand((v) =>
            {
                LensSetting.DecrementSenstive();
            }, (v) => { return true; });

            OkCommand = CreateCommand((v) =>
            {
                OnClose();
            }, (v) => { return true; });

            ToolTipCommand = CreateCommand((v) =>
            {
                ShowTooltip();
            }, (v) => { return true; });

            BrowserCommand = CreateCommand((v) =>
            {
                string url = ServerModel.RingDetail(RingFunc.MF_INTERRUPT_SENSITIVE);
                // A null or empty URL from the server lookup means there is no detail page, so
                // nothing is launched.
                if (url == null || url == "") return;
                System.Diagnostics.Process.Start(url);
            }, (v) => { return true; });
        }

        public void Setup(Action close)
        {
            this.OnClose = close;
            // Clears any restore callback an earlier cancel may have left installed, before the
            // new snapshot is taken.
            LensSetting.OnChangeMFInterruptSenstive = null;
            this.lastMFInterruptSenstive = LensSetting.MFInterruptSenstive;
        }

        public LensSettingViewModel LensSetting { get { return AppViewModel.Current.LensSetting; } }

        public void ShowTooltip()
        {
            if (BasicInfoViewModel.Current.isSupport_SettingMFInterruptSenstive())
            {
                AppViewModel.Current.Message.Tooltip(LensUtility.Properties.Resources.MFInterruptSensitive,
                    LensUtility.Properties.Resources.RingSetting_MFInterruptSensitiveExplanation,
                    () =>
                    {
                        AppViewModel.Current.Message.Close();
                    });
            }
        }
        /// <summary>
        /// If the value is unchanged there is nothing to write, so the popup closes at once.
        /// </summary>
        private void restore_MFInterruptSenstive()
        {
            if (LensSetting.MFInterruptSenstive != this.lastMFInterruptSenstive)
            {
                // The callback is installed before the assignment below, so it is already in place
                // when the write reports back. It removes itself, and closes only on a true
                // result, so a failed restore leaves the popup open.
                LensSetting.OnChangeMFInterruptSenstive = new System.Action<bool>((result) => {
                    LensSetting.OnChangeMFInterruptSenstive = null;
                    if (result)
                    {
                        OnClose();
                    }
                });
                LensSetting.MFInterruptSenstive = this.lastMFInterruptSenstive;
            }
            else
            {
                OnClose();
            }
        }

    }
}
