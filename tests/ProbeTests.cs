/*
 * Checks the probe functions. A touch move latches where the probe meets a surface, a coordinated
 * line scan collects points, and position compare records axis positions as a line passes set
 * values. Where contact matters, a test sets SurfaceHeight on rig.Controller before moving. Each
 * test waits in Settle or WaitFor before reading results. Latched data stays until its clear call,
 * which the tests confirm by reading again.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace EvneDor.Tests
{
    public class ProbeTests
    {
        /// <summary>
        /// Waits until the low eight bits of the motion word are zero, meaning none of axes 0 to 7
        /// is moving; a word of 0x0104 keeps waiting and 0x0100 ends the wait.
        /// </summary>
        private static void Settle(TCP tcp)
        {
            ushort moving = 1;
            Rig.WaitFor(() => tcp.LH_Get_Motion_State(ref moving) == Status_E.STATUS_OK && (moving & 0xFF) == 0);
        }

        [Fact]
        public void TouchLatchesTheSurfacePointUntilCleared()
        {
            Rig rig = new Rig();
            TCP tcp = rig.Tcp;
            rig.Controller.SurfaceHeight = -2;
            ushort flag = 0, state = 0;
            // Touch needs the probe flag at 1; with 0, TouchWithProbeMaskedIsRefused gets
            // PROBE_TRIP_ERROR.
            tcp.LH_SetProbeFlag(1);
            tcp.LH_GetProbeFlag(ref flag);
            Assert.Equal(1, flag);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_TouchMove(5, 6, 0, 100, 1000, 10, 0, 0, -1));
            Settle(tcp);
            double[] pos = null;
            // Reads three axes starting at axis 0, so pos[2] is axis 2, latched at the surface
            // height -2, and pos[0] is the X target 5; the third Assert argument is decimal places
            // of precision.
            tcp.LH_GetAxisPrfPos(0, ref pos, 3);
            Assert.Equal(-2, pos[2], 9);
            Assert.Equal(5, pos[0], 9);
            uint word = 0;
            tcp.LH_Get_Probe_State(ref state);
            tcp.LH_Get_Probe_State_ForLH(ref word);
            // Bit 0 of both the short and the long probe state word is set after contact.
            Assert.Equal((1, 1u), (state & 1, word & 1));
            double[] head = null;
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetSC80CurData(ref head));
            Assert.Equal(3, head.Length);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_ClearProbeState(0));
            tcp.LH_Get_Probe_State(ref state);
            Assert.Equal(0, state & 1);
        }

        [Fact]
        public void TouchWithProbeMaskedIsRefused()
        {
            TCP tcp = new Rig().Tcp;
            tcp.LH_SetProbeFlag(0);
            Assert.Equal(Status_E.PROBE_TRIP_ERROR, tcp.LH_TouchMove(0, 0, -1, 10, 100, 5, 0, 0, -1));
        }

        [Fact]
        public void ScanReturnsItsPointsInOrderUntilCleared()
        {
            Rig rig = new Rig();
            TCP tcp = rig.Tcp;
            rig.Controller.SurfaceHeight = -100;
            tcp.LH_SetCrdPrm(new CrdPrm_T { uDimension = 2, uProfileMap = new ushort[] { 0, 1, 2, 3 } });
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_InitScanState(0x3));
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_SetScanStartState());
            tcp.LH_LnXY(PosFlag_E.ABSOLUTE_POS, 10, 0, 100, 1000);
            tcp.LH_CrdStart();
            Settle(tcp);
            List<ScanDataStruct> points = new List<ScanDataStruct>();
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetScanData(points));
            // A range is accepted rather than a single point count over the 10-unit line.
            Assert.InRange(points.Count, 8, 11);
            List<double> xs = points.Select(p => p.posData[0]).ToList();
            // X never decreases from one point to the next.
            Assert.Equal(xs.OrderBy(x => x), xs);
            // The first point carries the direction vector (1, 0, 0).
            Assert.Equal(new[] { 1.0, 0, 0 }, points[0].ijkData);
            Assert.Equal(3, points[0].deflectionData.Length);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_ClearScanData());
            points.Clear();
            tcp.LH_GetScanData(points);
            Assert.Empty(points);
        }

        [Fact]
        public void CompareCapturesThePositionsPassed()
        {
            TCP tcp = new Rig().Tcp;
            tcp.ServoCtrl(1);
            tcp.LH_SetCrdPrm(new CrdPrm_T { uDimension = 2, uProfileMap = new ushort[] { 0, 1, 2, 3 } });
            // On the line from (0, 0) to (5, 10), x is 2 exactly when y is 4.
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_SetAxesCompareCmd(0x3, new[] { 2.0, 4.0 }));
            tcp.LH_LnXY(PosFlag_E.ABSOLUTE_POS, 5, 10, 200, 1000);
            tcp.LH_CrdStart();
            ushort nums = 0, axes = 0;
            double[] pos = null;
            // The wait ends once two captures are counted; values are rounded to 9 places before
            // comparing.
            Rig.WaitFor(() => tcp.LH_GetAxesCompareData(ref nums, ref axes, ref pos) == Status_E.STATUS_OK && nums == 2);
            Assert.Equal(0x3, axes);
            Assert.Equal(new[] { 2.0, 4.0, 2.0, 4.0 }, pos.Select(p => System.Math.Round(p, 9)));
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_ClearAxesCompareState());
            tcp.LH_GetAxesCompareData(ref nums, ref axes, ref pos);
            Assert.Equal(0, nums);
            Settle(tcp);
            // Mask 0x2 clears only axis 1, so the read gives X at its target 5 and Y at 0.
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_ClearPulseAndEncoderCount(0x2));
            tcp.LH_GetAxisPrfPos(0, ref pos, 2);
            Assert.Equal(new[] { 5.0, 0 }, pos);
        }
    }
}
