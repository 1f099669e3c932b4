using System;
using System.Collections.Generic;

namespace EvneDor
{
    /// <summary>
    /// 行程数据
    /// </summary>
    public class LnData_T
    {
        /// <summary>
        /// 行程类型
        /// </summary>
        public LnType_E eLnType = LnType_E.eND;
        /// <summary>
        /// 转数 (<see cref="LnType_E.eRev"/> 时有效)
        /// </summary>
        public Int32 wRev = 0;
        /// <summary>
        /// 该行程最大插补速度 <c>(mm/s)</c>
        /// </summary>
        public Double dfVelMax;
        /// <summary>
        /// 该行程最大插补加速度 <c>(mm/s^2)</c>
        /// </summary>
        public Double dfAccMax;
        /// <summary>
        /// 行程终端速度 <c>(mm/s)</c> (仅直线和圆有效)
        /// </summary>
        /// <remarks>
        /// 0: 首端/终端平滑 
        /// <para>
        /// ＞0/≤最大插补速度: 指定速度平滑</para>
        /// </remarks>
        public Double dfVelEnd;
        /// <summary>
        /// 轴行程
        /// </summary>
        public Double[] dfPos;
    }

    /// <summary>
    /// 点动参数
    /// </summary>
    public class JogPrm_T
    {
        /// <summary>
        /// 速度
        /// </summary>
        public Double dfVel;
        /// <summary>
        /// 加速度
        /// </summary>
        public Double dfAcc;
        /// <summary>
        /// 平滑处理延时时间
        /// </summary>
        /// <remarks>
        /// ≥0: 启动平滑处理
        /// <para>＜0: 关闭平滑处理 (脉冲连续出)</para>
        /// </remarks>
        public Double dfSmoothTimerMs;
    }

    /// <summary>
    /// 扫描数据
    /// </summary>
    public class ScanDataStruct
    {
        /// <summary>
        /// 位置数据
        /// </summary>
        public double[] posData;
        /// <summary>
        /// IJK数据
        /// </summary>
        public double[] ijkData;
        /// <summary>
        /// 位移偏差数据
        /// </summary>
        public float[] deflectionData;
    }

    /// <summary>
    /// 误差补偿数据
    /// </summary>
    public class CompensationData
    {
        /// <summary>
        /// 误差模型
        /// </summary>
        public List<ErrorModel> datas;

        /// <summary>
        /// 误差补偿类型
        /// </summary>
        public CompensationType data_type;

        public CompensationData(CompensationType _type)
        {
            data_type = _type;
            datas = new List<ErrorModel>();
        }
    }

    /// <summary>
    /// 误差补偿模型
    /// </summary>
    public class ErrorModel
    {
        /// <summary>
        /// Both fields start at 0, so a new ErrorModel stands for zero error at distance 0 until a
        /// caller sets them.
        /// </summary>
        private Double _distance = 0;  //距离

        /// <summary>
        /// 距离
        /// </summary>
        public Double distance
        {
            get
            {
                return this._distance;
            }
            // The value is stored as given, with no range check: negative, NaN or infinite
            // distances are accepted. Nothing here sorts or deduplicates entries in datas by
            // distance.
            set
            {
                this._distance = value;
            }
        }

        /// <summary>
        /// Paired with distance as one table entry. It is stored unchanged, with no unit conversion
        /// or limit applied.
        /// </summary>
        private Double _err = 0;  //误差值

        /// <summary>
        /// 误差值
        /// </summary>
        public Double err
        {
            get
            {
                return this._err;
            }
            set
            {
                this._err = value;
            }
        }
    }
}
