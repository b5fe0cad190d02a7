/*
 * Drives one shared overlay that shows either a modal OK or Yes/No message, or a help tooltip
 * filled from a button model or from plain text. The Show overloads queue on a worker thread
 * behind a one-slot semaphore, so only one message is up at a time and each later Show waits until
 * Close frees the slot. Tooltip calls do not take the semaphore. Each entry point sets TooltipType
 * last, and that setter raises change notifications for every derived display property. The
 * Selected* getters read from Model when one is set, and otherwise from the private label and
 * description fields.
 */
using LensUtility.Frameworks;
using System;

namespace LensUtility.ViewModels
{
    internal class MessageViewModel : ViewModelBase
    {
        /// <summary>
        /// Button callbacks. A null callback makes the matching command do nothing.
        /// </summary>
        private Action OnOK = null;
        private Action OnYes = null;
        private Action OnNo = null;

        /// <summary>
        /// When non-null, the Selected* getters read the button model instead of the private text
        /// fields. The text Tooltip overloads reset it to null, and the model overload replaces it.
        /// </summary>
        private Models.ButtonItemModel Model = null;
        private string _label1 = "";
        private string _label2 = "";
        private string _label3 = "";
        private string _label4 = "";
        private string _desc1 = "";
        private string _desc2 = "";
        private string _desc3 = "";
        private string _desc4 = "";
        private string _imageName = "";

        public System.Windows.Input.ICommand OKCommand { set; get; }
        public System.Windows.Input.ICommand YesCommand { set; get; }
        public System.Windows.Input.ICommand NoCommand { set; get; }

        /// <summary>
        /// Starts with one free slot. Show takes it and Close gives it back, which serializes the
        /// queued messages.
        /// </summary>
        private System.Threading.SemaphoreSlim semaphore = new System.Threading.SemaphoreSlim(1, 1);

        private MessageType messageType;
        private string title = "";
        private string message = "";

        private bool _show_message = false;

        private TooltipType tooltipType;

        public MessageViewModel()
        {
            OKCommand = CreateCommand((v) =>
            {
                OnOK?.Invoke();
            }, (v) => { return true; });
            YesCommand = CreateCommand((v) =>
            {
                OnYes?.Invoke();
            }, (v) => { return true; });
            NoCommand = CreateCommand((v) =>
            {
                OnNo?.Invoke();
            }, (v) => { return true; });
        }

        /// <summary>
        /// Returns at once. The wait happens on a pool thread, and the UI updates are marshalled to
        /// the dispatcher only after the slot is acquired.
        /// </summary>
        public void Show(string message, Action onYes, Action onNo)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                semaphore.Wait();
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageType = MessageType.YesNo;
                    OnYes = onYes;
                    OnNo = onNo;
                    Message = message;
                    showMessage = true;
                    TooltipType = TooltipType.Message;
                });
            });
        }

        /// <summary>
        /// Same queuing as the Yes/No overload, but only the OK button is shown.
        /// </summary>
        public void Show(string message, Action onOK)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                semaphore.Wait();
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageType = MessageType.OK;
                    OnOK = onOK;
                    Message = message;
                    showMessage = true;
                    TooltipType = TooltipType.Message;
                });
            });
        }

        /// <summary>
        /// Release is guarded by CurrentCount, so calling Close after a tooltip, or calling it
        /// twice, never raises the count above its maximum of one.
        /// </summary>
        public void Close()
        {
            showMessage = false;
            if(semaphore.CurrentCount == 0)
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// Clears the text fields so that nothing from an earlier text tooltip lingers. The model
        /// supplies all of the content.
        /// </summary>
        public void Tooltip(Models.ButtonItemModel model, Action onOK)
        {
            MessageType = MessageType.OK;
            _label1 = "";
            _label2 = "";
            _label3 = "";
            _label4 = "";
            _desc1 = "";
            _desc2 = "";
            _desc3 = "";
            _desc4 = "";
            _imageName = "";
            OnOK = onOK;
            Model = model;
            showMessage = true;
            TooltipType = TooltipType.ButtonFunction;
        }

        /// <summary>
        /// Each label is wrapped in brackets: label1 "A" becomes "[A]", and an empty label becomes
        /// "[]". The third and fourth rows are emptied.
        /// </summary>
        public void Tooltip(string title, string message, string label1, string label2, string desc1, string desc2, Action onOK)
        {
            MessageType = MessageType.OK;
            OnOK = onOK;
            Model = null;
            Title = title;
            Message = message;
            _label1 = "[" + label1 + "]";
            _label2 = "[" + label2 + "]";
            _label3 = "";
            _label4 = "";
            _desc1 = desc1;
            _desc2 = desc2;
            _desc3 = "";
            _desc4 = "";
            _imageName = "";
            showMessage = true;
            TooltipType = TooltipType.TitleMessage;
        }
        /// <summary>
        /// Three-row variant of the overload above. Only the fourth row is emptied.
        /// </summary>
        public void Tooltip(string title, string message, string label1, string label2, string label3, string desc1, string desc2, string desc3, Action onOK)
        {
            MessageType = MessageType.OK;
            OnOK = onOK;
            Model = null;
            Title = title;
            Message = message;
            _label1 = "[" + label1 + "]";
            _label2 = "[" + label2 + "]";
            _label3 = "[" + label3 + "]";
            _label4 = "";
            _desc1 = desc1;
            _desc2 = desc2;
            _desc3 = desc3;
            _desc4 = "";
            _imageName = "";
            showMessage = true;
            TooltipType = TooltipType.TitleMessage;
        }
        /// <summary>
        /// Passes empty labels and descriptions. The labels become "[]", but every description is
        /// empty and the type is not ButtonFunction, so each row visibility comes out false.
        /// </summary>
        public void Tooltip(string title, string message, Action onOK)
        {
            Tooltip(title, message, "", "", "", "", onOK);
        }

        /// <summary>
        /// Private setter with notifications so that the OK and Yes/No button visibilities follow
        /// the current mode.
        /// </summary>
        private MessageType MessageType
        {
            set
            {
                messageType = value;
                RaisePropertyChanged("OkButtonVisibility");
                RaisePropertyChanged("YesNoButtonVisibility");
            }
            get { return messageType; }
        }
        public string Title
        {
            private set
            {
                title = value;
                RaisePropertyChanged("Title");
            }
            get { return title; }
        }
        public string Message
        {
            private set
            {
                message = value;
                RaisePropertyChanged("Message");
            }

            get { return message; }
        }

        /// <summary>
        /// Setting this also asks the app view model to recompute the background blur, so the shown
        /// state and the blur change together.
        /// </summary>
        private bool showMessage
        {
            get
            {
                return _show_message;
            }
            set
            {
                _show_message = value;
                RaisePropertyChanged("showMessage");
                RaisePropertyChanged("MessageVisibility");
                RaisePropertyChanged("MessageBlurEffect");
                AppViewModel.Current.UpdateBackgroundBlur();
            }
        }

        /// <summary>
        /// 5 while a message or tooltip is showing, 0 otherwise.
        /// </summary>
        public int MessageBlurEffect
        {
            get
            {
                return  _show_message ? 5 : 0;
            }
        }

        public System.Windows.Visibility MessageVisibility
        {
            get { return ToVisibility(_show_message); }
        }
        public System.Windows.Visibility OkButtonVisibility
        {
            get { return ToVisibility(messageType == MessageType.OK); }
        }
        public System.Windows.Visibility YesNoButtonVisibility
        {
            get { return ToVisibility(messageType == MessageType.YesNo); }
        }

        /// <summary>
        /// Every property raised here depends on Model, Title, Message or the private fields.
        /// Because callers assign this last, all bindings refresh after those values are already in
        /// place.
        /// </summary>
        private TooltipType TooltipType
        {
            set
            {
                tooltipType = value;
                RaisePropertyChanged("MessageBoxVisibility");
                RaisePropertyChanged("ToolTipVisibility");
                RaisePropertyChanged("TooltipTitle");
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
                RaisePropertyChanged("ImageName");
                RaisePropertyChanged("ImageNameVisibility");
            }
            get
            {
                return tooltipType;
            }
        }
        public System.Windows.Visibility MessageBoxVisibility
        {
            get { return ToVisibility(TooltipType == TooltipType.Message); }
        }
        /// <summary>
        /// True for Message as well as the two tooltip types, so the message box is shown inside
        /// the same panel.
        /// </summary>
        public System.Windows.Visibility ToolTipVisibility
        {
            get { return ToVisibility(TooltipType != TooltipType.None); }
        }
        public string TooltipTitle
        {
            get
            {
                // The model's name is used only in ButtonFunction mode with a model present.
                // Otherwise the Title from the text overloads is returned.
                if (TooltipType == TooltipType.ButtonFunction && Model != null) return Model.Name;
                else return Title;
            }
        }
        public string SelectedExplanation
        {
            get
            {
                if (TooltipType == TooltipType.ButtonFunction && Model != null) return Model.Explanation;
                else return Message;
            }
        }
        public string SelectedDescription
        {
            get
            {
                // Only the model supplies this text. In text mode it is always empty.
                if (Model == null) return "";
                else return Model.Description;
            }
        }
        public string SelectedLabel1
        {
            get
            {
                if (Model == null) return _label1;
                else return Model.Label1;
            }
        }
        public string SelectedLabel2
        {
            get
            {
                if (Model == null) return _label2;
                else return Model.Label2;
            }
        }
        public string SelectedLabel3
        {
            get
            {
                if (Model == null) return _label3;
                else return Model.Label3;
            }
        }
        public string SelectedLabel4
        {
            get
            {
                if (Model == null) return _label4;
                else return Model.Label4;
            }
        }
        public string SelectedDescription1
        {
            get
            {
                if (Model == null) return _desc1;
                else return Model.Description1;
            }
        }
        public string SelectedDescription2
        {
            get
            {
                if (Model == null) return _desc2;
                else return Model.Description2;
            }
        }
        public string SelectedDescription3
        {
            get
            {
                if (Model == null) return _desc3;
                else return Model.Description3;
            }
        }
        public string SelectedDescription4
        {
            get
            {
                if (Model == null) return _desc4;
                else return Model.Description4;
            }
        }
        public System.Windows.Visibility SelectedDescriptionVisibility
        {
            get
            {
                // Visible only in ButtonFunction mode, and only when the model's description is
                // neither null nor empty.
                if (TooltipType == TooltipType.ButtonFunction)
                {
                    if (SelectedDescription != null && SelectedDescription != "") return ToVisibility(true);
                }
                return ToVisibility(false);
            }
        }
        public System.Windows.Visibility SelectedDescription1Visibility
        {
            get
            {
                // A non-empty text description shows the row in any mode. In ButtonFunction mode,
                // a non-empty model label or model description is enough. Example: a model with
                // Label1 "X" and an empty Description1 still shows row 1.
                if (_desc1 != "") return ToVisibility(true);
                else if (TooltipType == TooltipType.ButtonFunction)
                {
                    if (SelectedLabel1 != null && SelectedLabel1 != "") return ToVisibility(true);
                    else if (SelectedDescription1 != null && SelectedDescription1 != "") return ToVisibility(true);
                }
                return ToVisibility(false);
            }
        }
        public System.Windows.Visibility SelectedDescription2Visibility
        {
            get {
                if (_desc2 != "") return ToVisibility(true);
                else if (TooltipType == TooltipType.ButtonFunction)
                {
                    if (SelectedLabel2 != null && SelectedLabel2 != "") return ToVisibility(true);
                    else if (SelectedDescription2 != null && SelectedDescription2 != "") return ToVisibility(true);
                }
                return ToVisibility(false);
            }
        }
        public System.Windows.Visibility SelectedDescription3Visibility
        {
            get
            {
                if (_desc3 != "") return ToVisibility(true);
                else if (TooltipType == TooltipType.ButtonFunction)
                {
                    if (SelectedLabel3 != null && SelectedLabel3 != "") return ToVisibility(true);
                    else if (SelectedDescription3 != null && SelectedDescription3 != "") return ToVisibility(true);
                }
                return ToVisibility(false);
            }
        }
        public System.Windows.Visibility SelectedDescription4Visibility
        {
            get
            {
                if (_desc4 != "") return ToVisibility(true);
                else if (TooltipType == TooltipType.ButtonFunction)
                {
                    if (SelectedLabel4 != null && SelectedLabel4 != "") return ToVisibility(true);
                    else if (SelectedDescription4 != null && SelectedDescription4 != "") return ToVisibility(true);
                }
                return ToVisibility(false);
            }
        }
        public string ImageName
        {
            get
            {
                // An empty name is turned into null, so callers only need to test for null.
                var name = Model == null ? _imageName : Model.ImageName;
                if (name == "") name = null;
                return name;
            }
        }

        public System.Windows.Visibility ImageNameVisibility
        {
            get {
                // In ButtonFunction mode, visibility follows whether the model supplies a non-null
                // image name.
                if (_imageName != "") return ToVisibility(true);
                else if (TooltipType == TooltipType.ButtonFunction)
                {
                    if (ImageName != null && ImageName != "") return ToVisibility(true);
                    else if (ImageName != null && ImageName != "") return ToVisibility(true);
                }
                return ToVisibility(false);
            }
        }
    }
}
