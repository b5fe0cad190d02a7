/*
 * Backs one row in a button-function picker: it wraps a ButtonItemModel, asks the parent view
 * model to select it, and exposes visibilities for its icons and check marks. Support comes from
 * the shared BasicInfoViewModel button bitmap. The row counts as selected when the parent's
 * current function matches this row's model or any of up to three buddy models. Commands open,
 * through the shell, either a help address looked up from ServerModel or fixed video addresses,
 * and Update re-raises every visibility after selection or buddy changes.
 */
using LensUtility.Models;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace LensUtility.ViewModels
{
    class ButtonFunctionItemViewModel : Frameworks.ViewModelBase
    {
        /// <summary>
        /// Owning list view model; its CurrentFunction decides IsSelect, and it handles selection
        /// and tooltips.
        /// </summary>
        private ButtonFunctionSelectViewModel Parent; 

        public ButtonItemModel Model { get; private set; }
        public ICommand SelectCommand { get; set; }
        public ICommand BrowserCommand { get; set; }

        public ICommand Video1Command { get; set; }

        public ICommand Video2Command { get; set; }

        public ICommand ToolTipCommand { get; set; }

        public ButtonFunctionItemViewModel(ButtonItemModel model, ButtonFunctionSelectViewModel parent)
        {
            // The lambdas read Model and Parent only when executed, and by then the constructor
            // has assigned both. After selecting, Update refreshes this row's check marks.
            SelectCommand = CreateCommand(x => { Parent.SelectFunction(this); Update(); }, x => true);
            ToolTipCommand = CreateCommand(x => { Parent.ShowTooltip(Model, true); }, x => true);
            BrowserCommand = CreateCommand(x =>
            {
                // When no help address exists for the function, the click does nothing.
                string url = ServerModel.FunctionDetail(Model.Value);
                if (url == null || url == "")
                {
                    return;
                }
                Process.Start(url);
            }, x => true);
            // Opens a fixed video address; VideoIconVisibility shows it only for the timelapse
            // long-press function.
            Video1Command = CreateCommand(x =>
            {
                var purl1 = "https://youtu.be/Jdz0feOoO3o";
                if (purl1 == null || purl1 == "")
                {
                    return;
                }
                Process.Start(purl1);
            }, x => true);
            Video2Command = CreateCommand(x =>
            {
                var purl2 = "https://www.bilibili.com/video/BV1jeCjBjEjR/?spm_id_from=333.1387.collection.video_card.click&vd_source=f6016a97f77b973174d89f19bb5a0c78";
                if (purl2 == null || purl2 == "")
                {
                    return;
                }
                Process.Start(purl2);
            }, x => true);
            Model = model;
            Parent = parent;
            Update();
        }

        /// <summary>
        /// Leaves Model, Parent and all commands null, so IsSupport is false and the row's
        /// Visibility follows from that.
        /// </summary>
        public ButtonFunctionItemViewModel()
        {
            RaisePropertyChanged("Visibility");
        }

        public Visibility Visibility => ToVisibility(IsSupport);

        public bool IsSupport
        {
            get
            {
                // Model.Value is used as the button function id in the lens support bitmap.
                return Model != null && BasicInfoViewModel.Current.isSupport_CustomButtonFunction((int)Model.Value);
            }
        }

        public Visibility IconVisibility => ToVisibility(Model != null && Model.Value != ButtonFunc.NONE);

        /// <summary>
        /// The help icon is hidden when there is no function, and for timelapse long press and both
        /// MF response switch functions.
        /// </summary>
        public Visibility BrowserIconVisibility =>
            ToVisibility(Model != null 
                                    && Model.Value != ButtonFunc.NONE 
                                    && Model.Value != ButtonFunc.TIMELAPSE_LONG_PRESS
                                    && Model.Value != ButtonFunc.MF_RESPONSE_SWITCH_CLICK
                                    && Model.Value != ButtonFunc.MF_RESPONSE_SWITCH_LONG_PRESS
                               );

        public Visibility VideoIconVisibility =>
            ToVisibility(Model != null 
                         && Model.Value != ButtonFunc.NONE 
                         && Model.Value == ButtonFunc.TIMELAPSE_LONG_PRESS
                );

        public Visibility CheckVisibility => ToVisibility(IsSelect);

        public Visibility UncheckVisibility => ToVisibility(!IsSelect);

        public bool IsSelect
        {
            get {
                // Buddies let one row stand for several function values, so the row shows as
                // selected when the current function equals any of them.
                if(Parent != null && Parent.CurrentFunction != null && Parent.CurrentFunction.Model != null)
                {
                    if(Model != null && Parent.CurrentFunction.Model.Value == Model.Value)
                    {
                        return true;
                    }
                    if(Buddy != null && Parent.CurrentFunction.Model.Value == Buddy.Value)
                    {
                        return true;
                    }
                    if (Buddy2 != null && Parent.CurrentFunction.Model.Value == Buddy2.Value)
                    {
                        return true;
                    }
                    if (Buddy3 != null && Parent.CurrentFunction.Model.Value == Buddy3.Value)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private ButtonItemModel buddy;
        /// <summary>
        /// Each buddy setter calls Update, so the check marks reflect the new grouping.
        /// </summary>
        public ButtonItemModel Buddy { get { return buddy; } set { buddy = value; Update(); } }

        private ButtonItemModel buddy2;
        public ButtonItemModel Buddy2 { get { return buddy2; } set { buddy2 = value; Update(); } }

        private ButtonItemModel buddy3;
        public ButtonItemModel Buddy3 { get { return buddy3; } set { buddy3 = value; Update(); } }

        public void Update()
        {
            RaisePropertyChanged("Visibility");
            RaisePropertyChanged("CheckVisibility");
            RaisePropertyChanged("UncheckVisibility");
            RaisePropertyChanged("IconVisibility");
            RaisePropertyChanged("BrowserIconVisibility");
            RaisePropertyChanged("VideoIconVisibility");
        }
    }

    
}
