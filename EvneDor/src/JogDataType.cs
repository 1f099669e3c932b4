using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace EvneDor
{
    public class JogDebugDataSet_Scan
    {
        /// <summary>
        /// Unlike the other members this is a field, not a property, and it starts null.
        /// As in every JogDebugDataSet_*: byte 0 is the mask of the axes that move (bit 0 for axis
        /// 0; here bits 0 to 3 take target_location_x, _y, _z and _u), and each byte after it is a
        /// DebugRecord_E code (12 to 25, 26 for a third variable) recorded for each of those axes,
        /// in that order. Null sends axis 0 with CMD_POS and CUR_POS.
        /// </summary>
        public byte[] enable_config;
        public UInt32 collect_period { get; set; }
        public double target_location_x { get; set; }
        public double target_location_y { get; set; }
        public double target_location_z { get; set; }
        public double target_location_u { get; set; }
        public float motion_vel { get; set; }
        public float motion_acc { get; set; }
        public float motion_jerk { get; set; }
        public UInt32 motion_delay { get; set; }
        public UInt16 deflection { get; set; }
    }

    /// <summary>
    /// Holds jog samples of one element type, and data_type selects which of the lists is in use.
    /// </summary>
    public class JogDataType
    {
        public int data_type { get; set; }
        public int type_length { get; set; }
        public List<double> data_d;
        public List<float> data_f;
        public List<int> data_i;
        public List<short> data_s;
        public List<byte[]> data_b;
        /// <summary>
        /// Only the list matching data_type is created and the other four stay null, so a type
        /// outside 0 to 4 leaves all five lists null.
        /// </summary>
        public JogDataType(int type, int len)
        { 
                data_type = type;
                type_length = len;

                if (type == 0)
                {
                    data_d = new List<double>();
                }
                else if (type == 1)
                {
                    data_f = new List<float>();
                }
                else if (type == 2)
                {
                    data_i = new List<int>();
                }
                else if (type == 3)
                {
                    data_s = new List<short>();
                }
                else if (type == 4)
                {
                    data_b = new List<byte[]>();
                }
        }

        /// <summary>
        /// Acts only when data_type is 4 and ignores the call otherwise. Each call replaces data_b,
        /// so items from an earlier call are dropped.
        /// </summary>
        public void Add(byte[] data)
        {
            if (this.data_type == 4)
            {
                this.data_b = new List<byte[]>();
                // Cuts the buffer into type_length-byte items: 12 bytes with type_length 4 give
                // three 4-byte arrays. data.Length must be a multiple of type_length, or the last
                // item reads past the end and throws. type_length must be positive for the loop to
                // advance.
                for (int i = 0; i < data.Length; i += this.type_length)
                {
                    byte[] newItem = new byte[this.type_length];
                    for (int j = 0; j < this.type_length; j++)
                    {
                        newItem[j] = data[i + j];
                    }
                    this.data_b.Add(newItem);
                }
            }
        }

        /// <summary>
        /// The text form of samples, comma separated with '.' decimals: fills the list that
        /// data_type 0 to 3 selects, replacing it as Add(byte[]) replaces data_b, and ignores the
        /// call for any other data_type.
        /// </summary>
        public void Add(string data)
        {
            string[] items = data.Split(',', StringSplitOptions.RemoveEmptyEntries);
            CultureInfo c = CultureInfo.InvariantCulture;
            if (this.data_type == 0)
            {
                this.data_d = items.Select(item => double.Parse(item, c)).ToList();
            }
            else if (this.data_type == 1)
            {
                this.data_f = items.Select(item => float.Parse(item, c)).ToList();
            }
            else if (this.data_type == 2)
            {
                this.data_i = items.Select(item => int.Parse(item, c)).ToList();
            }
            else if (this.data_type == 3)
            {
                this.data_s = items.Select(item => short.Parse(item, c)).ToList();
            }
        }
    }

    public class JogDataTypeEX
    {
        public int axis { get; set; }
        public JogDataType jogdata { get; set; }
        public JogDataTypeEX(int axisno, JogDataType jog)
        { 
            axis = axisno;
            jogdata = jog;
           
        }
    }

    public class JogDataList
    {
        /// <summary>
        /// The constructor does not create DataList, so it is null until assigned.
        /// </summary>
        public List<JogDataType> DataList;
        public UInt16 axis { get; set; }
        public JogDataList()
        { }
    }

    public class ParaType
    {
        public UInt16 Index { get; set; }
        public UInt16 DataType { get; set; }
        /// <summary>
        /// Neither constructor sets Values, so it stays null until assigned.
        /// </summary>
        public byte[] Values;

        public ParaType(UInt16 _index , UInt16 _dataType)
        {
            Index = _index;
            DataType = _dataType;
        }
        public ParaType()
        {
           
        }
    }

    public class AxisMotionPara
    {
        public double MaxVel;
        public double MaxAcc;
        public double MaxJerk;
    }

    public class HomePrm_T
    {
        public HomeMode_E eHomeMode;
        public Dir_E eRunDir;
        public Dir_E eIndexDir;
        public uint wRev;
        public double dfHigVel;
        public double dfLowVel;
        public double dfMaxAcc;
        public double dfOffsetMm;
        public double dfSearchHomeDisMm;
        public double dfSearchIndexDisMm;
        public double dfEscapeDisMm;
    }

    public class CrdPrm_T
    {
        public UInt16 uCrdIndex; /*坐标系编号*/
        public UInt16 uDimension; /*坐标系维数，最大4轴*/
        public UInt16 uSetOriginFlag; /*坐标系设置原点标识：1-设置原点，0-不设置原点*/
        /// <summary>
        /// Four entries, the same size as dfSetOriginPos, one for each axis a coordinate system can
        /// hold.
        /// </summary>
        public UInt16[] uProfileMap = new UInt16[4]; /*该坐标系对应的轴的Profile号*/
        public UInt16[] uRev = new UInt16[1]; /*保留*/
        public double dfSynVelMax; /*该坐标系内的最大合成速度*/
        public double dfSynAccMax; /*该坐标系内的最大合成加速度*/
        public double dfJTMs; /*该坐标系内的加加速平滑时间*/
        public double[] dfSetOriginPos = new double[4]; /*坐标系原点对应的物理坐标*/
    }
   
    public class CrdBufOperation_T
    {
        public Int16 flag; /*数据有效标识：0-位置数据，1-数据为 DO*/
        public UInt16 delay; /*位置静止时间，单位为运动周期的倍数*/
        public Int16 doType; /*DO 的类型：0-输出数字 bit，1-输出模拟量*/
        public UInt16 doMask; /*DO 的掩码*/
        public UInt16 doValue; /*DO 的值*/
        public UInt16[] dataExt = new UInt16[4]; /*保留*/
    }
   
    public class CrdData_T
    {
        public Int16 motionType; /*插补类型*/
        public Int16 circlePlat; /*圆弧插补平面：1-X-Ylane，2-Z-Xlane，3-Y-Zlane，4-3D*/
        /// <summary>
        /// pos, center and cos are not allocated here and are null until the caller creates them.
        /// </summary>
        public long[] pos; /*位置数组*/
        public double radius; /*圆弧半径*/
        public Int16 circleDir; /*圆弧方向：0-顺时针，1-逆时针*/
        public double[] center; /*圆心数组*/
        public double vel; /*合成速度*/
        public double acc; /*合成加速度*/
        public Int16 velEndZero; /*终点速度是否为 0*/
        public CrdBufOperation_T operation; /*缓存区插入数据*/
        public double[] cos;
        public double velEnd;
        public double velEndAdjust;
        public double r;
    }

    public class TrapPrm_T
    {
        public double dfVel; /*最大速度*/
        public double dfAcc; /*加速度*/
        public double dfSmoothTimerMs; /* 加速平滑常数*/
    }

    public class AxisStatus_U
    {
        public bool bAxisEnableSts; /* 伺服使能状态*/
        public bool bHomeSts; /* 原点触发状态*/
        public bool bPosLimitSts; /* 正限位触发状态*/
        public bool bNegLimitSts;/* 负限位触发状态*/
        public bool bEMGAlarmSts; /* 紧停报警*/
        public bool bENC_AAlarmSts;/* 编码器 A 缺相报警*/
        public bool bENC_BAlarmSts;/* 编码器 B 缺相报警*/
        public bool bENC_CAlarmSts; /* 编码器 C 缺相报警 */
        public bool bPosErrorWarn; /* 跟随误差超出限制报警信号，*/
        public bool bPosErrorAlarm; /* 跟随误差超出限制报警信号[驱 动器断电]*/
        public bool bOverPosErrorAlarm; /* 跟随误差越限报警信号，驱动器报警*/
        public bool bOverVelErrorAlarm; /* 速度超出允许阀值报警，驱动器报警*/
        public bool bIETOverTimerAlarm; /* 电子齿轮传动误差持续时 间超过安全容许时间*/
        public bool bI2TOverTimerAlarm; /* I2T 过流持续时间超过安全容 许时间*/

        public bool Rev;
    }

    /*Lookahead 缓存区的相关参数*/
    public class LookAheadPrm_T
    {
        public UInt32 wDataSum; /*接收数据的总段数*/
        public UInt32 wDataCount; /*处理数据的段数*/
        public double dfVelMax; /*最大速度限制*/
        public double dfAccMax; /*最大加速度限制*/
        public double dfJerk; /*加加速度*/
        public double trackError; /*跟随误差*/
    }
}
