/*
 * Decodes a lens ROM image into bindable lens facts for the UI and answers which settings and
 * button functions the attached lens supports. SetData stores the byte array, and applyRomData
 * reads fixed offsets from it: type flags, mount code, firmware version, model and product names,
 * adjustment ranges, support bitmaps and focus limit positions. Change notifications are raised as
 * each property is set. Setting ModelName starts a background product-info update whose result is
 * posted back to the UI dispatcher to refresh the new-firmware properties. The support bitmaps
 * kept from the ROM back the isSupport_ methods, and the lens type and custom control counts pick
 * the home-image classification.
 */
using LensUtility.Models;
using LensUtility.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;

namespace LensUtility.ViewModels
{
    /// <summary>
    /// Observable list of focus limit positions, so a bound list view sees each entry as
    /// applyRomData clears and refills it.
    /// </summary>
    class LimitPositionList: ObservableCollection<LimitPosition>
    {
        public LimitPositionList() : base()
        {
        }
    }

    class BasicInfoViewModel : Frameworks.ViewModelBase
    {
        /// <summary>
        /// Shared instance created at type initialization; the constructor is protected, so other
        /// code reaches the view model through this property.
        /// </summary>
        static public BasicInfoViewModel Current { get; private set; } = new BasicInfoViewModel();

        /// <summary>
        /// Last ROM image passed to SetData; SetHeader and CheckHeader read model-name and version
        /// bytes straight from it, so SetData must have run before they are called.
        /// </summary>
        private byte[] rom;

        /// <summary>
        /// Set true only by applyRomData once a full-size ROM is decoded, and reset by Clear; while
        /// false, the name getters return placeholder text.
        /// </summary>
        private bool loaded;
        private ProductInfoFileModel ProductInfo;
        /// <summary>
        /// Set on the UI thread by the product-info callback in ModelName; IsNew needs it true to
        /// report a newer firmware.
        /// </summary>
        private bool productInfoFileDownloaded;
        private string productName;
        private string modelName;
        private string currentVersion;
        private string displayCurrentVersion;
        private int majorVersion;
        private int ringAngleMin;
        private int ringAngleMax;
        private int pintoMin;
        private int pintoMax;
        private int focusSpeedMax;
        private byte maxSec2;
        private int irisAngleMax;
        private int irisAngleMin;
        private int lensType;
        private int firmwareType;
        private int customButtonCount;
        private int customSwitchStateCount;
        private int supportConnectType;
        private int specialSpecAFLimitFixedInf;

        /// <summary>
        /// Support bitmaps copied from the ROM: four setting bytes, one custom-switch byte and
        /// eight button bytes, where each bit marks one feature id.
        /// </summary>
        private byte[] lensSettingSupport;
        private byte[] customSwitchSupport;
        private byte[] customButtonSupport;

        public LimitPositionList LimitPositionList { get; private set; } = new LimitPositionList();

        public HomeImageViewModel HomeImageViewModel = null;

        protected BasicInfoViewModel()
        {
            this.loaded = false;
            this.productInfoFileDownloaded = false;
            this.rom = null;
            this.lensSettingSupport = null;
            this.customSwitchSupport = null;
            this.customButtonSupport = null;
            ProductInfo = new ProductInfoFileModel();
            HomeImageViewModel = new HomeImageViewModel();
        }

        public string ProductName
        {
            // When no lens data is loaded, the binding shows the disconnected header instead of
            // the last product name.
            get => loaded ? productName : LensUtility.Properties.Resources.Header_LensDisconnected;
            set
            {
                productName = value;
                RaisePropertyChanged("ProductName");
            }
        }

        public string ModelName
        {
            get => loaded ? modelName : "";
            // Besides storing the name, clears the footer, passes the name and the mount's camera
            // prefix to ServerModel, and starts a product-info update; MountType must already be
            // decoded from the ROM for the prefix and the update to match the lens.
            set
            {
                this.modelName = value;
                AppViewModel.Current.FooterMessage = "";
                ServerModel.ModelName = modelName;
                ServerModel.CameraMakerPrefix = ProductInfoFileModel.MountTypeToCameraMakerPrefix(MountType);
                // The update runs on a worker thread, and its callback is marshalled with
                // BeginInvoke so the flag, footer and notifications change on the UI thread. A
                // false result sets the footer to the firmware check error.
                Task.Run(() => ProductInfo.Update(modelName, MountType, (x) =>
                {
                    App.Current.Dispatcher.BeginInvoke((System.Action)(() => {
                        if(x)
                        {
                            productInfoFileDownloaded = true;
                            AppViewModel.Current.FooterMessage = "";
                        }
                        else
                        {
                            productInfoFileDownloaded = false;
                            AppViewModel.Current.FooterMessage = LensUtility.Properties.Resources.Footer_FWCheckError;
                        }
                        // The new-version properties read ProductInfo, so they are refreshed only
                        // once the update reports back.
                        RaisePropertyChanged("NewVersion");
                        RaisePropertyChanged("DisplayNewVersion");
                        RaisePropertyChanged("IsNew");
                        RaisePropertyChanged("NewVisibility");
                    }));
                }));
                RaisePropertyChanged("ModelName");
                RaisePropertyChanged("ModelNameLabel");
            }
        }

        /// <summary>
        /// Empty while unloaded; otherwise the label prefix followed by the model name.
        /// </summary>
        public string ModelNameLabel => loaded ? StringDefines.ModelLabel + modelName : "";

        /// <summary>
        /// Set only from ROM byte 5 in applyRomData; an unknown code leaves the previous value in
        /// place.
        /// </summary>
        public MountType MountType { get; private set; }

        /// <summary>
        /// Any mount without a case here gives an empty string.
        /// </summary>
        public string AFTypeName
        {
            get
            {
                String _afTypeName = "";
                switch (MountType)
                {
                    case MountType.SonyE: _afTypeName = LensUtility.Properties.Resources.Adjustment_AFS_Sony; break;
                    case MountType.CanonRF: _afTypeName = LensUtility.Properties.Resources.Adjustment_AFS_CANON; break;
                    case MountType.NikonZ: _afTypeName = LensUtility.Properties.Resources.Adjustment_AFS_NIKON; break;
                    case MountType.FujiX: _afTypeName = LensUtility.Properties.Resources.Adjustment_AFS_FUJI; break;
                }
                return _afTypeName;
            }
        }

        /// <summary>
        /// Same mount switch as AFTypeName, but the name is appended on a new line after the
        /// explanation text; an unknown mount gives the explanation alone.
        /// </summary>
        public string AFExplanationAndAFTypeName
        {
            get
            {
                String _afExplanationAndAFTypeName = LensUtility.Properties.Resources.Adjustment_AfRevisionExplanation;
                switch (MountType)
                {
                    case MountType.SonyE: _afExplanationAndAFTypeName += Environment.NewLine + LensUtility.Properties.Resources.Adjustment_AFS_Sony; break;
                    case MountType.CanonRF: _afExplanationAndAFTypeName += Environment.NewLine + LensUtility.Properties.Resources.Adjustment_AFS_CANON; break;
                    case MountType.NikonZ: _afExplanationAndAFTypeName += Environment.NewLine + LensUtility.Properties.Resources.Adjustment_AFS_NIKON; break;
                    case MountType.FujiX: _afExplanationAndAFTypeName += Environment.NewLine + LensUtility.Properties.Resources.Adjustment_AFS_FUJI; break;
                }
                return _afExplanationAndAFTypeName;
            }
        }

        public string CurrentVersion {
            get => currentVersion;
            set {
                // Also raises IsNew and NewVisibility, so bindings re-read them after a version
                // change.
                currentVersion = value;
                RaisePropertyChanged("CurrentVersion");
                RaisePropertyChanged("IsNew");
                RaisePropertyChanged("NewVisibility");
            } }
        public string DisplayCurrentVersion
        {
            get => displayCurrentVersion;
            set
            {
                displayCurrentVersion = value;
                RaisePropertyChanged("DisplayCurrentVersion");
            }
        }
        public int MajorVersion
        {
            get => majorVersion;
            set {
                majorVersion = value;
                RaisePropertyChanged("MajorVersion");
            }
        }

        /// <summary>
        /// Forwarded from ProductInfo; they change only when the update started in ModelName
        /// finishes and raises their names.
        /// </summary>
        public String NewVersion => ProductInfo.Version;
        public String DisplayNewVersion => ProductInfo.DisplayVersion;
        public String FirmwareFilePath => ProductInfo.FirmwareFilePath;
        public String FirmwareDescriptionKey => ProductInfo.DescriptionKey;
    
        public int RingAngleMin {
            get => ringAngleMin;
            set { ringAngleMin = value; RaisePropertyChanged("RingAngleMin"); } }
        public int RingAngleMax {
            get => ringAngleMax;
            set { ringAngleMax = value; RaisePropertyChanged("RingAngleMax"); } }
        public int PintoMin {
            get => pintoMin;
            set { pintoMin = value; RaisePropertyChanged("PintoMin"); } }
        public int PintoMax {
            get => pintoMax;
            set { pintoMax = value; RaisePropertyChanged("PintoMax"); } }
        public int FocusSpeedMax {
            get => focusSpeedMax;
            set { focusSpeedMax = value; RaisePropertyChanged("FocusSpeedMax"); } }
        public byte MaxSec2 {
            get => maxSec2;
            set { maxSec2 = value; RaisePropertyChanged("MaxSec2"); } }
        public int IrisAngleMax {
            get => irisAngleMax;
            set { irisAngleMax = value; RaisePropertyChanged("IrisAngleMax"); } }
        public int IrisAngleMin {
            get => irisAngleMin;
            set { irisAngleMin = value; RaisePropertyChanged("IrisAngleMin"); } }

        /// <summary>
        /// True when a newer version is known: the server display version is not the no-version
        /// marker, it differs from the lens display version, and the product-info file was
        /// downloaded. Example: lens "01", server "02", downloaded gives true; equal strings give
        /// false.
        /// </summary>
        public bool IsNew => DisplayNewVersion == StringDefines.NoVersion ? false : ProductInfo.DisplayVersion != displayCurrentVersion && productInfoFileDownloaded;

        public Visibility NewVisibility => ToVisibility(IsNew);

        /// <summary>
        /// Bit masks on ROM byte 1 (FirmwareType) and ROM byte 0 (LensType).
        /// </summary>
        static int FW_APPLY_TIMING = 0x0001;
        static int FW_INCLUDE_OS = 0x0002;
        static int LENS_TYPE_SINGLE = 0x0002;
        static int LENS_TYPE_BACK_RING = 0x0004;

        /// <summary>
        /// Neither LensType nor FirmwareType raises change notifications; applyRomData and the flag
        /// properties below read them.
        /// </summary>
        public int LensType
        {
            get => lensType;
            set { lensType = value; }
        }
        public int FirmwareType { get => firmwareType; set {
                this.firmwareType = value;
            }
        }

        /// <summary>
        /// Bit 0 of FirmwareType clear gives SLEEP, and set gives SETTING; for example, type 0x03
        /// gives SETTING.
        /// </summary>
        public ApplyTiming FirmwareE2PApplyTiming {
            get {
                if((FirmwareType & FW_APPLY_TIMING) == 0)
                {
                    return ApplyTiming.SLEEP;
                }
                return ApplyTiming.SETTING;
            }
        }
        /// <summary>
        /// Tests bit 1 of FirmwareType: 0x02 or 0x03 gives true, and 0x01 gives false.
        /// </summary>
        public bool FirmwareIncludeOS
        {
            get
            {
                if ((FirmwareType & FW_INCLUDE_OS) == 0)
                {
                    return false;
                }
                return true;
            }
        }

        public int CustomButtonCount {
            get => customButtonCount;
            // Also notifies ButtonImageVisibility, which shows only when the count is above zero.
            set {
                customButtonCount = value;
                RaisePropertyChanged("CustomButtonCount");
                RaisePropertyChanged("ButtonImageVisibility");
            }
        }

        public Visibility ButtonImageVisibility => ToVisibility(customButtonCount > 0);

        public int CustomSwitchStateCount {
            get => customSwitchStateCount;
            set {
                customSwitchStateCount = value;
                RaisePropertyChanged("CustomSwitchStateCount");
                RaisePropertyChanged("SwitchImageVisibility");
            }
        }
        public Visibility SwitchImageVisibility => ToVisibility(customSwitchStateCount > 0);

        /// <summary>
        /// Bit 0 of ROM byte 6 and bit 0 of ROM byte 15, which applyRomData keeps raw in their
        /// fields.
        /// </summary>
        public bool IsSupportConnectCamera => (supportConnectType & 0x01) == 0x01;
        public bool IsSpecialSpecAFLimitFixedInf => (specialSpecAFLimitFixedInf & 0x01) == 0x01;

        /// <summary>
        /// Marks the lens as unloaded without wiping decoded values; the notifications make the
        /// name bindings switch to their placeholder text.
        /// </summary>
        public void Clear()
        {
            this.loaded = false;
            RaisePropertyChanged("ProductName");
            RaisePropertyChanged("ModelName");
            RaisePropertyChanged("ModelNameLabel");
            AppViewModel.Current.FooterMessage = "";
        }
        /// <summary>
        /// Replaces the stored ROM and decodes it. A null or short array is still stored, but
        /// decoding is skipped, so earlier decoded values and the loaded flag stay as they were.
        /// </summary>
        public void SetData(byte[] data)
        {
            rom = data;
            applyRomData();
        }

        /// <summary>
        /// Copies the eight model-name bytes (ROM 16–23) to body[0..7] and the two version bytes
        /// (ROM 24–25) to body[8..9]; body needs at least ten bytes.
        /// </summary>
        public void SetHeader(byte[] body)
        {
            Buffer.BlockCopy(rom, 16, body, 0, 8);
            Buffer.BlockCopy(rom, 24, body, 8, 2);
        }
        /// <summary>
        /// Compares only the first eight bytes of header with the model-name bytes of the stored
        /// ROM; the version bytes are not checked.
        /// </summary>
        public bool CheckHeader(byte[] header)
        {
            for (int i = 0; i < 8; i++)
            {
                if (header[i] != rom[16 + i])
                {
                    return false;
                }
            }
            return true;
        }

        private void applyRomData()
        {
            if (this.rom == null)
            {
                return;
            }
            // Decoding reads offsets up to byte 159, so it stops on arrays shorter than
            // LensClient.AvailableRomSize.
            if (this.rom.Length < LensClient.AvailableRomSize)
            {
                return;
            }

            // Set before the properties below, so the getters they notify return the decoded
            // values.
            this.loaded = true;

            LensType = this.rom[0];
            FirmwareType = this.rom[1];
            CustomButtonCount = this.rom[3];
            CustomSwitchStateCount = this.rom[4];
            supportConnectType = this.rom[6];
            specialSpecAFLimitFixedInf = this.rom[15];
            // マウント種別
            byte mountType = this.rom[5];
            // Codes 0–3 map to the four supported mounts, and other codes leave MountType
            // unchanged. This must run before ModelName is set below, because that setter uses
            // MountType.
            switch (mountType)
            {
                case 0: MountType = MountType.SonyE; break;
                case 1: MountType = MountType.CanonRF; break;
                case 2: MountType = MountType.NikonZ; break;
                case 3: MountType = MountType.FujiX; break;
            }
            RaisePropertyChanged("AFTypeName");
            ButtonFunctionListModel.MountType = MountType;
            // ファームバージョン
            MajorVersion = this.rom[25];
            // Byte 25 is the major version and byte 24 the minor, each as two hex digits: 0x01 and
            // 0x23 give "01.23". A major of 1 or more displays as the major alone ("01"), while
            // major 0 displays the full "00.23".
            CurrentVersion =
                String.Format("{0:X2}", this.rom[25])
                + "."
                + String.Format("{0:X2}", this.rom[24]);
            if (MajorVersion >= 1)
            {
                DisplayCurrentVersion = String.Format("{0:X2}", MajorVersion);
            }
            else
            {
                DisplayCurrentVersion = CurrentVersion;
            }

            // 型式
            var modelName = "";
            // The model name is up to eight bytes at 16–23, each taken as one char, and it ends
            // early at a zero byte.
            for (int address = 16; address <= 23; address++)
            {
                if (this.rom[address] == 0) break;
                modelName += (char)this.rom[address];
            }
            ModelName = modelName;
            // Byte 7 packs the focus ring angle range: the high nibble is the minimum and the low
            // nibble the maximum, so 0x3A gives 3 and 10.
            byte val = this.rom[7];
            int val_min = (val & 0xF0);
            val_min >>= 4;
            int val_max = (val & 0x0F);
            RingAngleMin = val_min;
            RingAngleMax = val_max;

            // AF調整範囲
            int pintoRange = this.rom[8];
            // A zero range is raised to 1, so the AF adjustment range is never empty: 0 gives
            // −1..1, and 5 gives −5..5.
            if (pintoRange < 1) pintoRange = 1;
            PintoMin = -1 * pintoRange;
            PintoMax = pintoRange;

            // AF駆動スピード最大値
            FocusSpeedMax = this.rom[9];

            // フォーカスリング調整範囲
            byte sec2 = this.rom[10];
            // Integer division by ten; for example, 25 gives 2.
            MaxSec2 = (byte)(sec2 / 10);

            // アイリスリング調整範囲
            byte iris = this.rom[11];
            // Same nibble packing as byte 7: 0x28 gives minimum 2 and maximum 8.
            int iris_min = (iris & 0xF0);
            iris_min >>= 4;
            int iris_max = (iris & 0x0F);
            IrisAngleMin = iris_min;
            IrisAngleMax = iris_max;

            // 設定対応有無
            {
                // Setting support bytes 32–35 feed _isSupport_setting.
                this.lensSettingSupport = new byte[4];
                for (int i = 0; i <= 3; i++)
                {
                    this.lensSettingSupport[i] = this.rom[32 + i];
                }
            }

            // カスタム機能対応有無
            {
                // Byte 40 is the custom switch bitmap used by isSupport_CustomSwitchFunction.
                this.customSwitchSupport = new byte[1];
                this.customSwitchSupport[0] = this.rom[40];
            }

            // ボタンカスタム機能対応有無
            {
                // Bytes 48–55 are copied, though isSupport_CustomButtonFunction reads only the
                // first four.
                this.customButtonSupport = new byte[8];
                for (int i = 0; i <= 7; i++)
                {
                    this.customButtonSupport[i] = this.rom[48 + i];
                }
            }

            // 測距限
            LimitPositionList.Clear();
            // Reads up to sixteen limit bytes at 64–79. The first entry is added even when it is
            // zero, while a later zero ends the list. 0x00 and 0xFF map to the two resource
            // labels, 1–9 to tenths of a metre (5 gives "0.5m"), and 10 or more to whole metres by
            // integer division (25 gives "2m").
            for (int address = 0; address <= 15; address++)
            {
                byte value = this.rom[64 + address];
                if (address != 0 && value == 0) { break; }
                string display = "";
                if (value == 0x00)
                {
                    display = LensUtility.Properties.Resources.CustomSetting_AfMod;
                }
                else if (value == 0xFF)
                {
                    display = LensUtility.Properties.Resources.CustomSetting_AfInf;
                }
                else if (value < 10)
                {
                    display = String.Format("0.{0}m", value);
                }
                else
                {
                    display = String.Format("{0}m", (value / 10));
                }

                LimitPositionList.Add(new LimitPosition(address, display));
            }

            // 製品名
            var productName = "";
            // The product name is up to 64 bytes at 96–159, zero-terminated, with each byte taken
            // as one char.
            for (int address = 96; address <= 159; address++)
            {
                if (this.rom[address] == 0) break;
                productName += (char)this.rom[address];
            }
            this.ProductName = productName;

            // ビュー用有無確認
            {
                // Every branch below overwrites this start value. The single-lens bit 0x02 is
                // tested before the back-ring bit 0x04, so a type with both counts as single.
                // Within each family, a switch count above zero wins over buttons, and buttons win
                // over nothing. Example: type 0x04 with 0 switches and 2 buttons gives
                // Zoom_Back_Ring_Button.
                HomeImageViewModel.LensClassification lensClass = ViewModels.HomeImageViewModel.LensClassification.Zoom_Front_Ring_Switch_Button;
                if ((LensType & LENS_TYPE_SINGLE) == LENS_TYPE_SINGLE)
                {
                    if(CustomSwitchStateCount > 0)
                    {
                        lensClass = ViewModels.HomeImageViewModel.LensClassification.Single_Switch_Button;
                    }
                    else
                    {
                        if(CustomButtonCount > 0)
                        {
                            lensClass = ViewModels.HomeImageViewModel.LensClassification.Single_Button;
                        }
                        else
                        {
                            lensClass = ViewModels.HomeImageViewModel.LensClassification.Single_Nothing;
                        }
                    }
                }
                else if ((LensType & LENS_TYPE_BACK_RING) == LENS_TYPE_BACK_RING)
                {
                    if (CustomSwitchStateCount > 0)
                    {
                        lensClass = ViewModels.HomeImageViewModel.LensClassification.Zoom_Back_Ring_Switch_Button;
                    }
                    else
                    {
                        if (CustomButtonCount > 0)
                        {
                            lensClass = ViewModels.HomeImageViewModel.LensClassification.Zoom_Back_Ring_Button;
                        }
                        else
                        {
                            lensClass = ViewModels.HomeImageViewModel.LensClassification.Zoom_Back_Ring_Nothing;
                        }
                    }
                }
                else
                {
                    if (CustomSwitchStateCount > 0)
                    {
                        lensClass = ViewModels.HomeImageViewModel.LensClassification.Zoom_Front_Ring_Switch_Button;
                    }
                    else
                    {
                        if (CustomButtonCount > 0)
                        {
                            lensClass = ViewModels.HomeImageViewModel.LensClassification.Zoom_Front_Ring_Button;
                        }
                        else
                        {
                            lensClass = ViewModels.HomeImageViewModel.LensClassification.Zoom_Front_Ring_Nothing;
                        }
                    }
                }

                // The class and both counts are handed over first, and Update is called last so it
                // sees all three values.
                this.HomeImageViewModel.LensClass = lensClass;
                this.HomeImageViewModel.CustomButtonCount = CustomButtonCount;
                this.HomeImageViewModel.CustomSwitchStateCount = CustomSwitchStateCount;
                this.HomeImageViewModel.Update();
            }
        }

        /// <summary>
        /// Tests bit id of ROM byte 40, so id 3 checks mask 0x08; ids 8 and above return false. The
        /// support byte is created only when SetData decodes a full ROM.
        /// </summary>
        public bool isSupport_CustomSwitchFunction(int id)
        {
            if (id < 8)
            {
                int j = id;
                byte pattern = (byte)(1 << j);
                if ((customSwitchSupport[0] & pattern) == pattern)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps ids 0–31 onto the first four button support bytes, using byte id/8 and bit id%8, so
        /// id 10 checks byte 1, mask 0x04. Ids 24 and 25 always give false, as do ids 32 and above,
        /// and false is returned before any ROM is decoded.
        /// </summary>
        public bool isSupport_CustomButtonFunction(int id)
        {
            if (this.customButtonSupport == null) { return false; }
            if (id < 8)
            {
                int j = id;
                byte pattern = (byte)(1 << j);
                if ((customButtonSupport[0] & pattern) == pattern)
                {
                    return true;
                }
            }
            else if (id < 16)
            {
                int j = id - 8;
                byte pattern = (byte)(1 << j);
                if ((customButtonSupport[1] & pattern) == pattern)
                {
                    return true;
                }
            }
            else if (id < 24)
            {
                int j = id - 16;
                byte pattern = (byte)(1 << j);
                if ((customButtonSupport[2] & pattern) == pattern)
                {
                    return true;
                }
            }
            else if (id < 32)
            {
                if (id == 24 || id == 25)
                {
                    return false;
                }
                int j = id - 24;
                byte pattern = (byte)(1 << j);
                if ((customButtonSupport[3] & pattern) == pattern)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each wrapper checks one LensSettingSupport bit through _isSupport_setting.
        /// </summary>
        public bool isSupport_SettingCustomButton()
        {
            return _isSupport_setting(LensSettingSupport.CUSTOM_BUTTON);
        }
        public bool isSupport_SettingCustomSwitch()
        {
            return _isSupport_setting(LensSettingSupport.CUSTOM_SWITCH);
        }
        public bool isSupport_SettingMFRingFunction()
        {
            return _isSupport_setting(LensSettingSupport.MF_RING_FUNCTION);
        }
        public bool isSupport_SettingMFRingDirection()
        {
            return _isSupport_setting(LensSettingSupport.MF_RING_DIRECTION);
        }
        public bool isSupport_SettingMFRingResponse()
        {
            return _isSupport_setting(LensSettingSupport.MF_RING_RESPONSE);
        }
        public bool isSupport_SettingMFRingAngle()
        {
            return _isSupport_setting(LensSettingSupport.MF_RING_ANGLE);
        }
        public bool isSupport_SettingAdjustmentPinto()
        {
            return _isSupport_setting(LensSettingSupport.ADJUSTMENT_PINTO);
        }
        public bool isSupport_SettingDelaySetting()
        {
            return _isSupport_setting(LensSettingSupport.DELAY_SETTING);
        }

        public bool isSupport_SettingMFInterruptSenstive()
        {
            return _isSupport_setting(LensSettingSupport.MF_INTERRUPT_SENSITIVE);
        }
        public bool isSupport_SettingMFRingIrisAngle()
        {
            return _isSupport_setting(LensSettingSupport.MF_RING_IRIS_ANGLE);
        }

        /// <summary>
        /// A menu counts as supported when any of its settings is; the MF ring menu covers the six
        /// MF ring settings.
        /// </summary>
        public bool isSupport_Menu_CustomSwitchButton()
        {
            return isSupport_SettingCustomSwitch() || isSupport_SettingCustomButton();
        }
        public bool isSupport_Menu_MFRing()
        {
            return isSupport_SettingMFRingFunction()
                || isSupport_SettingMFRingDirection()
                || isSupport_SettingMFRingResponse()
                || isSupport_SettingMFRingAngle()
                || isSupport_SettingMFInterruptSenstive()
                || isSupport_SettingMFRingIrisAngle()
                ;
        }
        public bool isSupport_Menu_Adjustment()
        {
            return isSupport_SettingAdjustmentPinto();
        }

        /// <summary>
        /// Same byte and bit mapping as the button check, over setting bytes 32–35: value 9 checks
        /// byte 1, mask 0x02. Values 32 and above, or no decoded ROM, give false.
        /// </summary>
        private bool _isSupport_setting(LensSettingSupport support)
        {
            if (this.lensSettingSupport == null) { return false; }
            int sup = (int)support;
            if (sup < 8)
            {
                int j = sup;
                byte pattern = (byte)(1 << j);
                if ((lensSettingSupport[0] & pattern) == pattern)
                {
                    return true;
                }
            }
            else if (sup < 16)
            {
                int j = sup - 8;
                byte pattern = (byte)(1 << j);
                if ((lensSettingSupport[1] & pattern) == pattern)
                {
                    return true;
                }
            }
            else if (sup < 24)
            {
                int j = sup - 16;
                byte pattern = (byte)(1 << j);
                if ((lensSettingSupport[2] & pattern) == pattern)
                {
                    return true;
                }
            }
            else if (sup < 32)
            {
                int j = sup - 24;
                byte pattern = (byte)(1 << j);
                if ((lensSettingSupport[3] & pattern) == pattern)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Falls back to the firmware info menu when none of the custom switch, custom button, MF
        /// ring or adjustment settings is supported; support for the delay setting alone does not
        /// count.
        /// </summary>
        public MenuId FirstMenuId()
        {
            if (!isSupport_SettingCustomSwitch()
                && !isSupport_SettingCustomButton()
                && !isSupport_Menu_MFRing()
                && !isSupport_Menu_Adjustment())
            {
                return MenuId.FIRMWARE_INFO;
            }
            return MenuId.HOME;
        }
    }
}
