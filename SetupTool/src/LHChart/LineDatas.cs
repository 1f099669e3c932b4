/*
 * Holds one chart series: its raw values, the visible window StartIndex..EndIndex that the overlay
 * narrows and resets, Y bounds, a title, a pen and point lists for drawing. Assigning RtData
 * recomputes Min and Max from the values whenever the list is non-empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SetupTool.LHChart
{
    class LineDatas
    {
        #region property
        public List<Point> P1List;
        public List<Point> P2List;
        /// <summary>
        /// 对应坐标Y
        /// </summary>
        public Point P3;
        /// <summary>
        /// 对应坐标Y变化值
        /// </summary>
        public FormattedText FT;
        public Pen LinePen;
        /// <summary>
        /// 坐标拉框的标题类型
        /// </summary>
        private string title;//坐标拉框的标题类型
       /// <summary>
        /// 坐标的Y轴最小值
        /// </summary>
        private double min;
       /// <summary>
       /// 坐标的Y轴最大值
       /// </summary>
        private double max;
       /// <summary>
       /// 对应Y轴的取值
       /// </summary>
        private List<double> rtData;
        /// <summary>
        /// 绘制开始的位置
        /// </summary>
        private int startIndex;
        /// <summary>
        /// 绘制结束的位置
        /// </summary>
        private int endIndex;
        public double Min
        {
            get { return min; }
            set { min = value; }
        }
        public double Max
        {
            get { return max; }
            set { max = value; }
        }
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// A null or empty list keeps the previous Min and Max; otherwise, e.g., {3, -1, 7} gives
        /// Min -1 and Max 7.
        /// </summary>
        public List<double> RtData
        {
            get { return rtData; }
            set
            {
                rtData = value;
                if (value != null && value.Count > 0)
                {
                    min = value.Min();
                    max = value.Max();
                }
            }
        }
        /// <summary>
        /// StartIndex and EndIndex are inclusive indices into RtData; the visible count is EndIndex
        /// - StartIndex + 1.
        /// </summary>
        public int StartIndex
        {
            get { return startIndex; }
            set { startIndex = value; }
        }
        public int EndIndex
        {
            get { return endIndex; }
            set { endIndex = value; }
        }
        #endregion

        /// <summary>
        /// The default constructor leaves StartIndex and EndIndex at 0.
        /// </summary>
        public LineDatas()
        {
            title = "";
            Max = 0;
            Min = 0;
            RtData = new List<double>();
            P2List = new List<Point>();
            P1List = new List<Point>();
        }
        /// <summary>
        /// RtData is assigned after Min and Max, so the passed bounds survive only when rtdata is
        /// empty; the window starts as the full range, with EndIndex -1 for an empty list.
        /// </summary>
        public LineDatas(string _title, double min, double max, List<double> rtdata)
        {
            title = _title;
            Min = min;
            Max = max;
            RtData = rtdata;
            StartIndex = 0;
            EndIndex = rtData.Count - 1;
            P2List = new List<Point>();
            P1List = new List<Point>();
        }
        /// <summary>
        /// 释放与销毁数据
        /// </summary>
        public void clear()
        {
            // Empties the values and both point lists while leaving Min, Max, the indices and the
            // title unchanged.
            RtData.Clear();
            P1List.Clear();
            P2List.Clear();
        }
    }
}
