using LensUtility.ViewModels;
using System.Collections.ObjectModel;

namespace LensUtility.Models
{
    /// <summary>
    /// List of functions the lens switch can be set to, one item for each code the lens supports.
    /// </summary>
    class SwitchFunctionListModel : ObservableCollection<SwitchItemModel>
    {
        public void Load()
        {
            // Clear first so repeated loads do not duplicate entries.
            Clear();

            int value = 0;
            // Codes 0 to 4 are queried in order; codes 2 and 3 have no switch function.
            if (AppViewModel.Current.BasicInfo.isSupport_CustomSwitchFunction(value))
                Add(new SwitchItemModel((SwitchFunc)value, Properties.Resources.ButtonSelect_AFLimitRange, Properties.Resources.CustomSetting_SwitchAfLimitDescription));

            value++;
            if (AppViewModel.Current.BasicInfo.isSupport_CustomSwitchFunction(value))
                Add(new SwitchItemModel((SwitchFunc)value, Properties.Resources.CustomSetting_SwitchAfLimitMF, Properties.Resources.CustomSetting_SwitchAfLimitMFDescription));

            value++;
            AppViewModel.Current.BasicInfo.isSupport_CustomSwitchFunction(value);

            value++;
            AppViewModel.Current.BasicInfo.isSupport_CustomSwitchFunction(value);

            value++;
            if (AppViewModel.Current.BasicInfo.isSupport_CustomSwitchFunction(value))
                Add(new SwitchItemModel((SwitchFunc)value, Properties.Resources.CustomSetting_SwitchMultiSelect, Properties.Resources.CustomSetting_SwitchMultiSelectDescription));

            value++;
        }
    }
}
