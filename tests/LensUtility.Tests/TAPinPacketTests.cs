/*
 * Tests the frames that TAPinPacket.Create builds and the verdicts that chkRcvData gives on a
 * received frame. Each TAPinPacket numbers its own frames, and its first frame gets number 1.
 * Answer therefore builds replies with a fresh instance, so a reply matches a host that has made
 * exactly one request.
 */
using System.Linq;
using LensUtility.Utilities;
using Xunit;

namespace LensUtility.Tests
{
    public class TAPinPacketTests
    {
        [Fact]
        public void RequestIsFramedWithLengthFunctionCrcAndEnd()
        {
            var frame = new TAPinPacket().Create(Target.LENS, FeatureNum.GetLensData, new byte[] { 0x01, 0x00 });

            // Byte 0 is the start byte and byte 1 the packet number, 1 for a first request. The
            // request's two data bytes end these nine bytes.
            Assert.Equal(new byte[] { 0x0F, 0x01, 0x00, 0x00, 0x03, 0x00, 0xF4, 0x01, 0x00 }, frame.Take(9));
            // The two CRC bytes cover the first nine bytes, and the end byte 0xF0 follows them.
            Assert.Equal(Crc.calcCrc(frame.Take(9).ToArray()), frame.Skip(9).Take(2));
            Assert.Equal(0xF0, frame[11]);
            // CRC-16/XMODEM, low byte first: its check value for "123456789" is 0x31C3.
            Assert.Equal(new byte[] { 0xC3, 0x31 }, Crc.calcCrc(System.Text.Encoding.ASCII.GetBytes("123456789")));
        }

        [Fact]
        public void PacketNumbersRunFromOneTo255AndSkipZero()
        {
            var packet = new TAPinPacket();
            byte[] frame = null;
            for (int i = 0; i < 256; i++)
            {
                frame = packet.Create(Target.LENS, FeatureNum.GetLensData, null);
                // When i is 254 the instance is making its 255th frame, so the number is 255.
                if (i == 254) Assert.Equal(255, frame[1]);
            }
            // The 256th frame wraps to 1, not 0.
            Assert.Equal(1, frame[1]);
        }

        // The lens answers with the number, target and function of the request it answers.
        private static byte[] Answer(FeatureNum function, params byte[] data)
        {
            return new TAPinPacket().Create(Target.LENS, function, data);
        }

        [Fact]
        public void AnswersAreCheckedAgainstTheRequest()
        {
            var host = new TAPinPacket();
            host.Create(Target.LENS, FeatureNum.GetLensData, new byte[] { 0x00 });

            var good = Answer(FeatureNum.GetLensData, 0x00, 0xAA, 0xBB);
            Assert.Equal(Results.OK, host.chkRcvData(good));
            Assert.Equal(new byte[] { 0x00, 0xAA, 0xBB }, host.getResponseBody(good));
            // Bytes left before the start byte do not change the verdict.
            Assert.Equal(Results.OK, host.chkRcvData(new byte[] { 0x00, 0x55 }.Concat(good).ToArray()));

            var badCrc = (byte[])good.Clone();
            // Byte 10 is the second CRC byte, so the frame fails its check.
            badCrc[10] ^= 0xFF;
            Assert.Equal(Results.NG, host.chkRcvData(badCrc));

            // A CommError reply gives ERROR whatever data it carries.
            Assert.Equal(Results.ERROR, host.chkRcvData(Answer(FeatureNum.CommError, 0x80)));
            // A reply whose function differs from the request gives NG.
            Assert.Equal(Results.NG, host.chkRcvData(Answer(FeatureNum.SetLensData, 0x00, 0xAA, 0xBB)));

            var incomplete = good.Take(8).ToArray();
            // An answer cut off at 8 bytes means the frame is not yet complete. The verdict is
            // READY and there is no body yet.
            Assert.Equal(Results.READY, host.chkRcvData(incomplete));
            Assert.Null(host.getResponseBody(incomplete));
            // Bytes with no start byte are skipped.
            Assert.Equal(Results.SKIP, host.chkRcvData(new byte[] { 0x00, 0x00 }));
        }

        [Fact]
        public void AnswerToAnEarlierRequestIsSkipped()
        {
            var host = new TAPinPacket();
            host.Create(Target.LENS, FeatureNum.GetLensData, null);
            host.Create(Target.LENS, FeatureNum.GetLensData, null);

            // The host's last request has number 2, so a reply numbered 1 answers an earlier
            // request.
            Assert.Equal(Results.SKIP, host.chkRcvData(Answer(FeatureNum.GetLensData, 0x00)));
        }
    }
}
