/*
 * Checks machine I/O and other state calls, each test against its own new Rig. Some tests preset
 * inputs, joystick data, temperatures or FPGA register bytes on rig.Controller and read them
 * through the TCP client; others set and get through the client alone. Covered are digital I/O
 * with masked writes, light and joystick, temperature compensation after a move, scales and
 * offsets, the measuring head, typed FPGA registers, user UART loopback, encryption info, state
 * words and the last error.
 */
using System;
using System.Text;
using Xunit;

namespace EvneDor.Tests
{
    public class MachineIoTests
    {
        [Fact]
        public void DigitalIoLightAndJoyStick()
        {
            Rig rig = new Rig();
            TCP tcp = rig.Tcp;
            rig.Controller.Inputs = 0x81;
            rig.Controller.JoyStick = new ushort[] { 1, 2, 3 };
            uint input = 0, output = 0;
            tcp.LH_GetInputIoValue(ref input);
            Assert.Equal(0x81u, input);
            // The first argument masks which bits change. 0xF0 writes 0xF0; then mask 0x30 with
            // value 0x10 sets bit 4, clears bit 5 and keeps bits 6 and 7, giving 0xD0.
            tcp.LH_SetOutputIoValue(0xF0, 0xFF);
            tcp.LH_SetOutputIoValue(0x30, 0x10);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetOutputIoValue(0xFF, ref output));
            Assert.Equal(0xD0u, output);
            ushort[] light = null, joy = null;
            ushort flag = 0;
            tcp.LH_Set_Light(new ushort[] { 10, 20, 30 });
            tcp.LH_Get_Light(ref light);
            Assert.Equal(new ushort[] { 10, 20, 30 }, light);
            tcp.LH_SetJoyStickFlag(1);
            tcp.LH_GetJoyStickFlag(ref flag);
            tcp.LH_Get_JoyStick_Msg(ref joy);
            Assert.Equal(1, flag);
            Assert.Equal(new ushort[] { 1, 2, 3 }, joy);
        }

        [Fact]
        public void TemperatureAndItsCompensation()
        {
            Rig rig = new Rig();
            TCP tcp = rig.Tcp;
            // Temperatures 30 and 20 with a coefficient of 0.001; after a move to 100 on axes 0
            // and 1 (mask 0x3), the repaired positions are expected as 101 and 100.
            rig.Controller.Temperatures = new[] { 30f, 20f };
            rig.Controller.TemperatureCoefficient = 0.001;
            tcp.SetJogMotionPara(new JogDebugDataSet_Pos { target_location = 100, motion_vel = 1000, enable_config = new byte[] { 0x3, 12 } });
            ushort moving = 1;
            Rig.WaitFor(() => tcp.LH_Get_Motion_State(ref moving) == Status_E.STATUS_OK && moving == 0);
            float[] temps = null;
            double[] pos = null;
            tcp.LH_Get_Cur_Temp_Value(ref temps);
            Assert.Equal(new[] { 30f, 20f }, temps);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_Get_Temp_Repair_Scale(ref pos));
            // Compared to nine decimal places.
            Assert.Equal(101, pos[0], 9);
            Assert.Equal(100, pos[1], 9);
        }

        [Fact]
        public void OffsetsAndMeasuringHead()
        {
            TCP tcp = new Rig().Tcp;
            double scale = 0, offset = 0;
            double[] pos = null;
            // The second scale call replaces the first; the getter is then expected to give 2.5
            // while axis 1's profile position reads 12.5.
            tcp.LH_SetAxesScale(1, 10);
            tcp.LH_SetAxesScale(1, 12.5);
            tcp.LH_SetAxisProbeOffset(1, -0.75);
            tcp.LH_GetAxesScale(1, ref scale);
            tcp.LH_GetAxisProbeOffset(1, ref offset);
            tcp.LH_GetAxisPrfPos(1, ref pos);
            Assert.Equal((2.5, -0.75, 12.5), (scale, offset, pos[0]));
            ushort[] angles = null;
            // Angles are set by index in either order and read back as one array in index order:
            // 45 for index 0, 90 for index 1.
            tcp.LH_SetMeaAxisPos(1, new ushort[] { 90 });
            tcp.LH_SetMeaAxisPos(0, new ushort[] { 45 });
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetMeaAxisPos(ref angles));
            Assert.Equal(new ushort[] { 45, 90 }, angles);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_SetMeaCmd(2));
        }

        [Fact]
        public void FpgaRegistersOfEachKind()
        {
            Rig rig = new Rig();
            // The registers hold raw bytes from BitConverter and UTF-8; the ConfigDataType passed
            // decides how each is decoded, and the string read drops the trailing NUL bytes.
            rig.Controller.FpgaRegisters[1] = BitConverter.GetBytes(-7);
            rig.Controller.FpgaRegisters[2] = BitConverter.GetBytes(2.5f);
            rig.Controller.FpgaRegisters[3] = Encoding.UTF8.GetBytes("rev C\0\0");
            object value = null;
            rig.Tcp.LH_GetFpgaRegValue(ConfigDataType.type_int, 1, ref value);
            Assert.Equal(-7, value);
            rig.Tcp.LH_GetFpgaRegValue(ConfigDataType.type_float, 2, ref value);
            Assert.Equal(2.5f, value);
            rig.Tcp.LH_GetFpgaRegValue(ConfigDataType.type_string, 3, ref value);
            Assert.Equal("rev C", value);
            // Register 4 was never preset, so the read returns UNSUPPORT_PRM and value keeps the
            // earlier string.
            Assert.Equal(Status_E.UNSUPPORT_PRM, rig.Tcp.LH_GetFpgaRegValue(ConfigDataType.type_int, 4, ref value));
            Assert.Equal("rev C", value);
        }

        [Fact]
        public void UartLoopsBackAndEncryptionInfoIsKept()
        {
            TCP tcp = new Rig().Tcp;
            byte[] received = null;
            // After the buffer is initialised, two sends on port 0 are both kept, so the buffer
            // reads "ABC".
            tcp.LH_InitUserUartBuffer(1);
            tcp.LH_SendUserUart(0, Encoding.ASCII.GetBytes("AB"));
            tcp.LH_SendUserUart(0, Encoding.ASCII.GetBytes("C"));
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_GetUserUartBuffer(ref received));
            Assert.Equal("ABC", Encoding.ASCII.GetString(received));
            string info = null;
            // The non-ASCII character checks that the text survives encoding; after clearing, the
            // info reads back empty.
            tcp.LH_SetEncryptInfo("site 7 ü");
            tcp.LH_GetEncryptInfo(ref info);
            Assert.Equal("site 7 ü", info);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_ClearEncryptInfo());
            tcp.LH_GetEncryptInfo(ref info);
            Assert.Equal("", info);
        }

        [Fact]
        public void StateWordsXM600AndLastError()
        {
            TCP tcp = new Rig().Tcp;
            uint motion = 0, error = 0;
            ushort axes = 0;
            // Starting XM600 gathering sets bit 9 of the state word, and stopping clears it.
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_StartXM600DataGathering());
            tcp.LH_Get_Motion_State_ForLH(ref motion);
            Assert.Equal(1u << 9, motion);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_StopXM600DataGathering());
            tcp.LH_Get_Motion_State_ForLH(ref motion);
            Assert.Equal(0u, motion);
            // The axis-state word has one bit per enabled axis, so axis 1 alone gives 2.
            tcp.LH_AxisEnable(1);
            tcp.LH_Get_Axis_State(ref axes);
            Assert.Equal(2, axes);
            // A trap start with no trap mode set is refused, and that code stays the last error
            // until LH_ClearMotionAlarmState resets it to 0.
            Assert.Equal(Status_E.AXIS_CTRL_MODE_ERR, tcp.LH_StartTrapMove(1));
            tcp.LH_GetLastError(ref error);
            Assert.Equal((uint)Status_E.AXIS_CTRL_MODE_ERR, error);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_ClearMotionAlarmState());
            tcp.LH_GetLastError(ref error);
            Assert.Equal(0u, error);
        }
    }
}
