using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SetupTool.LHChart
{
    /// <summary>
    /// The canvas the curves are drawn on, under DrawingLine's overlay: each curve's StartIndex …
    /// EndIndex window across the plot area (left edge x0, top y0), its Min … Max on Y.
    /// </summary>
    class DrawingCanvas : Canvas
    {
        private const double x0 = 80;
        private const double y0 = 10;
        private static readonly Brush[] colors = { Brushes.DeepSkyBlue, Brushes.Orange, Brushes.LimeGreen, Brushes.OrangeRed, Brushes.Violet, Brushes.Gold };

        /// <summary>
        /// 曲线
        /// </summary>
        public List<LineDatas> AllDatas = new List<LineDatas>();
        /// <summary>
        /// 每个采样点的横坐标
        /// </summary>
        public List<double> XData = new List<double>();

        public double CanvasWidth { get; }
        public double CanvasHeight { get; }
        /// <summary>
        /// The plot's height, from y0 down; 20 pixels stay below it.
        /// </summary>
        public double YHeight => CanvasHeight - y0 - 20;

        public DrawingCanvas(double width, double height)
        {
            CanvasWidth = width;
            CanvasHeight = height;
            this.Width = width;
            this.Height = height;
            this.Background = Brushes.Black;
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
        }

        /// <summary>
        /// Lays out each curve's visible window: P1List its points, P2List the ends of its Y range on
        /// the left edge, P3 and FT its Max and Min written in the left margin, LinePen its colour.
        /// </summary>
        public void Polyline()
        {
            double width = CanvasWidth - x0 - y0;
            for (int n = 0; n < AllDatas.Count; n++)
            {
                LineDatas line = AllDatas[n];
                int count = Math.Max(1, line.EndIndex - line.StartIndex + 1);
                double range = line.Max > line.Min ? line.Max - line.Min : 1;
                line.P1List = Enumerable.Range(line.StartIndex, line.EndIndex - line.StartIndex + 1).Select(i => new Point(x0 + (i - line.StartIndex) * width / count, y0 + (line.Max - line.RtData[i]) / range * YHeight)).ToList();
                line.P2List = new List<Point> { new Point(x0, y0), new Point(x0, y0 + YHeight) };
                line.LinePen = new Pen(colors[n % colors.Length], 1.5);
                line.FT = new FormattedText(line.Max.ToString("G5") + "\n" + line.Min.ToString("G5"), CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 11, line.LinePen.Brush, 1.0);
                line.P3 = new Point(2, y0 + n * 30);
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            foreach (LineDatas line in AllDatas)
            {
                for (int i = 1; i < line.P1List.Count; i++)
                {
                    dc.DrawLine(line.LinePen, line.P1List[i - 1], line.P1List[i]);
                }
                if (line.FT != null)
                {
                    dc.DrawLine(line.LinePen, line.P2List[0], line.P2List[1]);
                    dc.DrawText(line.FT, line.P3);
                }
            }
        }
    }
}
