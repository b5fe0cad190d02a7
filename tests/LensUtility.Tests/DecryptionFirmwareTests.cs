/*
 * Tests for DecryptionFirmware.Decode. Encode builds a coded file from known parts, and the tests
 * check that Decode gives those parts back and refuses a damaged file or a malformed key. On
 * success Decode returns the number of parts and fills outputs in file order. On failure it
 * returns an error code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LensUtility.Utilities;
using Xunit;

namespace LensUtility.Tests
{
    public class DecryptionFirmwareTests
    {
        private const string Key = "00112233445566778899AABBCCDDEEFF0123456789ABCDEFFEDCBA9876543210";

        /// <summary>
        /// Codes a firmware file as the vendor's tool does: each part is a 1024-byte header (size
        /// at 64, CRC of the data at 70, device at 72, area at 73) and its data, and the whole file
        /// is XORed with the file key, which is the given key XORed with the tool's base key.
        /// </summary>
        private static byte[] Encode(string hexKey, params (byte device, byte area, byte[] data)[] parts)
        {
            var plain = new List<byte>();
            foreach (var part in parts)
            {
                var header = new byte[1024];
                // The data size goes in as a 4-byte int in the machine's byte order and fills
                // header bytes 64 to 67.
                BitConverter.GetBytes(part.data.Length).CopyTo(header, 64);
                // calcCrc gives two bytes, so the CRC fills header bytes 70 and 71.
                Crc.calcCrc(part.data).CopyTo(header, 70);
                header[72] = part.device;
                header[73] = part.area;
                plain.AddRange(header);
                plain.AddRange(part.data);
            }
            var baseKey = Encoding.ASCII.GetBytes("EncryptionToolBaseKeyEncryptionToolBaseKey").Take(32).ToArray();
            // Each pair of hex digits becomes one key byte. The key must therefore hold 64 hex
            // digits.
            var key = Enumerable.Range(0, 32).Select(i => (byte)(Convert.ToByte(hexKey.Substring(i * 2, 2), 16) ^ baseKey[i])).ToArray();
            // The key repeats every 32 bytes. For example, byte 1024, the first data byte, is
            // XORed with key[0] because 1024 % 32 is 0.
            return plain.Select((b, i) => (byte)(b ^ key[i % 32])).ToArray();
        }

        private static int Decode(byte[] file, List<OutputDecrypt> outputs, string key = Key)
        {
            return new DecryptionFirmware().Decode(new MemoryStream(file), outputs, key);
        }

        [Fact]
        public void FileWithTwoPartsDecodesToBoth()
        {
            // Casting i * 7 to a byte wraps the value, which gives a varied 3000-byte payload that
            // spans many key periods.
            var main = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
            var vc = new byte[] { 1, 2, 3, 4, 5 };
            var outputs = new List<OutputDecrypt>();

            Assert.Equal(2, Decode(Encode(Key, (0, 0, main), (1, 0, vc)), outputs));

            Assert.Equal(main, outputs[0].ostream.ToArray());
            // dataSize is read back from the header's size field, here 3000.
            Assert.Equal((0, 0, 3000), (outputs[0].device, outputs[0].area, outputs[0].dataSize));
            Assert.Equal(vc, outputs[1].ostream.ToArray());
            Assert.Equal(1, outputs[1].device);
        }

        [Fact]
        public void DamagedFilesAndBadKeysAreRefused()
        {
            var data = new byte[] { 9, 8, 7, 6 };
            var file = Encode(Key, (0, 0, data));

            var badCrc = (byte[])file.Clone();
            // XOR coding works byte by byte, so flipping a bit in coded byte 1024 flips the same
            // bit in the first data byte. The header stays valid but the CRC no longer matches.
            badCrc[1024] ^= 0x01;
            Assert.Equal(EncryptionAlgorithm.ERROR_CRC, Decode(badCrc, new List<OutputDecrypt>()));

            // A file one byte shorter than its header's size is invalid, and so is a file too
            // short to hold even one 1024-byte header.
            Assert.Equal(EncryptionAlgorithm.ERROR_INVALID_FILE, Decode(file.Take(file.Length - 1).ToArray(), new List<OutputDecrypt>()));
            Assert.Equal(EncryptionAlgorithm.ERROR_INVALID_FILE, Decode(file.Take(100).ToArray(), new List<OutputDecrypt>()));

            // A lowercase key, a key one digit short or a null key gives -1, even for a file that
            // decodes with the right key.
            Assert.Equal(-1, Decode(file, new List<OutputDecrypt>(), Key.ToLowerInvariant()));
            Assert.Equal(-1, Decode(file, new List<OutputDecrypt>(), Key.Substring(1)));
            Assert.Equal(-1, Decode(file, new List<OutputDecrypt>(), null));
        }
    }
}
