/*
 * Shared fixture for the TCP tests. Each Rig creates a Controller and connects a TCP client to its
 * Port on loopback. WaitFor polls a condition, failing the test after 10 seconds. The assembly
 * attribute stops tests from running in parallel.
 */
using System;
using System.Diagnostics;
using System.Threading;
using EvneDor;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvneDor.Tests
{
    /// <summary>
    /// A stand-in controller on a free port and a TCP client connected to it.
    /// </summary>
    internal sealed class Rig
    {
        public readonly Controller Controller = new Controller(0);
        public readonly TCP Tcp;

        public Rig()
        {
            Tcp = new TCP("127.0.0.1", Controller.Port.ToString());
            Assert.True(Tcp.Connect());
        }

        public static void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                // The assertion fails the test after 10 seconds; between checks the loop sleeps 20
                // ms.
                Assert.True(watch.Elapsed.TotalSeconds < 10, "timed out");
                Thread.Sleep(20);
            }
        }
    }
}
