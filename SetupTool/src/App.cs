using System;
using System.Windows;

namespace SetupTool
{
    /// <summary>
    /// The WPF application: it opens the main window.
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// The axes that JogDebugDataSet_Scan's target_location_x, _y, _z and _u move.
        /// </summary>
        private static readonly string[] axisNames = { "X", "Y", "Z", "U" };

        [STAThread]
        public static void Main()
        {
            new App().Run(new MainWindow());
        }

        /// <summary>
        /// The name of the 0-based axis; an axis past U goes by its 1-based number.
        /// </summary>
        public static string GetAxisName(int index)
        {
            return index >= 0 && index < axisNames.Length ? axisNames[index] : (index + 1).ToString();
        }
    }
}
