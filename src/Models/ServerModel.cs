/*
 * Supplies the addresses the application opens or downloads from, mostly read from string
 * resources. ModelName and CameraMakerPrefix are static, shared settings that FWUpdatePage
 * combines with a resource base. FunctionDetail, RingDetail and AdjustmentDetail map a selected
 * function to its help page, returning an empty string when a function has none.
 */
using LensUtility.Properties;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LensUtility.Models
{
    class ServerModel
    {
        /// <summary>
        /// FWUpdatePage lower-cases this value, so a null ModelName makes that getter throw, while
        /// a null CameraMakerPrefix is simply concatenated as nothing.
        /// </summary>
        public static string ModelName { get; set; }
        public static string CameraMakerPrefix { get; set; }
        /// <summary>
        /// Read once when the class is first used, whereas the properties below query the resources
        /// on every access and so follow later culture changes.
        /// </summary>
        public static readonly string PersonalInformation = Resources.VersionInfo_PersonalInformation_URL;
        public static readonly string UtilityInfo = "http://cdn.lensvendor.example/lensutility/utility/LensUtilityInfoWin.xml";
        public static readonly string LensBase = "http://cdn.lensvendor.example/lensutility/lens/";
        public static string HelpPage
        {
            get
            {
                return Resources.VersionInfo_OnlineHelpURL;
            }
        }

        public static string DownloadSite
        {
            get
            {
                return Resources.VersionInfo_DownLoadURL;
            }
        }

        public static string FWUpdatePage
        {
            get
            {
                // Example: ModelName "AB12" with prefix "_c" appends "ab12_c" to the resource
                // base.
                return Resources.Firmware_ContentConfirmationURL + ModelName.ToLower() + CameraMakerPrefix;
            }
        }

        public static string YouCanDoURL
        {
            get
            {
                return Resources.StartPage_YouCanDoURL;
            }
        }

        /// <summary>
        /// Click and long-press variants share one page. The iris preset and A/B iris functions
        /// reuse the focus preset and A/B focus pages. Any function not listed, including NONE,
        /// returns an empty string.
        /// </summary>
        public static string FunctionDetail(ButtonFunc func)
        {
            var detail = "";
            switch (func)
            {
                case ButtonFunc.AFMF_SWITCH_LONG_PRESS:
                case ButtonFunc.AFMF_SWITCH_CLICK:
                    detail = Resources.HelpURL_AfMfSwitch;
                    break;

                case ButtonFunc.AFLIMIT_LONG_PRESS:
                case ButtonFunc.AFLIMIT_CLICK:
                case ButtonFunc.AFLIMIT_WHILE_PRESS:
                case ButtonFunc.AFLIMIT_WHILE_RELEASE:
                    detail = Resources.HelpURL_AFLimit;
                    break;

                case ButtonFunc.FOCUS_HOLD:
                case ButtonFunc.FOCUS_HOLD2:
                    detail = Resources.HelpURL_CameraFunction;
                    break;

                case ButtonFunc.FOCUS_PRESET:
                case ButtonFunc.FOCUS_PRESET_TIME:
                    detail = Resources.HelpURL_FocusPreset;
                    break;

                case ButtonFunc.AB_FOCUS:
                case ButtonFunc.AB_FOCUS_TIME:
                    detail = Resources.HelpURL_ABFocus;
                    break;

                case ButtonFunc.IRIS_PRESET_TIME:
                    detail = Resources.HelpURL_FocusPreset;
                    break;

                case ButtonFunc.AB_IRIS_TIME:
                    detail = Resources.HelpURL_ABFocus;
                    break;

                case ButtonFunc.RING_SWITCH_LONG_PRESS:
                case ButtonFunc.RING_SWITCH_CLICK:
                    detail = Resources.HelpURL_RingFunction;
                    break;

                case ButtonFunc.MFLIMIT_LONG_PRESS:
                case ButtonFunc.MFLIMIT_CLICK:
                    detail = Resources.HelpURL_MFLimit;
                    break;

                case ButtonFunc.INF_LOCK_LONG_PRESS:
                case ButtonFunc.INF_LOCK_CLICK:
                    detail = Resources.HelpURL_InfLock;
                    break;

                // Time-lapse maps to its page only from TIMELAPSE_LONG_PRESS.
                case ButtonFunc.TIMELAPSE_LONG_PRESS:
                    detail = Resources.HelpURL_Timelapse;
                    break;

                default:
                    break;
            }
            return detail;
        }

        /// <summary>
        /// Only ring direction and ring response have pages; every other ring function returns an
        /// empty string.
        /// </summary>
        internal static string RingDetail(RingFunc func)
        {
            var detail = "";
            switch (func)
            {
                case RingFunc.RING_DIRECTION:
                    detail = Resources.HelpURL_RingDirection;
                    break;

                case RingFunc.RING_RESPONSE:
                    detail = Resources.HelpURL_RingResponse;
                    break;

                default:
                    break;
            }
            return detail;
        }

        /// <summary>
        /// Only pinto adjustment maps to the AF customize page; other adjustments return an empty
        /// string.
        /// </summary>
        internal static string AdjustmentDetail(AdjustFunc func)
        {
            var detail = "";
            switch(func) {
                case AdjustFunc.ADJUST_PINTO:
                    detail = Resources.HelpURL_AFCustomize;
                    break;

                default:
                    break;
                }
            return detail;
        }

    }
}
