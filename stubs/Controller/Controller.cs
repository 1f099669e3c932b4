/*
 * Stand-in for the motion controller that EvneDor.TCP drives; no controller is on these machines.
 * It listens on 127.0.0.1 and answers TCP's frames (code, status and payload length in network
 * order, then the payload; README.md describes them). It keeps what the commands change: a
 * parameter table with its flash, the values each set command sends (its get twin, the next code,
 * answers them), and eight simulated axes whose moves run over time along straight paths.
 * Inputs, temperatures, joystick readings, FPGA registers and the probed surface are simulated
 * hardware that a test may set in-process.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EvneDor;

namespace StandIn
{
    public class Controller
    {
        private const int AxisCount = 8;
        private const int BufferSize = 64;
        private const int ChunkSize = 1024;

        /// <summary>
        /// The codes that more than one place here answers or reads.
        /// </summary>
        private const int AxisEnable = 0x0400;
        private const int AxisStopDec = 0x0432;
        private const int AxisStop = 0x0434;
        private const int EmgStop = 0x0436;
        private const int SoftLimitEnable = 0x0438;
        private const int SoftLimitPos = 0x043C;
        private const int SetAxisMode = 0x0444;
        private const int PrfPos = 0x0447;
        private const int PrfVel = 0x0449;
        private const int SetTrapMode = 0x0500;
        private const int TrapPrm = 0x0502;
        private const int SetTrapPos = 0x0504;
        private const int GetTrapPos = 0x0505;
        private const int TrapVel = 0x0506;
        private const int StartTrapMove = 0x0508;
        private const int SetJogMode = 0x050A;
        private const int JogPrm = 0x050C;
        private const int JogVel = 0x050E;
        private const int HomePrm = 0x0516;
        private const int StartHomeMove = 0x051A;
        private const int CrdPrm = 0x0600;
        private const int ArcXYR = 0x061C;
        private const int ArcXZC = 0x0626;
        private const int BufGPIO = 0x062A;
        private const int BufDelayMs = 0x062C;
        private const int BufDA = 0x062E;
        private const int Override = 0x0638;
        private const int ProbeFlag = 0x0702;
        private const int AxesScale = 0x080E;
        private const int EncryptInfo = 0x081E;
        private const int StartGathering = 0x0822;
        private const int Compensation = 0x0900;

        /// <summary>
        /// The kept set commands whose key starts with another number than an axis's.
        /// </summary>
        private static readonly int[] NotAxisKeyed = { 0x041C, 0x042C, CrdPrm };

        /// <summary>
        /// The set commands whose values are kept as sent: code, then the byte counts of the key
        /// (an axis or index that starts the payload) and of the value (-1: any length).
        /// </summary>
        private static readonly Dictionary<int, (int key, int value)> Kept = new Dictionary<int, (int key, int value)>
        {
            [0x0404] = (4, 0), [0x0406] = (4, 0), [0x0408] = (4, 2), [0x040A] = (2, 2), [0x040C] = (2, 8),
            [0x040E] = (2, 8), [0x0410] = (2, 2), [0x0412] = (2, 2), [0x0414] = (2, 2), [0x0416] = (2, 2),
            [0x0418] = (2, 2), [0x041A] = (2, 2), [0x041C] = (2, 4), [0x0420] = (2, 4), [0x0422] = (2, 4),
            [0x0424] = (2, 4), [0x0426] = (2, 4), [0x0428] = (2, 2), [0x042A] = (2, 2), [0x042C] = (2, 2),
            [0x0430] = (0, 8), [AxisStopDec] = (2, 8), [SoftLimitPos] = (4, 8), [TrapPrm] = (2, 24), [TrapVel] = (2, 8),
            [JogPrm] = (2, 24), [JogVel] = (2, 8), [HomePrm] = (2, 66), [CrdPrm] = (2, 70), [0x0602] = (0, 2),
            [0x0604] = (0, 40), [0x0606] = (0, 2), [Override] = (0, 8), [0x063A] = (0, 8), [ProbeFlag] = (0, 2),
            [0x0804] = (0, -1), [0x0806] = (0, 2), [AxesScale] = (2, 8), [0x0810] = (2, 8), [0x0814] = (0, 2),
            [EncryptInfo] = (0, -1),
        };

        private readonly TcpListener listener;
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly Dictionary<string, byte[]> kept = new Dictionary<string, byte[]>();
        private SortedDictionary<ushort, ParaType> parameters;
        private readonly Dictionary<ushort, ParaType> flash = new Dictionary<ushort, ParaType>();
        private Axis[] axes;
        private List<(double t, Axis[] owners, Action act)> events;
        private List<Segment> segments;
        private double crdEnd = -1;
        private Axis[] crdAxes = new Axis[0];
        private uint outputs;
        private readonly short[] da = new short[8];
        private uint probeState;
        private ushort scanAxes;
        private double scanFrom = -1;
        private readonly List<byte[]> scanPoints = new List<byte[]>();
        private ushort compareAxes;
        private readonly List<(int axis, double pos)> comparePending = new List<(int axis, double pos)>();
        private readonly List<double> compareCaptured = new List<double>();
        private ushort compareCount;
        private double lastStep;
        private uint lastError;
        private bool gathering;
        private readonly ushort[] meaAxis = new ushort[2];
        private readonly List<byte> uart = new List<byte>();
        private readonly Dictionary<CompensationType, List<ErrorModel>> compensation = new Dictionary<CompensationType, List<ErrorModel>>();
        private ushort clearOffset;
        private readonly Dictionary<int, List<byte>> received = new Dictionary<int, List<byte>>();
        private string image = "-";
        private List<byte[]> frames;
        private readonly byte[][] snapshots = new byte[AxisCount][];
        private byte[] compensationSnapshot;

        public int Port { get; }
        public double SurfaceHeight;
        public uint Inputs;
        public float[] Temperatures = { 20f, 20f, 20f };
        public double TemperatureCoefficient = 11.5e-6;
        public ushort[] JoyStick = new ushort[4];
        public Dictionary<ushort, byte[]> FpgaRegisters = new Dictionary<ushort, byte[]>();

        private class Axis
        {
            public List<(double t, double p)> Path = new List<(double t, double p)> { (0, 0) };
            public bool Enabled;
            public AxisExeMode_E Mode;
            public Status_E Home = Status_E.HOME_UN_FINISHED;
            public uint Flags;
            public bool[] SoftLimit = new bool[2];
            public double TrapTarget, JogTarget, MaxVel, MaxAcc, MaxJerk;
            public double TestStart, TestEnd = -1, Period, Current;
            public byte[] Codes = new byte[0];
        }

        private class Segment
        {
            public int Kind;
            public bool Relative;
            public int Mask;
            public double[] End = new double[4];
            public double Vel;
            public int Io;
            public int Value;
        }

        public Controller(int port)
        {
            ReBoot();
            kept[Key(Override, new byte[0])] = BitConverter.GetBytes(1.0);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private double Now => clock.Elapsed.TotalSeconds;

        private void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                byte[] header = new byte[8];
                while (ReadAll(stream, header))
                {
                    int code = BinaryPrimitives.ReadUInt16BigEndian(header);
                    byte[] payload = new byte[BinaryPrimitives.ReadUInt32BigEndian(header.AsSpan(4))];
                    if (!ReadAll(stream, payload))
                    {
                        return;
                    }
                    Status_E status;
                    List<byte[]> replies;
                    lock (this)
                    {
                        Step();
                        (status, replies) = Handle(code, payload);
                    }
                    foreach (byte[] reply in replies)
                    {
                        byte[] frame = new byte[8 + reply.Length];
                        BinaryPrimitives.WriteUInt16BigEndian(frame, (ushort)code);
                        BinaryPrimitives.WriteUInt16BigEndian(frame.AsSpan(2), (ushort)status);
                        BinaryPrimitives.WriteUInt32BigEndian(frame.AsSpan(4), (uint)reply.Length);
                        reply.CopyTo(frame, 8);
                        stream.Write(frame);
                    }
                }
            }
        }

        private static bool ReadAll(NetworkStream stream, byte[] buffer)
        {
            try
            {
                stream.ReadExactly(buffer);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private (Status_E, List<byte[]>) Handle(int code, byte[] payload)
        {
            MemoryStream reply = new MemoryStream();
            frames = null;
            Status_E status;
            try
            {
                status = Answer(code, payload, new BinaryReader(new MemoryStream(payload)), new BinaryWriter(reply));
            }
            catch (EndOfStreamException)
            {
                status = Status_E.DLL_CMD_PRM_ERR;
            }
            catch (Exception)
            {
                status = Status_E.DLL_PRM_ERROR_ZERO;
            }
            if (status != Status_E.STATUS_OK)
            {
                lastError = (uint)status;
                frames = null;
            }
            return (status, frames ?? new List<byte[]> { status == Status_E.STATUS_OK ? reply.ToArray() : new byte[0] });
        }

        private Axis A(int n)
        {
            if (n < 0 || n >= AxisCount)
            {
                throw new ArgumentOutOfRangeException(nameof(n));
            }
            return axes[n];
        }

        private static string Key(int code, byte[] key) => code.ToString("X4") + Convert.ToHexString(key);

        private byte[] KeptValue(int code, params ushort[] key)
        {
            byte[] k = key.SelectMany(BitConverter.GetBytes).ToArray();
            return kept.TryGetValue(Key(code, k), out byte[] value) ? value : new byte[Math.Max(0, Kept[code].value)];
        }

        private double KeptDouble(int code, int offset, params ushort[] key) => BitConverter.ToDouble(KeptValue(code, key), offset);

        private Status_E Answer(int code, byte[] payload, BinaryReader rd, BinaryWriter w)
        {
            double now = Now;
            switch (code)
            {
                case 0x0101:
                    w.Write(EnabledMask());
                    w.Write(Encoding.UTF8.GetBytes(string.Join("\n", "LH-StandIn", Environment.MachineName, image, "1", "0", "0", "DSP-StandIn", "1", "0", "0", "FPGA-StandIn", "1", "1", "0", AxisCount.ToString(), "1")));
                    return Status_E.STATUS_OK;
                case 0x0102:
                    for (int n = 0; n < AxisCount; n++)
                    {
                        Console.WriteLine("axis " + n + ": pos " + Pos(axes[n], now) + ", enabled " + axes[n].Enabled + ", mode " + axes[n].Mode + ", flags 0x" + Flags(axes[n]).ToString("X"));
                    }
                    Console.WriteLine("crd: " + CrdState() + ", segments " + segments.Count + ", last error 0x" + lastError.ToString("X"));
                    return Status_E.STATUS_OK;
                case 0x0104:
                    ReBoot();
                    return Status_E.STATUS_OK;
                case 0x0200:
                    {
                        ParaType item = ReadPara(rd);
                        Status_E s = CheckPara(item);
                        if (s == Status_E.STATUS_OK)
                        {
                            parameters[item.Index].Values = item.Values;
                        }
                        return s;
                    }
                case 0x0201:
                    {
                        uint word = rd.ReadUInt32();
                        ParaType item = new ParaType((ushort)word, (ushort)(word >> 16));
                        Status_E s = CheckPara(item);
                        if (s == Status_E.STATUS_OK)
                        {
                            w.Write(parameters[item.Index].Values);
                        }
                        return s;
                    }
                case 0x0203:
                    foreach (ParaType item in parameters.Values)
                    {
                        WritePara(w, item);
                    }
                    return Status_E.STATUS_OK;
                case 0x0204:
                    {
                        rd.ReadUInt32();
                        uint count = rd.ReadUInt32();
                        uint sum = rd.ReadUInt32();
                        if (payload.Skip(12).Aggregate(0u, (x, b) => x + b) != sum)
                        {
                            return Status_E.FLASH_VERIFY_ERROR;
                        }
                        List<ParaType> block = new List<ParaType>();
                        for (int n = 0; n < count; n++)
                        {
                            block.Add(ReadPara(rd));
                            Status_E s = CheckPara(block[n]);
                            if (s != Status_E.STATUS_OK)
                            {
                                return s;
                            }
                        }
                        flash.Clear();
                        foreach (ParaType item in block)
                        {
                            flash[item.Index] = item;
                            parameters[item.Index].Values = item.Values;
                        }
                        return Status_E.STATUS_OK;
                    }
                case 0x0206:
                    parameters = Defaults();
                    return Status_E.STATUS_OK;
                case 0x0300:
                case 0x0302:
                    {
                        uint period = rd.ReadUInt32();
                        double target = rd.ReadDouble();
                        float vel = rd.ReadSingle(), acc = rd.ReadSingle(), jerk = rd.ReadSingle();
                        uint delay = rd.ReadUInt32();
                        return StartTest(rd, w, period, n => target, vel, acc, jerk, delay, 0, 0);
                    }
                case 0x0304:
                    {
                        uint period = rd.ReadUInt32();
                        float current = rd.ReadSingle();
                        uint hold = rd.ReadUInt32(), delay = rd.ReadUInt32();
                        return StartTest(rd, w, period, null, 0, 0, 0, delay, current, hold);
                    }
                case 0x0306:
                    {
                        uint period = rd.ReadUInt32();
                        double[] targets = { rd.ReadDouble(), rd.ReadDouble(), rd.ReadDouble(), rd.ReadDouble() };
                        float vel = rd.ReadSingle(), acc = rd.ReadSingle(), jerk = rd.ReadSingle();
                        uint delay = rd.ReadUInt32();
                        rd.ReadUInt16();
                        return StartTest(rd, w, period, n => n < 4 ? targets[n] : double.NaN, vel, acc, jerk, delay, 0, 0);
                    }
                case 0x0308:
                    w.Write((ushort)(now < A(rd.ReadUInt16()).TestEnd ? 1 : 0));
                    return Status_E.STATUS_OK;
                case 0x030A:
                    {
                        int axis = rd.ReadUInt16();
                        Axis a = A(axis);
                        List<byte> data = new List<byte>();
                        MemoryStream head = new MemoryStream();
                        BinaryWriter hw = new BinaryWriter(head);
                        foreach (byte record in a.Codes)
                        {
                            (int type, byte[] bytes) = Record(a, record, now);
                            hw.Write((byte)type);
                            hw.Write((byte)new[] { 8, 4, 4, 2, 4 }[type]);
                            hw.Write(bytes.Length);
                            data.AddRange(bytes);
                        }
                        snapshots[axis] = data.ToArray();
                        w.Write((ushort)Chunks(snapshots[axis]).Count);
                        w.Write(head.ToArray());
                        return Status_E.STATUS_OK;
                    }
                case 0x030C:
                    {
                        int axis = rd.ReadUInt16();
                        A(axis);
                        frames = Chunks(snapshots[axis] ?? new byte[0]);
                        return Status_E.STATUS_OK;
                    }
                case 0x030E:
                case AxisStop:
                case EmgStop:
                    {
                        int start = rd.ReadUInt16(), count = rd.ReadUInt16();
                        for (int n = start; n < start + count; n++)
                        {
                            Axis a = A(n);
                            Stop(a, code == AxisStop ? KeptDouble(AxisStopDec, 0, (ushort)n) : 0, now);
                            a.Flags |= code == EmgStop ? 1u << 4 : 0;
                        }
                        return Status_E.STATUS_OK;
                    }
                case 0x0310:
                case StartHomeMove:
                    {
                        ushort n = rd.ReadUInt16();
                        Axis a = A(n);
                        if (code == StartHomeMove && !a.Enabled)
                        {
                            return Status_E.AXIS_DISABLE_ERR;
                        }
                        if (code == StartHomeMove && a.Mode != AxisExeMode_E.AXIS_MODE_HOME)
                        {
                            return Status_E.AXIS_CTRL_MODE_ERR;
                        }
                        double vel = KeptDouble(HomePrm, 10, n);
                        double end = MoveTo(a, code == StartHomeMove ? KeptDouble(HomePrm, 34, n) : 0, vel > 0 ? vel : 10, 0, now);
                        a.Home = Status_E.HOME_IS_RUNNING;
                        events.Add((end, new[] { a }, () => a.Home = Status_E.HOME_FINISH));
                        return Status_E.STATUS_OK;
                    }
                case 0x0312:
                case 0x0519:
                    w.Write((ushort)A(rd.ReadUInt16()).Home);
                    return Status_E.STATUS_OK;
                case 0x0314:
                    {
                        List<Axis> listed = new List<Axis>();
                        while (rd.BaseStream.Position < payload.Length)
                        {
                            listed.Add(A(rd.ReadUInt16()));
                        }
                        w.Write(listed.Max(a => a.MaxVel));
                        w.Write(listed.Max(a => a.MaxAcc));
                        w.Write(listed.Max(a => a.MaxJerk));
                        return Status_E.STATUS_OK;
                    }
                case 0x0316:
                    {
                        bool on = rd.ReadInt32() != 0;
                        Array.ForEach(axes, a => a.Enabled = on);
                        return Status_E.STATUS_OK;
                    }
                case 0x0318:
                case 0x0637:
                    w.Write((ushort)CrdState());
                    return Status_E.STATUS_OK;
                case AxisEnable:
                case 0x0402:
                    A(rd.ReadUInt16()).Enabled = code == AxisEnable;
                    return Status_E.STATUS_OK;
                case SoftLimitEnable:
                case 0x043A:
                    {
                        Axis a = A(rd.ReadUInt16());
                        int type = rd.ReadUInt16();
                        for (int n = 0; n < 2; n++)
                        {
                            a.SoftLimit[n] = type == n || type == (int)LimitType_E.Both ? code == SoftLimitEnable : a.SoftLimit[n];
                        }
                        return Status_E.STATUS_OK;
                    }
                case 0x0440:
                    A(rd.ReadUInt16()).Path = new List<(double t, double p)> { (now, 0) };
                    return Status_E.STATUS_OK;
                case 0x0441:
                    w.Write(Flags(A(rd.ReadUInt16())));
                    return Status_E.STATUS_OK;
                case 0x0442:
                    {
                        Axis a = A(rd.ReadUInt16());
                        a.Flags &= ~rd.ReadUInt32();
                        return Status_E.STATUS_OK;
                    }
                case SetAxisMode:
                case SetTrapMode:
                case SetJogMode:
                case 0x0514:
                    {
                        Axis a = A(rd.ReadUInt16());
                        a.Mode = code == SetAxisMode ? (AxisExeMode_E)rd.ReadUInt16() : code == SetTrapMode ? AxisExeMode_E.AXIS_MODE_TRAP : code == SetJogMode ? AxisExeMode_E.AXIS_MODE_JOG : AxisExeMode_E.AXIS_MODE_HOME;
                        return Status_E.STATUS_OK;
                    }
                case 0x0445:
                    w.Write((ushort)A(rd.ReadUInt16()).Mode);
                    return Status_E.STATUS_OK;
                case PrfPos:
                case PrfVel:
                case 0x044B:
                    {
                        int start = rd.ReadUInt16(), count = rd.ReadUInt16();
                        for (int n = start; n < start + count; n++)
                        {
                            w.Write(code == PrfPos ? Pos(A(n), now) : code == PrfVel ? Vel(A(n), now) : Acc(A(n), now));
                        }
                        return Status_E.STATUS_OK;
                    }
                case SetTrapPos:
                case 0x0510:
                    {
                        Axis a = A(rd.ReadUInt16());
                        bool relative = rd.ReadUInt16() == (ushort)PosFlag_E.RELATIVE_POS;
                        double target = rd.ReadDouble() + (relative ? Pos(a, now) : 0);
                        if (code == SetTrapPos)
                        {
                            a.TrapTarget = target;
                        }
                        else
                        {
                            a.JogTarget = target;
                        }
                        return Status_E.STATUS_OK;
                    }
                case GetTrapPos:
                case 0x0511:
                    {
                        Axis a = A(rd.ReadUInt16());
                        w.Write(code == GetTrapPos ? a.TrapTarget : a.JogTarget);
                        return Status_E.STATUS_OK;
                    }
                case StartTrapMove:
                case 0x0512:
                    {
                        ushort n = rd.ReadUInt16();
                        Axis a = A(n);
                        bool trap = code == StartTrapMove;
                        if (!a.Enabled)
                        {
                            return Status_E.AXIS_DISABLE_ERR;
                        }
                        if (a.Mode != (trap ? AxisExeMode_E.AXIS_MODE_TRAP : AxisExeMode_E.AXIS_MODE_JOG))
                        {
                            return Status_E.AXIS_CTRL_MODE_ERR;
                        }
                        double vel = KeptDouble(trap ? TrapVel : JogVel, 0, n);
                        vel = vel > 0 ? vel : KeptDouble(trap ? TrapPrm : JogPrm, 0, n);
                        if (vel <= 0)
                        {
                            return Status_E.DLL_PRM_ERROR_ZERO;
                        }
                        MoveTo(a, trap ? a.TrapTarget : a.JogTarget, vel, 0, now);
                        return Status_E.STATUS_OK;
                    }
                case 0x051C:
                    A(rd.ReadUInt16()).Home = Status_E.HOME_UN_FINISHED;
                    return Status_E.STATUS_OK;
                case 0x051E:
                    {
                        int axisMask = rd.ReadUInt16(), homeMask = rd.ReadUInt16();
                        for (int n = 0; n < AxisCount; n++)
                        {
                            axes[n].Home = (axisMask >> n & 1) == 0 ? axes[n].Home : (homeMask >> n & 1) == 1 ? Status_E.HOME_FINISH : Status_E.HOME_UN_FINISHED;
                        }
                        return Status_E.STATUS_OK;
                    }
                case 0x0610:
                case 0x0612:
                case 0x0614:
                case 0x0616:
                case 0x0618:
                case 0x061A:
                case ArcXYR:
                case 0x061E:
                case 0x0620:
                case 0x0622:
                case 0x0624:
                case ArcXZC:
                case 0x0628:
                    {
                        Segment segment = new Segment { Relative = rd.ReadUInt16() == (ushort)PosFlag_E.RELATIVE_POS, Mask = rd.ReadUInt16() };
                        for (int d = 0; d < 4; d++)
                        {
                            segment.End[d] = (segment.Mask >> d & 1) == 1 ? rd.ReadDouble() : 0;
                        }
                        segment.Vel = rd.ReadDouble();
                        rd.ReadDouble();
                        rd.ReadDouble();
                        if (code >= ArcXYR && code <= ArcXZC)
                        {
                            rd.ReadUInt16();
                            double radius = rd.ReadDouble();
                            if (code % 4 == 2)
                            {
                                // Centre form: the radius is the distance from the start to the centre.
                                double cb = rd.ReadDouble();
                                radius = Math.Sqrt(Math.Pow(rd.ReadDouble() - radius, 2) + Math.Pow(rd.ReadDouble() - cb, 2));
                            }
                            if (radius == 0)
                            {
                                return Status_E.ARC_RADIU_ZERO_ERR;
                            }
                        }
                        return AddSegment(segment);
                    }
                case BufGPIO:
                case BufDelayMs:
                case BufDA:
                    {
                        Segment segment = new Segment { Kind = code, Io = rd.ReadUInt16(), Value = code == BufDA ? rd.ReadInt16() : code == BufGPIO ? rd.ReadUInt16() : 0 };
                        if (segment.Io >= (code == BufGPIO ? 32 : code == BufDA ? da.Length : int.MaxValue))
                        {
                            return Status_E.DLL_PRM_ERROR_ZERO;
                        }
                        return AddSegment(segment);
                    }
                case 0x0631:
                    w.Write((uint)(BufferSize - segments.Count));
                    w.Write((uint)(BufferSize - segments.Count));
                    return Status_E.STATUS_OK;
                case 0x0632:
                    segments.Clear();
                    return Status_E.STATUS_OK;
                case 0x0634:
                    return CrdStart(now);
                case 0x063D:
                    w.Write(Math.Sqrt(CrdAxes().Sum(a => Math.Pow(Vel(a, now), 2))));
                    return Status_E.STATUS_OK;
                case 0x0700:
                    return Touch(rd, now);
                case 0x0705:
                    w.Write((ushort)probeState);
                    return Status_E.STATUS_OK;
                case 0x0707:
                    w.Write(probeState);
                    return Status_E.STATUS_OK;
                case 0x0708:
                    probeState &= ~(1u << (int)rd.ReadUInt32());
                    return Status_E.STATUS_OK;
                case 0x070A:
                    scanAxes = rd.ReadUInt16();
                    return Status_E.STATUS_OK;
                case 0x070C:
                    scanFrom = now;
                    return Status_E.STATUS_OK;
                case 0x070F:
                    Scan(now);
                    scanPoints.ForEach(w.Write);
                    return Status_E.STATUS_OK;
                case 0x0710:
                    scanPoints.Clear();
                    scanFrom = scanFrom < 0 ? -1 : now;
                    return Status_E.STATUS_OK;
                case 0x0713:
                    w.Write(0.0);
                    w.Write(0.0);
                    w.Write(Math.Max(0, SurfaceHeight - Pos(axes[2], now)));
                    return Status_E.STATUS_OK;
                case 0x0714:
                    compareAxes = rd.ReadUInt16();
                    comparePending.Clear();
                    compareCaptured.Clear();
                    compareCount = 0;
                    for (int n = 0; n < AxisCount; n++)
                    {
                        if ((compareAxes >> n & 1) == 1)
                        {
                            comparePending.Add((n, rd.ReadDouble()));
                        }
                    }
                    return Status_E.STATUS_OK;
                case 0x0717:
                    w.Write(compareCount);
                    w.Write(compareAxes);
                    compareCaptured.ForEach(w.Write);
                    return Status_E.STATUS_OK;
                case 0x0718:
                    comparePending.Clear();
                    compareCaptured.Clear();
                    compareCount = 0;
                    return Status_E.STATUS_OK;
                case 0x071A:
                    {
                        int mask = rd.ReadUInt16();
                        for (int n = 0; n < AxisCount; n++)
                        {
                            axes[n].Path = (mask >> n & 1) == 1 ? new List<(double t, double p)> { (now, 0) } : axes[n].Path;
                        }
                        return Status_E.STATUS_OK;
                    }
                case 0x0801:
                    w.Write(Inputs);
                    return Status_E.STATUS_OK;
                case 0x0802:
                    {
                        uint bits = rd.ReadUInt32();
                        outputs = (outputs & ~bits) | (rd.ReadUInt32() & bits);
                        return Status_E.STATUS_OK;
                    }
                case 0x0803:
                    w.Write(outputs & rd.ReadUInt32());
                    return Status_E.STATUS_OK;
                case 0x0809:
                    Array.ForEach(JoyStick, w.Write);
                    return Status_E.STATUS_OK;
                case 0x080B:
                    Array.ForEach(Temperatures, w.Write);
                    return Status_E.STATUS_OK;
                case 0x080D:
                    for (int n = 0; n < Temperatures.Length; n++)
                    {
                        w.Write(Pos(axes[n], now) * (1 + TemperatureCoefficient * (Temperatures[n] - 20)));
                    }
                    return Status_E.STATUS_OK;
                case AxesScale:
                    {
                        Axis a = A(rd.ReadUInt16());
                        double offset = rd.ReadDouble() - Pos(a, now);
                        a.Path = a.Path.Select(p => (p.t, p.p + offset)).ToList();
                        return KeptCommand(code, payload.Take(2).Concat(BitConverter.GetBytes(offset)).ToArray());
                    }
                case 0x0812:
                    {
                        int select = rd.ReadUInt16();
                        if (select > 1)
                        {
                            return Status_E.DLL_PRM_ERROR_ZERO;
                        }
                        meaAxis[select] = rd.ReadUInt16();
                        return Status_E.STATUS_OK;
                    }
                case 0x0813:
                    Array.ForEach(meaAxis, w.Write);
                    return Status_E.STATUS_OK;
                case 0x0817:
                    {
                        rd.ReadUInt16();
                        if (!FpgaRegisters.TryGetValue(rd.ReadUInt16(), out byte[] register))
                        {
                            return Status_E.UNSUPPORT_PRM;
                        }
                        w.Write(register);
                        return Status_E.STATUS_OK;
                    }
                case 0x0818:
                case 0x081A:
                    if (rd.ReadUInt16() != 0)
                    {
                        uart.Clear();
                    }
                    uart.AddRange(payload.Skip(2));
                    return Status_E.STATUS_OK;
                case 0x081D:
                    w.Write(uart.ToArray());
                    return Status_E.STATUS_OK;
                case 0x0820:
                    kept.Remove(Key(EncryptInfo, new byte[0]));
                    return Status_E.STATUS_OK;
                case StartGathering:
                case 0x0824:
                    gathering = code == StartGathering;
                    return Status_E.STATUS_OK;
                case 0x0827:
                    w.Write((ushort)MotionWord(now));
                    return Status_E.STATUS_OK;
                case 0x0829:
                    w.Write((ushort)EnabledMask());
                    return Status_E.STATUS_OK;
                case 0x082B:
                    w.Write(MotionWord(now));
                    return Status_E.STATUS_OK;
                case 0x082D:
                    w.Write(lastError);
                    return Status_E.STATUS_OK;
                case 0x082E:
                    lastError = 0;
                    Array.ForEach(axes, a => a.Flags = 0);
                    return Status_E.STATUS_OK;
                case Compensation:
                case 0x0904:
                case 0x0906:
                    return Receive(code, payload);
                case 0x0903:
                    {
                        MemoryStream tables = new MemoryStream();
                        BinaryWriter tw = new BinaryWriter(tables);
                        tw.Write(clearOffset);
                        tw.Write((ushort)compensation.Count);
                        foreach (KeyValuePair<CompensationType, List<ErrorModel>> table in compensation)
                        {
                            tw.Write((ushort)table.Key);
                            tw.Write((ushort)table.Value.Count);
                            table.Value.ForEach(p => { tw.Write(p.distance); tw.Write(p.err); });
                        }
                        compensationSnapshot = tables.ToArray();
                        w.Write((ushort)Chunks(compensationSnapshot).Count);
                        return Status_E.STATUS_OK;
                    }
                case 0x0901:
                    frames = Chunks(compensationSnapshot ?? new byte[0]);
                    return Status_E.STATUS_OK;
            }
            return KeptCommand(code, payload);
        }

        /// <summary>
        /// A set of the Kept table stores its value under its key; its get twin answers it, or zeros before any set.
        /// </summary>
        private Status_E KeptCommand(int code, byte[] payload)
        {
            bool get = !Kept.ContainsKey(code) && Kept.ContainsKey(code - 1);
            if (!Kept.TryGetValue(get ? code - 1 : code, out (int key, int value) size))
            {
                return Status_E.CMD_UNSUPPORT;
            }
            if (payload.Length < size.key || (!get && size.value >= 0 && payload.Length != size.key + size.value) || (get && payload.Length != size.key))
            {
                return Status_E.DLL_CMD_PRM_ERR;
            }
            if (size.key > 0 && !NotAxisKeyed.Contains(get ? code - 1 : code))
            {
                A(BitConverter.ToUInt16(payload, 0));
            }
            byte[] key = payload.Take(size.key).ToArray();
            if (!get)
            {
                kept[Key(code, key)] = payload.Skip(size.key).ToArray();
                return Status_E.STATUS_OK;
            }
            frames = new List<byte[]> { kept.TryGetValue(Key(code - 1, key), out byte[] value) ? value : new byte[Math.Max(0, size.value)] };
            return Status_E.STATUS_OK;
        }

        private void ReBoot()
        {
            axes = Enumerable.Range(0, AxisCount).Select(n => new Axis()).ToArray();
            events = new List<(double t, Axis[] owners, Action act)>();
            segments = new List<Segment>();
            crdEnd = -1;
            parameters = Defaults();
            foreach (ParaType item in flash.Values)
            {
                parameters[item.Index].Values = item.Values;
            }
        }

        /// <summary>
        /// The controller's own parameter table, one parameter of several kinds.
        /// </summary>
        private static SortedDictionary<ushort, ParaType> Defaults()
        {
            SortedDictionary<ushort, ParaType> table = new SortedDictionary<ushort, ParaType>();
            void Add(ushort index, ConfigDataType type, byte[] values) => table[index] = new ParaType(index, (ushort)type) { Values = values };
            Add(1, ConfigDataType.type_int, BitConverter.GetBytes(1000));
            Add(2, ConfigDataType.type_float, BitConverter.GetBytes(1.5f));
            Add(3, ConfigDataType.type_double, BitConverter.GetBytes(0.001));
            Add(4, ConfigDataType.type_string, Encoding.UTF8.GetBytes("LH\tstand-in"));
            Add(5, ConfigDataType.type_ushort, BitConverter.GetBytes((ushort)AxisCount));
            Add(6, ConfigDataType.type_char, new byte[] { 0xFF });
            return table;
        }

        private static ParaType ReadPara(BinaryReader rd)
        {
            uint word = rd.ReadUInt32();
            return new ParaType((ushort)word, (ushort)(word >> 16)) { Values = rd.ReadBytes(rd.ReadUInt16()) };
        }

        private static void WritePara(BinaryWriter w, ParaType item)
        {
            w.Write(item.Index | (uint)item.DataType << 16);
            w.Write((ushort)item.Values.Length);
            w.Write(item.Values);
        }

        private Status_E CheckPara(ParaType item)
        {
            if (!parameters.TryGetValue(item.Index, out ParaType held))
            {
                return Status_E.UNSUPPORT_PRM;
            }
            return held.DataType == item.DataType ? Status_E.STATUS_OK : Status_E.PRM_FILE_TYPE_NOT_MATCH;
        }

        private static List<byte[]> Chunks(byte[] data)
        {
            List<byte[]> chunks = new List<byte[]>();
            for (int at = 0; at < data.Length || chunks.Count == 0; at += ChunkSize)
            {
                chunks.Add(data.Skip(at).Take(ChunkSize).ToArray());
            }
            return chunks;
        }

        /// <summary>
        /// A packet of a table or image: number, count, data, CRC16 of all before it.
        /// </summary>
        private Status_E Receive(int code, byte[] payload)
        {
            if (payload.Length < 6 || Serial.CRC16(payload.Take(payload.Length - 2).ToArray()) != BitConverter.ToUInt16(payload, payload.Length - 2))
            {
                return Status_E.NET_CAL_CHECK_ERROR;
            }
            int number = BitConverter.ToUInt16(payload, 0), count = BitConverter.ToUInt16(payload, 2);
            if (number == 0)
            {
                received[code] = new List<byte>();
            }
            else if (!received.ContainsKey(code))
            {
                return Status_E.NET_DATA_LEN_ERROR;
            }
            received[code].AddRange(payload.Skip(4).Take(payload.Length - 6));
            if (number + 1 < count)
            {
                return Status_E.STATUS_OK;
            }
            byte[] whole = received[code].ToArray();
            received.Remove(code);
            if (code != Compensation)
            {
                image = whole.Length + "/" + Serial.CRC16(whole).ToString("X4");
                return Status_E.STATUS_OK;
            }
            BinaryReader rd = new BinaryReader(new MemoryStream(whole));
            clearOffset = rd.ReadUInt16();
            if (clearOffset != 0)
            {
                compensation.Clear();
            }
            for (int tables = rd.ReadUInt16(); tables > 0; tables--)
            {
                CompensationType type = (CompensationType)rd.ReadUInt16();
                compensation[type] = Enumerable.Range(0, rd.ReadUInt16()).Select(n => new ErrorModel { distance = rd.ReadDouble(), err = rd.ReadDouble() }).ToList();
            }
            return Status_E.STATUS_OK;
        }

        private static double Pos(Axis a, double t)
        {
            List<(double t, double p)> path = a.Path;
            for (int n = 1; n < path.Count; n++)
            {
                if (t < path[n].t)
                {
                    return t <= path[n - 1].t ? path[n - 1].p : path[n - 1].p + (path[n].p - path[n - 1].p) * (t - path[n - 1].t) / (path[n].t - path[n - 1].t);
                }
            }
            return path[path.Count - 1].p;
        }

        private static double Vel(Axis a, double t)
        {
            List<(double t, double p)> path = a.Path;
            for (int n = 1; n < path.Count; n++)
            {
                if (t >= path[n - 1].t && t < path[n].t)
                {
                    return (path[n].p - path[n - 1].p) / (path[n].t - path[n - 1].t);
                }
            }
            return 0;
        }

        private static double Acc(Axis a, double t) => (Vel(a, t + 0.001) - Vel(a, t - 0.001)) / 0.002;

        /// <summary>
        /// Starts a straight move of the axis to target at vel after delay seconds; an enabled soft
        /// limit stops it at the limit and sets that limit's flag. Returns when it ends.
        /// </summary>
        private double MoveTo(Axis a, double target, double vel, double delay, double now)
        {
            int n = Array.IndexOf(axes, a);
            uint flag = 0;
            for (int side = 0; side < 2; side++)
            {
                double limit = KeptDouble(SoftLimitPos, 0, (ushort)n, (ushort)side);
                if (a.SoftLimit[side] && (side == 0 ? target > limit : target < limit))
                {
                    flag = 1u << (2 + side);
                    target = limit;
                }
            }
            double from = Pos(a, now);
            double end = now + delay + Math.Abs(target - from) / vel;
            a.Path = new List<(double t, double p)> { (now, from), (now + delay, from), (end, target) };
            events.Add((end, new[] { a }, () => a.Flags |= flag));
            return end;
        }

        /// <summary>
        /// Ends the axis's move: at once, or over the distance that dec takes from its velocity. It
        /// also ends the coordinate run that the axis is in and drops the axis's pending events.
        /// </summary>
        private void Stop(Axis a, double dec, double now)
        {
            if (crdAxes.Contains(a))
            {
                crdEnd = Math.Min(crdEnd, now);
            }
            events.RemoveAll(e => e.owners.Contains(a));
            a.Home = a.Home == Status_E.HOME_IS_RUNNING ? Status_E.HOME_UN_FINISHED : a.Home;
            double v = Vel(a, now), p = Pos(a, now);
            double time = dec > 0 ? Math.Abs(v) / dec : 0;
            a.Path = new List<(double t, double p)> { (now, p), (now + time, p + v * time / 2) };
            a.TestEnd = Math.Min(a.TestEnd, now);
        }

        private uint EnabledMask() => axes.Select((a, n) => a.Enabled ? 1u << n : 0).Aggregate(0u, (x, y) => x | y);

        private uint Flags(Axis a) => a.Flags | (a.Enabled ? 1u : 0) | (a.Home == Status_E.HOME_FINISH ? 2u : 0);

        private uint MotionWord(double now)
        {
            uint word = 0;
            for (int n = 0; n < AxisCount; n++)
            {
                word |= now < axes[n].Path[axes[n].Path.Count - 1].t ? 1u << n : 0;
            }
            return word | (CrdState() == Status_E.CRDSYS_RUNNING ? 1u << 8 : 0) | (gathering ? 1u << 9 : 0) | (scanFrom >= 0 ? 1u << 10 : 0);
        }

        /// <summary>
        /// Runs what falls due: timed events, and position compares whose axis passed its position.
        /// </summary>
        private void Step()
        {
            double now = Now;
            foreach ((double t, Axis[] owners, Action act) due in events.Where(e => e.t <= now).OrderBy(e => e.t).ToList())
            {
                due.act();
                events.Remove(due);
            }
            foreach ((int axis, double pos) compare in comparePending.ToList())
            {
                double? t = Crossing(axes[compare.axis], lastStep, now, compare.pos);
                if (t.HasValue)
                {
                    comparePending.Remove(compare);
                    compareCount++;
                    for (int n = 0; n < AxisCount; n++)
                    {
                        if ((compareAxes >> n & 1) == 1)
                        {
                            compareCaptured.Add(Pos(axes[n], t.Value));
                        }
                    }
                }
            }
            lastStep = now;
        }

        private static double? Crossing(Axis a, double t0, double t1, double c)
        {
            List<(double t, double p)> path = a.Path;
            for (int n = 1; n < path.Count; n++)
            {
                double s0 = Math.Max(t0, path[n - 1].t), s1 = Math.Min(t1, path[n].t);
                double p0 = Pos(a, s0), p1 = Pos(a, s1);
                if (s0 < s1 && p0 != p1 && (p0 - c) * (p1 - c) <= 0)
                {
                    return s0 + (c - p0) / (p1 - p0) * (s1 - s0);
                }
            }
            return null;
        }

        /// <summary>
        /// A test move: enable_config byte 0 is the mask of the axes that move, the bytes after it
        /// the DebugRecord_E channels recorded for each of them.
        /// </summary>
        private Status_E StartTest(BinaryReader rd, BinaryWriter w, uint period, Func<int, double> target, double vel, double acc, double jerk, uint delay, double current, uint hold)
        {
            byte[] config = rd.ReadBytes(64);
            if (config.Length == 0 || config[0] == 0 || config.Skip(1).Any(c => c < (byte)DebugRecord_E.CMD_POS || c > 26) || (target != null && vel <= 0))
            {
                return Status_E.DLL_CMD_PRM_ERR;
            }
            double now = Now, longest = 0;
            for (int n = 0; n < AxisCount; n++)
            {
                Axis a = axes[n];
                if ((config[0] >> n & 1) == 0 || (target != null && double.IsNaN(target(n))))
                {
                    continue;
                }
                double end = target == null ? now + (delay + hold) / 1000.0 : MoveTo(a, target(n), vel, delay / 1000.0, now);
                (a.TestStart, a.TestEnd, a.Period, a.Current, a.Codes) = (now, end, Math.Max(1, period) / 1000.0, current, config.Skip(1).ToArray());
                (a.MaxVel, a.MaxAcc, a.MaxJerk) = (vel, acc, jerk);
                longest = Math.Max(longest, end - now);
            }
            w.Write(longest);
            return Status_E.STATUS_OK;
        }

        /// <summary>
        /// One recorded channel up to now: positions as double text, velocities and accelerations as
        /// float text, pulses as int text, currents (mA) as short text, the temperature variables as
        /// raw 4-byte floats.
        /// </summary>
        private (int type, byte[] bytes) Record(Axis a, byte code, double now)
        {
            List<double> times = new List<double>();
            for (double t = a.TestStart; t < Math.Min(now, a.TestEnd); t += a.Period)
            {
                times.Add(t);
            }
            if (now >= a.TestEnd)
            {
                times.Add(a.TestEnd);
            }
            Func<double, double> value;
            int type;
            switch ((DebugRecord_E)code)
            {
                case DebugRecord_E.CMD_POS: case DebugRecord_E.CUR_POS: (type, value) = (0, t => Pos(a, t)); break;
                case DebugRecord_E.CMD_DIFF: (type, value) = (0, t => 0); break;
                case DebugRecord_E.CMD_VEL: case DebugRecord_E.CUR_VEL: case DebugRecord_E.FDB_VEL: (type, value) = (1, t => Vel(a, t)); break;
                case DebugRecord_E.CMD_ACC: case DebugRecord_E.CUR_ACC: (type, value) = (1, t => Acc(a, t)); break;
                case DebugRecord_E.CUR_P_VEL: case DebugRecord_E.CUR_RPOINT: (type, value) = (2, t => Math.Round(Pos(a, t) * 1000)); break;
                case DebugRecord_E.CMD_ELE: case DebugRecord_E.CUR_ELE: (type, value) = (3, t => Math.Round(a.Current * 1000)); break;
                default: (type, value) = (4, t => Temperatures[Math.Min(code - (int)DebugRecord_E.TEMP_VAR1, 2) % Temperatures.Length]); break;
            }
            if (type == 4)
            {
                return (type, times.SelectMany(t => BitConverter.GetBytes((float)value(t))).ToArray());
            }
            string text = string.Join(",", times.Select(t => type == 1 ? ((float)value(t)).ToString("R", CultureInfo.InvariantCulture) : value(t).ToString("R", CultureInfo.InvariantCulture)));
            return (type, Encoding.UTF8.GetBytes(text));
        }

        private Status_E AddSegment(Segment segment)
        {
            if (!kept.Keys.Any(k => k.StartsWith(Key(CrdPrm, new byte[0]))))
            {
                return Status_E.STATUS_ERROR;
            }
            if (segments.Count >= BufferSize)
            {
                return Status_E.DLL_FIFO_FULL_ERR;
            }
            segments.Add(segment);
            return Status_E.STATUS_OK;
        }

        /// <summary>
        /// The axes of the coordinate system set last, by its profile map.
        /// </summary>
        private List<Axis> CrdAxes()
        {
            string last = kept.Keys.LastOrDefault(k => k.StartsWith(Key(CrdPrm, new byte[0])));
            if (last == null)
            {
                return new List<Axis>();
            }
            byte[] prm = kept[last];
            return Enumerable.Range(0, Math.Min(4, (int)BitConverter.ToUInt16(prm, 0))).Select(d => A(BitConverter.ToUInt16(prm, 4 + 2 * d))).ToList();
        }

        /// <summary>
        /// Lays the buffered segments out over time, one after the other from where the last ended.
        /// </summary>
        private Status_E CrdStart(double now)
        {
            List<Axis> mapped = CrdAxes();
            double ratio = KeptDouble(Override, 0);
            if (mapped.Count == 0 || ratio <= 0)
            {
                return Status_E.STATUS_ERROR;
            }
            double t = now;
            double[] at = mapped.Select(a => Pos(a, now)).ToArray();
            mapped.ForEach(a => a.Path = new List<(double t, double p)> { (now, Pos(a, now)) });
            crdAxes = mapped.ToArray();
            foreach (Segment segment in segments)
            {
                if (segment.Kind == BufGPIO)
                {
                    uint bit = 1u << segment.Io;
                    bool open = segment.Value == (int)OutIoHandle_E.OUT_IO_OPEN;
                    events.Add((t, crdAxes, () => outputs = open ? outputs | bit : outputs & ~bit));
                    continue;
                }
                if (segment.Kind == BufDA)
                {
                    events.Add((t, crdAxes, () => da[segment.Io] = (short)segment.Value));
                    continue;
                }
                double[] to = at.Select((p, d) => (segment.Mask >> d & 1) == 0 ? p : segment.End[d] + (segment.Relative ? p : 0)).ToArray();
                t += segment.Kind == BufDelayMs ? segment.Io / 1000.0 : Math.Sqrt(to.Select((p, d) => Math.Pow(p - at[d], 2)).Sum()) / (segment.Vel * ratio);
                for (int d = 0; d < mapped.Count; d++)
                {
                    mapped[d].Path.Add((t, to[d]));
                }
                at = to;
            }
            segments.Clear();
            crdEnd = t;
            return Status_E.STATUS_OK;
        }

        private Status_E CrdState() => crdEnd < 0 ? Status_E.CRDSYS_IDLE : Now < crdEnd ? Status_E.CRDSYS_RUNNING : Status_E.CRDSYS_FINISHED;

        /// <summary>
        /// Moves axes 0, 1, 2 from where they are to (x, y, z), then on along (i, j, k) for the
        /// search distance; where the path meets the surface z = SurfaceHeight, it stops and latches.
        /// </summary>
        private Status_E Touch(BinaryReader rd, double now)
        {
            double[] target = { rd.ReadDouble(), rd.ReadDouble(), rd.ReadDouble() };
            double vel = rd.ReadDouble();
            rd.ReadDouble();
            double search = rd.ReadDouble();
            double[] dir = { rd.ReadDouble(), rd.ReadDouble(), rd.ReadDouble() };
            double norm = Math.Sqrt(dir.Sum(c => c * c));
            if (BitConverter.ToUInt16(KeptValue(ProbeFlag), 0) == 0)
            {
                return Status_E.PROBE_TRIP_ERROR;
            }
            if (norm == 0 || vel <= 0)
            {
                return Status_E.DLL_PRM_ERROR_ZERO;
            }
            List<double[]> legs = new List<double[]> { Enumerable.Range(0, 3).Select(d => Pos(axes[d], now)).ToArray(), target, Enumerable.Range(0, 3).Select(d => target[d] + search * dir[d] / norm).ToArray() };
            for (int leg = 1; leg < legs.Count; leg++)
            {
                double[] from = legs[leg - 1], to = legs[leg];
                double f = (from[2] - SurfaceHeight) / (from[2] - to[2]);
                if (f >= 0 && f <= 1)
                {
                    legs[leg] = Enumerable.Range(0, 3).Select(d => from[d] + f * (to[d] - from[d])).ToArray();
                    legs.RemoveRange(leg + 1, legs.Count - leg - 1);
                    events.Add((now + Length(legs) / vel, axes.Take(3).ToArray(), () => probeState |= 1));
                }
            }
            for (int d = 0; d < 3; d++)
            {
                axes[d].Path = legs.Select((p, n) => (now + Length(legs.Take(n + 1).ToList()) / vel, p[d])).ToList();
            }
            return Status_E.STATUS_OK;
        }

        private static double Length(List<double[]> points) => points.Skip(1).Select((p, n) => Math.Sqrt(p.Select((c, d) => Math.Pow(c - points[n][d], 2)).Sum())).Sum();

        /// <summary>
        /// Records a point every 10 ms of the scanned axes' motion since the scan started or was last read.
        /// </summary>
        private void Scan(double now)
        {
            if (scanFrom < 0)
            {
                return;
            }
            List<Axis> scanned = axes.Where((a, n) => (scanAxes >> n & 1) == 1).ToList();
            for (double t = scanFrom; t < now; t += 0.01)
            {
                double[] v = Enumerable.Range(0, 3).Select(d => Vel(axes[d], t)).ToArray();
                double speed = Math.Sqrt(v.Sum(c => c * c));
                if (!scanned.Any(a => Vel(a, t) != 0) || speed == 0)
                {
                    continue;
                }
                MemoryStream point = new MemoryStream();
                BinaryWriter w = new BinaryWriter(point);
                Array.ForEach(Enumerable.Range(0, 3).Select(d => Pos(axes[d], t)).ToArray(), w.Write);
                Array.ForEach(v.Select(c => c / speed).ToArray(), w.Write);
                Array.ForEach(new[] { 0f, 0f, (float)Math.Max(0, SurfaceHeight - Pos(axes[2], t)) }, w.Write);
                scanPoints.Add(point.ToArray());
                scanFrom = t + 0.01;
            }
        }
    }
}
