// Connects to the controller at the address and port given, prints its system information and disconnects:
//   dotnet run --project examples/SystemInfo -- 127.0.0.1 5000
using System;
using EvneDor;

TCP tcp = new TCP(args[0], args[1]);
if (!tcp.Connect())
{
    Console.WriteLine("cannot connect to " + args[0] + ":" + args[1]);
    return 1;
}
string text = null;
Status_E status = tcp.PrintSystemInfo(ref text);
Console.WriteLine(status == Status_E.STATUS_OK ? text : "PrintSystemInfo: " + status);
tcp.DisConnect();
return status == Status_E.STATUS_OK ? 0 : 1;
