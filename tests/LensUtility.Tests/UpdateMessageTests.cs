/*
 * Tests UpdateMessage. setFirmData wraps up to 1024 firmware bytes in a numbered block with a CRC.
 * chkRcvData turns the lens's control bytes into results, and whether it counts an ACK depends on
 * whether a block has been sent yet.
 */
using System.Linq;
using LensUtility.Utilities;
using Xunit;

namespace LensUtility.Tests
{
    public class UpdateMessageTests
    {
        [Fact]
        public void FirmwareBlockIsPaddedWithSubAndEndsWithItsCrcHighByteFirst()
        {
            var block = new UpdateMessage().setFirmData(new byte[] { 0x11, 0x22, 0x33 });

            // 1029 is 3 leading bytes, plus 1024 firmware bytes, plus 2 CRC bytes.
            Assert.Equal(1029, block.Length);
            // After the first byte 0x02 come the block number 1 and 0xFE, which is 255 minus the
            // number.
            Assert.Equal(new byte[] { 0x02, 0x01, 0xFE, 0x11, 0x22, 0x33 }, block.Take(6));
            var firm = block.Skip(3).Take(1024).ToArray();
            // Data shorter than 1024 bytes is padded with 0x1A.
            Assert.All(firm.Skip(3), b => Assert.Equal(0x1A, b));
            var crc = Crc.calcCrc(firm);
            // The CRC covers only the 1024 firmware bytes. Its bytes are stored in the reverse of
            // calcCrc's order.
            Assert.Equal(new byte[] { crc[1], crc[0] }, block.Skip(1027));
        }

        [Fact]
        public void BlockNumbersWrapAfter255()
        {
            var message = new UpdateMessage();
            byte[] block = null;
            for (int i = 1; i <= 256; i++)
            {
                block = message.setFirmData(new byte[1024]);
                // Block 255 carries 255 and 0.
                if (i == 255) Assert.Equal(new byte[] { 255, 0x00 }, block.Skip(1).Take(2));
            }
            // Block 256 wraps to number 0, paired with 0xFF.
            Assert.Equal(new byte[] { 0x00, 0xFF }, block.Skip(1).Take(2));
        }

        [Fact]
        public void LensRepliesAreRead()
        {
            var message = new UpdateMessage();
            Assert.Equal(Results.START, message.chkRcvData(new byte[] { UpdateMessage.req_send }));
            // Before the first block an ACK or NAK is noise.
            Assert.Equal(Results.SKIP, message.chkRcvData(new byte[] { UpdateMessage.ack }));
            Assert.Equal(Results.NONE, message.chkRcvData(new byte[] { 0x00 }));

            message.setFirmData(new byte[] { 0x01 });
            // An ACK followed by a request to send reads as ACK, while an ACK followed by a cancel
            // reads as CAN.
            Assert.Equal(Results.ACK, message.chkRcvData(new byte[] { UpdateMessage.ack, UpdateMessage.req_send }));
            Assert.Equal(Results.NAK, message.chkRcvData(new byte[] { UpdateMessage.nak }));
            Assert.Equal(Results.CAN, message.chkRcvData(new byte[] { UpdateMessage.ack, UpdateMessage.can }));
        }
    }
}
