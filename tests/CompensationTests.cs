/*
 * Checks compensation tables and firmware downloads, each test against its own new Rig. The round
 * trip sends two tables of different types, one of 100 points and one of a single point, together
 * with a clear flag of 1. It expects the types and their order, every point and the flag to come
 * back. The download tests write a random 5000-byte image to a temp file and expect the reported
 * Down_flash_ID to carry that image's length and CRC16; a path that does not exist must give
 * STATUS_ERROR.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace EvneDor.Tests
{
    public class CompensationTests
    {
        [Fact]
        public void TwoTablesRoundTripWithTheirPoints()
        {
            TCP tcp = new Rig().Tcp;
            CompensationData straight = new CompensationData(CompensationType.XTY);
            // 100 points with distance n * 5 (0 to 495) and error n * 0.001, enough to check that
            // more than a handful of points come back in order.
            for (int n = 0; n < 100; n++)
            {
                straight.datas.Add(new ErrorModel { distance = n * 5, err = n * 0.001 });
            }
            CompensationData linear = new CompensationData(CompensationType.ZLINEAR);
            linear.datas.Add(new ErrorModel { distance = -3, err = 0.25 });
            // The trailing 1 is what GetCompensationData returns as the clear value.
            Assert.Equal(Status_E.STATUS_OK, tcp.SetCompensationData(new List<CompensationData> { straight, linear }, 1));
            List<CompensationData> read = null;
            ushort clear = 0;
            Assert.Equal(Status_E.STATUS_OK, tcp.GetCompensationData(ref read, ref clear));
            Assert.Equal(1, clear);
            Assert.Equal(new[] { CompensationType.XTY, CompensationType.ZLINEAR }, read.ConvertAll(t => t.data_type));
            // Points are compared as (distance, err) tuples, position by position.
            Assert.Equal(straight.datas.ConvertAll(p => (p.distance, p.err)), read[0].datas.ConvertAll(p => (p.distance, p.err)));
            Assert.Equal((-3.0, 0.25), (read[1].datas[0].distance, read[1].datas[0].err));
        }

        [Fact]
        public void DownloadIsAcceptedWhole()
        {
            TCP tcp = new Rig().Tcp;
            byte[] image = new byte[5000];
            // Seed 3 gives the same image bytes on every run.
            new Random(3).NextBytes(image);
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, image);
            Assert.Equal((int)Status_E.STATUS_OK, tcp.Download_DSP_APP(file));
            SystemPara info = null;
            tcp.GetSystemInfo(ref info);
            // Expected as the decimal length, a slash, then the CRC16 as four uppercase hex
            // digits, for example "5000/" followed by the X4 form of Serial.CRC16(image).
            Assert.Equal(image.Length + "/" + Serial.CRC16(image).ToString("X4"), info.Down_flash_ID);
            Assert.Equal((int)Status_E.STATUS_OK, tcp.Download_BootLoader(file));
        }

        [Fact]
        public void MissingFileIsAnError()
        {
            TCP tcp = new Rig().Tcp;
            // A fresh GUID name under the temp folder gives a path that does not exist.
            Assert.Equal((int)Status_E.STATUS_ERROR, tcp.Download_BootLoader(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin")));
        }
    }
}
