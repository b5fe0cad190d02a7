/*
 * Backs the settings panel for one custom lens button or switch position, chosen by SwitchId, on
 * top of a ButtonSettingModel. Each edit is composed into one number and sent to the lens with
 * LensClient.SetLensData at an address derived from SwitchId; edits come from the up and down
 * digit commands, a digit property setter or a Set* method. The model changes only in the success
 * branch of the write callback, and a failure goes to AppViewModel.Current.CommunicationAbort.
 * Each callback then invokes the matching OnChange* action and raises change notifications, so
 * bound controls show whatever the model holds. Reload and Update refresh the function list, the
 * three AF limit view models and every derived label, summary and visibility after the model has
 * been filled.
 */
using LensUtility.Frameworks;
using LensUtility.Images;
using LensUtility.Models;
using LensUtility.Properties;
using LensUtility.Utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace LensUtility.ViewModels
{
    /// <summary>
    /// View model for one button slot. The digit properties each expose one decimal digit of a
    /// value the lens stores as a single number. The visibility properties decide which setting
    /// groups the view shows for the function currently selected.
    /// </summary>
    class ButtonSelectViewModel : ViewModelBase
    {
        /// <summary>
        /// Invoked from the function write callback with the lens result, true or false. On success
        /// selectedFunction and Model.Function are already updated when it runs.
        /// </summary>
        public Action<bool> OnChangeButtonFunction;

        /// <summary>
        /// Receives the result of each speed write, after the model and the speed labels have been
        /// refreshed on success.
        /// </summary>
        public Action<bool> OnChangeSpeed;

        public Action<bool> OnChangeIrisAngle;

        /// <summary>
        /// Receive the result of the focus and iris drive time writes. Each is called from the
        /// write callback whether or not the write succeeded, just before the digit properties are
        /// re-raised.
        /// </summary>
        public Action<bool> OnChangeFocusSec;
        public Action<bool> OnChangeIrisSec;

        /// <summary>
        /// Same pattern for the two-digit focus and iris delay writes.
        /// </summary>
        public Action<bool> OnChangeFocusDelay;
        public Action<bool> OnChangeIrisDelay;

        /// <summary>
        /// Same pattern for the four-digit skip and move count writes. The extra shot number write
        /// sent alongside them does not trigger these.
        /// </summary>
        public Action<bool> OnChangeSkipCount;
        public Action<bool> OnChangeMoveCount;

        /// <summary>
        /// Per-switch settings that every getter here reads. Within this class only the success
        /// branch of a lens write callback assigns to it, so it holds the last values the lens
        /// accepted unless other code changes it.
        /// </summary>
        private ButtonSettingModel Model;
        /// <summary>
        /// Backing store for SwitchId, which selects both the icon and the lens address used by
        /// every write.
        /// </summary>
        private int switchId;
        /// <summary>
        /// Cached slot icon. Null means not built yet; Reload and the SwitchId setter reset it to
        /// null so the next get rebuilds it.
        /// </summary>
        private BitmapImage customButtonImage;
        /// <summary>
        /// Parent view model passed to the constructor and exposed unchanged as LensSetting.
        /// </summary>
        private LensSettingViewModel lensSetting;
        /// <summary>
        /// Functions available for a slot; Update searches it for the entry whose Value matches
        /// Model.Function, and Reload calls its Load method.
        /// </summary>
        private ButtonFunctionListModel buttonFunctionList;
        /// <summary>
        /// Entry of buttonFunctionList that matches Model.Function, or null when none matches. It
        /// drives every Selected* text and every function-dependent visibility.
        /// </summary>
        private ButtonItemModel selectedFunction;

        #region Command

        /// <summary>
        /// Opens the function selection popup for this slot, passing SwitchId so the popup edits
        /// the right slot.
        /// </summary>
        public ICommand SelectFunctionCommand { get; set; }

        public ICommand SpeedUpCommand { get; set; }
        public ICommand SpeedDownCommand { get; set; }

        /// <summary>
        /// Each digit has an up and a down command. The number in the name is the digit's power of
        /// ten: Sec2 is hundreds, Sec1 tens and Sec0 ones of the stored focus time.
        /// SelectedFunctionReference shows that value in tenths of a second.
        /// </summary>
        public ICommand FocusSec2UpCommand { get; set; }
        public ICommand FocusSec2DownCommand { get; set; }
        public ICommand FocusSec1UpCommand { get; set; }
        public ICommand FocusSec1DownCommand { get; set; }
        public ICommand FocusSec0UpCommand { get; set; }
        public ICommand FocusSec0DownCommand { get; set; }

        public ICommand IrisAngleUpCommand { get; set; }
        public ICommand IrisAngleDownCommand { get; set; }


        /// <summary>
        /// Same digit layout as the focus time commands, for the iris drive time.
        /// </summary>
        public ICommand IrisSec2UpCommand { get; set; }
        public ICommand IrisSec2DownCommand { get; set; }
        public ICommand IrisSec1UpCommand { get; set; }
        public ICommand IrisSec1DownCommand { get; set; }
        public ICommand IrisSec0UpCommand { get; set; }
        public ICommand IrisSec0DownCommand { get; set; }


        /// <summary>
        /// Delay digits: 1 is the tens digit and 0 the ones digit of a two-digit value.
        /// </summary>
        public ICommand FocusDelay1UpCommand { get; set; }
        public ICommand FocusDelay1DownCommand { get; set; }
        public ICommand FocusDelay0UpCommand { get; set; }
        public ICommand FocusDelay0DownCommand { get; set; }

        public ICommand IrisDelay1UpCommand { get; set; }
        public ICommand IrisDelay1DownCommand { get; set; }
        public ICommand IrisDelay0UpCommand { get; set; }
        public ICommand IrisDelay0DownCommand { get; set; }

        /// <summary>
        /// Four-digit counts: 3 is the thousands digit, down to 0 for the ones digit.
        /// </summary>
        public ICommand SkipCount3UpCommand { get; set; }
        public ICommand SkipCount3DownCommand { get; set; }
        public ICommand SkipCount2UpCommand { get; set; }
        public ICommand SkipCount2DownCommand { get; set; }
        public ICommand SkipCount1UpCommand { get; set; }
        public ICommand SkipCount1DownCommand { get; set; }
        public ICommand SkipCount0UpCommand { get; set; }
        public ICommand SkipCount0DownCommand { get; set; }

        /// <summary>
        /// Move count commands use the same digit layout. Their down commands also keep the total
        /// count above zero.
        /// </summary>
        public ICommand MoveCount3UpCommand { get; set; }
        public ICommand MoveCount3DownCommand { get; set; }
        public ICommand MoveCount2UpCommand { get; set; }
        public ICommand MoveCount2DownCommand { get; set; }
        public ICommand MoveCount1UpCommand { get; set; }
        public ICommand MoveCount1DownCommand { get; set; }
        public ICommand MoveCount0UpCommand { get; set; }
        public ICommand MoveCount0DownCommand { get; set; }

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="swid">Switch ID (0-3)</param>
        /// <param name="model">Setting Model</param>
        /// <param name="parent">Lens Setting View Model</param>
        public ButtonSelectViewModel(int swid, ButtonSettingModel model, LensSettingViewModel parent)
        {
            // Model is assigned first because the AF limit view models built below take
            // Model.AFLimit.
            Model = model;
            // Going through the property setter also raises SwitchId and CustomButtonImage
            // notifications and clears the icon cache.
            SwitchId = swid;
            lensSetting = parent;
            // The list gets its data when Reload calls its Load method.
            buttonFunctionList = new ButtonFunctionListModel();

            // Three AF limit entries, indexes 0 to 2, all built for this switch on the same
            // Model.AFLimit object.
            AFLimit1 = new AFLimitPosViewModel(swid, 0, Model.AFLimit);
            AFLimit2 = new AFLimitPosViewModel(swid, 1, Model.AFLimit);
            AFLimit3 = new AFLimitPosViewModel(swid, 2, Model.AFLimit);

            // Every command here is created with a can-execute delegate that returns true. Buttons
            // therefore stay enabled, and the 0 to 9 limits are enforced by the step helpers
            // instead.
            SelectFunctionCommand = CreateCommand(v =>
            {
                AppViewModel.Current.Popup.Show(PopupId.FunctionSelect, SwitchId);
            }, v =>
            {
                return true;
            });


            // The hundreds digit steps up through UpNumberSec2, which also caps it at BasicInfo's
            // MaxSec2. The other digits use the plain 0 to 9 step.
            FocusSec2UpCommand = CreateCommand(v =>
            {
                FocusSec2 = UpNumberSec2(FocusSec2);
            }, v =>
            {
                return true;
            });
            // Down steps stop at 0. Assigning the property sends the newly composed value to the
            // lens rather than changing the model directly.
            FocusSec2DownCommand = CreateCommand(v =>
            {
                FocusSec2 = DownNumberSec(FocusSec2);
            }, v =>
            {
                return true;
            });

            FocusSec1UpCommand = CreateCommand(v =>
            {
                FocusSec1 = UpNumberSec(FocusSec1);
            }, v =>
            {
                return true;
            });
            FocusSec1DownCommand = CreateCommand(v =>
            {
                FocusSec1 = DownNumberSec(FocusSec1);
            }, v =>
            {
                return true;
            });

            FocusSec0UpCommand = CreateCommand(v =>
            {
                FocusSec0 = UpNumberSec(FocusSec0);
            }, v =>
            {
                return true;
            });
            FocusSec0DownCommand = CreateCommand(v =>
            {
                FocusSec0 = DownNumberSec(FocusSec0);
            }, v =>
            {
                return true;
            });



            // The iris hundreds digit uses the same MaxSec2 cap as the focus time.
            IrisSec2UpCommand = CreateCommand(v =>
            {
                IrisSec2 = UpNumberSec2(IrisSec2);
            }, v =>
            {
                return true;
            });
            IrisSec2DownCommand = CreateCommand(v =>
            {
                IrisSec2 = DownNumberSec(IrisSec2);
            }, v =>
            {
                return true;
            });

            IrisSec1UpCommand = CreateCommand(v =>
            {
                IrisSec1 = UpNumberSec(IrisSec1);
            }, v =>
            {
                return true;
            });
            IrisSec1DownCommand = CreateCommand(v =>
            {
                IrisSec1 = DownNumberSec(IrisSec1);
            }, v =>
            {
                return true;
            });

            IrisSec0UpCommand = CreateCommand(v =>
            {
                IrisSec0 = UpNumberSec(IrisSec0);
            }, v =>
            {
                return true;
            });
            IrisSec0DownCommand = CreateCommand(v =>
            {
                IrisSec0 = DownNumberSec(IrisSec0);
            }, v =>
            {
                return true;
            });



            // Both delay digits step within 0 to 9, with no further cap.
            FocusDelay1UpCommand = CreateCommand(v =>
            {
                FocusDelay1 = UpNumberSec(FocusDelay1);
            }, v =>
            {
                return true;
            });
            FocusDelay1DownCommand = CreateCommand(v =>
            {
                FocusDelay1 = DownNumberSec(FocusDelay1);
            }, v =>
            {
                return true;
            });

            FocusDelay0UpCommand = CreateCommand(v =>
            {
                FocusDelay0 = UpNumberSec(FocusDelay0);
            }, v =>
            {
                return true;
            });
            FocusDelay0DownCommand = CreateCommand(v =>
            {
                FocusDelay0 = DownNumberSec(FocusDelay0);
            }, v =>
            {
                return true;
            });



            IrisDelay1UpCommand = CreateCommand(v =>
            {
                IrisDelay1 = UpNumberSec(IrisDelay1);
            }, v =>
            {
                return true;
            });
            IrisDelay1DownCommand = CreateCommand(v =>
            {
                IrisDelay1 = DownNumberSec(IrisDelay1);
            }, v =>
            {
                return true;
            });

            IrisDelay0UpCommand = CreateCommand(v =>
            {
                IrisDelay0 = UpNumberSec(IrisDelay0);
            }, v =>
            {
                return true;
            });
            IrisDelay0DownCommand = CreateCommand(v =>
            {
                IrisDelay0 = DownNumberSec(IrisDelay0);
            }, v =>
            {
                return true;
            });



            // Skip count digits each step within 0 to 9. There is no lower bound on the total, so
            // a count of 0000 can be sent.
            SkipCount3UpCommand = CreateCommand(v =>
            {
                SkipCount3 = UpNumberSec(SkipCount3);
            }, v =>
            {
                return true;
            });
            SkipCount3DownCommand = CreateCommand(v =>
            {
                SkipCount3 = DownNumberSec(SkipCount3);
            }, v =>
            {
                return true;
            });

            SkipCount2UpCommand = CreateCommand(v =>
            {
                SkipCount2 = UpNumberSec(SkipCount2);
            }, v =>
            {
                return true;
            });
            SkipCount2DownCommand = CreateCommand(v =>
            {
                SkipCount2 = DownNumberSec(SkipCount2);
            }, v =>
            {
                return true;
            });

            SkipCount1UpCommand = CreateCommand(v =>
            {
                SkipCount1 = UpNumberSec(SkipCount1);
            }, v =>
            {
                return true;
            });
            SkipCount1DownCommand = CreateCommand(v =>
            {
                SkipCount1 = DownNumberSec(SkipCount1);
            }, v =>
            {
                return true;
            });

            SkipCount0UpCommand = CreateCommand(v =>
            {
                SkipCount0 = UpNumberSec(SkipCount0);
            }, v =>
            {
                return true;
            });
            SkipCount0DownCommand = CreateCommand(v =>
            {
                SkipCount0 = DownNumberSec(SkipCount0);
            }, v =>
            {
                return true;
            });



            // Up steps need no zero check, because they can only raise the total.
            MoveCount3UpCommand = CreateCommand(v =>
            {
                MoveCount3 = UpNumberSec(MoveCount3);
            }, v =>
            {
                return true;
            });
            // After a move count digit is lowered, CheckMoveCountNot0 lifts an all-zero count back
            // to 1.
            MoveCount3DownCommand = CreateCommand(v =>
            {
                MoveCount3 = DownNumberSec(MoveCount3);
                CheckMoveCountNot0();
            }, v =>
            {
                return true;
            });

            MoveCount2UpCommand = CreateCommand(v =>
            {
                MoveCount2 = UpNumberSec(MoveCount2);
            }, v =>
            {
                return true;
            });
            MoveCount2DownCommand = CreateCommand(v =>
            {
                MoveCount2 = DownNumberSec(MoveCount2);
                CheckMoveCountNot0();
            }, v =>
            {
                return true;
            });

            MoveCount1UpCommand = CreateCommand(v =>
            {
                MoveCount1 = UpNumberSec(MoveCount1);
            }, v =>
            {
                return true;
            });
            MoveCount1DownCommand = CreateCommand(v =>
            {
                MoveCount1 = DownNumberSec(MoveCount1);
                CheckMoveCountNot0();
            }, v =>
            {
                return true;
            });

            MoveCount0UpCommand = CreateCommand(v =>
            {
                MoveCount0 = UpNumberSec(MoveCount0);
            }, v =>
            {
                return true;
            });
            MoveCount0DownCommand = CreateCommand(v =>
            {
                MoveCount0 = DownNumberSec(MoveCount0);
                CheckMoveCountNot0();
            }, v =>
            {
                return true;
            });

        }

        /// <summary>
        /// Steps a hundreds digit up by one unless it is already at 9 or at
        /// BasicInfoViewModel.Current.MaxSec2, whichever is lower. For example, with MaxSec2 = 3
        /// the value 2 becomes 3, and 3 stays 3.
        /// </summary>
        private int UpNumberSec2(int val)
        {
            if (val < 9 && val < BasicInfoViewModel.Current.MaxSec2)
            {
                val += 1;
            }
            return val;
        }
        /// <summary>
        /// Steps a digit up by one and stops at 9: 8 becomes 9, and 9 stays 9.
        /// </summary>
        private int UpNumberSec(int val)
        {
            if (val < 9)
            {
                val += 1;
            }
            return val;
        }
        /// <summary>
        /// Steps a digit down by one and stops at 0, so the digit never goes negative.
        /// </summary>
        private int DownNumberSec(int val)
        {
            if (val > 0)
            {
                val -= 1;
            }
            return val;
        }

        /// <summary>
        /// Keeps the move count from being zero after a down step.
        /// </summary>
        private void CheckMoveCountNot0()
        {
            // Recomposes the four digits the same way updateMoveCount does: digits 0, 1, 0, 0 give
            // 100.
            int counter = MoveCount3 * 1000 + MoveCount2 * 100 + MoveCount1 * 10 + MoveCount0;
            if (counter == 0)
            {
                // Assigning the ones digit sends 0001 to the lens through the MoveCount0 setter,
                // so a total of 0 becomes 1.
                MoveCount0 = 1;
            }
        }


        /// <summary>
        /// Reloads the function list and the three AF limit entries. It also drops the cached icon
        /// so the next get rebuilds it, picking up any change in CustomSwitchStateCount.
        /// </summary>
        public void Reload()
        {
            buttonFunctionList.Load();

            AFLimit1.Reload();
            AFLimit2.Reload();
            AFLimit3.Reload();

            customButtonImage = null;
            RaisePropertyChanged("CustomButtonImage");
        }

        /// <summary>
        /// Brings the view in line with Model after it has been filled. It picks the matching
        /// function entry and raises every property the view binds to, including the per-step and
        /// per-angle names.
        /// </summary>
        public void Update()
        {
            // Matches by Value; the first match wins if the list holds duplicates. No match leaves
            // selectedFunction null, so all Selected* texts become empty and every
            // function-dependent group hides.
            IEnumerable<ButtonItemModel> selected = buttonFunctionList.Where(x => x.Value == Model.Function);
            if (selected != null && selected.Count() >= 1)
            {
                selectedFunction = selected.First();
            }
            else
            {
                selectedFunction = null;
            }


            // speed
            RaisePropertyChanged("Speed");
            RaisePropertyChanged("SpeedLabel");
            RaisePropertyChanged("SpeedMaximum");
            // Per-step property names are built from the index, from IsSelectSpeed0 up to
            // IsSelectSpeed(N-1) where N is FocusSpeedMax. For N = 5 that covers indexes 0 to 4.
            for (int i = 0; i < AppViewModel.Current.BasicInfo.FocusSpeedMax; ++i)
            {
                RaisePropertyChanged("IsSelectSpeed" + i.ToString());
                RaisePropertyChanged("Speed" + i.ToString() + "Visibility");
            }


            RaisePropertyChanged("IrisAngle");
            // Raises IsSelectIrisAngle_45 through IsSelectIrisAngle_90, whose names are built from
            // IrisAngleList, together with the four per-angle visibilities.
            for (int i = 0; i < IrisAngleList.Length; ++i)
            {
                RaisePropertyChanged("IsSelectIrisAngle_" + IrisAngleList[i]);

                RaisePropertyChanged("IrisAngle_45_SettingVisibility");
                RaisePropertyChanged("IrisAngle_60_SettingVisibility");
                RaisePropertyChanged("IrisAngle_75_SettingVisibility");
                RaisePropertyChanged("IrisAngle_90_SettingVisibility");
            }


            RaisePropertyChanged("FocusSec2");
            RaisePropertyChanged("FocusSec1");
            RaisePropertyChanged("FocusSec0");

            RaisePropertyChanged("IrisSec2");
            RaisePropertyChanged("IrisSec1");
            RaisePropertyChanged("IrisSec0");

            RaisePropertyChanged("FocusDelay1");
            RaisePropertyChanged("FocusDelay0");
            RaisePropertyChanged("IrisDelay1");
            RaisePropertyChanged("IrisDelay0");


            RaisePropertyChanged("SkipCount3");
            RaisePropertyChanged("SkipCount2");
            RaisePropertyChanged("SkipCount1");
            RaisePropertyChanged("SkipCount0");


            RaisePropertyChanged("MoveCount3");
            RaisePropertyChanged("MoveCount2");
            RaisePropertyChanged("MoveCount1");
            RaisePropertyChanged("MoveCount0");

            // The AF limit entries refresh their own properties before AllPropertyChange. That
            // matters because SelectedFunctionReference reads the labels of CurrentAFLimit.
            AFLimit1.Update();
            AFLimit2.Update();
            AFLimit3.Update();

            AllPropertyChange();
        }
        /// <summary>
        /// Lets other code refresh only the summary text, which depends on speed, AF limit, time
        /// and count values as well as the function.
        /// </summary>
        public void UpdateSelectedFunctionReference()
        {
           RaisePropertyChanged("SelectedFunctionReference");
        }


        /// <summary>
        /// Raises every property that depends on selectedFunction or on the icon cache. Update and
        /// the SelectedFunction setter both call it.
        /// </summary>
        private void AllPropertyChange()
        {
            RaisePropertyChanged("CustomButtonImage");

            RaisePropertyChanged("SelectedFunction");
            RaisePropertyChanged("SelectedFunctionReference");

            RaisePropertyChanged("TimeVisibility");
            RaisePropertyChanged("SpeedVisibility");
            RaisePropertyChanged("AFLimitVisibility");
            RaisePropertyChanged("TimeLapseVisibility");
            RaisePropertyChanged("IrisAngleSettingVisibility");
            RaisePropertyChanged("IrisTimeVisibility");
            RaisePropertyChanged("TimeDelayVisibility");
            RaisePropertyChanged("IrisTimeDelayVisibility");

            RaisePropertyChanged("OperationLongPressVisibility");
            RaisePropertyChanged("OperationAFLimitLongPressVisibility");
            RaisePropertyChanged("OperationClickVisibility");
            RaisePropertyChanged("OperationAFLimitClickVisibility");

            RaisePropertyChanged("SelectedExplanation");
            RaisePropertyChanged("SelectedDescription");
            RaisePropertyChanged("SelectedLabel1");
            RaisePropertyChanged("SelectedLabel2");
            RaisePropertyChanged("SelectedLabel3");
            RaisePropertyChanged("SelectedLabel4");
            RaisePropertyChanged("SelectedDescription1");
            RaisePropertyChanged("SelectedDescription2");
            RaisePropertyChanged("SelectedDescription3");
            RaisePropertyChanged("SelectedDescription4");

            RaisePropertyChanged("SelectedDescriptionVisibility");
            RaisePropertyChanged("SelectedDescription1Visibility");
            RaisePropertyChanged("SelectedDescription2Visibility");
            RaisePropertyChanged("SelectedDescription3Visibility");
            RaisePropertyChanged("SelectedDescription4Visibility");
        }

        /// <summary>
        /// Lens address of this slot's function byte: 80 + SwitchId, so switch 2 uses 82. Settings
        /// written as a single byte are spaced one address apart per switch.
        /// </summary>
        private byte E2P_FUNCTION_OFFSET
        {
            get { return (byte)(80 + SwitchId); }
        }
        /// <summary>
        /// Values written as ushort are spaced two addresses apart per switch. For example, the
        /// drive time for switch 2 sits at 32 + 2*2 = 36, and the one for switch 3 at 38.
        /// </summary>
        private byte E2P_DRIVETIME_OFFSET
        {
            get { return (byte)(32 + SwitchId * 2); }
        }
        private byte E2P_SPEED_OFFSET
        {
            // Speed byte at 96 + SwitchId.
            get { return (byte)(96 + SwitchId); }
        }
        /// <summary>
        /// Iris angle byte at 5 + SwitchId.
        /// </summary>
        private byte E2P_IRISANGLE_OFFSET
        {
            get { return (byte)(5 + SwitchId); }
        }
        /// <summary>
        /// Iris drive time at 40 + 2*SwitchId.
        /// </summary>
        private byte E2P_IRISDRIVETIME_OFFSET
        {
            get { return (byte)(40 + SwitchId * 2); }
        }
        /// <summary>
        /// Focus delay at 48 + 2*SwitchId.
        /// </summary>
        private byte E2P_DRIVDELAYTIME_OFFSET
        {
            get { return (byte)(48 + SwitchId * 2); }
        }
        /// <summary>
        /// Iris delay at 56 + 2*SwitchId.
        /// </summary>
        private byte E2P_IRISDELAYTIME_OFFSET
        {
            get { return (byte)(56 + SwitchId * 2); }
        }
        /// <summary>
        /// Skip count at 84 + 2*SwitchId; switches 0 to 3 give 84, 86, 88 and 90.
        /// </summary>
        private byte E2P_SKIPCOUNT_OFFSET
        {
            get { return (byte)(84 + SwitchId * 2); }
        }
        /// <summary>
        /// Move count at 92 + 2*SwitchId; switches 0 to 3 give 92 to 98.
        /// </summary>
        private byte E2P_MOVECOUNT_OFFSET
        {
            get { return (byte)(92 + SwitchId * 2); }
        }
        /// <summary>
        /// Shot number at 100 + 2*SwitchId. Both count updates write 0 here.
        /// </summary>
        private byte E2P_SHOTNUMBER_OFFSET
        {
            get { return (byte)(100 + SwitchId * 2); }
        }


        /// <summary>
        /// Speed labels indexed by Model.FocusSpeed. SpeedLabel returns an empty string for index
        /// 10 and above.
        /// </summary>
        static readonly string[] SpeedList =
        {
            Resources.ButtonSelect_Speed0,
            Resources.ButtonSelect_Speed1,
            Resources.ButtonSelect_Speed2,
            Resources.ButtonSelect_Speed3,
            Resources.ButtonSelect_Speed4,
            Resources.ButtonSelect_Speed5,
            Resources.ButtonSelect_Speed6,
            Resources.ButtonSelect_Speed7,
            Resources.ButtonSelect_Speed8,
            Resources.ButtonSelect_Speed9,
        };
        /// <summary>
        /// Angle names in index order. Index i matches the i passed to CheckIrisAngle, so index 2
        /// is 75.
        /// </summary>
        static readonly string[] IrisAngleList =
        {
            "45",
            "60",
            "75",
            "90",
        };


        #region Properties

        /// <summary>
        /// Setting the id also invalidates the cached icon, because the chosen image depends on it.
        /// </summary>
        public int SwitchId
        {
            get
            {
                return switchId;
            }
            set
            {
                switchId = value;
                RaisePropertyChanged("SwitchId");
                customButtonImage = null;
                RaisePropertyChanged("CustomButtonImage");
            }
        }

        /// <summary>
        /// Built on the first get and then cached. Which images exist depends on
        /// CustomSwitchStateCount: with 2 states ids 0 to 2 map to images, with any other count ids
        /// 0 to 3 do.
        /// </summary>
        public BitmapImage CustomButtonImage
        {
            get
            {
                if (customButtonImage == null)
                {
                    BitmapImage image = null;

                    // With two states, id 0 is the custom button and ids 1 and 2 are the upper and
                    // lower switch positions. Id 3 gets no image in this layout.
                    if (AppViewModel.Current.BasicInfo.CustomSwitchStateCount == 2)
                    {
                        switch (SwitchId)
                        {
                            case (0):
                                // Relative pack URI into the Resources folder of the
                                // LensUtility.images assembly.
                                image = new BitmapImage(new Uri("/LensUtility.images;component/Resources/icon_custom_button.png", UriKind.Relative));
                                break;
                            case (1):
                                image = new BitmapImage(new Uri("/LensUtility.images;component/Resources/icon_switch_2type_up.png", UriKind.Relative));
                                break;
                            case (2):
                                image = new BitmapImage(new Uri("/LensUtility.images;component/Resources/icon_switch_2type_low.png", UriKind.Relative));
                                break;
                        }
                    }
                    else
                    {
                        // Any other state count uses the three-position set: upper, middle and
                        // lower images for ids 1 to 3.
                        switch (SwitchId)
                        {
                            case (0):
                                image = new BitmapImage(new Uri("/LensUtility.images;component/Resources/icon_custom_button.png", UriKind.Relative));
                                break;
                            case (1):
                                image = new BitmapImage(new Uri("/LensUtility.images;component/Resources/icon_switch_3type_up.png", UriKind.Relative));
                                break;
                            case (2):
                                image = new BitmapImage(new Uri("/LensUtility.images;component/Resources/icon_switch_3type_middle.png", UriKind.Relative));
                                break;
                            case (3):
                                image = new BitmapImage(new Uri("/LensUtility.images;component/Resources/icon_switch_3type_low.png", UriKind.Relative));
                                break;
                        }
                    }
                    // An unmatched id stores null, so the lookup runs again on every get until a
                    // match exists.
                    customButtonImage = image;
                }
                return customButtonImage;
            }
        }


        /// <summary>
        /// Shortcut for bindings that reads AppViewModel.Current on every get.
        /// </summary>
        public BasicInfoViewModel BasicInfo
        {
            get
            {
                return AppViewModel.Current.BasicInfo;
            }
        }

        public LensSettingViewModel LensSetting
        {
            get
            {
                return lensSetting;
            }
        }

        /// <summary>
        /// One AF limit entry per index 0 to 2 for this switch.
        /// </summary>
        public AFLimitPosViewModel AFLimit1 { get; set; }
        public AFLimitPosViewModel AFLimit2 { get; set; }
        public AFLimitPosViewModel AFLimit3 { get; set; }

        /// <summary>
        /// Each digit property reads straight from Model. Setting one sends the whole three-digit
        /// value, taking the other two digits as Model holds them, so the getter returns the new
        /// digit only after the lens accepts the write.
        /// </summary>
        public int FocusSec2
        {
            get { return Model.FocusSec2; }
            set { updateFocusTime(value, FocusSec1, FocusSec0); }
        }
        public int FocusSec1
        {
            get { return Model.FocusSec1; }
            set { updateFocusTime(FocusSec2, value, FocusSec0); }
        }
        public int FocusSec0
        {
            get { return Model.FocusSec0; }
            set { updateFocusTime(FocusSec2, FocusSec1, value); }
        }

        /// <summary>
        /// Sends all three digits in one write, for callers that change several at once. The digits
        /// are sent as given, without the 0 to 9 stepping limits the commands apply.
        /// </summary>
        public void SetFocusTime(int focussec2, int focussec1, int focussec0)
        {
            updateFocusTime(focussec2, focussec1, focussec0);
        }

        /// <summary>
        /// Composes the digits into one number and writes it to the drive time address with a
        /// ushort write.
        /// </summary>
        private void updateFocusTime(int focussec2, int focussec1, int focussec0)
        {
            // Example: digits 1, 2, 5 give 125, which SelectedFunctionReference shows as 12 . 5
            // [s].
            uint value = (uint)(focussec2 * 100 + focussec1 * 10 + focussec0);


            // The callback runs when the lens answers. The model changes only on success, but the
            // digit notifications are raised either way, so bound controls fall back to Model's
            // values after a failure.
            LensClient.SetLensData(1, E2P_DRIVETIME_OFFSET, (ushort)value, (result, res) =>
            {
                if (result)
                {
                    Model.FocusSec2 = focussec2;
                    Model.FocusSec1 = focussec1;
                    Model.FocusSec0 = focussec0;
                }
                else
                {
                    // A failed write hands the response to the app-wide abort handling, and the
                    // model keeps its old digits.
                    AppViewModel.Current.CommunicationAbort(res);
                }

                // callback.
                if (OnChangeFocusSec != null)
                {
                    OnChangeFocusSec(result);
                }
                RaisePropertyChanged("FocusSec2");
                RaisePropertyChanged("FocusSec1");
                RaisePropertyChanged("FocusSec0");
            });

        }


        /// <summary>
        /// Same digit scheme as the focus time, written to the iris drive time address.
        /// </summary>
        public int IrisSec2
        {
            get { return Model.IrisSec2; }
            set { updateIrisTime(value, IrisSec1, IrisSec0); }
        }
        public int IrisSec1
        {
            get { return Model.IrisSec1; }
            set { updateIrisTime(IrisSec2, value, IrisSec0); }
        }
        public int IrisSec0
        {
            get { return Model.IrisSec0; }
            set { updateIrisTime(IrisSec2, IrisSec1, value); }
        }

        public void SetIrisTime(int irissec2, int irissec1, int irissec0)
        {
            updateIrisTime(irissec2, irissec1, irissec0);
        }

        private void updateIrisTime(int irissec2, int irissec1, int irissec0)
        {
            // Example: digits 0, 4, 0 give 40, shown as 4 . 0 [s].
            uint value = (uint)(irissec2 * 100 + irissec1 * 10 + irissec0);


            // Same success and failure handling as the focus time write, reported through
            // OnChangeIrisSec.
            LensClient.SetLensData(1, E2P_IRISDRIVETIME_OFFSET, (ushort)value, (result, res) =>
            {
                if (result)
                {
                    Model.IrisSec2 = irissec2;
                    Model.IrisSec1 = irissec1;
                    Model.IrisSec0 = irissec0;
                }
                else
                {
                    AppViewModel.Current.CommunicationAbort(res);
                }

                // callback.
                if (OnChangeIrisSec != null)
                {
                    OnChangeIrisSec(result);
                }
                RaisePropertyChanged("IrisSec2");
                RaisePropertyChanged("IrisSec1");
                RaisePropertyChanged("IrisSec0");
            });

        }


        /// <summary>
        /// Two-digit delay. Each setter resends both digits, taking the other one from Model.
        /// </summary>
        public int FocusDelay1
        {
            get { return Model.FocusDelay1; }
            set { SetFocusDelayTime(value, FocusDelay0); }
        }
        public int FocusDelay0
        {
            get { return Model.FocusDelay0; }
            set { SetFocusDelayTime(FocusDelay1, value); }
        }

        /// <summary>
        /// Sends both delay digits as given, without the stepping limits the commands apply.
        /// </summary>
        public void SetFocusDelayTime(int focusdelay1, int focusdelay0)
        {
            updateFocusDelayTime(focusdelay1, focusdelay0);
        }

        private void updateFocusDelayTime(int focusdelay1, int focusdelay0)
        {
            // Tens and ones: digits 0 and 3 give 3, shown as 0. 3 [s] in the summary.
            uint value = (uint)(focusdelay1 * 10 + focusdelay0);

            // Same success and failure handling as the time writes, reported through
            // OnChangeFocusDelay.
            LensClient.SetLensData(1, E2P_DRIVDELAYTIME_OFFSET, (ushort)value, (result, res) =>
            {
                if (result)
                {
                    Model.FocusDelay1 = focusdelay1;
                    Model.FocusDelay0 = focusdelay0;
                }
                else
                {
                    AppViewModel.Current.CommunicationAbort(res);
                }

                // callback.
                if (OnChangeFocusDelay != null)
                {
                    OnChangeFocusDelay(result);
                }
                RaisePropertyChanged("FocusDelay1");
                RaisePropertyChanged("FocusDelay0");
            });
        }


        /// <summary>
        /// Iris delay digits, handled the same way as the focus delay.
        /// </summary>
        public int IrisDelay1
        {
            get { return Model.IrisDelay1; }
            set { SetIrisDelayTime(value, IrisDelay0); }
        }
        public int IrisDelay0
        {
            get { return Model.IrisDelay0; }
            set { SetIrisDelayTime(IrisDelay1, value); }
        }

        public void SetIrisDelayTime(int irisdelay1, int irisdelay0)
        {
            updateIrisDelayTime(irisdelay1, irisdelay0);
        }

        private void updateIrisDelayTime(int irisdelay1, int irisdelay0)
        {
            // Same composition as the focus delay: digits 1 and 0 give 10.
            uint value = (uint)(irisdelay1 * 10 + irisdelay0);

            LensClient.SetLensData(1, E2P_IRISDELAYTIME_OFFSET, (ushort)value, (result, res) =>
            {
                if (result)
                {
                    Model.IrisDelay1 = irisdelay1;
                    Model.IrisDelay0 = irisdelay0;
                }
                else
                {
                    AppViewModel.Current.CommunicationAbort(res);
                }

                // callback.
                if (OnChangeIrisDelay != null)
                {
                    OnChangeIrisDelay(result);
                }
                RaisePropertyChanged("IrisDelay1");
                RaisePropertyChanged("IrisDelay0");
            });
        }


        /// <summary>
        /// Speed step, stored on the lens as a single byte at E2P_SPEED_OFFSET.
        /// </summary>
        public int Speed
        {
            get
            {
                return Model.FocusSpeed;
            }
            set
            {
                // The step is cast to byte. The value a control binds is 0 to SpeedMaximum.
                byte data = (byte)value;
                // Uses the overload that takes an address and a byte, unlike the ushort writes
                // that pass a leading number first.
                LensClient.SetLensData(E2P_SPEED_OFFSET, data, (result, res) =>
                {
                    if (result)
                    {
                        Model.FocusSpeed = data;
                        RaisePropertyChanged("SpeedLabel");
                        RaisePropertyChanged("SelectedFunctionReference");

                        // On success, refreshes each per-step selection flag and step property for
                        // 0 to FocusSpeedMax - 1.
                        for (int i = 0; i < AppViewModel.Current.BasicInfo.FocusSpeedMax; ++i)
                        {
                            RaisePropertyChanged("IsSelectSpeed" + i.ToString());
                            RaisePropertyChanged("Speed" + i.ToString());
                        }
                    }
                    else
                    {
                        AppViewModel.Current.CommunicationAbort(res);
                    }

                    // callback.
                    if (OnChangeSpeed != null)
                    {
                        OnChangeSpeed(result);
                    }
                    // Raised on both success and failure, so a control bound to Speed returns to
                    // Model.FocusSpeed if the lens refused the write.
                    RaisePropertyChanged("Speed");
                });
            }
        }

        /// <summary>
        /// The highest speed step the lens offers; steps run from 0.
        /// </summary>
        public int SpeedMaximum => BasicInfo.FocusSpeedMax - 1;

        /// <summary>
        /// Label text for the stored speed step, looked up in SpeedList.
        /// </summary>
        public string SpeedLabel
        {
            get
            {
                int idx = Model.FocusSpeed;
                return idx < SpeedList.Length ? SpeedList[idx] : "";
            }
        }

        /// <summary>
        /// Four digit properties that make up the skip count. Each setter resends all four digits,
        /// taking the others from Model.
        /// </summary>
        public int SkipCount3
        {
            get { return Model.SkipCount3; }
            set { updateSkipCount(value, SkipCount2, SkipCount1, SkipCount0); }
        }
        public int SkipCount2
        {
            get { return Model.SkipCount2; }
            set { updateSkipCount(SkipCount3, value, SkipCount1, SkipCount0); }
        }
        public int SkipCount1
        {
            get { return Model.SkipCount1; }
            set { updateSkipCount(SkipCount3, SkipCount2, value, SkipCount0); }
        }
        public int SkipCount0
        {
            get { return Model.SkipCount0; }
            set { updateSkipCount(SkipCount3, SkipCount2, SkipCount1, value); }
        }

        /// <summary>
        /// Sends all four skip count digits as given, without the stepping limits the commands
        /// apply.
        /// </summary>
        public void SetSkipCount(int skipcount3, int skipcount2, int skipcount1, int skipcount0)
        {
            updateSkipCount(skipcount3, skipcount2, skipcount1, skipcount0);
        }

        /// <summary>
        /// Writes the composed skip count. Right after issuing that write it also writes 0 to the
        /// shot number address and ignores the result, so every skip count change also resets the
        /// stored shot number.
        /// </summary>
        private void updateSkipCount(int skipcount3, int skipcount2, int skipcount1, int skipcount0)
        {
            // Example: digits 0, 1, 2, 0 give 120. With each digit at most 9, the largest value is
            // 9999, which fits in ushort.
            uint value = (uint)(skipcount3 * 1000 + skipcount2 * 100 + skipcount1 * 10 + skipcount0);

            LensClient.SetLensData(0, E2P_SKIPCOUNT_OFFSET, (ushort)value, (result, res) =>
            {
                if (result)
                {
                    Model.SkipCount3 = skipcount3;
                    Model.SkipCount2 = skipcount2;
                    Model.SkipCount1 = skipcount1;
                    Model.SkipCount0 = skipcount0;
                }
                else
                {
                    AppViewModel.Current.CommunicationAbort(res);
                }

                // callback.
                if (OnChangeSkipCount != null)
                {
                    OnChangeSkipCount(result);
                }
                RaisePropertyChanged("SkipCount3");
                RaisePropertyChanged("SkipCount2");
                RaisePropertyChanged("SkipCount1");
                RaisePropertyChanged("SkipCount0");
            });

            // send shot number 0
            LensClient.SetLensData(0, E2P_SHOTNUMBER_OFFSET, (ushort)0, (result, res) =>
            {
                // nop
            });
        }

        /// <summary>
        /// Four digit properties that make up the move count, resent whole on every change.
        /// </summary>
        public int MoveCount3
        {
            get { return Model.MoveCount3; }
            set { updateMoveCount(value, MoveCount2, MoveCount1, MoveCount0); }
        }
        public int MoveCount2
        {
            get { return Model.MoveCount2; }
            set { updateMoveCount(MoveCount3, value, MoveCount1, MoveCount0); }
        }
        public int MoveCount1
        {
            get { return Model.MoveCount1; }
            set { updateMoveCount(MoveCount3, MoveCount2, value, MoveCount0); }
        }
        public int MoveCount0
        {
            get { return Model.MoveCount0; }
            set { updateMoveCount(MoveCount3, MoveCount2, MoveCount1, value); }
        }

        /// <summary>
        /// Sends all four move count digits as given. Callers must keep the count non-zero
        /// themselves, because CheckMoveCountNot0 runs only from the down commands.
        /// </summary>
        public void SetMoveCount(int movecount3, int movecount2, int movecount1, int movecount0)
        {
            updateMoveCount(movecount3, movecount2, movecount1, movecount0);
        }

        /// <summary>
        /// Same write pattern as updateSkipCount, including the trailing shot number reset, at the
        /// move count address.
        /// </summary>
        private void updateMoveCount(int movecount3, int movecount2, int movecount1, int movecount0)
        {
            // Example: digits 0, 0, 0, 1 give 1, the smallest total the down commands leave.
            uint value = (uint)(movecount3 * 1000 + movecount2 * 100 + movecount1 * 10 + movecount0);

            LensClient.SetLensData(0, E2P_MOVECOUNT_OFFSET, (ushort)value, (result, res) =>
            {
                if (result)
                {
                    Model.MoveCount3 = movecount3;
                    Model.MoveCount2 = movecount2;
                    Model.MoveCount1 = movecount1;
                    Model.MoveCount0 = movecount0;

                }
                else
                {
                    AppViewModel.Current.CommunicationAbort(res);
                }

                // callback.
                if (OnChangeMoveCount != null)
                {
                    OnChangeMoveCount(result);
                }
                RaisePropertyChanged("MoveCount3");
                RaisePropertyChanged("MoveCount2");
                RaisePropertyChanged("MoveCount1");
                RaisePropertyChanged("MoveCount0");

            });

            // send shot number 0
            LensClient.SetLensData(0, E2P_SHOTNUMBER_OFFSET, (ushort)0, (result, res) =>
            {
                // nop
            });
        }

        /// <summary>
        /// Function list exposed so the view and the selection popup can show the available
        /// entries.
        /// </summary>
        public ButtonFunctionListModel ButtonFunctionList
        {
            get
            {
                return buttonFunctionList;
            }
        }

        /// <summary>
        /// The getter returns AFLimit1, and the setter replaces AFLimit1.
        /// </summary>
        public AFLimitPosViewModel CurrentAFLimit
        {
            get
            {
                return AFLimit1;
            }
            set
            {
                AFLimit1 = value;
            }
        }

        /// <summary>
        /// Setting a function writes its value byte to the lens. Null only clears the local
        /// selection: nothing is sent and no notification is raised.
        /// </summary>
        public ButtonItemModel SelectedFunction
        {
            get
            {
                return selectedFunction;
            }
            set
            {
                if (value == null)
                {
                    selectedFunction = null;
                    return;
                }

                // value.Value is cast to byte for the write. selectedFunction and Model.Function
                // change only if the lens accepts it.
                LensClient.SetLensData(E2P_FUNCTION_OFFSET, (byte)value.Value, (result, res) =>
                {
                    if (result)
                    {
                        selectedFunction = value;
                        Model.Function = (value != null) ? value.Value : ButtonFunc.NONE;
                    }
                    else
                    {
                        AppViewModel.Current.CommunicationAbort(res);
                    }

                    // callback.
                    if (OnChangeButtonFunction != null)
                    {
                        OnChangeButtonFunction(result);
                    }
                });

                // These refreshes follow the write request, and the AF limit entries then
                // recompute their own visibility.
                AllPropertyChange();
                AFLimit1.UpdateVisibility();
                AFLimit2.UpdateVisibility();
                AFLimit3.UpdateVisibility();
            }
        }


        /// <summary>
        /// Summary line for the slot. It starts with the function name and adds a segment for each
        /// setting group that is visible for the selected function, separated by slashes. It is
        /// empty when nothing is selected.
        /// </summary>
        public string SelectedFunctionReference
        {
            get
            {
                if (SelectedFunction == null) return "";
                string detail = SelectedFunction.Name;

                // On Nikon Z mounts, a tag marks which focus hold variant applies.
                if (AppViewModel.Current.BasicInfo.MountType == MountType.NikonZ)
                {
                    if (OperationFocusHoldVisibility == Visibility.Visible)
                    {
                        detail += " (L-Fn)";
                    }
                    if (OperationFocusHold2Visibility == Visibility.Visible)
                    {
                        detail += " (L-Fn2)";
                    }
                }

                // speed
                if (SpeedVisibility == Visibility.Visible)
                {
                    // The speed segment uses SpeedLabel, so a step without a label adds an empty
                    // value.
                    detail += "  / " + Resources.Home_FocusSpeed + ": " + SpeedLabel;
                }
                // af limit
                if (AFLimitVisibility == Visibility.Visible)
                {
                    // The AF limit range comes from CurrentAFLimit, which is AFLimit1.
                    detail += "  / " + CurrentAFLimit.ModLimitLabel + " - " + CurrentAFLimit.InfLimitLabel;
                }
                // click option
                if (OperationClickVisibility == Visibility.Visible)
                {
                    detail += "  / " + Resources.ButtonSelect_LabelClick;
                }
                if (OperationAFLimitClickVisibility == Visibility.Visible)
                {
                    detail += "  / " + Resources.ButtonSelect_LabelAFLimitClick;
                }
                if (OperationLongPressVisibility == Visibility.Visible)
                {
                    detail += "  / " + Resources.ButtonSelect_LabelLongClick;
                }
                if (OperationAFLimitLongPressVisibility == Visibility.Visible)
                {
                    detail += "  / " + Resources.ButtonSelect_LabelAFLimitLongClick;
                }
                if (OperationWhilePressVisibility == Visibility.Visible)
                {
                    detail += "  / " + Resources.ButtonSelect_LabelWhilePress;
                }
                if (OperationWhileReleaseVisibility == Visibility.Visible)
                {
                    detail += "  / " + Resources.ButtonSelect_LabelWhileRelease;
                }
                // time
                if (TimeVisibility == Visibility.Visible)
                {
                    if (TimeDelayVisibility == Visibility.Visible)
                    {
                        // The hundreds and tens digits form the whole seconds and the ones digit
                        // the tenth: 1, 2, 5 give 12 . 5 [s]. The delay follows as its tens digit,
                        // a point, then its ones digit.
                        detail += "  / " + Resources.Home_FocusTime + ": " + (FocusSec2 * 10 + FocusSec1).ToString() + " . "
                                + FocusSec0.ToString() + " [s]" + " / " + Resources.Home_DelaySetting + "： " 
                                + FocusDelay1.ToString() + ". " + FocusDelay0.ToString() + " [s]";
                    }
                    else
                    {
                        detail += "  / " + Resources.Home_FocusTime + ": " + (FocusSec2 * 10 + FocusSec1).ToString() + " . "
                                + FocusSec0.ToString() + " [s]";
                    }
                }
                // iris time
                if (IrisTimeVisibility == Visibility.Visible)
                {
                    if (IrisTimeDelayVisibility == Visibility.Visible)
                    {
                        // The iris time is formatted the same way from the iris digits, with its
                        // delay appended when the delay group is visible.
                        detail += "  / " + Resources.Home_FocusTime + ": " + (IrisSec2 * 10 + IrisSec1).ToString() + " . "
                                + IrisSec0.ToString() + " [s]" + "  /" + Resources.Home_DelaySetting + "： " 
                                + IrisDelay1.ToString() + " . " + IrisDelay0.ToString() + " [s]" ;
                    }
                    else
                    {
                        detail += "  / " + Resources.Home_FocusTime + ": " + (IrisSec2 * 10 + IrisSec1).ToString() + " . "
                                + IrisSec0.ToString() + " [s]";
                    }
                }
                // time lapse
                if (TimeLapseVisibility == Visibility.Visible && AppSupports.timeLapse)
                {
                    // Shown only when AppSupports.timeLapse is set. The digits are joined as text,
                    // so leading zeros stay: 0, 1, 2, 0 shows as 0120.
                    detail += " / " + Resources.Home_SkipCount + ": "
                              + SkipCount3.ToString()
                              + SkipCount2.ToString()
                              + SkipCount1.ToString()
                              + SkipCount0.ToString()
                              + " / " + Resources.Home_MoveCount + ": "
                              + MoveCount3.ToString()
                              + MoveCount2.ToString()
                              + MoveCount1.ToString()
                              + MoveCount0.ToString();

                }
                return detail;
            }
        }

        /// <summary>
        /// Each Selected* text returns an empty string when no function is selected, so the
        /// visibility checks below treat that case as empty.
        /// </summary>
        public string SelectedExplanation
        {
            get
            {
                return selectedFunction != null ? selectedFunction.Explanation : "";
            }
        }
        public string SelectedDescription
        {
            get
            {
                return selectedFunction != null ? selectedFunction.Description : "";
            }
        }
        public string SelectedLabel1
        {
            get
            {
                return selectedFunction != null ? selectedFunction.Label1 : "";
            }
        }
        public string SelectedLabel2
        {
            get
            {
                return selectedFunction != null ? selectedFunction.Label2 : "";
            }
        }
        public string SelectedLabel3
        {
            get
            {
                return selectedFunction != null ? selectedFunction.Label3 : "";
            }
        }
        public string SelectedLabel4
        {
            get
            {
                return selectedFunction != null ? selectedFunction.Label4 : "";
            }
        }
        public string SelectedDescription1
        {
            get
            {
                return selectedFunction != null ? selectedFunction.Description1 : "";
            }
        }
        public string SelectedDescription2
        {
            get
            {
                return selectedFunction != null ? selectedFunction.Description2 : "";
            }
        }
        public string SelectedDescription3
        {
            get
            {
                return selectedFunction != null ? selectedFunction.Description3 : "";
            }
        }
        public string SelectedDescription4
        {
            get
            {
                return selectedFunction != null ? selectedFunction.Description4 : "";
            }
        }
        /// <summary>
        /// Visible when the selected function has a non-empty description.
        /// </summary>
        public Visibility SelectedDescriptionVisibility
        {
            get
            {
                return ToVisibility(SelectedDescription != null && SelectedDescription != "");
            }
        }
        /// <summary>
        /// Each numbered row is shown when either its label or its description is non-empty.
        /// </summary>
        public Visibility SelectedDescription1Visibility
        {
            get
            {
                return ToVisibility((SelectedLabel1 != null && SelectedLabel1 != "") 
                                    || (SelectedDescription1 != null && SelectedDescription1 != ""));
            }
        }
        public Visibility SelectedDescription2Visibility
        {
            get
            {
                return ToVisibility((SelectedLabel2 != null && SelectedLabel2 != "")
                                    || (SelectedDescription2 != null && SelectedDescription2 != ""));
            }
        }
        public Visibility SelectedDescription3Visibility
        {
            get
            {
                return ToVisibility((SelectedLabel3 != null && SelectedLabel3 != "")
                                    || (SelectedDescription3 != null && SelectedDescription3 != ""));
            }
        }
        public Visibility SelectedDescription4Visibility
        {
            get
            {
                return ToVisibility((SelectedLabel4 != null && SelectedLabel4 != "")
                                    || (SelectedDescription4 != null && SelectedDescription4 != ""));
            }
        }

        /// <summary>
        /// Speed applies to the two untimed focus functions.
        /// </summary>
        public Visibility SpeedVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                    (selectedFunction.Value == ButtonFunc.FOCUS_PRESET
                                    || selectedFunction.Value == ButtonFunc.AB_FOCUS));
            }
        }
        /// <summary>
        /// Drive time applies to the two timed focus functions.
        /// </summary>
        public Visibility TimeVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                        (selectedFunction.Value == ButtonFunc.FOCUS_PRESET_TIME
                                        || selectedFunction.Value == ButtonFunc.AB_FOCUS_TIME));
            }
        }
        /// <summary>
        /// Any of the four AF limit functions shows the AF limit range.
        /// </summary>
        public Visibility AFLimitVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                        (selectedFunction.Value == ButtonFunc.AFLIMIT_WHILE_PRESS
                                        || selectedFunction.Value == ButtonFunc.AFLIMIT_WHILE_RELEASE
                                        || selectedFunction.Value == ButtonFunc.AFLIMIT_LONG_PRESS
                                        || selectedFunction.Value == ButtonFunc.AFLIMIT_CLICK));
            }
        }
        /// <summary>
        /// Iris drive time applies to the two timed iris functions.
        /// </summary>
        public Visibility IrisTimeVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                        (selectedFunction.Value == ButtonFunc.IRIS_PRESET_TIME
                                        || selectedFunction.Value == ButtonFunc.AB_IRIS_TIME));
            }
        }
        /// <summary>
        /// Click hint for the click variants of the switch, limit, lock, response and ring stopper
        /// functions.
        /// </summary>
        public Visibility OperationClickVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                        (selectedFunction.Value == ButtonFunc.AFMF_SWITCH_CLICK
                                        || selectedFunction.Value == ButtonFunc.RING_SWITCH_CLICK
                                        || selectedFunction.Value == ButtonFunc.MFLIMIT_CLICK
                                        || selectedFunction.Value == ButtonFunc.INF_LOCK_CLICK
                                        || selectedFunction.Value == ButtonFunc.INF_LOCK_CLICK
                                        || selectedFunction.Value == ButtonFunc.MF_RESPONSE_SWITCH_CLICK
                                        || selectedFunction.Value == ButtonFunc.RINGSTOPPER_CLICK));
            }
        }
        /// <summary>
        /// AF limit click variant only.
        /// </summary>
        public Visibility OperationAFLimitClickVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                        selectedFunction.Value == ButtonFunc.AFLIMIT_CLICK);
            }
        }
        /// <summary>
        /// Long press hint for the long press variants of the same function groups as the click
        /// hint.
        /// </summary>
        public Visibility OperationLongPressVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                        (selectedFunction.Value == ButtonFunc.AFMF_SWITCH_LONG_PRESS
                                        || selectedFunction.Value == ButtonFunc.RING_SWITCH_LONG_PRESS
                                        || selectedFunction.Value == ButtonFunc.MFLIMIT_LONG_PRESS
                                        || selectedFunction.Value == ButtonFunc.INF_LOCK_LONG_PRESS
                                        || selectedFunction.Value == ButtonFunc.INF_LOCK_LONG_PRESS
                                        || selectedFunction.Value == ButtonFunc.MF_RESPONSE_SWITCH_LONG_PRESS
                                        || selectedFunction.Value == ButtonFunc.RINGSTOPPER_LONG_PRESS));
            }
        }
        public Visibility OperationAFLimitLongPressVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                        selectedFunction.Value == ButtonFunc.AFLIMIT_LONG_PRESS);
            }
        }
        /// <summary>
        /// The while-press and while-release hints each match one AF limit function.
        /// </summary>
        public Visibility OperationWhilePressVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                        selectedFunction.Value == ButtonFunc.AFLIMIT_WHILE_PRESS);
            }
        }
        public Visibility OperationWhileReleaseVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                        selectedFunction.Value == ButtonFunc.AFLIMIT_WHILE_RELEASE);
            }
        }
        /// <summary>
        /// Both focus-hold options also require that BasicInfo supports FOCUS_HOLD2.
        /// </summary>
        public Visibility OperationFocusHoldVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                        AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction((int)ButtonFunc.FOCUS_HOLD2) &&
                                        selectedFunction.Value == ButtonFunc.FOCUS_HOLD);
            }
        }
        public Visibility OperationFocusHold2Visibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                        AppViewModel.Current.BasicInfo.isSupport_CustomButtonFunction((int)ButtonFunc.FOCUS_HOLD2) &&
                                        selectedFunction.Value == ButtonFunc.FOCUS_HOLD2);
            }
        }
        /// <summary>
        /// Iris angle options apply to the ring switch and ring stopper functions, and only when
        /// the lens reports support for setting the MF ring iris angle.
        /// </summary>
        public Visibility IrisAngleSettingVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                       (BasicInfoViewModel.Current.isSupport_SettingMFRingIrisAngle() &&
                                        (selectedFunction.Value == ButtonFunc.RING_SWITCH_CLICK
                                         || selectedFunction.Value == ButtonFunc.RING_SWITCH_LONG_PRESS
                                         || selectedFunction.Value == ButtonFunc.RINGSTOPPER_CLICK
                                         || selectedFunction.Value == ButtonFunc.RINGSTOPPER_LONG_PRESS)));
            }
        }
        /// <summary>
        /// Time lapse counts apply only to the time lapse long press function.
        /// </summary>
        public Visibility TimeLapseVisibility
        {
            get
            {
                return ToVisibility(selectedFunction != null &&
                                        (selectedFunction.Value == ButtonFunc.TIMELAPSE_LONG_PRESS));
            }
        }
        /// <summary>
        /// The delay fields need both the timed focus function and lens support for the delay
        /// setting.
        /// </summary>
        public Visibility TimeDelayVisibility
        {
            get
            {
                return ToVisibility(TimeVisibility == Visibility.Visible && AppViewModel.Current.BasicInfo.isSupport_SettingDelaySetting());
            }
        }
        /// <summary>
        /// Same rule for the iris delay fields, tied to the timed iris functions.
        /// </summary>
        public Visibility IrisTimeDelayVisibility
        {
            get
            {
                return ToVisibility(IrisTimeVisibility == Visibility.Visible && AppViewModel.Current.BasicInfo.isSupport_SettingDelaySetting());
            }
        }
        /// <summary>
        /// Each angle option is shown when its index in IrisAngleList lies inside BasicInfo's
        /// allowed range.
        /// </summary>
        public Visibility IrisAngle_45_SettingVisibility
        {
            get
            {
                return ToVisibility(CheckIrisAngle(0));
            }
        }
        public Visibility IrisAngle_60_SettingVisibility
        {
            get
            {
                return ToVisibility(CheckIrisAngle(1));
            }
        }
        public Visibility IrisAngle_75_SettingVisibility
        {
            get
            {
                return ToVisibility(CheckIrisAngle(2));
            }
        }
        public Visibility IrisAngle_90_SettingVisibility
        {
            get
            {
                return ToVisibility(CheckIrisAngle(3));
            }
        }
        /// <summary>
        /// Inclusive range check: with IrisAngleMin 1 and IrisAngleMax 2, indexes 1 and 2 (60 and
        /// 75) pass, and 0 and 3 fail.
        /// </summary>
        private bool CheckIrisAngle(int num)
        {
            bool ret = false;
            if (AppViewModel.Current.BasicInfo.IrisAngleMin <= num && num <= AppViewModel.Current.BasicInfo.IrisAngleMax)
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Cached converted icon, built once on the first get of ButtonIcon.
        /// </summary>
        BitmapSource buttonIcon;
        public BitmapSource ButtonIcon
        {
            get
            {
                if (buttonIcon == null)
                {
                    // A System.Drawing bitmap from the images assembly's resources. It is
                    // converted because WPF image bindings take a BitmapSource.
                    Bitmap image = LensUtility.Images.Properties.Resources.icon_custom_button;
                    buttonIcon = convertBitmapSource(image);
                }
                return buttonIcon;
            }
        }

        /// <summary>
        /// Converts a System.Drawing bitmap to a WPF image by encoding it as PNG into memory and
        /// decoding that stream.
        /// </summary>
        private static BitmapSource convertBitmapSource(Bitmap bitmap)
        {
            using (var stream = new System.IO.MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                // Saving leaves the stream at its end; rewinding lets the decoder read from the
                // start.
                stream.Position = 0;
                var source = new BitmapImage();
                source.BeginInit();
                // OnLoad reads the whole stream now, so it can be closed on return.
                source.CacheOption = BitmapCacheOption.OnLoad;
                source.StreamSource = stream;
                source.EndInit();
                // Freezing makes the image read-only, so it can be shared across threads and
                // bindings.
                source.Freeze();
                return source;
            }
        }

        #endregion
    }



}
