/*
 * Checks connection handling of the TCP client. It covers a system information round trip, failing
 * to connect where nothing listens, refusal after DisConnect or after the peer closes, and the
 * reply to an unknown command code. It also checks the static reachability test CheckIPStatus.
 */
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace EvneDor.Tests
{
    public class TransportTests
    {
        [Fact]
        public void SystemInformationRoundTrips()
        {
            Rig rig = new Rig();
            Assert.Equal(Status_E.STATUS_OK, rig.Tcp.LH_AxisEnable(2));
            SystemPara info = null;
            Assert.Equal(Status_E.STATUS_OK, rig.Tcp.GetSystemInfo(ref info));
            // GetSystemInfo stores the same object in SysInfo.
            Assert.Same(info, rig.Tcp.SysInfo);
            // Enabling axis 2 sets bit 2, value 4, which PrintSystemInfo shows in decimal.
            Assert.Equal(1u << 2, info.AxisEnbale);
            Assert.False(string.IsNullOrEmpty(info.Demo_fun_ver));
            string text = null;
            Assert.Equal(Status_E.STATUS_OK, rig.Tcp.PrintSystemInfo(ref text));
            Assert.Contains("controller_ID: " + info.controller_ID, text);
            Assert.Contains("AxisEnbale: 4", text);
            Assert.Equal(Status_E.STATUS_OK, rig.Tcp.LH_GetDSPState());
        }

        [Fact]
        public void ConnectingWhereNothingListensFails()
        {
            // Binding port 0 yields a free port; stopping the listener leaves nothing listening
            // there.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            TCP tcp = new TCP("127.0.0.1", port.ToString());
            Assert.False(tcp.Connect());
            Assert.False(tcp.connected);
            Assert.Equal("127.0.0.1", tcp.IP);
        }

        [Fact]
        public void CommandAfterDisConnectIsRefused()
        {
            Rig rig = new Rig();
            rig.Tcp.DisConnect();
            Assert.False(rig.Tcp.connected);
            Assert.Equal(Status_E.NET_CONNECT_ERROR, rig.Tcp.ReBoot());
        }

        [Fact]
        public void ConnectionClosedByControllerIsDropped()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TCP tcp = new TCP("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            Assert.True(tcp.Connect());
            // The peer closes at once: the next command fails and marks the client disconnected,
            // and the one after is refused with NET_CONNECT_ERROR.
            listener.AcceptSocket().Close();
            listener.Stop();
            Assert.NotEqual(Status_E.STATUS_OK, tcp.ReBoot());
            Assert.False(tcp.connected);
            Assert.Equal(Status_E.NET_CONNECT_ERROR, tcp.ReBoot());
        }

        [Fact]
        public void UnknownCodeIsUnsupportedAndLeavesOutputAlone()
        {
            Rig rig = new Rig();
            byte[] kept = { 7 };
            byte[] ret = kept;
            // 0x7FF0 is not a code the controller handles; ret keeps its original array, and the
            // following ReBoot shows the connection still works.
            Assert.Equal((int)Status_E.CMD_UNSUPPORT, rig.Tcp.GetResponseLong(0x7FF0, 1, null, ref ret));
            Assert.Same(kept, ret);
            Assert.Equal(Status_E.STATUS_OK, rig.Tcp.ReBoot());
        }

        [Fact]
        public void CheckIPStatus()
        {
            Assert.True(TCP.CheckIPStatus("127.0.0.1"));
            // A name that does not resolve is reported unreachable.
            Assert.False(TCP.CheckIPStatus("no.such.address"));
        }
    }
}
