/*
 * Defines byte-backed code sets for addressing a lens or adapter, naming a feature, and reading
 * back response and result statuses, plus a progress-event delegate. Each enum's underlying type
 * is byte, so a member casts to a single byte and back without loss.
 */
using LensUtility.ViewModels;

namespace LensUtility.Utilities
{
    /// <summary>
    /// Handlers receive the sender and a DecryptProgressChangedEventArgs; the delegate is internal,
    /// so only code in this assembly can use it.
    /// </summary>
    internal delegate void DecryptProgressChanged(object sender, DecryptProgressChangedEventArgs e);

    public enum Target : byte
    {
        LENS = 0x00,
        ADAPTER = 0x01
    }

    /// <summary>
    /// Values skip 0x01, so casting a raw byte of 0x01 yields an unnamed Mode value rather than
    /// throwing.
    /// </summary>
    public enum Mode : byte
    {
        ADAPTER = 0x00,
        UPDATE = 0x02
    }

    public enum RequestCode : byte
    {
        GET_SET = 0x00,
        INITIALIZE = 0x01
    }

    /// <summary>
    /// Success codes sit at 0x00–0x03 and failures at 0x80–0x83, so among the values shown bit 7
    /// alone marks a failure.
    /// </summary>
    public enum ResponseCode : byte
    {
        RESCODE_SUCCESS = 0x00,                                 // 要求が正しく処理できた
        RESCODE_SUCCESS_BUT_FORCE_AF = 0x01,              // AFスイッチ位置と設定値の組合せが正規でないため、強制的にAF固定に復帰させた
        RESCODE_SUCCESS_BUT_FORCE_SENS1 = 0x02,   // AF-S,AF-C,AF-A位置と設定値の組合せが正規でないため強制的にAF-A位置で復帰させた
        RESCODE_SUCCESS_BUT_FORCE_MIOFF = 0x03,     // MFIの感度が範囲外のため、強制的にMIOFFで復帰させた
        RESCODE_ERROR = 0x80,                                   // 要求処理が内部的に失敗した（ハードウェアの処理異常等)
        RESCODE_ILLEGAL_PARAM = 0x81,                     // 要求パラメータが不正（サイズ異常等）
        RESCODE_NOT_EXIST = 0x82,                                  // 要求パラメータが不正（設定値異常等）
        RESCODE_NOT_SUPPORT = 0x83                         // 要求がサポート外
    }

    /// <summary>
    /// Feature numbers occupy 0xF4–0xFF with gaps at 0xF6 and 0xFE; 0xFF reports a communication
    /// error rather than naming a request.
    /// </summary>
    public enum FeatureNum : byte
    {
        GetLensData = 0xF4, // 0xF4:LNRO     // レンズROMデータ（アダプタ・アップデート用） 
        SetLensData = 0xF5, // 0xF5:LNRW     // レンズROMデータ書き込み（アダプタ用）
        ChkLensMounted = 0xF7,    // 0xF7:MNTD    // レンズマウント状態確認
        ReqLensConnect = 0xF8,     // 0xF8:LCNCT      // レンズ接続要求
        ReqLensDisconnect = 0xF9,  // 0xF9:LDCCT    // レンズ切断要求
        GetBasicInfo = 0xFA, // 0xFA:BASIC        // レンズ基本情報（アダプタ用）
        SetAdjData = 0xFB,        // 0xFB:ADJSTW   // 調整値データ書き込み
        GetAdjData = 0xFC,     // 0xFC:ADJSTR  // 調整値データ読み込み
        UpdateFirmware = 0xFD, // 0xFD:UPDFRM      // レンズファーム更新制御（アダプタ・アップデート用）
        CommError = 0xFF            // 0xFF:ERROR         // レンズ通信エラーの発生
    }

    public enum LensCommType : byte
    {
        MOUNTED = 0x00,
        CONNECT = 0x01,
        DISCONNECT = 0x02,
        NONE = 0x03
    }
    
    public enum Results : byte
    {
        OK = 0x00,
        NG = 0x01,
        READY = 0x02,
        SKIP = 0x03,
        ERROR = 0x04,
        ACK = 0x05,
        NAK = 0x06,
        CAN = 0x07,
        START = 0x08,
        FAILED = 0x09,
        NONE = 0x0A,
    }

    public enum DataType : byte
    {
        ROM = 0x00, EEPROM = 0x01
    }
}
