/*
 * Tests the Serial class against one serial device. Opening with an empty port name finds the
 * device and echoes a line back. Opening also moves past a listed port that never answers and
 * leaves no handle open on it. CRC16 returns fixed values for a known input and for empty input.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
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
            // An empty port name makes open search the listed ports.
            Serial serial = new Serial("", 38400, 8, 1, 0);
            Assert.True(serial.open());
            Assert.True(serial.connected);
            Assert.True(serial.Write("MOVE 12"));
            // The device sends back the line it received.
            Assert.Equal("MOVE 12", serial.Read());
            serial.close();
            Assert.Equal(new[] { "/dev/ttyLH0" }, Serial.GetExistPort());
        }

        [Fact]
        public void OpenGoesPastAPortThatDoesNotAnswerAndClosesIt()
        {
            // A second pseudo-terminal that never answers, as ttyLH1: the newer entry is listed first.
            Process silent = Process.Start("socat", new[] { "PTY,link=/dev/ttyLH1,raw,echo=0", "EXEC:sleep 60" });
            // Adds a sysfs entry so GetExistPort lists the second terminal.
            Directory.CreateDirectory("/sys/class/tty/ttyLH1/device/tty");
            try
            {
                Rig.WaitFor(() => File.Exists("/dev/ttyLH1"));
                Assert.Equal(new[] { "/dev/ttyLH1", "/dev/ttyLH0" }, Serial.GetExistPort());
                // Resolves the link to the real terminal path, so the open descriptors can be
                // checked against it.
                string pty = File.ResolveLinkTarget("/dev/ttyLH1", true).FullName;
                Serial serial = new Serial("", 38400, 8, 1, 0);
                Assert.True(serial.open());
                serial.close();
                // No open descriptor of this process points at the silent terminal after open
                // moved on.
                Assert.DoesNotContain(pty, Directory.GetFiles("/proc/self/fd").Select(fd => new FileInfo(fd).LinkTarget));
            }
            finally
            {
                // Cleanup runs even when an assertion fails, so later runs see only ttyLH0.
                silent.Kill(true);
                Directory.Delete("/sys/class/tty/ttyLH1", true);
                File.Delete("/dev/ttyLH1");
            }
        }

        [Fact]
        public void Crc16()
        {
            // Uses the common nine-digit check string; empty input gives 0.
            Assert.Equal(0xFEE8, Serial.CRC16(Encoding.ASCII.GetBytes("123456789")));
            Assert.Equal(0, Serial.CRC16(new byte[0]));
        }
    }
}
