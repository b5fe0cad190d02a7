/*
 * Defines the shared limits, result codes and header offsets, plus a repeating-key XOR.
 * initAlgorithm loads a 32-byte key and resets the position. Each doAlgorithm call continues from
 * where the previous call stopped, so the output depends on the total bytes processed since init.
 */
using System;

namespace LensUtility.Utilities
{
    class EncryptionAlgorithm
    {
        /// <summary>
        /// 暗号鍵のサイズ
        /// </summary>
        public const int KEY_LENGTH = 32;
        /// <summary>
        /// データ最大サイズ
        /// </summary>
        public const int BINARY_DATA_LENGTH_MAX = 1048576;

        public const int RESULT_OK = 0;
        public const int ERROR_INVALID_KEY = -1;
        public const int ERROR_OPEN_FILE = -2;
        public const int ERROR_INVALID_FILE = -3;
        public const int ERROR_CRC = -4;
        public const int ERROR_WRITE = -5;

        /// <summary>
        /// The header is 1024 bytes: size at 64 to 67, CRC at 70 to 71, device at 72 and area at
        /// 73.
        /// </summary>
        public static readonly int CRC_VAL_LENGTH = 2;
        public static readonly int HEADER_DATA_LENGTH = 1024;
        public static readonly int HEADER_OFFSET_DATASIZE = 64;
        public static readonly int HEADER_OFFSET_VERSION = 68;
        public static readonly int HEADER_OFFSET_DATACRC = 70;
        public static readonly int HEADER_OFFSET_DEVICE = 72;
        public static readonly int HEADER_OFFSET_AREA = 73;

        int keyIndex;
        byte[] key = new byte[KEY_LENGTH];

        protected byte[] doAlgorithm(byte[] inData)
        {
            byte[] outData = new byte[inData.Length];
            for (int i = 0; i < inData.Length; i++)
            {
                outData[i] = (byte)(inData[i] ^ key[keyIndex]);
                // The index wraps from 31 back to 0, so the 33rd byte reuses key byte 0.
                keyIndex = (keyIndex + 1) % key.Length;
            }
            return outData;
        }

        protected void initAlgorithm(byte[] key)
        {
            keyIndex = 0;
            // Copies key.Length bytes into the fixed buffer. A longer key throws, and a shorter
            // one overwrites only the leading bytes.
            Array.Copy(key, this.key, key.Length);
        }
    }
}
