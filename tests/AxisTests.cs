/*
 * Checks the per-axis calls of the TCP client, each test against its own new Rig: enable state,
 * signal and scale setters, error windows and ADC filters, stop decelerations, soft limits, reads
 * of several axes' profiles, and refused calls. Moves are started through Trap. Tests that need a
 * move to end poll with Rig.WaitFor rather than sleeping a fixed time. Round-trip tests set values
 * and read them back with the matching getters. The last test checks that a failed getter leaves
 * its ref arguments as they were.
 */
using Xunit;

namespace EvneDor.Tests
{
    public class AxisTests
    {
        /// <summary>
        /// Runs the four steps a point-to-point move needs, in order: trap mode, velocity, absolute
        /// target, then start. Only the start call's status is returned, so a refusal by one of the
        /// earlier setters is not seen by the caller.
        /// </summary>
        private static Status_E Trap(TCP tcp, ushort axis, double target, double vel)
        {
            tcp.LH_SetTrapMode(axis);
            tcp.LH_SetTrapVel(axis, vel);
            tcp.LH_SetTrapPos(axis, PosFlag_E.ABSOLUTE_POS, target);
            return tcp.LH_StartTrapMove(axis);
        }

        [Fact]
        public void EnableShowsInStatusAndSignalSetUpIsAccepted()
        {
            TCP tcp = new Rig().Tcp;
            // Starts null and is filled through ref; the asserts below dereference it, so a failed
            // read would throw rather than pass.
            AxisStatus_U status = null;
            // Axis 3 is read after both enabling and disabling, so bAxisEnableSts is seen to
            // follow each call.
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_AxisEnable(3));
            tcp.LH_GetAxisSts(3, ref status);
            Assert.True(status.bAxisEnableSts);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_AxisDisable(3));
            tcp.LH_GetAxisSts(3, ref status);
            Assert.False(status.bAxisEnableSts);
            // These setters are only checked for STATUS_OK; none of their values is read back
            // here.
            Status_E[] answers =
            {
                tcp.LH_LmtsEnable(3, LimitType_E.Both), tcp.LH_LmtsDisable(3, LimitType_E.Negative), tcp.LH_LmtSns(3, LimitType_E.Positive, IoSense_E.HIG_VALID),
                tcp.LH_HomeInputSns(3, IoSense_E.LOW_VALID), tcp.LH_SetEncScale(3, 0.5), tcp.LH_SetPulseScale(3, 2), tcp.LH_SetCtrlMode(3, CtrlTypeMode_E.OUTPU_DAC),
                tcp.LH_SetPulseMode(3, PulseType_E.PULSE_PUL_DIR), tcp.LH_SetCountSrc(3, SrcSwitch_E.SOURCE_ENCODER), tcp.LH_SetPulseOpp(3, PulseDirOpp_E.DIR_OPP_ENABLE),
                tcp.LH_SetEncSns(3, EncDirOpp_E.DIR_OPP_ENABLE), tcp.LH_SetEncScaleType(3, EncScaleType_E.ENCODER_SCALE_4),
            };
            Assert.All(answers, s => Assert.Equal(Status_E.STATUS_OK, s));
            uint sense = 0;
            // 0xA5 (1010 0101) mixes set and clear bits, so a mask read back shifted or inverted
            // would fail the equality.
            tcp.LH_SetGpiSns(1, 0xA5);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetGpiSns(1, ref sense));
            Assert.Equal(0xA5u, sense);
        }

        [Fact]
        public void ErrorWindowsAndFiltersRoundTrip()
        {
            TCP tcp = new Rig().Tcp;
            float alarm = 0, warn = 0, pos = 0, vel = 0;
            ushort ele = 0, velLoop = 0, gp = 0;
            tcp.LH_SetPosErrAlarmScope(1, 0.5f);
            tcp.LH_SetPosErrWarnScope(1, 0.25f);
            tcp.LH_SetPosFollowValue(1, 1.5f);
            tcp.LH_SetVelFollowValue(1, 2.5f);
            tcp.LH_SetEleLoopAdcFilter(1, 11);
            tcp.LH_SetVelLoopAdcFilter(1, 22);
            // The Gp filter goes to index 2 while the others go to index 1, so its getter must
            // read the index it is given.
            tcp.LH_SetGpAdcFilter(2, 33);
            tcp.LH_GetPosErrAlarmScope(1, ref alarm);
            tcp.LH_GetPosErrWarnScope(1, ref warn);
            tcp.LH_GetPosFollowValue(1, ref pos);
            tcp.LH_GetVelFollowValue(1, ref vel);
            tcp.LH_GetEleLoopAdcFilter(1, ref ele);
            tcp.LH_GetVelLoopAdcFilter(1, ref velLoop);
            tcp.LH_GetGpAdcFilter(2, ref gp);
            // 0.5, 0.25, 1.5 and 2.5 are exact in float, so exact equality holds without a
            // tolerance.
            Assert.Equal((0.5f, 0.25f, 1.5f, 2.5f), (alarm, warn, pos, vel));
            Assert.Equal((11, 22, 33), (ele, velLoop, gp));
        }

        [Fact]
        public void StopDecelerationsRoundTripAndBothStopsEndAMove()
        {
            TCP tcp = new Rig().Tcp;
            double prof = 0, axisDec = 0;
            tcp.LH_SetProfStopDec(500);
            tcp.LH_SetAxisStopDec(0, 1000);
            tcp.LH_GetProfStopDec(ref prof);
            tcp.LH_GetAxisStopDec(0, ref axisDec);
            Assert.Equal((500.0, 1000.0), (prof, axisDec));
            // In StopHomeAndServo the same call makes AxisEnbale read 0xFF; here axis 1 is
            // expected to be enabled afterwards.
            tcp.ServoCtrl(1);
            ushort moving = 0;
            // Each move covers 100 at velocity 10, so it is still running when the stops below are
            // issued.
            Assert.Equal(Status_E.STATUS_OK, Trap(tcp, 0, 100, 10));
            Assert.Equal(Status_E.STATUS_OK, Trap(tcp, 1, 100, 10));
            // Axis 0 gets a normal stop and axis 1 an emergency stop; only the emergency stop is
            // expected to raise bEMGAlarmSts.
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_AxisStop(0));
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_EMGStop(1));
            // The motion state is masked with 3 to wait only on bits 0 and 1, one bit for each of
            // the two axes that were moved.
            Rig.WaitFor(() => tcp.LH_Get_Motion_State(ref moving) == Status_E.STATUS_OK && (moving & 3) == 0);
            AxisStatus_U status = null;
            tcp.LH_GetAxisSts(1, ref status);
            Assert.True(status.bEMGAlarmSts);
            // The argument marks which flags to clear: only bEMGAlarmSts is set, and the next read
            // shows that alarm gone while the enable flag stays on.
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_ClrAxisSts(1, new AxisStatus_U { bEMGAlarmSts = true }));
            tcp.LH_GetAxisSts(1, ref status);
            Assert.False(status.bEMGAlarmSts);
            Assert.True(status.bAxisEnableSts);
        }

        [Fact]
        public void SoftLimitsRoundTripAndStopAMove()
        {
            TCP tcp = new Rig().Tcp;
            double[] limits = null;
            // Both sets positive and negative to -50; the later Positive call replaces only the
            // positive side, so Both then reads { 0.5, -50 }, positive first.
            tcp.LH_SetSoftLimitPos(2, LimitType_E.Both, -50);
            tcp.LH_SetSoftLimitPos(2, LimitType_E.Positive, 0.5);
            // Asking for one side returns a one-element array.
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetSoftLimitPos(2, LimitType_E.Positive, ref limits));
            Assert.Equal(new[] { 0.5 }, limits);
            tcp.LH_GetSoftLimitPos(2, LimitType_E.Both, ref limits);
            Assert.Equal(new[] { 0.5, -50 }, limits);
            tcp.LH_AxisEnable(2);
            // Only the positive soft limit is enabled, so the move toward 10 must halt when the
            // position reaches 0.5.
            tcp.LH_SetSoftLimitEnable(2, LimitType_E.Positive);
            Trap(tcp, 2, 10, 100);
            AxisStatus_U status = new AxisStatus_U();
            Rig.WaitFor(() => tcp.LH_GetAxisSts(2, ref status) == Status_E.STATUS_OK && status.bPosLimitSts);
            // limits is reused for the profile position, which should sit exactly on the 0.5 limit
            // and not past it.
            tcp.LH_GetAxisPrfPos(2, ref limits);
            Assert.Equal(0.5, limits[0]);
        }

        [Fact]
        public void ZeroModeAndProfileOfTwoAxes()
        {
            TCP tcp = new Rig().Tcp;
            tcp.ServoCtrl(1);
            // Axis 4 moves to 20 and axis 5 to -20 at speed 40, so their velocities have opposite
            // signs.
            Trap(tcp, 4, 20, 40);
            Trap(tcp, 5, -20, 40);
            double[] vel = null, acc = null, pos = null;
            // The trailing count reads two consecutive axes starting at 4, so index 0 is axis 4
            // and index 1 is axis 5.
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetAxisPrfVel(4, ref vel, 2));
            // Rounding to six places absorbs floating-point noise in the profile velocity.
            Assert.Equal((40.0, -40.0), (System.Math.Round(vel[0], 6), System.Math.Round(vel[1], 6)));
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetAxisPrfAcc(4, ref acc, 2));
            Assert.Equal(2, acc.Length);
            ushort moving = 0;
            // Waits for the whole motion-state word to be 0, every axis stopped, not just these
            // two.
            Rig.WaitFor(() => tcp.LH_Get_Motion_State(ref moving) == Status_E.STATUS_OK && moving == 0);
            tcp.LH_GetAxisPrfPos(4, ref pos, 2);
            Assert.Equal(new[] { 20.0, -20 }, pos);
            // Zeroing axis 5 moves its profile position from -20 to 0 and leaves axis 4 at 20.
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_ZeroPos(5));
            tcp.LH_GetAxisPrfPos(4, ref pos, 2);
            Assert.Equal(new[] { 20.0, 0 }, pos);
            AxisExeMode_E mode = AxisExeMode_E.AXIS_MODE_RUN;
            tcp.LH_SetAxisMode(4, AxisExeMode_E.AXIS_MODE_GEAR);
            tcp.LH_GetAxisMode(4, ref mode);
            Assert.Equal(AxisExeMode_E.AXIS_MODE_GEAR, mode);
        }

        [Fact]
        public void RefusedCallLeavesOutputAlone()
        {
            TCP tcp = new Rig().Tcp;
            float error = 9;
            double[] pos = { 1 };
            AxisExeMode_E mode = AxisExeMode_E.AXIS_MODE_HOME;
            // Index 8, index 7 with a count of 2 (which reaches 8), and index 99 are each refused.
            Assert.Equal(Status_E.DLL_PRM_ERROR_ZERO, tcp.LH_GetPosErrAlarmScope(8, ref error));
            Assert.Equal(Status_E.DLL_PRM_ERROR_ZERO, tcp.LH_GetAxisPrfPos(7, ref pos, 2));
            Assert.Equal(Status_E.DLL_PRM_ERROR_ZERO, tcp.LH_GetAxisMode(99, ref mode));
            // The outputs were preset to 9, { 1 } and AXIS_MODE_HOME, so any write on the error
            // path would show here.
            Assert.Equal((9f, 1.0, AxisExeMode_E.AXIS_MODE_HOME), (error, pos[0], mode));
        }
    }
}
