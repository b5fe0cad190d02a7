/*
 * Backs the pinto adjustment dialog. Setup must run first: it stores the close action and records
 * the current LensSetting.Pinto. Cancel puts that recorded value back before closing, while OK
 * closes and keeps whatever value was set. The remaining commands show a tooltip or open a detail
 * URL.
 */
using LensUtility.Frameworks;
using LensUtility.Models;
using LensUtility.Properties;
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace LensUtility.ViewModels
{
    internal class AdjustmentPintoViewModel : ViewModelBase
    {
        private Action OnClose;
        private int lastPinto;

        public ICommand OkCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand BrowserCommand { get; set; }
        public ICommand ToolTipCommand { get; set; }
        public AdjustmentPintoViewModel()
        {
            CancelCommand = CreateCommand((v) =>
            {
                // If the value changed, a one-shot handler is registered before the old value is
                // assigned. The handler clears itself and closes the dialog only when it receives
                // true, so a failed restore leaves the dialog open.
                if (LensSetting.Pinto != lastPinto)
                {
                    LensSetting.OnChangeAdjustmentPinto = delegate (bool result)
                    {
                        LensSetting.OnChangeAdjustmentPinto = null;
                        if (result)
                            OnClose();
                    };
                    LensSetting.Pinto = lastPinto;

                    return;
                }

                OnClose();
            }, (v) =>
            {
                return true;
            });

            OkCommand = CreateCommand((v) =>
            {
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
                // An empty or null URL does nothing; otherwise the string is passed to
                // Process.Start.
                var url = ServerModel.AdjustmentDetail(AdjustFunc.ADJUST_PINTO);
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
            // Clears any handler left over from an earlier cancel, so a later change does not
            // close this dialog.
            LensSetting.OnChangeAdjustmentPinto = null;
            this.lastPinto = LensSetting.Pinto;
        }

        public LensSettingViewModel LensSetting => AppViewModel.Current.LensSetting;
        public BasicInfoViewModel BasicInfo => AppViewModel.Current.BasicInfo;
        public void ShowTooltip()
        {
            AppViewModel.Current.Message.Tooltip(Resources.Adjustment_AfRevision,
                AppViewModel.Current.BasicInfo.AFExplanationAndAFTypeName + Environment.NewLine +
                Environment.NewLine +
                 Resources.Adjustment_AfRevisionDescription,
                        () => AppViewModel.Current.Message.Close());
        }
    }
}
