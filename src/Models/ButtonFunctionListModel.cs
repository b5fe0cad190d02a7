/*
 * Builds the list of functions a lens button can be assigned to, adding one ButtonItemModel for
 * each function code the connected lens reports as supported. Load counts codes upward from 0,
 * asks AppViewModel.Current.BasicInfo about each one, and casts the counter to ButtonFunc, so the
 * order of the blocks fixes which code each entry stands for. Most entry text comes from
 * Properties.Resources. For some codes the text also depends on further support queries,
 * AppSupports flags or the static MountType, which the two helper methods read to build the assign
 * explanation, so MountType has to be set before Load.
 */
using LensUtility.ViewModels;
using System;
using System.Collections.ObjectModel;

namespace LensUtility.Models
{
    /// <summary>
    /// As an ObservableCollection, each Clear and Add raises CollectionChanged, so any bound view
    /// updates while Load is running.
    /// </summary>
    class ButtonFunctionListModel : ObservableCollection<ButtonItemModel>
    {
        /// <summary>
        /// Static, so one value is shared by every instance. The private getter means only this
        /// class can read it. Until it is set, it holds default(MountType).
        /// </summary>
        public static MountType MountType { private get; set; }

        public void Load()
        {
            // Load rebuilds the list from scratch, so calling it again after the lens changes
            // leaves no entries from the previous lens.
            Clear();

            // Running function code. Every block after the first increments it once before its
            // query, so inserting or removing a block shifts the code of every later entry.
            int value = 0;

            // The four AF limit trigger variants are looked up by their named ButtonFunc members
            // rather than by the counter. Their support decides which label/description pairs the
            // AF limit entries carry.
            bool isSupportAfLimitLongClick = AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction((int)ButtonFunc.AFLIMIT_LONG_PRESS);
            bool isSupportAfLimitClick = AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction((int)ButtonFunc.AFLIMIT_CLICK);
            bool isSupportFocusShiftWhilePressing = AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction((int)ButtonFunc.AFLIMIT_WHILE_PRESS);
            bool isSupportFocusShiftWhileReleasing = AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction((int)ButtonFunc.AFLIMIT_WHILE_RELEASE);

            // An unsupported variant keeps an empty label rather than null, so the AF limit item
            // still receives all four pairs.
            string strLongClickLabel = "";
            if (isSupportAfLimitLongClick)
                strLongClickLabel = Properties.Resources.ButtonSelect_LabelAFLimitLongClick;

            string strClickLabel = "";
            if (isSupportAfLimitClick)
                strClickLabel = Properties.Resources.ButtonSelect_LabelAFLimitClick;

            string strWhilePressingLabel = "";
            if (isSupportFocusShiftWhilePressing)
                strWhilePressingLabel = Properties.Resources.ButtonSelect_LabelWhilePress;

            string strWhileReleaseLabel = "";
            if (isSupportFocusShiftWhileReleasing)
                strWhileReleaseLabel = Properties.Resources.ButtonSelect_LabelWhileRelease;

            // Descriptions follow the same support flags as the labels, so each pair is either
            // fully filled or fully empty.
            string strLongClickDesc = "";
            if (isSupportAfLimitLongClick)
                strLongClickDesc = Properties.Resources.ButtonSelect_AfLimitOnOffExplanationDescription2;

            string strClickDesc = "";
            if (isSupportAfLimitClick)
                strClickDesc = Properties.Resources.ButtonSelect_AfLimitOnOffExplanationDescription1;

            string strWhilePressingDesc = "";
            if (isSupportFocusShiftWhilePressing)
                strWhilePressingDesc = Properties.Resources.ButtonSelect_AfLimitOnOffExplanationDescription3;

            string strWhileReleaseDesc = "";
            if (isSupportFocusShiftWhileReleasing)
                strWhileReleaseDesc = Properties.Resources.ButtonSelect_AfLimitOnOffExplanationDescription4;

            // Code 0, the unused option, gets only a name and an explanation. Its description,
            // labels and image stay null.
            if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
                Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionUnused, Properties.Resources.ButtonSelect_UnusedExplanation));


			// Codes 1 and 2 give identical AF/MF switch entries, told apart only by their Value.
			// Each carries a click pair and a long-click pair.
			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
				Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionAfMfSwitch, Properties.Resources.ButtonSelect_AfMfSwitchExplanation, Properties.Resources.ButtonSelect_AfMfSwitchExplanationDescription, Properties.Resources.ButtonSelect_LabelClick, Properties.Resources.ButtonSelect_AfMfSwitchExplanationDescription1, Properties.Resources.ButtonSelect_LabelLongClick, Properties.Resources.ButtonSelect_AfMfSwitchExplanationDescription2));

			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
				Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionAfMfSwitch, Properties.Resources.ButtonSelect_AfMfSwitchExplanation, Properties.Resources.ButtonSelect_AfMfSwitchExplanationDescription, Properties.Resources.ButtonSelect_LabelClick, Properties.Resources.ButtonSelect_AfMfSwitchExplanationDescription1, Properties.Resources.ButtonSelect_LabelLongClick, Properties.Resources.ButtonSelect_AfMfSwitchExplanationDescription2));

			// Codes 3, 4, 6 and 7 all build the same AF limit entry. The pairs are passed in the
			// order while-released, while-pressed, click, long-click, landing in
			// Label1/Description1 through Label4/Description4. For example, a lens that supports
			// only the click variant gives text in Label3 and Description3 and empty strings in
			// the other three pairs.
			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
                Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionAfLimitOnOff, Properties.Resources.ButtonSelect_AfLimitOnOffExplanation, Properties.Resources.ButtonSelect_AfLimitOnOffExplanationDescription, strWhileReleaseLabel, strWhileReleaseDesc, strWhilePressingLabel, strWhilePressingDesc, strClickLabel, strClickDesc, strLongClickLabel, strLongClickDesc));

			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
                Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionAfLimitOnOff, Properties.Resources.ButtonSelect_AfLimitOnOffExplanation, Properties.Resources.ButtonSelect_AfLimitOnOffExplanationDescription, strWhileReleaseLabel, strWhileReleaseDesc, strWhilePressingLabel, strWhilePressingDesc, strClickLabel, strClickDesc, strLongClickLabel, strLongClickDesc));

			// Codes 5 and 10 are the assign entries. Their explanation is the mount-specific
			// focus-hold text followed by the mount-specific procedure text from the two helpers
			// below.
			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
				Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionAsign, getFocusHoldExplanation() + functionProcedure()));

			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
                Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionAfLimitOnOff, Properties.Resources.ButtonSelect_AfLimitOnOffExplanation, Properties.Resources.ButtonSelect_AfLimitOnOffExplanationDescription, strWhileReleaseLabel, strWhileReleaseDesc, strWhilePressingLabel, strWhilePressingDesc, strClickLabel, strClickDesc, strLongClickLabel, strLongClickDesc));

			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
                Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionAfLimitOnOff, Properties.Resources.ButtonSelect_AfLimitOnOffExplanation, Properties.Resources.ButtonSelect_AfLimitOnOffExplanationDescription, strWhileReleaseLabel, strWhileReleaseDesc, strWhilePressingLabel, strWhilePressingDesc, strClickLabel, strClickDesc, strLongClickLabel, strLongClickDesc));

			// Codes 8 and 22 give focus preset entries, and codes 9 and 23 give A-B focus entries.
			// When the lens supports the delay setting, the explanation switches to the
			// delay-setting text, while the name and description stay the same.
			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
            {
                if (AppViewModel.Current.BasicInfo.isSupport_SettingDelaySetting())
                {
                    Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionFocusPreset, Properties.Resources.ButtonSelect_FocusPresetDelaySettingExplanation, Properties.Resources.ButtonSelect_FocusPresetExplanationDescription));
                }
                else
                {
                    Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionFocusPreset, Properties.Resources.ButtonSelect_FocusPresetExplanation, Properties.Resources.ButtonSelect_FocusPresetExplanationDescription));
                }
            }

            value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
            {
                if (AppViewModel.Current.BasicInfo.isSupport_SettingDelaySetting())
                {
                    Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionABFocus, Properties.Resources.ButtonSelect_ABFocusDelaySettingExplanation, Properties.Resources.ButtonSelect_ABFocusExplanationDescription));
                }
                else
                {
                    Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionABFocus, Properties.Resources.ButtonSelect_ABFocusExplanation, Properties.Resources.ButtonSelect_ABFocusExplanationDescription));
                }
            }

            value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
                Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionAsign, getFocusHoldExplanation() + functionProcedure()));

			// Code 11 is listed only when the lens reports it and AppSupports.infLockAdjustable is
			// true. Its explanation is an empty string.
			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value) && AppSupports.infLockAdjustable)
				Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_InfLockAdjustable, ""));

			value++;
            if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
            {
                // For codes 12 and 13, the MF/MI switch entry uses the second explanation text
                // when BasicInfoViewModel.Current reports support for the MF ring iris angle
                // setting. Every other part of the item is the same in both branches.
                if (BasicInfoViewModel.Current.isSupport_SettingMFRingIrisAngle())
                    Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionMfMiSwitch, Properties.Resources.ButtonSelect_MfMiSwitchExplanation2, Properties.Resources.ButtonSelect_MfMiSwitchExplanationDescription, Properties.Resources.ButtonSelect_LabelClick, Properties.Resources.ButtonSelect_MfMiSwitchExplanationDescription1, Properties.Resources.ButtonSelect_LabelLongClick, Properties.Resources.ButtonSelect_MfMiSwitchExplanationDescription2));
                else
                    Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionMfMiSwitch, Properties.Resources.ButtonSelect_MfMiSwitchExplanation, Properties.Resources.ButtonSelect_MfMiSwitchExplanationDescription, Properties.Resources.ButtonSelect_LabelClick, Properties.Resources.ButtonSelect_MfMiSwitchExplanationDescription1, Properties.Resources.ButtonSelect_LabelLongClick, Properties.Resources.ButtonSelect_MfMiSwitchExplanationDescription2));
            }

            value++;
            if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
            {
                if (BasicInfoViewModel.Current.isSupport_SettingMFRingIrisAngle())
                    Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionMfMiSwitch, Properties.Resources.ButtonSelect_MfMiSwitchExplanation2, Properties.Resources.ButtonSelect_MfMiSwitchExplanationDescription, Properties.Resources.ButtonSelect_LabelClick, Properties.Resources.ButtonSelect_MfMiSwitchExplanationDescription1, Properties.Resources.ButtonSelect_LabelLongClick, Properties.Resources.ButtonSelect_MfMiSwitchExplanationDescription2));
                else
                    Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionMfMiSwitch, Properties.Resources.ButtonSelect_MfMiSwitchExplanation, Properties.Resources.ButtonSelect_MfMiSwitchExplanationDescription, Properties.Resources.ButtonSelect_LabelClick, Properties.Resources.ButtonSelect_MfMiSwitchExplanationDescription1, Properties.Resources.ButtonSelect_LabelLongClick, Properties.Resources.ButtonSelect_MfMiSwitchExplanationDescription2));
            }

            // Codes 14 and 15 give identical inf lock entries with click and long-click pairs.
            value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
				Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_functionInfLock, Properties.Resources.ButtonSelect_InfLockExplanation, Properties.Resources.ButtonSelect_InfLockExplanationDescription, Properties.Resources.ButtonSelect_LabelClick, Properties.Resources.ButtonSelect_InfLockExplanationDescription1, Properties.Resources.ButtonSelect_LabelLongClick, Properties.Resources.ButtonSelect_InfLockExplanationDescription2));

			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
				Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_functionInfLock, Properties.Resources.ButtonSelect_InfLockExplanation, Properties.Resources.ButtonSelect_InfLockExplanationDescription, Properties.Resources.ButtonSelect_LabelClick, Properties.Resources.ButtonSelect_InfLockExplanationDescription1, Properties.Resources.ButtonSelect_LabelLongClick, Properties.Resources.ButtonSelect_InfLockExplanationDescription2));

			// Codes 16 and 17 give MF limit entries with only a name and an explanation.
			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
				Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_functionMFLimit, Properties.Resources.ButtonSelect_MFLimitExplanation));

			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
				Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_functionMFLimit, Properties.Resources.ButtonSelect_MFLimitExplanation));

			// Codes 18, 19 and 21 are queried, but nothing is added for them whatever the lens
			// reports. The counter still advances, so later codes keep their numbers.
			value++;
			AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value);

			value++;
			AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value);

			value++;
			// Code 20 also requires AppSupports.timeLapse. Its arguments are positional: the first
			// two label slots are null while Description1 and Description2 are set, the third and
			// fourth pairs are null, and the last argument is a WPF pack URI for the help image.
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value) && AppSupports.timeLapse)
                Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_ABFocusShift, Properties.Resources.ButtonSelect_ABFocusShift_Explanation, Properties.Resources.ButtonSelect_ABFocusShiftDescription, null, Properties.Resources.ButtonSelect_ABFocusShiftDescription1, null, Properties.Resources.ButtonSelect_ABFocusShiftDescription2, null, null, null, null, "/LensUtility.images;component/Resources/image_help_timelapse.png"));

			value++;
			AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value);

			// Code 22 makes the same delay-setting choice as code 8.
			value++;
            if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
            {
                if (AppViewModel.Current.BasicInfo.isSupport_SettingDelaySetting())
                {
                    Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionFocusPreset, Properties.Resources.ButtonSelect_FocusPresetDelaySettingExplanation, Properties.Resources.ButtonSelect_FocusPresetExplanationDescription));
                }
                else
                {
                    Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionFocusPreset, Properties.Resources.ButtonSelect_FocusPresetExplanation, Properties.Resources.ButtonSelect_FocusPresetExplanationDescription));
                }
            }

            // Code 23 makes the same delay-setting choice as code 9.
            value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
            {
                if (AppViewModel.Current.BasicInfo.isSupport_SettingDelaySetting())
                {
                    Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionABFocus, Properties.Resources.ButtonSelect_ABFocusDelaySettingExplanation, Properties.Resources.ButtonSelect_ABFocusExplanationDescription));
                }
                else
                {
                    Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_FunctionABFocus, Properties.Resources.ButtonSelect_ABFocusExplanation, Properties.Resources.ButtonSelect_ABFocusExplanationDescription));
                }
            }

            // Codes 24 and 25 take their name and explanation from literal strings in the code
            // rather than from Properties.Resources. As with codes 8 and 9, the delay-setting
            // query chooses which explanation is used.
            value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
            {
                if (AppViewModel.Current.BasicInfo.isSupport_SettingDelaySetting())
                {
                    Add(new ButtonItemModel((ButtonFunc)value, "絞りプリセット", "ディレイ設定用の説明文(絞りプリセット)"));
                }
                else
                {
                    Add(new ButtonItemModel((ButtonFunc)value, "絞りプリセット", "絞りプリセットの説明文言"));
                }
            }

            value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
            {
                if (AppViewModel.Current.BasicInfo.isSupport_SettingDelaySetting())
                {
                    Add(new ButtonItemModel((ButtonFunc)value, "A-B絞り", "ディレイ設定用の説明文(A-B絞り)"));
                }
                else
                {
                    Add(new ButtonItemModel((ButtonFunc)value, "A-B絞り", "A-B絞りの説明文言"));
                }
            }

			// Codes 26 and 27 give identical MF response switch entries with click and long-click
			// pairs.
			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
				Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_MFResponseSwitch, Properties.Resources.ButtonSelect_MFResponseSwitch_Explanation, Properties.Resources.ButtonSelect_MFResponseSwitchDescription, Properties.Resources.ButtonSelect_LabelClick, Properties.Resources.ButtonSelect_MFResponseSwitchDescription1, Properties.Resources.ButtonSelect_LabelLongClick, Properties.Resources.ButtonSelect_MFResponseSwitchDescription2));

			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
				Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_MFResponseSwitch, Properties.Resources.ButtonSelect_MFResponseSwitch_Explanation, Properties.Resources.ButtonSelect_MFResponseSwitchDescription, Properties.Resources.ButtonSelect_LabelClick, Properties.Resources.ButtonSelect_MFResponseSwitchDescription1, Properties.Resources.ButtonSelect_LabelLongClick, Properties.Resources.ButtonSelect_MFResponseSwitchDescription2));

			// Codes 28 and 29 give ring stopper entries whose explanation, description and first
			// two label/description pairs are empty strings. The third and fourth pairs stay null.
			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
				Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_ringStopper, "", "", "", "", "", ""));

			value++;
			if (AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction(value))
				Add(new ButtonItemModel((ButtonFunc)value, Properties.Resources.ButtonSelect_ringStopper, "", "", "", "", "", ""));

			value++;
		}


		/// <summary>
		/// Nikon Z gets its own focus-hold explanation. Every other mount, including an unset
		/// MountType, gets the general text.
		/// </summary>
		string getFocusHoldExplanation()
        {
            if(MountType == MountType.NikonZ)
            {
                return Properties.Resources.ButtonSelect_AsignExplanationForZ;
            }
            else
            {
                return Properties.Resources.ButtonSelect_AsignExplanation;
            }
        }

        /// <summary>
        /// Returns a line break plus the setup procedure for Sony E, Canon RF, Nikon Z or Fuji X,
        /// so the procedure starts on its own line after the focus-hold explanation.
        /// </summary>
        string functionProcedure()
        {
            switch (MountType)
            {
                case MountType.SonyE:
                    return Environment.NewLine + Properties.Resources.ButtonSelect_FunctionProcedureSony;
                case MountType.CanonRF:
                    return Environment.NewLine + Properties.Resources.ButtonSelect_FunctionProcedureCANON;
                case MountType.NikonZ:
                    return Environment.NewLine + Properties.Resources.ButtonSelect_FunctionProcedureNIKON;
                case MountType.FujiX:
                    return Environment.NewLine + Properties.Resources.ButtonSelect_FunctionProcedureFUJI;
                // Any other mount gets a single space instead of a procedure, so the assign
                // explanation ends with a trailing space rather than a new line.
                default:
                    return " ";
            }
        }
        
    }
}
