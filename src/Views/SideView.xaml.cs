/*
 * A sidebar of nine MenuItemView entries, each given its MenuId in the constructor, with Connect
 * selected first. Clicking an entry only writes its MenuId to the view model's SelectedMenu. The
 * change notification that comes back then sets IsSelect on every entry. NEW badges follow IsNew
 * changes, with the firmware badge tracking BasicInfo and the utility badge tracking the view
 * model itself.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LensUtility.Models;
using LensUtility.ViewModels;

namespace LensUtility.Views
{
	public partial class SideView : UserControl
	{
		public SideView()
		{
			this.InitializeComponent();
			this.Connect.MenuId = MenuId.CONNECT;
			this.Home.MenuId = MenuId.HOME;
			this.SwitchButtonSetting.MenuId = MenuId.CSW_CBT_SETTING;
			this.ButtonSetting.MenuId = MenuId.CBT_SETTING;
			this.FocusRingSetting.MenuId = MenuId.RING_SETTING;
			this.Adjustment.MenuId = MenuId.ADJUSTMENT;
			this.FirmwareInformation.MenuId = MenuId.FIRMWARE_INFO;
			this.UtilityInformation.MenuId = MenuId.VERSION_INFO;
			this.FunctionDescription.MenuId = MenuId.FUNCTION_DESCRIPTION;
			this.Connect.IsSelect = true;

			// The handlers subscribe to AppViewModel.Current but read DataContext, so DataContext
			// must be that view model before any event arrives.
			AppViewModel.Current.PropertyChanged += this.Vm_PropertyChanged;
			AppViewModel.Current.BasicInfo.PropertyChanged += this.BasicInfo_PropertyChanged;
			// The badges start from the current values here, because the handlers only react to
			// later changes.
			this.FirmwareInformation.NewIcon = AppViewModel.Current.BasicInfo.IsNew;
			this.UtilityInformation.NewIcon = AppViewModel.Current.IsNew;
		}

		void Vm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			var vm = this.DataContext as AppViewModel;
			if (e.PropertyName == "SelectedMenu")
			{
				var menus = new List<MenuItemView>() { Connect, Home, SwitchButtonSetting, ButtonSetting, FocusRingSetting, Adjustment, FirmwareInformation, UtilityInformation, FunctionDescription };
				foreach (var menu in menus)
				{
					// Each entry is compared, so only the entry matching SelectedMenu stays
					// selected and all others are cleared.
					menu.IsSelect = (menu.MenuId == vm.SelectedMenu);
				}
			}
			else if (e.PropertyName == "IsNew")
			{
				this.UtilityInformation.NewIcon = vm.IsNew;
			}
		}

		void BasicInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			var vm = this.DataContext as AppViewModel;
			if (e.PropertyName == "IsNew")
			{
				this.FirmwareInformation.NewIcon = vm.BasicInfo.IsNew;
			}
		}

		private void MenuItemView_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			var vm = this.DataContext as AppViewModel;
			var view = sender as MenuItemView;
			// Selection is not set here. The entries update when the SelectedMenu change
			// notification reaches Vm_PropertyChanged.
			vm.SelectedMenu = view.MenuId;
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			System.Diagnostics.Process.Start(ServerModel.HelpPage);
		}
	}
}
