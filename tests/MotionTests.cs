/*
 * Drives single axes through trapezoid, jog and home modes and checks where each move ends. It
 * also checks that parameter structs read back as written and that starts are refused in the wrong
 * state. Each test builds its own Rig, so every test talks to a newly constructed Controller. The
 * motion tests follow one order: enable an axis, select its mode, set velocity and target, start,
 * then poll through Arrived until the axis stops before reading its position.
 */
using Xunit;

namespace EvneDor.Tests
{
    public class MotionTests
    {
        /// <summary>
        /// Polls the motion state word until this axis's bit is zero, then returns the first
        /// profile position read for the axis. Shift binds tighter than &amp;, so for axis 2 a word
        /// of 0b0100 keeps waiting and 0b0000 ends the wait. The lambda checks STATUS_OK before the
        /// bit, so a failed read keeps polling instead of counting as stopped.
        /// </summary>
        private static double Arrived(TCP tcp, ushort axis)
        {
            ushort moving = 1;
            Rig.WaitFor(() => tcp.LH_Get_Motion_State(ref moving) == Status_E.STATUS_OK && (moving >> axis & 1) == 0);
            double[] pos = null;
            // The call fills pos; element 0 holds the axis passed in.
            tcp.LH_GetAxisPrfPos(axis, ref pos);
            return pos[0];
        }

        [Fact]
        public void TrapMovesToAbsoluteThenRelativeTarget()
        {
            TCP tcp = new Rig().Tcp;
            double target = 0, vel = 0;
            tcp.LH_AxisEnable(1);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_SetTrapMode(1));
            tcp.LH_SetTrapVel(1, 100);
            tcp.LH_SetTrapPos(1, PosFlag_E.ABSOLUTE_POS, 10);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_StartTrapMove(1));
            Assert.Equal(10, Arrived(tcp, 1));
            // The relative offset is applied to the current position 10, so the stored target
            // reads back as 6, and the velocity 100 set earlier is kept.
            tcp.LH_SetTrapPos(1, PosFlag_E.RELATIVE_POS, -4);
            tcp.LH_GetTrapPos(1, ref target);
            tcp.LH_GetTrapVel(1, ref vel);
            Assert.Equal((6.0, 100.0), (target, vel));
            tcp.LH_StartTrapMove(1);
            Assert.Equal(6, Arrived(tcp, 1));
        }

        [Fact]
        public void JogMovesToItsTarget()
        {
            TCP tcp = new Rig().Tcp;
            double target = 0, vel = 0;
            tcp.LH_AxisEnable(0);
            tcp.LH_SetJogMode(0);
            tcp.LH_SetJogVel(0, 50);
            // Axis 0 starts at 0 on a new controller, so relative -3 is stored as the target -3.
            tcp.LH_SetJogPos(0, PosFlag_E.RELATIVE_POS, -3);
            tcp.LH_GetJogPos(0, ref target);
            tcp.LH_GetJogVel(0, ref vel);
            Assert.Equal((-3.0, 50.0), (target, vel));
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_StartJogMove(0));
            Assert.Equal(-3, Arrived(tcp, 0));
        }

        [Fact]
        public void HomingFinishesAtItsOffsetThenTheFlagClears()
        {
            TCP tcp = new Rig().Tcp;
            Status_E state = Status_E.STATUS_OK;
            tcp.LH_AxisEnable(2);
            tcp.LH_SetHomeMode(2);
            // Only the high velocity and offset are set; the homing move is expected to finish at
            // the offset 2.5.
            tcp.LH_SetHomePrm(2, new HomePrm_T { dfHigVel = 100, dfOffsetMm = 2.5 });
            tcp.LH_GetHomeStatus(2, ref state);
            Assert.Equal(Status_E.HOME_UN_FINISHED, state);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_StartHomeMove(2));
            Assert.Equal(2.5, Arrived(tcp, 2));
            // The finish flag is waited for separately because it need not be set by the time the
            // axis reports stopped.
            Rig.WaitFor(() => tcp.LH_GetHomeStatus(2, ref state) == Status_E.STATUS_OK && state == Status_E.HOME_FINISH);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_ClearHomeFinishFlagCmd(2));
            tcp.LH_GetHomeStatus(2, ref state);
            Assert.Equal(Status_E.HOME_UN_FINISHED, state);
            // 0x4 is bit 2, the axis under test, so axis 2 reads finished again without a homing
            // move.
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_SetAxisHomeFlag(0x6, 0x4));
            tcp.LH_GetHomeStatus(2, ref state);
            Assert.Equal(Status_E.HOME_FINISH, state);
        }

        [Fact]
        public void ParameterStructsRoundTrip()
        {
            TCP tcp = new Rig().Tcp;
            TrapPrm_T trap = null;
            JogPrm_T jog = null;
            HomePrm_T home = null;
            tcp.LH_SetTrapPrm(3, new TrapPrm_T { dfVel = 1, dfAcc = 2, dfSmoothTimerMs = 3 });
            // A negative smoothing time is stored as given, since it reads back as -1.
            tcp.LH_SetJogPrm(3, new JogPrm_T { dfVel = 4, dfAcc = 5, dfSmoothTimerMs = -1 });
            HomePrm_T sent = new HomePrm_T { eHomeMode = HomeMode_E.MODE_6_HOME_INDEX, eRunDir = Dir_E.Dir_Neg, eIndexDir = Dir_E.Dir_Pos, wRev = 7, dfHigVel = 8, dfLowVel = 9, dfMaxAcc = 10, dfOffsetMm = 11, dfSearchHomeDisMm = 12, dfSearchIndexDisMm = 13, dfEscapeDisMm = 14 };
            tcp.LH_SetHomePrm(3, sent);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetTrapPrm(3, ref trap));
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetJogPrm(3, ref jog));
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetHomePrm(3, ref home));
            Assert.Equal((1.0, 2.0, 3.0), (trap.dfVel, trap.dfAcc, trap.dfSmoothTimerMs));
            Assert.Equal((4.0, 5.0, -1.0), (jog.dfVel, jog.dfAcc, jog.dfSmoothTimerMs));
            Assert.Equal((sent.eHomeMode, sent.eRunDir, sent.eIndexDir, sent.wRev), (home.eHomeMode, home.eRunDir, home.eIndexDir, home.wRev));
            Assert.Equal((8.0, 9.0, 10.0, 11.0, 12.0, 13.0, 14.0), (home.dfHigVel, home.dfLowVel, home.dfMaxAcc, home.dfOffsetMm, home.dfSearchHomeDisMm, home.dfSearchIndexDisMm, home.dfEscapeDisMm));
        }

        [Fact]
        public void StartRefusedForWrongModeOrDisabledAxis()
        {
            TCP tcp = new Rig().Tcp;
            // Jog mode is selected on a disabled axis: the start is refused for the disable first,
            // and once enabled, trap and home starts are refused for the mode.
            tcp.LH_SetJogMode(4);
            tcp.LH_SetJogVel(4, 10);
            Assert.Equal(Status_E.AXIS_DISABLE_ERR, tcp.LH_StartJogMove(4));
            tcp.LH_AxisEnable(4);
            Assert.Equal(Status_E.AXIS_CTRL_MODE_ERR, tcp.LH_StartTrapMove(4));
            Assert.Equal(Status_E.AXIS_CTRL_MODE_ERR, tcp.LH_StartHomeMove(4));
        }
    }
}
