/*
 * Edits one AF limit range for one slot (Id 0 to 2) under a switch (SwitchId). The range is a Mod
 * position and an Inf position, both taken from BasicInfoViewModel.Current.LimitPositionList.
 * Reload rebuilds the two option lists, and Update unpacks the slot's byte from AFLimitModel into
 * both selections. Either setter first pushes the other end so that Mod stays below Inf, then
 * writes the packed byte to the lens. Only a successful write stores the selections and copies the
 * byte into the model through Apply. The labels, brush strip and Visibility properties are
 * computed on every read, so each change is followed by notifications for them.
 */
using LensUtility.Frameworks;
using LensUtility.Models;
using LensUtility.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace LensUtility.ViewModels
{
    internal class AFLimitPosViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the packed bytes Limit1 to Limit3; Update reads the one chosen by Id and Apply
        /// writes it back.
        /// </summary>
        private AFLimitModel Model;
        /// <summary>
        /// Invoked with the write result after every lens write from SelectedPositionForMod, on
        /// success and on failure alike.
        /// </summary>
        public Action<bool> OnChangeAFLimitMod;
        /// <summary>
        /// Invoked with the write result after every lens write from SelectedPositionForInf, on
        /// success and on failure alike.
        /// </summary>
        public Action<bool> OnChangeAFLimitInf;

        /// <summary>
        /// Choices for the Inf end: every position except the first, or only the last one when the
        /// fixed-inf spec is on.
        /// </summary>
        private ObservableCollection<LimitPosition> limitPositionWithoutMod;
        /// <summary>
        /// Choices for the Mod end: every position except the last.
        /// </summary>
        private ObservableCollection<LimitPosition> limitPositionWithoutInf;
        /// <summary>
        /// These two fields change only in the write callbacks and in Update, so bound controls
        /// keep the old value until the lens accepts the new one.
        /// </summary>
        private LimitPosition selectedPositionForInf;
        private LimitPosition selectedPositionForMod;
        /// <summary>
        /// Read only by MFVisibility; the write-only SelectedSwitchFunction sets it, and a null
        /// selection in either setter clears it.
        /// </summary>
        private SwitchItemModel selectedSwitchFunction;
        private int switchId;
        private int id;


        public AFLimitPosViewModel(int swid, int _id, AFLimitModel model)
        {
            this.SwitchId = swid;
            this.Id = _id;
            this.Model = model;
            limitPositionWithoutMod = new ObservableCollection<LimitPosition>();
            limitPositionWithoutInf = new ObservableCollection<LimitPosition>();
        }

        public ObservableCollection<LimitPosition> LimitPositionWithoutMod => limitPositionWithoutMod;

        internal void Reload()
        {
            limitPositionWithoutMod.Clear();
            if (BasicInfoViewModel.Current.IsSpecialSpecAFLimitFixedInf == true)
            {
                limitPositionWithoutMod.Add(BasicInfoViewModel.Current.LimitPositionList.Last());
            }
            else
            {
                foreach (var model in BasicInfoViewModel.Current.LimitPositionList.Skip(1))
                    limitPositionWithoutMod.Add(model);
            }

            limitPositionWithoutInf.Clear();
            // Take(Count - 1) drops the final entry, and on an empty list it yields nothing.
            foreach (var model in BasicInfoViewModel.Current.LimitPositionList.Take(BasicInfoViewModel.Current.LimitPositionList.Count - 1).ToArray())
                limitPositionWithoutInf.Add(model);

            // The brush strip iterates LimitPositionWithoutInf, so it must be re-read after the
            // list is rebuilt.
            RaisePropertyChanged("LimitPositionList");
            UpdateVisibility();
        }

        public void Update()
        {
            // If Id is outside 0 to 2, data stays 0 and both selections resolve to list index 0.
            byte data = 0;
            switch (this.Id)
            {
                case 0:
                    data = Model.Limit1;
                    break;
                case 1:
                    data = Model.Limit2;
                    break;
                case 2:
                    data = Model.Limit3;
                    break;
            }

            // Loads the selections straight from the model without writing to the lens; for
            // example, 0x31 gives Inf index 3 and Mod index 1.
            selectedPositionForInf = InfLimitPosFromE2P(data);
            RaisePropertyChanged("SelectedPositionForInf");
            RaisePropertyChanged("InfLimitLabel");
            selectedPositionForMod = ModLimitPosFromE2P(data);
            RaisePropertyChanged("SelectedPositionForMod");
            RaisePropertyChanged("ModLimitLabel");

            RaisePropertyChanged("LimitPositionList");
            UpdateVisibility();
        }

        private void Apply()
        {
            // Runs only after a successful lens write, so the model holds the byte the lens
            // accepted; any other Id leaves the model untouched.
            switch (Id)
            {
                case 0:
                    Model.Limit1 = getAFLimitValue(selectedPositionForMod, SelectedPositionForInf);
                    break;
                case 1:
                    Model.Limit2 = getAFLimitValue(selectedPositionForMod, SelectedPositionForInf);
                    break;
                case 2:
                    Model.Limit3 = getAFLimitValue(selectedPositionForMod, SelectedPositionForInf);
                    break;
                default:
                    return;
            }
        }

        public void UpdateVisibility()
        {
            RaisePropertyChanged("FullVisibility");
            RaisePropertyChanged("MFVisibility");
            RaisePropertyChanged("EditControlVisibility");
            RaisePropertyChanged("FarLimitVariableVisibility");
            RaisePropertyChanged("FarLimitFixedInfVisibility");
        }


        public ObservableCollection<LimitPosition> LimitPositionWithoutInf => limitPositionWithoutInf;

        /// <summary>
        /// Address of the lens data item: with SwitchId 0 and Id 2 this gives 0x12, and with
        /// SwitchId 3 it gives 0xE2, whatever the Id.
        /// </summary>
        private byte E2P_AFLIMIT_OFFSET
        {
            get
            {
                if (SwitchId <= 0)
                    return (byte)(0x10 + Id);
                else
                    return (byte)(0xE0 + SwitchId - 1);
            }
        }

        private byte getAFLimitValue(LimitPosition mod, LimitPosition inf)
        {
            // Inf.Id goes in the high nibble and Mod.Id in the low one; Inf 3 and Mod 1 pack to
            // 0x31, and only the low four bits of each Id survive.
            return (byte)((inf.Id << 4 & 0xF0) | (mod.Id & 0x0F));
        }

        public LimitPosition SelectedPositionForInf
        {
            get => selectedPositionForInf;
            set
            {
                // A null selection writes nothing and keeps the current ends, but it does clear
                // the switch function used by MFVisibility.
                if (value == null)
                {
                    selectedSwitchFunction = null;
                    return;
                }

                var inf = value;
                var mod = selectedPositionForMod;

                // If the new Inf is not above Mod, Mod becomes the entry just before Inf in the
                // list. For example, with Ids 0 to 3, Mod 3 and a new Inf of 2, Mod becomes 1. If
                // Inf is the first entry, Mod becomes the entry after it; if Inf is the last
                // entry, Mod is left unchanged.
                if ((value != null) && (mod != null) && (value.Id <= mod.Id))
                {
                    var isNext = false;
                    LimitPosition before = null;
                    foreach (var v in BasicInfoViewModel.Current.LimitPositionList)
                    {
                        if (isNext && before != null)
                        {
                            mod = before;
                            break;
                        }

                        if (v.Id == value.Id)
                        {
                            isNext = true;
                        }
                        if (v.Id != value.Id)
                        {
                            before = v;
                        }
                    }
                }

                // Both ends go to the lens in one byte, and the callback decides whether the local
                // state is updated.
                LensClient.SetLensData(E2P_AFLIMIT_OFFSET, this.getAFLimitValue(mod, inf), (bool result, byte[] res) =>
                {
                    if (result == true)
                    {
                        selectedPositionForMod = mod;
                        selectedPositionForInf = inf;

                        Apply();

                        RaisePropertyChanged("SelectedPositionForMod");
                        RaisePropertyChanged("SelectedPositionForInf");
                        RaisePropertyChanged("LimitPositionList");
                        RaisePropertyChanged("ModLimitLabel");
                        RaisePropertyChanged("InfLimitLabel");
                    }
                    else
                    {
                        // On failure the fields keep their old values; the notifications are not
                        // raised, so the view keeps its previous binding values.
                        AppViewModel.Current.CommunicationAbort(res);
                    }

                    this.OnChangeAFLimitInf?.Invoke(result);
                });
            }
        }
        public string InfLimitLabel
        {
            get
            {
                // Under the fixed-inf spec the label is a fixed resource string, whatever the
                // selection.
                if (BasicInfoViewModel.Current.IsSpecialSpecAFLimitFixedInf == true)
                {
                    return Properties.Resources.CustomSetting_AfInf;
                }
                else if (selectedPositionForInf == null)
                {
                    return "";
                }
                else
                {
                    return selectedPositionForInf.Name;
                }
            }
        }

        public LimitPosition SelectedPositionForMod
        {
            get => selectedPositionForMod;
            set
            {
                if (value == null)
                {
                    selectedSwitchFunction = null;
                    return;
                }

                var inf = selectedPositionForInf;
                var mod = value;

                // If the new Mod is not below Inf, Inf becomes the entry right after Mod. For
                // example, with Ids 0 to 3, Inf 2 and a new Mod of 2, Inf becomes 3. If Mod is the
                // last entry, Inf stays as it was.
                if ((value != null) && (inf != null) && (value.Id >= inf.Id))
                {
                    var isNext = false;
                    foreach (var v in BasicInfoViewModel.Current.LimitPositionList)
                    {
                        if (isNext)
                        {
                            inf = v;
                            break;
                        }

                        if (v.Id == value.Id)
                        {
                            isNext = true;
                        }
                    }
                }

                LensClient.SetLensData(E2P_AFLIMIT_OFFSET, this.getAFLimitValue(mod, inf), (bool result, byte[] res) =>
                {
                    if (result == true)
                    {
                        selectedPositionForMod = mod;
                        selectedPositionForInf = inf;

                        Apply();

                        RaisePropertyChanged("SelectedPositionForMod");
                        RaisePropertyChanged("SelectedPositionForInf");
                        RaisePropertyChanged("LimitPositionList");
                        RaisePropertyChanged("ModLimitLabel");
                        RaisePropertyChanged("InfLimitLabel");
                    }
                    else
                    {
                        AppViewModel.Current.CommunicationAbort(res);
                    }

                    this.OnChangeAFLimitMod?.Invoke(result);
                });
            }
        }
        public string ModLimitLabel
        {
            get
            {
                if (selectedPositionForMod == null)
                {
                    return "";
                }
                else
                {
                    return selectedPositionForMod.Name;
                }
            }
        }
        /// <summary>
        /// Produces one brush per Mod choice: White where Mod.Id &lt;= Id &lt; Inf.Id, Gray
        /// elsewhere. With Mod 1, Inf 3 and Ids 0 to 3, the result is Gray, White, White; it is
        /// empty until both ends are set.
        /// </summary>
        public ObservableCollection<Brush> LimitPositionList
        {
            get
            {
                var result = new ObservableCollection<Brush>();
                if (SelectedPositionForMod == null || SelectedPositionForInf == null)
                {
                    return result;
                }

                foreach (var model in LimitPositionWithoutInf)
                {
                    if (model.Id >= SelectedPositionForMod.Id && model.Id < SelectedPositionForInf.Id)
                    {
                        result.Add(Brushes.White);
                    }
                    else
                    {
                        result.Add(Brushes.Gray);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// The edit controls take the visible state only when neither the full view nor the MF view
        /// does.
        /// </summary>
        public Visibility EditControlVisibility => ToVisibility((FullVisibility != Visibility.Visible) && (MFVisibility != Visibility.Visible));

        public Visibility FarLimitVariableVisibility => ToVisibility(BasicInfoViewModel.Current.IsSpecialSpecAFLimitFixedInf == false);

        public Visibility FarLimitFixedInfVisibility => ToVisibility(BasicInfoViewModel.Current.IsSpecialSpecAFLimitFixedInf == true);

        public Visibility FullVisibility
        {
            get
            {
                // With no button or no selected function for SwitchId, the view is collapsed.
                var data = AppViewModel.Current.LensSetting.GetButton(SwitchId);
                if ((data == null) || (data.SelectedFunction == null))
                {
                    return Visibility.Collapsed;
                }

                var selectedButtonItem = data.SelectedFunction.Value;

                bool isVisible;
                // When custom switch settings are supported and AF limit is selected on the
                // switch, only slot 0 is shown. Otherwise the view is hidden while the button is
                // assigned any of the four AF limit functions.
                if (BasicInfoViewModel.Current.isSupport_SettingCustomSwitch())
                {
                    if (AppViewModel.Current.LensSetting.Switch.IsSelectAFLimit)
                    {
                        isVisible = (Id == 0);
                    }
                    else
                    {
                        isVisible = !(
                            (selectedButtonItem == ButtonFunc.AFLIMIT_CLICK)
                            || (selectedButtonItem == ButtonFunc.AFLIMIT_LONG_PRESS)
                            || (selectedButtonItem == ButtonFunc.AFLIMIT_WHILE_PRESS)
                            || (selectedButtonItem == ButtonFunc.AFLIMIT_WHILE_RELEASE));

                    }
                }
                else
                {
                    isVisible = !(
                            (selectedButtonItem == ButtonFunc.AFLIMIT_CLICK)
                            || (selectedButtonItem == ButtonFunc.AFLIMIT_LONG_PRESS)
                            || (selectedButtonItem == ButtonFunc.AFLIMIT_WHILE_PRESS)
                            || (selectedButtonItem == ButtonFunc.AFLIMIT_WHILE_RELEASE));
                }
                return ToVisibility(isVisible);
            }
        }
        public Visibility MFVisibility
        {
            get
            {
                bool isVisible = false;
                // Applies only to slot 2 with SwitchId -1, and only while the chosen switch
                // function is AFLIMIT_MF.
                if ((SwitchId == -1) &&
                    (Id == 2))
                {
                    if ((selectedSwitchFunction != null) &&
                        (selectedSwitchFunction.Value == SwitchFunc.AFLIMIT_MF))
                    {
                        isVisible = true;
                    }
                }
                return ToVisibility(isVisible);
            }
        }
        public Visibility LimitVisibility => ToVisibility((SwitchId == -1) || (Id == 0));
        public SwitchItemModel SelectedSwitchFunction
        {
            set
            {
                selectedSwitchFunction = value;
                UpdateVisibility();
            }
        }

        public int SwitchId
        {
            get => switchId;
            set
            {
                switchId = value;
                RaisePropertyChanged("SwitchId");
            }
        }

        public int Id
        {
            get => id;
            set
            {
                id = value;
                RaisePropertyChanged("Id");
            }
        }
        private LimitPosition ModLimitPosFromE2P(byte data)
        {
            // Takes the low nibble as a list index and clamps it to the last entry; with 3
            // positions, an index of 5 becomes 2.
            var d = data & 0x0F;
            if (d >= BasicInfoViewModel.Current.LimitPositionList.Count)
            {
                d = BasicInfoViewModel.Current.LimitPositionList.Count - 1;
            }
            return BasicInfoViewModel.Current.LimitPositionList[d];
        }

        private LimitPosition InfLimitPosFromE2P(byte data)
        {
            // Takes the high nibble as a list index and clamps it the same way as the Mod end.
            var d = (data >> 4) & 0x0F;
            if (d >= BasicInfoViewModel.Current.LimitPositionList.Count)
            {
                d = BasicInfoViewModel.Current.LimitPositionList.Count - 1;
            }
            return BasicInfoViewModel.Current.LimitPositionList[d];
        }
    }
}
