/*
 * Presents the lens's manual-focus ring, interrupt sensitivity, iris angle, response, ring
 * function and focus adjustment settings to a WPF view, and writes each change to the lens through
 * LensClient.SetLensData. A LensSettingModel holds the current values. Getters read the model
 * directly. Setters send the new value and copy it into the model only when the completion
 * callback reports success; on failure they call AppViewModel.Current.CommunicationAbort instead.
 * Change notifications come from those callbacks, from the model's Loaded event and from
 * AppViewModel property changes, so bound controls re-read the model after each write, load, ROM
 * change or menu change. Which options are visible depends on capability checks and ranges in
 * AppViewModel.Current.BasicInfo. The switch and the four button settings are handled by child
 * view models built over parts of the same model.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

using LensUtility.Frameworks;
using LensUtility.Models;
using LensUtility.Utilities;

namespace LensUtility.ViewModels
{
    /// <summary>
    /// View model for the lens settings page. It keeps no copy of setting values: every bound
    /// property reads the model, so the model is the single source of what the view shows.
    /// </summary>
    class LensSettingViewModel : ViewModelBase
    {
        /// <summary>
        /// Created once in the constructor and shared with the Switch and Button child view models,
        /// which receive its sub-objects rather than copies made here.
        /// </summary>
        private LensSettingModel Model = null;

        /// <summary>
        /// Optional listeners that receive the success flag of the matching lens write. They are
        /// invoked inside the write callback before the property notifications, on both success and
        /// failure. RingFunction and SwitchFunction have no such hook.
        /// </summary>
        public Action<bool> OnChangeRingDirection = null;
        public Action<bool> OnChangeRingResponse = null;
        public Action<bool> OnChangeRingAngle = null;
        public Action<bool> OnChangeAdjustmentPinto = null;
        public Action<bool> OnChangeMFInterruptSenstive = null;
        public Action<bool> OnChangeMFRingIrisAngle = null;

        /// <summary>
        /// Each command only opens the popup for its setting. Its can-execute predicate always
        /// returns true, so the bound control is never disabled by the command itself.
        /// </summary>
        public ICommand SelectRingDirectionCommand { get; set; }
        public ICommand SelectRingResponseCommand { get; set; }
        public ICommand SelectAdjustmentPintoCommand { get; set; }
        public ICommand SelectMFInterruptSenstiveCommand { get; set; }
        public ICommand SelectMFRingIrisAngleCommand { get; set; }

        public LensSettingViewModel()
        {
            // Must be created before the child view models below, because they take Model.Switch
            // and Model.Button0 to Model.Button3 from it.
            Model = new LensSettingModel();

            Switch  = new SwitchSelectViewModel(Model.Switch);
            // Each button view model gets its index, which matches GetButton, its model part, and
            // this parent.
            Button0 = new ButtonSelectViewModel(0, Model.Button0, this);
            Button1 = new ButtonSelectViewModel(1, Model.Button1, this);
            Button2 = new ButtonSelectViewModel(2, Model.Button2, this);
            Button3 = new ButtonSelectViewModel(3, Model.Button3, this);

            #region Bind Model
            // Runs when the model reports a load. It re-announces every value-derived property,
            // including MFRingAngleVisibility, which depends on the loaded RingResponse, and then
            // asks each child view model to update. Capability-only visibilities are not refreshed
            // here; the ROM branch below handles them.
            LoadedHandler loaded_handler = (bool result) =>
            {
                RaisePropertyChanged("RingAngle");
                RaisePropertyChanged("RingAngleOpacity");
                RaisePropertyChanged("RingAngleEnabled");
                RaisePropertyChanged("RingAngleLabel");
                RaisePropertyChanged("IsSelectRingAngle_90");
                RaisePropertyChanged("IsSelectRingAngle_180");
                RaisePropertyChanged("IsSelectRingAngle_270");
                RaisePropertyChanged("IsSelectRingAngle_360");
                RaisePropertyChanged("IsSelectRingAngle_450");
                RaisePropertyChanged("IsSelectRingAngle_540");
                RaisePropertyChanged("IsSelectRingAngle_630");
                RaisePropertyChanged("IsSelectRingAngle_720");
                RaisePropertyChanged("IsSelectRingAngle_810");
                RaisePropertyChanged("IsSelectRingAngle_900");
                RaisePropertyChanged("IsSelectRingAngle_990");
                RaisePropertyChanged("IsSelectRingAngle_1080");
                RaisePropertyChanged("Direction");
                RaisePropertyChanged("DirectionFollowCamera");
                RaisePropertyChanged("RingFunction");
                RaisePropertyChanged("RingResponse");
                RaisePropertyChanged("MFRingAngleVisibility");
                RaisePropertyChanged("Pinto");
                RaisePropertyChanged("MFInterruptSenstive");
                RaisePropertyChanged("MFInterruptSenstiveLabel");
                RaisePropertyChanged("IsSelectInterruptSenstive_0");
                RaisePropertyChanged("IsSelectInterruptSenstive_Plus1");
                RaisePropertyChanged("IsSelectInterruptSenstive_Plus2");
                RaisePropertyChanged("MFRingIrisAngle");
                RaisePropertyChanged("MFRingIrisAngleLabel");
                RaisePropertyChanged("IsSelectIrisAngle_45");
                RaisePropertyChanged("IsSelectIrisAngle_60");
                RaisePropertyChanged("IsSelectIrisAngle_75");
                RaisePropertyChanged("IsSelectIrisAngle_90");

                // Children are refreshed after the parent's notifications, in the order switch and
                // then buttons 0 to 3.
                Switch.Update();
                Button0.Update();
                Button1.Update();
                Button2.Update();
                Button3.Update();
            };
            // The handler is a local lambda, so this subscription has no matching removal in this
            // class.
            Model.Loaded += loaded_handler;
            #endregion

            #region Bind AppViewModel
            // Listens to the application-wide view model. Only the "ROM" and "SelectedMenu"
            // property names trigger work; any other name is ignored.
            PropertyChangedEventHandler app_viewmodel_changed_handler = (object s, PropertyChangedEventArgs e) =>
            {
                // A ROM change can alter every BasicInfo capability and range. For that reason
                // this branch refreshes all visibility properties and then calls Reload, rather
                // than Update, on each child view model.
                if (e.PropertyName == "ROM")
                {
                    RaisePropertyChanged("MFRingVisibility");
                    RaisePropertyChanged("MFRingFunctionVisibility");
                    RaisePropertyChanged("MFRingDirectionVisibility");
                    RaisePropertyChanged("MFRinggDirection_FollowCameraVisibility");
                    RaisePropertyChanged("MFRingResponseVisibility");
                    RaisePropertyChanged("MFRingAngleVisibility");
                    RaisePropertyChanged("MFRingAngleSettingVisibility");
                    RaisePropertyChanged("RingAngle_90_SettingVisibility");
                    RaisePropertyChanged("RingAngle_180_SettingVisibility");
                    RaisePropertyChanged("RingAngle_270_SettingVisibility");
                    RaisePropertyChanged("RingAngle_360_SettingVisibility");
                    RaisePropertyChanged("RingAngle_450_SettingVisibility");
                    RaisePropertyChanged("RingAngle_540_SettingVisibility");
                    RaisePropertyChanged("RingAngle_630_SettingVisibility");
                    RaisePropertyChanged("RingAngle_720_SettingVisibility");
                    RaisePropertyChanged("RingAngle_810_SettingVisibility");
                    RaisePropertyChanged("RingAngle_900_SettingVisibility");
                    RaisePropertyChanged("RingAngle_990_SettingVisibility");
                    RaisePropertyChanged("RingAngle_1080_SettingVisibility");
                    RaisePropertyChanged("AdjustmentPintoVisibility");
                    RaisePropertyChanged("MFInterruptSenstiveVisibility");
                    RaisePropertyChanged("MFRingIrisAngleVisibility");
                    RaisePropertyChanged("IrisAngle_45_SettingVisibility");
                    RaisePropertyChanged("IrisAngle_60_SettingVisibility");
                    RaisePropertyChanged("IrisAngle_75_SettingVisibility");
                    RaisePropertyChanged("IrisAngle_90_SettingVisibility");

                    // Reload is used only on a ROM change. The Loaded handler calls Update
                    // instead.
                    Switch.Reload();
                    Button0.Reload();
                    Button1.Reload();
                    Button2.Reload();
                    Button3.Reload();
                }
                else if (e.PropertyName == "SelectedMenu")
                {
                    // A menu change refreshes only the ring-angle, interrupt-sensitivity and
                    // iris-angle visibilities. Ring, function, direction, response and
                    // focus-adjustment visibilities are left as they are, and the child view
                    // models are not touched.
                    RaisePropertyChanged("MFRingAngleVisibility");
                    RaisePropertyChanged("MFRingAngleSettingVisibility");
                    RaisePropertyChanged("RingAngle_90_SettingVisibility");
                    RaisePropertyChanged("RingAngle_180_SettingVisibility");
                    RaisePropertyChanged("RingAngle_270_SettingVisibility");
                    RaisePropertyChanged("RingAngle_360_SettingVisibility");
                    RaisePropertyChanged("RingAngle_450_SettingVisibility");
                    RaisePropertyChanged("RingAngle_540_SettingVisibility");
                    RaisePropertyChanged("RingAngle_630_SettingVisibility");
                    RaisePropertyChanged("RingAngle_720_SettingVisibility");
                    RaisePropertyChanged("RingAngle_810_SettingVisibility");
                    RaisePropertyChanged("RingAngle_900_SettingVisibility");
                    RaisePropertyChanged("RingAngle_990_SettingVisibility");
                    RaisePropertyChanged("RingAngle_1080_SettingVisibility");
                    RaisePropertyChanged("MFInterruptSenstiveVisibility");
                    RaisePropertyChanged("MFRingIrisAngleVisibility");
                    RaisePropertyChanged("IrisAngle_45_SettingVisibility");
                    RaisePropertyChanged("IrisAngle_60_SettingVisibility");
                    RaisePropertyChanged("IrisAngle_75_SettingVisibility");
                    RaisePropertyChanged("IrisAngle_90_SettingVisibility");
                }
            };
            AppViewModel.Current.PropertyChanged += app_viewmodel_changed_handler;
            #endregion

            #region Command
            // The second argument passed to Popup.Show is -1 in all five commands.
            this.SelectRingDirectionCommand = this.CreateCommand(
                (object v) => AppViewModel.Current.Popup.Show(PopupId.RingDirection, -1), 
                (object v) => true
            );
            this.SelectRingResponseCommand = this.CreateCommand(
                (object v) => AppViewModel.Current.Popup.Show(PopupId.RingResponse, -1), 
                (object v) => true
            );
            this.SelectAdjustmentPintoCommand = this.CreateCommand(
                (object v) => AppViewModel.Current.Popup.Show(PopupId.AdjustmentPinto, -1), 
                (object v) => true
            );
            this.SelectMFInterruptSenstiveCommand = this.CreateCommand(
                (object v) => AppViewModel.Current.Popup.Show(PopupId.MFInterruptSenstive, -1), 
                (object v) => true
            );
            this.SelectMFRingIrisAngleCommand = this.CreateCommand(
                (object v) => AppViewModel.Current.Popup.Show(PopupId.MFRingIrisAngle, -1), 
                (object v) => true
            );
            #endregion
        }

        /// <summary>
        /// Passes the raw bytes straight to the model; nothing here parses or checks them.
        /// </summary>
        public void SetData(byte[] data)
        {
            this.Model.SetData(data);
        }

        //=============================================
        #region MFハードウェア

        #region MFリング回転角
        public int RingAngle
        {
            // Returns the confirmed ring-angle index, 0 to 11, not a value in degrees. A value
            // that is still being written does not appear here until the lens accepts it.
            get { return Model.Ring.RingAngle; }
            set
            {
                // The index is sent as a byte and stored as an sbyte. For indices 0 to 11 the two
                // casts give the same number.
                LensClient.SetLensData(
                    3, 
                    (byte)value,
                    (bool result, byte[] res) =>
                    {
                        // The model changes only when the write succeeds. On failure the old index
                        // stays in place.
                        if (result)
                        {
                            this.Model.Ring.RingAngle = (sbyte)value;
                        }
                        else
                        {
                            AppViewModel.Current.CommunicationAbort(res);
                        }
                        
                        // Notifications are raised whether or not the write succeeded. On failure,
                        // bound radio buttons and labels re-read the unchanged model and snap back
                        // to the previous selection.
                        OnChangeRingAngle?.Invoke(result);
                        RaisePropertyChanged("RingAngle");
                        RaisePropertyChanged("RingAngleLabel");
                        RaisePropertyChanged("IsSelectRingAngle_90");
                        RaisePropertyChanged("IsSelectRingAngle_180");
                        RaisePropertyChanged("IsSelectRingAngle_270");
                        RaisePropertyChanged("IsSelectRingAngle_360");
                        RaisePropertyChanged("IsSelectRingAngle_450");
                        RaisePropertyChanged("IsSelectRingAngle_540");
                        RaisePropertyChanged("IsSelectRingAngle_630");
                        RaisePropertyChanged("IsSelectRingAngle_720");
                        RaisePropertyChanged("IsSelectRingAngle_810");
                        RaisePropertyChanged("IsSelectRingAngle_900");
                        RaisePropertyChanged("IsSelectRingAngle_990");
                        RaisePropertyChanged("IsSelectRingAngle_1080");
                    }
                );
            }
        }

        /// <summary>
        /// The angle control is dimmed to 0.3 opacity for any response other than Linear, and
        /// RingAngleEnabled disables it in the same cases.
        /// </summary>
        public double RingAngleOpacity
        {
            get { return (Model.Ring.RingResponse != RingResponse.Linear) ? 0.3 : 1.0; }
        }

        public bool RingAngleEnabled
        {
            get { return (Model.Ring.RingResponse == RingResponse.Linear); }
        }

        /// <summary>
        /// Converts the index into a degree label as (index + 1) * 90. Index 0 gives "90", index 3
        /// gives "360" and index 11 gives "1080".
        /// </summary>
        public string RingAngleLabel
        {
            get { return ((Model.Ring.RingAngle + 1) * 90).ToString(); }
        }

        /// <summary>
        /// In each IsSelectRingAngle_N pair, the getter tests for index N / 90 - 1, and the setter
        /// ignores the assigned bool and writes that index. Assigning false therefore still sends a
        /// write.
        /// </summary>
        public bool IsSelectRingAngle_90
        {
            get { return Model.Ring.RingAngle == 0; }       
            set { this.RingAngle = 0; }
        }

        public bool IsSelectRingAngle_180
        {
            get { return Model.Ring.RingAngle == 1; }       
            set { this.RingAngle = 1; }
        }

        public bool IsSelectRingAngle_270
        {
            get { return Model.Ring.RingAngle == 2; }       
            set { this.RingAngle = 2; }
        }

        public bool IsSelectRingAngle_360
        {
            get { return Model.Ring.RingAngle == 3; }       
            set { this.RingAngle = 3; }
        }

        public bool IsSelectRingAngle_450
        {
            get { return Model.Ring.RingAngle == 4; }       
            set { this.RingAngle = 4; }
        }

        public bool IsSelectRingAngle_540
        {
            get { return Model.Ring.RingAngle == 5; }       
            set { this.RingAngle = 5; }
        }

        public bool IsSelectRingAngle_630
        {
            get { return Model.Ring.RingAngle == 6; }       
            set { this.RingAngle = 6; }
        }

        public bool IsSelectRingAngle_720
        {
            get { return Model.Ring.RingAngle == 7; }       
            set { this.RingAngle = 7; }
        }

        public bool IsSelectRingAngle_810
        {
            get { return Model.Ring.RingAngle == 8; }       
            set { this.RingAngle = 8; }
        }

        public bool IsSelectRingAngle_900
        {
            get { return Model.Ring.RingAngle == 9; }       
            set { this.RingAngle = 9; }
        }

        public bool IsSelectRingAngle_990
        {
            get { return Model.Ring.RingAngle == 10; }       
            set { this.RingAngle = 10; }
        }

        public bool IsSelectRingAngle_1080
        {
            get { return Model.Ring.RingAngle == 11; }       
            set { this.RingAngle = 11; }
        }


        /// <summary>
        /// Steps up by one index, but only while the confirmed index is below
        /// BasicInfo.RingAngleMax. For example, with a max of 7 and a current index of 7, nothing
        /// is sent.
        /// </summary>
        public void IncrementAngle()
        {
            if (RingAngle < AppViewModel.Current.BasicInfo.RingAngleMax)
            {
                // The increment reads the model value and assigns value + 1 through the setter, so
                // it becomes a lens write. The model is updated only in the callback.
                RingAngle++;
            }
        }

        /// <summary>
        /// Steps down by one index, but only while the confirmed index is above
        /// BasicInfo.RingAngleMin.
        /// </summary>
        public void DecrementAngle()
        {
            if (RingAngle > AppViewModel.Current.BasicInfo.RingAngleMin)
            {
                RingAngle--;
            }
        }
        #endregion

        #region MFリング回転方向
        public RingDirection Direction
        {
            get { return Model.Ring.Direction; }
            set
            {
                // The enum is sent as its byte value. The model takes the enum value only after a
                // successful write.
                LensClient.SetLensData(
                    1, 
                    (byte)value, 
                    (bool result, byte[] res) => 
                    {
                        if (result)
                        {
                            this.Model.Ring.Direction = value;
                        }
                        else
                        {
                            AppViewModel.Current.CommunicationAbort(res);
                        }

                        OnChangeRingDirection?.Invoke(result);
                        // DirectionFollowCamera is derived from Direction, so it is re-announced
                        // with it to keep the checkbox in step.
                        RaisePropertyChanged("Direction");
                        RaisePropertyChanged("DirectionFollowCamera");
                    }
                );
            }
        }

        /// <summary>
        /// This checkbox view covers only FollowCamera and Forward. Unchecking it always writes
        /// Forward, even if the lens previously held some other direction.
        /// </summary>
        public bool DirectionFollowCamera
        {
            get { return (Model.Ring.Direction == RingDirection.FollowCamera); }
            set { this.Direction = value ? RingDirection.FollowCamera : RingDirection.Forward; }
        }
        #endregion

        #region MFリング割り込み感度
        public int MFInterruptSenstive
        {
            // The confirmed sensitivity step, from 0 to 2 according to the radio options and the
            // step bounds below.
            get { return Model.Ring.InterruptSenstive; }
            set
            {
                LensClient.SetLensData(
                    9, 
                    (byte)value, 
                    (bool result, byte[] res) =>
                    {
                        if (result)
                        {
                            // Stored as sbyte after being sent as byte. For steps 0 to 2 both
                            // casts give the same value.
                            this.Model.Ring.InterruptSenstive = (sbyte)value;
                        }
                        else
                        {
                            AppViewModel.Current.CommunicationAbort(res);
                        }

                        OnChangeMFInterruptSenstive?.Invoke(result);
                        RaisePropertyChanged("MFInterruptSenstive");
                        RaisePropertyChanged("MFInterruptSenstiveLabel");
                        RaisePropertyChanged("IsSelectInterruptSenstive_0");
                        RaisePropertyChanged("IsSelectInterruptSenstive_Plus1");
                        RaisePropertyChanged("IsSelectInterruptSenstive_Plus2");
                    }
                );
            }
        }

        /// <summary>
        /// The label is built by CheckMFInterruptSenstive. It is re-announced only from the write
        /// callback and the Loaded handler.
        /// </summary>
        public string MFInterruptSenstiveLabel
        {
            get { return CheckMFInterruptSenstive(); }
        }

        /// <summary>
        /// As with the ring-angle options, these setters ignore the assigned bool and write the
        /// fixed step: 0, 1 or 2.
        /// </summary>
        public bool IsSelectInterruptSenstive_0
        {
            get { return Model.Ring.InterruptSenstive == 0; }       
            set { this.MFInterruptSenstive = 0; }
        }

        public bool IsSelectInterruptSenstive_Plus1
        {
            get { return Model.Ring.InterruptSenstive == 1; }       
            set { this.MFInterruptSenstive = 1; }
        }

        public bool IsSelectInterruptSenstive_Plus2
        {
            get { return Model.Ring.InterruptSenstive == 2; }       
            set { this.MFInterruptSenstive = 2; }
        }

        /// <summary>
        /// The upper bound is fixed at 2 here. The ring-angle and iris-angle steps use BasicInfo
        /// ranges instead.
        /// </summary>
        public void IncrementSenstive()
        {
            if (MFInterruptSenstive < 2)
            {
                MFInterruptSenstive++;
            }
        }

        /// <summary>
        /// The lower bound is fixed at 0, so a confirmed value of 0 sends nothing.
        /// </summary>
        public void DecrementSenstive()
        {
            if (MFInterruptSenstive > 0)
            {
                MFInterruptSenstive--;
            }
        }

        /// <summary>
        /// Formats the sensitivity with an explicit plus sign for positive values. 0 gives "0", 2
        /// gives "+2", and a negative value keeps the minus sign from ToString, for example "-1".
        /// </summary>
        public string CheckMFInterruptSenstive()
        {
            string ret = Model.Ring.InterruptSenstive.ToString();
            if(Model.Ring.InterruptSenstive > 0)
            {
                ret = "+" + Model.Ring.InterruptSenstive.ToString();
            }
            return ret;
        }

        #endregion

        #region MFリング虹彩角
        public int MFRingIrisAngle
        {
            // The confirmed iris-angle index, 0 to 3, matching the four options below.
            get { return Model.Ring.MFRingIrisAngle; }
            set
            {
                LensClient.SetLensData(
                    5, 
                    (byte)value,
                    (bool result, byte[] res) =>
                    {
                        if (result)
                        {
                            // Stored as byte, unlike RingAngle and InterruptSenstive, which are
                            // stored as sbyte.
                            this.Model.Ring.MFRingIrisAngle = (byte)value;
                        }
                        else
                        {
                            AppViewModel.Current.CommunicationAbort(res);
                        }
                        
                        OnChangeMFRingIrisAngle?.Invoke(result);
                        RaisePropertyChanged("MFRingIrisAngle");
                        RaisePropertyChanged("MFRingIrisAngleLabel");
                        RaisePropertyChanged("IsSelectIrisAngle_45");
                        RaisePropertyChanged("IsSelectIrisAngle_60");
                        RaisePropertyChanged("IsSelectIrisAngle_75");
                        RaisePropertyChanged("IsSelectIrisAngle_90");
                    }
                );
            }
        }

        /// <summary>
        /// Converts the index into degrees as index * 15 + 45. Index 0 gives "45", 1 gives "60", 2
        /// gives "75" and 3 gives "90".
        /// </summary>
        public string MFRingIrisAngleLabel
        {
            get { return ((Model.Ring.MFRingIrisAngle * 15) + 45).ToString(); }
        }

        /// <summary>
        /// Each getter tests one index, 0 to 3. Each setter ignores the assigned bool and writes
        /// that index.
        /// </summary>
        public bool IsSelectIrisAngle_45
        {
            get { return Model.Ring.MFRingIrisAngle == 0; }       
            set { this.MFRingIrisAngle = 0; }
        }

        public bool IsSelectIrisAngle_60
        {
            get { return Model.Ring.MFRingIrisAngle == 1; }       
            set { this.MFRingIrisAngle = 1; }
        }

        public bool IsSelectIrisAngle_75
        {
            get { return Model.Ring.MFRingIrisAngle == 2; }       
            set { this.MFRingIrisAngle = 2; }
        }

        public bool IsSelectIrisAngle_90
        {
            get { return Model.Ring.MFRingIrisAngle == 3; }       
            set { this.MFRingIrisAngle = 3; }
        }

        /// <summary>
        /// Bounded by BasicInfo.IrisAngleMax and IrisAngleMin. These are the same limits that
        /// CheckIrisAngle uses to hide options.
        /// </summary>
        public void IncrementIrisAngle()
        {
            if (MFRingIrisAngle < AppViewModel.Current.BasicInfo.IrisAngleMax)
            {
                MFRingIrisAngle++;
            }
        }

        public void DecrementIrisAngle()
        {
            if (MFRingIrisAngle > AppViewModel.Current.BasicInfo.IrisAngleMin)
            {
                MFRingIrisAngle--;
            }
        }
        #endregion

        #region MFリング反応
        /// <summary>
        /// Changing the response also decides whether the ring-angle setting applies. After the
        /// write, the angle opacity, the enabled state and MFRingAngleVisibility are all
        /// re-evaluated against Linear.
        /// </summary>
        public RingResponse RingResponse
        {
            get { return Model.Ring.RingResponse; }
            set
            {
                LensClient.SetLensData(
                    2, 
                    (byte)value,
                    (bool result, byte[] res) =>
                    {
                        if (result)
                        {
                            this.Model.Ring.RingResponse = value;
                        }
                        else
                        {
                            AppViewModel.Current.CommunicationAbort(res);
                        }

                        // The per-option angle visibilities depend only on BasicInfo, not on the
                        // response. They are still re-announced here together with the other angle
                        // properties.
                        OnChangeRingResponse?.Invoke(result);
                        RaisePropertyChanged("RingResponse");
                        RaisePropertyChanged("RingAngleOpacity");
                        RaisePropertyChanged("RingAngleEnabled");
                        RaisePropertyChanged("MFRingAngleVisibility");
                        RaisePropertyChanged("MFRingAngleSettingVisibility");
                        RaisePropertyChanged("RingAngle_90_SettingVisibility");
                        RaisePropertyChanged("RingAngle_180_SettingVisibility");
                        RaisePropertyChanged("RingAngle_270_SettingVisibility");
                        RaisePropertyChanged("RingAngle_360_SettingVisibility");
                        RaisePropertyChanged("RingAngle_450_SettingVisibility");
                        RaisePropertyChanged("RingAngle_540_SettingVisibility");
                        RaisePropertyChanged("RingAngle_630_SettingVisibility");
                        RaisePropertyChanged("RingAngle_720_SettingVisibility");
                        RaisePropertyChanged("RingAngle_810_SettingVisibility");
                        RaisePropertyChanged("RingAngle_900_SettingVisibility");
                        RaisePropertyChanged("RingAngle_990_SettingVisibility");
                        RaisePropertyChanged("RingAngle_1080_SettingVisibility");
                    }
                );
            }
        }
        #endregion

        #region MFリング設定機能 + 一応スイッチも
        /// <summary>
        /// Written like the other lens settings, but no OnChange listener is called, and only
        /// RingFunction itself is re-announced.
        /// </summary>
        public RingFunction RingFunction
        {
            get { return Model.Ring.Function; }
            set
            {
                LensClient.SetLensData(
                    0, 
                    (byte)value,
                    (bool result, byte[] res) =>
                    {
                        if (result)
                        {
                            this.Model.Ring.Function = value;
                        }
                        else
                        {
                            AppViewModel.Current.CommunicationAbort(res);
                        }

                        RaisePropertyChanged("RingFunction");
                    }
                );
            }
        }

        /// <summary>
        /// Unlike the other setters, this property assigns the model directly and notifies at once.
        /// No lens write takes place and there is no failure path.
        /// </summary>
        public SwitchFunc SwitchFunction
        {
            get { return Model.Switch.Function; }
            set
            {
                Model.Switch.Function = value;
                RaisePropertyChanged("SwitchFunction");
            }
        }
        #endregion
        
        #region ピント調整
        public int Pinto
        {
            get { return Model.Focus.Pinto; }
            set
            {
                // The value is cast to byte for sending. The full int is stored in the model once
                // the write succeeds.
                LensClient.SetLensData(
                    19, 
                    (byte)value, 
                    (bool result, byte[] res) =>
                    {
                        if (result)
                        {
                            this.Model.Focus.Pinto = value;
                        }
                        else
                        {
                            AppViewModel.Current.CommunicationAbort(res);
                        }

                        OnChangeAdjustmentPinto?.Invoke(result);
                        RaisePropertyChanged("Pinto");
                    }
                );
            }
        }
        #endregion


        #region Switch
        public SwitchSelectViewModel Switch { get; private set; }
        #endregion

        #region Button
        public ButtonSelectViewModel Button0 { get; private set; }
        public ButtonSelectViewModel Button1 { get; private set; }
        public ButtonSelectViewModel Button2 { get; private set; }
        public ButtonSelectViewModel Button3 { get; private set; }

        /// <summary>
        /// Maps a switch index to its button view model. Indices 0 to 3 match the values passed to
        /// the constructors; any other index returns null, so callers must check for it.
        /// </summary>
        public ButtonSelectViewModel GetButton(int sw_id)
        {
            switch(sw_id)
            {
                case 0: return Button0;
                case 1: return Button1;
                case 2: return Button2;
                case 3: return Button3;
                default:return null;
            }
        }
        #endregion
        #endregion
        //=============================================


        #region Visibility
        public Visibility MFRingFunctionVisibility
        {
            // Each capability visibility turns a BasicInfo support check into a Visibility through
            // ToVisibility from the base class.
            get { return ToVisibility(AppViewModel.Current.BasicInfo.isSupport_SettingMFRingFunction()); }
        }

        public Visibility MFRingDirectionVisibility
        {
            get { return ToVisibility(AppViewModel.Current.BasicInfo.isSupport_SettingMFRingDirection()); }
        }

        public Visibility MFRinggDirection_FollowCameraVisibility
        {
            // Shown only for the single mount type tested here, whatever the direction support
            // check returns.
            get { return ToVisibility(AppViewModel.Current.BasicInfo.MountType == MountType.NikonZ); }
        }

        public Visibility MFRingResponseVisibility
        {
            get { return ToVisibility(AppViewModel.Current.BasicInfo.isSupport_SettingMFRingResponse()); }
        }

        public Visibility MFRingAngleVisibility
        {
            // Requires both the capability and a Linear response. Because of that it is refreshed
            // on ROM, menu, load and response changes.
            get { return ToVisibility(AppViewModel.Current.BasicInfo.isSupport_SettingMFRingAngle() && (Model.Ring.RingResponse == RingResponse.Linear)); }
        }

        public Visibility MFRingAngleSettingVisibility
        {
            // Depends only on the capability, unlike MFRingAngleVisibility above, which also
            // requires a Linear response.
            get { return ToVisibility(AppViewModel.Current.BasicInfo.isSupport_SettingMFRingAngle()); }
        }

        public Visibility MFInterruptSenstiveVisibility
        {
            get { return ToVisibility(AppViewModel.Current.BasicInfo.isSupport_SettingMFInterruptSenstive()); }
        }


        /// <summary>
        /// Each RingAngle_N option is shown only if its index, N / 90 - 1, lies inside the lens's
        /// allowed range. The check is done by CheckRingAngle.
        /// </summary>
        public Visibility RingAngle_90_SettingVisibility
        {
            get { return ToVisibility(CheckRingAngle(0)); }
        }

        public Visibility RingAngle_180_SettingVisibility
        {
            get { return ToVisibility(CheckRingAngle(1)); }
        }

        public Visibility RingAngle_270_SettingVisibility
        {
            get { return ToVisibility(CheckRingAngle(2)); }
        }

        public Visibility RingAngle_360_SettingVisibility
        {
            get { return ToVisibility(CheckRingAngle(3)); }
        }

        public Visibility RingAngle_450_SettingVisibility
        {
            get { return ToVisibility(CheckRingAngle(4)); }
        }

        public Visibility RingAngle_540_SettingVisibility
        {
            get { return ToVisibility(CheckRingAngle(5)); }
        }

        public Visibility RingAngle_630_SettingVisibility
        {
            get { return ToVisibility(CheckRingAngle(6)); }
        }

        public Visibility RingAngle_720_SettingVisibility
        {
            get { return ToVisibility(CheckRingAngle(7)); }
        }

        public Visibility RingAngle_810_SettingVisibility
        {
            get { return ToVisibility(CheckRingAngle(8)); }
        }

        public Visibility RingAngle_900_SettingVisibility
        {
            get { return ToVisibility(CheckRingAngle(9)); }
        }

        public Visibility RingAngle_990_SettingVisibility
        {
            get { return ToVisibility(CheckRingAngle(10)); }
        }

        public Visibility RingAngle_1080_SettingVisibility
        {
            get { return ToVisibility(CheckRingAngle(11)); }
        }

        /// <summary>
        /// Returns true when num lies within RingAngleMin to RingAngleMax, with both ends included.
        /// For example, with min 0 and max 3, indices 0 to 3 (90 to 360) are shown and indices 4 to
        /// 11 are hidden.
        /// </summary>
        private bool CheckRingAngle(int num)
        {
            bool ret = false;

            if((AppViewModel.Current.BasicInfo.RingAngleMin <= num) && (num <= AppViewModel.Current.BasicInfo.RingAngleMax))
            {
                ret = true;
            }

            return ret;
        }

        public Visibility MFRingVisibility
        {
            get{ return ToVisibility(AppViewModel.Current.BasicInfo.isSupport_Menu_MFRing());}
        }

        public Visibility AdjustmentPintoVisibility
        {
            // Shown only when the lens supports the setting and
            // LensUtilitySetting.GetVisibleAFCustomize() also returns true.
            get{ return ToVisibility(AppViewModel.Current.BasicInfo.isSupport_SettingAdjustmentPinto() && LensUtilitySetting.GetVisibleAFCustomize());}
        }

        public Visibility MFRingIrisAngleVisibility
        {
            get { return ToVisibility(AppViewModel.Current.BasicInfo.isSupport_SettingMFRingIrisAngle()); }
        }

        /// <summary>
        /// Iris options map index 0 to 3 onto 45 to 90 degrees. Each is shown only inside the range
        /// checked by CheckIrisAngle.
        /// </summary>
        public Visibility IrisAngle_45_SettingVisibility
        {
            get { return ToVisibility(CheckIrisAngle(0)); }
        }

        public Visibility IrisAngle_60_SettingVisibility
        {
            get { return ToVisibility(CheckIrisAngle(1)); }
        }

        public Visibility IrisAngle_75_SettingVisibility
        {
            get { return ToVisibility(CheckIrisAngle(2)); }
        }

        public Visibility IrisAngle_90_SettingVisibility
        {
            get { return ToVisibility(CheckIrisAngle(3)); }
        }

        /// <summary>
        /// Same inclusive range test as CheckRingAngle, but against IrisAngleMin and IrisAngleMax.
        /// For example, with min 1 and max 2, only the 60 and 75 options are shown.
        /// </summary>
        private bool CheckIrisAngle(int num)
        {
            bool ret = false;

            if((AppViewModel.Current.BasicInfo.IrisAngleMin <= num) && (num <= AppViewModel.Current.BasicInfo.IrisAngleMax))
            {
                ret = true;
            }

            return ret;
        }
        #endregion
    }
}
