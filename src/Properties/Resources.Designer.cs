namespace LensUtility.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LensUtility.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Adjustment_AfRevision {
            get {
                return ResourceManager.GetString("Adjustment_AfRevision", resourceCulture);
            }
        }
        
        public static string Adjustment_AfRevisionDescription {
            get {
                return ResourceManager.GetString("Adjustment_AfRevisionDescription", resourceCulture);
            }
        }
        
        public static string Adjustment_AfRevisionExplanation {
            get {
                return ResourceManager.GetString("Adjustment_AfRevisionExplanation", resourceCulture);
            }
        }
        
        public static string Adjustment_AFS_CANON {
            get {
                return ResourceManager.GetString("Adjustment_AFS_CANON", resourceCulture);
            }
        }
        
        public static string Adjustment_AFS_FUJI {
            get {
                return ResourceManager.GetString("Adjustment_AFS_FUJI", resourceCulture);
            }
        }
        
        public static string Adjustment_AFS_NIKON {
            get {
                return ResourceManager.GetString("Adjustment_AFS_NIKON", resourceCulture);
            }
        }
        
        public static string Adjustment_AFS_Sony {
            get {
                return ResourceManager.GetString("Adjustment_AFS_Sony", resourceCulture);
            }
        }
        
        public static string Adjustment_CorrectionValue {
            get {
                return ResourceManager.GetString("Adjustment_CorrectionValue", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ABFocusDelaySettingExplanation {
            get {
                return ResourceManager.GetString("ButtonSelect_ABFocusDelaySettingExplanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ABFocusExplanation {
            get {
                return ResourceManager.GetString("ButtonSelect_ABFocusExplanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ABFocusExplanationDescription {
            get {
                return ResourceManager.GetString("ButtonSelect_ABFocusExplanationDescription", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ABFocusExplanationDescription1 {
            get {
                return ResourceManager.GetString("ButtonSelect_ABFocusExplanationDescription1", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ABFocusExplanationDescription2 {
            get {
                return ResourceManager.GetString("ButtonSelect_ABFocusExplanationDescription2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ABFocusShift {
            get {
                return ResourceManager.GetString("ButtonSelect_ABFocusShift", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ABFocusShift_Explanation {
            get {
                return ResourceManager.GetString("ButtonSelect_ABFocusShift_Explanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ABFocusShiftDescription {
            get {
                return ResourceManager.GetString("ButtonSelect_ABFocusShiftDescription", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ABFocusShiftDescription1 {
            get {
                return ResourceManager.GetString("ButtonSelect_ABFocusShiftDescription1", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ABFocusShiftDescription2 {
            get {
                return ResourceManager.GetString("ButtonSelect_ABFocusShiftDescription2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AfLimitOnOffExplanation {
            get {
                return ResourceManager.GetString("ButtonSelect_AfLimitOnOffExplanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AfLimitOnOffExplanationDescription {
            get {
                return ResourceManager.GetString("ButtonSelect_AfLimitOnOffExplanationDescription", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AfLimitOnOffExplanationDescription1 {
            get {
                return ResourceManager.GetString("ButtonSelect_AfLimitOnOffExplanationDescription1", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AfLimitOnOffExplanationDescription2 {
            get {
                return ResourceManager.GetString("ButtonSelect_AfLimitOnOffExplanationDescription2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AfLimitOnOffExplanationDescription3 {
            get {
                return ResourceManager.GetString("ButtonSelect_AfLimitOnOffExplanationDescription3", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AfLimitOnOffExplanationDescription4 {
            get {
                return ResourceManager.GetString("ButtonSelect_AfLimitOnOffExplanationDescription4", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AFLimitRange {
            get {
                return ResourceManager.GetString("ButtonSelect_AFLimitRange", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AfMfSwitchExplanation {
            get {
                return ResourceManager.GetString("ButtonSelect_AfMfSwitchExplanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AfMfSwitchExplanationDescription {
            get {
                return ResourceManager.GetString("ButtonSelect_AfMfSwitchExplanationDescription", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AfMfSwitchExplanationDescription1 {
            get {
                return ResourceManager.GetString("ButtonSelect_AfMfSwitchExplanationDescription1", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AfMfSwitchExplanationDescription2 {
            get {
                return ResourceManager.GetString("ButtonSelect_AfMfSwitchExplanationDescription2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AsignExplanation {
            get {
                return ResourceManager.GetString("ButtonSelect_AsignExplanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_AsignExplanationForZ {
            get {
                return ResourceManager.GetString("ButtonSelect_AsignExplanationForZ", resourceCulture);
            }
        }
        
        public static string ButtonSelect_Back {
            get {
                return ResourceManager.GetString("ButtonSelect_Back", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ButtonSelect {
            get {
                return ResourceManager.GetString("ButtonSelect_ButtonSelect", resourceCulture);
            }
        }
        
        public static string ButtonSelect_DelaySetting {
            get {
                return ResourceManager.GetString("ButtonSelect_DelaySetting", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FocusPresetDelaySettingExplanation {
            get {
                return ResourceManager.GetString("ButtonSelect_FocusPresetDelaySettingExplanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FocusPresetExplanation {
            get {
                return ResourceManager.GetString("ButtonSelect_FocusPresetExplanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FocusPresetExplanationDescription {
            get {
                return ResourceManager.GetString("ButtonSelect_FocusPresetExplanationDescription", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FocusPresetExplanationDescription1 {
            get {
                return ResourceManager.GetString("ButtonSelect_FocusPresetExplanationDescription1", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FocusPresetExplanationDescription2 {
            get {
                return ResourceManager.GetString("ButtonSelect_FocusPresetExplanationDescription2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FocusSpeed {
            get {
                return ResourceManager.GetString("ButtonSelect_FocusSpeed", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FocusSpeedFast {
            get {
                return ResourceManager.GetString("ButtonSelect_FocusSpeedFast", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FocusSpeedSlow {
            get {
                return ResourceManager.GetString("ButtonSelect_FocusSpeedSlow", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FocusTime {
            get {
                return ResourceManager.GetString("ButtonSelect_FocusTime", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FSBOperationMethod {
            get {
                return ResourceManager.GetString("ButtonSelect_FSBOperationMethod", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FunctionABFocus {
            get {
                return ResourceManager.GetString("ButtonSelect_FunctionABFocus", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FunctionAfLimitOnOff {
            get {
                return ResourceManager.GetString("ButtonSelect_FunctionAfLimitOnOff", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FunctionAfMfSwitch {
            get {
                return ResourceManager.GetString("ButtonSelect_FunctionAfMfSwitch", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FunctionAsign {
            get {
                return ResourceManager.GetString("ButtonSelect_FunctionAsign", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FunctionFocusPreset {
            get {
                return ResourceManager.GetString("ButtonSelect_FunctionFocusPreset", resourceCulture);
            }
        }
        
        public static string ButtonSelect_functionInfLock {
            get {
                return ResourceManager.GetString("ButtonSelect_functionInfLock", resourceCulture);
            }
        }
        
        public static string ButtonSelect_functionInfLockAdjustable {
            get {
                return ResourceManager.GetString("ButtonSelect_functionInfLockAdjustable", resourceCulture);
            }
        }
        
        public static string ButtonSelect_functionInfLockExplanationDescription3 {
            get {
                return ResourceManager.GetString("ButtonSelect_functionInfLockExplanationDescription3", resourceCulture);
            }
        }
        
        public static string ButtonSelect_functionMFLimit {
            get {
                return ResourceManager.GetString("ButtonSelect_functionMFLimit", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FunctionMfMiSwitch {
            get {
                return ResourceManager.GetString("ButtonSelect_FunctionMfMiSwitch", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FunctionProcedureCANON {
            get {
                return ResourceManager.GetString("ButtonSelect_FunctionProcedureCANON", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FunctionProcedureFUJI {
            get {
                return ResourceManager.GetString("ButtonSelect_FunctionProcedureFUJI", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FunctionProcedureNIKON {
            get {
                return ResourceManager.GetString("ButtonSelect_FunctionProcedureNIKON", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FunctionProcedureSony {
            get {
                return ResourceManager.GetString("ButtonSelect_FunctionProcedureSony", resourceCulture);
            }
        }
        
        public static string ButtonSelect_FunctionUnused {
            get {
                return ResourceManager.GetString("ButtonSelect_FunctionUnused", resourceCulture);
            }
        }
        
        public static string ButtonSelect_InfLockAdjustable {
            get {
                return ResourceManager.GetString("ButtonSelect_InfLockAdjustable", resourceCulture);
            }
        }
        
        public static string ButtonSelect_InfLockAdjustableExplanation {
            get {
                return ResourceManager.GetString("ButtonSelect_InfLockAdjustableExplanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_InfLockExplanation {
            get {
                return ResourceManager.GetString("ButtonSelect_InfLockExplanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_InfLockExplanation2 {
            get {
                return ResourceManager.GetString("ButtonSelect_InfLockExplanation2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_InfLockExplanationDescription {
            get {
                return ResourceManager.GetString("ButtonSelect_InfLockExplanationDescription", resourceCulture);
            }
        }
        
        public static string ButtonSelect_InfLockExplanationDescription1 {
            get {
                return ResourceManager.GetString("ButtonSelect_InfLockExplanationDescription1", resourceCulture);
            }
        }
        
        public static string ButtonSelect_InfLockExplanationDescription2 {
            get {
                return ResourceManager.GetString("ButtonSelect_InfLockExplanationDescription2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_LabelAFLimitClick {
            get {
                return ResourceManager.GetString("ButtonSelect_LabelAFLimitClick", resourceCulture);
            }
        }
        
        public static string ButtonSelect_LabelAFLimitLongClick {
            get {
                return ResourceManager.GetString("ButtonSelect_LabelAFLimitLongClick", resourceCulture);
            }
        }
        
        public static string ButtonSelect_LabelClick {
            get {
                return ResourceManager.GetString("ButtonSelect_LabelClick", resourceCulture);
            }
        }
        
        public static string ButtonSelect_LabelLongClick {
            get {
                return ResourceManager.GetString("ButtonSelect_LabelLongClick", resourceCulture);
            }
        }
        
        public static string ButtonSelect_LabelWhilePress {
            get {
                return ResourceManager.GetString("ButtonSelect_LabelWhilePress", resourceCulture);
            }
        }
        
        public static string ButtonSelect_LabelWhileRelease {
            get {
                return ResourceManager.GetString("ButtonSelect_LabelWhileRelease", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MFLimit {
            get {
                return ResourceManager.GetString("ButtonSelect_MFLimit", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MFLimitExplanation {
            get {
                return ResourceManager.GetString("ButtonSelect_MFLimitExplanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MFLimitExplanationDescription {
            get {
                return ResourceManager.GetString("ButtonSelect_MFLimitExplanationDescription", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MFLimitExplanationDescription1 {
            get {
                return ResourceManager.GetString("ButtonSelect_MFLimitExplanationDescription1", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MFLimitExplanationDescription2 {
            get {
                return ResourceManager.GetString("ButtonSelect_MFLimitExplanationDescription2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MfMiSwitchExplanation {
            get {
                return ResourceManager.GetString("ButtonSelect_MfMiSwitchExplanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MfMiSwitchExplanation2 {
            get {
                return ResourceManager.GetString("ButtonSelect_MfMiSwitchExplanation2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MfMiSwitchExplanationDescription {
            get {
                return ResourceManager.GetString("ButtonSelect_MfMiSwitchExplanationDescription", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MfMiSwitchExplanationDescription1 {
            get {
                return ResourceManager.GetString("ButtonSelect_MfMiSwitchExplanationDescription1", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MfMiSwitchExplanationDescription2 {
            get {
                return ResourceManager.GetString("ButtonSelect_MfMiSwitchExplanationDescription2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MFResponseSwitch {
            get {
                return ResourceManager.GetString("ButtonSelect_MFResponseSwitch", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MFResponseSwitch_Explanation {
            get {
                return ResourceManager.GetString("ButtonSelect_MFResponseSwitch_Explanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MFResponseSwitchDescription {
            get {
                return ResourceManager.GetString("ButtonSelect_MFResponseSwitchDescription", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MFResponseSwitchDescription1 {
            get {
                return ResourceManager.GetString("ButtonSelect_MFResponseSwitchDescription1", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MFResponseSwitchDescription2 {
            get {
                return ResourceManager.GetString("ButtonSelect_MFResponseSwitchDescription2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_MoveCount {
            get {
                return ResourceManager.GetString("ButtonSelect_MoveCount", resourceCulture);
            }
        }
        
        public static string ButtonSelect_OperationMethod {
            get {
                return ResourceManager.GetString("ButtonSelect_OperationMethod", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ringStopper {
            get {
                return ResourceManager.GetString("ButtonSelect_ringStopper", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ringStopper_Explanation {
            get {
                return ResourceManager.GetString("ButtonSelect_ringStopper_Explanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ringStopperDescription {
            get {
                return ResourceManager.GetString("ButtonSelect_ringStopperDescription", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ringStopperDescription1 {
            get {
                return ResourceManager.GetString("ButtonSelect_ringStopperDescription1", resourceCulture);
            }
        }
        
        public static string ButtonSelect_ringStopperDescription2 {
            get {
                return ResourceManager.GetString("ButtonSelect_ringStopperDescription2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_Select {
            get {
                return ResourceManager.GetString("ButtonSelect_Select", resourceCulture);
            }
        }
        
        public static string ButtonSelect_SkipCount {
            get {
                return ResourceManager.GetString("ButtonSelect_SkipCount", resourceCulture);
            }
        }
        
        public static string ButtonSelect_Speed0 {
            get {
                return ResourceManager.GetString("ButtonSelect_Speed0", resourceCulture);
            }
        }
        
        public static string ButtonSelect_Speed1 {
            get {
                return ResourceManager.GetString("ButtonSelect_Speed1", resourceCulture);
            }
        }
        
        public static string ButtonSelect_Speed2 {
            get {
                return ResourceManager.GetString("ButtonSelect_Speed2", resourceCulture);
            }
        }
        
        public static string ButtonSelect_Speed3 {
            get {
                return ResourceManager.GetString("ButtonSelect_Speed3", resourceCulture);
            }
        }
        
        public static string ButtonSelect_Speed4 {
            get {
                return ResourceManager.GetString("ButtonSelect_Speed4", resourceCulture);
            }
        }
        
        public static string ButtonSelect_Speed5 {
            get {
                return ResourceManager.GetString("ButtonSelect_Speed5", resourceCulture);
            }
        }
        
        public static string ButtonSelect_Speed6 {
            get {
                return ResourceManager.GetString("ButtonSelect_Speed6", resourceCulture);
            }
        }
        
        public static string ButtonSelect_Speed7 {
            get {
                return ResourceManager.GetString("ButtonSelect_Speed7", resourceCulture);
            }
        }
        
        public static string ButtonSelect_Speed8 {
            get {
                return ResourceManager.GetString("ButtonSelect_Speed8", resourceCulture);
            }
        }
        
        public static string ButtonSelect_Speed9 {
            get {
                return ResourceManager.GetString("ButtonSelect_Speed9", resourceCulture);
            }
        }
        
        public static string ButtonSelect_UnusedExplanation {
            get {
                return ResourceManager.GetString("ButtonSelect_UnusedExplanation", resourceCulture);
            }
        }
        
        public static string ButtonSelect_UnusedExplanationDescription {
            get {
                return ResourceManager.GetString("ButtonSelect_UnusedExplanationDescription", resourceCulture);
            }
        }
        
        public static string Common_AppEndError {
            get {
                return ResourceManager.GetString("Common_AppEndError", resourceCulture);
            }
        }
        
        public static string Common_Cancel {
            get {
                return ResourceManager.GetString("Common_Cancel", resourceCulture);
            }
        }
        
        public static string Common_Change {
            get {
                return ResourceManager.GetString("Common_Change", resourceCulture);
            }
        }
        
        public static string Common_Custom1 {
            get {
                return ResourceManager.GetString("Common_Custom1", resourceCulture);
            }
        }
        
        public static string Common_Custom2 {
            get {
                return ResourceManager.GetString("Common_Custom2", resourceCulture);
            }
        }
        
        public static string Common_Custom3 {
            get {
                return ResourceManager.GetString("Common_Custom3", resourceCulture);
            }
        }
        
        public static string Common_ForceChangeAF {
            get {
                return ResourceManager.GetString("Common_ForceChangeAF", resourceCulture);
            }
        }
        
        public static string Common_ForceChangeMIOFF {
            get {
                return ResourceManager.GetString("Common_ForceChangeMIOFF", resourceCulture);
            }
        }
        
        public static string Common_LensCommunicationError {
            get {
                return ResourceManager.GetString("Common_LensCommunicationError", resourceCulture);
            }
        }
        
        public static string Common_LensError {
            get {
                return ResourceManager.GetString("Common_LensError", resourceCulture);
            }
        }
        
        public static string Common_LensRemovalMessage {
            get {
                return ResourceManager.GetString("Common_LensRemovalMessage", resourceCulture);
            }
        }
        
        public static string Common_NetworkError {
            get {
                return ResourceManager.GetString("Common_NetworkError", resourceCulture);
            }
        }
        
        public static string Common_No {
            get {
                return ResourceManager.GetString("Common_No", resourceCulture);
            }
        }
        
        public static string Common_Ok {
            get {
                return ResourceManager.GetString("Common_Ok", resourceCulture);
            }
        }
        
        public static string Common_Return {
            get {
                return ResourceManager.GetString("Common_Return", resourceCulture);
            }
        }
        
        public static string Common_UpdateConfirm {
            get {
                return ResourceManager.GetString("Common_UpdateConfirm", resourceCulture);
            }
        }
        
        public static string Common_UpdatingCannotEnd {
            get {
                return ResourceManager.GetString("Common_UpdatingCannotEnd", resourceCulture);
            }
        }
        
        public static string Common_Yes {
            get {
                return ResourceManager.GetString("Common_Yes", resourceCulture);
            }
        }
        
        public static string Connect_CameraConnectionStatusError {
            get {
                return ResourceManager.GetString("Connect_CameraConnectionStatusError", resourceCulture);
            }
        }
        
        public static string Connect_CameraSleepWarning {
            get {
                return ResourceManager.GetString("Connect_CameraSleepWarning", resourceCulture);
            }
        }
        
        public static string Connect_CustomizeWithCamera {
            get {
                return ResourceManager.GetString("Connect_CustomizeWithCamera", resourceCulture);
            }
        }
        
        public static string Connect_CustomizeWithoutCamera {
            get {
                return ResourceManager.GetString("Connect_CustomizeWithoutCamera", resourceCulture);
            }
        }
        
        public static string Connect_FirmwareUpdate {
            get {
                return ResourceManager.GetString("Connect_FirmwareUpdate", resourceCulture);
            }
        }
        
        public static string Connect_LensConnect {
            get {
                return ResourceManager.GetString("Connect_LensConnect", resourceCulture);
            }
        }
        
        public static string Connect_LensConnectError {
            get {
                return ResourceManager.GetString("Connect_LensConnectError", resourceCulture);
            }
        }
        
        public static string Connect_Procedure {
            get {
                return ResourceManager.GetString("Connect_Procedure", resourceCulture);
            }
        }
        
        public static string Connect_Procedure2 {
            get {
                return ResourceManager.GetString("Connect_Procedure2", resourceCulture);
            }
        }
        
        public static string CustomSetting_AfInf {
            get {
                return ResourceManager.GetString("CustomSetting_AfInf", resourceCulture);
            }
        }
        
        public static string CustomSetting_AfMod {
            get {
                return ResourceManager.GetString("CustomSetting_AfMod", resourceCulture);
            }
        }
        
        public static string CustomSetting_CustomSwitchExplanation {
            get {
                return ResourceManager.GetString("CustomSetting_CustomSwitchExplanation", resourceCulture);
            }
        }
        
        public static string CustomSetting_SwitchAfLimitDescription {
            get {
                return ResourceManager.GetString("CustomSetting_SwitchAfLimitDescription", resourceCulture);
            }
        }
        
        public static string CustomSetting_SwitchAfLimitMF {
            get {
                return ResourceManager.GetString("CustomSetting_SwitchAfLimitMF", resourceCulture);
            }
        }
        
        public static string CustomSetting_SwitchAfLimitMFDescription {
            get {
                return ResourceManager.GetString("CustomSetting_SwitchAfLimitMFDescription", resourceCulture);
            }
        }
        
        public static string CustomSetting_SwitchMultiSelect {
            get {
                return ResourceManager.GetString("CustomSetting_SwitchMultiSelect", resourceCulture);
            }
        }
        
        public static string CustomSetting_SwitchMultiSelectDescription {
            get {
                return ResourceManager.GetString("CustomSetting_SwitchMultiSelectDescription", resourceCulture);
            }
        }
        
        public static string Firmware_CameraConnectFirmupErrorMessage {
            get {
                return ResourceManager.GetString("Firmware_CameraConnectFirmupErrorMessage", resourceCulture);
            }
        }
        
        public static string Firmware_ContentConfirmation {
            get {
                return ResourceManager.GetString("Firmware_ContentConfirmation", resourceCulture);
            }
        }
        
        public static string Firmware_ContentConfirmationURL {
            get {
                return ResourceManager.GetString("Firmware_ContentConfirmationURL", resourceCulture);
            }
        }
        
        public static string Firmware_Current {
            get {
                return ResourceManager.GetString("Firmware_Current", resourceCulture);
            }
        }
        
        public static string Firmware_DownLoadError {
            get {
                return ResourceManager.GetString("Firmware_DownLoadError", resourceCulture);
            }
        }
        
        public static string Firmware_Latest {
            get {
                return ResourceManager.GetString("Firmware_Latest", resourceCulture);
            }
        }
        
        public static string Firmware_LensRemoval {
            get {
                return ResourceManager.GetString("Firmware_LensRemoval", resourceCulture);
            }
        }
        
        public static string Firmware_UpdateConfirm {
            get {
                return ResourceManager.GetString("Firmware_UpdateConfirm", resourceCulture);
            }
        }
        
        public static string Firmware_UpdateEnd {
            get {
                return ResourceManager.GetString("Firmware_UpdateEnd", resourceCulture);
            }
        }
        
        public static string Firmware_UpdateError {
            get {
                return ResourceManager.GetString("Firmware_UpdateError", resourceCulture);
            }
        }
        
        public static string Firmware_UpdateExists {
            get {
                return ResourceManager.GetString("Firmware_UpdateExists", resourceCulture);
            }
        }
        
        public static string Firmware_UpdateStart {
            get {
                return ResourceManager.GetString("Firmware_UpdateStart", resourceCulture);
            }
        }
        
        public static string Firmware_Updating {
            get {
                return ResourceManager.GetString("Firmware_Updating", resourceCulture);
            }
        }
        
        public static string Footer_FWCheckError {
            get {
                return ResourceManager.GetString("Footer_FWCheckError", resourceCulture);
            }
        }
        
        public static string Footer_UtilityVersionCheckError {
            get {
                return ResourceManager.GetString("Footer_UtilityVersionCheckError", resourceCulture);
            }
        }
        
        public static string FunctionDescription_Adjustment {
            get {
                return ResourceManager.GetString("FunctionDescription_Adjustment", resourceCulture);
            }
        }
        
        public static string FunctionDescription_CustomSetting {
            get {
                return ResourceManager.GetString("FunctionDescription_CustomSetting", resourceCulture);
            }
        }
        
        public static string FunctionDescription_Explanation {
            get {
                return ResourceManager.GetString("FunctionDescription_Explanation", resourceCulture);
            }
        }
        
        public static string FunctionDescription_FocusRingSetting {
            get {
                return ResourceManager.GetString("FunctionDescription_FocusRingSetting", resourceCulture);
            }
        }
        
        public static string FunctionDescription_FunctionListURL {
            get {
                return ResourceManager.GetString("FunctionDescription_FunctionListURL", resourceCulture);
            }
        }
        
        public static string FunctionDescription_OnlineHelp {
            get {
                return ResourceManager.GetString("FunctionDescription_OnlineHelp", resourceCulture);
            }
        }
        
        public static string FunctionDescription_TimeLapseTips {
            get {
                return ResourceManager.GetString("FunctionDescription_TimeLapseTips", resourceCulture);
            }
        }
        
        public static string FunctionDescription_TimeLapseURL {
            get {
                return ResourceManager.GetString("FunctionDescription_TimeLapseURL", resourceCulture);
            }
        }
        
        public static string FunctionDescription_ToDetail {
            get {
                return ResourceManager.GetString("FunctionDescription_ToDetail", resourceCulture);
            }
        }
        
        public static string Header_LensDisconnected {
            get {
                return ResourceManager.GetString("Header_LensDisconnected", resourceCulture);
            }
        }
        
        public static string Header_LensRemoval {
            get {
                return ResourceManager.GetString("Header_LensRemoval", resourceCulture);
            }
        }
        
        public static string Header_LensRemovalComplete {
            get {
                return ResourceManager.GetString("Header_LensRemovalComplete", resourceCulture);
            }
        }
        
        public static string Header_LensRemovalConfirm {
            get {
                return ResourceManager.GetString("Header_LensRemovalConfirm", resourceCulture);
            }
        }
        
        public static string HelpURL_ABFocus {
            get {
                return ResourceManager.GetString("HelpURL_ABFocus", resourceCulture);
            }
        }
        
        public static string HelpURL_AFCustomize {
            get {
                return ResourceManager.GetString("HelpURL_AFCustomize", resourceCulture);
            }
        }
        
        public static string HelpURL_AFLimit {
            get {
                return ResourceManager.GetString("HelpURL_AFLimit", resourceCulture);
            }
        }
        
        public static string HelpURL_AfMfSwitch {
            get {
                return ResourceManager.GetString("HelpURL_AfMfSwitch", resourceCulture);
            }
        }
        
        public static string HelpURL_CameraFunction {
            get {
                return ResourceManager.GetString("HelpURL_CameraFunction", resourceCulture);
            }
        }
        
        public static string HelpURL_FocusPreset {
            get {
                return ResourceManager.GetString("HelpURL_FocusPreset", resourceCulture);
            }
        }
        
        public static string HelpURL_InfLock {
            get {
                return ResourceManager.GetString("HelpURL_InfLock", resourceCulture);
            }
        }
        
        public static string HelpURL_InfLockAdjustable {
            get {
                return ResourceManager.GetString("HelpURL_InfLockAdjustable", resourceCulture);
            }
        }
        
        public static string HelpURL_IrisAngle {
            get {
                return ResourceManager.GetString("HelpURL_IrisAngle", resourceCulture);
            }
        }
        
        public static string HelpURL_MFLimit {
            get {
                return ResourceManager.GetString("HelpURL_MFLimit", resourceCulture);
            }
        }
        
        public static string HelpURL_MFResponseSwitch {
            get {
                return ResourceManager.GetString("HelpURL_MFResponseSwitch", resourceCulture);
            }
        }
        
        public static string HelpURL_RingAngle {
            get {
                return ResourceManager.GetString("HelpURL_RingAngle", resourceCulture);
            }
        }
        
        public static string HelpURL_RingDirection {
            get {
                return ResourceManager.GetString("HelpURL_RingDirection", resourceCulture);
            }
        }
        
        public static string HelpURL_RingFunction {
            get {
                return ResourceManager.GetString("HelpURL_RingFunction", resourceCulture);
            }
        }
        
        public static string HelpURL_RingResponse {
            get {
                return ResourceManager.GetString("HelpURL_RingResponse", resourceCulture);
            }
        }
        
        public static string HelpURL_RingStopper {
            get {
                return ResourceManager.GetString("HelpURL_RingStopper", resourceCulture);
            }
        }
        
        public static string HelpURL_Timelapse {
            get {
                return ResourceManager.GetString("HelpURL_Timelapse", resourceCulture);
            }
        }
        
        public static string Home_Adjustment {
            get {
                return ResourceManager.GetString("Home_Adjustment", resourceCulture);
            }
        }
        
        public static string Home_AfCustomize {
            get {
                return ResourceManager.GetString("Home_AfCustomize", resourceCulture);
            }
        }
        
        public static string Home_ButtonSetting {
            get {
                return ResourceManager.GetString("Home_ButtonSetting", resourceCulture);
            }
        }
        
        public static string Home_CurrentlySetting {
            get {
                return ResourceManager.GetString("Home_CurrentlySetting", resourceCulture);
            }
        }
        
        public static string Home_DelaySetting {
            get {
                return ResourceManager.GetString("Home_DelaySetting", resourceCulture);
            }
        }
        
        public static string Home_FileIllegal {
            get {
                return ResourceManager.GetString("Home_FileIllegal", resourceCulture);
            }
        }
        
        public static string Home_FileLoadError {
            get {
                return ResourceManager.GetString("Home_FileLoadError", resourceCulture);
            }
        }
        
        public static string Home_FileLoadSecurityError {
            get {
                return ResourceManager.GetString("Home_FileLoadSecurityError", resourceCulture);
            }
        }
        
        public static string Home_FileSaveError {
            get {
                return ResourceManager.GetString("Home_FileSaveError", resourceCulture);
            }
        }
        
        public static string Home_FileSaveSecurityError {
            get {
                return ResourceManager.GetString("Home_FileSaveSecurityError", resourceCulture);
            }
        }
        
        public static string Home_FocusSpeed {
            get {
                return ResourceManager.GetString("Home_FocusSpeed", resourceCulture);
            }
        }
        
        public static string Home_FocusTime {
            get {
                return ResourceManager.GetString("Home_FocusTime", resourceCulture);
            }
        }
        
        public static string Home_IrisAngle {
            get {
                return ResourceManager.GetString("Home_IrisAngle", resourceCulture);
            }
        }
        
        public static string Home_LabelCustomSwitch {
            get {
                return ResourceManager.GetString("Home_LabelCustomSwitch", resourceCulture);
            }
        }
        
        public static string Home_LabelFocusRing {
            get {
                return ResourceManager.GetString("Home_LabelFocusRing", resourceCulture);
            }
        }
        
        public static string Home_LabelFocusSetButton {
            get {
                return ResourceManager.GetString("Home_LabelFocusSetButton", resourceCulture);
            }
        }
        
        public static string Home_LensSettingLoadError {
            get {
                return ResourceManager.GetString("Home_LensSettingLoadError", resourceCulture);
            }
        }
        
        public static string Home_MoveCount {
            get {
                return ResourceManager.GetString("Home_MoveCount", resourceCulture);
            }
        }
        
        public static string Home_RingAngleSetting {
            get {
                return ResourceManager.GetString("Home_RingAngleSetting", resourceCulture);
            }
        }
        
        public static string Home_RingDefault {
            get {
                return ResourceManager.GetString("Home_RingDefault", resourceCulture);
            }
        }
        
        public static string Home_RingDirectionSetting {
            get {
                return ResourceManager.GetString("Home_RingDirectionSetting", resourceCulture);
            }
        }
        
        public static string Home_RingFollowCamera {
            get {
                return ResourceManager.GetString("Home_RingFollowCamera", resourceCulture);
            }
        }
        
        public static string Home_RingResponseLinear {
            get {
                return ResourceManager.GetString("Home_RingResponseLinear", resourceCulture);
            }
        }
        
        public static string Home_RingResponseNonLinear {
            get {
                return ResourceManager.GetString("Home_RingResponseNonLinear", resourceCulture);
            }
        }
        
        public static string Home_RingResponseSetting {
            get {
                return ResourceManager.GetString("Home_RingResponseSetting", resourceCulture);
            }
        }
        
        public static string Home_RingReverse {
            get {
                return ResourceManager.GetString("Home_RingReverse", resourceCulture);
            }
        }
        
        public static string Home_RingSetting {
            get {
                return ResourceManager.GetString("Home_RingSetting", resourceCulture);
            }
        }
        
        public static string Home_SettingButton {
            get {
                return ResourceManager.GetString("Home_SettingButton", resourceCulture);
            }
        }
        
        public static string Home_SettingFileFilter {
            get {
                return ResourceManager.GetString("Home_SettingFileFilter", resourceCulture);
            }
        }
        
        public static string Home_SettingInput {
            get {
                return ResourceManager.GetString("Home_SettingInput", resourceCulture);
            }
        }
        
        public static string Home_SettingInputEnd {
            get {
                return ResourceManager.GetString("Home_SettingInputEnd", resourceCulture);
            }
        }
        
        public static string Home_SettingInputError {
            get {
                return ResourceManager.GetString("Home_SettingInputError", resourceCulture);
            }
        }
        
        public static string Home_SettingOutput {
            get {
                return ResourceManager.GetString("Home_SettingOutput", resourceCulture);
            }
        }
        
        public static string Home_SettingOutputEnd {
            get {
                return ResourceManager.GetString("Home_SettingOutputEnd", resourceCulture);
            }
        }
        
        public static string Home_SettingOutputError {
            get {
                return ResourceManager.GetString("Home_SettingOutputError", resourceCulture);
            }
        }
        
        public static string Home_SettingReturn {
            get {
                return ResourceManager.GetString("Home_SettingReturn", resourceCulture);
            }
        }
        
        public static string Home_SettingReturnEnd {
            get {
                return ResourceManager.GetString("Home_SettingReturnEnd", resourceCulture);
            }
        }
        
        public static string Home_SettingReturnError {
            get {
                return ResourceManager.GetString("Home_SettingReturnError", resourceCulture);
            }
        }
        
        public static string Home_SettingReturnQuestion {
            get {
                return ResourceManager.GetString("Home_SettingReturnQuestion", resourceCulture);
            }
        }
        
        public static string Home_SkipCount {
            get {
                return ResourceManager.GetString("Home_SkipCount", resourceCulture);
            }
        }
        
        public static string Home_SwitchSetting {
            get {
                return ResourceManager.GetString("Home_SwitchSetting", resourceCulture);
            }
        }
        
        public static string Menu_Adjustment {
            get {
                return ResourceManager.GetString("Menu_Adjustment", resourceCulture);
            }
        }
        
        public static string Menu_ButtonSetting {
            get {
                return ResourceManager.GetString("Menu_ButtonSetting", resourceCulture);
            }
        }
        
        public static string Menu_Connect {
            get {
                return ResourceManager.GetString("Menu_Connect", resourceCulture);
            }
        }
        
        public static string Menu_FirmwareInfo {
            get {
                return ResourceManager.GetString("Menu_FirmwareInfo", resourceCulture);
            }
        }
        
        public static string Menu_FunctionDescription {
            get {
                return ResourceManager.GetString("Menu_FunctionDescription", resourceCulture);
            }
        }
        
        public static string Menu_Home {
            get {
                return ResourceManager.GetString("Menu_Home", resourceCulture);
            }
        }
        
        public static string Menu_RingFocusSetting {
            get {
                return ResourceManager.GetString("Menu_RingFocusSetting", resourceCulture);
            }
        }
        
        public static string Menu_SwitchSetting {
            get {
                return ResourceManager.GetString("Menu_SwitchSetting", resourceCulture);
            }
        }
        
        public static string Menu_VersionInfo {
            get {
                return ResourceManager.GetString("Menu_VersionInfo", resourceCulture);
            }
        }
        
        public static string MFInterruptSensitive {
            get {
                return ResourceManager.GetString("MFInterruptSensitive", resourceCulture);
            }
        }
        
        public static string RingSetting_IrisAngle {
            get {
                return ResourceManager.GetString("RingSetting_IrisAngle", resourceCulture);
            }
        }
        
        public static string RingSetting_IrisAngleExplanation {
            get {
                return ResourceManager.GetString("RingSetting_IrisAngleExplanation", resourceCulture);
            }
        }
        
        public static string RingSetting_MFInterruptSensitiveExplanation {
            get {
                return ResourceManager.GetString("RingSetting_MFInterruptSensitiveExplanation", resourceCulture);
            }
        }
        
        public static string RingSetting_MFRingAngleSenstive {
            get {
                return ResourceManager.GetString("RingSetting_MFRingAngleSenstive", resourceCulture);
            }
        }
        
        public static string RingSetting_RingAngle {
            get {
                return ResourceManager.GetString("RingSetting_RingAngle", resourceCulture);
            }
        }
        
        public static string RingSetting_RingDirection {
            get {
                return ResourceManager.GetString("RingSetting_RingDirection", resourceCulture);
            }
        }
        
        public static string RingSetting_RingDirectionDefault {
            get {
                return ResourceManager.GetString("RingSetting_RingDirectionDefault", resourceCulture);
            }
        }
        
        public static string RingSetting_RingDirectionExplanation {
            get {
                return ResourceManager.GetString("RingSetting_RingDirectionExplanation", resourceCulture);
            }
        }
        
        public static string RingSetting_RingDirectionExplanationDescription1 {
            get {
                return ResourceManager.GetString("RingSetting_RingDirectionExplanationDescription1", resourceCulture);
            }
        }
        
        public static string RingSetting_RingDirectionExplanationDescription2 {
            get {
                return ResourceManager.GetString("RingSetting_RingDirectionExplanationDescription2", resourceCulture);
            }
        }
        
        public static string RingSetting_RingDirectionExplanationDescription3 {
            get {
                return ResourceManager.GetString("RingSetting_RingDirectionExplanationDescription3", resourceCulture);
            }
        }
        
        public static string RingSetting_RingDirectionExplanationForZ {
            get {
                return ResourceManager.GetString("RingSetting_RingDirectionExplanationForZ", resourceCulture);
            }
        }
        
        public static string RingSetting_RingDirectionFollowCamera {
            get {
                return ResourceManager.GetString("RingSetting_RingDirectionFollowCamera", resourceCulture);
            }
        }
        
        public static string RingSetting_RingDirectionReverse {
            get {
                return ResourceManager.GetString("RingSetting_RingDirectionReverse", resourceCulture);
            }
        }
        
        public static string RingSetting_RingFunction {
            get {
                return ResourceManager.GetString("RingSetting_RingFunction", resourceCulture);
            }
        }
        
        public static string RingSetting_RingFunctionFocus {
            get {
                return ResourceManager.GetString("RingSetting_RingFunctionFocus", resourceCulture);
            }
        }
        
        public static string RingSetting_RingFunctionIris {
            get {
                return ResourceManager.GetString("RingSetting_RingFunctionIris", resourceCulture);
            }
        }
        
        public static string RingSetting_RingResponse {
            get {
                return ResourceManager.GetString("RingSetting_RingResponse", resourceCulture);
            }
        }
        
        public static string RingSetting_RingResponseDescription {
            get {
                return ResourceManager.GetString("RingSetting_RingResponseDescription", resourceCulture);
            }
        }
        
        public static string RingSetting_RingResponseExplanation {
            get {
                return ResourceManager.GetString("RingSetting_RingResponseExplanation", resourceCulture);
            }
        }
        
        public static string RingSetting_RingResponseExplanationDescription1 {
            get {
                return ResourceManager.GetString("RingSetting_RingResponseExplanationDescription1", resourceCulture);
            }
        }
        
        public static string RingSetting_RingResponseExplanationDescription2 {
            get {
                return ResourceManager.GetString("RingSetting_RingResponseExplanationDescription2", resourceCulture);
            }
        }
        
        public static string RingSetting_RingResponseExplanationDescription2_AngleNotSupport {
            get {
                return ResourceManager.GetString("RingSetting_RingResponseExplanationDescription2_AngleNotSupport", resourceCulture);
            }
        }
        
        public static string RingSetting_RingResponseLinear {
            get {
                return ResourceManager.GetString("RingSetting_RingResponseLinear", resourceCulture);
            }
        }
        
        public static string RingSetting_RingResponseNonLinear {
            get {
                return ResourceManager.GetString("RingSetting_RingResponseNonLinear", resourceCulture);
            }
        }
        
        public static string StartPage_DontShowNext {
            get {
                return ResourceManager.GetString("StartPage_DontShowNext", resourceCulture);
            }
        }
        
        public static string StartPage_Start {
            get {
                return ResourceManager.GetString("StartPage_Start", resourceCulture);
            }
        }
        
        public static string StartPage_YouCanDo {
            get {
                return ResourceManager.GetString("StartPage_YouCanDo", resourceCulture);
            }
        }
        
        public static string StartPage_YouCanDoURL {
            get {
                return ResourceManager.GetString("StartPage_YouCanDoURL", resourceCulture);
            }
        }
        
        public static string VersionInfo_Back {
            get {
                return ResourceManager.GetString("VersionInfo_Back", resourceCulture);
            }
        }
        
        public static string VersionInfo_DownLoad {
            get {
                return ResourceManager.GetString("VersionInfo_DownLoad", resourceCulture);
            }
        }
        
        public static string VersionInfo_DownLoadURL {
            get {
                return ResourceManager.GetString("VersionInfo_DownLoadURL", resourceCulture);
            }
        }
        
        public static string VersionInfo_License {
            get {
                return ResourceManager.GetString("VersionInfo_License", resourceCulture);
            }
        }
        
        public static string VersionInfo_License_Contents {
            get {
                return ResourceManager.GetString("VersionInfo_License_Contents", resourceCulture);
            }
        }
        
        public static string VersionInfo_OnlineHelp {
            get {
                return ResourceManager.GetString("VersionInfo_OnlineHelp", resourceCulture);
            }
        }
        
        public static string VersionInfo_OnlineHelpURL {
            get {
                return ResourceManager.GetString("VersionInfo_OnlineHelpURL", resourceCulture);
            }
        }
        
        public static string VersionInfo_PersonalInformation {
            get {
                return ResourceManager.GetString("VersionInfo_PersonalInformation", resourceCulture);
            }
        }
        
        public static string VersionInfo_PersonalInformation_Contents {
            get {
                return ResourceManager.GetString("VersionInfo_PersonalInformation_Contents", resourceCulture);
            }
        }
        
        public static string VersionInfo_PersonalInformation_URL {
            get {
                return ResourceManager.GetString("VersionInfo_PersonalInformation_URL", resourceCulture);
            }
        }
        
        public static string VersionInfo_UpdateExist {
            get {
                return ResourceManager.GetString("VersionInfo_UpdateExist", resourceCulture);
            }
        }
        
        public static string VersionInfo_Version {
            get {
                return ResourceManager.GetString("VersionInfo_Version", resourceCulture);
            }
        }
    }
}
