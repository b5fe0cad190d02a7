/*
 * Runs a lens firmware update in the background and reports a percentage plus a state through
 * ProgressChanged. FirmwareUpdate takes the image from one of two sources: a local file chosen in
 * a dialog (VC and MAIN_BOOT modes), or an HTTP download that DecryptionFirmware turns into
 * device/area parts (all other modes). It then hands each stream to Update. Update sends the data
 * through LensClient in 1024-byte blocks, waiting for each block's callback, and adds acknowledged
 * bytes to sendedSize, which against a precomputed total drives DownloadProgress on the
 * dispatcher. Each state change assigns State before DownloadProgress, so the raised event carries
 * the matching state.
 */
using LensUtility.Frameworks;
using LensUtility.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace LensUtility.Models
{
    class FirmwareUpdateModel
    {
        //レスポンスタイムアウト(ミリ秒)
        private const int responseTimeout = (5 * 1000);
        //ダウンロードタイムアウト(ミリ秒)
        private const int downloadTimeout = ( 3 * 60 * 1000);

        /// <summary>
        /// Size of every block sent to the lens; also added once per part to the progress total, to
        /// cover the unread first block that Update sends ahead of the stream data.
        /// </summary>
        private readonly int BLOCK_SIZE = 1024;

        /// <summary>
        /// Bytes acknowledged so far across all parts of the current update. It is written from
        /// LensClient callbacks and reset before the first part only, so progress keeps rising from
        /// one part to the next.
        /// </summary>
        private int sendedSize = 0;
        private int downloadProgress;

        public event ProgressChangedHandler ProgressChanged = null;

        public UpdateState State { get; set; }

        /// <summary>
        /// Returns to Idle with zero progress; ProgressChanged fires once and carries Idle, because
        /// State is set first.
        /// </summary>
        public void Refresh()
        {
            this.State = UpdateState.Idle;
            this.DownloadProgress = 0;
        }

        // FWダウンロード
        public async void FirmwareUpdate(UpdateMode mode, string url = null, string decryptionKey = null)
        {
            // Runs on the calling thread before the first await, so listeners see Start at 0%
            // before any background work begins.
            this.State = UpdateState.Start;
            this.DownloadProgress = 0;

            await Task.Run(() =>
            {
                switch (mode)
                {
                    case UpdateMode.VC:
                    case UpdateMode.MAIN_BOOT:
                        {
                            // VC selects device 1 with area 0, and MAIN_BOOT selects device 0 with
                            // area 1; both go to FirmUpdateStart unchanged.
                            byte device = 0;
                            byte area = 0;
                            if (mode == UpdateMode.VC)
                            {
                                device = 0x01;
                            }
                            else  if (mode == UpdateMode.MAIN_BOOT)
                            {
                                area = 0x01;
                            }

                            // No chosen file ends in Cancel rather than Error, and, unlike
                            // firmupEnd, leaves the lens connection alone.
                            string file = selectFirmFile();
                            if (file == null)
                            {
                                firmupCancel();
                                return;
                            }

                            FileInfo fileInfo = new FileInfo(file);

                            // The extra block covers the first block Update sends before reading
                            // the file. Example: a 10,240-byte file gives 11,264, so after the
                            // first acknowledgement progress is 102,400 / 11,264 = 9%.
                            int totalSize = (int)(fileInfo.Length + BLOCK_SIZE);
                            sendedSize = 0;

                            bool result = false;

                            // Any exception while opening or sending counts as a failed update and
                            // ends in Error.
                            try
                            {
                                using (FileStream stream = new FileStream(file, FileMode.Open))
                                {
                                    result = Update(stream, mode, device, area, totalSize);
                                }
                            }
                            catch (Exception)
                            {
                                result = false;
                            }

                            if (result)
                            {
                                firmupEnd(UpdateState.Complete);
                            }
                            else
                            {
                                firmupEnd(UpdateState.Error);
                            }
                            break;
                        }

                    default:
                        // Declared outside the try so the finally block can close whichever
                        // response was obtained, including one carried by a WebException.
                        HttpWebResponse response = null;
                        try
                        {
                            // HttpWebRequestの作成
                            HttpWebRequest webreq = (HttpWebRequest)WebRequest.Create(url);
                            // 取得のタイムアウトを設定する
                            webreq.Timeout = responseTimeout;
                            // A response that does not arrive within responseTimeout makes
                            // GetResponse throw WebException, which is reported as NetworkError.
                            webreq.ReadWriteTimeout = downloadTimeout;
                            // サーバーからの応答を受信するためのHttpWebResponseを取得
                            response = webreq.GetResponse() as HttpWebResponse;
                            // 応答データを受信するためのStreamを取得
                            using (Stream resStream = response.GetResponseStream())
                            {
                                DecryptionFirmware decode = new DecryptionFirmware();

                                List<OutputDecrypt> list = new List<OutputDecrypt>();
                                // Decode fills list with decrypted parts, each carrying device,
                                // area, dataSize and a stream; a result of zero or less ends in
                                // Error without contacting the lens.
                                int result = decode.Decode(resStream, list, decryptionKey);
                                if (result > 0)
                                {
                                    // Safe mode writes only the device 0/area 0 part. If that part
                                    // is absent, the thrown exception is caught by the general
                                    // handler below and reported as Error.
                                    if (mode == UpdateMode.SAFEMODE)
                                    {
                                        OutputDecrypt safe = list.FirstOrDefault(v => { return (v.device == 0 && v.area == 0); });
                                        if (safe != null)
                                        {
                                            list.Clear();
                                            list.Add(safe);
                                        }
                                        else
                                        {
                                            throw new Exception("Internal error. Main area was not exists.");
                                        }
                                    }
                                    else
                                    {
                                        // With two or more parts, the device 0/area 0 part is
                                        // moved to the end so it is written after the others; a
                                        // single part is sent as is.
                                        if (list.Count >= 2)
                                        {
                                            OutputDecrypt boot = list.FirstOrDefault(v => { return (v.device == 0 && v.area == 0); });
                                            if (boot != null)
                                            {
                                                list.Remove(boot);
                                                list.Add(boot);
                                            }
                                        }
                                    }

                                    // The total is the sum over parts of dataSize plus one block
                                    // each. Example: parts of 4,096 and 8,192 bytes give 5,120 +
                                    // 9,216 = 14,336.
                                    int totalSize = 0;
                                    foreach (OutputDecrypt output in list)
                                    {
                                        totalSize += output.dataSize + BLOCK_SIZE;
                                    }

                                    // Reset once, so the percentage runs from 0 to 100 across all
                                    // parts rather than restarting per part.
                                    sendedSize = 0;
                                    bool update_result = false;
                                    foreach (OutputDecrypt output in list)
                                    {
                                        // Rewinds so Update reads each part from its start,
                                        // whatever position decoding left.
                                        output.ostream.Seek(0, SeekOrigin.Begin);
                                        update_result = Update(output.ostream, mode, output.device, output.area, totalSize);
                                        // Stops at the first failed part, so later parts are never
                                        // sent.
                                        if (!update_result)
                                        {
                                            break;
                                        }
                                    }

                                    if (update_result)
                                    {
                                        firmupEnd(UpdateState.Complete);
                                    }
                                    else
                                    {
                                        firmupEnd(UpdateState.Error);
                                    }
                                }
                                else
                                {
                                    firmupEnd(UpdateState.Error);
                                }
                            }
                            
                        }
                        catch (WebException we)
                        {
                            // Keeps the error response so the finally block closes it too.
                            response = we.Response as HttpWebResponse;
                            firmupEnd(UpdateState.NetworkError);
                        }
                        catch (TimeoutException)
                        {
                            firmupEnd(UpdateState.NetworkError);
                        }
                        catch (Exception)
                        {
                            firmupEnd(UpdateState.Error);
                        }
                        finally
                        {
                            if (response != null)
                            {
                                response.Close();
                            }
                        }
                        break;
                }
                

            });
        }

        /// <summary>
        /// Sends one stream to the lens and returns false if the start, any block, or the end step
        /// reports failure. After a successful start, block 0 is a fresh BLOCK_SIZE array sent
        /// without reading. The stream is then read in BLOCK_SIZE chunks until a read returns 0.
        /// FirmUpdateFinish is called after every attempt, including a failed start.
        /// </summary>
        private bool Update(Stream stream, UpdateMode mode, byte device, byte area, int totalSize)
        {
            bool update_result = true;
            // Disposing the reader also closes the passed stream, so the caller cannot reuse it
            // afterwards.
            using (BinaryReader reader = new BinaryReader(stream))
            {
                LensClient.FirmUpdateStart(mode, device, area , (bool result, byte[] res) =>
                {
                    // error collects failures from the start, block and end callbacks; it ends the
                    // send loop and decides update_result.
                    bool error = !result;
                    if (result)
                    {
                        AutoResetEvent ack = new AutoResetEvent(false);
                        int i = 0;
                        do
                        {
                            byte[] send = new byte[BLOCK_SIZE];
                            // Block 0 counts as a full block for progress, matching the extra
                            // BLOCK_SIZE in the callers' totals.
                            int size = BLOCK_SIZE;
                            if (i != 0)
                            {
                                // A short final read still sends the whole BLOCK_SIZE array; only
                                // the bytes actually read are added to progress.
                                size = reader.Read(send, 0, BLOCK_SIZE);
                                if (size == 0)
                                {
                                    break;
                                }
                            }
                            // i++ numbers the blocks 0, 1, 2 and so on; size is declared inside
                            // the loop, so each callback captures its own block's size.
                            LensClient.SendFirmUpdateData(i++, send, (bool resultSend, byte[] resSend) =>
                             {
                                 if (resultSend)
                                 {
                                     sendedSize += size;
                                     // Assigned on the UI thread because the setter raises
                                     // ProgressChanged. Example: totalSize 11,264 and sendedSize
                                     // 5,120 give 512,000 / 11,264 = 45%.
                                     Application.Current.Dispatcher.Invoke(() =>
                                     {
                                         DownloadProgress = (sendedSize * 100) / totalSize;
                                     });
                                 }
                                 else
                                 {
                                     error = true;
                                 }
                                 ack.Set();
                             });
                            // Blocks until the callback has run, so the next block is neither read
                            // nor sent before this one is acknowledged or fails.
                            ack.WaitOne();
                        } while (!error);
                        ack.Dispose();

                        if(!error)
                        {
                            // Reached only after every block succeeded; its callback can still
                            // turn the result into a failure.
                            LensClient.FirmUpdateEnd((bool resultEnd, byte[] resEnd) =>
                            {
                                error = !resultEnd;
                            });
                        }
                    }
                    
                    if (error)
                    {
                        update_result = false;
                    }
                });

                LensClient.FirmUpdateFinish();
            }
            return update_result;
        }

        #region Temporary for Connector!!
        /// <summary>
        /// Requests EEPROM data repeatedly with no exit condition. Each callback steps
        /// DownloadProgress by one on the UI thread, wrapping from 100 back to 0. It pauses one
        /// second when the read failed or returned 5 bytes or fewer.
        /// </summary>
        public async void ConnectorTest()
        {
            this.State = UpdateState.Start;
            this.DownloadProgress = 0;

            await Task.Run(() =>
            {
                while (true)
                {
                    LensClient.GetLensData(DataType.EEPROM, 0, (result_eeprom, eeprom) =>
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            if (this.DownloadProgress == 100)
                            {
                                this.DownloadProgress = 0;
                            }
                            else
                            {
                                this.DownloadProgress++;
                            }
                        }));

                        if (!result_eeprom || eeprom == null || eeprom.Length <= 5)
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                    });
                }
            });
        }
        #endregion

        /// <summary>
        /// Disconnects the lens first, then sets the final state and 100% on the UI thread, so the
        /// last ProgressChanged carries that state. It serves Complete, Error and NetworkError
        /// alike.
        /// </summary>
        private void firmupEnd(UpdateState state)
        {
            LensClient.Disconnect();
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.State = state;
                this.DownloadProgress = 100;
            }));
        }

        /// <summary>
        /// Unlike firmupEnd, leaves the connection open and resets progress to 0.
        /// </summary>
        private void firmupCancel()
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.State = UpdateState.Cancel;
                this.DownloadProgress = 0;
            }));
        }

        /// <summary>
        /// Returns null unless the dialog callback supplies a path.
        /// </summary>
        private string selectFirmFile()
        {
            string filePath = null;

            CommonFileUtils.LoadWithDialog(
                StringDefines.FileFilter_Bin + StringDefines.FileFormat_Bin,
                (string path) =>
                {
                    filePath = path;
                });

            return filePath;
        }

        /// <summary>
        /// The setter raises ProgressChanged with the new value and the current State on whatever
        /// thread assigns it, which is why background code reaches it through the dispatcher.
        /// </summary>
        public int DownloadProgress
        {
            get
            {
                return downloadProgress;
            }
            set
            {
                downloadProgress = value;
                if (ProgressChanged != null)
                {
                    ProgressChanged(downloadProgress, this.State);
                }
            }
        }

    }
}
