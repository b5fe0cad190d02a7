/*
 * Lets the user assign a function to one of four buttons and then adjust that function's settings,
 * using two pages. Setup binds the chosen button from AppViewModel.Current.LensSetting, builds one
 * item per ButtonFunc value, marks the button's current function and snapshots every adjustable
 * value. Picking a function on page 1 asks the button to change and, once it reports success,
 * moves to page 2. Every change is requested by writing to CurrentButton after installing a
 * one-shot OnChange callback, and local state moves on only when that callback reports true.
 * Cancel on page 2 replays the snapshot through a chain of such callbacks before going back to
 * page 1.
 */
using LensUtility.Frameworks;
using LensUtility.Models;
using LensUtility.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace LensUtility.ViewModels
{
    /// <summary>
    /// Setup must be called before any command, property or function accessor is used, because
    /// nearly every member dereferences CurrentButton.
    /// </summary>
    class ButtonFunctionSelectViewModel : ViewModelBase
    {
        /// <summary>
        /// Cancel1Command and Ok2Command run the same action: they refresh the button's function
        /// reference and close, and neither restores the snapshot taken in Setup.
        /// </summary>
        public ICommand Cancel1Command { get; set; }
        public ICommand Cancel2Command { get; set; }

        /// <summary>
        /// Keeps whatever the button already holds, because each edit on page 2 was sent to the
        /// button as soon as it was made.
        /// </summary>
        public ICommand Ok2Command { get; set; }

        /// <summary>
        /// Assigned only in Setup, so it is null until Setup has run.
        /// </summary>
        public ButtonSelectViewModel CurrentButton { get; private set; }

        /// <summary>
        /// Rebuilt from scratch by Update, holding one entry per ButtonFunc value in enum order,
        /// including values the button does not offer.
        /// </summary>
        ObservableCollection<ButtonFunctionItemViewModel> FunctionList = new ObservableCollection<ButtonFunctionItemViewModel>();

        /// <summary>
        /// Close callback supplied to Setup and invoked by Cancel1Command and Ok2Command.
        /// </summary>
        Action OnClose;

        /// <summary>
        /// Item that was current when Setup ran; RestoreFunction selects it again on cancel.
        /// </summary>
        ButtonFunctionItemViewModel lastFunction;

        /// <summary>
        /// Snapshot fields are filled once in Setup and read only by the Restore methods, each of
        /// which compares them part by part with the button's live values.
        /// </summary>
        int lastFocusSec2;
        int lastFocusSec1;
        int lastFocusSec0;
        int lastIrisSec2;
        int lastIrisSec1;
        int lastIrisSec0;
        int lastFocusDelay1;
        int lastFocusDelay0;
        int lastIrisDelay1;
        int lastIrisDelay0;
        int lastSkipCount3;
        int lastSkipCount2;
        int lastSkipCount1;
        int lastSkipCount0;
        int lastMoveCount3;
        int lastMoveCount2;
        int lastMoveCount1;
        int lastMoveCount0;
        /// <summary>
        /// Both AF limit positions are snapshotted so RestoreAFLimitMod and RestoreAFLimitInf can
        /// put each one back separately.
        /// </summary>
        LimitPosition lastAFLimitMod;
        LimitPosition lastAFLimitInf;

        public ButtonFunctionSelectViewModel()
        {
            Cancel1Command = CreateCommand(v => { CurrentButton.UpdateSelectedFunctionReference(); OnClose(); }, v => true);
            // The steps run as continuations in this order: AF limit inf, AF limit mod, focus
            // delay, focus time, iris delay, iris time, skip count, move count, function, then
            // PrevPage. A step calls the next one only after its own change is confirmed or when
            // nothing differs. If any confirmation reports false, the rest of the chain never runs
            // and the dialog stays on page 2. The function is restored last, so the earlier
            // settings are written while the edited function is still selected.
            Cancel2Command = CreateCommand(v => { RestoreAFLimitInf(() => { RestoreAFLimitMod(() => { RestoreFocusDelay(() => { RestoreFocusSec(() => { RestoreIrisDelay(() => { RestoreIrisSec(() => { RestoreSkipTime(() => { RestoreMoveTime(() => { RestoreFunction(() => { PrevPage(); }); }); }); }); }); }); }); }); }); }, v => true);

            Ok2Command = CreateCommand(v => { CurrentButton.UpdateSelectedFunctionReference(); OnClose(); }, v => true);
        }

        /// <summary>
        /// Reselects the function that was current at Setup time. When it is already selected, the
        /// method goes straight on to ok.
        /// </summary>
        void RestoreFunction(Action ok)
        {
            if( CurrentButton.SelectedFunction != lastFunction.Model )
            {
                // The handler is installed before the assignment below, so it is in place when the
                // button reports the outcome. It clears itself first so that a later function
                // change does not run it again.
                CurrentButton.OnChangeButtonFunction = result =>
                {
                    CurrentButton.OnChangeButtonFunction = null;
                    if( result )
                    {
                        // ok (PrevPage in the cancel chain) runs before CurrentFunction is
                        // reassigned, and that reassignment triggers a full Update rebuild.
                        ok();
                        CurrentFunction = lastFunction;
                        updateFunction(CurrentButton.SelectedFunction);
                    }
                };
                CurrentButton.SelectedFunction = lastFunction.Model;
            }
            else
            {
                ok();
            }
        }

        /// <summary>
        /// Focus time is restored only while its panel is visible on the button. For example, with
        /// a snapshot of (0,1,5) and live values of (0,2,5), the middle part differs, so all three
        /// parts are written back through SetFocusTime.
        /// </summary>
        void RestoreFocusSec(Action ok)
        {
            if (CurrentButton.TimeVisibility == Visibility.Visible)
            {
                if ((CurrentButton.FocusSec2 != lastFocusSec2) || (CurrentButton.FocusSec1 != lastFocusSec1) || (CurrentButton.FocusSec0 != lastFocusSec0))
                {
                    CurrentButton.OnChangeFocusSec = result =>
                    {
                        CurrentButton.OnChangeFocusSec = null;
                        if (result)
                        {
                            ok();
                        }
                    };
                    CurrentButton.SetFocusTime(lastFocusSec2, lastFocusSec1, lastFocusSec0);
                    // This return skips the trailing ok(), so ok runs once, and only after the
                    // device confirms. On a false result the chain stops here.
                    return;
                }
            }
            ok();
        }

        /// <summary>
        /// Same pattern as RestoreFocusSec, for the iris time parts, gated by IrisTimeVisibility.
        /// </summary>
        void RestoreIrisSec(Action ok)
        {
            if (CurrentButton.IrisTimeVisibility == Visibility.Visible)
            {
                if ((CurrentButton.IrisSec2 != lastIrisSec2) || (CurrentButton.IrisSec1 != lastIrisSec1) || (CurrentButton.IrisSec0 != lastIrisSec0))
                {
                    CurrentButton.OnChangeIrisSec = result =>
                    {
                        CurrentButton.OnChangeIrisSec = null;
                        if (result)
                        {
                            ok();
                        }
                    };
                    CurrentButton.SetIrisTime(lastIrisSec2, lastIrisSec1, lastIrisSec0);
                    return;
                }
            }
            ok();
        }

        /// <summary>
        /// Handles the two focus delay parts; they are passed to SetFocusDelayTime in the order 1
        /// then 0, matching the snapshot field names.
        /// </summary>
        void RestoreFocusDelay(Action ok)
        {
            if (CurrentButton.TimeDelayVisibility == Visibility.Visible)
            {
                if ((CurrentButton.FocusDelay0 != lastFocusDelay0) || (CurrentButton.FocusDelay1 != lastFocusDelay1))
                {
                    CurrentButton.OnChangeFocusDelay = result =>
                    {
                        CurrentButton.OnChangeFocusDelay = null;
                        if (result)
                        {
                            ok();
                        }
                    };
                    CurrentButton.SetFocusDelayTime(lastFocusDelay1, lastFocusDelay0);
                    return;
                }
            }
            ok();
        }

        /// <summary>
        /// Same as RestoreFocusDelay, for the iris delay parts, gated by IrisTimeDelayVisibility.
        /// </summary>
        void RestoreIrisDelay(Action ok)
        {
            if (CurrentButton.IrisTimeDelayVisibility == Visibility.Visible)
            {
                if ((CurrentButton.IrisDelay0 != lastIrisDelay0) || (CurrentButton.IrisDelay1 != lastIrisDelay1))
                {
                    CurrentButton.OnChangeIrisDelay = result =>
                    {
                        CurrentButton.OnChangeIrisDelay = null;
                        if (result)
                        {
                            ok();
                        }
                    };
                    CurrentButton.SetIrisDelayTime(lastIrisDelay1, lastIrisDelay0);
                    return;
                }
            }
            ok();
        }

        /// <summary>
        /// The AF limit positions are held on CurrentButton.CurrentAFLimit and are restored by
        /// assigning the property, not by a setter method. The callback on that object confirms the
        /// write.
        /// </summary>
        void RestoreAFLimitMod(Action ok)
        {
            if (CurrentButton.AFLimitVisibility == Visibility.Visible)
            {
                if (CurrentButton.CurrentAFLimit.SelectedPositionForMod != lastAFLimitMod)
                {
                    CurrentButton.CurrentAFLimit.OnChangeAFLimitMod = result =>
                    {
                        CurrentButton.CurrentAFLimit.OnChangeAFLimitMod = null;
                        if (result)
                        {
                            ok();
                        }
                    };
                    CurrentButton.CurrentAFLimit.SelectedPositionForMod = lastAFLimitMod;
                    return;
                }
            }
            ok();
        }

        /// <summary>
        /// Runs first in the cancel chain. The mod position is restored afterwards by its own step,
        /// and both steps are gated by the same AFLimitVisibility.
        /// </summary>
        void RestoreAFLimitInf(Action ok)
        {
            if (CurrentButton.AFLimitVisibility == Visibility.Visible) {
                if (CurrentButton.CurrentAFLimit.SelectedPositionForInf != lastAFLimitInf)
                {
                    CurrentButton.CurrentAFLimit.OnChangeAFLimitInf = result =>
                    {
                        CurrentButton.CurrentAFLimit.OnChangeAFLimitInf = null;
                        if (result)
                        {
                            ok();
                        }
                    };
                    CurrentButton.CurrentAFLimit.SelectedPositionForInf = lastAFLimitInf;
                    return;
                }
            }
            ok();
        }

        /// <summary>
        /// The four skip count parts are compared and, if any differs, all four are written back
        /// together.
        /// </summary>
        void RestoreSkipTime(Action ok)
        {
            if (CurrentButton.TimeLapseVisibility == Visibility.Visible)
            {
                if ((CurrentButton.SkipCount3 != lastSkipCount3) ||
                    (CurrentButton.SkipCount2 != lastSkipCount2) ||
                    (CurrentButton.SkipCount1 != lastSkipCount1) ||
                    (CurrentButton.SkipCount0 != lastSkipCount0))
                {
                    CurrentButton.OnChangeSkipCount = result =>
                    {
                        CurrentButton.OnChangeSkipCount = null;
                        if (result)
                        {
                            ok();
                        }
                    };
                    CurrentButton.SetSkipCount(lastSkipCount3, lastSkipCount2, lastSkipCount1, lastSkipCount0);
                    return;
                }
            }
            ok();
        }

        /// <summary>
        /// Uses the same TimeLapseVisibility gate as RestoreSkipTime, so the skip and move counts
        /// are restored together or not at all.
        /// </summary>
        void RestoreMoveTime(Action ok)
        {
            if (CurrentButton.TimeLapseVisibility == Visibility.Visible)
            {
                if ((CurrentButton.MoveCount3 != lastMoveCount3) ||
                    (CurrentButton.MoveCount2 != lastMoveCount2) ||
                    (CurrentButton.MoveCount1 != lastMoveCount1) ||
                    (CurrentButton.MoveCount0 != lastMoveCount0))
                {
                    CurrentButton.OnChangeMoveCount = result =>
                    {
                        CurrentButton.OnChangeMoveCount = null;
                        if (result)
                        {
                            ok();
                        }
                    };
                    CurrentButton.SetMoveCount(lastMoveCount3, lastMoveCount2, lastMoveCount1, lastMoveCount0);
                    return;
                }
            }
            ok();
        }

        /// <summary>
        /// sw_id picks the button: 0 gives Button0, and 1 to 3 give Button1 to Button3, each with
        /// its own title. Any other value matches no case, so CurrentButton keeps its previous
        /// value, which is null on a first call.
        /// </summary>
        public void Setup( int sw_id, Action close )
        {
            OnClose = close;
            switch( sw_id )
            {
                case 0:
                    CurrentButton = AppViewModel.Current.LensSetting.Button0;
                    Title = Properties.Resources.Home_LabelFocusSetButton;
                    break;
                case 1:
                    CurrentButton = AppViewModel.Current.LensSetting.Button1;
                    Title = Properties.Resources.Common_Custom1;
                    break;
                case 2:
                    CurrentButton = AppViewModel.Current.LensSetting.Button2;
                    Title = Properties.Resources.Common_Custom2;
                    break;
                case 3:
                    CurrentButton = AppViewModel.Current.LensSetting.Button3;
                    Title = Properties.Resources.Common_Custom3;
                    break;
            }
            // Raised before the list is rebuilt so bindings on the button switch to the new one.
            RaisePropertyChanged( "CurrentButton" );

            // Each Setup starts on page 1, whatever page a previous session ended on.
            pageIndex = 0;
            UpdatePage();

            // Update reads CurrentButton.ButtonFunctionList, so it has to run after CurrentButton
            // is assigned.
            Update();
            // Matches items to the button's current function by enum Value and skips items without
            // a model. When there is no match, including when the button has no selected function,
            // the first item in enum order is used.
            var find = FunctionList.Where(x => (x.Model != null) &&
                                               (CurrentButton.SelectedFunction != null) &&
                                               (x.Model.Value == CurrentButton.SelectedFunction.Value));
            if( (find != null) && (find.Count() > 0) )
            {
                CurrentFunction = find.First();
            }
            else
            {
                CurrentFunction = FunctionList.First();
            }
            // The snapshot is taken after CurrentFunction is set, so cancelling on page 2 returns
            // to exactly this state.
            lastFunction = CurrentFunction;
            lastFocusSec2  = CurrentButton.FocusSec2;
            lastFocusSec1  = CurrentButton.FocusSec1;
            lastFocusSec0  = CurrentButton.FocusSec0;
            lastIrisSec2   = CurrentButton.IrisSec2;
            lastIrisSec1   = CurrentButton.IrisSec1;
            lastIrisSec0   = CurrentButton.IrisSec0;
            lastFocusDelay1 = CurrentButton.FocusDelay1;
            lastFocusDelay0 = CurrentButton.FocusDelay0;
            lastIrisDelay1  = CurrentButton.IrisDelay1;
            lastIrisDelay0  = CurrentButton.IrisDelay0;
            lastAFLimitMod = CurrentButton.CurrentAFLimit.SelectedPositionForMod;
            lastAFLimitInf = CurrentButton.CurrentAFLimit.SelectedPositionForInf;
            lastSkipCount3 = CurrentButton.SkipCount3;
            lastSkipCount2 = CurrentButton.SkipCount2;
            lastSkipCount1 = CurrentButton.SkipCount1;
            lastSkipCount0 = CurrentButton.SkipCount0;
            lastMoveCount3 = CurrentButton.MoveCount3;
            lastMoveCount2 = CurrentButton.MoveCount2;
            lastMoveCount1 = CurrentButton.MoveCount1;
            lastMoveCount0 = CurrentButton.MoveCount0;
        }

        /// <summary>
        /// Rebuilds FunctionList and reconnects the paired items. Because the CurrentFunction
        /// setter calls it, every function change repeats the whole rebuild.
        /// </summary>
        void Update()
        {
            FunctionList.Clear();
            foreach( ButtonFunc func in Enum.GetValues(typeof(ButtonFunc)) )
            {
                var name = Enum.GetName(typeof(ButtonFunc), func);
                // createItem gives an item without a button function when the button does not
                // offer func, so the list still has one entry per enum value.
                var f = createItem(func);
                FunctionList.Add(f);
                // The notification uses the enum member name, which matches the same-named
                // accessor properties below, so bindings on those properties are read again.
                RaisePropertyChanged(name);
                f.Update();
            }

            // AF/MF
            AFMF_SWITCH_LONG_PRESS.Buddy = AFMF_SWITCH_CLICK.Model;

            // LA指定
            RING_SWITCH_LONG_PRESS.Buddy = RING_SWITCH_CLICK.Model;

            // VCOutput
            VC_ONOFF_LONG_PRESS.Buddy = VC_ONOFF_CLICK.Model;

            // MFLIMIT
            MFLIMIT_LONG_PRESS.Buddy = MFLIMIT_CLICK.Model;

            // INF Lock
            INF_LOCK_LONG_PRESS.Buddy = INF_LOCK_CLICK.Model;

            // AF/MF
            AFMF_SWITCH_CLICK.Buddy = AFMF_SWITCH_LONG_PRESS.Model;

            // LA指定
            RING_SWITCH_CLICK.Buddy = RING_SWITCH_LONG_PRESS.Model;

            // VC OnOff
            VC_ONOFF_CLICK.Buddy = VC_ONOFF_LONG_PRESS.Model;

            // MFLIMIT
            MFLIMIT_CLICK.Buddy = MFLIMIT_LONG_PRESS.Model;

            // INF Lock
            INF_LOCK_CLICK.Buddy = INF_LOCK_LONG_PRESS.Model;

            // フォーカスプリセットＨＯＬＤ
            FOCUS_HOLD.Buddy  = FOCUS_HOLD2.Model;
            // Each pair is linked in both directions, so each item references the other variant's
            // model.
            FOCUS_HOLD2.Buddy = FOCUS_HOLD.Model;

            // The MF response click and long press variants are linked to each other in the same
            // way.
            MF_RESPONSE_SWITCH_LONG_PRESS.Buddy = MF_RESPONSE_SWITCH_CLICK.Model;
            MF_RESPONSE_SWITCH_CLICK.Buddy      = MF_RESPONSE_SWITCH_LONG_PRESS.Model;

            // The ring stopper click and long press variants are linked both ways.
            RINGSTOPPER_CLICK.Buddy      = RINGSTOPPER_LONG_PRESS.Model;
            RINGSTOPPER_LONG_PRESS.Buddy = RINGSTOPPER_CLICK.Model;

            // AFLimit
            AFLIMIT_LONG_PRESS.Buddy  = AFLIMIT_CLICK.Model;
            // The four AF limit variants form a group: each item's Buddy, Buddy2 and Buddy3 hold
            // the models of the other three.
            AFLIMIT_LONG_PRESS.Buddy2 = AFLIMIT_WHILE_PRESS.Model;
            AFLIMIT_LONG_PRESS.Buddy3 = AFLIMIT_WHILE_RELEASE.Model;
            AFLIMIT_CLICK.Buddy       = AFLIMIT_LONG_PRESS.Model;
            AFLIMIT_CLICK.Buddy2      = AFLIMIT_WHILE_PRESS.Model;
            AFLIMIT_CLICK.Buddy3      = AFLIMIT_WHILE_RELEASE.Model;
            AFLIMIT_WHILE_PRESS.Buddy    = AFLIMIT_WHILE_RELEASE.Model;
            AFLIMIT_WHILE_PRESS.Buddy2   = AFLIMIT_CLICK.Model;
            AFLIMIT_WHILE_PRESS.Buddy3   = AFLIMIT_LONG_PRESS.Model;
            AFLIMIT_WHILE_RELEASE.Buddy  = AFLIMIT_WHILE_PRESS.Model;
            AFLIMIT_WHILE_RELEASE.Buddy2 = AFLIMIT_CLICK.Model;
            AFLIMIT_WHILE_RELEASE.Buddy3 = AFLIMIT_LONG_PRESS.Model;

            // These three visibility names are raised after every rebuild so bindings that depend
            // on them are re-read.
            RaisePropertyChanged( "CameraCustomVisisibility" );
            RaisePropertyChanged( "FocusAssistVisibility" );
            RaisePropertyChanged( "IrisVisibility" );
        }

        /// <summary>
        /// Opens the shared message tooltip for model and passes a callback that closes the same
        /// message.
        /// </summary>
        public void ShowTooltip( ButtonItemModel model, bool show )
        {
            AppViewModel.Current.Message.Tooltip(model, () => AppViewModel.Current.Message.Close());
        }

        /// <summary>
        /// Looks the item up by function. getFunc never returns null, but the item it returns may
        /// lack a model, and then nothing is shown.
        /// </summary>
        public void ShowTooltip( ButtonFunc buttonFunc )
        {
            var f = getFunc(buttonFunc);
            if ((f != null) && (f.Model != null))
            {
                ShowTooltip(f.Model, true);
            }
        }

        string title = "";
        /// <summary>
        /// Set by Setup from resource strings for the chosen button; the setter always raises a
        /// change notification.
        /// </summary>
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                RaisePropertyChanged( "Title" );
            }
        }

        /// <summary>
        /// Returns an empty string before any function is current.
        /// </summary>
        public string FunctionName
        {
            get
            {
                if( CurrentFunction == null )
                {
                    return "";
                }
                return CurrentFunction.Model.Name;
            }
        }

        /// <summary>
        /// Returns the button's own custom image, not an image of the selected function, and null
        /// before Setup.
        /// </summary>
        public BitmapImage FunctionIcon
        {
            get
            {
                if( CurrentButton == null )
                {
                    return null;
                }
                return CurrentButton.CustomButtonImage;
            }
        }

        ButtonFunctionItemViewModel currentFunction;
        /// <summary>
        /// The setter does not raise a change notification itself; callers such as SelectFunction
        /// raise CurrentFunction afterwards. It also calls Update, which rebuilds the whole list.
        /// </summary>
        public ButtonFunctionItemViewModel CurrentFunction
        {
            get { return currentFunction; }
            set
            {
                currentFunction = value;
                Update();
            }
        }

        /// <summary>
        /// If func is already selected, the method only refreshes the page 2 panels and moves on.
        /// Otherwise it asks the button to switch, and only a confirmed switch adopts func and
        /// opens page 2; a refused switch leaves page 1 showing.
        /// </summary>
        public void SelectFunction( ButtonFunctionItemViewModel func )
        {
            if( func.IsSelect )
            {
                updateFunction(CurrentButton.SelectedFunction);
                NextPage();
            }
            else
            {
                CurrentButton.OnChangeButtonFunction = result =>
                {
                    CurrentButton.OnChangeButtonFunction = null;
                    if( result )
                    {
                        CurrentFunction = func;
                        updateFunction(func.Model);
                        NextPage();
                    }
                };
                CurrentButton.SelectedFunction = func.Model;
            }

            // These notifications are raised right after the request is made, whatever its outcome
            // turns out to be.
            RaisePropertyChanged( "FunctionName" );
            RaisePropertyChanged( "FunctionIcon" );
            RaisePropertyChanged( "CurrentFunction" );
            RaisePropertyChanged( "CurrentButton" );
        }

        /// <summary>
        /// Copies the same value into every group's current field, then re-raises each group's
        /// visibility. The groups cover disjoint enum values, so at most one group panel gets true.
        /// For example, a value of MFLIMIT_CLICK makes only MFLimitVisibility's test true. A null
        /// item changes nothing.
        /// </summary>
        void updateFunction( ButtonItemModel item )
        {
            if( item != null )
            {
                currentRingFunction = item.Value;
                RaisePropertyChanged( "CurrentRingFunction" );
                RaisePropertyChanged( "RingFunctionVisibility" );
                currentAfMf = item.Value;
                RaisePropertyChanged( "CurrentAfMf" );
                RaisePropertyChanged( "AfMfVisibility" );
                currentMFLimit = item.Value;
                RaisePropertyChanged( "CurrentMFLimit" );
                RaisePropertyChanged( "MFLimitVisibility" );
                currentInfLock = item.Value;
                RaisePropertyChanged( "CurrentInfLock" );
                RaisePropertyChanged( "InfLockVisibility" );
                currentInfLockAdjustable = item.Value;
                RaisePropertyChanged( "CurrentInfLockAdjustable" );
                RaisePropertyChanged( "InfLockAdjustableVisibility" );
                currentFocusHold = item.Value;
                RaisePropertyChanged( "CurrentFocusHold" );
                RaisePropertyChanged( "FocusHoldVisibility" );
                currentAFLimit = item.Value;
                RaisePropertyChanged( "CurrentAFLimit" );
                RaisePropertyChanged( "AFLimitVisibility" );
                RaisePropertyChanged( "AFLimitWhilePressVisibility" );
                RaisePropertyChanged( "AFLimitWhileReleaseVisibility" );
                RaisePropertyChanged( "AFLimitLongPressVisibility" );
                RaisePropertyChanged( "AFLimitClickVisibility" );
                currentTimeLapse = item.Value;
                RaisePropertyChanged( "CurrentTimeLapse" );
                RaisePropertyChanged( "TimeLapseVisibility" );
                currentMFResponseSwitch = item.Value;
                RaisePropertyChanged( "CurrentMFResponseSwitch" );
                RaisePropertyChanged( "MFResponseSwitchVisibility" );
                currentRingStopper = item.Value;
                RaisePropertyChanged( "CurrentRingStopper" );
                RaisePropertyChanged( "RingStopperVisibility" );

                // Called after all fields are set so the button refreshes its own state from the
                // new function.
                CurrentButton.Update();
            }
        }

        #region ------- AFMF
        /// <summary>
        /// The setter does not store value directly. It installs a one-shot handler, requests the
        /// matching model from the button, and stores and notifies only when the button confirms.
        /// Any value outside the two AF/MF variants sends no request.
        /// </summary>
        ButtonFunc currentAfMf;
        public ButtonFunc CurrentAfMf
        {
            get { return currentAfMf; }
            set
            {
                CurrentButton.OnChangeButtonFunction = result =>
                {
                    CurrentButton.OnChangeButtonFunction = null;
                    if( result )
                    {
                        currentAfMf = value;
                        RaisePropertyChanged( "CurrentAfMf" );
                    }
                };
                if( value == ButtonFunc.AFMF_SWITCH_LONG_PRESS )
                {
                    CurrentButton.SelectedFunction = AFMF_SWITCH_LONG_PRESS.Model;
                }
                else if( value == ButtonFunc.AFMF_SWITCH_CLICK )
                {
                    CurrentButton.SelectedFunction = AFMF_SWITCH_CLICK.Model;
                }
            }
        }
        #endregion

        /// <summary>
        /// True only while one of the two AF/MF variants is current.
        /// </summary>
        public Visibility AfMfVisibility
        {
            get
            {
                return ToVisibility(
                    currentAfMf == ButtonFunc.AFMF_SWITCH_LONG_PRESS ||
                    currentAfMf == ButtonFunc.AFMF_SWITCH_CLICK
                );
            }
        }

        #region ------- RING_SWITCH
        /// <summary>
        /// Same request-then-confirm pattern as CurrentAfMf, for the two ring switch variants.
        /// </summary>
        ButtonFunc currentRingFunction;
        public ButtonFunc CurrentRingFunction
        {
            get { return currentRingFunction; }
            set
            {
                CurrentButton.OnChangeButtonFunction = result =>
                {
                    CurrentButton.OnChangeButtonFunction = null;
                    if( result )
                    {
                        currentRingFunction = value;
                        RaisePropertyChanged( "CurrentRingFunction" );
                    }
                };

                if( value == ButtonFunc.RING_SWITCH_LONG_PRESS )
                {
                    CurrentButton.SelectedFunction = RING_SWITCH_LONG_PRESS.Model;
                }
                else if( value == ButtonFunc.RING_SWITCH_CLICK )
                {
                    CurrentButton.SelectedFunction = RING_SWITCH_CLICK.Model;
                }
            }
        }
        #endregion

        public Visibility RingFunctionVisibility
        {
            get
            {
                return ToVisibility(
                    currentRingFunction == ButtonFunc.RING_SWITCH_LONG_PRESS ||
                    currentRingFunction == ButtonFunc.RING_SWITCH_CLICK
                );
            }
        }

        #region ------- MFLIMIT
        /// <summary>
        /// Same pattern, for the two MF limit variants.
        /// </summary>
        ButtonFunc currentMFLimit;
        public ButtonFunc CurrentMFLimit
        {
            get { return currentMFLimit; }
            set
            {
                CurrentButton.OnChangeButtonFunction = result =>
                {
                    CurrentButton.OnChangeButtonFunction = null;
                    if( result )
                    {
                        currentMFLimit = value;
                        RaisePropertyChanged( "CurrentMFLimit" );
                    }
                };

                if( value == ButtonFunc.MFLIMIT_LONG_PRESS )
                {
                    CurrentButton.SelectedFunction = MFLIMIT_LONG_PRESS.Model;
                }
                else if( value == ButtonFunc.MFLIMIT_CLICK )
                {
                    CurrentButton.SelectedFunction = MFLIMIT_CLICK.Model;
                }
            }
        }
        #endregion

        public Visibility MFLimitVisibility
        {
            get
            {
                return ToVisibility(
                    currentMFLimit == ButtonFunc.MFLIMIT_LONG_PRESS ||
                    currentMFLimit == ButtonFunc.MFLIMIT_CLICK
                );
            }
        }

        #region -------- INF_LOCK
        /// <summary>
        /// Same pattern, for the two inf lock variants.
        /// </summary>
        ButtonFunc currentInfLock;
        public ButtonFunc CurrentInfLock
        {
            get { return currentInfLock; }
            set
            {
                CurrentButton.OnChangeButtonFunction = result =>
                {
                    CurrentButton.OnChangeButtonFunction = null;
                    if( result )
                    {
                        currentInfLock = value;
                        RaisePropertyChanged( "CurrentInfLock" );
                    }
                };

                if( value == ButtonFunc.INF_LOCK_LONG_PRESS )
                {
                    CurrentButton.SelectedFunction = INF_LOCK_LONG_PRESS.Model;
                }
                else if( value == ButtonFunc.INF_LOCK_CLICK )
                {
                    CurrentButton.SelectedFunction = INF_LOCK_CLICK.Model;
                }
            }
        }
        #endregion

        public Visibility InfLockVisibility
        {
            get
            {
                return ToVisibility(
                    currentInfLock == ButtonFunc.INF_LOCK_LONG_PRESS ||
                    currentInfLock == ButtonFunc.INF_LOCK_CLICK
                );
            }
        }

        #region -------- INF_LOCK_ADJUSTABLE
        ButtonFunc currentInfLockAdjustable;
        /// <summary>
        /// Whatever value is given, the request is always for INF_LOCK_ADJUSTABLE; value only
        /// determines what is stored once the request is confirmed.
        /// </summary>
        public ButtonFunc CurrentInfLockAdjustable
        {
            get { return currentInfLockAdjustable; }
            set
            {
                CurrentButton.OnChangeButtonFunction = result =>
                {
                    CurrentButton.OnChangeButtonFunction = null;
                    if( result )
                    {
                        currentInfLockAdjustable = value;
                        RaisePropertyChanged( "CurrentInfLockAdjustable" );
                    }
                };
                CurrentButton.SelectedFunction = INF_LOCK_ADJUSTABLE.Model;
            }
        }
        #endregion

        /// <summary>
        /// Unlike the other group visibilities, this ignores the current value and depends only on
        /// device support for the function and the app-level flag.
        /// </summary>
        public Visibility InfLockAdjustableVisibility
        {
            get
            {
                return ToVisibility(
                    AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction((int)ButtonFunc.INF_LOCK_ADJUSTABLE)
                    && AppSupports.infLockAdjustable);
            }
        }

        #region -------- TIMELAPSE
        ButtonFunc currentTimeLapse;
        /// <summary>
        /// Always requests TIMELAPSE_LONG_PRESS, the only time-lapse variant; value is stored on
        /// confirmation.
        /// </summary>
        public ButtonFunc CurrentTimeLapse
        {
            get { return currentTimeLapse; }
            set
            {
                CurrentButton.OnChangeButtonFunction = result =>
                {
                    CurrentButton.OnChangeButtonFunction = null;
                    if( result )
                    {
                        currentTimeLapse = value;
                        RaisePropertyChanged( "CurrentTimeLapse" );
                    }
                };

                CurrentButton.SelectedFunction = TIMELAPSE_LONG_PRESS.Model;
            }
        }
        #endregion

        public Visibility TimeLapseVisibility
        {
            get
            {
                return ToVisibility(
                    currentTimeLapse == ButtonFunc.TIMELAPSE_LONG_PRESS
                );
            }
        }

        #region -------- MF_RESPONSE_SWITCH
        /// <summary>
        /// Same request-then-confirm pattern, for the two MF response switch variants.
        /// </summary>
        ButtonFunc currentMFResponseSwitch;
        public ButtonFunc CurrentMFResponseSwitch
        {
            get { return currentMFResponseSwitch; }
            set
            {
                CurrentButton.OnChangeButtonFunction = result =>
                {
                    CurrentButton.OnChangeButtonFunction = null;
                    if( result )
                    {
                        currentMFResponseSwitch = value;
                        RaisePropertyChanged( "CurrentMFResponseSwitch" );
                    }
                };
                if( value == ButtonFunc.MF_RESPONSE_SWITCH_LONG_PRESS )
                {
                    CurrentButton.SelectedFunction = MF_RESPONSE_SWITCH_LONG_PRESS.Model;
                }
                else if( value == ButtonFunc.MF_RESPONSE_SWITCH_CLICK )
                {
                    CurrentButton.SelectedFunction = MF_RESPONSE_SWITCH_CLICK.Model;
                }
            }
        }
        #endregion

        public Visibility MFResponseSwitchVisibility
        {
            get
            {
                return ToVisibility(
                    currentMFResponseSwitch == ButtonFunc.MF_RESPONSE_SWITCH_LONG_PRESS ||
                    currentMFResponseSwitch == ButtonFunc.MF_RESPONSE_SWITCH_CLICK
                );
            }
        }

        #region -------- RINGSTOPPER
        /// <summary>
        /// Same pattern, for the two ring stopper variants.
        /// </summary>
        ButtonFunc currentRingStopper;
        public ButtonFunc CurrentRingStopper
        {
            get { return currentRingStopper; }
            set
            {
                CurrentButton.OnChangeButtonFunction = result =>
                {
                    CurrentButton.OnChangeButtonFunction = null;
                    if( result )
                    {
                        currentRingStopper = value;
                        RaisePropertyChanged( "CurrentRingStopper" );
                    }
                };
                if( value == ButtonFunc.RINGSTOPPER_CLICK )
                {
                    CurrentButton.SelectedFunction = RINGSTOPPER_CLICK.Model;
                }
                else if( value == ButtonFunc.RINGSTOPPER_LONG_PRESS )
                {
                    CurrentButton.SelectedFunction = RINGSTOPPER_LONG_PRESS.Model;
                }
            }
        }
        #endregion

        public Visibility RingStopperVisibility
        {
            get
            {
                return ToVisibility(
                    currentRingStopper == ButtonFunc.RINGSTOPPER_LONG_PRESS ||
                    currentRingStopper == ButtonFunc.RINGSTOPPER_CLICK
                );
            }
        }

        #region ------- FOCUS_HOLD
        /// <summary>
        /// Same pattern, for FOCUS_HOLD and FOCUS_HOLD2.
        /// </summary>
        ButtonFunc currentFocusHold;
        public ButtonFunc CurrentFocusHold
        {
            get { return currentFocusHold; }
            set
            {
                CurrentButton.OnChangeButtonFunction = result =>
                {
                    CurrentButton.OnChangeButtonFunction = null;
                    if( result )
                    {
                        currentFocusHold = value;
                        RaisePropertyChanged("CurrentFocusHold");
                    }
                };

                if( value == ButtonFunc.FOCUS_HOLD )
                {
                    CurrentButton.SelectedFunction = FOCUS_HOLD.Model;
                }
                else if (value == ButtonFunc.FOCUS_HOLD2)
                {
                    CurrentButton.SelectedFunction = FOCUS_HOLD2.Model;
                }
            }
        }
        #endregion

        public Visibility FocusHoldVisibility
        {
            get
            {
                // Shown only when one of the hold variants is current and the device reports
                // support for FOCUS_HOLD2.
                return ToVisibility(
                    (currentFocusHold == ButtonFunc.FOCUS_HOLD || currentFocusHold == ButtonFunc.FOCUS_HOLD2) &&
                    AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction((int)ButtonFunc.FOCUS_HOLD2)
                );
            }
        }

        #region ------- AFLimit
        ButtonFunc currentAFLimit;
        /// <summary>
        /// Same pattern, over the four AF limit variants; a value outside them sends no request.
        /// </summary>
        public ButtonFunc CurrentAFLimit
        {
            get { return currentAFLimit; }
            set
            {
                CurrentButton.OnChangeButtonFunction = result =>
                {
                    CurrentButton.OnChangeButtonFunction = null;
                    if (result)
                    {
                        currentAFLimit = value;
                        RaisePropertyChanged("CurrentAFLimit");
                    }
                };
                if( value == ButtonFunc.AFLIMIT_WHILE_PRESS )
                {
                    CurrentButton.SelectedFunction = AFLIMIT_WHILE_PRESS.Model;
                }
                else if( value == ButtonFunc.AFLIMIT_WHILE_RELEASE )
                {
                    CurrentButton.SelectedFunction = AFLIMIT_WHILE_RELEASE.Model;
                }
                else if( value == ButtonFunc.AFLIMIT_LONG_PRESS )
                {
                    CurrentButton.SelectedFunction = AFLIMIT_LONG_PRESS.Model;
                }
                else if( value == ButtonFunc.AFLIMIT_CLICK )
                {
                    CurrentButton.SelectedFunction = AFLIMIT_CLICK.Model;
                }
            }
        }
        #endregion

        /// <summary>
        /// Shows the AF limit panel for any of its four variants. The four properties below only
        /// decide which variant choices the device supports.
        /// </summary>
        public Visibility AFLimitVisibility
        {
            get
            {
                return ToVisibility(
                    currentAFLimit == ButtonFunc.AFLIMIT_WHILE_PRESS ||
                    currentAFLimit == ButtonFunc.AFLIMIT_WHILE_RELEASE ||
                    currentAFLimit == ButtonFunc.AFLIMIT_LONG_PRESS ||
                    currentAFLimit == ButtonFunc.AFLIMIT_CLICK
                );
            }
        }

        /// <summary>
        /// Depends only on device support for this variant, not on the current selection.
        /// </summary>
        public Visibility AFLimitWhilePressVisibility
        {
            get
            {
                return ToVisibility(
                    AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction( (int)ButtonFunc.AFLIMIT_WHILE_PRESS )
                );
            }
        }

        public Visibility AFLimitWhileReleaseVisibility
        {
            get
            {
                return ToVisibility(
                    AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction( (int)ButtonFunc.AFLIMIT_WHILE_RELEASE )
                );
            }
        }

        public Visibility AFLimitLongPressVisibility
        {
            get
            {
                return ToVisibility(
                    AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction( (int)ButtonFunc.AFLIMIT_LONG_PRESS )
                );
            }
        }

        public Visibility AFLimitClickVisibility
        {
            get
            {
                return ToVisibility(
                    AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction( (int)ButtonFunc.AFLIMIT_CLICK )
                );
            }
        }

        /// <summary>
        /// Index 0 shows page 1 and index 1 shows page 2. NextPage has no upper bound, and an index
        /// of 2 or more hides both pages.
        /// </summary>
        int pageIndex;

        public void NextPage()
        {
            ++pageIndex;
            UpdatePage();
        }

        /// <summary>
        /// Clamps at 0, so calling it on page 1 leaves page 1 showing.
        /// </summary>
        public void PrevPage()
        {
            if( pageIndex > 0 )
            {
                --pageIndex;
            }
            UpdatePage();
        }

        /// <summary>
        /// Only notifies; the page properties compute visibility from pageIndex each time they are
        /// read.
        /// </summary>
        void UpdatePage()
        {
            RaisePropertyChanged( "Page1Visibility" );
            RaisePropertyChanged( "Page2Visibility" );
        }

        public Visibility Page1Visibility
        {
            get
            {
                if( pageIndex != 0 )
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility Page2Visibility
        {
            get
            {
                if( pageIndex != 1 )
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Finds func in the button's own function list. When it is absent, the item is built with
        /// no arguments so the list keeps its one-entry-per-value shape.
        /// </summary>
        ButtonFunctionItemViewModel createItem(ButtonFunc func)
        {
            var find = CurrentButton.ButtonFunctionList.Where(x => x.Value == func);
            if (find.Count() <= 0)
            {
                return new ButtonFunctionItemViewModel();
            }
            return new ButtonFunctionItemViewModel(find.First(), this);
        }

        /// <summary>
        /// Searches the current FunctionList and skips items without a model. When nothing matches,
        /// it returns a new item that is not in the list, so changes made to it, such as Buddy
        /// assignments, are not kept.
        /// </summary>
        ButtonFunctionItemViewModel getFunc(ButtonFunc func)
        {
            var find = FunctionList.Where(x => ((x.Model != null) && (x.Model.Value == func)));
            if ((find == null) || (find.Count() == 0))
            {
                return new ButtonFunctionItemViewModel();
            }
            return find.First();
        }

        #region ---------- Functions
        /// <summary>
        /// Each accessor searches the list again on every read, so it reflects the latest Update.
        /// Its name matches the enum member name that Update raises, which is what refreshes its
        /// bindings.
        /// </summary>
        public ButtonFunctionItemViewModel NONE
        {
            get { return getFunc(ButtonFunc.NONE); }
        }

        public ButtonFunctionItemViewModel AFMF_SWITCH_LONG_PRESS
        {
            get { return getFunc(ButtonFunc.AFMF_SWITCH_LONG_PRESS); }
        }

        public ButtonFunctionItemViewModel AFMF_SWITCH_CLICK
        {
            get { return getFunc(ButtonFunc.AFMF_SWITCH_CLICK); }
        }

        public ButtonFunctionItemViewModel AFLIMIT_WHILE_PRESS
        {
            get { return getFunc(ButtonFunc.AFLIMIT_WHILE_PRESS); }
        }

        public ButtonFunctionItemViewModel AFLIMIT_WHILE_RELEASE
        {
            get { return getFunc(ButtonFunc.AFLIMIT_WHILE_RELEASE); }
        }

        public ButtonFunctionItemViewModel AFLIMIT_LONG_PRESS
        {
            get { return getFunc(ButtonFunc.AFLIMIT_LONG_PRESS); }
        }

        public ButtonFunctionItemViewModel AFLIMIT_CLICK
        {
            get { return getFunc(ButtonFunc.AFLIMIT_CLICK); }
        }

        public ButtonFunctionItemViewModel FOCUS_HOLD
        {
            get { return getFunc(ButtonFunc.FOCUS_HOLD); }
        }

        public ButtonFunctionItemViewModel FOCUS_PRESET
        {
            get { return getFunc(ButtonFunc.FOCUS_PRESET); }
        }

        public ButtonFunctionItemViewModel AB_FOCUS
        {
            get { return getFunc(ButtonFunc.AB_FOCUS); }
        }

        public ButtonFunctionItemViewModel FOCUS_HOLD2
        {
            get { return getFunc(ButtonFunc.FOCUS_HOLD2); }
        }

        public ButtonFunctionItemViewModel INF_LOCK_ADJUSTABLE
        {
            get { return getFunc(ButtonFunc.INF_LOCK_ADJUSTABLE); }
        }

        public ButtonFunctionItemViewModel MFLIMIT_CLICK
        {
            get { return getFunc(ButtonFunc.MFLIMIT_CLICK); }
        }

        public ButtonFunctionItemViewModel MFLIMIT_LONG_PRESS
        {
            get { return getFunc(ButtonFunc.MFLIMIT_LONG_PRESS); }
        }

        public ButtonFunctionItemViewModel INF_LOCK_CLICK
        {
            get { return getFunc(ButtonFunc.INF_LOCK_CLICK); }
        }

        public ButtonFunctionItemViewModel INF_LOCK_LONG_PRESS
        {
            get { return getFunc(ButtonFunc.INF_LOCK_LONG_PRESS); }
        }

        public ButtonFunctionItemViewModel RING_SWITCH_LONG_PRESS
        {
            get { return getFunc(ButtonFunc.RING_SWITCH_LONG_PRESS); }
        }

        public ButtonFunctionItemViewModel RING_SWITCH_CLICK
        {
            get { return getFunc(ButtonFunc.RING_SWITCH_CLICK); }
        }

        public ButtonFunctionItemViewModel VC_ONOFF_LONG_PRESS
        {
            get { return getFunc(ButtonFunc.VC_ONOFF_LONG_PRESS); }
        }

        public ButtonFunctionItemViewModel VC_ONOFF_CLICK
        {
            get { return getFunc(ButtonFunc.VC_ONOFF_CLICK); }
        }

        public ButtonFunctionItemViewModel TIMELAPSE_LONG_PRESS
        {
            get { return getFunc(ButtonFunc.TIMELAPSE_LONG_PRESS); }
        }

        public ButtonFunctionItemViewModel FOCUS_PRESET_TIME
        {
            get { return getFunc(ButtonFunc.FOCUS_PRESET_TIME); }
        }

        public ButtonFunctionItemViewModel AB_FOCUS_TIME
        {
            get { return getFunc(ButtonFunc.AB_FOCUS_TIME); }
        }

        public ButtonFunctionItemViewModel IRIS_PRESET_TIME
        {
            get { return getFunc(ButtonFunc.IRIS_PRESET_TIME); }
        }

        public ButtonFunctionItemViewModel AB_IRIS_TIME
        {
            get { return getFunc(ButtonFunc.AB_IRIS_TIME); }
        }

        public ButtonFunctionItemViewModel MF_RESPONSE_SWITCH_LONG_PRESS
        {
            get { return getFunc(ButtonFunc.MF_RESPONSE_SWITCH_LONG_PRESS); }
        }

        public ButtonFunctionItemViewModel MF_RESPONSE_SWITCH_CLICK
        {
            get { return getFunc(ButtonFunc.MF_RESPONSE_SWITCH_CLICK); }
        }

        public ButtonFunctionItemViewModel RINGSTOPPER_LONG_PRESS
        {
            get { return getFunc(ButtonFunc.RINGSTOPPER_LONG_PRESS); }
        }

        public ButtonFunctionItemViewModel RINGSTOPPER_CLICK
        {
            get { return getFunc(ButtonFunc.RINGSTOPPER_CLICK); }
        }
        #endregion
    }
}
