/*
 * Static front end for all lens commands, sharing one UsbSerialControl. Each request method opens
 * the port on demand when no control object is held and has the control write a frame. It then
 * blocks the calling thread until the receive thread signals a reply or the timeout passes, and
 * reports a success flag plus the reply bytes through its callback. With MockMode set, no serial
 * I/O happens and most methods return a canned reply. A firmware update runs FirmUpdateStart, then
 * SendFirmUpdateData for each block, then FirmUpdateEnd, and finally FirmUpdateFinish.
 */
using System;
using System.Text;
using LensUtility.Models;
using LensUtility.ViewModels;

namespace LensUtility.Utilities
{
    /// <summary>
    /// LENSインタフェースを扱うクラスです
    /// </summary>
    class LensClient
    {
        // ---------------------------------------------
        // レンズとのやり取りモジュール
        // ---------------------------------------------
        static UsbSerialControl serial;
         
        /// <summary>
        /// モック実行時trueにする
        /// </summary>
        public static bool MockMode { get; set; }

        /// <summary>
        /// 通信実行判定
        /// </summary>
        static bool CommMode { get { return !MockMode; } }

        /// <summary>
        /// 500 ms covers ordinary command replies. The 10 s value is used only for two waits in
        /// firmware mode: the send request after the boot switch and the reply to block 0.
        /// </summary>
        private static readonly int timeout_ms = 500;
        private static readonly int timeout_ms_for_firmup = 10 * 1000;

        /// <summary>
        /// Both sizes are 0x0100, that is 256 bytes, the same as one block returned by the
        /// whole-block GetLensData.
        /// </summary>
        public static readonly int AvailableRomSize = 0x0100;
        public static readonly int AvailableE2pSize = 0x0100;

        /// <summary>
        /// Protected constructor: all members are static, so outside code never creates an
        /// instance.
        /// </summary>
        protected LensClient() { }
        
        public static UsbSerialControl Serial
        {
            get { return serial; }
        }

        /// <summary>
        /// False whenever no control object exists, for example before Connect or after Disconnect.
        /// </summary>
        public static bool IsFirmwareUpdating
        {
            get { return (serial != null && serial.IsFirmwareUpdating); }
        }


        /// <summary>
        /// Disconnect resets isConnected but keeps lastPortName, so GetLastPortName still returns
        /// the previous port after a disconnect.
        /// </summary>
        static bool isConnected = false;
        static string lastPortName = "";

        /// <summary>
        /// ポートを開く
        /// </summary>
        public static bool Connect()
        {
            // Connect reuses an existing control object. In mock mode it counts as connected
            // without opening anything. On failure the control object is dropped, so the next
            // request starts over with a new one.
            if (serial == null)
            {
                serial = new UsbSerialControl();
            }

            //ポートを開く
            if (CommMode)
            {
                isConnected = serial.LensConnect();
            }
            else
            {
                isConnected = true;
            }

            if (isConnected)
            {
                lastPortName = serial.GetPortName();
            }
            else
            {
                serial = null;
            }

            return isConnected;
        }

        public static bool IsConnected => isConnected;

        /// <summary>
        /// Clears the flag first, then has the control close the port and stop its receive thread
        /// before the reference is dropped.
        /// </summary>
        public static void Disconnect()
        {
            //ポートを閉じる
            isConnected = false;

            if (serial != null)
            {
                serial.LensDisconnect();
                serial = null;
            }
        }

        public static string GetLastPortName()
        {
            return lastPortName;
        }

        /// <summary>
        /// Lens コネクトを開始します。
        /// </summary>
        public static void LensConnect(Action<bool, byte[]> onReceive)
        {
            // Success here means only that a reply arrived in time; unlike the data commands, the
            // response code is not checked. Mock mode reports success with null data.
            byte[] recv_data = null;

            if (CommMode)
            {
                if (serial == null)
                {
                    //ポートを開く
                    Connect();

                    if (serial == null)
                    {
                        onReceive(false, null);
                        return;
                    }
                }

                //送信要求
                serial.ReqLensConnect();

                //レスポンスを待つ
                if (serial.ReceiveResponse(timeout_ms, out recv_data) == false)
                {
                    onReceive(false, null);
                    return;
                }
            }


            if (onReceive != null)
            {
                onReceive(true, recv_data);
            }
        }

        /// <summary>
        /// Lens コネクトを終了します。
        /// </summary>
        public static void LensDisconnect(Action<bool, byte[]> onReceive)
        {
            byte[] recv_data = null;

            if (CommMode)
            {
                if (serial == null)
                {
                    //ポートを開く
                    Connect();

                    if (serial == null)
                    {
                        onReceive(false, null);
                        return;
                    }
                }

                //送信要求
                serial.ReqLensDisconnect();

                //レスポンスを待つ
                if (serial.ReceiveResponse(timeout_ms, out recv_data) == false)
                {
                    onReceive(false, null);
                    return;
                }
            }

            if (onReceive != null)
            {
                onReceive(true, recv_data);
            }
        }

        /// <summary>
        /// The first byte of a reply body is the response code. Any code below RESCODE_ERROR counts
        /// as success, and a null or empty body counts as failure.
        /// </summary>
        static bool isRescodeSuccess(byte[] recv_data)
        {
            bool ret = false;

            if ((recv_data != null) && (recv_data.Length != 0))
            {
                if (recv_data[0] < (byte)ResponseCode.RESCODE_ERROR)
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// キャッシュなしでE2P内のデータを指定したブロックの1Byteを取得します。
        /// </summary>
        public static void GetLensData(DataType type, byte block, byte offset, Action<bool, byte[]> onReceive)
        {
            // Size 1 asks for the single byte at offset inside the block.
            byte[] recv_data = null;

            if (CommMode)
            {
                if (serial == null)
                {
                    //ポートを開く
                    Connect();

                    if (serial == null)
                    {
                        onReceive(false, null);
                        return;
                    }
                }

                //送信要求
                serial.ReqGetLensData(type, block, offset, 1);

                //レスポンスを待つ
                if (serial.ReceiveResponse(timeout_ms, out recv_data) == false)
                {
                    onReceive(false, null);
                    return;
                }
            }
            else
            {
                recv_data = new byte[] { 0x00 };
            }

            if (onReceive != null)
            {
                onReceive(isRescodeSuccess(recv_data), recv_data);
            }
        }

        /// <summary>
        /// E2P内のデータを指定したブロックの1BLOCK(256Byte)を取得します。
        /// </summary>
        public static void GetLensData(DataType type, byte block, Action<bool, byte[]> onReceive)
        {
            // Offset 0 with size 0 asks for the whole block instead of one byte.
            byte[] recv_data = null;

            if (CommMode)
            {
                if (serial == null)
                {
                    //ポートを開く
                    Connect();

                    if (serial == null)
                    {
                        onReceive(false, null);
                        return;
                    }
                }

                //送信要求
                serial.ReqGetLensData(type, block, 0, 0);

                //レスポンスを待つ
                if (serial.ReceiveResponse(timeout_ms, out recv_data) == false)
                {
                    onReceive(false, null);
                    return;
                }
            }
            else
            {
                recv_data = new byte[] { 0x00 };
            }

            if (onReceive != null)
            {
                onReceive(isRescodeSuccess(recv_data), recv_data);
            }
        }

        /// <summary>
        /// おまかせ書き込み(ROMのみ)
        /// </summary>
        public static void SetLensData(byte offset, byte data, Action<bool, byte[]> onReceive)
        {
            // Shortcut that always targets block 0.
            SetLensData(0x00, offset, 1, new byte[] { data }, onReceive);
        }

        /// <summary>
        /// おまかせ書き込み(ROMのみ)
        /// </summary>
        public static void SetLensData(byte block, byte offset, ushort data, Action<bool, byte[]> onReceive)
        {
            // BitConverter emits the value in host byte order, low byte first on little-endian
            // machines, so 0x1234 is sent as 0x34, 0x12.
            SetLensData(block, offset, 2, BitConverter.GetBytes(data), onReceive);
        }

        public static void SetLensData(byte block, byte offset, byte data, Action<bool, byte[]> onReceive)
        {
            SetLensData(block, offset, 1, new byte[] { data }, onReceive);
        }

        /// <summary>
        /// おまかせ書き込み(ROMのみ)
        /// </summary>
        public static void SetLensData(byte block, byte offset, byte size, byte[] data, Action<bool, byte[]> onReceive)
        {
            // General write path for the overloads above. The data type is fixed to EEPROM, and
            // size is sent as given, separate from data.Length. Data must be non-null because it
            // is appended to the request header.
            byte[] recv_data = null;

            if (CommMode)
            {

                if (serial == null)
                {
                    //ポートを開く
                    Connect();

                    if (serial == null)
                    {
                        onReceive(false, null);
                        return;
                    }
                }

                //送信要求
                serial.ReqSetLensData(DataType.EEPROM, block, offset, size, data);

                //レスポンスを待つ
                if (serial.ReceiveResponse(timeout_ms, out recv_data) == false)
                {
                    onReceive(false, null);
                    return;
                }
            }
            else
            {
                recv_data = new byte[] { 0x00 };
            }

            if (onReceive != null)
            {
                onReceive(isRescodeSuccess(recv_data), recv_data);
            }
        }

        /// <summary>
        /// E2P情報の初期化
        /// </summary>
        public static void InitLensData(Action<bool, byte[]> onReceive)
        {
            // Sends the SetLensData command with a fixed parameter set and checks the reply code
            // like the other writes.
            byte[] recv_data = null;

            if (CommMode)
            {

                if (serial == null)
                {
                    //ポートを開く
                    Connect();

                    if (serial == null)
                    {
                        onReceive(false, null);
                        return;
                    }
                }

                //送信要求
                serial.ReqInitLensData();

                //レスポンスを待つ
                if (serial.ReceiveResponse(timeout_ms, out recv_data) == false)
                {
                    onReceive(false, null);
                    return;
                }
            }
            else
            {
                recv_data = new byte[] { 0x00 };
            }

            if (onReceive != null)
            {
                onReceive(isRescodeSuccess(recv_data), recv_data);
            }
        }

        /// <summary>
        /// Bootモード開始
        /// </summary>
        public static void FirmUpdateStart(UpdateMode mode, byte device, byte area, Action<bool, byte[]> onReceive)
        {
            // Switches the lens into boot mode and prepares the link for block transfer. Success
            // means the lens asked for data within 10 s.
            byte[] recv_data = null;

            if (CommMode)
            {
                if (serial == null)
                {
                    //ポートを開く
                    Connect();

                    if (serial == null)
                    {
                        onReceive(false, null);
                        return;
                    }
                }

                // Device 0 outside safe mode, with firmware that includes the OS, forces area 0x02
                // and needs the reconnect sequence below.
                if (device == 0 && (mode != UpdateMode.SAFEMODE) && BasicInfoViewModel.Current.FirmwareIncludeOS)
                {
                    area = 0x02;
                }

                //ブートモード要求
                serial.FirmUpdateStart(device, area);

                // online update のとき、再connecting
                if ((device == 0) && (mode != UpdateMode.SAFEMODE) && BasicInfoViewModel.Current.FirmwareIncludeOS)
                {
                    bool ret = false;

                    // Up to five attempts 600 ms apart, about 3 s in all. The first successful
                    // Connect resends the connect request, waits for its reply, pauses 100 ms and
                    // repeats the boot request once.
                    for (int i = 0; i < 5; i++)
                    {
                        System.Threading.Thread.Sleep(600);

                        if (Connect())
                        {
                            ret = true;

                            //送信要求
                            serial.ReqLensConnect();

                            //レスポンスを待つ
                            if (serial.ReceiveResponse(timeout_ms, out recv_data) == false)
                            {
                                onReceive(false, null);
                                return;
                            }

                            System.Threading.Thread.Sleep(100);
                            
                            //ブートモード要求
                            serial.FirmUpdateStart(device, area);

                            break;
                        }
                    }

                    if (ret == false)
                    {
                        onReceive(false, null);
                        return;
                    }
                }

                //ブートモードに移行
                serial.SetFirmUpdateMode(true);

                // Firmware mode is already set at this point. Once the rate rises to 3,000,000,
                // the receive thread parses incoming bytes as update messages, and a send request
                // from the lens raises sendRequestEvent. On timeout the rate returns to 19200.
                System.Threading.Thread.Sleep(10);

                //ブートモード用通信速度に変更
                serial.ChangeBaudrate(1000000 * 3);

                //作の送信要求を待つ
                if (serial.ReceiveSendRequest(timeout_ms_for_firmup, out recv_data) == false)
                {
                    //元に戻す
                    serial.ChangeBaudrate(19200);
                    onReceive(false, null);
                    return;
                }
            }
            else
            {
                // Mock mode only flips the control into firmware mode and sleeps 3 s in place of
                // the real handshake.
                if (serial == null) Connect();

                //ブートモードに移行
                serial.SetFirmUpdateMode(true);

                System.Threading.Thread.Sleep(3000);
            }

            if (onReceive != null)
            {
                onReceive(true, recv_data);
            }
        }

        /// <summary>
        /// ファームウェア送信
        /// </summary>
        public static void SendFirmUpdateData(int blockNumber, byte[] data, Action<bool, byte[]> onReceive)
        {
            // Sends one block framed by UpdateMessage. Block 0 may wait 10 s for its reply, later
            // blocks 500 ms. In firmware mode only an ACK raises responseEvent, so success means
            // ACK and the raw reply comes back. A NAK raises nakEvent instead, so this wait times
            // out and reports failure.
            byte[] recv_data = null;

            if (CommMode)
            {
                if (serial == null)
                {
                    //ポートを開く
                    Connect();

                    if (serial == null)
                    {
                        onReceive(false, null);
                        return;
                    }
                }

                var timeout = timeout_ms;

                if (blockNumber == 0)
                {
                    timeout = timeout_ms_for_firmup;
                }

                //送信
                serial.SendFirmUpdateData(data);

                //ACK/NAKを待つ
                if (serial.ReceiveResponse(timeout, out recv_data) == false)
                {
                    onReceive(false, null);
                    return;
                }
            }
            else
            {
                // Mock mode only sleeps 10 ms per block and reports success with null data.
                System.Threading.Thread.Sleep(10);
            }

            if (onReceive != null)
            {
                onReceive(true, recv_data);
            }
        }

        /// <summary>
        /// ファームウェア送信
        /// </summary>
        public static void FirmUpdateEnd(Action<bool, byte[]> onReceive)
        {
            // Ends the transfer with two end-of-transmission bytes. The first must draw a NAK
            // (nakEvent) and the second a reply on responseEvent, each within 500 ms.
            byte[] recv_data = null;

            if (CommMode)
            {
                if (serial == null)
                {
                    //ポートを開く
                    Connect();

                    if (serial == null)
                    {
                        onReceive(false, null);
                        return;
                    }
                }

                //送信
                serial.FirmUpdateEnd();

                //NAKを待つ
                if (serial.WaitNak(timeout_ms, out recv_data) == false)
                {
                    onReceive(false, null);
                    return;
                }

                //送信
                serial.FirmUpdateEnd();

                //ACK/NAKを待つ
                if (serial.ReceiveResponse(timeout_ms, out recv_data) == false)
                {
                    onReceive(false, null);
                    return;
                }
            }

            if (onReceive != null)
            {
                onReceive(true, recv_data);
            }
        }

        /// <summary>
        /// ファームウェアアップデートの終了(コンテキスト処理用)
        /// </summary>
        public static void FirmUpdateFinish()
        {
            // Leaves firmware mode before restoring 19200 baud, so the receive thread returns to
            // normal packet parsing. It does nothing when no control object exists, and in mock
            // mode only the mode is reset.
            if (serial == null) return;

            //通常モードに移行
            serial.SetFirmUpdateMode(false);

            if (CommMode)
            {
                //元に戻す
                serial.ChangeBaudrate(19200);
            }
        }

        /// <summary>
        /// Passes straight through and requires a live control object from a prior Connect.
        /// </summary>
        internal static void ChangeBaudrate(int baudrate)
        {
            serial.ChangeBaudrate(baudrate);
        }
    }
}
