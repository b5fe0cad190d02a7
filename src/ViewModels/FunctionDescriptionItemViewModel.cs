/*
 * Backs one entry in a list that describes lens functions. An entry is a custom-button function, a
 * ring setting or an adjustment item, depending on which constructor built it. The constructor
 * records the kind in functionType and keeps the matching enum value in one of three fields. Each
 * property and command then branches on that kind to pick a label, a support check, a tooltip text
 * or a help address. Labels and texts come from Resources, support checks go to
 * BasicInfoViewModel.Current, tooltips are shown through AppViewModel.Current.Message, and Update
 * raises change notifications so bound views re-read the label and visibility.
 */
using LensUtility.Frameworks;
using LensUtility.Models;
using LensUtility.Properties;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace LensUtility.ViewModels
{
    /// <summary>
    /// 機能の説明表示の内容
    /// </summary>
    class FunctionDescriptionItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Selects which of the three fields below is meaningful; a typed constructor assigns only
        /// the field for its kind, and the other two keep their enum defaults.
        /// </summary>
        private FunctionDescriptionType functionType;
        private ButtonFunc buttonFunc;
        private RingFunc ringFunc;
        private AdjustFunc adjustFunc;

        #region ボタン設定関連
        /// <summary>
        /// Both commands are created in the parameterless constructor and can always execute; their
        /// handlers read functionType and the func fields when run, not when created.
        /// </summary>
        public System.Windows.Input.ICommand BrowserCommand { get; set; }
        public System.Windows.Input.ICommand ToolTipCommand { get; set; }

        /// <summary>
        /// Each typed constructor first runs this() to build the commands, then stores the kind and
        /// the value, so these assignments happen after this() has returned.
        /// </summary>
        public FunctionDescriptionItemViewModel(ButtonFunc func) : this()
        {
            functionType = FunctionDescriptionType.Custom;
            buttonFunc = func;

        }

        public FunctionDescriptionItemViewModel(RingFunc func):this()
        {
            functionType = FunctionDescriptionType.Ring;
            ringFunc = func;
        }

        public FunctionDescriptionItemViewModel(AdjustFunc func) : this()
        {
            functionType = FunctionDescriptionType.Adjust;
            adjustFunc = func;
        }

        /// <summary>
        /// Runs first for every typed constructor, so the Update call at its end fires before
        /// functionType and the func field are set; the command lambdas still see the final values
        /// because they read the fields at execution time.
        /// </summary>
        public FunctionDescriptionItemViewModel()
        {
            ToolTipCommand = CreateCommand((v) =>
            {
                // The custom branch searches Button0's function list for entries whose Value
                // equals buttonFunc and shows the first one; First requires at least one matching
                // entry.
                if (functionType== FunctionDescriptionType.Custom)
                {
                    // カスタムボタン設定
                    var funcs = AppViewModel.Current.LensSetting.Button0.ButtonFunctionList.Where(x => x.Value == buttonFunc);
                    // Each tooltip call passes a callback that closes the shared message through
                    // AppViewModel.Current.Message.Close.
                    AppViewModel.Current.Message.Tooltip(funcs.First(), () => AppViewModel.Current.Message.Close());
                }
                else
                if (functionType == FunctionDescriptionType.Ring)
                {
                    // Ring values without a case here show no tooltip.
                    switch (ringFunc)
                    {
                        case RingFunc.RING_DIRECTION:
                            // Both branches pass the same title, option names and descriptions;
                            // only the explanation text differs, chosen when BasicInfo reports
                            // this one mount type.
                            if(AppViewModel.Current.BasicInfo.MountType== MountType.NikonZ)
                            {
                                AppViewModel.Current.Message.Tooltip(Resources.Home_RingDirectionSetting, Resources.RingSetting_RingDirectionExplanationForZ, Resources.RingSetting_RingDirectionDefault, Resources.RingSetting_RingDirectionReverse, Resources.RingSetting_RingDirectionExplanationDescription1, Resources.RingSetting_RingDirectionExplanationDescription2, () => AppViewModel.Current.Message.Close());
                            }
                            else
                            {
                                AppViewModel.Current.Message.Tooltip(Resources.Home_RingDirectionSetting, Resources.RingSetting_RingDirectionExplanation, Resources.RingSetting_RingDirectionDefault, Resources.RingSetting_RingDirectionReverse, Resources.RingSetting_RingDirectionExplanationDescription1, Resources.RingSetting_RingDirectionExplanationDescription2, () => AppViewModel.Current.Message.Close());
                            }
                            break;
                        case RingFunc.RING_RESPONSE:
                            // Only the last description changes: when setting the MF ring angle is
                            // unsupported, the resource ending in AngleNotSupport replaces the
                            // second description.
                            if (BasicInfoViewModel.Current.isSupport_SettingMFRingAngle())
                            {
                                AppViewModel.Current.Message.Tooltip(Resources.Home_RingResponseSetting, Resources.RingSetting_RingResponseExplanation, Resources.RingSetting_RingResponseNonLinear, Resources.RingSetting_RingResponseLinear, Resources.RingSetting_RingResponseExplanationDescription1, Resources.RingSetting_RingResponseExplanationDescription2, () => AppViewModel.Current.Message.Close());
                            }
                            else
                            {
                                AppViewModel.Current.Message.Tooltip(Resources.Home_RingResponseSetting, Resources.RingSetting_RingResponseExplanation, Resources.RingSetting_RingResponseNonLinear, Resources.RingSetting_RingResponseLinear, Resources.RingSetting_RingResponseExplanationDescription1, Resources.RingSetting_RingResponseExplanationDescription2_AngleNotSupport, () => AppViewModel.Current.Message.Close());
                            }
                            break;

                        case RingFunc.MF_INTERRUPT_SENSITIVE:
                            // This case and the next pass only a title and an explanation to
                            // Tooltip, without the option names and descriptions used for
                            // direction and response.
                            AppViewModel.Current.Message.Tooltip(Resources.MFInterruptSensitive, Resources.RingSetting_MFInterruptSensitiveExplanation, () => AppViewModel.Current.Message.Close());
                            break;

                        case RingFunc.MF_RING_IRIS_ANGLE:
                            AppViewModel.Current.Message.Tooltip(Resources.Home_IrisAngle, Resources.RingSetting_IrisAngleExplanation, () => AppViewModel.Current.Message.Close());
                            break;

                    }
                }
                else
                if (functionType== FunctionDescriptionType.Adjust)
                {
                    switch (adjustFunc)
                    {
                        case AdjustFunc.ADJUST_PINTO:
                            // The body joins the AF explanation from BasicInfo and the revision
                            // description with two newlines, leaving one blank line between them.
                            AppViewModel.Current.Message.Tooltip(Resources.Adjustment_AfRevision, AppViewModel.Current.BasicInfo.AFExplanationAndAFTypeName + Environment.NewLine + Environment.NewLine + Resources.Adjustment_AfRevisionDescription, () => AppViewModel.Current.Message.Close());
                            break;

                    }
                }
            }, (v) =>
            {
                return true;
            });

            BrowserCommand = CreateCommand((v) =>
             {
                 // Stays empty when functionType matches none of the three branches, which the
                 // check below then treats as nothing to open.
                 string url = "";
                 // Each kind has its own ServerModel lookup for the help address of its enum
                 // value.
                 if (functionType== FunctionDescriptionType.Custom)
                 {
                    // カスタムボタン設定
                    url = ServerModel.FunctionDetail(buttonFunc);
                 }
                 else
                 if (functionType == FunctionDescriptionType.Ring)
                 {
                     url = ServerModel.RingDetail(ringFunc);
                 }
                 else
                 if (functionType == FunctionDescriptionType.Adjust)
                 {
                     url = ServerModel.AdjustmentDetail(adjustFunc);
                 }
                 
                 // An entry with no help address, or no matching type, opens nothing.
                 if (url == null || url == "") return;
                 // The address from ServerModel is passed unchanged to Process.Start.
                 Process.Start(url);
             }, (v) =>
             {
                 return true;
             });

            Update();
        }
        #endregion

        /// <summary>
        /// Hides the tooltip trigger only for a custom-button entry whose function is NONE; ring
        /// and adjust entries always show it. Example: Custom with NONE gives false || false, so
        /// ToVisibility receives false.
        /// </summary>
        public Visibility TooltipVisibility
        {
            get
            {
                return ToVisibility(functionType != FunctionDescriptionType.Custom || buttonFunc != ButtonFunc.NONE);
            }
        }

        public string Label
        {
            get
            {
                // Starts empty, so a kind or enum value without a case returns an empty label; so
                // does TIMELAPSE_LONG_PRESS when time-lapse support is off.
                string label = "";
                if (functionType == FunctionDescriptionType.Custom)
                {
                    // カスタムボタン設定
                    switch (buttonFunc)
                    {
                        case ButtonFunc.AFMF_SWITCH_CLICK:
                            label = Resources.ButtonSelect_FunctionAfMfSwitch;
                            break;
                        case ButtonFunc.AFLIMIT_CLICK:
                            label = Resources.ButtonSelect_FunctionAfLimitOnOff;
                            break;
                        case ButtonFunc.FOCUS_HOLD:
                            label = Resources.ButtonSelect_FunctionAsign;
                            break;
                        case ButtonFunc.FOCUS_PRESET:
                            label = Resources.ButtonSelect_FunctionFocusPreset;
                            break;
                        case ButtonFunc.AB_FOCUS:
                            label = Resources.ButtonSelect_FunctionABFocus;
                            break;
                        case ButtonFunc.IRIS_PRESET_TIME:
                            // These two cases use literal text instead of a Resources entry, so
                            // they do not change with the resource language.
                            label = "絞りプリセット";
                            break;
                        case ButtonFunc.AB_IRIS_TIME:
                            label = "A-B絞り";
                            break;
                        case ButtonFunc.RING_SWITCH_CLICK:
                            label = Resources.ButtonSelect_FunctionMfMiSwitch;
                            break;
                        case ButtonFunc.MFLIMIT_LONG_PRESS:
                            label = Resources.ButtonSelect_functionMFLimit;
                            break;
                        case ButtonFunc.INF_LOCK_LONG_PRESS:
                            label = Resources.ButtonSelect_functionInfLock;
                            break;

                        case ButtonFunc.INF_LOCK_ADJUSTABLE:
                            label = Resources.ButtonSelect_InfLockAdjustable;
                            break;

                        case ButtonFunc.TIMELAPSE_LONG_PRESS:
                            // The label is set only when AppSupports.timeLapse is on; IsSupport
                            // also returns false when that flag is off.
                            if (AppSupports.timeLapse)
                            {
                                label = Resources.ButtonSelect_ABFocusShift;
                            }
                            break;
                        case ButtonFunc.MF_RESPONSE_SWITCH_LONG_PRESS:
                            label = Resources.ButtonSelect_MFResponseSwitch;
                            break;
                        case ButtonFunc.RINGSTOPPER_LONG_PRESS:
                            label = Resources.ButtonSelect_ringStopper;
                            break;
                        // NONE gets the unused-function label, and TooltipVisibility hides the
                        // tooltip for it.
                        case ButtonFunc.NONE:
                            label = Resources.ButtonSelect_FunctionUnused;
                            break;

                    }

                }
                else
                if (functionType == FunctionDescriptionType.Ring)
                {
                    // Ring labels use the same resource titles as the ring tooltips above, so the
                    // list text matches the tooltip heading.
                    switch (ringFunc)
                    {
                        case RingFunc.RING_DIRECTION:
                            label = Resources.Home_RingDirectionSetting;

                            break;
                        case RingFunc.RING_RESPONSE:
                            label = Resources.Home_RingResponseSetting;
                            break;

                        case RingFunc.MF_INTERRUPT_SENSITIVE:
                            label = Resources.MFInterruptSensitive;
                            break;

                        case RingFunc.MF_RING_IRIS_ANGLE:
                            label = Resources.Home_IrisAngle;
                            break;


                    }


                }
                else
                if (functionType == FunctionDescriptionType.Adjust)
                {
                    switch (adjustFunc)
                    {
                        // ADJUST_PINTO is the only adjustment with a label, tooltip and support
                        // check in this class.
                        case AdjustFunc.ADJUST_PINTO:
                            label = Resources.Adjustment_AfRevision;
                            break;
                    }
                }
                return label;
            }
        }

        public bool IsSupport
        {
            get
            {
                // Defaults to false, so an unlisted ring or adjust value, or an unmatched kind,
                // counts as unsupported.
                bool ret = false;
                if (functionType == FunctionDescriptionType.Custom)
                {
                    // カスタムボタン設定
                    ret = BasicInfoViewModel.Current.isSupport_CustomButtonFunction((int)buttonFunc);
                    if (buttonFunc== ButtonFunc.TIMELAPSE_LONG_PRESS)
                    {
                        // Time-lapse needs both the device check and the application flag; for
                        // example, device true and timeLapse false gives false.
                        ret = ret && AppSupports.timeLapse;
                    }
                }
                else
                if (functionType== FunctionDescriptionType.Ring)
                {
                    // Each ring setting has its own support query on BasicInfoViewModel.Current,
                    // evaluated on every read.
                    switch (ringFunc)
                    {
                        case RingFunc.RING_DIRECTION:
                            ret = BasicInfoViewModel.Current.isSupport_SettingMFRingDirection();
                            break;
                        case RingFunc.RING_RESPONSE:
                            ret = BasicInfoViewModel.Current.isSupport_SettingMFRingResponse();
                            break;
                        case RingFunc.MF_INTERRUPT_SENSITIVE:
                            ret = BasicInfoViewModel.Current.isSupport_SettingMFInterruptSenstive();
                            break;
                        case RingFunc.MF_RING_IRIS_ANGLE:
                            ret = BasicInfoViewModel.Current.isSupport_SettingMFRingIrisAngle();
                            break;

                    }
                }
                else
                if (functionType == FunctionDescriptionType.Adjust)
                {
                    switch (adjustFunc)
                    {
                        case AdjustFunc.ADJUST_PINTO:
                            ret = BasicInfoViewModel.Current.isSupport_SettingAdjustmentPinto();
                            break;
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Computed from IsSupport on every read with no stored value, so a view only picks up a
        /// change after Update raises the Visibility notification.
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                return ToVisibility(IsSupport);
            }
        }

        /// <summary>
        /// Raises notifications for Label and Visibility only; IsSupport and TooltipVisibility get
        /// no notification of their own here.
        /// </summary>
        internal void Update()
        {
            RaisePropertyChanged("Label");
            RaisePropertyChanged("Visibility");
        }
    }
}
