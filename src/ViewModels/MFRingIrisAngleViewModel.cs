/*
 * Backs the MF ring iris angle dialog. Setup stores the close action and records
 * LensSetting.MFRingIrisAngle. Up and Down step the angle through LensSetting, while OK closes and
 * keeps the current value. Cancel restores the recorded angle and closes only after the restore
 * reports success. The tooltip command and the browser command add help text and a detail URL.
 */
using LensUtility.Frameworks;
using LensUtility.Models;
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace LensUtility.ViewModels
{
    internal class MFRingIrisAngleViewModel : ViewModelBase
    {
        private Action OnClose;
        private int lastMFRingIrisAngle;

        public ICommand OkCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand UpCommand { get; set; }
        public ICommand DownCommand { get; set; }
        public ICommand BrowserCommand { get; set; }
        public ICommand ToolTipCommand { get; set; }
        public MFRingIrisAngleViewModel()
        {
            CancelCommand = CreateCommand((v) =>
            {
                restore_MFRingIrisAngle();
            }, (v) =>
            {
                return true;
            });

            UpCommand = CreateCommand((v) =>
            {
                LensSetting.IncrementIrisAngle();
            }, (v) =>
            {
                return true;
            });

            DownCommand = CreateCommand((v) =>
            {
                LensSetting.DecrementIrisAngle();
            }, (v) =>
            {
                return true;
            });

            OkCommand = CreateCommand((v) =>
            {
                // OnClose is set only by Setup, so Setup has to run before OK or Cancel is used.
                OnClose();
            }, (v) =>
            {
                return true;
            });

            ToolTipCommand = CreateCommand((v) =>
            {
                ShowTooltip();
            }, (v) =>
            {
                return true;
            });

            BrowserCommand = CreateCommand((v) =>
            {
                var url = ServerModel.RingDetail(RingFunc.MF_RING_IRIS_ANGLE);
                if ((url == null) || (url == ""))
                {
                    return;
                }

                Process.Start(url);
            }, (v) =>
            {
                return true;
            });
        }

        public void Setup(Action close)
        {
            OnClose = close;
            // Drops any handler left from an earlier cancel, so a later angle change does not
            // close this dialog.
            LensSetting.OnChangeMFRingIrisAngle = null;
            this.lastMFRingIrisAngle = LensSetting.MFRingIrisAngle;
        }

        public LensSettingViewModel LensSetting => AppViewModel.Current.LensSetting;
        public void ShowTooltip()
        {
            // The tooltip is shown only when the lens supports the iris angle setting; otherwise
            // the command does nothing.
            if (BasicInfoViewModel.Current.isSupport_SettingMFRingIrisAngle())
            {
                AppViewModel.Current.Message.Tooltip(Properties.Resources.Home_IrisAngle,
                    Properties.Resources.RingSetting_IrisAngleExplanation,
                            () => AppViewModel.Current.Message.Close());
            }
        }

        private void restore_MFRingIrisAngle()
        {
            // An unchanged angle closes at once. Otherwise a self-clearing handler is registered
            // before the old angle is assigned, and it closes the dialog only when it is given
            // true.
            if (LensSetting.MFRingIrisAngle != lastMFRingIrisAngle)
            {
                LensSetting.OnChangeMFRingIrisAngle = delegate (bool result)
                {
                    LensSetting.OnChangeMFRingIrisAngle = null;
                    if (result)
                        OnClose();
                };
                LensSetting.MFRingIrisAngle = lastMFRingIrisAngle;
                return;
            }

            OnClose();
        }
    }
}
