/*
 * Lets the user pick the lens's custom switch function, and works out which switch, button and AF
 * limit panels are shown. Selecting a function sends its number to the lens with SetLensData(64,
 * …). Only after the lens accepts it are the field, SwitchSettingModel.Function and the three AF
 * limit view models changed. On success or failure alike, Update then re-marks the selected list
 * item and refreshes the four button view models. The visibility properties are computed on each
 * read from BasicInfo support flags, CustomSwitchStateCount, the current selection and the active
 * tab. AllPropertyChange re-announces them after each Update and whenever AppViewModel's ROM
 * changes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;

using LensUtility.Models;
using LensUtility.Frameworks;
using LensUtility.Utilities;

namespace LensUtility.ViewModels
{
	class SwitchSelectViewModel : ViewModelBase
	{

		/// <summary>
		/// Source of truth for the switch function (Function) and the AF limit data shared by the
		/// three position view models.
		/// </summary>
		private SwitchSettingModel Model;

		public SwitchSelectViewModel(SwitchSettingModel model)
		{
			Model = model;

			switchFunctionList = new SwitchFunctionListModel();
            // All three position view models share Model.AFLimit and differ in the second
            // argument, 0, 1 or 2.
            AFLimit1 = new AFLimitPosViewModel(-1, 0, Model.AFLimit);
            AFLimit2 = new AFLimitPosViewModel(-1, 1, Model.AFLimit);
            AFLimit3 = new AFLimitPosViewModel(-1, 2, Model.AFLimit);

            // The visibilities read BasicInfo, so a new ROM re-announces them without another
            // Update.
            AppViewModel.Current.PropertyChanged += (s, e) => {
                if (e.PropertyName == nameof(AppViewModel.ROM))
                {
                    AllPropertyChange();
                }
            };
        }

		/// <summary>
		/// Reloads the list and AF limits, and clears the cached image so its next read reflects
		/// the current CustomSwitchStateCount. The selection is not re-matched until Update runs.
		/// </summary>
		public void Reload()
		{
			switchFunctionList.Load();
            AFLimit1.Reload();
            AFLimit2.Reload();
            AFLimit3.Reload();

            customSwitchImage = null;
            RaisePropertyChanged(nameof(CustomSwitchImage));
        }

		public void Update()
		{
			// The selection comes from Model.Function, not from the list's current state. If no
			// item has that value, the selection becomes null.
			var items = switchFunctionList.Where(x =>
				x.Value == Model.Function
				);
			selectedSwitchFunction =
				(items != null && items.Count() >= 1) ? items.First() : null;
			// Items are copied to tmp because switchFunctionList is cleared before being refilled
			// with the same items in the same order, each now carrying its Selected flag.
			var tmp = new SwitchFunctionListModel();
			foreach (var item in switchFunctionList)
			{
				if (selectedSwitchFunction != null && item.Value == selectedSwitchFunction.Value)
				{
					item.Selected = true;
				}
				else
				{
					item.Selected = false;
				}
				tmp.Add(item);
			}
			switchFunctionList.Clear();
			foreach (var item in tmp)
			{
				switchFunctionList.Add(item);
			}

			// These assignments write the view models directly and do not send anything to the
			// lens.
			AFLimit1.SelectedSwitchFunction = selectedSwitchFunction;
			AFLimit2.SelectedSwitchFunction = selectedSwitchFunction;
            AFLimit3.SelectedSwitchFunction = selectedSwitchFunction;

			AllPropertyChange();
		}

		/// <summary>
		/// Raises change notices for every computed property a view binds to here, then updates the
		/// AF limit view models. A new property derived from the selection, support flags or state
		/// count must be added here, or views keep its old value.
		/// </summary>
		private void AllPropertyChange()
		{
			RaisePropertyChanged(nameof(SwitchSettingVisibility));

            RaisePropertyChanged(nameof(SelectedSwitchFunction));
			RaisePropertyChanged(nameof(SelectedSwitchDescription));
			RaisePropertyChanged(nameof(NonInterlockingButtonVisibility));

			RaisePropertyChanged(nameof(InterlockingButtonVisibility));
			RaisePropertyChanged(nameof(InterlockingButtonVisibility1));
			RaisePropertyChanged(nameof(InterlockingButtonVisibility2));
			RaisePropertyChanged(nameof(InterlockingButtonVisibility3));

			RaisePropertyChanged(nameof(ReferenceAFLimitForSwitchVisibility1));
			RaisePropertyChanged(nameof(ReferenceAFLimitForSwitchVisibility2));
			RaisePropertyChanged(nameof(ReferenceAFLimitForSwitchVisibility3));
			RaisePropertyChanged(nameof(ReferenceAFLimitForButtonVisibility1));
			RaisePropertyChanged(nameof(ReferenceAFLimitForButtonVisibility2));
			RaisePropertyChanged(nameof(ReferenceAFLimitForButtonVisibility3));
			RaisePropertyChanged(nameof(ButtonOnlySettingVisibility));
			RaisePropertyChanged(nameof(IsNotSupportCustomSwitch));

			RaisePropertyChanged(nameof(AFLimitVisibility));
			RaisePropertyChanged(nameof(NotAFLimitVisibility));

			AFLimit1.Update();
            AFLimit2.Update();
            AFLimit3.Update();
		}

        public AFLimitPosViewModel AFLimit1
        {
            get;
            set;
        }
        public AFLimitPosViewModel AFLimit2
        {
            get;
            set;
        }
        public AFLimitPosViewModel AFLimit3
        {
            get;
            set;
        }

        private BitmapImage customSwitchImage;
        /// <summary>
        /// Built on first read and kept until Reload. A state count of exactly 2 uses the
        /// two-position image; any other count, 0 included, uses the three-position image.
        /// </summary>
        public BitmapImage CustomSwitchImage
        {
            get
            {
                if (customSwitchImage == null)
                {
                    BitmapImage result = null;
                    if (AppViewModel.Current.BasicInfo.CustomSwitchStateCount == 2)
                    {
                        result = new BitmapImage(new Uri("/LensUtility.images;component/Resources/image_switch_2type.png", UriKind.Relative));
                    }
                    else
                    {
                        result = new BitmapImage(new Uri("/LensUtility.images;component/Resources/image_switch_3type.png", UriKind.Relative));
                    }
                    customSwitchImage = result;
                }
                return customSwitchImage;
            }
        }

        private SwitchFunctionListModel switchFunctionList;
        public SwitchFunctionListModel SwitchFunctionList
        {
            get { return switchFunctionList; }
        }

        private SwitchItemModel selectedSwitchFunction;
        public SwitchItemModel SelectedSwitchFunction
        {
            get { return selectedSwitchFunction; }
            set
            {
                // A null value, as the list sends while Update refills it, leaves the selection as
                // it is. It does not contact the lens or raise any notification.
                if (value == null)
                {
                    return;
                }

                // The lens receives the enum's number as a byte; MULTI_SELECT, for example, is
                // sent as 4. Until the callback reports success, the getter still returns the
                // previous selection.
                LensClient.SetLensData(64, (byte)value.Value, (result, res) =>
                {
                    if (result)
                    {
                        selectedSwitchFunction = value;
                        Model.Function = (value != null) ? value.Value : 0;

                        AFLimit1.SelectedSwitchFunction = value;
                        AFLimit2.SelectedSwitchFunction = value;
                        AFLimit3.SelectedSwitchFunction = value;
                    }
                    else
                    {
                        // On failure the field and Model keep their old values, so the Update
                        // below re-marks the previously selected item.
                        AppViewModel.Current.CommunicationAbort(res);
                    }

                    // Runs after both success and failure, so the list and the button view models
                    // always match Model.Function again.
                    Update();
                    AppViewModel.Current.LensSetting.Button0.Update();
                    AppViewModel.Current.LensSetting.Button1.Update();
                    AppViewModel.Current.LensSetting.Button2.Update();
                    AppViewModel.Current.LensSetting.Button3.Update();
                });
            }
        }

		public string SelectedSwitchDescription
		{
			get
			{
				if (selectedSwitchFunction != null)
				{
					return selectedSwitchFunction.Description;
				}
				else
				{
					// No selection gives an empty description rather than null.
					return "";
				}
			}
		}

		public bool IsSelectAFLimit
		{
			get
			{
				// True for both AFLIMIT and AFLIMIT_MF; MULTI_SELECT and a null selection give
				// false.
				return SelectedSwitchFunction != null
					&& (SelectedSwitchFunction.Value == SwitchFunc.AFLIMIT 
						|| SelectedSwitchFunction.Value == SwitchFunc.AFLIMIT_MF);
			}
		}

		public bool IsSelectAFLimitWithMF
		{
			get
			{
				return SelectedSwitchFunction != null
					&& SelectedSwitchFunction.Value == SwitchFunc.AFLIMIT_MF;
			}
		}

        public Visibility AFLimitVisibility
        {
            get
            {
                return ToVisibility(IsSelectAFLimit);
            }
        }

		public Visibility NotAFLimitVisibility
		{
			get
			{
				return ToVisibility(!IsSelectAFLimit);
			}
		}

		public Visibility SwitchSettingVisibility
		{
			get
			{
				return ToVisibility(AppViewModel.Current.BasicInfo.isSupport_SettingCustomSwitch());
			}
		}
		
		/// <summary>
		/// Requires button support, and then either no switch support or a selected function other
		/// than MULTI_SELECT. For example, with both supported and no selection, it is Collapsed.
		/// </summary>
		public Visibility NonInterlockingButtonVisibility
		{
			get
			{
				return ToVisibility(AppViewModel.Current.BasicInfo.isSupport_SettingCustomButton()
					&& (
						(!AppViewModel.Current.BasicInfo.isSupport_SettingCustomSwitch())
						|| (SelectedSwitchFunction != null && SelectedSwitchFunction.Value != SwitchFunc.MULTI_SELECT)
						)
					);
			}
		}

		/// <summary>
		/// True only with both button and switch support and MULTI_SELECT selected; it is the
		/// opposite condition of the Reference…ForSwitch panels.
		/// </summary>
		private bool isSupportCustomSwitchButtonAndSelectMulti
		{
			get
			{
				return (AppViewModel.Current.BasicInfo.isSupport_SettingCustomButton()
					&& AppViewModel.Current.BasicInfo.isSupport_SettingCustomSwitch()
					&& SelectedSwitchFunction != null && SelectedSwitchFunction.Value == SwitchFunc.MULTI_SELECT);
			}
		}

		public Visibility InterlockingButtonVisibility
		{
			get
			{
				return ToVisibility(isSupportCustomSwitchButtonAndSelectMulti);
			}
		}

		/// <summary>
		/// Each tab setter ignores the assigned value, makes its own tab the only selected one, and
		/// re-announces the three interlocking panels. Writing false to SelectTab2 therefore still
		/// selects tab 2.
		/// </summary>
		private bool selectTab1 = true;
		public bool SelectTab1
		{
			get
			{
				return selectTab1;
			}
			set
			{
				selectTab1 = true;
				selectTab2 = false;
				selectTab3 = false;
				RaisePropertyChanged(nameof(SelectTab1));
				RaisePropertyChanged(nameof(SelectTab2));
				RaisePropertyChanged(nameof(SelectTab3));
				RaisePropertyChanged(nameof(InterlockingButtonVisibility1));
				RaisePropertyChanged(nameof(InterlockingButtonVisibility2));
				RaisePropertyChanged(nameof(InterlockingButtonVisibility3));
			}
		}
		private bool selectTab2;
		public bool SelectTab2
		{
			get
			{
				return selectTab2;
			}
			set
			{
				selectTab1 = false;
				selectTab2 = true;
				selectTab3 = false;
				RaisePropertyChanged(nameof(SelectTab1));
				RaisePropertyChanged(nameof(SelectTab2));
				RaisePropertyChanged(nameof(SelectTab3));
				RaisePropertyChanged(nameof(InterlockingButtonVisibility1));
				RaisePropertyChanged(nameof(InterlockingButtonVisibility2));
				RaisePropertyChanged(nameof(InterlockingButtonVisibility3));
			}
		}
		private bool selectTab3;
		public bool SelectTab3
		{
			get
			{
				return selectTab3;
			}
			set
			{
				selectTab1 = false;
				selectTab2 = false;
				selectTab3 = true;
				RaisePropertyChanged(nameof(SelectTab1));
				RaisePropertyChanged(nameof(SelectTab2));
				RaisePropertyChanged(nameof(SelectTab3));
				RaisePropertyChanged(nameof(InterlockingButtonVisibility1));
				RaisePropertyChanged(nameof(InterlockingButtonVisibility2));
				RaisePropertyChanged(nameof(InterlockingButtonVisibility3));
			}
		}

		public Visibility InterlockingButtonVisibility1
		{
			get
			{
				// Panel n needs tab n selected, multi-select mode and more than n-1 switch states.
				// For example, with 2 states, tab 3's panel never shows.
				return ToVisibility(selectTab1
					&& isSupportCustomSwitchButtonAndSelectMulti
					&& (AppViewModel.Current.BasicInfo.CustomSwitchStateCount > 0)
					);
			}
		}
		public Visibility InterlockingButtonVisibility2
		{
			get
			{
				return ToVisibility(selectTab2
					&& isSupportCustomSwitchButtonAndSelectMulti
					&& (AppViewModel.Current.BasicInfo.CustomSwitchStateCount > 1)
					);
			}
		}
		public Visibility InterlockingButtonVisibility3
		{
			get
			{
				return ToVisibility(selectTab3
					&& isSupportCustomSwitchButtonAndSelectMulti
					&& (AppViewModel.Current.BasicInfo.CustomSwitchStateCount > 2)
					);
			}
		}

		public Visibility ReferenceAFLimitForSwitchVisibility1
		{
			get
			{
				// Shown outside multi-select mode, one panel per switch state. For example, 2
				// states show panels 1 and 2 but not 3.
				return ToVisibility(!isSupportCustomSwitchButtonAndSelectMulti
					&& (AppViewModel.Current.BasicInfo.CustomSwitchStateCount > 0)
					);
			}
		}
		public Visibility ReferenceAFLimitForSwitchVisibility2
		{
			get
			{
				return ToVisibility(!isSupportCustomSwitchButtonAndSelectMulti
					&& (AppViewModel.Current.BasicInfo.CustomSwitchStateCount > 1)
					);
			}
		}
		public Visibility ReferenceAFLimitForSwitchVisibility3
		{
			get
			{
				return ToVisibility(!isSupportCustomSwitchButtonAndSelectMulti
					&& (AppViewModel.Current.BasicInfo.CustomSwitchStateCount > 2)
					);
			}
		}

		/// <summary>
		/// Also true when nothing is selected, so the button reference panels show before a
		/// function is chosen.
		/// </summary>
		private bool isNotSupportCustomSwitchOrSelectMulti
		{
			get
			{
				return (!AppViewModel.Current.BasicInfo.isSupport_SettingCustomSwitch())
					|| SelectedSwitchFunction == null || SelectedSwitchFunction.Value == SwitchFunc.MULTI_SELECT;
			}
		}

		public Visibility ReferenceAFLimitForButtonVisibility1
		{
			get
			{
				// Unlike panels 2 and 3, panel 1 has no state count check and shows whenever the
				// condition holds, even with 0 states.
				return ToVisibility(isNotSupportCustomSwitchOrSelectMulti
					);
			}
		}
		public Visibility ReferenceAFLimitForButtonVisibility2
		{
			get
			{
				return ToVisibility(isNotSupportCustomSwitchOrSelectMulti
					&& (AppViewModel.Current.BasicInfo.CustomSwitchStateCount > 1)
					);
			}
		}
		public Visibility ReferenceAFLimitForButtonVisibility3
		{
			get
			{
				return ToVisibility(isNotSupportCustomSwitchOrSelectMulti
					&& (AppViewModel.Current.BasicInfo.CustomSwitchStateCount > 2)
					);
			}
		}

		public Visibility ButtonOnlySettingVisibility
		{
			get
			{
				// Shown for lenses that support custom buttons but not a custom switch.
				return ToVisibility(!AppViewModel.Current.BasicInfo.isSupport_SettingCustomSwitch()
					&& AppViewModel.Current.BasicInfo.isSupport_SettingCustomButton());
			}
		}

		public Visibility IsNotSupportCustomSwitch
		{
			get
			{
				// A Visibility despite its Is… name: Visible when the custom switch setting is not
				// supported.
				return ToVisibility(!AppViewModel.Current.BasicInfo.isSupport_SettingCustomSwitch());
			}
		}
	}
}
