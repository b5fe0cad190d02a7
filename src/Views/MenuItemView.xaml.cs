/*
 * A sidebar menu entry that shows a label, a NEW badge, a selection marker and an icon whose image
 * and opacity depend on the entry's MenuId and selected state. Setting MenuId or IsSelect reloads
 * the icon through changeIcon, and IsSelect also sets the background and the marker. The mouse
 * enter and leave handlers keep a hover flag that IsSelect reads, so the hover and selection
 * colours stay in step whichever changes first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LensUtility.Frameworks;
using LensUtility.ViewModels;

namespace LensUtility.Views
{
	public partial class MenuItemView : UserControl
	{
		public MenuItemView()
		{
			// This must run before the two setters below, because they write to isNew, select and
			// imagesource, which exist only after it.
			this.InitializeComponent();
			this.NewIcon = false;
			// This collapses the marker, sets a transparent background and loads the unselected
			// icon for MenuId's default value, but only if the switch in changeIcon has a case for
			// that value.
			this.IsSelect = false;
		}

		/// <summary>
		/// 表示する名前。
		/// </summary>
		public static readonly DependencyProperty LabelProperty =
			DependencyProperty.Register("Label", typeof(string), typeof(MenuItemView), new FrameworkPropertyMetadata(""));
		public string Label
		{
			get { return (string)this.GetValue(LabelProperty); }
			set { this.SetValue(LabelProperty, value); }
		}

		/// <summary>
		/// NEWアイコンを表示するかどうか。
		/// </summary>
		public static readonly DependencyProperty NewIconProperty =
			DependencyProperty.Register("NewIcon", typeof(bool), typeof(MenuItemView), new FrameworkPropertyMetadata(false, (d, e) => ((MenuItemView)d).isNew.Visibility = ((bool)e.NewValue) ? Visibility.Visible : Visibility.Collapsed));
		public bool NewIcon
		{
			get { return (bool)this.GetValue(MenuItemView.NewIconProperty); }
			set
			{
				this.SetValue(MenuItemView.NewIconProperty, value);
				// The property's change callback sets the badge for a binding or style too. It is
				// also set here, because SetValue raises no change for a value equal to the
				// current one, such as the false the constructor sets.
				isNew.Visibility = ((value)) ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		/// <summary>
		/// This is a plain backing field with no change notification. The MenuId setter reloads the
		/// icon on every assignment, even when the value has not changed.
		/// </summary>
		MenuId menuId;
		/// <summary>
		/// 対象となるメニューID。
		/// </summary>
		public MenuId MenuId
		{
			get { return menuId; }
			set
			{
				menuId = value;
				this.changeIcon();
			}
		}

		/// <summary>
		/// This is a plain field, not a dependency property, so selection can only be set from
		/// code, as SideView does, and not by a binding or style.
		/// </summary>
		bool isSelect;
		/// <summary>
		/// This is true while the pointer is over the control. MouseEnter and MouseLeave keep it
		/// current, and IsSelect reads it to choose a background.
		/// </summary>
		bool isEnter;
		/// <summary>
		/// 選択の有無。
		/// </summary>
		public bool IsSelect
		{
			get { return isSelect; }
			set
			{
				isSelect = value;
				if (this.IsSelect)
				{
					// For example, when a click selects the entry under the pointer, it keeps the
					// hover background. When the pointer later leaves, MouseLeave switches it to
					// the selected background.
					if (isEnter)
					{
						this.Background = UtilityBrushes.HoverBackground;
					}
					else
					{
						this.Background = UtilityBrushes.SelectedBackground;
					}
					select.Visibility = Visibility.Visible;
				}
				else
				{
					this.Background = Brushes.Transparent;
					select.Visibility = Visibility.Collapsed;
                }
				// A change in selection swaps the icon between its selected and unselected image.
				this.changeIcon();
			}
		}

		/// <summary>
		/// 2階層構造が必要かどうか。
		/// </summary>
		private bool isChild
		{
			// This is true only for the function description entry.
			get { return (this.MenuId == MenuId.FUNCTION_DESCRIPTION); }
		}

		/// <summary>
		/// The hover background is applied whether or not the entry is selected.
		/// </summary>
		private void MenuItemView_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
		{
			this.Background = UtilityBrushes.HoverBackground;
			isEnter = true;
		}

		/// <summary>
		/// The background set here depends on selection, so leaving restores the selected colour or
		/// transparency.
		/// </summary>
		private void MenuItemView_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
		{
			if (this.IsSelect)
			{
				this.Background = UtilityBrushes.SelectedBackground;
			}
			else
			{
				this.Background = Brushes.Transparent;
			}
			isEnter = false;
		}

		/// <summary>
		/// The image file is chosen from the selected state and the MenuId, and a new BitmapImage
		/// is built on every call. Selected icons get opacity 1 and unselected ones 0.8. For a
		/// MenuId with no case, only the opacity changes and the previous Source stays.
		/// </summary>
		public void changeIcon()
		{
			if (isSelect)
			{
				// 選択アイコン
				imagesource.Opacity = 1;
				switch (this.MenuId)
				{
					case MenuId.CONNECT:
						// This is a relative WPF pack URI of the form /Assembly;component/path,
						// which loads the image from resources compiled into the
						// LensUtility.images assembly.
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_connection_selected.png", UriKind.Relative));
						break;
					case MenuId.HOME:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_home_selected.png", UriKind.Relative));
						break;
					case MenuId.CSW_CBT_SETTING:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_swich_selected.png", UriKind.Relative));
						break;
					case MenuId.CBT_SETTING:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_button_selected.png", UriKind.Relative));
						break;
					case MenuId.RING_SETTING:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_ring_selected.png", UriKind.Relative));
						break;
					case MenuId.ADJUSTMENT:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_adjust_selected.png", UriKind.Relative));
						break;
					case MenuId.FIRMWARE_INFO:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_version_selected.png", UriKind.Relative));
						break;
					case MenuId.VERSION_INFO:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_utility_selected.png", UriKind.Relative));
						break;
					case MenuId.FUNCTION_DESCRIPTION:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_help_selected.png", UriKind.Relative));
						break;
				}
			}
			else
			{
				// 非選択アイコン
				imagesource.Opacity = 0.8;
				switch (this.MenuId)
				{
					case MenuId.CONNECT:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_connection_unselected.png", UriKind.Relative));
						break;
					case MenuId.HOME:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_home_unselected.png", UriKind.Relative));
						break;
					case MenuId.CSW_CBT_SETTING:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_swich_unselected.png", UriKind.Relative));
						break;
					case MenuId.CBT_SETTING:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_button_unselected.png", UriKind.Relative));
						break;
					case MenuId.RING_SETTING:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_ring_unselected.png", UriKind.Relative));
						break;
					case MenuId.ADJUSTMENT:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_adjust_unselected.png", UriKind.Relative));
						break;
					case MenuId.FIRMWARE_INFO:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_version_unselected.png", UriKind.Relative));
						break;
					case MenuId.VERSION_INFO:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_utility_unselected.png", UriKind.Relative));
						break;
					case MenuId.FUNCTION_DESCRIPTION:
						imagesource.Source = new BitmapImage(new System.Uri("/LensUtility.images;component/Resources/icon_menu_help_unselected.png", UriKind.Relative));
						break;
				}
			}
		}
	}
}
