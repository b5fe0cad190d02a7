/*
 * Holds the popup for the ring response mode and the ring angle, both on the shared LensSetting
 * view model. Setup snapshots both values. Up and Down change the angle, and OK keeps what is set.
 * Cancel restores in a fixed order: the response first, then the angle only after the response
 * write succeeds, and it closes only after the angle step succeeds or finds nothing to change. The
 * tooltip's second description depends on whether the lens supports setting the MF ring angle.
 */
using System;
using LensUtility.Frameworks;
using LensUtility.Models;
using LensUtility.Properties;

namespace LensUtility.ViewModels
{
    class RingResponseViewModel : ViewModelBase {

        /// <summary>
        /// Set only by Setup. Both the OK and Cancel chains call it without a null check.
        /// </summary>
        private Action OnClose = null;

        public System.Windows.Input.ICommand OkCommand { set; get; }

        public System.Windows.Input.ICommand CancelCommand { set; get; }
        public System.Windows.Input.ICommand UpCommand { set; get; }
        public System.Windows.Input.ICommand DownCommand { set; get; }
        public System.Windows.Input.ICommand BrowserCommand { set; get; }
        public System.Windows.Input.ICommand ToolTipCommand { set; get; }
        /// <summary>
        /// Snapshots from Setup. Cancel restores the response first and then the angle.
        /// </summary>
        private RingResponse lastResponse;
        private int lastAngle;

        public RingResponseViewModel()
        {
            CancelCommand = CreateCommand((v) =>
            {
                restore_RingResponse();
            }, (v) => { return true; });
            UpCommand = CreateCommand((v) =>
            {
                LensSetting.IncrementAngle();
            }, (v) => { return true; });
            DownCommand = CreateCommand((v) =>
            {
                LensSetting.DecrementAngle();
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
                string url = ServerModel.RingDetail(RingFunc.RING_RESPONSE);
                if (url == null || url == "") return;
                System.Diagnostics.Process.Start(url);
            }, (v) => { return true; });
        }

        public void Setup(Action close)
        {
            this.OnClose = close;
            // Clears a leftover response callback before taking the snapshots.
            LensSetting.OnChangeRingResponse = null;
            this.lastResponse = LensSetting.RingResponse;
            this.lastAngle = LensSetting.RingAngle;
        }

        public LensSettingViewModel LensSetting { get { return AppViewModel.Current.LensSetting; } }

        public void ShowTooltip()
        {
            // When the angle can be set, the regular second description is shown. Otherwise a
            // variant written for lenses without angle support is used.
            if (BasicInfoViewModel.Current.isSupport_SettingMFRingAngle())
            {
                AppViewModel.Current.Message.Tooltip(LensUtility.Properties.Resources.Home_RingResponseSetting,
                LensUtility.Properties.Resources.RingSetting_RingResponseExplanation,
                LensUtility.Properties.Resources.RingSetting_RingResponseNonLinear,
                LensUtility.Properties.Resources.RingSetting_RingResponseLinear,
                LensUtility.Properties.Resources.RingSetting_RingResponseExplanationDescription1,
                LensUtility.Properties.Resources.RingSetting_RingResponseExplanationDescription2,
                () =>
                {
                    AppViewModel.Current.Message.Close();
                });
            }else{
                AppViewModel.Current.Message.Tooltip(LensUtility.Properties.Resources.Home_RingResponseSetting,
                LensUtility.Properties.Resources.RingSetting_RingResponseExplanation,
                LensUtility.Properties.Resources.RingSetting_RingResponseNonLinear,
                LensUtility.Properties.Resources.RingSetting_RingResponseLinear,
                LensUtility.Properties.Resources.RingSetting_RingResponseExplanationDescription1,
                LensUtility.Properties.Resources.RingSetting_RingResponseExplanationDescription2_AngleNotSupport,
                () =>
                {
                    AppViewModel.Current.Message.Close();
                });
            }
        }
        /// <summary>
        /// Second step of Cancel, reached only after the response is restored or found unchanged.
        /// It ends the chain by closing, either at once or after a successful angle write.
        /// </summary>
        private void restore_RingAngle()
        {
            if (LensSetting.RingAngle != this.lastAngle)
            {
                // Set before the assignment so it is in place when the write reports back. A false
                // result stops the chain with the popup still open.
                LensSetting.OnChangeRingAngle = new System.Action<bool>((result) => {
                    LensSetting.OnChangeRingAngle = null;
                    if (result)
                    {
                        OnClose();
                    }
                });
                LensSetting.RingAngle = this.lastAngle;
            }
            else
            {
                OnClose();
            }
        }
        /// <summary>
        /// First step of Cancel. Example: if both values changed, this writes the response, a true
        /// result calls restore_RingAngle, that writes the angle, and a second true result closes.
        /// A false result at either step leaves the popup open.
        /// </summary>
        private void restore_RingResponse()
        {
            if (LensSetting.RingResponse != this.lastResponse)
            {
                // Chains to the angle step only on success, so the angle is never written after a
                // failed response write.
                LensSetting.OnChangeRingResponse = new System.Action<bool>((result) => {
                    LensSetting.OnChangeRingResponse = null;
                    if (result)
                    {
                        restore_RingAngle();
                    }
                });
                LensSetting.RingResponse = this.lastResponse;
            }
            else
            {
                restore_RingAngle();
            }
        }
    }
}
