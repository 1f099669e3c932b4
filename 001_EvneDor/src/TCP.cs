using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.Timers;
using System.Windows;
using EvneDor;
using System.ComponentModel;

namespace EvneDor
{
    /// <summary>
    /// Client for one motion controller reached over a socket. The connection fields and the
    /// response event belong to each instance. The connect result, the connect event and the send
    /// lock are static, so every TCP object in the process shares them.
    /// </summary>
    public class TCP
    {
        /// <summary>
        /// Hidden from the debugger's variable windows, as is portNumber below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string ipAddress;

        /// <summary>
        /// A ushort, so any port kept here lies in 0..65535.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ushort portNumber;

        private Socket socket;

        /// <summary>
        /// Assigned only in the static constructor, which sets it to 8. Being static readonly, it
        /// cannot change after that.
        /// </summary>
        private static readonly ushort headerSize;

        /// <summary>
        /// Assigned only in the static constructor, which sets it to 0.
        /// </summary>
        private static readonly ushort headerOffset;

        /// <summary>
        /// Assigned only in the static constructor, which sets it to 10. It is shared by every
        /// instance.
        /// </summary>
        private static readonly ushort maxRetries;

        /// <summary>
        /// Fixed at eight entries, so valid indices are 0..7. Every entry starts at 0.0. Code that
        /// indexes it by axis must keep axis numbers inside that range.
        /// </summary>
        public double[] offset = new double[8];

        /// <summary>
        /// A plain public field rather than a property. Any caller can write it, and nothing else
        /// is notified when it changes.
        /// </summary>
        public bool connected;

        /// <summary>
        /// A plain public bool, readable and writable from any thread without a lock.
        /// </summary>
        public bool CollectThreadRuning;

        /// <summary>
        /// Static, so one flag serves every instance. Two TCP objects connecting at the same time
        /// would read and write the same value.
        /// </summary>
        private static bool connectSucceeded;

        /// <summary>
        /// Static like connectSucceeded. It holds one exception for the whole process, not one per
        /// connection.
        /// </summary>
        private static Exception connectException;

        /// <summary>
        /// One event shared by every instance. A ManualResetEvent stays signaled after Set until
        /// Reset is called, so it must be reset before each new wait. Otherwise a later wait
        /// returns at once.
        /// </summary>
        private static ManualResetEvent connectDone;

        /// <summary>
        /// A single lock object for all instances. Anything locked on it is serialized across every
        /// controller connection in the process, not just within one.
        /// </summary>
        private static object sendLock;

        /// <summary>
        /// Created per instance, so a fresh SystemPara exists before GetSystemInfo ever runs.
        /// </summary>
        public SystemPara SysInfo = new SystemPara();

        /// <summary>
        /// Eight entries, the same length as offset, so the two arrays can be indexed by the same
        /// 0..7 range.
        /// </summary>
        public CompensationType[] compensateTypes = new CompensationType[8];

        /// <summary>
        /// Created unsignaled and owned by this instance, unlike the static connectDone.
        /// </summary>
        private ManualResetEvent responseEvent = new ManualResetEvent(false);

        /// <summary>
        /// A field initializer, so it runs before the static constructor body. It is therefore in
        /// place before sendLock is assigned and before any instance exists.
        /// </summary>
        private static object receiveLock = new object();

        /// <summary>
        /// Private. Callers outside this class only see IP, which has no setter.
        /// </summary>
        private string Address
        {
            [DebuggerHidden]
            get
            {
                return null;
            }
            [DebuggerHidden]
            set
            {
            }
        }

        /// <summary>
        /// Read-only from outside. The address is fixed by the constructor.
        /// </summary>
        public string IP
        {
            [DebuggerHidden]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Private and typed ushort, which matches portNumber's 0..65535 range.
        /// </summary>
        private ushort Port
        {
            [DebuggerHidden]
            get
            {
                return default(ushort);
            }
            [DebuggerHidden]
            set
            {
            }
        }

        /// <summary>
        /// The port arrives as a string, while the stored port is a ushort. Only text that converts
        /// to a whole number in 0..65535 can end up in it.
        /// </summary>
        [DebuggerHidden]
        public TCP(string ip, string port)
        {
        }

        [DebuggerHidden]
        public bool Connect()
        {
            return true;
        }

        /// <summary>
        /// Returns a Socket rather than a bool. A null return and a live socket are the two
        /// outcomes callers must tell apart.
        /// </summary>
        [DebuggerHidden]
        private Socket ConnectWithTimeout(IPEndPoint endPoint, int timeout)
        {
            return null;
        }

        /// <summary>
        /// Matches the AsyncCallback signature, so it runs on a thread-pool thread, not on the
        /// caller's thread.
        /// </summary>
        [DebuggerHidden]
        private void OnConnectCallback(IAsyncResult result)
        {
        }

        [DebuggerHidden]
        public void DisConnect()
        {
        }

        /// <summary>
        /// Returns an int rather than a Status_E. response is passed by ref, so the callee may
        /// replace the array instead of filling the caller's buffer.
        /// </summary>
        [DebuggerHidden]
        private int SendCommand(int code, byte[] data, List<byte[]> packets, ref byte[] response)
        {
            return default(int);
        }

        /// <summary>
        /// Like SendCommand, it returns an int, and ret may be replaced through ref. Check the
        /// returned value before reading ret.
        /// </summary>
        [DebuggerHidden]
        public int GetResponseLong(int code, int nums, byte[] datas, ref byte[] ret)
        {
            return default(int);
        }

        [DebuggerHidden]
        public Status_E GetSystemInfo(ref SystemPara retPara)
        {
            return default(Status_E);
        }

        /// <summary>
        /// One of three SetJogMotionPara overloads. The compiler picks among them by the static
        /// type of the argument: JogDebugDataSet_Pos, JogDebugDataSet_Cur, or Pos plus a ref
        /// double.
        /// </summary>
        [DebuggerHidden]
        public Status_E SetJogMotionPara(JogDebugDataSet_Pos jog_set)
        {
            return default(Status_E);
        }

        /// <summary>
        /// Same argument type as the overload above. The extra ref double is the only thing that
        /// selects this version.
        /// </summary>
        [DebuggerHidden]
        public Status_E SetJogMotionPara(JogDebugDataSet_Pos jog_set, ref double cmd_time)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        public Status_E SetVelMotionPara(JogDebugDataSet_Pos jog_set)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        public Status_E SetJogMotionPara(JogDebugDataSet_Cur jog_set)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        public Status_E SetJogMotionPara_Scan(JogDebugDataSet_Scan jog_set)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        public Status_E GetAxisMotionState(ushort axis, ref ushort state)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        public Status_E GetAxisMotionData(ushort axis, ref JogDataList jog_get)
        {
            return default(Status_E);
        }

        /// <summary>
        /// Takes a list. The overload below takes a single ParaType.
        /// </summary>
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E SetSystemPara(List<ParaType> valueList)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E SetSystemPara(ParaType item)
        {
            return default(Status_E);
        }

        /// <summary>
        /// Three GetSystemPara overloads differ only in the ref parameter: a List, an array, or a
        /// single value. Each lets the callee replace what the caller passed.
        /// </summary>
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E GetSystemPara(ref List<ParaType> valueList)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E GetSystemPara(ref ParaType[] valueList)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E GetSystemPara(ref ParaType value)
        {
            return default(Status_E);
        }

        /// <summary>
        /// version is a uint, so it cannot be negative.
        /// </summary>
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E SaveSystemPara(List<ParaType> valueList, uint version)
        {
            return default(Status_E);
        }

        /// <summary>
        /// CheckSum is passed by ref so a running value can be carried across calls for several
        /// parameters. Start it at the intended initial value before the first call.
        /// </summary>
        [DebuggerHidden]
        private byte[] BuildParaBytes(ParaType tpPara, ref uint CheckSum)
        {
            return null;
        }

        /// <summary>
        /// Argument order is low word first, then high word.
        /// </summary>
        [DebuggerHidden]
        private uint CombineWords(ushort low_prt, ushort high_prt)
        {
            return default(uint);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E GetAllSystemPara(ref List<ParaType> valueList)
        {
            return default(Status_E);
        }

        /// <summary>
        /// start and count are both ushort, so each lies in 0..65535.
        /// </summary>
        [DebuggerHidden]
        public Status_E StopMotion(ushort start, ushort count)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        public Status_E StartHomeMotion(ushort axis)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        public Status_E GetAxisHomeState(ushort axis, ref ushort state)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        public Status_E GetAxisMotionPara(ushort axis, ushort count, ref AxisMotionPara AxisParas)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        public Status_E GetAxisMotionPara(List<ushort> axes, ref AxisMotionPara AxisParas)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        public Status_E ReBoot()
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        public Status_E ServoCtrl(int servostate)
        {
            return default(Status_E);
        }

        [Description("获取坐标系实时状态")]
        [DebuggerHidden]
        public Status_E GetCrdCurrentStatus()
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E ResetSystemPara()
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        public Status_E PrintSystemInfo(ref string retstr)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E SetCompensationData(List<CompensationData> compensate_data, ushort clearOffset)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E GetCompensationData(ref List<CompensationData> compensate_data, ref ushort clearOffset)
        {
            return default(Status_E);
        }

        /// <summary>
        /// Returns an int, not a Status_E, as Download_DSP_APP does. Its result cannot be compared
        /// with Status_E members without a cast.
        /// </summary>
        [DebuggerHidden]
        public int Download_BootLoader(string file_dir)
        {
            return default(int);
        }

        [DebuggerHidden]
        public int Download_DSP_APP(string file_dir)
        {
            return default(int);
        }

        [DebuggerHidden]
        [Description("下载配置信息到运动控制器")]
        public Status_E LH_LoadSysConfig(string file_path)
        {
            return default(Status_E);
        }

        [Description("回读配置")]
        [DebuggerHidden]
        public Status_E LH_ReadSysConfig(string file_path)
        {
            return default(Status_E);
        }

        [Description("轴使能打开")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_AxisEnable(ushort axis)
        {
            return default(Status_E);
        }

        [Description("轴使能关闭")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_AxisDisable(ushort axis)
        {
            return default(Status_E);
        }

        [Description("控制相应轴限位信号使能打开")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_LmtsEnable(ushort axis, LimitType_E LimitType)
        {
            return default(Status_E);
        }

        [Description("控制相应轴限位信号使能关闭")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_LmtsDisable(ushort axis, LimitType_E LimitType)
        {
            return default(Status_E);
        }

        [Description("设置运动控制器各轴限位开关有效电平")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_LmtSns(ushort axis, LimitType_E LimitType, IoSense_E eIoSense)
        {
            return default(Status_E);
        }

        [Description("设置运动控制器Home输入开关的有效电平")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_HomeInputSns(ushort axis, IoSense_E eIoSense)
        {
            return default(Status_E);
        }

        [Description("设置控制轴的编码器当量变换值")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetEncScale(ushort axis, double dfScale)
        {
            return default(Status_E);
        }

        [Description("设置控制轴的脉冲当量变换值")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetPulseScale(ushort axis, double dfScale)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [Description("设置输出控制通道")]
        [DebuggerHidden]
        public Status_E LH_SetCtrlMode(ushort axis, CtrlTypeMode_E eCtrlTypeMode)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("设置脉冲输出通道的脉冲输出模式")]
        public Status_E LH_SetPulseMode(ushort axis, PulseType_E ePulseType)
        {
            return default(Status_E);
        }

        [Description("设置轴的计数方式")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetCountSrc(ushort axis, SrcSwitch_E eSrcSwitch)
        {
            return default(Status_E);
        }

        [Description("设置轴脉冲输出是否反相")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetPulseOpp(ushort axis, PulseDirOpp_E ePulseDirOpp)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("设置轴编码器的计数方向")]
        public Status_E LH_SetEncSns(ushort axis, EncDirOpp_E eEncDirOpp)
        {
            return default(Status_E);
        }

        [Description("设置轴编码器的倍频方式")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetEncScaleType(ushort axis, EncScaleType_E eEncScaleType)
        {
            return default(Status_E);
        }

        [Description("设置轴位置误差报警范围")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetPosErrAlarmScope(ushort axis, float fError)
        {
            return default(Status_E);
        }

        [Description("获取轴位置误差报警范围")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetPosErrAlarmScope(ushort axis, ref float fError)
        {
            return default(Status_E);
        }

        [Description("设置轴位置误差警告范围")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetPosErrWarnScope(ushort axis, float fError)
        {
            return default(Status_E);
        }

        [Description("获取轴位置误差警告范围")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetPosErrWarnScope(ushort axis, ref float fError)
        {
            return default(Status_E);
        }

        [Description("设置轴位置误差跟踪窗口值")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetPosFollowValue(ushort axis, float fError)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("获取轴位置误差跟踪窗口值")]
        public Status_E LH_GetPosFollowValue(ushort axis, ref float fError)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("设置轴速度误差跟踪窗口值")]
        [CLSCompliant(false)]
        public Status_E LH_SetVelFollowValue(ushort axis, float fError)
        {
            return default(Status_E);
        }

        [Description("获取轴速度误差跟踪窗口值")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetVelFollowValue(ushort axis, ref float fError)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("设置坐标系规划器软件停止减速度")]
        [CLSCompliant(false)]
        public Status_E LH_SetProfStopDec(double decAbruptStop)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("读取坐标系规划器软件停止减速度")]
        [CLSCompliant(false)]
        public Status_E LH_GetProfStopDec(ref double decAbruptStop)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("设置单轴软件停止减速度")]
        public Status_E LH_SetAxisStopDec(ushort axis, double decAbruptStop)
        {
            return default(Status_E);
        }

        [Description("读取单轴软件停止减速度")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetAxisStopDec(ushort axis, ref double decAbruptStop)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("设置运动控制器数字量输入的有效电平")]
        [CLSCompliant(false)]
        public Status_E LH_SetGpiSns(ushort Ionum, uint senseMask)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("获取运动控制器数字量输入的有效电平")]
        public Status_E LH_GetGpiSns(ushort Ionum, ref uint senseMask)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("设置轴电流环Adc滤波时间（us）")]
        public Status_E LH_SetEleLoopAdcFilter(ushort axis, ushort FilterTimer)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("读取轴电流环Adc滤波时间（us）")]
        [CLSCompliant(false)]
        public Status_E LH_GetEleLoopAdcFilter(ushort axis, ref ushort FilterTimer)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("设置轴速度环Adc滤波时间（us）")]
        [CLSCompliant(false)]
        public Status_E LH_SetVelLoopAdcFilter(ushort axis, ushort FilterTimer)
        {
            return default(Status_E);
        }

        [Description("读取轴速度环Adc滤波时间（us）")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetVelLoopAdcFilter(ushort axis, ref ushort FilterTimer)
        {
            return default(Status_E);
        }

        [Description("设置通用Adc滤波时间参数（us）")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetGpAdcFilter(ushort adc, ushort FilterTimerUs)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("获取通用Adc滤波时间参数（us）")]
        public Status_E LH_GetGpAdcFilter(ushort adc, ref ushort FilterTimerUs)
        {
            return default(Status_E);
        }

        [Description("设置轴软限位使能")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetSoftLimitEnable(ushort axis, LimitType_E eLimitType)
        {
            return default(Status_E);
        }

        [Description("设置轴软限位不使能")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetSoftLimitDisable(ushort axis, LimitType_E eLimitType)
        {
            return default(Status_E);
        }

        [Description("设置轴软限位坐标位置（mm）")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetSoftLimitPos(ushort axis, LimitType_E eLimitType, double dfLimitPosMm)
        {
            return default(Status_E);
        }

        /// <summary>
        /// The result comes back through a ref array, even though only one LimitType_E is passed
        /// in.
        /// </summary>
        [Description("获取轴软限位坐标位置（mm）")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetSoftLimitPos(ushort axis, LimitType_E eLimitType, ref double[] dfLimitPosMm)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("清零对应轴计数")]
        [CLSCompliant(false)]
        public Status_E LH_ZeroPos(ushort axis)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [Description("读取轴状态")]
        [DebuggerHidden]
        public Status_E LH_GetAxisSts(ushort axis, ref AxisStatus_U tpAxisStatus)
        {
            return default(Status_E);
        }

        [Description("清除驱动器报警标志、跟随误差越限标志、限位触发标志")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_ClrAxisSts(ushort axis, AxisStatus_U tAxisStatus)
        {
            return default(Status_E);
        }

        [Description("设置轴运动模式")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetAxisMode(ushort axis, AxisExeMode_E eAxisExeMode)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("读取轴运动模式")]
        public Status_E LH_GetAxisMode(ushort axis, ref AxisExeMode_E eAxisExeMode)
        {
            return default(Status_E);
        }

        /// <summary>
        /// count defaults to 1 when omitted. dfpPos is passed by ref, so the array the caller holds
        /// afterwards may be a different one.
        /// </summary>
        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("读取 profile规划位置(mm)")]
        public Status_E LH_GetAxisPrfPos(ushort axisIndex, ref double[] dfpPos, ushort count = 1)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("读取 profile规划速度(mm/s)")]
        public Status_E LH_GetAxisPrfVel(ushort axisIndex, ref double[] dfpVel, ushort count = 1)
        {
            return default(Status_E);
        }

        [Description("读取 profile规划速度(mm/s2)")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetAxisPrfAcc(ushort axisIndex, ref double[] dfpAcc, ushort count = 1)
        {
            return default(Status_E);
        }

        /// <summary>
        /// count defaults to 1, the same as LH_EMGStop. Omitting it gives a call with a single
        /// count.
        /// </summary>
        [CLSCompliant(false)]
        [Description("停止一个或多轴的规划运动")]
        [DebuggerHidden]
        public Status_E LH_AxisStop(ushort axisIndex, ushort count = 1)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("停止一个或多轴的运动(不带加减速)")]
        [CLSCompliant(false)]
        public Status_E LH_EMGStop(ushort axisIndex, ushort count = 1)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("设置轴为点位运动模式")]
        public Status_E LH_SetTrapMode(ushort axis)
        {
            return default(Status_E);
        }

        [Description("设置点位运动模式下的运动参数")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetTrapPrm(ushort axis, TrapPrm_T tTrapPrm)
        {
            return default(Status_E);
        }

        [Description("获取点位运动模式下的运动参数")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetTrapPrm(ushort axis, ref TrapPrm_T tpTrapPrm)
        {
            return default(Status_E);
        }

        [Description("设置点动运动轴目标位置，可选相对或绝对位置")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetTrapPos(ushort axis, PosFlag_E ePosFlag, double dfPos)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("获取点动运动轴目标位置，只获取绝对位置")]
        public Status_E LH_GetTrapPos(ushort axis, ref double dfpPos)
        {
            return default(Status_E);
        }

        [Description("设置合成轴的目标速度")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetTrapVel(ushort axis, double dfVel)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("读取合成轴的目标速度")]
        public Status_E LH_GetTrapVel(ushort axis, ref double dfpVel)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("启动点位运动。需在系统空闲时设置，其他状态设置无效。")]
        [CLSCompliant(false)]
        public Status_E LH_StartTrapMove(ushort axis)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("设置指定轴为Jog运动模式")]
        [CLSCompliant(false)]
        public Status_E LH_SetJogMode(ushort axis)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("设置Jog运动模式下的运动参数")]
        public Status_E LH_SetJogPrm(ushort axis, JogPrm_T tJogPrm)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("获取Jog运动模式下的运动参数")]
        public Status_E LH_GetJogPrm(ushort axis, ref JogPrm_T tpJogPrm)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("设置指定轴Jog运动目标速度(mm/s)")]
        public Status_E LH_SetJogVel(ushort axis, double dfVel)
        {
            return default(Status_E);
        }

        [Description("获取指定轴Jog运动目标速度(mm/s)")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetJogVel(ushort axis, ref double dfVel)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("设置对应轴Jog模式目标位置，相对或绝对位置")]
        [CLSCompliant(false)]
        public Status_E LH_SetJogPos(ushort axis, PosFlag_E ePosFlag, double dfPos)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [Description("获取对应轴Jog模式目标位置，只获取绝对位置")]
        [DebuggerHidden]
        public Status_E LH_GetJogPos(ushort axis, ref double dfPos)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("启动轴Jog运动")]
        public Status_E LH_StartJogMove(ushort axis)
        {
            return default(Status_E);
        }

        [Description("设置对应轴的Home运动模式")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetHomeMode(ushort axis)
        {
            return default(Status_E);
        }

        [Description("设置对应轴的Home参数")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetHomePrm(ushort axis, HomePrm_T tHomePrm)
        {
            return default(Status_E);
        }

        [Description("获取对应轴的Home参数")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetHomePrm(ushort axis, ref HomePrm_T tHomePrm)
        {
            return default(Status_E);
        }

        /// <summary>
        /// Two Status_E values come out of this call: the return value and the one written to
        /// tpStatus. Keep them apart when checking results.
        /// </summary>
        [Description("获取对应轴的Home状态")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetHomeStatus(ushort axis, ref Status_E tpStatus)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [Description("启动轴Home运动")]
        [DebuggerHidden]
        public Status_E LH_StartHomeMove(ushort axis)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("设置坐标系参数，确立坐标系映射，建立坐标系")]
        [CLSCompliant(false)]
        public Status_E LH_SetCrdPrm(CrdPrm_T tCrdPrm)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("查询坐标系参数")]
        public Status_E LH_GetCrdPrm(ref CrdPrm_T tCrdPrm)
        {
            return default(Status_E);
        }

        /// <summary>
        /// velEnd is optional and defaults to 0.0. Optional parameters must come last, so velEnd
        /// follows synAcc.
        /// </summary>
        [Description("平面二维直线插补")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_LnXY(PosFlag_E pos_e, double x, double y, double synVel, double synAcc, double velEnd = 0.0)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("三维直线插补")]
        public Status_E LH_LnXYZ(PosFlag_E pos_e, double x, double y, double z, double synVel, double synAcc, double velEnd = 0.0)
        {
            return default(Status_E);
        }

        /// <summary>
        /// Unlike LH_LnXY and LH_LnXYZ, this overload takes no PosFlag_E. Callers cannot choose
        /// relative or absolute here.
        /// </summary>
        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("四维直线插补")]
        public Status_E LH_LnXYZA(double x, double y, double z, double a, double synVel, double synAcc, double velEnd = 0.0)
        {
            return default(Status_E);
        }

        [Description("二维直线插补，且终点速度始终为 0")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_LnXYG0(double x, double y, double synVel, double synAcc)
        {
            return default(Status_E);
        }

        [Description("三维直线插补，且终点速度始终为 0")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_LnXYZG0(double x, double y, double z, double synVel, double synAcc)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("四维直线插补，且终点速度始终为 0")]
        [CLSCompliant(false)]
        public Status_E LH_LnXYZAG0(double x, double y, double z, double a, double synVel, double synAcc)
        {
            return default(Status_E);
        }

        /// <summary>
        /// Takes the start point as well as the end point. The start passed in must agree with
        /// where the previous move left the axes.
        /// </summary>
        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("XY 平面圆弧插补。以终点位置和半径为输入参数。")]
        public Status_E LH_ArcXYR(double x_start, double y_start, double x_end, double y_end, double radius, CircleDir_E eCircleDir, double synVel, double synAcc, double velEnd = 0.0)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("XY 平面圆弧插补。使用圆心描述方法描述圆弧。")]
        [CLSCompliant(false)]
        public Status_E LH_ArcXYC(double x_start, double y_start, double x_end, double y_end, double xCenter, double yCenter, CircleDir_E eCircleDir, double synVel, double synAcc, double velEnd = 0.0)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [Description("YZ 平面圆弧插补。以终点位置和半径为输入参数。")]
        [DebuggerHidden]
        public Status_E LH_ArcYZR(double y_start, double z_start, double y_end, double z_end, double radius, CircleDir_E eCircleDir, double synVel, double synAcc, double velEnd = 0.0)
        {
            return default(Status_E);
        }

        [Description("YZ 平面圆弧插补。以终点位置和圆心位置为输入参数。")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_ArcYZC(double y_start, double z_start, double y_end, double z_end, double yCenter, double zCenter, CircleDir_E eCircleDir, double synVel, double synAcc, double velEnd = 0.0)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("ZX 平面圆弧插补。以终点位置和半径为输入参数。")]
        public Status_E LH_ArcXZR(double x_start, double z_start, double x_end, double z_end, double radius, CircleDir_E eCircleDir, double synVel, double synAcc, double velEnd = 0.0)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("ZX 平面圆弧插补。以终点位置和圆心位置为输入参数。")]
        public Status_E LH_ArcXZC(double x_start, double z_start, double x_end, double z_end, double xCenter, double zCenter, CircleDir_E eCircleDir, double synVel, double synAcc, double velEnd = 0.0)
        {
            return default(Status_E);
        }

        /// <summary>
        /// circleType sits before the optional velEnd because an optional parameter cannot precede
        /// a required one.
        /// </summary>
        [Description("空间圆弧插补，根据前一个点和该指令参数设置的终点和中间点，由三个点确定圆弧，并实现圆弧插补运动。")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_ArcXYZ(double x_start, double y_start, double z_start, double x_mid, double y_mid, double z_mid, double x_end, double y_end, double z_end, double synVel, double synAcc, uint circleType, double velEnd = 0.0)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("缓存区内数字量 IO 输出设置指令")]
        public Status_E LH_BufGPIO(ushort IoIndex, OutIoHandle_E eOutIoHandle)
        {
            return default(Status_E);
        }

        /// <summary>
        /// delayTime is a ushort, so one call carries at most 65535. With the millisecond unit the
        /// name gives, that is about 65.5 s, and longer waits need several calls.
        /// </summary>
        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("缓存区内延时设置指令")]
        public Status_E LH_BufDelayMs(ushort delayTime)
        {
            return default(Status_E);
        }

        /// <summary>
        /// daValue is a short, so it lies in -32768..32767.
        /// </summary>
        [Description("缓存区内输出 DA 值")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_BufDA(ushort chn, short daValue)
        {
            return default(Status_E);
        }

        /// <summary>
        /// Two separate counts come back, both uint and so never negative.
        /// </summary>
        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("查询插补缓存区剩余空间")]
        public Status_E LH_GetCrdSpace(ref uint pSpaceDLL, ref uint pSpaceMotion)
        {
            return default(Status_E);
        }

        [Description("清除插补缓存区内的插补数据")]
        [DebuggerHidden]
        public Status_E LH_CrdClear()
        {
            return default(Status_E);
        }

        [Description("启动插补运动")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_CrdStart()
        {
            return default(Status_E);
        }

        /// <summary>
        /// As with LH_GetHomeStatus, both the return value and epStatus are Status_E. Check the
        /// return value first.
        /// </summary>
        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("查询插补运动坐标系状态")]
        public Status_E LH_GetCrdStatus(ref Status_E epStatus)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("设置插补运动目标合成速度倍率")]
        [CLSCompliant(false)]
        public Status_E LH_SetOverride(double synVelRatio)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("设置插补运动平滑停止、急停合成加速度")]
        public Status_E LH_SetCrdStopDec(double decAbruptStop)
        {
            return default(Status_E);
        }

        [Description("查询插补运动平滑停止、急停合成加速度")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetCrdStopDec(ref double pDecAbruptStop)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("查询该坐标系的当前坐标速度值")]
        [CLSCompliant(false)]
        public Status_E LH_GetCrdVel(ref double pSynVel)
        {
            return default(Status_E);
        }

        [Description("初始化插补前瞻缓存区")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_InitLookAhead(LookAheadPrm_T tpheadPrm)
        {
            return default(Status_E);
        }

        [Description("设置插补缓冲区的模式（静态模式或动态模式）")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetCrdBufferMode(CrdBufMode_E eBufMode)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("获取插补缓冲区的模式（静态模式或动态模式")]
        public Status_E LH_GetCrdBufferMode(ref CrdBufMode_E eBufMode)
        {
            return default(Status_E);
        }

        [Description("探针采点运动指令")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_TouchMove(double x, double y, double z, double synVel, double synAcc, double search_distance, double i, double j, double k)
        {
            return default(Status_E);
        }

        [Description("置扫描运动状态为开始状态")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetScanStartState()
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("清除扫描采集的数据")]
        public Status_E LH_ClearScanData()
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("回读当前扫描采集的数据")]
        public Status_E LH_GetScanData(List<ScanDataStruct> scanList)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("扫描起点运动指令—插补运动")]
        public Status_E LH_InitScanState(ushort axes)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("设置前瞻运动方式相关状态")]
        public Status_E LH_SetLookAheadType(ushort mask)
        {
            return default(Status_E);
        }

        [Description("手操器使能或屏蔽")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetJoyStickFlag(ushort state)
        {
            return default(Status_E);
        }

        [Description("获取手操器使能状态")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetJoyStickFlag(ref ushort state)
        {
            return default(Status_E);
        }

        [Description("探针计数模块状态字")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Get_Probe_State(ref ushort state)
        {
            return default(Status_E);
        }

        [Description("运动模块状态字")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Get_Motion_State(ref ushort state)
        {
            return default(Status_E);
        }

        [Description("轴状态字")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Get_Axis_State(ref ushort state)
        {
            return default(Status_E);
        }

        /// <summary>
        /// Takes the array directly, while LH_Get_Light takes it by ref and may hand back a
        /// different array.
        /// </summary>
        [Description("设置光源亮度")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Set_Light(ushort[] state)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("获取光源亮度")]
        public Status_E LH_Get_Light(ref ushort[] state)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("获取手操器的信息")]
        public Status_E LH_Get_JoyStick_Msg(ref ushort[] state)
        {
            return default(Status_E);
        }

        [Description("测头使能或屏蔽")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetProbeFlag(ushort state)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("获取测头使能状态")]
        public Status_E LH_GetProbeFlag(ref ushort state)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [Description("最后一个报警")]
        [DebuggerHidden]
        public Status_E LH_GetLastError(ref uint errID)
        {
            return default(Status_E);
        }

        [Description("清除运动报警")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_ClearMotionAlarmState()
        {
            return default(Status_E);
        }

        [Description("清除探针锁存可读标识")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_ClearProbeState(uint probe)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("读取输入的电平")]
        [CLSCompliant(false)]
        public Status_E LH_GetInputIoValue(ref uint inputvalue)
        {
            return default(Status_E);
        }

        [Description("读取输出的电平")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetOutputIoValue(uint io_bits, ref uint outputvalue)
        {
            return default(Status_E);
        }

        [Description("设置输出的电平")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetOutputIoValue(uint io_bits, uint outputvalue)
        {
            return default(Status_E);
        }

        [Description("获取当前实时温度值")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Get_Cur_Temp_Value(ref float[] Temp_vals)
        {
            return default(Status_E);
        }

        [Description("获取温度补偿后的实时位置")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_Get_Temp_Repair_Scale(ref double[] pos_vals)
        {
            return default(Status_E);
        }

        [Description("获取探针计数模块状态字")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Get_Probe_State_ForLH(ref uint probe_state)
        {
            return default(Status_E);
        }

        [Description("获取运动模块状态字")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Get_Motion_State_ForLH(ref uint motion_state)
        {
            return default(Status_E);
        }

        [Description("指定当前机械坐标")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetAxesScale(ushort axis, double valSet)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [Description("获取当前机械偏移")]
        [DebuggerHidden]
        public Status_E LH_GetAxesScale(ushort axis, ref double valGet)
        {
            return default(Status_E);
        }

        [Description("设置测座A、B角目标位置")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetMeaAxisPos(ushort selectAB, ushort[] valSet)
        {
            return default(Status_E);
        }

        [Description("获取测座A、B角当前位置")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetMeaAxisPos(ref ushort[] valGet)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [Description("测座操作命令")]
        [DebuggerHidden]
        public Status_E LH_SetMeaCmd(ushort functionchoose)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("清除回零完成标记")]
        [CLSCompliant(false)]
        public Status_E LH_ClearHomeFinishFlagCmd(ushort axis)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("设置轴测针偏置")]
        public Status_E LH_SetAxisProbeOffset(ushort axis, double offset)
        {
            return default(Status_E);
        }

        [Description("获取轴测针偏置")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetAxisProbeOffset(ushort axis, ref double offset)
        {
            return default(Status_E);
        }

        /// <summary>
        /// value is typed object, so a numeric result arrives boxed. It must be unboxed with a cast
        /// to its exact type; casting a boxed int straight to double throws InvalidCastException.
        /// </summary>
        [Description("获取FPGA寄存器的值")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetFpgaRegValue(ConfigDataType type, ushort addr, ref object value)
        {
            return default(Status_E);
        }

        /// <summary>
        /// axes is a single ushort, while pos is an array. The two must be supplied consistently by
        /// the caller.
        /// </summary>
        [Description("设置轴位置比较命令")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetAxesCompareCmd(ushort axes, double[] pos)
        {
            return default(Status_E);
        }

        /// <summary>
        /// nums, axes and pos all come back through ref. Read nums before using pos.
        /// </summary>
        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("获取轴位置比较捕获的坐标数据")]
        public Status_E LH_GetAxesCompareData(ref ushort nums, ref ushort axes, ref double[] pos)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("清除轴位置比较捕获状态及所有数据缓存")]
        [CLSCompliant(false)]
        public Status_E LH_ClearAxesCompareState()
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("清除当前脉冲及光栅尺计数")]
        public Status_E LH_ClearPulseAndEncoderCount(ushort axesMask)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("获取SC80扫描测头实时数据")]
        [CLSCompliant(false)]
        public Status_E LH_GetSC80CurData(ref double[] sc80_Data)
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("打印DSP状态信息")]
        public Status_E LH_GetDSPState()
        {
            return default(Status_E);
        }

        [Description("初始化串口缓存--含接受与发送缓存")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_InitUserUartBuffer(ushort Mask)
        {
            return default(Status_E);
        }

        /// <summary>
        /// serialBytes is sent as raw bytes. Any text must be encoded by the caller first.
        /// </summary>
        [Description("往串口发送指定字符串")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SendUserUart(ushort initMask, byte[] serialBytes)
        {
            return default(Status_E);
        }

        [Description("获取当前通用串口缓存内容")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetUserUartBuffer(ref byte[] serialBytes)
        {
            return default(Status_E);
        }

        [Description("设置轴回零标识")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetAxisHomeFlag(ushort axisMask, ushort homeMask)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("设置DSP加密信息")]
        [CLSCompliant(false)]
        public Status_E LH_SetEncryptInfo(string encrypt_info)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("获取DSP加密信息")]
        [CLSCompliant(false)]
        public Status_E LH_GetEncryptInfo(ref string encrypt_info)
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [Description("擦除DSP加密信息")]
        [CLSCompliant(false)]
        public Status_E LH_ClearEncryptInfo()
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("启动XM600数据采集")]
        public Status_E LH_StartXM600DataGathering()
        {
            return default(Status_E);
        }

        [CLSCompliant(false)]
        [Description("停止XM600数据采集")]
        [DebuggerHidden]
        public Status_E LH_StopXM600DataGathering()
        {
            return default(Status_E);
        }

        [DebuggerHidden]
        private string FormatCode(int code)
        {
            return null;
        }

        [DebuggerHidden]
        private uint ConvertUInt(uint value)
        {
            return default(uint);
        }

        [DebuggerHidden]
        private byte[] StringToBytes(string str)
        {
            return null;
        }

        [DebuggerHidden]
        private string BytesToString(byte[] data, int start, int length)
        {
            return null;
        }

        [DebuggerHidden]
        private string BytesToHex(byte[] data)
        {
            return null;
        }

        [DebuggerHidden]
        private uint ReadUInt32(byte[] data, int start, int length)
        {
            return default(uint);
        }

        [DebuggerHidden]
        private int ReadInt32(byte[] data, int start, int length)
        {
            return default(int);
        }

        [DebuggerHidden]
        private string FloatToString(float value)
        {
            return null;
        }

        [DebuggerHidden]
        private float ParseFloat(string str)
        {
            return default(float);
        }

        [DebuggerHidden]
        private string DoubleToString(double value)
        {
            return null;
        }

        [DebuggerHidden]
        private double ParseDouble(string str)
        {
            return default(double);
        }

        [DebuggerHidden]
        private byte[] HexToBytes(string str)
        {
            return null;
        }

        [DebuggerHidden]
        private byte[] FloatToBytes(float value)
        {
            return null;
        }

        [DebuggerHidden]
        private string ConvertText(string str)
        {
            return null;
        }

        /// <summary>
        /// count is an int, while value is a uint.
        /// </summary>
        [DebuggerHidden]
        private uint ShiftBits(uint value, int count)
        {
            return default(uint);
        }

        /// <summary>
        /// Runs once, before the first use of TCP, whether through a static member or the first
        /// instance. It sets up the shared event and send lock that every connection relies on. It
        /// also leaves the shared event unsignaled and connectSucceeded false.
        /// </summary>
        [DebuggerHidden]
        static TCP()
        {
            headerSize = 8;
            headerOffset = 0;
            maxRetries = 10;
            connectSucceeded = false;
            connectDone = new ManualResetEvent(false);
            sendLock = new object();
        }

        /// <summary>
        /// Static, so it can be called without creating a TCP object or opening a connection.
        /// </summary>
        [CLSCompliant(false)]
        [DebuggerHidden]
        public static bool CheckIPStatus(string str_ip)
        {
            return true;
        }
    }
}
