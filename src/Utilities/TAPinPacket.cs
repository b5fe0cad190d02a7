/*
 * Builds and checks the framed packets of normal lens communication. A frame is a start byte,
 * packet number, target, reserved byte, little-endian 16-bit length, function byte, data, two CRC
 * bytes and an end byte; the length counts the function byte plus the data. Create records the
 * number, function and target it sent, and chkRcvData compares each reply with them, so a check
 * refers to the frame created last.
 */
using System;

namespace LensUtility.Utilities
{
    /// <summary>
    /// 通常通信のパケットを扱うクラスです
    /// </summary>
    class TAPinPacket
    {
        private const byte start = 0x0F;
        private const byte reserve = 0x00;
        private const byte end = 0xF0;
        private const byte packetOffset = 1;
        private const byte functionOffset = 6;
        private const byte headLength = 7;
        private const byte footLength = 3;

        private byte packetNum;

        public byte sndTarget { get; private set; }

        public byte kind { get; private set; }

        public TAPinPacket()
        {
        }

        /// <summary>
        /// 送信パケットを作成する
        /// </summary>
        public byte[] Create(Target target, FeatureNum feature, byte[] data)
        {
            // Null data is sent as an empty payload. Example: 5 data bytes give length 6 and a
            // 15-byte frame, made of 12 head bytes plus 3 footer bytes.
            int length = (data == null) ? 0 : data.Length;

            setPacketNumber();

            ushort dataLength = (ushort)(length + 1);
            kind = (byte)feature;
            sndTarget = (byte)target;

            byte[] head = new byte[headLength + length];
            byte[] foot = new byte[footLength];

            head[0] = start;
            head[packetOffset] = packetNum;
            head[2] = sndTarget;
            head[3] = reserve;
            head[4] = (byte)(dataLength & 0x00FF);
            head[5] = (byte)((dataLength & 0xFF00) >> 8);
            head[functionOffset] = kind;

            if (data != null)
            {
                Array.Copy(data, 0, head, headLength, length);
            }

            // The CRC covers the whole head, from the start byte through the last data byte, and
            // fills the first two footer bytes.
            byte[] crc = Crc.calcCrc(head);
            Array.Copy(crc, 0, foot, 0, crc.Length);
            foot[2] = end;

            byte[] packetData = new byte[head.Length + foot.Length];
            Array.Copy(head, 0, packetData, 0, head.Length);
            Array.Copy(foot, 0, packetData, head.Length, foot.Length);

            return packetData;
        }

        /// <summary>
        /// Numbers run from 1 to 255 and then wrap back to 1, so 0 never appears in a sent frame.
        /// </summary>
        private void setPacketNumber()
        {
            if (packetNum == 0xFF)
            {
                packetNum = 0;
            }
            packetNum++;
        }

        /// <summary>
        /// Reset to 0 so the next frame is number 1.
        /// </summary>
        public void clrPacketNumber()
        {
            packetNum = 0;
        }

        /// <summary>
        /// 受信データをチェックする
        /// </summary>
        public Results chkRcvData(byte[] strage)
        {
            // Uses the first start byte found. No start byte gives SKIP, and a frame still missing
            // bytes gives READY. A complete frame is tested in this order: CRC mismatch is NG, a
            // CommError function is ERROR, a number other than the last one sent (or 0) is SKIP,
            // and a function, target or end-byte mismatch is NG. Any exception gives NG.
            int endIndex = 0;
            int dataLength = 0;
            Results result = Results.OK;

            try
            {
                int startIndex = Array.IndexOf(strage, start);

                if (strage.Length >= 6 + startIndex && startIndex != -1)
                {
                    dataLength = strage[startIndex + 4] | (strage[startIndex + 5] << 8);
                    // Example: length 6 gives endIndex 6+7+3-2 = 14, the index of the end byte for
                    // a frame starting at 0; a later start moves it by the same amount.
                    endIndex = startIndex + dataLength + headLength + footLength - 2;
                }

                if (strage.Length > endIndex && endIndex != 0)
                {
                    // The CRC is recomputed over the head and data, which is the length plus six
                    // bytes.
                    byte[] body = new byte[dataLength + headLength - 1];
                    Array.Copy(strage, startIndex, body, 0, dataLength + headLength - 1);
                    byte[] crc = Crc.calcCrc(body);

                    if (strage[endIndex - 2] != crc[0] || strage[endIndex - 1] != crc[1])
                    {
                        result = Results.NG;
                    }
                    else if (strage[startIndex + functionOffset] == (byte)FeatureNum.CommError)
                    {
                        result = Results.ERROR;
                    }
                    else if (strage[startIndex + packetOffset] != packetNum || strage[startIndex + packetOffset] == 0)
                    {
                        result = Results.SKIP;
                    }
                    else if (strage[startIndex + functionOffset] != kind || strage[startIndex + 2] != sndTarget || strage[endIndex] != end)
                    {
                        result = Results.NG;
                    }
                }
                else if (startIndex == -1)
                {
                    result = Results.SKIP;
                }
                else
                {
                    result = Results.READY;
                }
            }
            catch (Exception)
            {
                result = Results.NG;
            }

            return result;
        }

        /// <summary>
        /// レスポンスのデータ部を取り出す
        /// </summary>
        public byte[] getResponseBody(byte[] strage)
        {
            // Returns just the data bytes: the length minus one, because the length includes the
            // function byte. For example, length 6 yields the 5 bytes after the 7-byte head. It
            // returns null when there is no start byte or the buffer ends early.
            int startIndex = Array.IndexOf(strage, start);

            if (strage.Length >= 6 + startIndex && startIndex != -1)
            {
                int dataLength = strage[startIndex + 4] | (strage[startIndex + 5] << 8);
                byte[] body = new byte[dataLength - 1];

                if (strage.Length >= startIndex + headLength + dataLength - 1)
                {
                    Array.Copy(strage, startIndex + headLength, body, 0, dataLength - 1);
                    return body;
                }
                return null;
            }

            return null;
        }
    }
}
