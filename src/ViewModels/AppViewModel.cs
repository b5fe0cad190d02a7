/*
 * Acts as the single top-level view model of the lens utility. It owns the child view models,
 * exposes the commands bound to the window, and turns lens link events into page and menu
 * visibility. Connecting reads the lens ROM and two EEPROM blocks through LensClient and hands
 * them to BasicInfo and LensSetting. It then sets ConnectState, whose setter chooses the page and
 * raises the menu visibilities. Settings files wrap the 512-byte EEPROM image in a 16-byte header
 * and a 2-byte CRC. Firmware updates run through FirmwareUpdateModel, whose progress events drive
 * the download and menu visibilities, and serial-port removal events can end the connection.
 */
using LensUtility.Models;
using LensUtility.Utilities;
using LensUtility.Frameworks;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using System.Management;
using System.Security.AccessControl;
using System.Windows.Documents;
using System.Threading;
using System.Windows.Threading;
using System.Net.Sockets;
using LensUtility.Properties;
using LensUtility;

namespace LensUtility.ViewModels
{
    internal class AppViewModel : ViewModelBase
    {
        //ユーティリティ情報ファイル
        UtilityInfoFileModel UtilityFile;
        //ファームウェアアップデートクラス
        FirmwareUpdateModel FirmUpdate;
        /// <summary>
        /// Set only by LoadAppInfo's callback; IsNew stays false until the utility info file has
        /// been fetched successfully.
        /// </summary>
        bool utilityInfoFileDownloaded;
        //テストモード用
        public static bool SUPPORT_CAMERA_CONNECT = true;
        /// <summary>
        /// The static initializer builds the shared instance through the protected constructor,
        /// which also assigns Current, so any instance built later, including a subclass, replaces
        /// it.
        /// </summary>
        public static AppViewModel Current = new AppViewModel();
        public LensSettingViewModel LensSetting { get; private set; }
        public BasicInfoViewModel BasicInfo { get; private set; }
        /// <summary>
        /// The ROM image last given to BasicInfo; its change makes the settings view models reload.
        /// </summary>
        public byte[] ROM { get; private set; }

        public MessageViewModel Message { get; private set; }

        public PopupViewModel Popup { get; private set; }

        public UtilityInfoViewModel UtilityInfo { get; private set; }

        public HomeViewModel Home { get; private set; }
        public FunctionDescriptionViewModel FunctionDescription { get; private set; }

        public ICommand ConnectCommand { get; set; }
        public ICommand UpdateCommand { get; set; }
        public ICommand MockStartCommand { get; set; }
        public ICommand DisconnectCommand { get; set; }
        public ICommand FactoryShipmentCommand { get; set; }
        public ICommand SaveSettingCommand { get; set; }
        public ICommand LoadSettingCommand { get; set; }
        public ICommand FWUpdateCommand { get; set; }
        public ICommand MainUpdateCommand { get; set; }
        public ICommand BootUpdateCommand { get; set; }
        public ICommand VCUpdateCommand { get; set; }
        public ICommand ConnectorTestCommand { get; set; }
        public ICommand MessageTestCommand { get; set; }
        public ICommand FWUpdateCompleteCommand { get; set; }
        public ICommand YouCanDoCommand { get; set; }
        public ICommand CloseStartPageCommand { get; set; }

        /// <summary>
        /// True while the link goes through a camera body; FWUpdateCommand refuses to update then,
        /// and a port removal tries a reconnect first.
        /// </summary>
        bool isConnectBody;
        /// <summary>
        /// Standard (ConnectCommand) lands on BasicInfo's first menu after connecting; Customize
        /// (UpdateCommand, mock) lands on the firmware page and is restored there.
        /// </summary>
        ConnectMode connectMode;
        /// <summary>
        /// Holds the cursor that was in place before connectLens switched to the wait cursor, so it
        /// can be put back afterwards.
        /// </summary>
        Cursor _previousCursor;
        /// <summary>
        /// EEPROM is read as this many blocks; each block response has a 5-byte prefix that is
        /// dropped before the payloads are joined.
        /// </summary>
        private const int E2P_BLOCK_MAX_COUNT = 2;
        /// <summary>
        /// Size of one EEPROM block when writing a loaded settings image back; 512 bytes give 2
        /// blocks.
        /// </summary>
        private const int E2P_BLOCK_SIZE = 256;

        protected AppViewModel()
        {
            Current = this;
            LensSetting = new LensSettingViewModel();
            // BasicInfo is the shared BasicInfoViewModel instance, not a new one, so other code
            // that uses BasicInfoViewModel.Current sees the same lens data.
            BasicInfo = BasicInfoViewModel.Current;
            Message = new MessageViewModel();
            Popup = new PopupViewModel();
            UtilityInfo = new UtilityInfoViewModel();
            UtilityFile = new UtilityInfoFileModel();
            Home = new HomeViewModel();
            FirmUpdate = new FirmwareUpdateModel();
            FunctionDescription = new FunctionDescriptionViewModel();
            errorMessage = "";
            utilityInfoFileDownloaded = false;
            isConnectBody = false;
            connectMode = ConnectMode.Customize;
            // The version check starts in the background during construction; its result arrives
            // later on the dispatcher.
            LoadAppInfo();
            SerialPortService.PortsChanged += SerialPortService_PortsChanged;
            FirmUpdate.ProgressChanged += FirmUpdate_ProgressChanged;

            CloseStartPageCommand = CreateCommand((v) =>
            {
                // Ticking "don't show next time" persists the choice; clearing
                // _showStartPageFirstTime hides the page for this session either way.
                if (DontShowNext)
                {
                    LensUtilitySetting.SetShowStartPage(false);
                }
                _showStartPageFirstTime = false;
                RaisePropertyChanged(nameof(StartPageVisibility));
                RaisePropertyChanged(nameof(MessageBlurEffect));
            }, (v) => true);

            YouCanDoCommand = CreateCommand((v) =>
            {
                Process.Start(ServerModel.YouCanDoURL);
            }, (v) => true);

            ConnectCommand = CreateCommand((v) =>
            {
                connectLens(connectWithCamera: true);
            }, (v) => true);


            UpdateCommand = CreateCommand((v) =>
            {
                connectLens(connectWithCamera: false);
            }, (v) => true);

            // Offline demo path: the lens data comes from MockModel instead of the serial link,
            // and Customize mode makes CONNECT_COMPLETE open the firmware page.
            MockStartCommand = CreateCommand((v) =>
            {
                connectMode = ConnectMode.Customize;
                LensClient.MockMode = true;

                if (LoadMockData())
                {
                    isConnectBody = false;
                    LensClient.Connect();
                    ConnectState = ConnectState.CONNECT_COMPLETE;
                }
            }, (v) => true);

            DisconnectCommand = CreateCommand((v) =>
            {
                Message.Show(Resources.Header_LensRemovalConfirm, () =>
                {
                    // Setting NOT_CONNECT resets the UI and also calls LensClient.Disconnect,
                    // after the lens was told to disconnect.
                    LensClient.LensDisconnect((result, data) =>
                    {
                        ConnectState = ConnectState.NOT_CONNECT;
                        Message.Close();
                    });
                }, () =>
                {
                    Message.Close();
                });
            }, (v) => true);

            FactoryShipmentCommand = CreateCommand((v) =>
            {
                Message.Show(Resources.Home_SettingReturnQuestion, () =>
                {
                    Message.Close();
                    // Asks the lens to reset its settings; on success, closing the message
                    // re-reads ROM and EEPROM so the settings pages show the reset values.
                    LensClient.InitLensData((result, data) =>
                    {
                        if (result)
                        {
                            Message.Show(Resources.Home_SettingReturnEnd, () =>
                            {
                                Message.Close();
                                LoadLensData();
                            });
                        }
                        else
                        {
                            // An error message appears only while the link is still up.
                            if (LensClient.IsConnected)
                            {
                                Message.Show(Resources.Home_SettingReturnError, () =>
                                {
                                    Message.Close();
                                });
                            }
                        }
                    });
                }, () =>
                {
                    Message.Close();
                });
            }, (v) => true);

            // Reads every EEPROM block one at a time, then writes them to a settings file; block
            // failures and save failures both end in SaveSettingError.
            SaveSettingCommand = CreateCommand((v) =>
            {
                bool error = false;
                int error_code = 0;
                byte[] eeprom = new byte[0];
                // The event makes each block request finish before the next is sent; because an
                // AutoResetEvent stays signalled, this also holds if the callback runs before
                // WaitOne.
                AutoResetEvent sync = new AutoResetEvent(false);
                for (byte f = 0; f < E2P_BLOCK_MAX_COUNT; f++)
                {
                    LensClient.GetLensData(DataType.EEPROM, f, (result, blockdata) =>
                    {
                        if (result && (blockdata != null) && blockdata.Length > 5)
                        {
                            // With the 5-byte prefix dropped, two 261-byte responses give 2 × 256
                            // = 512 bytes, the BODY_SIZE that saveSetting requires.
                            eeprom = eeprom.Concat(blockdata.Skip(5)).ToArray();
                        }
                        else
                        {
                            error = true;

                            if (blockdata != null && blockdata.Length > 0)
                            {
                                // The first byte of a failed response is kept as the response
                                // code, so SaveSettingError can tell RESCODE_NOT_SUPPORT apart.
                                error_code = blockdata[0];
                            }
                        }
                        sync.Set();
                    });
                    sync.WaitOne();
                    if (error)
                    {
                        break;
                    }
                }

                if (!error)
                {
                    // null means the dialog was cancelled or a file exception already showed its
                    // own message, so nothing more is shown; only false counts as an error here.
                    bool? result = SaveSetting(eeprom);
                    if (result == true)
                    {
                        Message.Show(Resources.Home_SettingOutputEnd, () =>
                        {
                            Message.Close();
                        });
                    }
                    else if (result == false)
                    {
                        error = true;
                    }
                }

                if (error)
                {
                    SaveSettingError(error_code);
                }
            }, (v) => true);

            LoadSettingCommand = CreateCommand((v) =>
            {
                bool error = false;
                // LoadSetting returns null on cancel or on any file problem it has already
                // reported, so the command just stops.
                var eeprom = LoadSetting();

                if (eeprom == null)
                {
                    return;
                }

                int size = eeprom.Length;
                AutoResetEvent sync = new AutoResetEvent(false);
                // For the 512-byte body from loadSetting this runs for blocks 0 and 1; any part of
                // a trailing block shorter than 256 bytes would not be sent.
                for (byte i = 0; i < size / E2P_BLOCK_SIZE; i++)
                {
                    // The slice runs from the block's offset to the end of the image, e.g. 512
                    // bytes for block 0 and 256 for block 1; how many bytes go to the lens is up
                    // to SetLensData.
                    LensClient.SetLensData(i, 0, 0, eeprom.Skip(i * E2P_BLOCK_SIZE).ToArray(), (result, res) =>
                    {
                        if (!result)
                        {
                            error = true;
                        }
                        sync.Set();
                    });
                    sync.WaitOne();
                    if (error)
                    {
                        break;
                    }
                }

                if (!error)
                {
                    Message.Show(Resources.Home_SettingInputEnd, () =>
                    {
                        Message.Close();
                        // Re-reading the lens after a successful write refreshes the settings
                        // pages from what the lens now holds.
                        LoadLensData();
                    });
                }
                else
                {
                    if (LensClient.IsConnected)
                    {
                        Message.Show(Resources.Home_SettingInputError, () =>
                        {
                            Message.Close();
                        });
                    }
                }
            }, (v) => true);

            FWUpdateCommand = CreateCommand((v) => {
                // Updating over a camera body is refused; confirming this message drops the
                // connection so the user can reconnect the lens alone.
                if (isConnectBody) {
                    Message.Show(Resources.Firmware_CameraConnectFirmupErrorMessage, () => {
                        Message.Close();
                        ConnectState = ConnectState.NOT_CONNECT;
                    }, () => {
                        Message.Close();
                    });
                } else {

                    Message.Show(Resources.Firmware_UpdateConfirm, () => {
                        Message.Close();
                        // Before the update, the ROM is read again to check that the attached lens
                        // still matches the model name and mount type shown in BasicInfo.
                        ConfirmModel((result) => {
                            if (result) {
                                // The menu is hidden for the whole update;
                                // FirmUpdate_ProgressChanged shows it again on cancel or download
                                // error.
                                ShowMenu = false;
                                FirmUpdate.FirmwareUpdate(UpdateMode.NORMAL, BasicInfo.FirmwareFilePath, BasicInfo.FirmwareDescriptionKey);
                            }
                            else {
                                Message.Show(Resources.Firmware_UpdateError, () => {
                                    Message.Close();
                                });
                            }
                        });
                    }, () => {
                        Message.Close();
                    });
                }
            }, (v) => true);

            MainUpdateCommand = CreateCommand((v) =>
            {
                ShowMenu = false;
                // Unlike BootUpdateCommand and VCUpdateCommand, this passes the firmware path and
                // description key from BasicInfo.
                FirmUpdate.FirmwareUpdate(UpdateMode.MAIN, BasicInfo.FirmwareFilePath, BasicInfo.FirmwareDescriptionKey);
            }, (v) => true);
            BootUpdateCommand = CreateCommand((v) =>
            {
                ShowMenu = false;
                FirmUpdate.FirmwareUpdate(UpdateMode.MAIN_BOOT);
            }, (v) => true);
            VCUpdateCommand = CreateCommand((v) =>
            {
                ShowMenu = false;
                FirmUpdate.FirmwareUpdate(UpdateMode.VC);
            }, (v) => true);

            ConnectorTestCommand = CreateCommand((v) =>
            {
                ShowMenu = false;
                FirmUpdate.ConnectorTest();
            }, (v) => true);

            MessageTestCommand = CreateCommand((v) =>
            {
                messageTest();
            }, (v) => true);

            FWUpdateCompleteCommand = CreateCommand((v) =>
            {
                // Returns to the connect page and resets the update model once the user
                // acknowledges the finished update.
                ConnectState = ConnectState.NOT_CONNECT;
                FirmUpdate.Refresh();
            }, (v) => true);

        }

        /// <summary>
        /// Opens the serial link and asks the lens what is attached. The first byte of the reply
        /// selects lens, body or safe-mode handling; any other value leaves the UI unchanged.
        /// </summary>
        private void connectLens(bool connectWithCamera) {
            bool connect_error = false;
            LensClient.MockMode = false;
            connectMode = connectWithCamera ? ConnectMode.Standard : ConnectMode.Customize;
            isConnectBody = false;
            // Safe mode is cleared before each attempt; only a reply of 3 sets it again, through
            // SafeMode.
            IsSafeMode = false;
            _previousCursor = Mouse.OverrideCursor;
            // The wait cursor stays up until the method returns and is then restored from
            // _previousCursor.
            Mouse.OverrideCursor = Cursors.Wait;
            if (LensClient.Connect()) {
                LensClient.LensConnect((result, connData) => {
                    if (result) {
                        if (connData[0] == 1) {// レンズコネクト
                            // connectingNow is true, so if reading lens data fails, LoadLensData
                            // also closes the link.
                            LoadLensData(true);
                        }
                        else if (connData[0] == 2) {// ボディコネクト
                            if (SUPPORT_CAMERA_CONNECT) {
                                isConnectBody = true;
                                LoadLensData(true);
                            } else {
                                Message.Show(Resources.Connect_CameraConnectionStatusError, () => {
                                    Message.Close();
                                });
                                LensClient.Disconnect();
                            }
                        }
                        else if (connData[0] == 3) { //セーフモード
                            SafeMode();
                        }
                    } else {
                        LensClient.Disconnect();
                        connect_error = true;
                    }
                });
            }
            else {
                connect_error = true;
            }

            // This is read right after LensConnect returns, so it reflects a callback failure only
            // if that callback has already run by then.
            if (connect_error) {
                Message.Show(Resources.Connect_LensConnectError, () => {
                    Message.Close();
                });
            }

            Mouse.OverrideCursor = _previousCursor;
        }

        /// <summary>
        /// Picks the message for a failed settings export from the response code captured from the
        /// failed block read; 0 means no code was captured.
        /// </summary>
        private void SaveSettingError(int error_code)
        {
            // ビデオカメラ接続時は専用のメッセージ(表題は実際と異なる名称)
            if (error_code == (int)ResponseCode.RESCODE_NOT_SUPPORT)
            {
                Message.Show(Resources.Connect_CameraConnectionStatusError, () =>
                {
                    Message.Close();
                });
            }
            else
            {
                Message.Show(Resources.Home_SettingOutputError, () =>
                {
                    Message.Close();
                });
            }
        }

        /// <summary>
        /// Handles serial-port change events. Insertions are ignored; after a removal, the open
        /// link counts as lost only if its last port name is missing from the new port list.
        /// </summary>
        private void SerialPortService_PortsChanged(object sender, PortsChangedArgs e) {
            if (e.EventType == EventType.Insertion) return;

            // 接続中のポート名が紐付けられたポート一覧に存在しなければ接続切れと判断
            bool port_exist = false;
            string port_name = LensClient.GetLastPortName();
            if (port_name != null) {
                foreach (var port in e.SerialPorts) {
                    if (port_name == port) {
                        port_exist = true;
                        break;
                    }
                }
            }

            if (!port_exist && port_name != null) {
                // When the lens firmware's E2P apply timing is SETTING, a removal just closes the
                // link quietly with no message or page change.
                if (BasicInfo.FirmwareE2PApplyTiming == ApplyTiming.SETTING) {
                    if (LensClient.IsConnected) {
                        LensClient.Disconnect();
                    }
                    return;
                }
                // No removal handling happens while firmware is updating. Taken before a reconnect
                // try, which clears both when it fails.
                bool lost = LensClient.IsConnected && !LensClient.IsFirmwareUpdating;
                if (isConnectBody) {
                    // A body connection gets a half-second wait and one reconnect attempt; if it
                    // succeeds the removal is treated as a short drop and ignored.
                    Thread.Sleep(500);
                    if (LensClient.Connect()) {
                        return;
                    }
                }

                if (lost) {
                    LensClient.Disconnect();
                    // The event may arrive off the UI thread, so the message is shown through the
                    // dispatcher; confirming it returns to the connect page.
                    Application.Current.Dispatcher.Invoke(() => {
                        Message.Show(Resources.Common_LensRemovalMessage, () => {
                            ConnectState = ConnectState.NOT_CONNECT;
                            Message.Close();
                        });
                    });
                }
            }
        }

        /// <summary>
        /// Fetches the utility info file on a worker thread and posts the result to the UI thread,
        /// where it sets the footer error text and re-evaluates the update badge.
        /// </summary>
        public void LoadAppInfo() {
            Task.Run(() => {
                UtilityFile.Update(result => {
                    Application.Current.Dispatcher.BeginInvoke((Action)(() => {
                        if (result) {
                            utilityInfoFileDownloaded = true;
                            FooterMessage = "";
                        } else {
                            utilityInfoFileDownloaded = false;
                            FooterMessage = Resources.Footer_UtilityVersionCheckError;
                        }
                        RaisePropertyChanged(nameof(IsNew));
                        RaisePropertyChanged(nameof(UtilityNewVisibility));
                    }));
                });
            });
        }

        private MenuId selectedMenu;

        /// <summary>
        /// Each set raises every page visibility, so at most one page shows: the one whose MenuId
        /// matches.
        /// </summary>
        public MenuId SelectedMenu
        {
            get => selectedMenu;
            set
            {
                selectedMenu = value;
                RaisePropertyChanged(nameof(SelectedMenu));
                RaisePropertyChanged(nameof(ConnectVisibility));
                RaisePropertyChanged(nameof(HomeVisibility));
                RaisePropertyChanged(nameof(SwitchButtonSettingVisibility));
                RaisePropertyChanged(nameof(ButtonSettingVisibility));
                RaisePropertyChanged(nameof(RingSettingVisibility));
                RaisePropertyChanged(nameof(AdjustmentVisibility));
                RaisePropertyChanged(nameof(FirmwareInfomationVisibility));
                RaisePropertyChanged(nameof(VersionInfoVisibility));
                RaisePropertyChanged(nameof(FunctionDescriptionVisibility));
            }
        }

        public Visibility ConnectVisibility => ToVisibility(selectedMenu == MenuId.CONNECT);
        public Visibility HomeVisibility => ToVisibility(selectedMenu == MenuId.HOME);
        public Visibility SwitchButtonSettingVisibility => ToVisibility(selectedMenu == MenuId.CSW_CBT_SETTING);
        public Visibility ButtonSettingVisibility => ToVisibility(selectedMenu == MenuId.CBT_SETTING);
        public Visibility RingSettingVisibility => ToVisibility(selectedMenu == MenuId.RING_SETTING);
        public Visibility AdjustmentVisibility => ToVisibility(selectedMenu == MenuId.ADJUSTMENT);
        public Visibility FirmwareInfomationVisibility => ToVisibility(selectedMenu == MenuId.FIRMWARE_INFO);
        public Visibility VersionInfoVisibility => ToVisibility(selectedMenu == MenuId.VERSION_INFO);
        public Visibility FunctionDescriptionVisibility => ToVisibility(selectedMenu == MenuId.FUNCTION_DESCRIPTION);

        public Visibility SelectedDescriptionVisibility => Visibility.Visible;

        private ConnectState connectState;

        /// <summary>
        /// Drives the whole screen from the link state. NOT_CONNECT resets the menu, update state,
        /// lens info, safe-mode and body flags, popups and the link. CONNECT_COMPLETE picks the
        /// first page and refreshes the function descriptions.
        /// </summary>
        public ConnectState ConnectState
        {
            get => connectState;
            set
            {
                connectState = value;
                switch (connectState)
                {
                    case ConnectState.NOT_CONNECT:
                        SelectedMenu = MenuId.CONNECT;
                        ShowMenu = true;
                        // Firmware state is reset to Idle so FirmupVisibility shows the update
                        // button again on the next connection.
                        FirmUpdate.State = UpdateState.Idle;
                        BasicInfo.Clear();
                        IsSafeMode = false;
                        isConnectBody = false;
                        Popup.Close();
                        LensClient.Disconnect();
                        break;
                    case ConnectState.CONNECT_COMPLETE:
                        if (connectMode == ConnectMode.Standard) {
                            SelectedMenu = BasicInfo.FirstMenuId();
                        } else {
                            SelectedMenu = MenuId.FIRMWARE_INFO;
                            // Customize applies to one connection only; resetting it here makes
                            // the next CONNECT_COMPLETE without a new mode also open the firmware
                            // page.
                            connectMode = ConnectMode.Customize;
                        }
                        FunctionDescription.Update();
                        break;
                }

                // These are raised for both states because the menu items depend on connectState
                // and on what BasicInfo reports for the lens just read or cleared.
                RaisePropertyChanged(nameof(AfterConnectVisibility));
                RaisePropertyChanged(nameof(MenuConnectVisibility));
                RaisePropertyChanged(nameof(MenuHomeVisibility));
                RaisePropertyChanged(nameof(MenuSwitchButtonSettingVisibility));
                RaisePropertyChanged(nameof(MenuButtonSettingVisibility));
                RaisePropertyChanged(nameof(MenuRingSettingVisibility));
                RaisePropertyChanged(nameof(MenuAdjustmentVisibility));
                RaisePropertyChanged(nameof(MenuFirmwareInfomationVisibility));
                RaisePropertyChanged(nameof(MenuVersionInfoVisibility));
                RaisePropertyChanged(nameof(MenuFunctionDescriptionVisibility));
                RaisePropertyChanged(nameof(FirmupVisibility));
                RaisePropertyChanged(nameof(DownloadVisibility));
                RaisePropertyChanged(nameof(DownloadCompleteVisibility));
                RaisePropertyChanged(nameof(UpdateCheckVisibility));
            }
        }

        public Visibility BodySupportVisibility => ToVisibility(SUPPORT_CAMERA_CONNECT);

        public Visibility BodyNotSupportVisibility => ToVisibility(!SUPPORT_CAMERA_CONNECT);

        /// <summary>
        /// The update button is shown when no download is running or when the last one was
        /// cancelled or hit a network error; Start shows the progress bar instead.
        /// </summary>
        public Visibility FirmupVisibility => ToVisibility(FirmUpdate.State == UpdateState.Idle || FirmUpdate.State == UpdateState.Cancel || FirmUpdate.State == UpdateState.NetworkError);

        public Visibility DownloadVisibility => ToVisibility(FirmUpdate.State == UpdateState.Start);

        public Visibility DownloadCompleteVisibility => ToVisibility(FirmUpdate.State == UpdateState.Complete || FirmUpdate.State == UpdateState.Error);

        public int DownloadProgress => FirmUpdate.DownloadProgress;

        /// <summary>
        /// The progress bar is indeterminate until the first nonzero progress value arrives.
        /// </summary>
        public bool Indeterminate => FirmUpdate.DownloadProgress == 0;

        private bool showMenu = true;

        public Visibility MenuVisibility => ToVisibility(showMenu);

        /// <summary>
        /// Read once from the saved setting when the instance is built; CloseStartPageCommand
        /// clears it so the start page does not come back this session.
        /// </summary>
        private bool _showStartPageFirstTime = LensUtilitySetting.GetShowStartPage();

        public bool ShowMenu
        {
            get => showMenu;
            set
            {
                showMenu = value;
                RaisePropertyChanged(nameof(MenuVisibility));
                RaisePropertyChanged(nameof(AfterConnectVisibility));
                RaisePropertyChanged(nameof(MainAreaMargin));
            }
        }

        /// <summary>
        /// The main area gets a 10-unit margin on each side while the menu shows and none during a
        /// full-screen firmware update.
        /// </summary>
        public Thickness MainAreaMargin => showMenu ? new Thickness(10, 10, 10, 10) : new Thickness(0);

        /// <summary>
        /// True only after a successful download with a non-null version that compares higher than
        /// the running utility's version; e.g. a file version of 2.1.0 against 2.0.5 gives true.
        /// </summary>
        public bool IsNew => !utilityInfoFileDownloaded ? false : (UtilityFile.Version != null ? new VersionString(UtilityFile.Version).CompareTo(new VersionString(UtilityInfo.Version)) > 0 : false);

        /// <summary>
        /// Post-connect content needs both a completed connection and a visible menu, so it hides
        /// during firmware updates.
        /// </summary>
        public Visibility AfterConnectVisibility => ToVisibility(showMenu && connectState == ConnectState.CONNECT_COMPLETE);
        public Visibility MenuConnectVisibility => ToVisibility(connectState != ConnectState.CONNECT_COMPLETE);
        public Visibility MenuHomeVisibility => ToVisibility(connectState == ConnectState.CONNECT_COMPLETE && (BasicInfo.isSupport_SettingCustomSwitch() || BasicInfo.isSupport_SettingCustomButton() || BasicInfo.isSupport_Menu_MFRing() || BasicInfo.isSupport_Menu_Adjustment()));
        public Visibility MenuSwitchButtonSettingVisibility => ToVisibility(connectState == ConnectState.CONNECT_COMPLETE && BasicInfo.isSupport_SettingCustomSwitch());
        /// <summary>
        /// The plain button page is offered only when the lens lacks the custom switch; a lens with
        /// the switch uses the combined switch and button page instead.
        /// </summary>
        public Visibility MenuButtonSettingVisibility => ToVisibility(connectState == ConnectState.CONNECT_COMPLETE && !BasicInfo.isSupport_SettingCustomSwitch() && BasicInfo.isSupport_SettingCustomButton());
        public Visibility MenuRingSettingVisibility => ToVisibility(connectState == ConnectState.CONNECT_COMPLETE && BasicInfo.isSupport_Menu_MFRing());
        /// <summary>
        /// The adjustment menu needs both lens support and the utility's own AF customize setting.
        /// </summary>
        public Visibility MenuAdjustmentVisibility => ToVisibility(connectState == ConnectState.CONNECT_COMPLETE && BasicInfo.isSupport_Menu_Adjustment() && LensUtilitySetting.GetVisibleAFCustomize());
        public Visibility MenuFirmwareInfomationVisibility => ToVisibility(connectState == ConnectState.CONNECT_COMPLETE);
        public Visibility MenuVersionInfoVisibility => ToVisibility(true);
        public Visibility MenuFunctionDescriptionVisibility => ToVisibility(connectState == ConnectState.CONNECT_COMPLETE && (BasicInfo.isSupport_SettingCustomSwitch() || BasicInfo.isSupport_SettingCustomButton() || BasicInfo.isSupport_Menu_MFRing() || BasicInfo.isSupport_Menu_Adjustment()));
        public Visibility UtilityNewVisibility => ToVisibility(IsNew);

        public Visibility TestModeVisibility => Visibility.Collapsed;
        public Visibility VCFirmwareVisibility => Visibility.Collapsed;

        /// <summary>
        /// The icon shows for any text other than the empty string, which the constructor and a
        /// successful version check set.
        /// </summary>
        public Visibility FooterMessageIconVisibility => ToVisibility(FooterMessage != "");

        /// <summary>
        /// A settings file is HEADER_SIZE + BODY_SIZE + FOOTER_SIZE = 16 + 512 + 2 = 530 bytes; the
        /// footer holds the CRC over the first 528.
        /// </summary>
        private readonly int HEADER_SIZE = 16;
        private readonly int FOOTER_SIZE = 2;
        /// <summary>
        /// ROM_SIZE and BODY_SIZE size the buffers for mock data; BODY_SIZE is also the only EEPROM
        /// image length a settings file accepts.
        /// </summary>
        private readonly int ROM_SIZE = 256;
        private readonly int BODY_SIZE = 512;

        string errorMessage;

        public string FooterMessage {
            get => errorMessage;

            set {
                errorMessage = value;

                RaisePropertyChanged(nameof(FooterMessage));
                RaisePropertyChanged(nameof(FooterMessageIconVisibility));
            }
        }

        /// <summary>
        /// Fills a 256-byte ROM and a 512-byte EEPROM buffer from MockModel and pushes them into
        /// BasicInfo and LensSetting as a real connection would; on a failed load neither is
        /// touched.
        /// </summary>
        public bool LoadMockData()
        {
            MockModel model = new MockModel();
            byte[] rom = new byte[ROM_SIZE];
            byte[] eeprom = new byte[BODY_SIZE];
            if (!model.Load(rom, eeprom))
            {
                return false;
            }
            BasicInfo.SetData(ROM = rom);
            RaisePropertyChanged(nameof(ROM));
            LensSetting.SetData(eeprom);
            return true;
        }

        /// <summary>
        /// Returns true when the file was written, false when the image is not 512 bytes, and null
        /// when the dialog was cancelled or a save exception was reported here.
        /// </summary>
        public bool? SaveSetting(byte[] data)
        {
            bool? ret = null;
            CommonFileUtils.SaveWithDialog(BasicInfo.ModelName + StringDefines.DefaultExportFileSuffix, Resources.Home_SettingFileFilter + StringDefines.FileFormat_Tdat, (path) =>
            {
                try
                {
                    ret = saveSetting(path, data);
                }
                catch (UnauthorizedAccessException)
                {
                    AppViewModel.Current.Message.Show(Resources.Home_FileSaveSecurityError, () =>
                    {
                        AppViewModel.Current.Message.Close();
                    });
                }
                catch (IOException)
                {
                    AppViewModel.Current.Message.Show(Resources.Home_FileSaveError, () =>
                    {
                        AppViewModel.Current.Message.Close();
                    });
                }
            });
            return ret;
        }

        /// <summary>
        /// Writes the header from BasicInfo, the EEPROM image and the CRC computed over header and
        /// body, in that order; FileMode.Create replaces any existing file.
        /// </summary>
        bool saveSetting(string path, byte[] data)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                using (BinaryWriter w = new BinaryWriter(fs))
                {
                    byte[] setting = new byte[BODY_SIZE + HEADER_SIZE];
                    if (data.Length != BODY_SIZE)
                    {
                        return false;
                    }
                    BasicInfo.SetHeader(setting);
                    Buffer.BlockCopy(data, 0, setting, HEADER_SIZE, BODY_SIZE);
                    byte[] crc = Crc.calcCrc(setting);
                    w.Write(setting);
                    w.Write(crc);
                    w.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the 512-byte EEPROM body from the chosen file, or null after cancel or after a
        /// reported format or file error.
        /// </summary>
        public byte[] LoadSetting()
        {
            byte[] data = null;

            CommonFileUtils.LoadWithDialog(Resources.Home_SettingFileFilter + StringDefines.FileFormat_Tdat, (path) =>
            {
                try
                {
                    // loadSetting returns null for a short file, a header that BasicInfo rejects,
                    // or a CRC mismatch; all three get the same illegal-file message.
                    data = loadSetting(path);
                    if (data == null)
                    {
                        Message.Show(Resources.Home_FileIllegal, () =>
                        {
                            Message.Close();
                        });
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    Message.Show(Resources.Home_FileLoadSecurityError, () =>
                    {
                        Message.Close();
                    });
                }
                catch (IOException)
                {
                    Message.Show(Resources.Home_FileLoadError, () =>
                    {
                        Message.Close();
                    });
                }
            });
            return data;
        }

        // 設定ファイル読み込み
        private byte[] loadSetting(string path)
        {
            // FileMode.Open throws FileNotFoundException for a missing file, which is an
            // IOException and is reported by LoadSetting.
            using (FileStream fs = new FileStream(path, FileMode.Open))
            {
                using (BinaryReader r = new BinaryReader(fs))
                {
                    byte[] read_data = new byte[BODY_SIZE + HEADER_SIZE];
                    int read_len = r.Read(read_data, 0, BODY_SIZE + HEADER_SIZE);
                    if (read_len != BODY_SIZE + HEADER_SIZE)
                    {
                        return null;
                    }
                    byte[] read_crc = new byte[FOOTER_SIZE];
                    read_len = r.Read(read_crc, 0, FOOTER_SIZE);
                    if (read_len != FOOTER_SIZE)
                    {
                        return null;
                    }
                    // The header is checked first, so a file from a different lens fails before
                    // any CRC work; the CRC then covers header and body just as saveSetting
                    // computed it.
                    if (BasicInfo.CheckHeader(read_data))
                    {
                        byte[] crc = Crc.calcCrc(read_data);
                        if ((read_crc[0] != crc[0]) || (read_crc[1] != crc[1]))
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                    // Only the body is returned; the 16 header bytes are dropped, so the caller
                    // gets exactly BODY_SIZE bytes.
                    return read_data.Skip(HEADER_SIZE).ToArray();
                }
            }
        }

        // レンズデータの読み込み
        private void LoadLensData(bool connectingNow = false)
        {
            // error_code stays 0 unless an EEPROM block reply fails with data; a ROM read failure
            // always shows the generic load error.
            bool error = false;
            int error_code = 0;
            LensClient.GetLensData(DataType.ROM, 0, (result_rom, rom) =>
            {
                if (result_rom && (rom != null) && rom.Length > 5)
                {
                    // The ROM goes into BasicInfo before the EEPROM is read, so BasicInfo
                    // describes the lens even when the EEPROM read fails.
                    BasicInfo.SetData(ROM = rom.Skip(5).ToArray());
                    RaisePropertyChanged(nameof(ROM));
                    byte[] eeprom = new byte[0];
                    AutoResetEvent sync = new AutoResetEvent(false);
                    for (byte f = 0; f < E2P_BLOCK_MAX_COUNT; f++)
                    {
                        LensClient.GetLensData(DataType.EEPROM, f, (result, blockdata) =>
                        {
                            if (result && (blockdata != null) && blockdata.Length > 5)
                            {
                                eeprom = eeprom.Concat(blockdata.Skip(5)).ToArray();
                            }
                            else
                            {
                                error = true;
                                if (blockdata != null && blockdata.Length > 0)
                                {
                                    error_code = blockdata[0];
                                }
                            }
                            sync.Set();
                        });
                        sync.WaitOne();
                        if (error)
                        {
                            break;
                        }
                    }

                    if (!error)
                    {
                        LensSetting.SetData(eeprom);
                        // CONNECT_COMPLETE is set only after both ROM and all EEPROM blocks were
                        // read, so a partial read never opens the settings pages.
                        ConnectState = ConnectState.CONNECT_COMPLETE;
                    }
                }
                else
                {
                    error = true;
                }

                if (error)
                {
                    if (error_code == (int)ResponseCode.RESCODE_NOT_SUPPORT)
                    {
                        Message.Show(Resources.Connect_CameraConnectionStatusError, () =>
                        {
                            Message.Close();
                        });
                    }
                    else
                    {
                        Message.Show(Resources.Home_LensSettingLoadError, () =>
                        {
                            Message.Close();
                        });
                    }

                    // During a connect a failed read closes the link; on a later reload (factory
                    // reset, settings import) the link stays open.
                    if (connectingNow)
                    {
                        LensClient.Disconnect();
                    }
                }
            });
        }

        public bool IsSafeMode {
            get => isSafeMode;
            set => isSafeMode = value;
        }

        /// <summary>
        /// Reads the ROM again and reports true only when its model name and mount type match what
        /// BasicInfo already holds; it reconnects first if the link is closed.
        /// </summary>
        private void ConfirmModel(Action<bool> onComfirmed) {
            if (!LensClient.IsConnected) {
                LensClient.Connect();
            }
            LensClient.GetLensData(DataType.ROM, 0, (result_rom, rom) => {
                bool result = false;
                if (result_rom && (rom != null) && rom.Length > 5) {
                    var loaded_data = rom.Skip(5).ToArray();
                    string loaded_model = "";
                    // The model name sits in bytes 16 to 23 of the ROM (after the 5-byte prefix is
                    // dropped), up to 8 characters, ending early at a zero byte.
                    for (int j = 16; j <= 23; j++) {
                        if (loaded_data[j] == 0) {
                            break;
                        }
                        loaded_model += ((char)loaded_data[j]).ToString();
                    }
                    // Byte 5 of the ROM is compared with BasicInfo.MountType to tell lenses with
                    // the same name but a different mount apart.
                    var loaded_mount_type = loaded_data[5];
                    if ((loaded_model == BasicInfo.ModelName) && (loaded_mount_type == (byte)BasicInfo.MountType)) {
                        result = true;
                    }
                }
                onComfirmed.Invoke(result);
            });
        }

        private bool isSafeMode;

        /// <summary>
        /// Handles a lens that replied with safe mode: reads model and mount from the ROM, looks up
        /// that model's firmware, and on confirmation starts a SAFEMODE update with that product's
        /// file.
        /// </summary>
        private void SafeMode() {
            IsSafeMode = true;

            LensClient.GetLensData(DataType.ROM, 0, (result_rom, rom) => {
                if (result_rom && (rom != null) && rom.Length > 5) {
                    var loaded_data = rom.Skip(5).ToArray();
                    string loaded_model = "";
                    for (int j = 16; j <= 23; j++) {
                        if (loaded_data[j] == 0) {
                            break;
                        }
                        loaded_model += ((char)loaded_data[j]).ToString();
                    }
                    var loaded_mount_type = loaded_data[5];
                    ProductInfoFileModel pi = new ProductInfoFileModel();
                    // The product lookup for this model and mount supplies the firmware path and
                    // description key, since BasicInfo was not filled on this path.
                    pi.Update(loaded_model, (MountType)loaded_mount_type, result => {
                        Application.Current.Dispatcher.BeginInvoke((Action)(() => {
                            if (result) {
                                Message.Show(Resources.Common_UpdateConfirm, () => {
                                    SelectedMenu = MenuId.FIRMWARE_INFO;
                                    ShowMenu = false;
                                    Message.Close();
                                    FirmUpdate.FirmwareUpdate(UpdateMode.SAFEMODE, pi.FirmwareFilePath, pi.DescriptionKey);
                                });
                            } else {
                                Message.Show(Resources.Common_NetworkError, () => {
                                    Message.Close();
                                });
                                // Without firmware info the update cannot start, so the link is
                                // closed and the connect page returns.
                                ConnectState = ConnectState.NOT_CONNECT;
                            }
                        }));
                    });
                } else {
                    Message.Show(Resources.Home_LensSettingLoadError, () => {
                        Message.Close();
                    });
                    ConnectState = ConnectState.NOT_CONNECT;
                }
            });
        }

        /// <summary>
        /// Runs on each progress or state change of the firmware update: it refreshes the progress
        /// and visibility bindings, then reacts to cancel, error and network-error states.
        /// </summary>
        private void FirmUpdate_ProgressChanged(int progress, UpdateState state)
        {
            RaisePropertyChanged(nameof(DownloadProgress));
            RaisePropertyChanged(nameof(Indeterminate));
            RaisePropertyChanged(nameof(FirmupVisibility));
            RaisePropertyChanged(nameof(DownloadVisibility));
            RaisePropertyChanged(nameof(DownloadCompleteVisibility));

            if (state == UpdateState.Cancel)
            {
                ShowMenu = true;
                return;
            }

            if (state == UpdateState.Error)
            {
                Message.Show(Resources.Firmware_UpdateError, () =>
                {
                    // A failed update always ends the connection; the user must reconnect before
                    // trying again.
                    ConnectState = ConnectState.NOT_CONNECT;
                    Message.Close();
                    FirmUpdate.Refresh();
                });
            }
            else if (state == UpdateState.NetworkError)
            {
                Message.Show(Resources.Firmware_DownLoadError, () =>
                {
                    // A download failure keeps the connection; only when it has been lost does the
                    // connect page come back.
                    ShowMenu = true;
                    if (ConnectState == ConnectState.NOT_CONNECT)
                    {
                        SelectedMenu = MenuId.CONNECT;
                    }
                    Message.Close();
                    FirmUpdate.Refresh();
                });
            }
        }

        /// <summary>
        /// True when Button0 holds either AF/MF switch function; any null link in the chain
        /// compares as not equal, giving false.
        /// </summary>
        public bool IsSelectAfMfButton0Function
        {
            get
            {
                if ((LensSetting?.Button0?.SelectedFunction?.Value == ButtonFunc.AFMF_SWITCH_LONG_PRESS) ||
                        (LensSetting?.Button0?.SelectedFunction?.Value == ButtonFunc.AFMF_SWITCH_CLICK))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Reports whether another of buttons 1 to 3 already holds an AF/MF switch function,
        /// skipping the button given by sw_id. E.g. with sw_id 2 and only Button2 set to AF/MF, the
        /// result is false; with Button1 set, it is true. An sw_id outside 1 to 3 checks all three.
        /// </summary>
        public bool IsSelectAfMfButton123Function(int sw_id)
        {
            if (((sw_id != 1) && (LensSetting?.Button1?.SelectedFunction?.Value == ButtonFunc.AFMF_SWITCH_LONG_PRESS)) ||
                ((sw_id != 1) && (LensSetting?.Button1?.SelectedFunction?.Value == ButtonFunc.AFMF_SWITCH_CLICK)) ||
                ((sw_id != 2) && (LensSetting?.Button2?.SelectedFunction?.Value == ButtonFunc.AFMF_SWITCH_LONG_PRESS)) ||
                ((sw_id != 2) && (LensSetting?.Button2?.SelectedFunction?.Value == ButtonFunc.AFMF_SWITCH_CLICK)) ||
                ((sw_id != 3) && (LensSetting?.Button3?.SelectedFunction?.Value == ButtonFunc.AFMF_SWITCH_LONG_PRESS)) ||
                ((sw_id != 3) && (LensSetting?.Button3?.SelectedFunction?.Value == ButtonFunc.AFMF_SWITCH_CLICK)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Resets Button0 to the first entry of its function list, or to null if that list is empty
        /// or null.
        /// </summary>
        public void SelectButtonFunctionClear()
        {
            if ((LensSetting == null) || (LensSetting.Button0 == null))
            {
                return;
            }
            LensSetting.Button0.SelectedFunction = LensSetting?.Button0?.ButtonFunctionList?.FirstOrDefault();
        }

        /// <summary>
        /// Picks an error message from a lens reply: null means the exchange itself failed, a first
        /// byte of RESCODE_NOT_SUPPORT means the camera connection state, and anything else,
        /// including an empty array, the generic lens error.
        /// </summary>
        public void CommunicationAbort(byte[] res) {
            string message = "";
            if (res == null) {
                message = Resources.Common_LensCommunicationError;
            } else if (res.Length > 0 && res[0] == (byte)ResponseCode.RESCODE_NOT_SUPPORT) {
                message = Resources.Connect_CameraConnectionStatusError;
            } else {
                message = Resources.Common_LensError;
            }
            Current.Message.Show(message, () => {
                Message.Close();
            });
            return;
        }

        /// <summary>
        /// Shows the listed messages in turn from id onwards, each OK opening the next; id must be
        /// within 0 to 27, the 28 entries of the array.
        /// </summary>
        private void message(int id) {
            String[] messages = {
                Resources.Common_UpdatingCannotEnd,
                Resources.Common_AppEndError,
                Resources.Connect_CameraConnectionStatusError,
                Resources.Connect_LensConnectError,
                Resources.Header_LensRemovalConfirm,
                Resources.Header_LensRemovalComplete,
                Resources.Home_SettingReturnQuestion,
                Resources.Home_SettingReturnEnd,
                Resources.Home_SettingReturnError,
                Resources.Home_SettingOutputEnd,
                Resources.Home_SettingOutputError,
                Resources.Home_SettingInputEnd,
                Resources.Home_SettingInputError,
                Resources.Firmware_CameraConnectFirmupErrorMessage,
                Resources.Firmware_UpdateConfirm,
                Resources.Common_LensRemovalMessage,
                Resources.Home_FileSaveSecurityError,
                Resources.Home_FileSaveError,
                Resources.Home_FileIllegal,
                Resources.Home_FileLoadSecurityError,
                Resources.Home_FileLoadError,
                Resources.Home_LensSettingLoadError,
                Resources.Common_UpdateConfirm,
                Resources.Common_NetworkError,
                Resources.Firmware_UpdateError,
                Resources.Firmware_DownLoadError,
                Resources.Common_LensCommunicationError,
                Resources.Common_LensError
            };
            Message.Show(messages[id], () => {
                Message.Close();
                if (id + 1 < messages.Length) {
                    message(id + 1);
                }
            });
        }

        /// <summary>
        /// Shown when the major part of BasicInfo.NewVersion is at least 2; e.g. "2.1.0" gives 2
        /// and shows it, "1.9" or text that does not parse as a number gives 0 and hides it.
        /// </summary>
        public Visibility UpdateCheckVisibility {
            get {
                int major = 0;
                string[] version = BasicInfo.NewVersion.Split('.');
                if (version.Length >= 1)
                {
                    int.TryParse(version[0], out major);
                }
                return ToVisibility(major >= 2);
            }
        }

        private void messageTest() {
            message(0);
        }


        /// <summary>
        /// The background blur adds up the message, popup and start-page blurs, so stacked overlays
        /// blur more.
        /// </summary>
        public int MessageBlurEffect => Message.MessageBlurEffect + Popup.MessageBlurEffect + StartPageBlurEffect;

        public int PopupMessageBlurEffect => Message.MessageBlurEffect;


        /// <summary>
        /// The start page shows only if it was not closed this session and the saved setting still
        /// asks for it; StartPageBlurEffect adds 5 under the same condition.
        /// </summary>
        public Visibility StartPageVisibility => ToVisibility(_showStartPageFirstTime && LensUtilitySetting.GetShowStartPage());

        /// <summary>
        /// Raises both blur properties so the background blur is recomputed after Message or Popup
        /// changes their own blur values.
        /// </summary>
        public void UpdateBackgroundBlur()
        {
            RaisePropertyChanged(nameof(MessageBlurEffect));
            RaisePropertyChanged(nameof(PopupMessageBlurEffect));
        }

        private int StartPageBlurEffect => _showStartPageFirstTime && LensUtilitySetting.GetShowStartPage() ? 5 : 0;

        public Action<string, bool> HomeHighlight { get; set; }


        /// <summary>
        /// Starts ticked when the saved setting already hides the start page, so closing the page
        /// keeps that choice.
        /// </summary>
        public bool DontShowNext { get; set; } = !LensUtilitySetting.GetShowStartPage();
    }

}
