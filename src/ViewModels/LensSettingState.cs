/*
 * Holds the enums and delegates the view models use to identify screens, popups, tooltips,
 * supported lens settings, connection progress and message-box styles. Members without explicit
 * values take consecutive integers, so reordering them changes the numbers they convert to.
 */
namespace LensUtility.ViewModels
{
    /// <summary>
    /// CONNECT is 0 and each later member counts up by one, ending with FUNCTION_DESCRIPTION at 8.
    /// </summary>
    public enum MenuId
    {
        CONNECT = 0,
        HOME,
        CSW_CBT_SETTING,
        CBT_SETTING,
        RING_SETTING,
        ADJUSTMENT,
        FIRMWARE_INFO,
        VERSION_INFO,
        FUNCTION_DESCRIPTION
    }

    internal enum SelectErrorType
    {
        AFLimit = 0,      //1㎜みを設定しようとした
        AFLimitMF = 1,    //MFセンサーとして1㎜Minかつ近いレンズ位置かつAFLimit_HighPrecisionが設定
        /// <summary>
        /// OtherAfMf has no explicit value, so it follows AFLimitMF and equals 2.
        /// </summary>
        OtherAfMf    //AF/MF共通 
    }

    internal enum TooltipType
    {
        None,
        Message,
        TitleMessage,
        ButtonFunction
    }

    public enum PopupId
    {
        None = 0,
        FunctionSelect = 1,
        RingDirection = 2,
        RingResponse = 3,
        AdjustmentPinto = 4,
        MFInterruptSenstive = 5,
        MFRingIrisAngle = 6
    }

    /// <summary>
    /// Explicit values run 0 to 12 without gaps, one per setting kind.
    /// </summary>
    public enum LensSettingSupport
    {
        CUSTOM_BUTTON = 0,
        CUSTOM_SWITCH = 1,
        MF_RING_FUNCTION = 2,
        MF_RING_DIRECTION = 3,
        MF_RING_RESPONSE = 4,
        MF_RING_ANGLE = 5,
        AF_LIMIT = 6,
        ADJUSTMENT_PINTO = 7,
        IRIS_RING_DIRECTION = 8,
        MF_RING_IRIS_ANGLE = 9,
        DELAY_SETTING = 10,
        FOCUS_MOVE_SHORTCUT = 11,
        MF_INTERRUPT_SENSITIVE = 12
    }

    /// <summary>
    /// Carries no arguments, so handlers get no data with the notification.
    /// </summary>
    public delegate void ChangeSpeedHandler();

    public enum ApplyTiming
    {
        SLEEP,
        SETTING
    }

    public enum ConnectState
    {
        NOT_CONNECT,
        CONNECTING,
        CONNECT_COMPLETE
    }

    internal enum FunctionDescriptionType
    { 
        Custom,
        Ring,
        Adjust
    }

    internal enum ConnectMode
    { 
        Customize,
        FirmwareUpdate,
        Standard
    }

    internal enum MessageType
    { 
        OK,
        YesNo
    }
}
