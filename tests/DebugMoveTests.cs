/*
 * Checks the debug-move calls. A move is set up from a JogDebugDataSet_* object and runs on the
 * axes picked by the first byte of enable_config, which acts as an axis mask here: 0x01 is axis 0,
 * 0x02 is axis 1, 0x04 is axis 2, 0x03 is axes 0 and 1. The bytes after it act as data codes.
 * Record waits until GetAxisMotionState reads 0 for an axis and then fetches that axis's
 * JogDataList. Tests check which typed list each JogDataType channel fills and its first and last
 * samples. The remaining tests cover stop, home and servo, refused inputs, and JogDataType.Add
 * parsing text.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace EvneDor.Tests
{
    public class DebugMoveTests
    {
        /// <summary>
        /// state starts at 1 so it cannot look finished before the first successful read; the axis
        /// check guards against getting another axis's record.
        /// </summary>
        private static JogDataList Record(TCP tcp, ushort axis)
        {
            ushort state = 1;
            Rig.WaitFor(() => tcp.GetAxisMotionState(axis, ref state) == Status_E.STATUS_OK && state == 0);
            JogDataList record = null;
            Assert.Equal(Status_E.STATUS_OK, tcp.GetAxisMotionData(axis, ref record));
            Assert.Equal(axis, record.axis);
            return record;
        }

        [Fact]
        public void PositionMoveIsRecordedToItsTarget()
        {
            TCP tcp = new Rig().Tcp;
            // Mask 0x02 selects axis 1, and codes 12 and 15 ask for two channels, for a move to 12
            // at velocity 40 and acceleration 400.
            JogDebugDataSet_Pos move = new JogDebugDataSet_Pos { collect_period = 1, target_location = 12, motion_vel = 40, motion_acc = 400, motion_jerk = 4000, enable_config = new byte[] { 0x02, 12, 15 } };
            double time = 0;
            Assert.Equal(Status_E.STATUS_OK, tcp.SetJogMotionPara(move, ref time));
            // 0.3 equals 12 / 40, the distance over the velocity, checked to three decimal places.
            Assert.Equal(0.3, time, 3);
            ushort state = 0;
            tcp.GetAxisMotionState(1, ref state);
            // Right after set-up, axis 1 already reports state 1, moving.
            Assert.Equal(1, state);
            JogDataList record = Record(tcp, 1);
            Assert.Equal(2, record.DataList.Count);
            foreach (JogDataType channel in record.DataList)
            {
                // Both channels are of type 0 and fill data_d from 0 up to the target 12; with a
                // collect period of 1, more than 250 samples are expected.
                Assert.Equal(0, channel.data_type);
                Assert.True(channel.data_d.Count > 250, "a record of several frames");
                Assert.Equal(12, channel.data_d.Last());
                Assert.Equal(0, channel.data_d.First());
            }
            AxisMotionPara para = null;
            // The move's velocity, acceleration and jerk are expected back as MaxVel, MaxAcc and
            // MaxJerk.
            Assert.Equal(Status_E.STATUS_OK, tcp.GetAxisMotionPara(0, 2, ref para));
            Assert.Equal((40.0, 400.0, 4000.0), (para.MaxVel, para.MaxAcc, para.MaxJerk));
        }

        [Fact]
        public void VelocityCurrentAndScanMovesRecordEachDataType()
        {
            TCP tcp = new Rig().Tcp;
            // A velocity move on axis 0 (mask 0x01) recording codes 13 and 18.
            Assert.Equal(Status_E.STATUS_OK, tcp.SetVelMotionPara(new JogDebugDataSet_Pos { collect_period = 10, target_location = 2, motion_vel = 20, enable_config = new byte[] { 0x01, 13, 18 } }));
            JogDataList velocity = Record(tcp, 0);
            // Code 13 is expected as a float channel whose first sample is the set velocity 20,
            // and code 18 as an int channel ending at 2000.
            Assert.Equal(20f, velocity.DataList[0].data_f[0]);
            Assert.Equal(2000, velocity.DataList[1].data_i.Last());
            // A current move on axis 2 (mask 0x04): code 22 is expected as a short channel with
            // every sample 1500 for a CMD_current of 1.5, and code 19 as a byte channel of 4-byte
            // entries.
            Assert.Equal(Status_E.STATUS_OK, tcp.SetJogMotionPara(new JogDebugDataSet_Cur { collect_period = 10, CMD_current = 1.5f, CMD_current_hold = 50, enable_config = new byte[] { 0x04, 22, 19 } }));
            JogDataList current = Record(tcp, 2);
            Assert.All(current.DataList[0].data_s, c => Assert.Equal(1500, c));
            Assert.All(current.DataList[1].data_b, b => Assert.Equal(4, b.Length));
            // Mask 0x03 gives x to axis 0 and y to axis 1, so each axis's channel ends at its own
            // target.
            Assert.Equal(Status_E.STATUS_OK, tcp.SetJogMotionPara_Scan(new JogDebugDataSet_Scan { collect_period = 10, target_location_x = 1, target_location_y = -2, motion_vel = 50, enable_config = new byte[] { 0x03, 12 } }));
            Assert.Equal(-2, Record(tcp, 1).DataList[0].data_d.Last());
            Assert.Equal(1, Record(tcp, 0).DataList[0].data_d.Last());
        }

        [Fact]
        public void NullConfigRecordsFirstAxisPositions()
        {
            TCP tcp = new Rig().Tcp;
            // With no enable_config, a record is still made, and axis 0 gets two channels.
            Assert.Equal(Status_E.STATUS_OK, tcp.SetJogMotionPara(new JogDebugDataSet_Pos { collect_period = 10, target_location = 1, motion_vel = 50 }));
            Assert.Equal(2, Record(tcp, 0).DataList.Count);
        }

        [Fact]
        public void StopHomeAndServo()
        {
            TCP tcp = new Rig().Tcp;
            // A 100-unit move at velocity 10 is stopped at once, so state reads 0 without waiting
            // and the position lies between 0 and 10.
            tcp.SetJogMotionPara(new JogDebugDataSet_Pos { collect_period = 10, target_location = 100, motion_vel = 10, enable_config = new byte[] { 0x01, 12 } });
            Assert.Equal(Status_E.STATUS_OK, tcp.StopMotion(0, 1));
            ushort state = 1;
            tcp.GetAxisMotionState(0, ref state);
            Assert.Equal(0, state);
            double[] pos = null;
            tcp.LH_GetAxisPrfPos(0, ref pos);
            Assert.InRange(pos[0], 0, 10);
            Assert.Equal(Status_E.STATUS_OK, tcp.StartHomeMotion(0));
            // GetAxisHomeState fills state with a Status_E code, hence the cast of HOME_FINISH;
            // homing ends at position 0.
            Rig.WaitFor(() => tcp.GetAxisHomeState(0, ref state) == Status_E.STATUS_OK && state == (ushort)Status_E.HOME_FINISH);
            tcp.LH_GetAxisPrfPos(0, ref pos);
            Assert.Equal(0, pos[0]);
            Assert.Equal(Status_E.STATUS_OK, tcp.ServoCtrl(1));
            SystemPara info = null;
            tcp.GetSystemInfo(ref info);
            // After ServoCtrl(1), AxisEnbale is expected to read 0xFF, all of its low eight bits
            // set.
            Assert.Equal(0xFFu, info.AxisEnbale);
            // No coordinated motion has been started, so the coordinate system reports idle.
            Assert.Equal(Status_E.CRDSYS_IDLE, tcp.GetCrdCurrentStatus());
        }

        [Fact]
        public void RefusedCallsLeaveOutputsAlone()
        {
            TCP tcp = new Rig().Tcp;
            JogDataList kept = new JogDataList();
            JogDataList record = kept;
            // Axis 99 is refused, and record still holds the same instance.
            Assert.Equal(Status_E.DLL_PRM_ERROR_ZERO, tcp.GetAxisMotionData(99, ref record));
            Assert.Same(kept, record);
            // Data code 99 in enable_config makes set-up fail with DLL_CMD_PRM_ERR.
            Assert.Equal(Status_E.DLL_CMD_PRM_ERR, tcp.SetJogMotionPara(new JogDebugDataSet_Pos { motion_vel = 1, enable_config = new byte[] { 0x01, 99 } }));
        }

        [Fact]
        public void AddTextFillsTheListOfItsType()
        {
            // Type 0 parses into data_d. Each Add replaces the list, so after "1.5,-2" and then
            // "3" only 3 remains.
            JogDataType doubles = new JogDataType(0, 8);
            doubles.Add("1.5,-2");
            doubles.Add("3");
            Assert.Equal(new List<double> { 3 }, doubles.data_d);
            // Type 3 parses comma-separated text into shorts, keeping the sign.
            JogDataType shorts = new JogDataType(3, 2);
            shorts.Add("7,-8");
            Assert.Equal(new List<short> { 7, -8 }, shorts.data_s);
            // Type 4 leaves data_d null and fills data_b; the text "1,2" adds no entries to it.
            JogDataType bytes = new JogDataType(4, 2);
            bytes.Add("1,2");
            Assert.Null(bytes.data_d);
            Assert.Empty(bytes.data_b);
        }
    }
}
