using LensUtility.Frameworks;
using LensUtility.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LensUtility.ViewModels
{
    /// <summary>
    /// The Function Description page: every function the utility can explain, in the page's three
    /// groups. Each item hides itself when the attached lens does not support it.
    /// </summary>
    class FunctionDescriptionViewModel : ViewModelBase
    {
        private static readonly ButtonFunc[] customFunctions =
        {
            ButtonFunc.NONE,
            ButtonFunc.AFMF_SWITCH_CLICK,
            ButtonFunc.AFLIMIT_CLICK,
            ButtonFunc.FOCUS_HOLD,
            ButtonFunc.FOCUS_PRESET,
            ButtonFunc.AB_FOCUS,
            ButtonFunc.IRIS_PRESET_TIME,
            ButtonFunc.AB_IRIS_TIME,
            ButtonFunc.RING_SWITCH_CLICK,
            ButtonFunc.MFLIMIT_LONG_PRESS,
            ButtonFunc.INF_LOCK_LONG_PRESS,
            ButtonFunc.INF_LOCK_ADJUSTABLE,
            ButtonFunc.TIMELAPSE_LONG_PRESS,
            ButtonFunc.MF_RESPONSE_SWITCH_LONG_PRESS,
            ButtonFunc.RINGSTOPPER_LONG_PRESS,
        };

        public FunctionDescriptionViewModel()
        {
            CustomFunctions = customFunctions.Select(f => new FunctionDescriptionItemViewModel(f)).ToList();
            RingFunctions = Enum.GetValues(typeof(RingFunc)).Cast<RingFunc>().Select(f => new FunctionDescriptionItemViewModel(f)).ToList();
            AdjustFunctions = new List<FunctionDescriptionItemViewModel> { new FunctionDescriptionItemViewModel(AdjustFunc.ADJUST_PINTO) };
        }

        public List<FunctionDescriptionItemViewModel> CustomFunctions { get; private set; }
        public List<FunctionDescriptionItemViewModel> RingFunctions { get; private set; }
        public List<FunctionDescriptionItemViewModel> AdjustFunctions { get; private set; }

        /// <summary>
        /// Called on each connection, so that labels and support follow the attached lens.
        /// </summary>
        public void Update()
        {
            foreach (var item in CustomFunctions.Concat(RingFunctions).Concat(AdjustFunctions))
            {
                item.Update();
            }
        }
    }
}
