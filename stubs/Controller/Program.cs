/*
 * Starts the stand-in for the motion controller (see Controller.cs) on 127.0.0.1 at the port given:
 *   dotnet run --project stubs/Controller -- 5000
 */
using System;
using System.Threading;

namespace StandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Controller controller = new Controller(args.Length > 0 ? int.Parse(args[0]) : 5000);
            Console.WriteLine("stand-in controller listening on 127.0.0.1:" + controller.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
