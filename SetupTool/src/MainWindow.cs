/*
 * Turns button clicks into controller calls over the tcp field, which every handler shares and
 * only Connect replaces. TestMove builds a JogDebugDataSet_Pos and sends it on a worker task. That
 * task polls the axis until it stops and then fetches the recorded channels, which become curves
 * on the DrawingCanvas. SetParameter packs the typed value into bytes and sends it wrapped in a
 * SetPropAction. Each handler parses its text boxes first, stops at the first unreadable one with
 * a note in the status line, and otherwise shows the resulting Status_E there.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvneDor;
using SetupTool.LHChart;
using SetupTool.Model;
using Translator;

namespace SetupTool
{
    /// <summary>
    /// The main window: connect to the controller, run a test move on an axis and plot what the
    /// controller recorded, set one parameter.
    /// </summary>
    public class MainWindow : Window
    {
        /// <summary>
        /// Recorded in each test move: command and actual position and velocity.
        /// </summary>
        private static readonly byte[] recorded = { (byte)DebugRecord_E.CMD_POS, (byte)DebugRecord_E.CUR_POS, (byte)DebugRecord_E.CMD_VEL, (byte)DebugRecord_E.CUR_VEL };
        /// <summary>
        /// Sent as the move's collect_period and reused as the spacing of canvas.XData, so sample i
        /// is plotted at x = i × 1.
        /// </summary>
        private const uint collectPeriod = 1;

        private readonly TextBox address = new TextBox { Width = 110 };
        private readonly TextBox port = new TextBox { Width = 50 };
        private readonly TextBox axis = new TextBox { Width = 30, Text = "1" };
        private readonly TextBox target = new TextBox { Width = 60, Text = "10" };
        private readonly TextBox velocity = new TextBox { Width = 60, Text = "50" };
        private readonly TextBox acceleration = new TextBox { Width = 60, Text = "500" };
        private readonly TextBox jerk = new TextBox { Width = 60, Text = "5000" };
        private readonly TextBox paraIndex = new TextBox { Width = 40 };
        /// <summary>
        /// The initial selection uses type_int's numeric value as its position in the list of enum
        /// values, so the two must line up.
        /// </summary>
        private readonly ComboBox paraType = new ComboBox { ItemsSource = Enum.GetValues(typeof(ConfigDataType)), SelectedIndex = (int)ConfigDataType.type_int };
        private readonly TextBox paraValue = new TextBox { Width = 80 };
        private readonly TextBlock state = new TextBlock { Margin = new Thickness(4) };
        private readonly DrawingCanvas canvas = new DrawingCanvas(900, 420);
        /// <summary>
        /// Assigned in the constructor because DrawingLine needs the canvas it overlays.
        /// </summary>
        private readonly DrawingLine overlay;
        /// <summary>
        /// Not connected until Connect: its commands answer NET_CONNECT_ERROR.
        /// </summary>
        private TCP tcp = new TCP("", "0");

        public MainWindow()
        {
            Title = "SetupTool";
            SizeToContent = SizeToContent.WidthAndHeight;
            overlay = new DrawingLine(canvas);
            // Calling ShowToCanvas repaints the curve canvas under the overlay.
            overlay.ShowToCanvas = canvas.InvalidateVisual;
            StackPanel panel = new StackPanel();
            panel.Children.Add(Row(Label("Address"), address, Label("Port"), port, Button("Connect", Connect)));
            panel.Children.Add(Row(Label("Axis"), axis, Label("Target"), target, Label("Velocity"), velocity, Label("Acceleration"), acceleration, Label("Jerk"), jerk, Button("Test move", TestMove)));
            panel.Children.Add(Row(Label("Parameter"), paraIndex, paraType, paraValue, Button("Set", SetParameter)));
            // Both go into the same grid cell; the overlay, added second, is drawn above the
            // curves.
            Grid chart = new Grid();
            chart.Children.Add(canvas);
            chart.Children.Add(overlay);
            panel.Children.Add(chart);
            panel.Children.Add(state);
            Content = panel;
        }

        private static StackPanel Row(params UIElement[] items)
        {
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
            Array.ForEach(items, item => row.Children.Add(item));
            return row;
        }

        private static TextBlock Label(string text) => new TextBlock { Text = text, Margin = new Thickness(8, 0, 4, 0) };

        private static Button Button(string text, Action click)
        {
            Button button = new Button { Content = text, Margin = new Thickness(8, 0, 0, 0), Padding = new Thickness(8, 0, 8, 0) };
            // Sender and event arguments are dropped, so every handler is a plain parameterless
            // action.
            button.Click += (sender, e) => click();
            return button;
        }

        /// <summary>
        /// Says in the status line that the field cannot be read, when read is false.
        /// </summary>
        private bool Readable(bool read, string field)
        {
            if (!read)
            {
                state.Text = "Cannot read the " + field;
            }
            return read;
        }

        private void Connect()
        {
            if (!Readable(ushort.TryParse(port.Text, out _), "port"))
            {
                return;
            }
            // The old TCP object is disconnected before the field moves to the new one; the port
            // text is checked as a ushort but passed on as the string.
            tcp.DisConnect();
            tcp = new TCP(address.Text, port.Text);
            // On success the status line shows tcp.IP, not the typed address.
            state.Text = tcp.Connect() ? "Connected to " + tcp.IP : "Cannot connect to " + address.Text + ":" + port.Text;
        }

        /// <summary>
        /// Runs a position test move on the axis (1-based), waits until it ends and plots every
        /// recorded channel, titled by its DebugRecord_E code and the axis.
        /// </summary>
        private async void TestMove()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            // The checks short-circuit, so only the first unreadable field is reported and later
            // ones are not parsed.
            if (!Readable(ushort.TryParse(axis.Text, out ushort number), "axis") || !Readable(double.TryParse(target.Text, c, out double to), "target")
                || !Readable(float.TryParse(velocity.Text, c, out float vel), "velocity") || !Readable(float.TryParse(acceleration.Text, c, out float acc), "acceleration")
                || !Readable(float.TryParse(jerk.Text, c, out float jerkRate), "jerk"))
            {
                return;
            }
            // Byte 0 of enable_config is the axis bit mask, followed by the channels to record:
            // for axis 3 it is {1 << 2 = 4, then the four recorded codes}.
            JogDebugDataSet_Pos move = new JogDebugDataSet_Pos
            {
                collect_period = collectPeriod,
                target_location = to,
                motion_vel = vel,
                motion_acc = acc,
                motion_jerk = jerkRate,
                enable_config = new[] { (byte)(1 << (number - 1)) }.Concat(recorded).ToArray(),
            };
            // Filled only by GetAxisMotionData; it is read below only after every call returned
            // STATUS_OK.
            JogDataList record = null;
            // The blocking calls and the 20 ms polling run off the UI thread; the await resumes on
            // the UI thread, which may touch state and canvas.
            Status_E status = await Task.Run(() =>
            {
                Status_E s = tcp.SetJogMotionPara(move);
                // Starting at 1 makes the loop poll at least once before the move can count as
                // finished.
                ushort running = 1;
                while (s == Status_E.STATUS_OK && running != 0)
                {
                    Thread.Sleep(20);
                    // The controller takes the 0-based axis index, one less than the number typed.
                    s = tcp.GetAxisMotionState((ushort)(number - 1), ref running);
                }
                // The recorded data is fetched only once the axis reports it is no longer running;
                // otherwise the first failing status is returned.
                return s == Status_E.STATUS_OK ? tcp.GetAxisMotionData((ushort)(number - 1), ref record) : s;
            });
            state.Text = "Test move: " + status;
            if (status != Status_E.STATUS_OK)
            {
                return;
            }
            // Channel n is paired with recorded[n] by position, so the recorded order must match
            // the order requested in enable_config. The title is the byte's decimal code followed
            // directly by the axis number; a code of 3 on axis 2 would give "32".
            canvas.AllDatas = record.DataList.Select((channel, n) => new LineDatas(recorded[n].ToString() + number, 0, 0, Samples(channel))).ToList();
            // XData is as long as the longest channel: if that channel has 500 samples, XData is 0
            // … 499.
            canvas.XData = Enumerable.Range(0, canvas.AllDatas.Max(line => line.RtData.Count)).Select(i => (double)i * collectPeriod).ToList();
            // Polyline turns the data into stored point lists, and OnRender only draws those
            // lists, so Polyline must run before the repaint.
            canvas.Polyline();
            canvas.InvalidateVisual();
        }

        /// <summary>
        /// A channel's samples as doubles, from the list its data_type fills (raw items as floats).
        /// </summary>
        private static List<double> Samples(JogDataType channel)
        {
            // data_type chooses the list that holds the samples. Type 0 returns the channel's own
            // list of doubles, without a copy. Types 1 to 3 are widened to double. Any other type
            // reads each byte array's first four bytes as a float, in the machine's byte order.
            switch (channel.data_type)
            {
                case 0: return channel.data_d;
                case 1: return channel.data_f.ConvertAll(v => (double)v);
                case 2: return channel.data_i.ConvertAll(v => (double)v);
                case 3: return channel.data_s.ConvertAll(v => (double)v);
                default: return channel.data_b.ConvertAll(v => (double)BitConverter.ToSingle(v, 0));
            }
        }

        private void SetParameter()
        {
            ConfigDataType type = (ConfigDataType)paraType.SelectedItem;
            CultureInfo c = CultureInfo.InvariantCulture;
            float single = 0;
            double number = 0;
            long whole = 0;
            // A string needs no parsing. A float or double is parsed to its own type, and every
            // other kind is parsed as a long and cut to its width below.
            bool value = type == ConfigDataType.type_string || (type == ConfigDataType.type_float ? float.TryParse(paraValue.Text, c, out single)
                : type == ConfigDataType.type_double ? double.TryParse(paraValue.Text, c, out number) : long.TryParse(paraValue.Text, c, out whole));
            if (!Readable(ushort.TryParse(paraIndex.Text, out ushort index), "parameter index") || !Readable(value, "parameter value"))
            {
                return;
            }
            // The widths rely on the order of ConfigDataType: kinds before type_short keep 1 byte,
            // those before type_int keep 2, and the rest keep 4. On a little-endian machine, 300
            // in a 1-byte kind keeps only 0x2C, which is 44.
            byte[] values = type == ConfigDataType.type_string ? Encoding.UTF8.GetBytes(paraValue.Text)
                : type == ConfigDataType.type_float ? BitConverter.GetBytes(single)
                : type == ConfigDataType.type_double ? BitConverter.GetBytes(number)
                : BitConverter.GetBytes(whole).Take(type < ConfigDataType.type_short ? 1 : type < ConfigDataType.type_int ? 2 : 4).ToArray();
            SetPropAction action = new SetPropAction(new ParaType(index, (ushort)type) { Values = values });
            // The result shown in the status line is the status the controller returned, or
            // CMD_UNSUPPORT.
            state.Text = "Set parameter: " + Carry(action);
        }

        /// <summary>
        /// Carries out a MoveAction through the controller.
        /// </summary>
        private Status_E Carry(MoveAction action)
        {
            // Only SetPro reaches the controller, and the cast holds because SetPropAction is the
            // only action built with that kind; any other kind answers CMD_UNSUPPORT without a
            // network call.
            switch (action.ProcType)
            {
                case CmmProcType.SetPro:
                    return tcp.SetSystemPara(((SetPropAction)action).setPara);
                default:
                    return Status_E.CMD_UNSUPPORT;
            }
        }
    }
}
