/*
 * Splits an encrypted firmware stream into decoded records, each kept in its own in-memory stream.
 * The constructor builds a base key from a passphrase. Decode then turns a hex key string into the
 * working key and reads header and payload pairs until the stream ends. Each 1024-byte header is
 * decrypted to get the payload length, device, area and CRC. The payload is decrypted with the
 * same running key stream and checked against that CRC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using System.Text.RegularExpressions;

namespace LensUtility.Utilities
{
    /// <summary>
    /// Holds one decoded record: the plaintext payload plus the device, area and byte count taken
    /// from its header.
    /// </summary>
    class OutputDecrypt
    {
        public MemoryStream ostream;

        public byte device;
        public byte area;
        public int dataSize;

        public OutputDecrypt()
        {
            ostream = new MemoryStream();

            device = 0;
            area = 0;
            dataSize = 0;

        }
    }

    /// <summary>
    /// Because the XOR key state lives in the base class, every decrypt step here depends on the
    /// order of the earlier initAlgorithm and doAlgorithm calls.
    /// </summary>
    class DecryptionFirmware : EncryptionAlgorithm
    {

        public delegate void DecryptProgressChanged(object sender, DecryptProgressChangedEventArgs e);
        public event DecryptProgressChanged ReportDecryptProgress;

        /// <summary>
        /// Pairs a passphrase with a 32-byte key; only the base key uses the passphrase, while the
        /// decryption key just has its bytes replaced.
        /// </summary>
        class KeyInfo
        {
            public string passPhrase;
            public byte[] key = new byte[KEY_LENGTH];
        }

        /// <summary>
        /// 解凍キー情報
        /// </summary>
        KeyInfo decryptionKeyInfo = new KeyInfo();

        /// <summary>
        /// BaseKey情報
        /// </summary>
        KeyInfo baseKeyInfo = new KeyInfo();

        public DecryptionFirmware()
        {
            // The base key must exist before Decode, because createDecryptionKey uses it to unwrap
            // the supplied key.
            baseKeyInfo.passPhrase = "EncryptionToolBaseKey";
            baseKeyInfo.key = createKey(baseKeyInfo.passPhrase);

        }
        /// <summary>
        /// Returns the number of records written, or a negative error code. On error, outputs keeps
        /// the records already added, including the half-filled one, because each entry is added
        /// before its size and CRC are checked.
        /// </summary>
        public int Decode(Stream istream, List<OutputDecrypt> outputs, string decKeyData)
        {
            DecryptProgressChangedEventArgs eventArgs = new DecryptProgressChangedEventArgs();
 
            // The null test must come first, since createDecryptionKey reads the string's Length.
            if (decKeyData == null || createDecryptionKey(decKeyData) != RESULT_OK) //解凍キーの生成
            {
                return ERROR_INVALID_KEY;
            }

            byte[] key = decryptionKeyInfo.key;
            // createDecryptionKey left the base key loaded, so the working key has to be loaded
            // after it, starting at key index 0.
            initAlgorithm(key);

            BinaryReader reader = new BinaryReader(istream);

            int result = 0;
            while (true)
            {
                byte[] header = reader.ReadBytes(HEADER_DATA_LENGTH);
                // Zero bytes means the stream ended cleanly and result stays the record count. A
                // partial header means the file is truncated.
                if (header.Length < HEADER_DATA_LENGTH)
                {
                    if (header.Length > 0)
                    {
                        result = ERROR_INVALID_FILE;
                    }
                    break;
                }
                OutputDecrypt output = new OutputDecrypt();
                outputs.Add(output);
                BinaryWriter writer = new BinaryWriter(output.ostream);

                // Header and payload share one key position. A 1024-byte header advances it by
                // 1024, which is 0 mod 32. After a 100-byte payload, the next header starts at key
                // index 4.
                byte[] dataHeader = doAlgorithm(header);

                // The size is little-endian at offsets 64 to 67. For example, bytes 00 10 00 00
                // give 4096. If the top bit of byte 67 is set, the value is negative and is
                // rejected below.
                int size = dataHeader[HEADER_OFFSET_DATASIZE + 3] << 24 |
                                 dataHeader[HEADER_OFFSET_DATASIZE + 2] << 16 |
                                 dataHeader[HEADER_OFFSET_DATASIZE + 1] << 8 |
                                 dataHeader[HEADER_OFFSET_DATASIZE + 0];
                if (size < 0 || size > BINARY_DATA_LENGTH_MAX)
                {
                    result = ERROR_INVALID_FILE;
                    break;
                }

                output.device = dataHeader[HEADER_OFFSET_DEVICE];
                output.area = dataHeader[HEADER_OFFSET_AREA];
                output.dataSize = size;

                byte[] crcChkData = new byte[CRC_VAL_LENGTH];
                Array.Copy(dataHeader, HEADER_OFFSET_DATACRC, crcChkData, 0, crcChkData.Length);

                byte[] data = reader.ReadBytes(size);
                if (data.Length < size)
                {
                    result = ERROR_INVALID_FILE;
                    break;
                }

                byte[] decryptedData = doAlgorithm(data);
                if (!Crc.calcCrc(decryptedData).SequenceEqual(crcChkData))
                {
                    result = ERROR_CRC;
                    break;
                }

                try
                {
                    // After this write, the stream's position sits at its end, so a reader of
                    // outputs has to seek back to 0.
                    writer.Write(decryptedData);
                    writer.Flush();
                    result++;
                }
                catch (Exception)
                {
                    result = ERROR_WRITE;
                    break;
                }
            }
            // Closing the BinaryReader also closes istream by default.
            if (reader != null)
            {
                reader.Close();
                reader = null;
            }
            return result;
        }

        /// <summary>
        /// 解凍キーの生成
        /// </summary>
        /// <param name="decryptionKeyData"></param>
        /// <returns></returns>
        private int createDecryptionKey(string decryptionKeyData)
        {
            // 64 hex digits give the 32 key bytes. The pattern accepts only uppercase A to F.
            if (decryptionKeyData.Length != 64)
            {
                return ERROR_INVALID_KEY;
            }
            if (!(Regex.Match(decryptionKeyData, "^[0-9A-F]+$").Success))
            {
                return ERROR_INVALID_KEY;
            }

            byte[] rawKey = new byte[KEY_LENGTH];

            for (int i = 0; i < rawKey.Length; i++)
            {
                string byteString = decryptionKeyData.Substring(i * 2, 2); // 値を取得
                // For example, "A3" becomes 163.
                rawKey[i] = (byte)Convert.ToInt32(byteString, 16);  // 16進数として数値に変換
            }
            // XORing the raw bytes with the base key gives the working key. This replaces the
            // algorithm state, which is why Decode loads the key again afterwards.
            initAlgorithm(baseKeyInfo.key);
            decryptionKeyInfo.key = doAlgorithm(rawKey);

            return RESULT_OK;
        }

        /// <summary>
        /// Repeats the ASCII passphrase to fill 32 bytes. A 21-character phrase gives fullCount 1
        /// and remain 11: one full copy, then its first 11 characters. An empty phrase throws on
        /// the division.
        /// </summary>
        private byte[] createKey(string passPhrase)
        {
            byte[] key = new byte[KEY_LENGTH];
            int fullCount = key.Length / passPhrase.Length;
            int remain = key.Length % passPhrase.Length;

            for (int i = 0; i < fullCount; i++)
            {
                Array.Copy(Encoding.ASCII.GetBytes(passPhrase), 0, key, i * passPhrase.Length, passPhrase.Length);
            }
            if (remain != 0)
            {
                Array.Copy(Encoding.ASCII.GetBytes(passPhrase), 0, key, fullCount * passPhrase.Length, remain);
            }
            return key;
        }

        private void onReportDecryptProgress(DecryptProgressChangedEventArgs e)
        {
            // Raises the event only when a handler is attached.
            if (ReportDecryptProgress != null)
            {
                ReportDecryptProgress(this, e);
            }
        }

    }
}
