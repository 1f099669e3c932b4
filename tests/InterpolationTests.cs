/*
 * Checks coordinated motion. Crd sets up a coordinate system of dimension 3 with profile map 0 to
 * 3 and a dfSynVelMax of 500. Segments and buffered commands are then queued, and RunToEnd starts
 * the system, waits for CRDSYS_FINISHED and reads the first three profile positions. Other tests
 * cover parameter round trips, buffer-space counting, override and stop deceleration, and segments
 * refused without set-up or with a zero radius.
 */
using Xunit;

namespace EvneDor.Tests
{
    public class InterpolationTests
    {
        private static TCP Crd()
        {
            TCP tcp = new Rig().Tcp;
            CrdPrm_T prm = new CrdPrm_T { uDimension = 3, uProfileMap = new ushort[] { 0, 1, 2, 3 }, dfSynVelMax = 500 };
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_SetCrdPrm(prm));
            return tcp;
        }

        private static double[] RunToEnd(TCP tcp)
        {
            Status_E state = Status_E.CRDSYS_IDLE;
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_CrdStart());
            Rig.WaitFor(() => tcp.LH_GetCrdStatus(ref state) == Status_E.STATUS_OK && state == Status_E.CRDSYS_FINISHED);
            double[] pos = null;
            // The count of 3 reads axes 0, 1 and 2 as one array.
            tcp.LH_GetAxisPrfPos(0, ref pos, 3);
            return pos;
        }

        [Fact]
        public void ParametersRoundTrip()
        {
            TCP tcp = new Rig().Tcp;
            // Each field is given a non-default value so that any field dropped on the way would
            // show.
            CrdPrm_T sent = new CrdPrm_T { uCrdIndex = 1, uDimension = 4, uSetOriginFlag = 1, uProfileMap = new ushort[] { 3, 2, 1, 0 }, uRev = new ushort[] { 9 }, dfSynVelMax = 100, dfSynAccMax = 1000, dfJTMs = 5, dfSetOriginPos = new[] { 1.0, 2, 3, 4 } };
            tcp.LH_SetCrdPrm(sent);
            // Only uCrdIndex is set on the request; it selects coordinate system 1 to read.
            CrdPrm_T read = new CrdPrm_T { uCrdIndex = 1 };
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetCrdPrm(ref read));
            Assert.Equal((sent.uDimension, sent.uSetOriginFlag, sent.dfSynVelMax, sent.dfSynAccMax, sent.dfJTMs), (read.uDimension, read.uSetOriginFlag, read.dfSynVelMax, read.dfSynAccMax, read.dfJTMs));
            Assert.Equal(sent.uProfileMap, read.uProfileMap);
            Assert.Equal(sent.uRev, read.uRev);
            Assert.Equal(sent.dfSetOriginPos, read.dfSetOriginPos);
            CrdBufMode_E mode = CrdBufMode_E.BUF_MODE_STATIC;
            tcp.LH_SetCrdBufferMode(CrdBufMode_E.BUF_MODE_DYNAMIC);
            tcp.LH_GetCrdBufferMode(ref mode);
            Assert.Equal(CrdBufMode_E.BUF_MODE_DYNAMIC, mode);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_InitLookAhead(new LookAheadPrm_T { wDataSum = 10, dfVelMax = 100 }));
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_SetLookAheadType(1));
        }

        [Fact]
        public void LinesAndArcRunToTheirEndPoints()
        {
            TCP tcp = Crd();
            // The absolute line ends at (3, 4), and the relative line adds (1, -1, 2), leaving the
            // axes at (4, 3, 2) before the arc.
            tcp.LH_LnXY(PosFlag_E.ABSOLUTE_POS, 3, 4, 100, 1000);
            tcp.LH_LnXYZ(PosFlag_E.RELATIVE_POS, 1, -1, 2, 100, 1000);
            // The GPIO command and the 20 ms delay are queued between segments; after the run,
            // output bit 5 is expected set.
            tcp.LH_BufGPIO(5, OutIoHandle_E.OUT_IO_OPEN);
            tcp.LH_BufDelayMs(20);
            tcp.LH_ArcXYR(4, 3, 0, 3, 2, CircleDir_E.CIRCLE_CCW, 100, 1000);
            // The XY arc leaves z at 2, so the batch ends at (0, 3, 2).
            Assert.Equal(new[] { 0.0, 3, 2 }, RunToEnd(tcp));
            uint output = 0;
            tcp.LH_GetOutputIoValue(1u << 5, ref output);
            Assert.Equal(1u << 5, output);
            // The second batch starts from (0, 3, 2); the final G0 line ends at (1, 1, 1).
            tcp.LH_ArcYZC(3, 2, 3, 0, 3, 1, CircleDir_E.CIRCLE_CW, 100, 1000);
            tcp.LH_LnXYZG0(1, 1, 1, 100, 1000);
            Assert.Equal(new[] { 1.0, 1, 1 }, RunToEnd(tcp));
        }

        [Fact]
        public void SpaceShrinksAndClearEmptiesIt()
        {
            TCP tcp = Crd();
            uint free = 0, motion = 0;
            // One line and one DA command are each expected to take one buffer entry, so free
            // drops by 2; LH_CrdClear restores the original count.
            tcp.LH_GetCrdSpace(ref free, ref motion);
            tcp.LH_LnXYG0(1, 1, 10, 100);
            tcp.LH_BufDA(0, -300);
            uint after = 0;
            tcp.LH_GetCrdSpace(ref after, ref motion);
            Assert.Equal(free - 2, after);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_CrdClear());
            tcp.LH_GetCrdSpace(ref after, ref motion);
            Assert.Equal(free, after);
        }

        [Fact]
        public void OverrideScalesVelocityAndStopDecelerationRoundTrips()
        {
            TCP tcp = Crd();
            double dec = 0, vel = 0;
            tcp.LH_SetCrdStopDec(250);
            tcp.LH_GetCrdStopDec(ref dec);
            Assert.Equal(250, dec);
            // An override of 0.5 halves the line's velocity of 20, so LH_GetCrdVel reads 10 right
            // after the start.
            tcp.LH_SetOverride(0.5);
            tcp.LH_LnXY(PosFlag_E.ABSOLUTE_POS, 30, 40, 20, 100);
            tcp.LH_CrdStart();
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetCrdVel(ref vel));
            Assert.Equal(10, vel, 6);
            Assert.Equal(Status_E.CRDSYS_RUNNING, tcp.GetCrdCurrentStatus());
            // Stopping axis 1, one of the coordinate system's axes, is expected to end the running
            // state.
            tcp.LH_AxisStop(1);
            Assert.NotEqual(Status_E.CRDSYS_RUNNING, tcp.GetCrdCurrentStatus());
        }

        [Fact]
        public void RefusedSegments()
        {
            TCP tcp = new Rig().Tcp;
            // Without LH_SetCrdPrm, a segment is refused with STATUS_ERROR.
            Assert.Equal(Status_E.STATUS_ERROR, tcp.LH_LnXY(PosFlag_E.ABSOLUTE_POS, 1, 1, 10, 100));
            tcp = Crd();
            // A radius of 0 is refused with ARC_RADIU_ZERO_ERR, and so is this centre-form arc.
            Assert.Equal(Status_E.ARC_RADIU_ZERO_ERR, tcp.LH_ArcXZR(0, 0, 1, 1, 0, CircleDir_E.CIRCLE_CW, 10, 100));
            Assert.Equal(Status_E.ARC_RADIU_ZERO_ERR, tcp.LH_ArcXYC(1, 1, 2, 2, 1, 1, CircleDir_E.CIRCLE_CW, 10, 100));
        }
    }
}
