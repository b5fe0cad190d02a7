using LensUtility.ViewModels;
using System.Collections.ObjectModel;

namespace LensUtility.Models
{
    /// <summary>
    /// List of functions the lens switch can be set to; Load currently only queries support and
    /// never adds items.
    /// </summary>
    class SwitchFunctionListModel : ObservableCollection<SwitchItemModel>
    {
        public void Load()
        {
            // Clear first so repeated loads do not duplicate entries.
            Clear();

            int value = 0;
            // Codes 0 to 4 are queried in order; results are discarded, so the list stays empty
            // after Load.
            AppViewModel.Current.BasicInfo.isSupport_CustomSwitchFunction(value);

            value++;
            AppViewModel.Current.BasicInfo.isSupport_CustomSwitchFunction(value);

            value++;
            AppViewModel.Current.BasicInfo.isSupport_CustomSwitchFunction(value);

            value++;
            AppViewModel.Current.BasicInfo.isSupport_CustomSwitchFunction(value);

            value++;
            AppViewModel.Current.BasicInfo.isSupport_CustomSwitchFunction(value);

            value++;
        }
    }
}
