/*
 * Tests the static helpers that need no serial port: the label dictionaries and baud-rate stepping
 * in Enums, and the checksum, word and byte split, array, text conversion and AES helpers in
 * Shared. Each test calls the helpers directly with fixed inputs and checks the outputs.
 */
using System.Linq;
using System.Text;
using Miviro.UniConfig;
using Xunit;

namespace UniConfig.Tests
{
    public class EnumsTests
    {
        [Fact]
        public void CollectionsReturnTheirLabelsFromTheResources()
        {
            Assert.Equal("Neznámý", Enums.GetTransmissionPathTypesCollection()[Enums.TransmissionPathEnum.Unknown]);
            Assert.Equal("Lan", Enums.GetTransmissionPathTypesCollection()[Enums.TransmissionPathEnum.LAN]);
            // Reflection finds every public static parameterless method whose name starts with Get
            // and contains Collection. Each must return a non-empty dictionary; a return value
            // that is not an IDictionary makes the cast throw.
            var collections = typeof(Enums).GetMethods()
                .Where(m => m.IsStatic && m.Name.StartsWith("Get") && m.Name.Contains("Collection") && m.GetParameters().Length == 0);
            foreach (var m in collections)
                Assert.NotEmpty((System.Collections.IDictionary)m.Invoke(null, null));
        }

        [Fact]
        public void PriorBaudRateStepsDownAndWrapsToTheFastest()
        {
            Assert.Equal("4800", Enums.GetPriorBaudRate("9600"));
            // 1200 has no slower step, so the result wraps around to 115200.
            Assert.Equal("115200", Enums.GetPriorBaudRate("1200"));
        }
    }

    public class SharedTests
    {
        [Fact]
        public void CrcByIndexIsTheByteSumFromTheIndexToTheEnd()
        {
            // 1+2+3+250 = 256 is expected as 0, so only the low byte of the sum is kept. From
            // index 1 only 1+2 = 3 is summed, and a third argument of 1 limits the sum to bytes 0
            // and 1, again 1+2 = 3.
            Assert.Equal(0, Shared.CRCByIndex(new byte[] { 1, 2, 3, 250 }));
            Assert.Equal(3, Shared.CRCByIndex(new byte[] { 0xFF, 1, 2 }, 1));
            Assert.Equal(3, Shared.CRCByIndex(new byte[] { 1, 2, 7, 9 }, 0, 1));
            Assert.Equal(0, Shared.CRCByIndex(null));
        }

        [Fact]
        public void PageNumbersSplitIntoLowByteAndLowWord()
        {
            // 0x12345 keeps its low 16 bits as 0x2345, whose low byte is 0x45.
            Assert.Equal(0x45, Shared.LoBYTE(Shared.LoUInt16(0x12345)));
            Assert.Equal(0x2345, Shared.LoUInt16(0x12345));
        }

        [Fact]
        public void SubArrayAndCombineArrayCutAndJoin()
        {
            var data = new byte[] { 1, 2, 3, 4, 5 };
            Assert.Equal(new byte[] { 2, 3 }, data.SubArray(1, 2));
            Assert.Equal(data, Shared.CombineArray(data.SubArray(0, 2), data.SubArray(2, 3)));
        }

        [Fact]
        public void ByteConversionsOfTheParsers()
        {
            Assert.Equal("192.168.1.2", new byte[] { 192, 168, 1, 2 }.ConvertToDecFromByteArray(true));
            Assert.Equal("12", new byte[] { 1, 2 }.ConvertToDecFromByteArray());
            Assert.Equal("AB", new byte[] { 65, 0, 66 }.ConvertToCharFromByteArray());
            Assert.Equal("0A1B", Shared.ByteToHexString("0A1B".HexNumStringToByteArray()));
            Assert.Equal("10100101", "A5".HexToBinary());
            Assert.Equal("ab?c", "ab\u0001c".ReplaceNonPrintableCharacters("?"));
            Assert.True("12A4".IsValidCode());
            Assert.False("12B4".IsValidCode());
        }

        [Fact]
        public void AesEncryptionRoundTrips()
        {
            var plain = Encoding.ASCII.GetBytes("0123456789ABCDEF0123456789abcdef");
            var cipher = Shared.AesEncryptionProvider.EncryptBytes(plain);
            Assert.NotEqual(plain, cipher);
            Assert.Equal(plain, Shared.AesEncryptionProvider.DecryptBytes(cipher));
        }
    }
}
