/*
 * Defines the named constant sets used across the EvneDor namespace. They cover IO polarity and
 * validity, pulse, encoder and output setup, axis, gear and homing modes, capture and stop
 * sources, compensation and config-data kinds, debug record items, and the large Status_E code
 * table. Every type is a plain int-backed enum without [Flags], so values are compared whole
 * rather than combined, and a default-initialised field holds 0. Most enums start at 0, making
 * their first member the default. ServoValid_E, DebugValid_E, DebugRecord_E and Status_E have no
 * member at 0. The aliases declared inside the namespace block, such as Count and AxisNumber, are
 * visible only within this file.
 */
using System;

namespace EvneDor
{
    using int32 = Int32;
    using uint32 = UInt32;
    using int64 = Int64;
    using uint64 = UInt64;
    using int16 = Int16;
    using uint16 = UInt16;
    using int8 = SByte;
    using uint8 = Byte;

    using Count = UInt32;
    using AxisNumber = SByte;

    //==============================================
    // 变量有效位
    //==============================================
    public enum IoActiveMask_E
    {
        /// <summary>
        /// These are the same 0/1 values as IoSense_E, yet the two are distinct types, so moving a
        /// value from one to the other needs an explicit cast. An unset field reads as
        /// IN_LOW_VALID.
        /// </summary>
        IN_LOW_VALID = 0x00,
        IN_HIG_VALID = 0x01
    }

    //==============================================
    // 输入IO的有效逻辑
    //==============================================
    public enum IoSense_E
    {
        /// <summary>
        /// Numeric 0 is LOW_VALID, so a zero-initialised IoSense_E field already selects low-level
        /// sense rather than meaning "not configured".
        /// </summary>
        LOW_VALID = 0x00,      /* Low valid  */
        HIG_VALID = 0x01,      /* High valid */
    }

    //==============================================
    // IO有效性
    //==============================================
    public enum IoValid_E
    {
        /// <summary>
        /// IO_UNVALID is 0, so a newly allocated IoValid_E array reports every entry as IO_UNVALID
        /// until each one is assigned.
        /// </summary>
        IO_UNVALID = 0x00,      /* IO Unvalid */
        IO_VALID   = 0x01,      /* IO Valid   */
    }

    //==============================================
    // OUTPUT IO
    //==============================================
    public enum OutIoHandle_E
    {
        /// <summary>
        /// An unassigned field of this type holds 0, which is OUT_IO_CLOSE. OUT_IO_OPEN (1) has to
        /// be set explicitly to be in effect.
        /// </summary>
        OUT_IO_CLOSE = 0x00,
        OUT_IO_OPEN  = 0x01   /* default */
    }
   
    /// <summary>
    /// Sequential values, not bit flags: Both is 2 rather than Positive | Negative, which would be
    /// 0 | 1 = 1 and equal Negative. Test these with == or a switch, not with &amp; or HasFlag.
    /// </summary>
    public enum LimitType_E
    {
        Positive = 0x00,
        Negative = 0x01,
        Both     = 0x02, 
    }    


    //==============================================
    // 指令缓冲区的停止方式
    //==============================================
    public enum StopType_E
    {
        /// <summary>
        /// SLOW_STOP is 0, so a StopType_E left unset selects the slow stop, never SCRAM_STOP.
        /// </summary>
        SLOW_STOP  = 0x00,
        SCRAM_STOP = 0x01
    }

    //==============================================
    // 编码器输入源
    //==============================================
    public enum SrcSwitch_E
    {
        /// <summary>
        /// SOURCE_PULSE (0) is the value an unset field takes; SOURCE_ENCODER must be chosen
        /// explicitly.
        /// </summary>
        SOURCE_PULSE = 0x00,
        SOURCE_ENCODER = 0x01
    }

    //==============================================
    // 脉冲的类型
    //==============================================
    public enum PulseType_E
    {
        PULSE_CCW_DIR = 0x00,
        PULSE_PUL_DIR = 0x01
    }

    //==============================================
    // 脉冲方向反向
    //==============================================
    public enum PulseDirOpp_E
    {
        /// <summary>
        /// The member names repeat exactly in EncDirOpp_E, so qualify them with the type name. The
        /// two enums are not interchangeable without a cast, even though both map DISABLE to 0 and
        /// ENABLE to 1.
        /// </summary>
        DIR_OPP_DISABLE = 0x00,
        DIR_OPP_ENABLE = 0x01
    }

    //==============================================
    // 编码器方向反向
    //==============================================
    public enum EncDirOpp_E
    {
        DIR_OPP_DISABLE = 0x00,
        DIR_OPP_ENABLE = 0x01
    }

    //==============================================
    // Enable or Disable
    //==============================================
    public enum AbleSwitch_E
    {
        /// <summary>
        /// The values line up with a bool as 0 and 1, so (AbleSwitch_E)Convert.ToInt32(true) yields
        /// ENABLE and false yields DISABLE.
        /// </summary>
        DISABLE = 0x00,
        ENABLE = 0x01
    }

    //==============================================
    // 控制模式
    //==============================================
    public enum CtrlMode_E
    {
        OPEN_LOOP = 0x00,
        CLOSED_LOOP = 0x01
    }

    //==============================================
    // 输出方式：脉冲、DAC、PWM
    //==============================================
    public enum CtrlTypeMode_E
    {
        /// <summary>
        /// The values run 0 to 2 with no gaps. C# still accepts a cast from any other int, for
        /// example (CtrlTypeMode_E)3, which matches no member; Enum.IsDefined is the way to detect
        /// such a value.
        /// </summary>
        OUTPU_PULSE = 0x00,
        OUTPU_DAC = 0x01,
        OUTPU_PWM = 0x02
    }

    //==============================================
    // 伺服有效性
    //==============================================
    public enum ServoValid_E
    {
        /// <summary>
        /// Neither member is 0, so default(ServoValid_E) equals neither CTRL_VALID (0x1122) nor
        /// CTRL_UNVALID (0x1123). Code that only checks == CTRL_VALID treats an unset field as not
        /// valid, while a check for == CTRL_UNVALID would miss it.
        /// </summary>
        CTRL_VALID = 0x1122,
        CTRL_UNVALID = 0x1123
    }

    //==============================================
    // 电机编码器的分频系数
    //==============================================
    public enum EncScaleType_E
    {
        /// <summary>
        /// Each value is the base-2 exponent of the factor in its name: ENCODER_SCALE_4 is 2, and 1
        /// &lt;&lt; 2 = 4. The factor can be recovered as 1 &lt;&lt; (int)value.
        /// </summary>
        ENCODER_SCALE_1 = 0x00,
        ENCODER_SCALE_2 = 0x01,
        ENCODER_SCALE_4 = 0x02
    }

    //==============================================
    // 轴的模式
    //==============================================
    public enum AxisExeMode_E
    {
        /// <summary>
        /// Five modes numbered 0 to 4; an unset mode field reads AXIS_MODE_JOG.
        /// </summary>
        AXIS_MODE_JOG = 0x00,
        AXIS_MODE_TRAP = 0x01,
        AXIS_MODE_RUN = 0x02,
        AXIS_MODE_GEAR = 0x03,
        AXIS_MODE_HOME = 0x04
    }

    //==============================================
    // Jog预规划的方向
    //==============================================
    public enum Dir_E
    {
        /// <summary>
        /// The values are 0 and 1, not +1 and −1, so casting a signed direction such as -1 gives an
        /// unnamed value; pick the member by comparing the sign instead.
        /// </summary>
        Dir_Pos = 0x00,
        Dir_Neg = 0x01
    }

    //==============================================
    // 绝对位置或相对位置
    //==============================================
    public enum PosFlag_E
    {
        /// <summary>
        /// ABSOLUTE_POS is 0, so an unset PosFlag_E field reads as absolute, not relative.
        /// </summary>
        ABSOLUTE_POS = 0x00,
        RELATIVE_POS = 0x01
    }

    //==============================================
    // CIRCLE的类型
    //==============================================
    public enum CircleType_E
    {
        MAJOR_ARC = 0x00,
        MINOR_ARC = 0x01
    }

    //==============================================
    // CIRCLE旋转方向
    //==============================================
    public enum CircleDir_E
    {
        /// <summary>
        /// CIRCLE_CW is 0 and CIRCLE_CCW is 1. Like CircleType_E, this is a two-way choice, not a
        /// flag that can be combined with the arc type.
        /// </summary>
        CIRCLE_CW = 0x00,
        CIRCLE_CCW = 0x01
    }

    //==============================================
    // VELOCITY SMOOTH MOVE
    //==============================================
    public enum LnType_E
    {
        /// <summary>
        /// LN_XY, LN_XYZ and LN_XYZA take 0 to 2, and eND (3) and eRev (4) continue the same
        /// sequence. A check such as value &lt;= LN_XYZA therefore separates the three axis-set
        /// members from the last two.
        /// </summary>
        LN_XY  = 0x00,
        LN_XYZ = 0x01,
        LN_XYZA = 0x02,
        eND = 0x03,
        eRev = 0x04,
    }

    //==============================================
    // RETURN VALUE
    //==============================================
    public enum Status_E
    {
        //==============================================
        // flash relative
        //==============================================
        FLASH_PASSED = 0x0001,   /* No error      */
        /// <summary>
        /// FLASH_PASSED is 1, not 0, so a zero Status_E (the type's default) is not success. The
        /// flash group up to 0x0200 uses single-bit values, with 0x0004 skipped.
        /// </summary>
        FLASH_FAILED = 0x0002,   /* Operation unfinished */
        FLASH_NOT_FOUND   = 0x0008,    /* Flash/Dev row is not find */
        FLASH_DEVBUSY = 0x0010,    /* Device is busy when access */
        FLASH_DEVWRPROTECT = 0x0020,    /* Device write protect. */
        FLASH_WAITTIMEOUT = 0x0040,    /* Wait time out         */
        FLASH_READWRITE_DMA_FAIL = 0x0080,
        /// <summary>
        /// This alias shares the value 0x0002 with FLASH_FAILED. Enum.ToString on that value may
        /// print either name, and a switch cannot list both as separate cases.
        /// </summary>
        FLASH_ECC_UNSUPPORTED = FLASH_FAILED,

        /// <summary>
        /// The two ECC read codes are the bits 0x0100 and 0x0200; only the first one names a
        /// correctable outcome.
        /// </summary>
        FLASH_READ_ECC_ERROR_CORRECTED = 0x0100,    /* reading operation error but correctable */
        FLASH_READ_ECC_UNCORRECTABLE_ERROR = 0x0200,    /* reading operation error but incorrectable */

        /// <summary>
        /// From here the flash codes count up by one from 0x0201, so they are no longer single
        /// bits. 0x0201 shares bits with FLASH_PASSED and with 0x0200, which means these codes must
        /// be compared whole rather than masked.
        /// </summary>
        FLASH_ADDR_ERROR        = 0x0201,
        FLASH_LENGTH_ERROR      = 0x0202,
        FLASH_BLOCK_BAD         = 0x0203,
        FLASH_VERIFY_ERROR      = 0x0204,
            
        //==============================================
        // 值状态
        //==============================================
        STATE_TURE   = 0x300,
        /// <summary>
        /// STATE_TURE (0x300) and STATE_FALSE (0x301) stand apart from the other groups. A yes/no
        /// result is read by comparing against one of them, since 0 is neither.
        /// </summary>
        STATE_FALSE  = 0x301,  
            
        //==============================================
        // queue relative                               
        //==============================================
        QUEUE_EMPTY = 0x1000,
        /// <summary>
        /// QUEUE_EMPTY through CMD_UNSUPPORT form one unbroken run, 0x1000 to 0x1013, across the
        /// queue, network, API and command headings. The next value, CRDSYS_IDLE, jumps to 0x1023.
        /// </summary>
        QUEUE_FULL  = 0x1001,
        QUEUE_BUSY  = 0x1002,
        QUEUE_IDLE  = 0x1003,
        QUEUE_OK    = 0x1004,
        QUEUE_ERROR = 0x1005,

        //==============================================
        // 网络连接
        //==============================================        
        NET_DATA_LEN_ERROR  = 0x1006,
        NET_DATA_LEN_OVER   = 0x1007,
        NET_TIME_OUT        = 0x1008,
        NET_CAL_CHECK_ERROR = 0x1009,
        NET_HARD_ERROR      = 0x100A,
        NET_LISTEN_ERROR    = 0x100B,
        NET_CONNECT_ERROR   = 0x100C,
            
        //==============================================
        // API 返回值                              
        //==============================================
        STATUS_OK        = 0x100D,
        /// <summary>
        /// STATUS_OK is 0x100D, not 0, and sits in the middle of the sequence, so results are
        /// checked with == STATUS_OK rather than by testing for zero or for a sign.
        /// </summary>
        STATUS_ERROR     = 0x100E,
        STATUS_EAGAIN    = 0x100F,
        STATUS_NOOP      = 0x1010,
            
        //==============================================
        // 命令 返回值                             
        //==============================================
        CMD_START      = 0x1011,
        CMD_FINISH     = 0x1012,
        CMD_UNSUPPORT  = 0x1013,
        //==============================================
        // CrdSys STATE
        //==============================================            
        CRDSYS_IDLE     = 0x1023,
        /// <summary>
        /// From CRDSYS_IDLE onward, each group fits inside one block of 16 values. The block of a
        /// code can therefore be read with &amp; 0xFFF0; for example, 0x1125 &amp; 0xFFF0 = 0x1120,
        /// the home group.
        /// </summary>
        CRDSYS_READY    = 0x1024,
        CRDSYS_RUNNING  = 0x1025,
        CRDSYS_PAUSE    = 0x1026,
        CRDSYS_STOP     = 0x1027,
        CRDSYS_FINISHED = 0x1028,
        CRDSYS_OVERFLOW = 0x1029,
        //==============================================
        // Axis state
        //==============================================
        AXIS_IDLE         = 0x1100,
        /// <summary>
        /// The axis states run 0x1100 to 0x110B, and 0x110C to 0x110F are left unassigned before
        /// the alarm block at 0x1110.
        /// </summary>
        AXIS_READY        = 0x1101,
        AXIS_RUNNING      = 0x1102,
        AXIS_FINISHED     = 0x1103,        
        AXIS_OVERFLOW     = 0x1104,            
        AXIS_DISABLE_ERR  = 0x1105,   /* axis disable */
        AXIS_CTRL_MODE_ERR= 0x1106,    /* axis control mode error */
        AXIS_HWARE_POS_LIMIT        = 0x1107,   /* 硬件正限位触发 */ 
        AXIS_HWARE_NEG_LIMIT        = 0x1108,    /* 硬件负限位触发 */    
        AXIS_SERVO_OFF              = 0x1109,  /* axis servo off */    
        AXIS_ARRIVE_ERR             = 0x110A,  /* axis arriving error */
        AXIS_NON_UNIFORM_VEL        = 0x110B,

        //==============================================
        // 报警值 
        //==============================================            
        AXIS_POS_FOLLOW_ALARM       = 0x1110,   /* 轴位置跟随误差 */
        AXIS_OVER_POS_ERR_ALARM     = 0x1111,        /* 超过允差 */
        AXIS_IET_OVERTIME_ALARM     = 0x1112,    /* 抱闸 */
        AXIS_I2T_OVERTIME_ALARM     = 0x1113,    /* 抱闸 */
        AXIS_SERVO_ALARM            = 0x1114,    /* 马达过载 */
        AXIS_SOFT_LIMIT_ALARM       = 0x1115,
        AXIS_TEMP_ALARM             = 0x1116,        /* 温度超过允差 */


        //==============================================
        // home relative
        //==============================================
        HOME_IS_RUNNING     = 0x1120,    /* Home is running,please wait */ 
        /// <summary>
        /// The home codes run 0x1120 to 0x112A. Here HOME_FINISH, HOME_UN_FINISHED and the two
        /// capture results are separate values from the limit, input and offset failures.
        /// </summary>
        HOME_FINISH         = 0x1121,    /* The home is finished */
        HOME_NEG_LIMIT_ERROR   = 0x1122, /* The neg-limit is triggerd,home failed */
        HOME_POS_LIMIT_ERROR   = 0x1123, /* The pos-limit is triggerd,home failed */
        HOME_HOME_INPUT_ERROR  = 0x1124, /* The home-input is error,home failed */
        HOME_INDEX_INPUT_ERROR = 0x1125, /* The index-input is error,home failed */
        HOME_AXIS_DISABLE_ERROR= 0x1126, /* The axis disable,please enable the axis */
        HOME_UN_FINISHED       = 0x1127, /* The axis home is unfinished */
        HOME_OFFSET_ERROR      = 0x1128, /* The home offset is error*/
        HOME_CAP_IS_SUCCESSED  = 0x1129, /* The cap home is successed */
        HOME_CAP_IS_FINISH     = 0x112A,    /* The cap home is finish or idle */

        //==============================================
        // 安全相关
        //==============================================
        EMG_INPUT_VALID = 0x1140,    /* The emg-input is valid, please enable */

        /* 编码器报警 */
        ENC_A_ALARM =       0x1141,    /* 编码器A通道异常 */
        /// <summary>
        /// The three encoder channel alarms take consecutive values 0x1141 to 0x1143, in the order
        /// A, B, C.
        /// </summary>
        ENC_B_ALARM =       0x1142,
        ENC_C_ALARM =       0x1143,
        HWARE_LIMIT_VALID = 0x1144,    /* 硬件限位有效，请使能 */
        HWARE_POS_LIMIT_DISABLE = 0x1145,    /* 硬件正限位无效，请使能 */
        HWARE_NEG_LIMIT_DISABLE = 0x1146,    /* 硬件负限位无效，请使能 */
        EXTERN_EMG_INPUT_VALID  = 0x1147,    /* 外部急停按钮，请使能 */
        GAS_LOW_INPUT_VALID     = 0x1148,    /* 气压低，请使能 */
        SERVO_ELE_ALARM         = 0x1149,    /* 伺服出错 */
            
        //==============================================
        // MC相关
        //==============================================
        PROBE_TRIP_ALARM    = 0x1150,    /* 探测异常 */
        PROBE_TRIP_ERROR    = 0x1151,    /* 探测异常 */
        CRD_MANUAL_STOP     = 0x1152,    /* 手动停止 */
        AUTO_PROBE_FAILED   = 0x1153,    /* 自动探针寻边失败 */
        ROLLBACK_POS_ERR    = 0x1154,    /* 退回位置失败 */
        ROLLBACK_PEOBE_TRIP = 0x1155,    /* 退回寻边失败 */
        MEA_AXIS_SERVO_ALARM= 0x1156,    /* 服驱动器报警 */
        MEA_CE_ZUO_UPSETUP_ALARM= 0x1157,    /* 测测安装不当 */
        MEA_CE_TOU_UPSETUP_ALARM= 0x1158,    /* 测测安装不当 */
        MEA_RUN_UNFINISHED_ALARM= 0x1159,    /* 测量运动未完成 */
        /// <summary>
        /// Lower-case hex digits give the same numbers as upper case: 0x115a is 0x115A, which is
        /// 4442.
        /// </summary>
        MEA_LOCKED_ERR_ALARM    = 0x115a,    /* 探头在初始化阶段处于锁紧状态 */
        MEA_CONNECT_ERR_ALARM   = 0x115b,    /* 探针已出，缺少接头 */ 

        //==============================================
        // PRM相关
        //==============================================
        UNSUPPORT_PRM   = 0x1160,       /* 不支持参数*/
        WR_FPGA_ERROR   = 0x1161,       /* 写FPGA错误*/
        
        //==============================================
        // dataCollector相关
        //==============================================
        OUTIO_OVER_FLOW        = 0x1162,        /* 数据采集输出IO溢出 */

        //==============================================
        // prm相关
        //==============================================
        POS_OVER_LARGE_LIMIT   = 0x1163,  /* 位置超过20bit限制 */
        /// <summary>
        /// These codes share the 0x1160 block with the PRM and data-collector entries above,
        /// continuing the sequence 0x1163 to 0x1166.
        /// </summary>
        PRM_FILE_TYPE_NOT_MATCH   = 0x1164,  /* 参数类型不匹配 */
        PRM_FILE_OFFSET_ERROR     = 0x1165,  /* 参数偏移量出错 */
        PRM_DUAL_SCALE_CFG_ALARM  = 0x1166,  /* 组合编码器配置错误 */
            
        //==============================================
        // dll 错误信息
        //==============================================
        DLL_PRM_ERROR_ZERO      = 0x1170,  /* 参数， 无效 */
        /// <summary>
        /// The dll codes run 0x1170 to 0x1175 and begin with a zero-parameter code at the block's
        /// base value.
        /// </summary>
        DLL_FIFO_OVER           = 0x1171,  /* 时序超时 */
        DLL_FIFO_FULL_ERR       = 0x1172,  /* 缓冲区满错误 */
        DLL_FIFO_EMPTY_ERR      = 0x1173,  /* 缓冲区空错误 */
        DLL_FIFO_FRAME_ERR      = 0x1174, /* 下位机帧命令错误 */
        DLL_CMD_PRM_ERR         = 0x1175,

        //==============================================
        // 软限位
        //==============================================
        OVER_SOFT_POS_LIMIT     = 0x1180, /* 超过正软限位 */
        /// <summary>
        /// The soft-limit codes 0x1180 and 0x1181 are separate from AXIS_SOFT_LIMIT_ALARM (0x1115)
        /// in the alarm block, so each has to be compared on its own.
        /// </summary>
        OVER_SOFT_NEG_LIMIT     = 0x1181, /* 超过负软限位 */

        //==============================================
        // CE探测相关
        //==============================================
        SC80_CE_TOU_ERR_ALARM       = 0x1190, /* 探头损坏 */
        /// <summary>
        /// The SC80 codes fill 0x1190 to 0x1196 with no gaps; the two scan range codes come last.
        /// </summary>
        SC80_CE_TOU_HARD_DEEP_ALARM = 0x1191, /* 硬限制触发 */
        SC80_PROBE_FREE_ALARM       = 0x1192, /* 探头复位异常 */
        SC80_PROBE_GRIP_JAW_ALARM   = 0x1193, /* 探针抓脚停止 */
        SC80_CE_TOU_SOFT_DEEP_ALARM = 0x1194, /* 电子伸缩软限制触发 */
        
        SC80_SCAN_OVER_LOWER_ALARM  = 0x1195, /* 扫描超出下限，检查设计出光 */
        SC80_SCAN_OVER_UPPER_ALARM  = 0x1196, /* 扫描超出上限，检查设计出光 */


        //==============================================
        // Arc相关
        //==============================================
        ARC_RADIU_ZERO_ERR = 0x11A0,     /* 半径不能等于0 */
        /// <summary>
        /// The arc codes run 0x11A0 to 0x11A8 and are the highest values in Status_E.
        /// </summary>
        ARC_ROTATION_NOT_MATCH = 0x11A1,
        ARC_DIAMETER_ERR = 0x11A2,     /* 直径不足以到达终点坐标 */
        
        ARC_PLANE_ERR   = 0x11A3,  /* 区域选择不当 */
        ARC_PLANE_NOT_MATCH = 0x11A4,  /* 区域选择不当 */

        //arc体统判断错误
        ARC_PLANE_DIS_ERR = 0x11A5,     /* the dis is error */
        ARC_CHORD_H_ERR = 0x11A6,     /* 限定而平面弦高-矢量方向相反 */

        ARC_MATCH_LINE_ERR = 0x11A7,  /* 起点与弧形匹配错误 */
        ARC_CAL_THETA_ERR = 0x11A8  /* 弧长计算错误 */
    }   

    //==============================================
    // 轴输出通道
    //==============================================
    public enum AxisOutChn_E
    {
        /// <summary>
        /// The channel values are zero-based, so AXIS_3 is 2, one less than its name. AXIS_NULL
        /// (99) lies outside 0 to 5 and cannot be used as an index.
        /// </summary>
        AXIS_1 = 0x00,
        AXIS_2 = 0x01,
        AXIS_3 = 0x02,
        AXIS_4 = 0x03,
        AXIS_5 = 0x04,
        AXIS_6 = 0x05,
        AXIS_NULL = 99
    }

    //==============================================
    // 缓冲区停止IO类型
    //==============================================
    public enum BufStopIoType_E
    {
        /// <summary>
        /// These are consecutive values 0 to 7. For every source that CapIoType_E also names, the
        /// CapIoType_E value is one higher, for example STOP_PROBE2 is 5 and PROBE2_CAP is 6.
        /// STOP_GPIO has no capture counterpart.
        /// </summary>
        STOP_HOME   = 0x00,
        STOP_POSL   = 0x01,
        STOP_NEGL   = 0x02,
        STOP_INDEX  = 0x03,
        STOP_PROBE1 = 0x04,
        STOP_PROBE2 = 0x05,
        STOP_PROBE3 = 0x06,
        STOP_GPIO   = 0x07
    }

    //==============================================
    // 捕获IO类型
    //==============================================
    public enum CapIoType_E
    {
        /// <summary>
        /// NONE_CAP occupies 0, which shifts the real sources up by one, so an unset field means no
        /// capture.
        /// </summary>
        NONE_CAP   = 0x00,
        HOME_CAP   = 0x01,
        POSL_CAP   = 0x02,
        NEGL_CAP   = 0x03,
        INDEX_CAP  = 0x04,
        PROBE1_CAP = 0x05,
        PROBE2_CAP = 0x06,
        PROBE3_CAP = 0x07
    }

    //==============================================
    // 捕获结果
    //==============================================
    public enum CapResultMask_E
    {
        /// <summary>
        /// CAP_UNVALID is 0, so an unset capture result reads as not valid.
        /// </summary>
        CAP_UNVALID = 0x00,
        CAP_VALID   = 0x01
    }

    //==============================================
    // 误差补偿类型
    //==============================================
    public enum CompensationType
    {
        /// <summary>
        /// The first 18 values follow axis*6 + (R ? 3 : 0) + component, with X, Y and Z counted as
        /// 0, 1 and 2. For example, YRZ = 1*6 + 3 + 2 = 11 and ZTY = 2*6 + 0 + 1 = 13.
        /// </summary>
        XTX = 0,
        XTY = 1,
        XTZ = 2,
        XRX = 3,
        XRY = 4,
        XRZ = 5,
        YTX = 6,
        YTY = 7,
        YTZ = 8,
        YRX = 9,
        YRY = 10,
        YRZ = 11,
        ZTX = 12,
        ZTY = 13,
        ZTZ = 14,
        ZRX = 15,
        ZRY = 16,
        ZRZ = 17,
        /// <summary>
        /// After the 18 per-axis entries, the three axis pairs take 18 to 20 in the cyclic order
        /// XY, YZ, ZX.
        /// </summary>
        XY = 18,
        YZ = 19,
        ZX = 20,
        /// <summary>
        /// The single-axis entries take 21 to 23 in X, Y, Z order, just as the linear entries below
        /// take 24 to 26.
        /// </summary>
        X = 21,
        Y = 22,
        Z = 23,
        XLINEAR = 24,
        YLINEAR = 25,
        ZLINEAR = 26
    }

    //==============================================
    // 配置数据类型
    //==============================================
    public enum ConfigDataType
    {
        /// <summary>
        /// Eleven kinds numbered 0 to 10 with no gaps, so a raw type code read as an int can be
        /// range-checked against type_string.
        /// </summary>
        type_char   = 0,
        type_uchar  = 1,
        type_short  = 2,
        type_ushort = 3,
        type_int    = 4,
        type_uint   = 5,
        type_long   = 6,
        type_ulong  = 7,
        type_float  = 8,
        type_double = 9,
        type_string = 10
    }

    //==============================================
    // 坐标系缓冲区模式
    //==============================================
    public enum CrdBufMode_E
    {
        /// <summary>
        /// This enum has the same names and values as RunBufMode_E, but the two are separate types
        /// and need a cast to convert between them.
        /// </summary>
        BUF_MODE_STATIC  = 0x00,
        BUF_MODE_DYNAMIC = 0x01
    }

    //==============================================
    // 坐标系索引
    //==============================================
    public enum CrdSysIndex_E
    {
        /// <summary>
        /// The index is zero-based, so CrdSys_1 is 0 and CrdSys_2 is 1.
        /// </summary>
        CrdSys_1 = 0x00,
        CrdSys_2 = 0x01
    }

    //==============================================
    // 调试记录项
    //==============================================
    public enum DebugRecord_E
    {
        /// <summary>
        /// The fourteen items take the contiguous range 0x0C to 0x19, that is 12 to 25. No member
        /// is 0, so default(DebugRecord_E) is not an item.
        /// </summary>
        CMD_POS    = 0x0C,
        CMD_VEL    = 0x0D,
        CMD_ACC    = 0x0E,
        CUR_POS    = 0x0F,
        CUR_VEL    = 0x10,
        CUR_ACC    = 0x11,
        CUR_P_VEL  = 0x12,
        TEMP_VAR1  = 0x13,
        TEMP_VAR2  = 0x14,
        FDB_VEL    = 0x15,
        CMD_ELE    = 0x16,
        CUR_ELE    = 0x17,
        CUR_RPOINT = 0x18,
        CMD_DIFF   = 0x19
    }

    //==============================================
    // 调试有效性
    //==============================================
    public enum DebugValid_E
    {
        /// <summary>
        /// Neither member is 0, so an unset field matches neither DEBUG_ENABLE (0x5566) nor
        /// DEBUG_DISENABLE (0x5567).
        /// </summary>
        DEBUG_ENABLE    = 0x5566,
        DEBUG_DISENABLE = 0x5567
    }

    //==============================================
    // FPGA IO 掩码
    //==============================================
    public enum FpgaIoMask_E
    {
        /// <summary>
        /// The values run 0 to 11 consecutively rather than as single-bit patterns. POS_LIMIT_MASK
        /// is therefore 0, and these members cannot be combined with |.
        /// </summary>
        POS_LIMIT_MASK   = 0x00,
        NEG_LIMIT_MASK   = 0x01,
        HOME_IN_MASK     = 0x02,
        INDEX_IN_MASK    = 0x03,
        CAPTURE_MASK     = 0x04,
        RASTER_A_IN_MASK = 0x05,
        RASTER_B_IN_MASK = 0x06,
        RASTER_C_IN_MASK = 0x07,
        PROBE1_IN_MASK   = 0x08,
        PROBE2_IN_MASK   = 0x09,
        PROBE3_IN_MASK   = 0x0A,
        SCRAM_IN_MASK    = 0x0B
    }

    //==============================================
    // 电子齿轮跟随方向
    //==============================================
    public enum GearFollowDir_E
    {
        /// <summary>
        /// GEAR_BOTH_DIR is 2, not GEAR_POS_DIR | GEAR_NEG_DIR (which would be 1), so it is
        /// compared directly.
        /// </summary>
        GEAR_POS_DIR  = 0x00,
        GEAR_NEG_DIR  = 0x01,
        GEAR_BOTH_DIR = 0x02
    }

    //==============================================
    // 电子齿轮主轴类型
    //==============================================
    public enum GearMasterType_E
    {
        /// <summary>
        /// GEAR_MASTER_PROFILE is 0 and is the value an unset master type holds.
        /// </summary>
        GEAR_MASTER_PROFILE = 0x00,
        GEAR_MASTER_AXIS    = 0x01
    }

    //==============================================
    // 回零控制状态
    //==============================================
    public enum HomeCtrlState_E
    {
        /// <summary>
        /// STATE_NONE is the last value (7), not 0. A zero-initialised field therefore reads
        /// STATE_LIMIT rather than STATE_NONE.
        /// </summary>
        STATE_LIMIT    = 0x00,
        STATE_HOME     = 0x01,
        STATE_INDEX    = 0x02,
        STATE_OFFSET   = 0x03,
        STATE_ZERO     = 0x04,
        STATE_STARTING = 0x05,
        STATE_SUCCESS  = 0x06,
        STATE_NONE     = 0x07
    }

    //==============================================
    // 回零模式
    //==============================================
    public enum HomeMode_E
    {
        /// <summary>
        /// Each mode's value is the number in its name minus one; for example, MODE_5_HOME is 4 and
        /// MODE_7_INDEX is 6.
        /// </summary>
        MODE_1_LIMIT            = 0x00,
        MODE_2_LIMIT_HOME       = 0x01,
        MODE_3_LIMIT_INDEX      = 0x02,
        MODE_4_LIMIT_HOME_INDEX = 0x03,
        MODE_5_HOME             = 0x04,
        MODE_6_HOME_INDEX       = 0x05,
        MODE_7_INDEX            = 0x06
    }

    //==============================================
    // 回零段状态
    //==============================================
    public enum HomeSegState_E
    {
        /// <summary>
        /// Home_SEG_STARTING is 0, so a segment whose state was never set reads as starting.
        /// </summary>
        Home_SEG_STARTING = 0x00,
        Home_SEG_HOLDING  = 0x01,
        Home_SEG_FINISHED = 0x02
    }

    //==============================================
    // 运行缓冲区模式
    //==============================================
    public enum RunBufMode_E
    {
        /// <summary>
        /// This enum has the same names and values as CrdBufMode_E, but it is a distinct type, so
        /// it is not interchangeable without a cast.
        /// </summary>
        BUF_MODE_STATIC  = 0x00,
        BUF_MODE_DYNAMIC = 0x01
    }
}
