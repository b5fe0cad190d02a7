/*
 * Holds the popup for the ring direction setting on the shared LensSetting view model. Setup
 * snapshots the current direction and stores the close action. OK closes and keeps the current
 * direction. Cancel writes the snapshot back and closes only when that write reports success, or
 * closes at once if nothing changed. The tooltip uses one of two explanation texts depending on
 * the lens mount type.
 */
using System;
using LensUtility.Frameworks;
using LensUtility.Models;
using LensUtility.Properties;

namespace LensUtility.ViewModels {
    class RingDirectionViewModel : ViewModelBase {

        /// <summary>
        /// Set only by Setup. The commands call it without a null check, so Setup must come first.
        /// </summary>
        private Action OnClose = null;

        public System.Windows.Input.ICommand OkCommand { set; get; }
        public System.Windows.Input.ICommand CancelCommand { set; get; }
        public System.Windows.Input.ICommand BrowserCommand { set; get; }
        public System.Windows.Input.ICommand ToolTipCommand { set; get; }

        /// <summary>
        /// Direction captured when the popup opens. Cancel compares against it and restores it.
        /// </summary>
        private RingDirection lastDirection;

        public RingDirectionViewModel()
        {
            CancelCommand = CreateCommand((v) =>
            {
                if (LensSetting.Direction != this.lastDirection)
                {
                    // Installed before the assignment so it is already waiting when the write
                    // reports its result. It removes itself, and closes only on true, so a failed
                    // restore keeps the popup open.
                    LensSetting.OnChangeRingDirection = new System.Action<bool>((result) => {
                        LensSetting.OnChangeRingDirection = null;
                        if (result)
                        {
                            OnClose();
                        }
                    });
                    LensSetting.Direction = this.lastDirection;
                }
                else
                {
                    OnClose();
                }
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
                string url = ServerModel.RingDetail(RingFunc.RING_DIRECTION);
                // A null or empty URL means there is no detail page, so nothing is opened.
                if (url == null || url == "") return;
                System.Diagnostics.Process.Start(url);
            }, (v) => { return true; });
        }

        public void Setup(Action close)
        {
            this.OnClose = close;
            // Clears a callback that an earlier cancel may have left, then takes a fresh snapshot.
            LensSetting.OnChangeRingDirection = null;
            this.lastDirection = LensSetting.Direction;
        }

        public LensSettingViewModel LensSetting { get { return AppViewModel.Current.LensSetting; } }

        public void ShowTooltip()
        {
            // A NikonZ mount gets the explanation text written for that mount. Every other mount
            // type gets the general text. The labels and descriptions are the same in both
            // branches.
            if(AppViewModel.Current.BasicInfo.MountType == MountType.NikonZ){
                AppViewModel.Current.Message.Tooltip(LensUtility.Properties.Resources.Home_RingDirectionSetting,
                LensUtility.Properties.Resources.RingSetting_RingDirectionExplanationForZ,
                LensUtility.Properties.Resources.RingSetting_RingDirectionDefault,
                LensUtility.Properties.Resources.RingSetting_RingDirectionReverse,
                LensUtility.Properties.Resources.RingSetting_RingDirectionExplanationDescription1,
                LensUtility.Properties.Resources.RingSetting_RingDirectionExplanationDescription2,
                () =>
                {
                    AppViewModel.Current.Message.Close();
                });
            }else{
                AppViewModel.Current.Message.Tooltip(LensUtility.Properties.Resources.Home_RingDirectionSetting,
                LensUtility.Properties.Resources.RingSetting_RingDirectionExplanation,
                LensUtility.Properties.Resources.RingSetting_RingDirectionDefault,
                LensUtility.Properties.Resources.RingSetting_RingDirectionReverse,
                LensUtility.Properties.Resources.RingSetting_RingDirectionExplanationDescription1,
                LensUtility.Properties.Resources.RingSetting_RingDirectionExplanationDescription2,
                () =>
                {
                    AppViewModel.Current.Message.Close();
                });
            }
        }

    }
}
