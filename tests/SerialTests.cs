using System.Text;
using Xunit;

namespace EvneDor.Tests
{
    /// <summary>
    /// Runs under stubs/with-lh-device.sh, where the stand-in LH device is the one serial port.
    /// </summary>
    public class SerialTests
    {
        [Fact]
        public void OpenFindsTheDeviceThenALineComesBack()
        {
            Serial serial = new Serial("", 38400, 8, 1, 0);
            Assert.True(serial.open());
            Assert.True(serial.connected);
            Assert.True(serial.Write("MOVE 12"));
            Assert.Equal("MOVE 12", serial.Read());
            serial.close();
            Assert.Equal(new[] { "/dev/ttyLH0" }, Serial.GetExistPort());
        }

        [Fact]
        public void Crc16()
        {
            Assert.Equal(0xFEE8, Serial.CRC16(Encoding.ASCII.GetBytes("123456789")));
            Assert.Equal(0, Serial.CRC16(new byte[0]));
        }
    }
}
