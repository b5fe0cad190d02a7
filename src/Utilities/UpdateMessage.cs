/*
 * Builds and reads the messages of the firmware transfer. Blocks follow the XMODEM-1K layout: STX,
 * block number, its complement, 1024 data bytes and a two-byte CRC. blkNum counts the blocks
 * framed since the last clrBlkNum and also decides whether an ACK or NAK can belong to a block.
 */
using System;

namespace LensUtility.Utilities
{
    /// <summary>
    /// ファームウェアアップデート通信のメッセージを扱うクラスです
    /// </summary>
    public class UpdateMessage
    {
        public const byte stx = 0x02;
        public const byte sub = 0x1A;
        public const byte can = 0x18;
        public const byte eot = 0x04;
        public const byte req_send = 0x43;
        public const byte ack = 0x06;
        public const byte nak = 0x15;

        private const int transferLength = 1029;
        private const int firmLength = 1024;
        private const int headLength = 3;

        public short blkNum { get; private set; }

        public UpdateMessage()
        {
        }

        /// <summary>
        /// ファームウェアの1ブロックを送信データにする
        /// </summary>
        public byte[] setFirmData(byte[] data)
        {
            // A null block returns an all-zero message and leaves the counter unchanged. Longer
            // data is cut to 1024 bytes, and shorter data is padded with SUB; for example, 1000
            // bytes get 24 padding bytes.
            byte[] message = new byte[transferLength];
            byte[] firm = new byte[firmLength];

            if (data == null)
            {
                return message;
            }

            int length = (data.Length > firmLength) ? firmLength : data.Length;
            Array.Copy(data, 0, firm, 0, length);

            //余りを埋める
            int padding = firmLength - data.Length;
            for (int i = 0; i < padding; i++)
            {
                firm[data.Length + i] = sub;
            }

            // The CRC covers only the 1024 data bytes and is stored second byte first.
            byte[] crc = Crc.calcCrc(firm);

            // The counter rises before framing, so the first block is number 1 with complement
            // 0xFE.
            blkNum++;
            // Numbers go up to 255 and then wrap to 0, since the modulus is 256.
            byte number = (byte)(blkNum % 256);

            message[0] = stx;
            message[1] = number;
            message[2] = (byte)~number;
            Array.Copy(firm, 0, message, headLength, firm.Length);
            message[headLength + firmLength] = crc[1];
            message[headLength + firmLength + 1] = crc[0];

            return message;
        }

        public byte[] setCancelData()
        {
            return new byte[] { can };
        }

        public byte[] setEndData()
        {
            return new byte[] { eot };
        }

        public void clrBlkNum()
        {
            blkNum = 0;
        }

        /// <summary>
        /// 受信データをチェックする
        /// </summary>
        public Results chkRcvData(byte[] buffer)
        {
            // Scans every byte and lets later ones override earlier ones. A send request counts
            // only if nothing matched before it, and ACK or NAK become SKIP until a block has been
            // framed. Other bytes are ignored, leaving NONE when nothing matches. Example: a send
            // request followed by ACK, with blkNum 0, gives SKIP.
            Results result = Results.NONE;

            for (int i = 0; i < buffer.Length; i++)
            {
                switch (buffer[i])
                {
                    case req_send:
                        if (result == Results.NONE)
                        {
                            result = Results.START;
                        }
                        break;
                    case ack:
                        if (blkNum == 0)
                        {
                            result = Results.SKIP;
                        }
                        else
                        {
                            result = Results.ACK;
                        }
                        break;
                    case nak:
                        if (blkNum == 0)
                        {
                            result = Results.SKIP;
                        }
                        else
                        {
                            result = Results.NAK;
                        }
                        break;
                    case can:
                        result = Results.CAN;
                        break;
                }
            }

            return result;
        }
    }
}
