/*
 * Owns the lens serial port, the background thread that reads it, and three auto-reset events that
 * hand replies back to callers. Lens ports are found by scanning the local-machine device registry
 * for the known vendor/product pairs and keeping the ones that also appear among present serial
 * ports. Requests are framed by TAPinPacket or UpdateMessage and written on the caller's thread.
 * The receive thread collects bytes, parses them with the class chosen by FirmwareUpdating, stores
 * finished bytes in lastRecvData and sets the event for the result, which ReceiveResponse,
 * ReceiveSendRequest and WaitNak wait on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using LensUtility.ViewModels;

namespace LensUtility.Utilities
{
    /// <summary>
    /// USBシリアル通信を扱うクラスです
    /// </summary>
    class UsbSerialControl
    {
        /// <summary>
        /// Static, so all instances share one port; each constructor resets it to null.
        /// </summary>
        private static SerialPort lensPort;
        private Thread receiveDataThread;
        private TAPinPacket packet;
        private UpdateMessage update;
        /// <summary>
        /// rcvData collects bytes until a parse finishes; lastRecvData holds the last finished
        /// snapshot, written by the receive thread and read by waiting callers.
        /// </summary>
        private MemoryStream rcvData;
        private byte[] lastRecvData;
        private AutoResetEvent responseEvent;
        private AutoResetEvent sendRequestEvent;
        private AutoResetEvent nakEvent;
        private string lastOpenPort;
        /// <summary>
        /// FirmwareUpdating selects both the parser and the reply format; receiveDataThreadStop
        /// ends the receive loop.
        /// </summary>
        private bool FirmwareUpdating;
        private bool receiveDataThreadStop;

        /// <summary>
        /// Parallel arrays, where index i pairs venderIds[i] with productIds[i]. The single fields
        /// start as the first pair, and LensConnect overwrites them with the pair of the port it
        /// opened.
        /// </summary>
        public static string[] venderIds = new string[] { "2CD1", "2CD1" };
        public static string[] productIds = new string[] { "0002", "0005" };
        public static string venderId = "2CD1";
        public static string productId = "0002";

        public UsbSerialControl()
        {
            lensPort = null;
            receiveDataThread = null;
            FirmwareUpdating = false;
            receiveDataThreadStop = false;
            responseEvent = new AutoResetEvent(false);
            sendRequestEvent = new AutoResetEvent(false);
            nakEvent = new AutoResetEvent(false);
            packet = new TAPinPacket();
            update = new UpdateMessage();
        }

        /// <summary>
        /// レンズが接続されているポートを検索する
        /// </summary>
        public static bool searchLens()
        {
            // Reports whether any registry-listed lens port is among the ports present now,
            // without opening it.
            bool found = false;
            var lensPorts = new List<DeviceInfo>();

            getLensPortList(lensPorts);

            if (lensPorts.Count > 0)
            {
                foreach (string name in SerialPort.GetPortNames())
                {
                    if (lensPorts.Where(x => x.PortName == name).Count() != 0)
                    {
                        found = true;
                        break;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// For each ID pair, walks every bus and device key under the Enum key and passes matching
        /// device names to getPortNumber. An error on one bus is swallowed and the scan goes on; an
        /// error outside that loop ends the scan and keeps the entries already added.
        /// </summary>
        private static void getLensPortList(List<DeviceInfo> ports)
        {
            if (ports == null) return;

            try
            {
                for (int i = 0; i < venderIds.Length; i++)
                {
                    string vid = venderIds[i];
                    string pid = productIds[i];
                    // The dot matches any single character, including the separator between the
                    // two IDs, and matching ignores case.
                    var regex = new Regex(string.Format("VID_{0}.PID_{1}", vid, pid), RegexOptions.IgnoreCase);

                    using RegistryKey enumKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum");
                    foreach (string busName in enumKey.GetSubKeyNames())
                    {
                        try
                        {
                            using RegistryKey busKey = enumKey.OpenSubKey(busName);
                            foreach (string deviceName in busKey.GetSubKeyNames())
                            {
                                if (regex.Match(deviceName).Success)
                                {
                                    getPortNumber(deviceName, busKey, vid, pid, ports);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each instance subkey with a Device Parameters key adds one entry carrying its PortName
        /// value. A missing value gives a null name that never matches a present port.
        /// </summary>
        private static void getPortNumber(string deviceName, RegistryKey busKey, string venderId, string productId, List<DeviceInfo> ports)
        {
            try
            {
                using RegistryKey deviceKey = busKey.OpenSubKey(deviceName);
                foreach (string instanceName in deviceKey.GetSubKeyNames())
                {
                    try
                    {
                        using RegistryKey instanceKey = deviceKey.OpenSubKey(instanceName);
                        using RegistryKey paramKey = instanceKey.OpenSubKey("Device Parameters");
                        if (paramKey != null)
                        {
                            ports.Add(new DeviceInfo((string)paramKey.GetValue("PortName"), venderId, productId));
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public string GetPortName()
        {
            return lastOpenPort;
        }

        public bool IsFirmwareUpdating
        {
            get { return FirmwareUpdating; }
        }

        public void SetFirmUpdateMode(bool mode)
        {
            FirmwareUpdating = mode;
        }

        /// <summary>
        /// レンズのポートを探して開く
        /// </summary>
        public bool LensConnect()
        {
            // Tries present ports in GetPortNames order and stops at the first listed one that
            // opens, copying its IDs into the static fields. If a port is already open, openPort
            // succeeds at once without reopening.
            bool ret = false;
            var lensPorts = new List<DeviceInfo>();

            getLensPortList(lensPorts);

            if (lensPorts.Count > 0)
            {
                foreach (string name in SerialPort.GetPortNames())
                {
                    var matched = lensPorts.Where(x => x.PortName == name);

                    if (matched.Count() != 0 && openPort(name))
                    {
                        ret = true;
                        DeviceInfo device = matched.First();
                        venderId = device.VenderId;
                        productId = device.ProductId;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Resetting the packet counter makes the next session's first frame number 1.
        /// </summary>
        public void LensDisconnect()
        {
            closePort();
            packet.clrPacketNumber();
        }

        /// <summary>
        /// A port that is still open is kept as it is, and a closed leftover is torn down first. A
        /// new port uses 19200 baud, 8 data bits, no parity and one stop bit, with stale buffers
        /// discarded and 1 s timeouts. The receive thread starts only after the port reports open,
        /// and any exception closes everything and returns false.
        /// </summary>
        private bool openPort(string name)
        {
            bool ret = false;

            if (lensPort != null)
            {
                ret = lensPort.IsOpen;
                if (ret)
                {
                    return ret;
                }
                closePort();
            }

            int baudRate = 19200;
            Parity parity = Parity.None;
            int dataBits = 8;
            StopBits stopBits = StopBits.One;

            try
            {
                lensPort = new SerialPort(name, baudRate, parity, dataBits, stopBits);
                lensPort.Open();
                lensPort.DiscardInBuffer();
                lensPort.DiscardOutBuffer();
                lensPort.WriteTimeout = 1000;
                lensPort.ReadTimeout = 1000;

                if (lensPort.IsOpen)
                {
                    //受信スレッド開始
                    receiveDataThreadStop = false;
                    receiveDataThread = new Thread(new ParameterizedThreadStart(ReceiveWorker));
                    receiveDataThread.Start(this);
                    lastOpenPort = name;
                    ret = true;
                }
                else
                {
                    lensPort = null;
                }
            }
            catch (Exception)
            {
                closePort();
            }

            return ret;
        }

        /// <summary>
        /// Sets the stop flag and joins the receive thread before closing the port, so the loop
        /// finishes its current pass first. Partially received bytes are dropped afterwards.
        /// </summary>
        private void closePort()
        {
            lastOpenPort = null;

            //受信スレッド停止
            receiveDataThreadStop = true;
            if (receiveDataThread != null)
            {
                receiveDataThread.Join();
            }

            if (lensPort != null && lensPort.IsOpen)
            {
                serialPortClose();
            }

            lensPort = null;
            receiveDataThread = null;
            clearRcvBuffer();
        }

        private void serialPortClose()
        {
            try
            {
                lensPort.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// In firmware mode the raw snapshot is returned; otherwise only the data part from
        /// getResponseBody, which may be null. An event set while no one waited stays set, so the
        /// next call returns at once.
        /// </summary>
        public bool ReceiveResponse(int timeout_ms, out byte[] recv_data)
        {
            bool ret = responseEvent.WaitOne(timeout_ms);

            if (ret && lastRecvData != null)
            {
                if (FirmwareUpdating)
                {
                    recv_data = lastRecvData;
                }
                else
                {
                    recv_data = packet.getResponseBody(lastRecvData);
                }
                return ret;
            }

            recv_data = null;
            return ret;
        }

        /// <summary>
        /// Signalled when the lens sends its send request (START); no data comes back.
        /// </summary>
        public bool ReceiveSendRequest(int timeout_ms, out byte[] recv_data)
        {
            bool ret = sendRequestEvent.WaitOne(timeout_ms);
            recv_data = null;
            return ret;
        }

        /// <summary>
        /// Signalled by a NAK during firmware mode; no data comes back.
        /// </summary>
        public bool WaitNak(int timeout_ms, out byte[] recv_data)
        {
            bool ret = nakEvent.WaitOne(timeout_ms);
            recv_data = null;
            return ret;
        }

        /// <summary>
        /// The connect request carries a single zero parameter byte.
        /// </summary>
        public bool ReqLensConnect()
        {
            byte[] param = new byte[1];
            byte[] data = packet.Create(Target.LENS, FeatureNum.ReqLensConnect, param);
            return writeData(data);
        }

        public bool ReqLensDisconnect()
        {
            byte[] data = packet.Create(Target.LENS, FeatureNum.ReqLensDisconnect, null);
            return writeData(data);
        }

        /// <summary>
        /// Parameter layout: a leading zero byte, then data type, block, offset and size.
        /// </summary>
        public bool ReqGetLensData(DataType dataType, byte block, byte offset, byte size)
        {
            byte[] param = new byte[] { 0x00, (byte)dataType, block, offset, size };
            byte[] data = packet.Create(Target.LENS, FeatureNum.GetLensData, param);
            return writeData(data);
        }

        /// <summary>
        /// Same five-byte header as a read, followed by the bytes to write; param must be non-null
        /// because Enumerable.Concat rejects null.
        /// </summary>
        public bool ReqSetLensData(DataType dataType, byte block, byte offset, byte size, byte[] param)
        {
            byte[] header = new byte[] { 0x00, (byte)dataType, block, offset, size };
            byte[] data = packet.Create(Target.LENS, FeatureNum.SetLensData, header.Concat(param).ToArray());
            return writeData(data);
        }

        public bool ReqInitLensData()
        {
            byte[] param = new byte[] { 0x01, 0x01, 0x00, 0x00, 0x00 };
            byte[] data = packet.Create(Target.LENS, FeatureNum.SetLensData, param);
            return writeData(data);
        }

        /// <summary>
        /// The boot request is still a normal packet; callers switch to firmware mode only after
        /// it.
        /// </summary>
        public bool FirmUpdateStart(byte device, byte area)
        {
            byte[] param = new byte[] { device, area };
            byte[] data = packet.Create(Target.LENS, FeatureNum.UpdateFirmware, param);
            return writeData(data);
        }

        /// <summary>
        /// UpdateMessage frames the block and also advances its block counter.
        /// </summary>
        public bool SendFirmUpdateData(byte[] param)
        {
            byte[] data = update.setFirmData(param);
            return writeData(data);
        }

        public bool FirmUpdateEnd()
        {
            byte[] data = update.setEndData();
            return writeData(data);
        }

        /// <summary>
        /// With no port object the write fails without reconnecting. A port object that is no
        /// longer open triggers a fresh LensConnect first, and any write exception, timeouts
        /// included, returns false.
        /// </summary>
        private bool writeData(byte[] buffer)
        {
            bool ret = false;

            if (lensPort == null)
            {
                return false;
            }

            if (!lensPort.IsOpen)
            {
                LensConnect();
            }

            if (lensPort == null || !lensPort.IsOpen)
            {
                return false;
            }

            try
            {
                lensPort.Write(buffer, 0, buffer.Length);
                ret = true;
            }
            catch (TimeoutException)
            {
                ret = false;
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Thread entry point; the instance arrives as the start argument.
        /// </summary>
        private static void ReceiveWorker(object target)
        {
            (target as UsbSerialControl).runReceiveData();
        }

        /// <summary>
        /// 受信処理
        /// </summary>
        private void runReceiveData()
        {
            // Polls BytesToRead continuously until the port closes or the stop flag is set. OK,
            // NG, ERROR and ACK all set responseEvent, so callers tell them apart by the reply
            // bytes. START and NAK have their own events, and READY, NONE and CAN set nothing.
            if (lensPort == null) return;

            byte[] pending = null;
            Results result = Results.SKIP;

            do
            {
                try
                {
                    int size = lensPort.BytesToRead;
                    byte[] buffer = new byte[size];
                    lensPort.Read(buffer, 0, size);

                    if (size > 0)
                    {
                        if (pending != null)
                        {
                            pending = pending.Concat(buffer).ToArray();
                            result = analyzeReceiveData(pending);
                            // The receive stream now holds these bytes, or they were consumed.
                            pending = null;
                        }
                        else
                        {
                            result = analyzeReceiveData(buffer);
                        }

                        if (result == Results.OK || result == Results.NG || result == Results.ERROR || result == Results.ACK)
                        {
                            responseEvent.Set();
                            pending = null;
                        }
                        else if (result == Results.START)
                        {
                            sendRequestEvent.Set();
                            pending = null;
                        }
                        else if (result == Results.NAK)
                        {
                            nakEvent.Set();
                            pending = null;
                        }
                        else if (result == Results.SKIP)
                        {
                            // On SKIP, the raw bytes of this read are kept and put in front of the
                            // next read before parsing again.
                            pending = buffer;
                        }
                    }
                }
                catch (Exception)
                {
                    // A read failure in firmware mode shows the lens error message on the UI
                    // thread and blocks until the user closes it. In either mode the loop then
                    // ends, and reading stops until the port is reopened.
                    if (IsFirmwareUpdating)
                    {
                        var closed = new AutoResetEvent(false);
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            AppViewModel.Current.Message.Show(LensUtility.Properties.Resources.Common_LensError, new Action(() =>
                            {
                                AppViewModel.Current.Message.Close();
                                closed.Set();
                            }));
                        }));
                        closed.WaitOne();
                    }
                    break;
                }
            } while (lensPort.IsOpen && !receiveDataThreadStop);
        }

        /// <summary>
        /// Appends the new bytes and parses everything collected so far. READY keeps collecting,
        /// while any other result snapshots the bytes into lastRecvData and empties the buffer.
        /// Example: a 14-byte frame with 4 data bytes that arrives as 8 then 6 bytes gives READY
        /// first (endIndex 13 lies beyond 8 bytes), then a full check of all 14.
        /// </summary>
        private Results analyzeReceiveData(byte[] buff)
        {
            Results result = Results.SKIP;

            if (rcvData == null)
            {
                rcvData = new MemoryStream();
            }

            rcvData.Write(buff, 0, buff.Length);
            byte[] data = rcvData.ToArray();

            if (FirmwareUpdating)
            {
                result = update.chkRcvData(data);
            }
            else
            {
                result = packet.chkRcvData(data);
            }

            if (result != Results.READY)
            {
                lastRecvData = data;
                clearRcvBuffer();
            }

            return result;
        }

        private void clearRcvBuffer()
        {
            if (rcvData != null)
            {
                rcvData.Close();
                rcvData = null;
            }
        }

        /// <summary>
        /// Changes the speed of the open port in place and needs an existing port object.
        /// </summary>
        internal void ChangeBaudrate(int baudrate)
        {
            lensPort.BaudRate = baudrate;
        }
    }
}
