/*
 * Hosts six setting popups and decides which one is visible. Show records the requested id, lets
 * the matching child view model take its snapshot with Close as its close action, and then marks
 * the popup as shown. The children call that action from their own OK and Cancel paths. One shown
 * flag drives the overall visibility and the blur value. Each panel's visibility compares the
 * stored id with its own kind.
 */
using LensUtility.Frameworks;
using LensUtility.Models;
using LensUtility.Properties;
using System;
using System.Windows;

namespace LensUtility.ViewModels
{
    internal class PopupViewModel : ViewModelBase
    {
        /// <summary>
        /// Last requested popup. Close does not reset it, so the panel visibilities keep pointing
        /// at it while PopupVisibility is false.
        /// </summary>
        private PopupId popupId;
        private bool _show_popup = false;

        public PopupViewModel()
        {
            // The children are created once and reused across shows. Their per-show state is reset
            // by each Setup call.
            ButtonFunctionSelect = new ButtonFunctionSelectViewModel();
            RingDirection = new RingDirectionViewModel();
            RingResponse = new RingResponseViewModel();
            AdjustmentPinto = new AdjustmentPintoViewModel();
            MFInterruptSenstive = new MFInterruptSenstiveViewModel();
            MFRingIrisAngle = new MFRingIrisAngleViewModel();
        }

        public ButtonFunctionSelectViewModel ButtonFunctionSelect { get; private set; }
        public RingDirectionViewModel RingDirection { get; private set; }
        public RingResponseViewModel RingResponse { get; private set; }
        public AdjustmentPintoViewModel AdjustmentPinto { get; private set; }
        public MFInterruptSenstiveViewModel MFInterruptSenstive { get; private set; }
        public MFRingIrisAngleViewModel MFRingIrisAngle { get; private set; }

        /// <summary>
        /// sw_id is used only by FunctionSelect. Its default of -1 is passed through unchanged when
        /// the caller omits it.
        /// </summary>
        public void Show(PopupId popup_id, int sw_id = -1)
        {
            popupId = popup_id;
            // An id with no case here calls no Setup, but the popup is still marked as shown.
            switch (popup_id)
            {
                case PopupId.FunctionSelect:
                    ButtonFunctionSelect.Setup(sw_id, new Action(this.Close));
                    break;
                case PopupId.RingDirection:
                    RingDirection.Setup(new Action(this.Close));
                    break;
                case PopupId.RingResponse:
                    RingResponse.Setup(new Action(this.Close));
                    break;
                case PopupId.AdjustmentPinto:
                    AdjustmentPinto.Setup(new Action(this.Close));
                    break;
                case PopupId.MFInterruptSenstive:
                    MFInterruptSenstive.Setup(new Action(this.Close));
                    break;
                case PopupId.MFRingIrisAngle:
                    MFRingIrisAngle.Setup(new Action(this.Close));
                    break;
            }
            // Set after Setup, so the child already holds its snapshot and close action when the
            // panel becomes visible.
            showPopup = true;
        }

        public void Close()
        {
            showPopup = false;
        }


        /// <summary>
        /// Raises every panel visibility on each change, because those values depend on popupId,
        /// which Show changed just before.
        /// </summary>
        private bool showPopup
        {
            get
            {
                return _show_popup;
            }
            set
            {
                _show_popup = value;
                RaisePropertyChanged("PopupVisibility");
                RaisePropertyChanged("MessageBlurEffect");
                RaisePropertyChanged("ButtonFunctionVisibility");
                RaisePropertyChanged("RingDirectionVisibility");
                RaisePropertyChanged("RingResponseVisibility");
                RaisePropertyChanged("AdjustmentPintoVisibility");
                RaisePropertyChanged("MFInterruptSenstiveVisibility");
                RaisePropertyChanged("MFRingIrisAngleVisibility");
                AppViewModel.Current.UpdateBackgroundBlur();
            }
        }

        /// <summary>
        /// 5 while the popup is open, 0 after Close.
        /// </summary>
        public int MessageBlurEffect
        {
            get
            {
                return  _show_popup ? 5 : 0;
            }
        }

        public Visibility PopupVisibility
        {
            get { return ToVisibility(_show_popup); }
        }
        public Visibility ButtonFunctionVisibility
        {
            get { return ToVisibility(popupId == PopupId.FunctionSelect); }
        }
        public Visibility RingDirectionVisibility
        {
            get { return ToVisibility(popupId == PopupId.RingDirection); }
        }
        public Visibility RingResponseVisibility
        {
            get { return ToVisibility(popupId == PopupId.RingResponse); }
        }
        public Visibility AdjustmentPintoVisibility
        {
            get { return ToVisibility(popupId == PopupId.AdjustmentPinto); }
        }
        public Visibility MFInterruptSenstiveVisibility
        {
            get { return ToVisibility(popupId == PopupId.MFInterruptSenstive); }
        }
        public Visibility MFRingIrisAngleVisibility
        {
            get { return ToVisibility(popupId == PopupId.MFRingIrisAngle); }
        }
    }
}
