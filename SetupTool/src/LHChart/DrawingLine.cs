/*
 * Transparent overlay laid on a DrawingCanvas that turns mouse input into zoom, reset and readout
 * actions on the shared LineDatas series. Pressing the left button switches to ZOOM mode, and
 * dragging draws a selection rectangle. Releasing converts the rectangle's horizontal span into
 * sample offsets that narrow each series' StartIndex/EndIndex; DrawingCanvas.Polyline then redraws
 * and ShowToCanvas is invoked. A right click, or two left presses within 300 ms, restores the full
 * range. In VIEW mode, mouse movement draws a snapped dashed crosshair with value labels for each
 * series. The rectangle and label drawings are DrawingVisuals kept in a private list that serves
 * as this panel's visual children.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace SetupTool.LHChart
{
    class DrawingLine : Canvas
    {
        #region property
        /// <summary>
        ///  画线
        /// </summary>
        public DrawingCanvas drawingCanvas;
        /// <summary>
        ///生产曲线变更曲线
        /// </summary>
        public Action ShowToCanvas;

        //框选框起始坐标
        private double x0, y0, mWidth, mHeight;

        //控件宽度
        private double canvasWidth;
        /// <summary>
        /// Minimum Stopwatch tick count that must pass between qualifying mouse moves before the
        /// crosshair is redrawn; ElapsedTicks is compared, not milliseconds.
        /// </summary>
        private const long MIN_TIME = 60000;

        //鼠标按下起始位置
        double startDownX;
        /// <summary>
        /// The start Y is used only as a corner of the selection rectangle; zooming works on X
        /// alone.
        /// </summary>
        double startDownY;
        //鼠标释放终止位置
        double endupX;
        double endupY;
        //绘制矩形
        private DrawingVisual rectVisual;
        //绘制文字
        private DrawingVisual textVisual;
        //维护一个visual集合
        private List<Visual> visuals = new List<Visual>();
        /// <summary>
        /// 鼠标模式
        /// </summary>
        public MouseMode mMode = MouseMode.VIEW;
        /// <summary>
        /// 变更时间
        /// </summary>
        Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// 预变更时间对应宽度
        /// </summary>
        private  double preMoved=80;
        //绘制/擦除
        private bool isMouseDown = false;
        //移动
        private bool isMouseMoved = false;
        //单击、双击
        private int clickTimes = 0;
        #endregion

        /// <summary>
        /// Sizes the overlay to the chart canvas and fixes the plot area, with x0 = 80 as its left
        /// edge and y0 = 10 as its top edge. x0 and y0 must be assigned before CanvasWidth, because
        /// that setter derives mWidth from them. The transparent background lets the whole overlay
        /// receive mouse hits.
        /// </summary>
        public DrawingLine(DrawingCanvas _dc)
        {
            drawingCanvas = _dc;
            this.Background = Brushes.Transparent;
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
            this.Height = drawingCanvas.CanvasHeight;
            this.Width = drawingCanvas.CanvasWidth;
            x0 = 80;
            y0 = 10;
            CanvasWidth = drawingCanvas.CanvasWidth;
            // Plot height is the chart's YHeight plus 10; it sets the length of the crosshair
            // line.
            mHeight = 10 + _dc.YHeight;
            this.PreviewMouseLeftButtonDown += DrawingCanvas_MouseLeftButtonDown;
            this.PreviewMouseLeftButtonUp += DrawingCanvas_MouseLeftButtonUp;
            this.MouseMove += DrawingCanvas_MouseMove;
            this.MouseLeave += DrawingCanvas_MouseLeave;
            this.MouseRightButtonDown += DrawingCanvas_MouseRightButtonDown;
        }

        /// <summary>
        /// Leaving the overlay in VIEW mode hides the crosshair; during a drag the selection
        /// rectangle is kept.
        /// </summary>
        private void DrawingCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            if (mMode == MouseMode.VIEW)
            {
                RemoveVisual(textVisual);
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Ends a drag: the pressed flag is cleared and the mode returns to VIEW before any check,
        /// so this holds even when there is no data.
        /// </summary>
        private void DrawingCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = false;
            mMode = MouseMode.VIEW;
            if (drawingCanvas.AllDatas.Count == 0)
                return;
            // The release point is clamped to the plot's horizontal extent so the selection never
            // reaches outside the drawn samples.
            endupX = e.GetPosition(this).X;
            if (endupX < x0)
                endupX = x0;
            if (endupX > (x0 + mWidth))
                endupX = x0 + mWidth;
            // The first series' visible sample count defines the pixel step; e.g. StartIndex 0 and
            // EndIndex 99 give 100 samples, and with mWidth 400 a step of 4 px. A count below 1
            // returns early so the step is never computed from zero.
            int increasedIndex = drawingCanvas.AllDatas[0].EndIndex - drawingCanvas.AllDatas[0].StartIndex + 1;
            if (drawingCanvas.AllDatas.Count < 1 || increasedIndex < 1)
                return;
            double increasedX = (mWidth / increasedIndex);
            // Zooming needs a real drag wider than one sample step; a plain click or a tiny drag
            // goes to the else branch.
            if (isMouseMoved && Math.Abs(endupX - startDownX) > increasedX)
            {
                int startI = 0;
                int endI = 0;

                // Offsets count from the current StartIndex: startI skips the first partly covered
                // sample, endI truncates. Example with x0 80 and step 4, dragging from 120 to 200:
                // startI = (int)(40/4)+1 = 11, endI = (int)(120/4) = 30. Dragging from 200 to 120
                // swaps the ends and gives the same result.
                if (endupX > startDownX)
                {
                    startI = (int)((startDownX - x0) / increasedX) + 1;
                    endI = (int)((endupX - x0) / increasedX);
                }
                else
                {
                    startI = (int)((endupX - x0) / increasedX) + 1;
                    endI = (int)((startDownX - x0) / increasedX);
                }
                foreach (LineDatas data in drawingCanvas.AllDatas)
                {
                    // EndIndex must be set before StartIndex moves, since both offsets are
                    // relative to the old StartIndex; from StartIndex 0 the example gives EndIndex
                    // 30 and StartIndex 11. EndIndex is capped at the last sample.
                    data.EndIndex = data.StartIndex + endI;
                    if (data.EndIndex > (data.RtData.Count - 1))
                    {
                        data.EndIndex = data.RtData.Count - 1;
                    }
                    data.StartIndex = data.StartIndex + startI;
                    // A start beyond the data or below zero falls back to the first sample.
                    if (data.StartIndex > (data.RtData.Count - 1) || data.StartIndex < 0)
                    {
                        data.StartIndex = 0;
                    }
                }
                // The chart redraws with the new ranges, the selection rectangle is dropped, and
                // ShowToCanvas lets the owner react to the changed range.
                drawingCanvas.Polyline();
                RemoveVisual(rectVisual);
                InvalidateVisual();
                ShowToCanvas();
            }
            else
            {
                // Nothing is zoomed, so the selection box is removed.
                RemoveVisual(rectVisual);
                InvalidateVisual();
            }
            // Cleared so that the next click without a drag is not taken as a zoom.
            isMouseMoved = false;
        }

        /// <summary>
        /// In VIEW mode moves the crosshair; while the left button is held in ZOOM mode, it
        /// stretches the selection rectangle from the press point to the pointer.
        /// </summary>
        private void DrawingCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (drawingCanvas.AllDatas.Count == 0)
                return;
            double mX = e.GetPosition(this).X;
            double mY = e.GetPosition(this).Y;
            if (mMode == MouseMode.VIEW)
            {

                
                // The crosshair updates only inside the plot and only once the pointer is at least
                // one sample step (mWidth divided by the first series' visible count) away from
                // preMoved, the last update position, which starts at the plot's left edge of 80.
                int xIndex = drawingCanvas.AllDatas[0].EndIndex - drawingCanvas.AllDatas[0].StartIndex + 1;
                if ((mX > x0) && (mX < (x0 + mWidth))&&Math.Abs(mX-preMoved)>=mWidth/xIndex)
                {
                    // The stopwatch measures the time since the last qualifying move; PolyText
                    // runs only if more than MIN_TIME ticks have passed, so fast sweeps skip
                    // redraws. It restarts on each qualifying move, drawn or not.
                    if (stopwatch.IsRunning)
                    {
                        stopwatch.Stop();
                    }
                    if (stopwatch.ElapsedTicks > MIN_TIME)
                    {
                        PolyText(mX);
                    }
                    //移动画十字轴
                    stopwatch.Restart();
                    preMoved = mX;
                }
            }
            else if (isMouseDown)
            {
                // The rectangle appears only when the press began horizontally inside the plot;
                // isMouseMoved tells the release handler that a drag took place.
                if (startDownX > x0 && startDownX < (mWidth + x0))
                {
                    isMouseMoved = true;
                    PolyRect(startDownX, startDownY, mX, mY);
                }
            }
        }
        /// <summary>
        /// Starts a possible drag in ZOOM mode and hides the crosshair label before the press is
        /// counted as a click.
        /// </summary>
        private void DrawingCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = true;
            mMode = MouseMode.ZOOM;
            startDownX = e.GetPosition(this).X;
            startDownY = e.GetPosition(this).Y;
            RemoveVisual(textVisual);
            InvalidateVisual();
            // Each press increments clickTimes and starts a fresh 300 ms DispatcherTimer whose
            // tick sets the count back to 0. If a second press arrives before that, the count is
            // even, so the timer is stopped and every series returns to its full range
            // 0..RtData.Count-1 before the chart is redrawn.
            clickTimes++;
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 300);
            timer.Tick += (s, e1) => {
                timer.IsEnabled = false;
                clickTimes = 0;
            };
            timer.IsEnabled = true;
            if (clickTimes % 2 == 0)
            {
                timer.IsEnabled = false;
                clickTimes = 0;
                foreach (LineDatas ld in drawingCanvas.AllDatas)
                {
                    ld.StartIndex = 0;
                    ld.EndIndex = ld.RtData.Count - 1;
                }
                drawingCanvas.Polyline();
                drawingCanvas.InvalidateVisual();
            }
        }

        /// <summary>
        /// Restores every series to its full range, removes any selection rectangle and notifies
        /// through ShowToCanvas; ignored when there is no data.
        /// </summary>
        private void DrawingCanvas_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (drawingCanvas.AllDatas.Count == 0)
                return;
            foreach (LineDatas data in drawingCanvas.AllDatas)
            {
                data.EndIndex = data.RtData.Count - 1;
                data.StartIndex = 0;
            }
            drawingCanvas.Polyline();
            RemoveVisual(rectVisual);
            InvalidateVisual();
            ShowToCanvas();
        }
        /// <summary>
        /// Only the visuals list is reported as this panel's visual children, so the DrawingVisuals
        /// added through AddVisual are what WPF renders and hit-tests here.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return visuals.Count;
            }
        }
        /// <summary>
        /// Setting MWidth directly changes only the plot width used for steps and clamping, not the
        /// control's Width.
        /// </summary>
        public double MWidth
        {
            get { return mWidth; }
            set { mWidth = value; }
        }
        public double MHeight
        {
            get { return mHeight; }
            set { mHeight = value; }
        }
        public double CanvasWidth
        {
            get { return canvasWidth; }
            set
            {
                canvasWidth = value;
                this.Width = value;
                mWidth = value - x0 - y0;
            }
        }
        /// <summary>
        /// Indices follow the order of the visuals list, so visuals added later are drawn on top.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return visuals[index];
        }
        /// <summary>
        /// 添加Visual
        /// </summary>
        /// <param name="visual"></param>
        public void AddVisual(Visual visual)
        {
            // Each visual goes into the list and into both the visual and logical trees;
            // RemoveVisual undoes all three, so the two calls are meant to be paired.
            visuals.Add(visual);
            AddVisualChild(visual);
            AddLogicalChild(visual);
        }
        /// <summary>
        /// 移除Visual
        /// </summary>
        /// <param name="visual"></param>
        public void RemoveVisual(Visual visual)
        {
            visuals.Remove(visual);
            RemoveVisualChild(visual);
            RemoveLogicalChild(visual);
        }
        /// <summary>
        /// 获得鼠标桉下的Visual
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public DrawingVisual GetVisual(Point point)
        {
            // Returns the topmost visual under the point when it is a DrawingVisual, and null when
            // it is some other visual.
            HitTestResult result = VisualTreeHelper.HitTest(this, point);
            return result.VisualHit as DrawingVisual;
        }

        /// <summary>
        /// 画矩形
        /// </summary>
        /// <param name="startx"></param>
        /// <param name="starty"></param>
        /// <param name="endx"></param>
        /// <param name="endy"></param>
        public void PolyRect(double startx, double starty, double endx, double endy)
        {
            // Only one selection rectangle exists at a time: the previous one is removed before a
            // new one is drawn.
            if (rectVisual != null)
            {
                RemoveVisual(rectVisual);
            }
            rectVisual = new DrawingVisual();
            DrawingContext dc = rectVisual.RenderOpen();
            Pen p = new Pen(new SolidColorBrush(Color.FromArgb(100, 255, 200, 200)), 1);
            // A Rect built from two corner points covers both, so dragging left or up gives the
            // same rectangle as dragging right or down.
            dc.DrawRectangle(new SolidColorBrush(Color.FromArgb(100, 255, 200, 200)), p, new Rect(new Point(startx, starty), new Point(endx, endy)));
            dc.Close();
            AddVisual(rectVisual);
            InvalidateVisual();
        }

        /// <summary>
        /// 十字轴
        /// </summary>
        /// <param name="xPosition"></param>
        public void PolyText(double xPosition)
        {
            if (drawingCanvas.AllDatas.Count < 1)
                return;
            if (textVisual != null)
            {
                RemoveVisual(textVisual);
            }
            textVisual = new DrawingVisual();
            DrawingContext dc = textVisual.RenderOpen();
            // The step width comes from the largest visible count among all series, so the
            // crosshair snaps to the columns of the densest series.
            int maxCount = 0;
            for (int k = 0; k < drawingCanvas.AllDatas.Count; k++)
            {
                if (maxCount < (drawingCanvas.AllDatas[k].EndIndex - drawingCanvas.AllDatas[k].StartIndex + 1))
                {
                    maxCount = drawingCanvas.AllDatas[k].EndIndex - drawingCanvas.AllDatas[k].StartIndex + 1;
                }
            }
            double increasedVal = mWidth / maxCount;
            // Snaps the pointer to a sample column; e.g. with mWidth 510 and maxCount 51 the step
            // is 10, and x 137 gives levelIndex (int)(57/10) = 5 and xSite 80 + 50 = 130.
            int levelIndex = (int)((xPosition - x0) / increasedVal);
            double xSite = (x0 + levelIndex * increasedVal);
            Pen p = new Pen(Brushes.Transparent, 3);
            p.Freeze();
            FormattedText[] text = new FormattedText[drawingCanvas.AllDatas.Count];
            double increasedY = 15;
            for (int n = 0; n < drawingCanvas.AllDatas.Count; n++)
            {
                // The same column index is shifted by each series' own StartIndex to find that
                // series' sample.
                int tempPosition = levelIndex + drawingCanvas.AllDatas[n].StartIndex;
                string tempTitle = string.Empty;
                // Known two-character title prefixes map to a readable signal name; any other
                // prefix becomes "Line" followed by the 1-based series number.
                switch (drawingCanvas.AllDatas[n].Title.Substring(0, 2))
                {
                    case "12":
                        tempTitle = "命令位置";
                        break;
                    case "13":
                        tempTitle = "命令速度";
                        break;
                    case "14":
                        tempTitle = "命令加速度";
                        break;
                    case "15":
                        tempTitle = "实际位置";
                        break;
                    case "16":
                        tempTitle = "实际速度";
                        break;
                    case "17":
                        tempTitle = "实际加速度";
                        break;
                    case "18":
                        tempTitle = "Pulse";
                        break;
                    case "19":
                        tempTitle = "Var1";
                        break;
                    case "20":
                        tempTitle = "Var2";
                        break;
                    case "21":
                        tempTitle = "测速机速度";
                        break;
                    case "22":
                        tempTitle = "命令电流";
                        break;
                    case "23":
                        tempTitle = "实际电流";
                        break;
                    case "24":
                        tempTitle = "PulseTiny";
                        break;
                    case "25":
                        tempTitle = "位置误差";
                        break;
                    case "26":
                        tempTitle = "Var3";
                        break;
                    default:
                        tempTitle = "Line" + (n + 1).ToString ();
                        break;
                }
                int tryIndex = 0;
                // When the title ends in a digit d, the axis name for index d-1 is prefixed to the
                // mapped name; otherwise the raw title replaces it.
                if (int.TryParse(drawingCanvas.AllDatas[n].Title.Substring(drawingCanvas.AllDatas[n].Title.Length-1, 1),out tryIndex))
                {
                    tempTitle = App.GetAxisName(tryIndex - 1) + tempTitle;
                }
                else
                {
                    tempTitle = drawingCanvas.AllDatas[n].Title;
                }
                // A series with no sample at this column gets no label.
                if (tempPosition >= drawingCanvas.AllDatas[n].RtData.Count)
                    continue;
                // Label rows stack downward, with row n starting at (n+1)*y0 + n*15, i.e. 10, 35
                // and 60 for the first three series.
                text[n] = new FormattedText("横坐标:" + drawingCanvas.XData[tempPosition] + " 纵坐标:" + drawingCanvas.AllDatas[n].RtData[tempPosition] + "    " + tempTitle.PadRight(10, ' '), new CultureInfo("zh-CHS", false), FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 15, Brushes.White);
                // A label that fits right of the line within the plot is drawn there; otherwise it
                // is rebuilt with the title first and drawn so that it ends at the line.
                if ((xSite + text[n].Width) < (x0 + mWidth))
                {
                    dc.DrawRectangle(new SolidColorBrush(Color.FromArgb(200, 0, 0x96, 0xb3)), p, new Rect(new Point(xSite, ((n + 1) * y0 + n * increasedY)), new Point(xSite + text[n].Width, (n + 1) * y0 + n * increasedY + text[n].Height)));
                    dc.DrawText(text[n], new Point(xSite, ((n + 1) * y0 + n * increasedY)));
                }
                else
                {
                    text[n] = new FormattedText(" " + tempTitle.PadRight(10, ' ') + "   纵坐标:" + drawingCanvas.AllDatas[n].RtData[tempPosition] + "  横坐标:" + drawingCanvas.XData[tempPosition], new CultureInfo("zh-CHS", false), FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 15, Brushes.White);
                    dc.DrawRectangle(new SolidColorBrush(Color.FromArgb(200, 0, 0x96, 0xb3)), p, new Rect(new Point((xSite - text[n].Width), ((n + 1) * y0 + n * increasedY)), new Point((xSite), (n + 1) * y0 + n * increasedY + text[n].Height)));
                    dc.DrawText(text[n], new Point(xSite - text[n].Width, ((n + 1) * y0 + n * increasedY)));
                }

            }
            // Dashed vertical line running from the top edge y0 down by mHeight at the snapped
            // column.
            Pen p1 = new Pen(new SolidColorBrush(Color.FromArgb(200, 0, 0x96, 0xb3)), 3);
            p1.DashStyle = new DashStyle(new double[] { 2.5, 2.5 }, 0);
            p1.Freeze();
            dc.DrawLine(p1, new Point(xSite, y0), new Point(xSite, y0 + mHeight));
            dc.Close();
            AddVisual(textVisual);
            InvalidateVisual();
        }

        /// <summary>
        /// 鼠标模式
        /// </summary>
        public enum MouseMode
        {
            /// <summary>
            /// ZOOM is set while the left button is held down and VIEW after it is released; the
            /// move and leave handlers branch on it.
            /// </summary>
            ZOOM,
            VIEW
        }
    }
}
