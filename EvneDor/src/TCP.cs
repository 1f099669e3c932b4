/*
 * Runs a binary request and reply protocol with a motion controller over one TCP socket. Each
 * public command packs its arguments little-endian with Pack. SendCommand puts every packet behind
 * an 8-byte header that holds the command code and the payload length in network byte order.
 * Exchange sends it, and ReceiveFrame reads one reply whose header must echo the code and carries
 * the status in its low 16 bits. Send, Get and GetArray turn that status into Status_E and decode
 * the reply payload. Sends are serialized on a static lock that all instances share, and a read
 * timeout or a closed peer drops the connection, so Connect must be called again before further
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.Timers;
using System.Windows;
using EvneDor;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace EvneDor
{
    /// <summary>
    /// Client for one motion controller reached over a socket. The connection fields and the
    /// response event belong to each instance. The connect result, the connect event and the send
    /// lock are static, so every TCP object in the process shares them.
    /// </summary>
    public class TCP
    {
        /// <summary>
        /// Hidden from the debugger's variable windows, as is portNumber below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string ipAddress;

        /// <summary>
        /// A ushort, so any port kept here lies in 0..65535.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ushort portNumber;

        /// <summary>
        /// Null while not connected. A failed Connect, DisConnect, and each read timeout or
        /// closed-peer read in ReceiveAll leave it null, and in that state SendCommand returns
        /// NET_CONNECT_ERROR without using it.
        /// </summary>
        private Socket socket;

        /// <summary>
        /// Assigned only in the static constructor, which sets it to 8. Being static readonly, it
        /// cannot change after that.
        /// </summary>
        private static readonly ushort headerSize;

        /// <summary>
        /// Assigned only in the static constructor, which sets it to 0.
        /// </summary>
        private static readonly ushort headerOffset;

        /// <summary>
        /// Assigned only in the static constructor, which sets it to 10. It is shared by every
        /// instance.
        /// </summary>
        private static readonly ushort maxRetries;

        /// <summary>
        /// Fixed at eight entries, so valid indices are 0..7. Every entry starts at 0.0. Code that
        /// indexes it by axis must keep axis numbers inside that range.
        /// </summary>
        public double[] offset = new double[8];

        /// <summary>
        /// A plain public field rather than a property. Any caller can write it, and nothing else
        /// is notified when it changes.
        /// </summary>
        public bool connected;

        /// <summary>
        /// A plain public bool, readable and writable from any thread without a lock.
        /// </summary>
        public bool CollectThreadRuning;

        /// <summary>
        /// Static, so one flag serves every instance. Two TCP objects connecting at the same time
        /// would read and write the same value.
        /// </summary>
        private static bool connectSucceeded;

        /// <summary>
        /// Static like connectSucceeded. It holds one exception for the whole process, not one per
        /// connection.
        /// </summary>
        private static Exception connectException;

        /// <summary>
        /// One event shared by every instance. A ManualResetEvent stays signaled after Set until
        /// Reset is called, so it must be reset before each new wait. Otherwise a later wait
        /// returns at once.
        /// </summary>
        private static ManualResetEvent connectDone;

        /// <summary>
        /// A single lock object for all instances. Anything locked on it is serialized across every
        /// controller connection in the process, not just within one.
        /// </summary>
        private static object sendLock;

        /// <summary>
        /// Created per instance, so a fresh SystemPara exists before GetSystemInfo ever runs.
        /// </summary>
        public SystemPara SysInfo = new SystemPara();

        /// <summary>
        /// Eight entries, the same length as offset, so the two arrays can be indexed by the same
        /// 0..7 range.
        /// </summary>
        public CompensationType[] compensateTypes = new CompensationType[8];

        /// <summary>
        /// Created unsignaled and owned by this instance, unlike the static connectDone.
        /// </summary>
        private ManualResetEvent responseEvent = new ManualResetEvent(false);

        /// <summary>
        /// A field initializer, so it runs before the static constructor body. It is therefore in
        /// place before sendLock is assigned and before any instance exists.
        /// </summary>
        private static object receiveLock = new object();

        /// <summary>
        /// Private. Callers outside this class only see IP, which has no setter.
        /// </summary>
        private string Address
        {
            [DebuggerHidden]
            get
            {
                return ipAddress;
            }
            [DebuggerHidden]
            set
            {
                ipAddress = value;
            }
        }

        /// <summary>
        /// Read-only from outside. The address is fixed by the constructor.
        /// </summary>
        public string IP
        {
            [DebuggerHidden]
            get
            {
                return Address;
            }
        }

        /// <summary>
        /// Private and typed ushort, which matches portNumber's 0..65535 range.
        /// </summary>
        private ushort Port
        {
            [DebuggerHidden]
            get
            {
                return portNumber;
            }
            [DebuggerHidden]
            set
            {
                portNumber = value;
            }
        }

        /// <summary>
        /// The port arrives as a string, while the stored port is a ushort. Only text that converts
        /// to a whole number in 0..65535 can end up in it.
        /// </summary>
        [DebuggerHidden]
        public TCP(string ip, string port)
        {
            // The address is only stored here. IPAddress.Parse checks it later in Connect, where a
            // malformed string ends as a logged failure rather than an exception.
            Address = ip;
            // Convert.ToUInt16 throws FormatException for non-numeric text and OverflowException
            // outside 0..65535, so a bad port fails the constructor. A null string converts to 0.
            Port = Convert.ToUInt16(port);
        }

        /// <summary>
        /// Opens the connection with a 3000 ms limit and records the outcome in connected, which
        /// SendCommand checks before every command. It returns false instead of throwing: a bad
        /// address or a failed connect is caught and logged, and socket is left null.
        /// </summary>
        [DebuggerHidden]
        public bool Connect()
        {
            try
            {
                // IPAddress.Parse throws for a malformed address, and the catch below treats that
                // like any other connect failure.
                socket = ConnectWithTimeout(new IPEndPoint(IPAddress.Parse(Address), Port), 3000);
            }
            catch (Exception ex)
            {
                // Stored in the shared field so the log line below reports it the same way as a
                // failure recorded inside ConnectWithTimeout.
                connectException = ex;
                socket = null;
            }
            connected = socket != null;
            if (!connected)
            {
                // The ?. guard keeps the log line from throwing when no exception object was
                // stored.
                Logs.ErrorLog("Connect " + Address + ":" + Port + " failed: " + connectException?.Message);
            }
            return connected;
        }

        /// <summary>
        /// Returns a Socket rather than a bool. A null return and a live socket are the two
        /// outcomes callers must tell apart.
        /// </summary>
        [DebuggerHidden]
        private Socket ConnectWithTimeout(IPEndPoint endPoint, int timeout)
        {
            Socket client = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            // The event is manual-reset, so it must be cleared before waiting. A Set left from an
            // earlier attempt, including a callback that finished after that attempt gave up,
            // would otherwise make WaitOne return at once.
            connectDone.Reset();
            // Cleared together with connectException so the checks below reflect only this
            // attempt's callback.
            connectSucceeded = false;
            connectException = null;
            // BeginConnect returns at once. OnConnectCallback runs later on a pool thread,
            // completes the connect and signals connectDone. The socket travels as the state
            // object so the callback can call EndConnect on it.
            client.BeginConnect(endPoint, OnConnectCallback, client);
            // Either the wait ran out or the callback reported failure. Example: with timeout 3000
            // and no answer, WaitOne returns false after 3 s, and the socket is closed and
            // discarded.
            if (!connectDone.WaitOne(timeout) || !connectSucceeded)
            {
                // ??= keeps an exception the callback already stored. It falls back to a
                // TimeoutException only when none was recorded, which happens when the wait
                // expired first.
                connectException ??= new TimeoutException("no answer within " + timeout + " ms");
                // Closing abandons the pending connect. Its callback may still run afterwards,
                // which is why connectDone is reset at the start of every attempt.
                client.Close();
                return null;
            }
            // NoDelay turns off Nagle's algorithm, so each small command frame goes out
            // immediately instead of being held back to be coalesced.
            client.NoDelay = true;
            return client;
        }

        /// <summary>
        /// Matches the AsyncCallback signature, so it runs on a thread-pool thread, not on the
        /// caller's thread.
        /// </summary>
        [DebuggerHidden]
        private void OnConnectCallback(IAsyncResult result)
        {
            try
            {
                ((Socket)result.AsyncState).EndConnect(result);
                // EndConnect throws on a refused or failed connect, so reaching this line means
                // the socket is connected.
                connectSucceeded = true;
            }
            catch (Exception ex)
            {
                connectException = ex;
                connectSucceeded = false;
            }
            // Set runs on both paths, so the waiting ConnectWithTimeout learns of a failure
            // without having to run out its timeout.
            connectDone.Set();
        }

        /// <summary>
        /// Closes and forgets the socket and clears connected. With socket already null, it only
        /// clears the flag. ReceiveAll calls it on a read timeout or a closed peer, so after such a
        /// failure every command returns NET_CONNECT_ERROR until Connect is called again.
        /// </summary>
        [DebuggerHidden]
        public void DisConnect()
        {
            socket?.Close();
            socket = null;
            connected = false;
        }

        /// <summary>
        /// Returns an int rather than a Status_E. response is passed by ref, so the callee may
        /// replace the array instead of filling the caller's buffer.
        /// </summary>
        [DebuggerHidden]
        private int SendCommand(int code, byte[] data, List<byte[]> packets, ref byte[] response)
        {
            // sendLock is static and Monitor locks are reentrant, so GetResponseLong can hold it
            // and still call this method. Holding it keeps each outgoing frame paired with its own
            // reply across threads.
            lock (sendLock)
            {
                if (!connected || socket == null)
                {
                    // Returned before any I/O, so response stays as the caller passed it.
                    return (int)Status_E.NET_CONNECT_ERROR;
                }
                int status = (int)Status_E.STATUS_OK;
                // With packets null, the single data payload is sent. With a list, each packet
                // goes out as its own frame under the same code and must be answered before the
                // next one. Example: three compensation packets make three frames and three
                // replies.
                foreach (byte[] packet in packets ?? new List<byte[]> { data })
                {
                    // A null payload becomes empty, which gives a header-only frame whose length
                    // field is 0.
                    byte[] payload = packet ?? new byte[0];
                    byte[] frame = new byte[headerSize + payload.Length];
                    // First header word: CombineWords(0, code) places the code in the high 16
                    // bits, and ConvertUInt puts it in network order. Example: code 0x0101 gives
                    // 0x01010000, and on a little-endian host the frame starts 01 01 00 00.
                    BitConverter.GetBytes(ConvertUInt(CombineWords(0, (ushort)code))).CopyTo(frame, headerOffset);
                    // Second header word: the payload length in network order, so a 26-byte
                    // payload is announced as 00 00 00 1A.
                    BitConverter.GetBytes(ConvertUInt((uint)payload.Length)).CopyTo(frame, headerOffset + 4);
                    payload.CopyTo(frame, headerSize);
                    // response ends up holding the payload of the last reply that ReceiveFrame
                    // accepted.
                    status = Exchange(code, frame, ref response);
                    if (status != (int)Status_E.STATUS_OK)
                    {
                        Logs.ErrorLog("Command " + FormatCode(code) + " answered " + FormatCode(status) + ", sent " + BytesToHex(payload));
                        // The first failed packet stops the sequence. Later packets are not sent,
                        // and this status is returned.
                        break;
                    }
                }
                return status;
            }
        }

        /// <summary>
        /// Like SendCommand, it returns an int, and ret may be replaced through ref. Check the
        /// returned value before reading ret.
        /// </summary>
        [DebuggerHidden]
        public int GetResponseLong(int code, int nums, byte[] datas, ref byte[] ret)
        {
            lock (sendLock)
            {
                byte[] frame = null;
                List<byte> joined = new List<byte>();
                // The first piece comes from an ordinary command that sends datas. Its reply
                // payload is the first of nums pieces.
                int status = SendCommand(code, datas, null, ref frame);
                // n counts the pieces received so far. Example: nums 3 appends the first reply,
                // reads two more frames, then copies all three payloads into ret. A nums of 0 or 1
                // stops after the first reply.
                for (int n = 1; status == (int)Status_E.STATUS_OK; n++)
                {
                    joined.AddRange(frame);
                    if (n >= nums)
                    {
                        ret = joined.ToArray();
                        break;
                    }
                    // A null frame makes Exchange skip sending and only read the next reply frame,
                    // which must still carry the same code.
                    status = Exchange(code, null, ref frame);
                }
                // ret is assigned only when every piece arrived. On any failure it keeps its old
                // value, and the failing status is returned.
                return status;
            }
        }

        [DebuggerHidden]
        public Status_E GetSystemInfo(ref SystemPara retPara)
        {
            byte[] r = null;
            Status_E s = (Status_E)SendCommand(0x0101, null, null, ref r);
            if (s == Status_E.STATUS_OK)
            {
                // The reply is a 4-byte little-endian mask followed by UTF-8 text. Trailing zero
                // bytes are trimmed, and the text is split into lines at each newline.
                string[] texts = BytesToString(r, 4, r.Length - 4).Split('\n');
                // ReadUInt32 assembles the bytes low first, so 03 00 00 00 gives 3.
                SystemPara info = new SystemPara { AxisEnbale = ReadUInt32(r, 0, 4) };
                int n = 0;
                // Lines are assigned in turn to each string-typed property, in the order
                // GetProperties returns them, and other properties are skipped. Fewer lines than
                // string properties throws IndexOutOfRangeException, and extra lines are ignored.
                foreach (PropertyInfo property in typeof(SystemPara).GetProperties())
                {
                    if (property.PropertyType == typeof(string))
                    {
                        property.SetValue(info, texts[n++]);
                    }
                }
                // The caller's reference and the SysInfo field are replaced only after parsing
                // completes, so a failed command leaves both unchanged.
                retPara = info;
                SysInfo = info;
            }
            return s;
        }

        /// <summary>
        /// One of three SetJogMotionPara overloads. The compiler picks among them by the static
        /// type of the argument: JogDebugDataSet_Pos, JogDebugDataSet_Cur, or Pos plus a ref
        /// double.
        /// </summary>
        [DebuggerHidden]
        public Status_E SetJogMotionPara(JogDebugDataSet_Pos jog_set)
        {
            double cmd_time = 0;
            // A throwaway local fills the ref parameter, and the reported time is discarded.
            return SetJogMotionPara(jog_set, ref cmd_time);
        }

        /// <summary>
        /// Same argument type as the overload above. The extra ref double is the only thing that
        /// selects this version.
        /// </summary>
        [DebuggerHidden]
        public Status_E SetJogMotionPara(JogDebugDataSet_Pos jog_set, ref double cmd_time)
        {
            byte[] r = null;
            Status_E s = (Status_E)SendCommand(0x0300, PackPos(jog_set), null, ref r);
            if (s == Status_E.STATUS_OK)
            {
                // The first eight reply bytes are read as a double. cmd_time keeps its old value
                // when the status is not STATUS_OK.
                cmd_time = BitConverter.ToDouble(r, 0);
            }
            return s;
        }

        [DebuggerHidden]
        public Status_E SetVelMotionPara(JogDebugDataSet_Pos jog_set)
        {
            // Same payload layout as SetJogMotionPara with a JogDebugDataSet_Pos, sent under a
            // different command code.
            return Send(0x0302, PackPos(jog_set));
        }

        [DebuggerHidden]
        public Status_E SetJogMotionPara(JogDebugDataSet_Cur jog_set)
        {
            // A null enable_config is replaced by defaultEnableConfig, as in PackPos.
            return Send(0x0304, Pack(jog_set.collect_period, jog_set.CMD_current, jog_set.CMD_current_hold, jog_set.delay, jog_set.enable_config ?? defaultEnableConfig));
        }

        [DebuggerHidden]
        public Status_E SetJogMotionPara_Scan(JogDebugDataSet_Scan jog_set)
        {
            // The four target coordinates are gathered into one array and packed in x, y, z, u
            // order, between collect_period and the motion parameters.
            return Send(0x0306, Pack(jog_set.collect_period, new[] { jog_set.target_location_x, jog_set.target_location_y, jog_set.target_location_z, jog_set.target_location_u }, jog_set.motion_vel, jog_set.motion_acc, jog_set.motion_jerk, jog_set.motion_delay, jog_set.deflection, jog_set.enable_config ?? defaultEnableConfig));
        }

        [DebuggerHidden]
        public Status_E GetAxisMotionState(ushort axis, ref ushort state)
        {
            return Get(0x0308, Pack(axis), ref state);
        }

        [DebuggerHidden]
        public Status_E GetAxisMotionData(ushort axis, ref JogDataList jog_get)
        {
            byte[] head = null;
            byte[] data = null;
            // First step: the reply to this command describes the data that follows. It holds a
            // 2-byte frame count, then one 6-byte descriptor per channel.
            Status_E s = (Status_E)SendCommand(0x030A, Pack(axis), null, ref head);
            if (s == Status_E.STATUS_OK)
            {
                // Second step: the frame count read from head tells GetResponseLong how many reply
                // frames to join into data.
                s = (Status_E)GetResponseLong(0x030C, ReadInt32(head, 0, 2), Pack(axis), ref data);
            }
            if (s != Status_E.STATUS_OK)
            {
                return s;
            }
            JogDataList record = new JogDataList { DataList = new List<JogDataType>(), axis = axis };
            // at walks the descriptors from offset 2 in steps of 6, while from walks data in step
            // with them. Example: a 14-byte head has descriptors at 2 and 8. If their byte counts
            // are 40 and 12, channel one takes data[0..40) and channel two takes data[40..52).
            for (int at = 2, from = 0; at < head.Length; at += 6)
            {
                // Each channel: data_type, type_length, then the byte count of its samples.
                JogDataType channel = new JogDataType(head[at], head[at + 1]);
                int length = ReadInt32(head, at + 2, 4);
                // Type 4 channels keep their raw bytes. Every other type is decoded as UTF-8 text
                // with trailing zeros trimmed.
                if (channel.data_type == 4)
                {
                    channel.Add(data.AsSpan(from, length).ToArray());
                }
                else
                {
                    channel.Add(BytesToString(data, from, length));
                }
                record.DataList.Add(channel);
                from += length;
            }
            // jog_get is replaced only after every channel has been parsed.
            jog_get = record;
            return s;
        }

        /// <summary>
        /// Takes a list. The overload below takes a single ParaType.
        /// </summary>
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E SetSystemPara(List<ParaType> valueList)
        {
            uint checkSum = 0;
            byte[] r = null;
            // Each parameter becomes its own packet, so the controller answers each one, and the
            // first error stops the ones after it.
            return (Status_E)SendCommand(0x0200, null, valueList.ConvertAll(p => BuildParaBytes(p, ref checkSum)), ref r);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E SetSystemPara(ParaType item)
        {
            // Wraps the single item in a list so both overloads share one send path.
            return SetSystemPara(new List<ParaType> { item });
        }

        /// <summary>
        /// Three GetSystemPara overloads differ only in the ref parameter: a List, an array, or a
        /// single value. Each lets the callee replace what the caller passed.
        /// </summary>
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E GetSystemPara(ref List<ParaType> valueList)
        {
            // Items are read one at a time in list order, and the first non-OK status stops the
            // loop. An empty list sends nothing and returns STATUS_OK.
            foreach (ParaType item in valueList)
            {
                ParaType value = item;
                Status_E s = GetSystemPara(ref value);
                if (s != Status_E.STATUS_OK)
                {
                    return s;
                }
            }
            return Status_E.STATUS_OK;
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E GetSystemPara(ref ParaType[] valueList)
        {
            // Copies the elements into a new list and hands it to the list overload.
            List<ParaType> list = new List<ParaType>(valueList);
            return GetSystemPara(ref list);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E GetSystemPara(ref ParaType value)
        {
            // The key is one 32-bit word with Index in the low half and DataType in the high half.
            // value.Values is replaced by the reply bytes only on STATUS_OK.
            return GetArray(0x0201, Pack(CombineWords(value.Index, value.DataType)), ref value.Values);
        }

        /// <summary>
        /// version is a uint, so it cannot be negative.
        /// </summary>
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E SaveSystemPara(List<ParaType> valueList, uint version)
        {
            uint checkSum = 0;
            List<byte> block = new List<byte>();
            // All parameters are serialized into one block and the byte sum runs across all of
            // them. SetSystemPara, by contrast, sends one packet per parameter.
            foreach (ParaType item in valueList)
            {
                block.AddRange(BuildParaBytes(item, ref checkSum));
            }
            // Payload order: version, count and checksum as 4 bytes each, then the block. Example:
            // two parameters of 8 bytes each give a 12-byte prefix and a 16-byte block, 28 bytes
            // in all.
            return Send(0x0204, Pack(version, (uint)valueList.Count, checkSum, block.ToArray()));
        }

        /// <summary>
        /// CheckSum is passed by ref so a running value can be carried across calls for several
        /// parameters. Start it at the intended initial value before the first call.
        /// </summary>
        [DebuggerHidden]
        private byte[] BuildParaBytes(ParaType tpPara, ref uint CheckSum)
        {
            // A null Values array is sent as a zero-length value.
            byte[] values = tpPara.Values ?? new byte[0];
            // Record layout: a 4-byte word of Index and DataType, a 2-byte length, then the value
            // bytes. Example: Index 5 and DataType 2 with a 2-byte value give 8 bytes, the first
            // four being 05 00 02 00.
            byte[] bytes = Pack(CombineWords(tpPara.Index, tpPara.DataType), (ushort)values.Length, values);
            foreach (byte b in bytes)
            {
                // uint addition wraps modulo 2^32 in the default unchecked context, so a large sum
                // wraps instead of throwing.
                CheckSum += b;
            }
            return bytes;
        }

        /// <summary>
        /// Argument order is low word first, then high word.
        /// </summary>
        [DebuggerHidden]
        private uint CombineWords(ushort low_prt, ushort high_prt)
        {
            // Example: CombineWords(0x0005, 0x0002) is 0x00020005.
            return low_prt | ShiftBits(high_prt, 16);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E GetAllSystemPara(ref List<ParaType> valueList)
        {
            byte[] r = null;
            Status_E s = (Status_E)SendCommand(0x0203, null, null, ref r);
            if (s != Status_E.STATUS_OK)
            {
                return s;
            }
            List<ParaType> list = new List<ParaType>();
            // Records are laid out as BuildParaBytes writes them. The step is 6 plus the value
            // length of the record just added, so list is never empty when the step is computed.
            // An empty reply yields an empty list.
            for (int at = 0; at < r.Length; at += 6 + list[list.Count - 1].Values.Length)
            {
                // The low 16 bits give Index and the high 16 bits, shifted down, give DataType.
                // The 2-byte value length follows at at + 4.
                uint word = ReadUInt32(r, at, 4);
                list.Add(new ParaType((ushort)word, (ushort)ShiftBits(word, -16)) { Values = r.AsSpan(at + 6, ReadInt32(r, at + 4, 2)).ToArray() });
            }
            valueList = list;
            return s;
        }

        /// <summary>
        /// start and count are both ushort, so each lies in 0..65535.
        /// </summary>
        [DebuggerHidden]
        public Status_E StopMotion(ushort start, ushort count)
        {
            // start and count go out as two 16-bit values, 4 bytes in all.
            return Send(0x030E, Pack(start, count));
        }

        [DebuggerHidden]
        public Status_E StartHomeMotion(ushort axis)
        {
            return Send(0x0310, Pack(axis));
        }

        [DebuggerHidden]
        public Status_E GetAxisHomeState(ushort axis, ref ushort state)
        {
            return Get(0x0312, Pack(axis), ref state);
        }

        [DebuggerHidden]
        public Status_E GetAxisMotionPara(ushort axis, ushort count, ref AxisMotionPara AxisParas)
        {
            List<ushort> axes = new List<ushort>();
            // Builds consecutive axis numbers: axis 2 with count 3 asks for 2, 3 and 4. The sum is
            // cast to ushort, so numbers past 65535 wrap to 0, and a count of 0 sends an empty
            // key.
            for (int n = 0; n < count; n++)
            {
                axes.Add((ushort)(axis + n));
            }
            return GetAxisMotionPara(axes, ref AxisParas);
        }

        [DebuggerHidden]
        public Status_E GetAxisMotionPara(List<ushort> axes, ref AxisMotionPara AxisParas)
        {
            double[] values = null;
            // The axis list is packed as consecutive 16-bit values.
            Status_E s = GetArray(0x0314, Pack(axes.ToArray()), ref values);
            if (s == Status_E.STATUS_OK)
            {
                // Only the first three doubles are used, however many the reply holds, and a reply
                // under 24 bytes throws IndexOutOfRangeException.
                AxisParas = new AxisMotionPara { MaxVel = values[0], MaxAcc = values[1], MaxJerk = values[2] };
            }
            return s;
        }

        [DebuggerHidden]
        public Status_E ReBoot()
        {
            // Like every command here, it waits for a reply frame. If none arrives, ReceiveAll
            // gives up after about 3 s and disconnects.
            return Send(0x0104, null);
        }

        [DebuggerHidden]
        public Status_E ServoCtrl(int servostate)
        {
            // servostate is an int and is packed as 4 bytes, unlike the 16-bit axis arguments
            // elsewhere.
            return Send(0x0316, Pack(servostate));
        }

        [Description("获取坐标系实时状态")]
        [DebuggerHidden]
        public Status_E GetCrdCurrentStatus()
        {
            ushort state = 0;
            Status_E s = Get(0x0318, null, ref state);
            // On success the value returned is the controller's 16-bit state cast to Status_E, not
            // STATUS_OK. Only a transport or command failure returns that failure status itself.
            return s == Status_E.STATUS_OK ? (Status_E)state : s;
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E ResetSystemPara()
        {
            return Send(0x0206, null);
        }

        [DebuggerHidden]
        public Status_E PrintSystemInfo(ref string retstr)
        {
            SystemPara info = null;
            Status_E s = GetSystemInfo(ref info);
            if (s == Status_E.STATUS_OK)
            {
                // One line per public property of SystemPara, written as the name, a colon and the
                // value. Null values print as empty text.
                retstr = string.Join(Environment.NewLine, typeof(SystemPara).GetProperties().Select(p => p.Name + ": " + p.GetValue(info)));
            }
            return s;
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E SetCompensationData(List<CompensationData> compensate_data, ushort clearOffset)
        {
            // Prefix: clearOffset and the number of tables, as two 16-bit values.
            List<byte> block = new List<byte>(Pack(clearOffset, (ushort)compensate_data.Count));
            foreach (CompensationData table in compensate_data)
            {
                // Each table starts with its type and its point count. The count is cast to
                // ushort, so more than 65535 points would wrap.
                block.AddRange(Pack(table.data_type, (ushort)table.datas.Count));
                foreach (ErrorModel point in table.datas)
                {
                    // Then each point as distance followed by err, which GetCompensationData reads
                    // back as two doubles.
                    block.AddRange(Pack(point.distance, point.err));
                }
            }
            byte[] r = null;
            // The whole block is cut into numbered, CRC-checked packets, and each one is answered
            // before the next goes out.
            return (Status_E)SendCommand(0x0900, null, Packets(block.ToArray()), ref r);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E GetCompensationData(ref List<CompensationData> compensate_data, ref ushort clearOffset)
        {
            byte[] head = null;
            byte[] data = null;
            // As in GetAxisMotionData, the first reply says how many frames follow, and its first
            // two bytes hold that count.
            Status_E s = (Status_E)SendCommand(0x0903, null, null, ref head);
            if (s == Status_E.STATUS_OK)
            {
                s = (Status_E)GetResponseLong(0x0901, BitConverter.ToUInt16(head, 0), null, ref data);
            }
            if (s != Status_E.STATUS_OK)
            {
                return s;
            }
            // BinaryReader reads little-endian, matching the layout SetCompensationData packs. A
            // reply shorter than its counts claim throws EndOfStreamException.
            BinaryReader reader = new BinaryReader(new MemoryStream(data));
            clearOffset = reader.ReadUInt16();
            List<CompensationData> tables = new List<CompensationData>();
            // Each loop runs until its list holds the count read just before it, so a count of 0
            // leaves a table, or the whole list, empty.
            for (int count = reader.ReadUInt16(); tables.Count < count; )
            {
                CompensationData table = new CompensationData((CompensationType)reader.ReadUInt16());
                for (int points = reader.ReadUInt16(); table.datas.Count < points; )
                {
                    table.datas.Add(new ErrorModel { distance = reader.ReadDouble(), err = reader.ReadDouble() });
                }
                tables.Add(table);
            }
            compensate_data = tables;
            return s;
        }

        /// <summary>
        /// Returns an int, not a Status_E, as Download_DSP_APP does. Its result cannot be compared
        /// with Status_E members without a cast.
        /// </summary>
        [DebuggerHidden]
        public int Download_BootLoader(string file_dir)
        {
            // Only the command code differs from Download_DSP_APP.
            return Download(0x0904, file_dir);
        }

        [DebuggerHidden]
        public int Download_DSP_APP(string file_dir)
        {
            return Download(0x0906, file_dir);
        }

        [DebuggerHidden]
        [Description("下载配置信息到运动控制器")]
        public Status_E LH_LoadSysConfig(string file_path)
        {
            List<ParaType> list = new List<ParaType>();
            try
            {
                // The whole file is parsed before anything is sent. One malformed line, including
                // a blank one, aborts the load with STATUS_ERROR, and the controller receives
                // nothing.
                foreach (string line in File.ReadAllLines(file_path))
                {
                    string[] columns = line.Split('\t');
                    // The columns are index, data type and value text, separated by tabs, as
                    // LH_ReadSysConfig writes them.
                    ParaType item = new ParaType(ushort.Parse(columns[0]), ushort.Parse(columns[1]));
                    item.Values = TextToValue((ConfigDataType)item.DataType, columns[2]);
                    list.Add(item);
                }
            }
            catch (Exception ex)
            {
                Logs.ErrorLog("LH_LoadSysConfig " + file_path + ": " + ex.Message);
                return Status_E.STATUS_ERROR;
            }
            // Sent one packet per parameter, so a failure partway through leaves the earlier
            // parameters already applied.
            return SetSystemPara(list);
        }

        [Description("回读配置")]
        [DebuggerHidden]
        public Status_E LH_ReadSysConfig(string file_path)
        {
            List<ParaType> list = null;
            Status_E s = GetAllSystemPara(ref list);
            if (s != Status_E.STATUS_OK)
            {
                return s;
            }
            try
            {
                // One tab-separated line per parameter, with index and type as decimal numbers, so
                // LH_LoadSysConfig can read the file back.
                File.WriteAllLines(file_path, list.ConvertAll(p => p.Index + "\t" + p.DataType + "\t" + ValueToText((ConfigDataType)p.DataType, p.Values)));
            }
            catch (Exception ex)
            {
                Logs.ErrorLog("LH_ReadSysConfig " + file_path + ": " + ex.Message);
                return Status_E.STATUS_ERROR;
            }
            return s;
        }

        [Description("轴使能打开")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_AxisEnable(ushort axis)
        {
            return Send(0x0400, Pack(axis));
        }

        [Description("轴使能关闭")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_AxisDisable(ushort axis)
        {
            return Send(0x0402, Pack(axis));
        }

        [Description("控制相应轴限位信号使能打开")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_LmtsEnable(ushort axis, LimitType_E LimitType)
        {
            return Send(0x0404, Pack(axis, LimitType));
        }

        [Description("控制相应轴限位信号使能关闭")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_LmtsDisable(ushort axis, LimitType_E LimitType)
        {
            return Send(0x0406, Pack(axis, LimitType));
        }

        [Description("设置运动控制器各轴限位开关有效电平")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_LmtSns(ushort axis, LimitType_E LimitType, IoSense_E eIoSense)
        {
            return Send(0x0408, Pack(axis, LimitType, eIoSense));
        }

        [Description("设置运动控制器Home输入开关的有效电平")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_HomeInputSns(ushort axis, IoSense_E eIoSense)
        {
            return Send(0x040A, Pack(axis, eIoSense));
        }

        [Description("设置控制轴的编码器当量变换值")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetEncScale(ushort axis, double dfScale)
        {
            return Send(0x040C, Pack(axis, dfScale));
        }

        [Description("设置控制轴的脉冲当量变换值")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetPulseScale(ushort axis, double dfScale)
        {
            return Send(0x040E, Pack(axis, dfScale));
        }

        [CLSCompliant(false)]
        [Description("设置输出控制通道")]
        [DebuggerHidden]
        public Status_E LH_SetCtrlMode(ushort axis, CtrlTypeMode_E eCtrlTypeMode)
        {
            return Send(0x0410, Pack(axis, eCtrlTypeMode));
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("设置脉冲输出通道的脉冲输出模式")]
        public Status_E LH_SetPulseMode(ushort axis, PulseType_E ePulseType)
        {
            return Send(0x0412, Pack(axis, ePulseType));
        }

        [Description("设置轴的计数方式")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetCountSrc(ushort axis, SrcSwitch_E eSrcSwitch)
        {
            return Send(0x0414, Pack(axis, eSrcSwitch));
        }

        [Description("设置轴脉冲输出是否反相")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetPulseOpp(ushort axis, PulseDirOpp_E ePulseDirOpp)
        {
            return Send(0x0416, Pack(axis, ePulseDirOpp));
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("设置轴编码器的计数方向")]
        public Status_E LH_SetEncSns(ushort axis, EncDirOpp_E eEncDirOpp)
        {
            return Send(0x0418, Pack(axis, eEncDirOpp));
        }

        [Description("设置轴编码器的倍频方式")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetEncScaleType(ushort axis, EncScaleType_E eEncScaleType)
        {
            return Send(0x041A, Pack(axis, eEncScaleType));
        }

        [Description("设置轴位置误差报警范围")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetPosErrAlarmScope(ushort axis, float fError)
        {
            // A float goes through FloatToBytes as 4 bytes, so the payload is 6 bytes.
            return Send(0x0420, Pack(axis, fError));
        }

        [Description("获取轴位置误差报警范围")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetPosErrAlarmScope(ushort axis, ref float fError)
        {
            // The first four reply bytes are read as the float.
            return Get(0x0421, Pack(axis), ref fError);
        }

        [Description("设置轴位置误差警告范围")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetPosErrWarnScope(ushort axis, float fError)
        {
            return Send(0x0422, Pack(axis, fError));
        }

        [Description("获取轴位置误差警告范围")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetPosErrWarnScope(ushort axis, ref float fError)
        {
            return Get(0x0423, Pack(axis), ref fError);
        }

        [Description("设置轴位置误差跟踪窗口值")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetPosFollowValue(ushort axis, float fError)
        {
            return Send(0x0424, Pack(axis, fError));
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("获取轴位置误差跟踪窗口值")]
        public Status_E LH_GetPosFollowValue(ushort axis, ref float fError)
        {
            return Get(0x0425, Pack(axis), ref fError);
        }

        [DebuggerHidden]
        [Description("设置轴速度误差跟踪窗口值")]
        [CLSCompliant(false)]
        public Status_E LH_SetVelFollowValue(ushort axis, float fError)
        {
            return Send(0x0426, Pack(axis, fError));
        }

        [Description("获取轴速度误差跟踪窗口值")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetVelFollowValue(ushort axis, ref float fError)
        {
            return Get(0x0427, Pack(axis), ref fError);
        }

        [DebuggerHidden]
        [Description("设置坐标系规划器软件停止减速度")]
        [CLSCompliant(false)]
        public Status_E LH_SetProfStopDec(double decAbruptStop)
        {
            return Send(0x0430, Pack(decAbruptStop));
        }

        [DebuggerHidden]
        [Description("读取坐标系规划器软件停止减速度")]
        [CLSCompliant(false)]
        public Status_E LH_GetProfStopDec(ref double decAbruptStop)
        {
            return Get(0x0431, null, ref decAbruptStop);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("设置单轴软件停止减速度")]
        public Status_E LH_SetAxisStopDec(ushort axis, double decAbruptStop)
        {
            return Send(0x0432, Pack(axis, decAbruptStop));
        }

        [Description("读取单轴软件停止减速度")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetAxisStopDec(ushort axis, ref double decAbruptStop)
        {
            return Get(0x0433, Pack(axis), ref decAbruptStop);
        }

        [DebuggerHidden]
        [Description("设置运动控制器数字量输入的有效电平")]
        [CLSCompliant(false)]
        public Status_E LH_SetGpiSns(ushort Ionum, uint senseMask)
        {
            // Ionum as 2 bytes, then the mask as 4.
            return Send(0x041C, Pack(Ionum, senseMask));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("获取运动控制器数字量输入的有效电平")]
        public Status_E LH_GetGpiSns(ushort Ionum, ref uint senseMask)
        {
            return Get(0x041D, Pack(Ionum), ref senseMask);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("设置轴电流环Adc滤波时间（us）")]
        public Status_E LH_SetEleLoopAdcFilter(ushort axis, ushort FilterTimer)
        {
            return Send(0x0428, Pack(axis, FilterTimer));
        }

        [DebuggerHidden]
        [Description("读取轴电流环Adc滤波时间（us）")]
        [CLSCompliant(false)]
        public Status_E LH_GetEleLoopAdcFilter(ushort axis, ref ushort FilterTimer)
        {
            return Get(0x0429, Pack(axis), ref FilterTimer);
        }

        [DebuggerHidden]
        [Description("设置轴速度环Adc滤波时间（us）")]
        [CLSCompliant(false)]
        public Status_E LH_SetVelLoopAdcFilter(ushort axis, ushort FilterTimer)
        {
            return Send(0x042A, Pack(axis, FilterTimer));
        }

        [Description("读取轴速度环Adc滤波时间（us）")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetVelLoopAdcFilter(ushort axis, ref ushort FilterTimer)
        {
            return Get(0x042B, Pack(axis), ref FilterTimer);
        }

        [Description("设置通用Adc滤波时间参数（us）")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetGpAdcFilter(ushort adc, ushort FilterTimerUs)
        {
            return Send(0x042C, Pack(adc, FilterTimerUs));
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("获取通用Adc滤波时间参数（us）")]
        public Status_E LH_GetGpAdcFilter(ushort adc, ref ushort FilterTimerUs)
        {
            return Get(0x042D, Pack(adc), ref FilterTimerUs);
        }

        [Description("设置轴软限位使能")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetSoftLimitEnable(ushort axis, LimitType_E eLimitType)
        {
            return Send(0x0438, Pack(axis, eLimitType));
        }

        [Description("设置轴软限位不使能")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetSoftLimitDisable(ushort axis, LimitType_E eLimitType)
        {
            return Send(0x043A, Pack(axis, eLimitType));
        }

        [Description("设置轴软限位坐标位置（mm）")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetSoftLimitPos(ushort axis, LimitType_E eLimitType, double dfLimitPosMm)
        {
            // Both is split into two commands, Positive then Negative, with the same position. A
            // failure on the first skips the second.
            if (eLimitType == LimitType_E.Both)
            {
                Status_E s = LH_SetSoftLimitPos(axis, LimitType_E.Positive, dfLimitPosMm);
                return s != Status_E.STATUS_OK ? s : LH_SetSoftLimitPos(axis, LimitType_E.Negative, dfLimitPosMm);
            }
            // Payload: axis, the limit type as 16 bits, then the position as a double, 12 bytes.
            return Send(0x043C, Pack(axis, eLimitType, dfLimitPosMm));
        }

        /// <summary>
        /// The result comes back through a ref array, even though only one LimitType_E is passed
        /// in.
        /// </summary>
        [Description("获取轴软限位坐标位置（mm）")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetSoftLimitPos(ushort axis, LimitType_E eLimitType, ref double[] dfLimitPosMm)
        {
            // Both asks twice, using the limit type values 0 and 1 in turn, and fills a
            // two-element array in that order. Any other type asks once.
            double[] limits = new double[eLimitType == LimitType_E.Both ? 2 : 1];
            for (int n = 0; n < limits.Length; n++)
            {
                Status_E s = Get(0x043D, Pack(axis, eLimitType == LimitType_E.Both ? (LimitType_E)n : eLimitType), ref limits[n]);
                if (s != Status_E.STATUS_OK)
                {
                    return s;
                }
            }
            // The caller's array is replaced only when every read succeeded.
            dfLimitPosMm = limits;
            return Status_E.STATUS_OK;
        }

        [DebuggerHidden]
        [Description("清零对应轴计数")]
        [CLSCompliant(false)]
        public Status_E LH_ZeroPos(ushort axis)
        {
            return Send(0x0440, Pack(axis));
        }

        [CLSCompliant(false)]
        [Description("读取轴状态")]
        [DebuggerHidden]
        public Status_E LH_GetAxisSts(ushort axis, ref AxisStatus_U tpAxisStatus)
        {
            uint flags = 0;
            Status_E s = Get(0x0441, Pack(axis), ref flags);
            if (s == Status_E.STATUS_OK)
            {
                // One bit a flag, bit 0 for the first field of AxisStatus_U.
                AxisStatus_U status = new AxisStatus_U();
                // Bits map to fields in the order GetFields returns them.
                FieldInfo[] fields = typeof(AxisStatus_U).GetFields();
                for (int n = 0; n < fields.Length; n++)
                {
                    // Example: flags 5, binary 101, sets the first and third fields to true and
                    // every other field to false.
                    fields[n].SetValue(status, (flags & ShiftBits(1, n)) != 0);
                }
                tpAxisStatus = status;
            }
            return s;
        }

        [Description("清除驱动器报警标志、跟随误差越限标志、限位触发标志")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_ClrAxisSts(ushort axis, AxisStatus_U tAxisStatus)
        {
            uint flags = 0;
            FieldInfo[] fields = typeof(AxisStatus_U).GetFields();
            for (int n = 0; n < fields.Length; n++)
            {
                // The reverse of LH_GetAxisSts: each true field sets its own bit. Passing a status
                // read earlier therefore names exactly the flags that were set.
                flags |= (bool)fields[n].GetValue(tAxisStatus) ? ShiftBits(1, n) : 0;
            }
            return Send(0x0442, Pack(axis, flags));
        }

        [Description("设置轴运动模式")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetAxisMode(ushort axis, AxisExeMode_E eAxisExeMode)
        {
            return Send(0x0444, Pack(axis, eAxisExeMode));
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("读取轴运动模式")]
        public Status_E LH_GetAxisMode(ushort axis, ref AxisExeMode_E eAxisExeMode)
        {
            ushort mode = 0;
            Status_E s = Get(0x0445, Pack(axis), ref mode);
            if (s == Status_E.STATUS_OK)
            {
                // Any 16-bit value from the reply is cast straight to the enum.
                eAxisExeMode = (AxisExeMode_E)mode;
            }
            return s;
        }

        /// <summary>
        /// count defaults to 1 when omitted. dfpPos is passed by ref, so the array the caller holds
        /// afterwards may be a different one.
        /// </summary>
        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("读取 profile规划位置(mm)")]
        public Status_E LH_GetAxisPrfPos(ushort axisIndex, ref double[] dfpPos, ushort count = 1)
        {
            // The key is the first axis and a count. The reply's doubles fill dfpPos, however many
            // it holds.
            return GetArray(0x0447, Pack(axisIndex, count), ref dfpPos);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("读取 profile规划速度(mm/s)")]
        public Status_E LH_GetAxisPrfVel(ushort axisIndex, ref double[] dfpVel, ushort count = 1)
        {
            return GetArray(0x0449, Pack(axisIndex, count), ref dfpVel);
        }

        [Description("读取 profile规划速度(mm/s2)")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetAxisPrfAcc(ushort axisIndex, ref double[] dfpAcc, ushort count = 1)
        {
            return GetArray(0x044B, Pack(axisIndex, count), ref dfpAcc);
        }

        /// <summary>
        /// count defaults to 1, the same as LH_EMGStop. Omitting it gives a call with a single
        /// count.
        /// </summary>
        [CLSCompliant(false)]
        [Description("停止一个或多轴的规划运动")]
        [DebuggerHidden]
        public Status_E LH_AxisStop(ushort axisIndex, ushort count = 1)
        {
            return Send(0x0434, Pack(axisIndex, count));
        }

        [DebuggerHidden]
        [Description("停止一个或多轴的运动(不带加减速)")]
        [CLSCompliant(false)]
        public Status_E LH_EMGStop(ushort axisIndex, ushort count = 1)
        {
            return Send(0x0436, Pack(axisIndex, count));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("设置轴为点位运动模式")]
        public Status_E LH_SetTrapMode(ushort axis)
        {
            return Send(0x0500, Pack(axis));
        }

        [Description("设置点位运动模式下的运动参数")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetTrapPrm(ushort axis, TrapPrm_T tTrapPrm)
        {
            // Payload: a 16-bit axis, then three doubles, 26 bytes.
            return Send(0x0502, Pack(axis, tTrapPrm.dfVel, tTrapPrm.dfAcc, tTrapPrm.dfSmoothTimerMs));
        }

        [Description("获取点位运动模式下的运动参数")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetTrapPrm(ushort axis, ref TrapPrm_T tpTrapPrm)
        {
            double[] values = null;
            Status_E s = GetArray(0x0503, Pack(axis), ref values);
            if (s == Status_E.STATUS_OK)
            {
                // The three doubles are read in the order LH_SetTrapPrm sends them, and a reply
                // under 24 bytes throws.
                tpTrapPrm = new TrapPrm_T { dfVel = values[0], dfAcc = values[1], dfSmoothTimerMs = values[2] };
            }
            return s;
        }

        [Description("设置点动运动轴目标位置，可选相对或绝对位置")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetTrapPos(ushort axis, PosFlag_E ePosFlag, double dfPos)
        {
            // PosFlag_E is packed as 16 bits, so the payload is axis, flag and position, 12 bytes.
            return Send(0x0504, Pack(axis, ePosFlag, dfPos));
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("获取点动运动轴目标位置，只获取绝对位置")]
        public Status_E LH_GetTrapPos(ushort axis, ref double dfpPos)
        {
            return Get(0x0505, Pack(axis), ref dfpPos);
        }

        [Description("设置合成轴的目标速度")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetTrapVel(ushort axis, double dfVel)
        {
            return Send(0x0506, Pack(axis, dfVel));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("读取合成轴的目标速度")]
        public Status_E LH_GetTrapVel(ushort axis, ref double dfpVel)
        {
            return Get(0x0507, Pack(axis), ref dfpVel);
        }

        [DebuggerHidden]
        [Description("启动点位运动。需在系统空闲时设置，其他状态设置无效。")]
        [CLSCompliant(false)]
        public Status_E LH_StartTrapMove(ushort axis)
        {
            return Send(0x0508, Pack(axis));
        }

        [DebuggerHidden]
        [Description("设置指定轴为Jog运动模式")]
        [CLSCompliant(false)]
        public Status_E LH_SetJogMode(ushort axis)
        {
            return Send(0x050A, Pack(axis));
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("设置Jog运动模式下的运动参数")]
        public Status_E LH_SetJogPrm(ushort axis, JogPrm_T tJogPrm)
        {
            return Send(0x050C, Pack(axis, tJogPrm.dfVel, tJogPrm.dfAcc, tJogPrm.dfSmoothTimerMs));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("获取Jog运动模式下的运动参数")]
        public Status_E LH_GetJogPrm(ushort axis, ref JogPrm_T tpJogPrm)
        {
            double[] values = null;
            Status_E s = GetArray(0x050D, Pack(axis), ref values);
            if (s == Status_E.STATUS_OK)
            {
                tpJogPrm = new JogPrm_T { dfVel = values[0], dfAcc = values[1], dfSmoothTimerMs = values[2] };
            }
            return s;
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("设置指定轴Jog运动目标速度(mm/s)")]
        public Status_E LH_SetJogVel(ushort axis, double dfVel)
        {
            return Send(0x050E, Pack(axis, dfVel));
        }

        [Description("获取指定轴Jog运动目标速度(mm/s)")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetJogVel(ushort axis, ref double dfVel)
        {
            return Get(0x050F, Pack(axis), ref dfVel);
        }

        [DebuggerHidden]
        [Description("设置对应轴Jog模式目标位置，相对或绝对位置")]
        [CLSCompliant(false)]
        public Status_E LH_SetJogPos(ushort axis, PosFlag_E ePosFlag, double dfPos)
        {
            return Send(0x0510, Pack(axis, ePosFlag, dfPos));
        }

        [CLSCompliant(false)]
        [Description("获取对应轴Jog模式目标位置，只获取绝对位置")]
        [DebuggerHidden]
        public Status_E LH_GetJogPos(ushort axis, ref double dfPos)
        {
            return Get(0x0511, Pack(axis), ref dfPos);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("启动轴Jog运动")]
        public Status_E LH_StartJogMove(ushort axis)
        {
            return Send(0x0512, Pack(axis));
        }

        [Description("设置对应轴的Home运动模式")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetHomeMode(ushort axis)
        {
            return Send(0x0514, Pack(axis));
        }

        [Description("设置对应轴的Home参数")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetHomePrm(ushort axis, HomePrm_T tHomePrm)
        {
            // The field order here fixes the wire layout. LH_GetHomePrm reads the reply in the
            // same order, so the two must change together.
            return Send(0x0516, Pack(axis, tHomePrm.eHomeMode, tHomePrm.eRunDir, tHomePrm.eIndexDir, tHomePrm.wRev, tHomePrm.dfHigVel, tHomePrm.dfLowVel, tHomePrm.dfMaxAcc, tHomePrm.dfOffsetMm, tHomePrm.dfSearchHomeDisMm, tHomePrm.dfSearchIndexDisMm, tHomePrm.dfEscapeDisMm));
        }

        [Description("获取对应轴的Home参数")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetHomePrm(ushort axis, ref HomePrm_T tHomePrm)
        {
            byte[] r = null;
            Status_E s = (Status_E)SendCommand(0x0517, Pack(axis), null, ref r);
            if (s == Status_E.STATUS_OK)
            {
                BinaryReader reader = new BinaryReader(new MemoryStream(r));
                // Three 16-bit values, one 32-bit value and seven doubles: 66 bytes expected, read
                // little-endian.
                tHomePrm = new HomePrm_T { eHomeMode = (HomeMode_E)reader.ReadUInt16(), eRunDir = (Dir_E)reader.ReadUInt16(), eIndexDir = (Dir_E)reader.ReadUInt16(), wRev = reader.ReadUInt32(), dfHigVel = reader.ReadDouble(), dfLowVel = reader.ReadDouble(), dfMaxAcc = reader.ReadDouble(), dfOffsetMm = reader.ReadDouble(), dfSearchHomeDisMm = reader.ReadDouble(), dfSearchIndexDisMm = reader.ReadDouble(), dfEscapeDisMm = reader.ReadDouble() };
            }
            return s;
        }

        /// <summary>
        /// Two Status_E values come out of this call: the return value and the one written to
        /// tpStatus. Keep them apart when checking results.
        /// </summary>
        [Description("获取对应轴的Home状态")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetHomeStatus(ushort axis, ref Status_E tpStatus)
        {
            ushort state = 0;
            Status_E s = Get(0x0519, Pack(axis), ref state);
            if (s == Status_E.STATUS_OK)
            {
                // The controller's 16-bit home state is cast to Status_E. tpStatus is left
                // unchanged when the call fails.
                tpStatus = (Status_E)state;
            }
            return s;
        }

        [CLSCompliant(false)]
        [Description("启动轴Home运动")]
        [DebuggerHidden]
        public Status_E LH_StartHomeMove(ushort axis)
        {
            return Send(0x051A, Pack(axis));
        }

        [DebuggerHidden]
        [Description("设置坐标系参数，确立坐标系映射，建立坐标系")]
        [CLSCompliant(false)]
        public Status_E LH_SetCrdPrm(CrdPrm_T tCrdPrm)
        {
            // Arrays in CrdPrm_T are packed element by element, so their lengths decide the
            // payload size. LH_GetCrdPrm reads them back by the same lengths.
            return Send(0x0600, Pack(tCrdPrm.uCrdIndex, tCrdPrm.uDimension, tCrdPrm.uSetOriginFlag, tCrdPrm.uProfileMap, tCrdPrm.uRev, tCrdPrm.dfSynVelMax, tCrdPrm.dfSynAccMax, tCrdPrm.dfJTMs, tCrdPrm.dfSetOriginPos));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("查询坐标系参数")]
        public Status_E LH_GetCrdPrm(ref CrdPrm_T tCrdPrm)
        {
            byte[] r = null;
            // Only uCrdIndex is sent. It is copied into the result because the reply starts
            // directly with the dimension.
            Status_E s = (Status_E)SendCommand(0x0601, Pack(tCrdPrm.uCrdIndex), null, ref r);
            if (s == Status_E.STATUS_OK)
            {
                BinaryReader reader = new BinaryReader(new MemoryStream(r));
                CrdPrm_T prm = new CrdPrm_T { uCrdIndex = tCrdPrm.uCrdIndex, uDimension = reader.ReadUInt16(), uSetOriginFlag = reader.ReadUInt16() };
                // Array lengths come from the arrays that a new CrdPrm_T holds, so the expected
                // reply size follows that type's definition.
                for (int n = 0; n < prm.uProfileMap.Length; n++)
                {
                    prm.uProfileMap[n] = reader.ReadUInt16();
                }
                // Only uRev[0] is read, after the profile map.
                prm.uRev[0] = reader.ReadUInt16();
                prm.dfSynVelMax = reader.ReadDouble();
                prm.dfSynAccMax = reader.ReadDouble();
                prm.dfJTMs = reader.ReadDouble();
                for (int n = 0; n < prm.dfSetOriginPos.Length; n++)
                {
                    prm.dfSetOriginPos[n] = reader.ReadDouble();
                }
                tCrdPrm = prm;
            }
            return s;
        }

        /// <summary>
        /// velEnd is optional and defaults to 0.0. Optional parameters must come last, so velEnd
        /// follows synAcc.
        /// </summary>
        [Description("平面二维直线插补")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_LnXY(PosFlag_E pos_e, double x, double y, double synVel, double synAcc, double velEnd = 0.0)
        {
            // Payload: the position flag and a 16-bit constant, 4 bytes, then x, y, speed,
            // acceleration and end speed as doubles, 44 bytes in all.
            return Send(0x0610, Pack(pos_e, (ushort)0x3, x, y, synVel, synAcc, velEnd));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("三维直线插补")]
        public Status_E LH_LnXYZ(PosFlag_E pos_e, double x, double y, double z, double synVel, double synAcc, double velEnd = 0.0)
        {
            return Send(0x0612, Pack(pos_e, (ushort)0x7, x, y, z, synVel, synAcc, velEnd));
        }

        /// <summary>
        /// Unlike LH_LnXY and LH_LnXYZ, this overload takes no PosFlag_E. Callers cannot choose
        /// relative or absolute here.
        /// </summary>
        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("四维直线插补")]
        public Status_E LH_LnXYZA(double x, double y, double z, double a, double synVel, double synAcc, double velEnd = 0.0)
        {
            // ABSOLUTE_POS is always sent, in the slot where LH_LnXYZ sends the caller's flag.
            return Send(0x0614, Pack(PosFlag_E.ABSOLUTE_POS, (ushort)0xF, x, y, z, a, synVel, synAcc, velEnd));
        }

        [Description("二维直线插补，且终点速度始终为 0")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_LnXYG0(double x, double y, double synVel, double synAcc)
        {
            // The end speed is fixed at 0.0, in the same payload slot LH_LnXY uses for velEnd.
            return Send(0x0616, Pack(PosFlag_E.ABSOLUTE_POS, (ushort)0x3, x, y, synVel, synAcc, 0.0));
        }

        [Description("三维直线插补，且终点速度始终为 0")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_LnXYZG0(double x, double y, double z, double synVel, double synAcc)
        {
            return Send(0x0618, Pack(PosFlag_E.ABSOLUTE_POS, (ushort)0x7, x, y, z, synVel, synAcc, 0.0));
        }

        [DebuggerHidden]
        [Description("四维直线插补，且终点速度始终为 0")]
        [CLSCompliant(false)]
        public Status_E LH_LnXYZAG0(double x, double y, double z, double a, double synVel, double synAcc)
        {
            return Send(0x061A, Pack(PosFlag_E.ABSOLUTE_POS, (ushort)0xF, x, y, z, a, synVel, synAcc, 0.0));
        }

        /// <summary>
        /// Takes the start point as well as the end point. The start passed in must agree with
        /// where the previous move left the axes.
        /// </summary>
        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("XY 平面圆弧插补。以终点位置和半径为输入参数。")]
        public Status_E LH_ArcXYR(double x_start, double y_start, double x_end, double y_end, double radius, CircleDir_E eCircleDir, double synVel, double synAcc, double velEnd = 0.0)
        {
            // The payload order differs from the parameter order. End point, speed, acceleration,
            // end speed, direction and radius come first, and the start point comes last.
            return Send(0x061C, Pack(PosFlag_E.ABSOLUTE_POS, (ushort)0x3, x_end, y_end, synVel, synAcc, velEnd, eCircleDir, radius, x_start, y_start));
        }

        [DebuggerHidden]
        [Description("XY 平面圆弧插补。使用圆心描述方法描述圆弧。")]
        [CLSCompliant(false)]
        public Status_E LH_ArcXYC(double x_start, double y_start, double x_end, double y_end, double xCenter, double yCenter, CircleDir_E eCircleDir, double synVel, double synAcc, double velEnd = 0.0)
        {
            // Same layout as LH_ArcXYR, with two centre coordinates in place of the radius, so
            // this payload is 8 bytes longer.
            return Send(0x061E, Pack(PosFlag_E.ABSOLUTE_POS, (ushort)0x3, x_end, y_end, synVel, synAcc, velEnd, eCircleDir, xCenter, yCenter, x_start, y_start));
        }

        [CLSCompliant(false)]
        [Description("YZ 平面圆弧插补。以终点位置和半径为输入参数。")]
        [DebuggerHidden]
        public Status_E LH_ArcYZR(double y_start, double z_start, double y_end, double z_end, double radius, CircleDir_E eCircleDir, double synVel, double synAcc, double velEnd = 0.0)
        {
            return Send(0x0620, Pack(PosFlag_E.ABSOLUTE_POS, (ushort)0x6, y_end, z_end, synVel, synAcc, velEnd, eCircleDir, radius, y_start, z_start));
        }

        [Description("YZ 平面圆弧插补。以终点位置和圆心位置为输入参数。")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_ArcYZC(double y_start, double z_start, double y_end, double z_end, double yCenter, double zCenter, CircleDir_E eCircleDir, double synVel, double synAcc, double velEnd = 0.0)
        {
            return Send(0x0622, Pack(PosFlag_E.ABSOLUTE_POS, (ushort)0x6, y_end, z_end, synVel, synAcc, velEnd, eCircleDir, yCenter, zCenter, y_start, z_start));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("ZX 平面圆弧插补。以终点位置和半径为输入参数。")]
        public Status_E LH_ArcXZR(double x_start, double z_start, double x_end, double z_end, double radius, CircleDir_E eCircleDir, double synVel, double synAcc, double velEnd = 0.0)
        {
            return Send(0x0624, Pack(PosFlag_E.ABSOLUTE_POS, (ushort)0x5, x_end, z_end, synVel, synAcc, velEnd, eCircleDir, radius, x_start, z_start));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("ZX 平面圆弧插补。以终点位置和圆心位置为输入参数。")]
        public Status_E LH_ArcXZC(double x_start, double z_start, double x_end, double z_end, double xCenter, double zCenter, CircleDir_E eCircleDir, double synVel, double synAcc, double velEnd = 0.0)
        {
            return Send(0x0626, Pack(PosFlag_E.ABSOLUTE_POS, (ushort)0x5, x_end, z_end, synVel, synAcc, velEnd, eCircleDir, xCenter, zCenter, x_start, z_start));
        }

        /// <summary>
        /// circleType sits before the optional velEnd because an optional parameter cannot precede
        /// a required one.
        /// </summary>
        [Description("空间圆弧插补，根据前一个点和该指令参数设置的终点和中间点，由三个点确定圆弧，并实现圆弧插补运动。")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_ArcXYZ(double x_start, double y_start, double z_start, double x_mid, double y_mid, double z_mid, double x_end, double y_end, double z_end, double synVel, double synAcc, uint circleType, double velEnd = 0.0)
        {
            // circleType is a uint and takes 4 bytes, where the planar arcs send a 2-byte
            // CircleDir_E. After it come the mid point, then the start point.
            return Send(0x0628, Pack(PosFlag_E.ABSOLUTE_POS, (ushort)0x7, x_end, y_end, z_end, synVel, synAcc, velEnd, circleType, x_mid, y_mid, z_mid, x_start, y_start, z_start));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("缓存区内数字量 IO 输出设置指令")]
        public Status_E LH_BufGPIO(ushort IoIndex, OutIoHandle_E eOutIoHandle)
        {
            return Send(0x062A, Pack(IoIndex, eOutIoHandle));
        }

        /// <summary>
        /// delayTime is a ushort, so one call carries at most 65535. With the millisecond unit the
        /// name gives, that is about 65.5 s, and longer waits need several calls.
        /// </summary>
        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("缓存区内延时设置指令")]
        public Status_E LH_BufDelayMs(ushort delayTime)
        {
            return Send(0x062C, Pack(delayTime));
        }

        /// <summary>
        /// daValue is a short, so it lies in -32768..32767.
        /// </summary>
        [Description("缓存区内输出 DA 值")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_BufDA(ushort chn, short daValue)
        {
            // A short is packed as 2 bytes in two's complement, so -1 goes out as FF FF.
            return Send(0x062E, Pack(chn, daValue));
        }

        /// <summary>
        /// Two separate counts come back, both uint and so never negative.
        /// </summary>
        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("查询插补缓存区剩余空间")]
        public Status_E LH_GetCrdSpace(ref uint pSpaceDLL, ref uint pSpaceMotion)
        {
            uint[] space = null;
            Status_E s = GetArray(0x0631, null, ref space);
            if (s == Status_E.STATUS_OK)
            {
                // The reply is read as an array of uints and must hold at least two, or
                // IndexOutOfRangeException is thrown.
                pSpaceDLL = space[0];
                pSpaceMotion = space[1];
            }
            return s;
        }

        [Description("清除插补缓存区内的插补数据")]
        [DebuggerHidden]
        public Status_E LH_CrdClear()
        {
            return Send(0x0632, null);
        }

        [Description("启动插补运动")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_CrdStart()
        {
            return Send(0x0634, null);
        }

        /// <summary>
        /// As with LH_GetHomeStatus, both the return value and epStatus are Status_E. Check the
        /// return value first.
        /// </summary>
        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("查询插补运动坐标系状态")]
        public Status_E LH_GetCrdStatus(ref Status_E epStatus)
        {
            ushort state = 0;
            Status_E s = Get(0x0637, null, ref state);
            if (s == Status_E.STATUS_OK)
            {
                epStatus = (Status_E)state;
            }
            return s;
        }

        [DebuggerHidden]
        [Description("设置插补运动目标合成速度倍率")]
        [CLSCompliant(false)]
        public Status_E LH_SetOverride(double synVelRatio)
        {
            return Send(0x0638, Pack(synVelRatio));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("设置插补运动平滑停止、急停合成加速度")]
        public Status_E LH_SetCrdStopDec(double decAbruptStop)
        {
            return Send(0x063A, Pack(decAbruptStop));
        }

        [Description("查询插补运动平滑停止、急停合成加速度")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetCrdStopDec(ref double pDecAbruptStop)
        {
            return Get(0x063B, null, ref pDecAbruptStop);
        }

        [DebuggerHidden]
        [Description("查询该坐标系的当前坐标速度值")]
        [CLSCompliant(false)]
        public Status_E LH_GetCrdVel(ref double pSynVel)
        {
            return Get(0x063D, null, ref pSynVel);
        }

        [Description("初始化插补前瞻缓存区")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_InitLookAhead(LookAheadPrm_T tpheadPrm)
        {
            return Send(0x0604, Pack(tpheadPrm.wDataSum, tpheadPrm.wDataCount, tpheadPrm.dfVelMax, tpheadPrm.dfAccMax, tpheadPrm.dfJerk, tpheadPrm.trackError));
        }

        [Description("设置插补缓冲区的模式（静态模式或动态模式）")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetCrdBufferMode(CrdBufMode_E eBufMode)
        {
            return Send(0x0602, Pack(eBufMode));
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("获取插补缓冲区的模式（静态模式或动态模式")]
        public Status_E LH_GetCrdBufferMode(ref CrdBufMode_E eBufMode)
        {
            ushort mode = 0;
            Status_E s = Get(0x0603, null, ref mode);
            if (s == Status_E.STATUS_OK)
            {
                eBufMode = (CrdBufMode_E)mode;
            }
            return s;
        }

        [Description("探针采点运动指令")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_TouchMove(double x, double y, double z, double synVel, double synAcc, double search_distance, double i, double j, double k)
        {
            // Nine doubles and nothing else, 72 bytes. Unlike the interpolation commands, no
            // position flag is sent.
            return Send(0x0700, Pack(x, y, z, synVel, synAcc, search_distance, i, j, k));
        }

        [Description("置扫描运动状态为开始状态")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetScanStartState()
        {
            return Send(0x070C, null);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("清除扫描采集的数据")]
        public Status_E LH_ClearScanData()
        {
            return Send(0x0710, null);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("回读当前扫描采集的数据")]
        public Status_E LH_GetScanData(List<ScanDataStruct> scanList)
        {
            byte[] r = null;
            Status_E s = (Status_E)SendCommand(0x070F, null, null, ref r);
            if (s == Status_E.STATUS_OK)
            {
                // Each point: three positions, three direction cosines (double) and three deflections (float).
                BinaryReader reader = new BinaryReader(new MemoryStream(r));
                // Records are read until the stream ends, 60 bytes each. A trailing partial record
                // throws EndOfStreamException. Points are appended, so the caller's list keeps
                // anything it already held.
                while (reader.BaseStream.Position < r.Length)
                {
                    scanList.Add(new ScanDataStruct { posData = new[] { reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble() }, ijkData = new[] { reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble() }, deflectionData = new[] { reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle() } });
                }
            }
            return s;
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("扫描起点运动指令—插补运动")]
        public Status_E LH_InitScanState(ushort axes)
        {
            return Send(0x070A, Pack(axes));
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("设置前瞻运动方式相关状态")]
        public Status_E LH_SetLookAheadType(ushort mask)
        {
            return Send(0x0606, Pack(mask));
        }

        [Description("手操器使能或屏蔽")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetJoyStickFlag(ushort state)
        {
            return Send(0x0806, Pack(state));
        }

        [Description("获取手操器使能状态")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetJoyStickFlag(ref ushort state)
        {
            return Get(0x0807, null, ref state);
        }

        [Description("探针计数模块状态字")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Get_Probe_State(ref ushort state)
        {
            return Get(0x0705, null, ref state);
        }

        [Description("运动模块状态字")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Get_Motion_State(ref ushort state)
        {
            return Get(0x0827, null, ref state);
        }

        [Description("轴状态字")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Get_Axis_State(ref ushort state)
        {
            return Get(0x0829, null, ref state);
        }

        /// <summary>
        /// Takes the array directly, while LH_Get_Light takes it by ref and may hand back a
        /// different array.
        /// </summary>
        [Description("设置光源亮度")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Set_Light(ushort[] state)
        {
            // Each value takes two bytes, and an empty array sends an empty payload.
            return Send(0x0804, Pack(state));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("获取光源亮度")]
        public Status_E LH_Get_Light(ref ushort[] state)
        {
            return GetArray(0x0805, null, ref state);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("获取手操器的信息")]
        public Status_E LH_Get_JoyStick_Msg(ref ushort[] state)
        {
            return GetArray(0x0809, null, ref state);
        }

        [Description("测头使能或屏蔽")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetProbeFlag(ushort state)
        {
            return Send(0x0702, Pack(state));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("获取测头使能状态")]
        public Status_E LH_GetProbeFlag(ref ushort state)
        {
            return Get(0x0703, null, ref state);
        }

        [CLSCompliant(false)]
        [Description("最后一个报警")]
        [DebuggerHidden]
        public Status_E LH_GetLastError(ref uint errID)
        {
            return Get(0x082D, null, ref errID);
        }

        [Description("清除运动报警")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_ClearMotionAlarmState()
        {
            return Send(0x082E, null);
        }

        [Description("清除探针锁存可读标识")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_ClearProbeState(uint probe)
        {
            return Send(0x0708, Pack(probe));
        }

        [DebuggerHidden]
        [Description("读取输入的电平")]
        [CLSCompliant(false)]
        public Status_E LH_GetInputIoValue(ref uint inputvalue)
        {
            return Get(0x0801, null, ref inputvalue);
        }

        [Description("读取输出的电平")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetOutputIoValue(uint io_bits, ref uint outputvalue)
        {
            return Get(0x0803, Pack(io_bits), ref outputvalue);
        }

        [Description("设置输出的电平")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetOutputIoValue(uint io_bits, uint outputvalue)
        {
            // Two 32-bit values, the bit mask first.
            return Send(0x0802, Pack(io_bits, outputvalue));
        }

        [Description("获取当前实时温度值")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Get_Cur_Temp_Value(ref float[] Temp_vals)
        {
            return GetArray(0x080B, null, ref Temp_vals);
        }

        [Description("获取温度补偿后的实时位置")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_Get_Temp_Repair_Scale(ref double[] pos_vals)
        {
            return GetArray(0x080D, null, ref pos_vals);
        }

        [Description("获取探针计数模块状态字")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Get_Probe_State_ForLH(ref uint probe_state)
        {
            return Get(0x0707, null, ref probe_state);
        }

        [Description("获取运动模块状态字")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_Get_Motion_State_ForLH(ref uint motion_state)
        {
            return Get(0x082B, null, ref motion_state);
        }

        [Description("指定当前机械坐标")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetAxesScale(ushort axis, double valSet)
        {
            return Send(0x080E, Pack(axis, valSet));
        }

        [CLSCompliant(false)]
        [Description("获取当前机械偏移")]
        [DebuggerHidden]
        public Status_E LH_GetAxesScale(ushort axis, ref double valGet)
        {
            return Get(0x080F, Pack(axis), ref valGet);
        }

        [Description("设置测座A、B角目标位置")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetMeaAxisPos(ushort selectAB, ushort[] valSet)
        {
            // selectAB, then every element of valSet, two bytes each.
            return Send(0x0812, Pack(selectAB, valSet));
        }

        [Description("获取测座A、B角当前位置")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetMeaAxisPos(ref ushort[] valGet)
        {
            return GetArray(0x0813, null, ref valGet);
        }

        [CLSCompliant(false)]
        [Description("测座操作命令")]
        [DebuggerHidden]
        public Status_E LH_SetMeaCmd(ushort functionchoose)
        {
            return Send(0x0814, Pack(functionchoose));
        }

        [DebuggerHidden]
        [Description("清除回零完成标记")]
        [CLSCompliant(false)]
        public Status_E LH_ClearHomeFinishFlagCmd(ushort axis)
        {
            return Send(0x051C, Pack(axis));
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("设置轴测针偏置")]
        public Status_E LH_SetAxisProbeOffset(ushort axis, double offset)
        {
            return Send(0x0810, Pack(axis, offset));
        }

        [Description("获取轴测针偏置")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_GetAxisProbeOffset(ushort axis, ref double offset)
        {
            return Get(0x0811, Pack(axis), ref offset);
        }

        /// <summary>
        /// value is typed object, so a numeric result arrives boxed. It must be unboxed with a cast
        /// to its exact type; casting a boxed int straight to double throws InvalidCastException.
        /// </summary>
        [Description("获取FPGA寄存器的值")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetFpgaRegValue(ConfigDataType type, ushort addr, ref object value)
        {
            byte[] r = null;
            // The key packs the type as 16 bits followed by the address. The raw reply is then
            // decoded by ParaValue according to that type.
            Status_E s = GetArray(0x0817, Pack(type, addr), ref r);
            if (s == Status_E.STATUS_OK)
            {
                value = ParaValue(type, r);
            }
            return s;
        }

        /// <summary>
        /// axes is a single ushort, while pos is an array. The two must be supplied consistently by
        /// the caller.
        /// </summary>
        [Description("设置轴位置比较命令")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SetAxesCompareCmd(ushort axes, double[] pos)
        {
            // The payload is axes followed by every element of pos, so it grows by 8 bytes per
            // position.
            return Send(0x0714, Pack(axes, pos));
        }

        /// <summary>
        /// nums, axes and pos all come back through ref. Read nums before using pos.
        /// </summary>
        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("获取轴位置比较捕获的坐标数据")]
        public Status_E LH_GetAxesCompareData(ref ushort nums, ref ushort axes, ref double[] pos)
        {
            byte[] r = null;
            Status_E s = (Status_E)SendCommand(0x0717, null, null, ref r);
            if (s == Status_E.STATUS_OK)
            {
                nums = BitConverter.ToUInt16(r, 0);
                axes = BitConverter.ToUInt16(r, 2);
                // Everything after the first four bytes is read as doubles in host byte order.
                // Leftover bytes that do not fill a whole double are dropped.
                pos = MemoryMarshal.Cast<byte, double>(r.AsSpan(4)).ToArray();
            }
            return s;
        }

        [DebuggerHidden]
        [Description("清除轴位置比较捕获状态及所有数据缓存")]
        [CLSCompliant(false)]
        public Status_E LH_ClearAxesCompareState()
        {
            return Send(0x0718, null);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("清除当前脉冲及光栅尺计数")]
        public Status_E LH_ClearPulseAndEncoderCount(ushort axesMask)
        {
            return Send(0x071A, Pack(axesMask));
        }

        [DebuggerHidden]
        [Description("获取SC80扫描测头实时数据")]
        [CLSCompliant(false)]
        public Status_E LH_GetSC80CurData(ref double[] sc80_Data)
        {
            return GetArray(0x0713, null, ref sc80_Data);
        }

        [CLSCompliant(false)]
        [DebuggerHidden]
        [Description("打印DSP状态信息")]
        public Status_E LH_GetDSPState()
        {
            // Any reply payload is dropped by Send, and only the status is returned.
            return Send(0x0102, null);
        }

        [Description("初始化串口缓存--含接受与发送缓存")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_InitUserUartBuffer(ushort Mask)
        {
            return Send(0x0818, Pack(Mask));
        }

        /// <summary>
        /// serialBytes is sent as raw bytes. Any text must be encoded by the caller first.
        /// </summary>
        [Description("往串口发送指定字符串")]
        [CLSCompliant(false)]
        [DebuggerHidden]
        public Status_E LH_SendUserUart(ushort initMask, byte[] serialBytes)
        {
            // initMask as 2 bytes, then serialBytes unchanged with no length prefix.
            return Send(0x081A, Pack(initMask, serialBytes));
        }

        [Description("获取当前通用串口缓存内容")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_GetUserUartBuffer(ref byte[] serialBytes)
        {
            return GetArray(0x081D, null, ref serialBytes);
        }

        [Description("设置轴回零标识")]
        [DebuggerHidden]
        [CLSCompliant(false)]
        public Status_E LH_SetAxisHomeFlag(ushort axisMask, ushort homeMask)
        {
            return Send(0x051E, Pack(axisMask, homeMask));
        }

        [DebuggerHidden]
        [Description("设置DSP加密信息")]
        [CLSCompliant(false)]
        public Status_E LH_SetEncryptInfo(string encrypt_info)
        {
            // The string is sent as UTF-8 with no length prefix or terminator, so the frame length
            // marks its end. A null string sends an empty payload.
            return Send(0x081E, StringToBytes(encrypt_info));
        }

        [DebuggerHidden]
        [Description("获取DSP加密信息")]
        [CLSCompliant(false)]
        public Status_E LH_GetEncryptInfo(ref string encrypt_info)
        {
            byte[] r = null;
            Status_E s = GetArray(0x081F, null, ref r);
            if (s == Status_E.STATUS_OK)
            {
                // Trailing zero bytes are trimmed from the decoded text.
                encrypt_info = BytesToString(r, 0, r.Length);
            }
            return s;
        }

        [DebuggerHidden]
        [Description("擦除DSP加密信息")]
        [CLSCompliant(false)]
        public Status_E LH_ClearEncryptInfo()
        {
            return Send(0x0820, null);
        }

        [DebuggerHidden]
        [CLSCompliant(false)]
        [Description("启动XM600数据采集")]
        public Status_E LH_StartXM600DataGathering()
        {
            return Send(0x0822, null);
        }

        [CLSCompliant(false)]
        [Description("停止XM600数据采集")]
        [DebuggerHidden]
        public Status_E LH_StopXM600DataGathering()
        {
            return Send(0x0824, null);
        }

        [DebuggerHidden]
        private string FormatCode(int code)
        {
            // Example: 0x030A prints as 0x030A, and a negative int prints all eight hex digits.
            return "0x" + code.ToString("X4");
        }

        [DebuggerHidden]
        private uint ConvertUInt(uint value)
        {
            // Reverses the byte order on a little-endian host and does nothing on a big-endian
            // one, so applying it twice gives back the input. ReceiveFrame relies on that to
            // decode the header it reads.
            return (uint)IPAddress.HostToNetworkOrder((int)value);
        }

        [DebuggerHidden]
        private byte[] StringToBytes(string str)
        {
            return Encoding.UTF8.GetBytes(str ?? "");
        }

        [DebuggerHidden]
        private string BytesToString(byte[] data, int start, int length)
        {
            // Decodes UTF-8, then trims trailing zero bytes, so zero-padded fixed-size fields come
            // back as just their text.
            return Encoding.UTF8.GetString(data, start, length).TrimEnd('\0');
        }

        [DebuggerHidden]
        private string BytesToHex(byte[] data)
        {
            // A null array gives an empty string.
            return Convert.ToHexString(data ?? new byte[0]);
        }

        [DebuggerHidden]
        private uint ReadUInt32(byte[] data, int start, int length)
        {
            uint value = 0;
            for (int n = 0; n < length; n++)
            {
                // Little-endian: byte n lands at bit 8n. Example: bytes 34 12 with length 2 give
                // 0x1234.
                value |= ShiftBits(data[start + n], 8 * n);
            }
            return value;
        }

        [DebuggerHidden]
        private int ReadInt32(byte[] data, int start, int length)
        {
            int unused = 32 - 8 * length;
            // Shifting the value to the top and arithmetic-shifting it back copies its highest bit
            // down, which sign-extends it. Example: bytes FE FF with length 2 give 0xFFFE, then
            // 0xFFFE0000, then -2. With length 4 the shift is 0 and the bits are only
            // reinterpreted.
            return (int)ShiftBits(ReadUInt32(data, start, length), unused) >> unused;
        }

        [DebuggerHidden]
        private string FloatToString(float value)
        {
            // The R format with the invariant culture gives text that parses back to the identical
            // value and always uses a dot as decimal separator.
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        [DebuggerHidden]
        private float ParseFloat(string str)
        {
            // Invariant culture, so a file written under one locale loads under another.
            return float.Parse(str, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        [DebuggerHidden]
        private string DoubleToString(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        [DebuggerHidden]
        private double ParseDouble(string str)
        {
            return double.Parse(str, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        [DebuggerHidden]
        private byte[] HexToBytes(string str)
        {
            // Throws FormatException for an odd number of digits or a non-hex character, which
            // LH_LoadSysConfig catches as a failed load.
            return Convert.FromHexString(str);
        }

        [DebuggerHidden]
        private byte[] FloatToBytes(float value)
        {
            // Host byte order, the same 4 bytes that BinaryWriter writes for a float on a
            // little-endian host.
            return BitConverter.GetBytes(value);
        }

        [DebuggerHidden]
        private string ConvertText(string str)
        {
            // Backslashes are doubled first, so the escapes added after cannot be confused with
            // backslashes already in the text. A tab becomes a backslash and t, which
            // Regex.Unescape in TextToValue turns back into a tab.
            return str.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        /// <summary>
        /// count is an int, while value is a uint.
        /// </summary>
        [DebuggerHidden]
        private uint ShiftBits(uint value, int count)
        {
            // A negative count shifts right. Example: ShiftBits(0x01010000, -16) is 0x0101, which
            // is how ReceiveFrame takes the code from the header word.
            return count >= 0 ? value << count : value >> -count;
        }

        /// <summary>
        /// Sent in place of a null enable_config: axis 0 moves, its command and actual position are recorded.
        /// </summary>
        private static readonly byte[] defaultEnableConfig = { 0x01, (byte)DebugRecord_E.CMD_POS, (byte)DebugRecord_E.CUR_POS };

        /// <summary>
        /// Size of the packets that a table or a firmware image is cut into.
        /// </summary>
        private const int packetSize = 1024;

        /// <summary>
        /// The payload of a position or velocity test move.
        /// </summary>
        private byte[] PackPos(JogDebugDataSet_Pos jog_set)
        {
            // The field order here is the payload layout that SetJogMotionPara and
            // SetVelMotionPara share.
            return Pack(jog_set.collect_period, jog_set.target_location, jog_set.motion_vel, jog_set.motion_acc, jog_set.motion_jerk, jog_set.motion_delay, jog_set.enable_config ?? defaultEnableConfig);
        }

        /// <summary>
        /// A command whose reply carries no value.
        /// </summary>
        private Status_E Send(int code, byte[] data)
        {
            byte[] response = null;
            // The reply payload is discarded, and only the status reaches the caller.
            return (Status_E)SendCommand(code, data, null, ref response);
        }

        /// <summary>
        /// A command whose reply is one value; value keeps what it held unless the controller answers STATUS_OK.
        /// </summary>
        private Status_E Get<T>(int code, byte[] key, ref T value) where T : unmanaged
        {
            byte[] r = null;
            Status_E s = (Status_E)SendCommand(code, key, null, ref r);
            if (s == Status_E.STATUS_OK)
            {
                // Reads sizeof(T) bytes from the start of the reply in host byte order. Extra
                // bytes are ignored, and a shorter reply throws ArgumentOutOfRangeException.
                // Example: for a ushort on a little-endian host, a reply 07 00 09 00 gives 7.
                value = MemoryMarshal.Read<T>(r);
            }
            return s;
        }

        /// <summary>
        /// A command whose reply is an array of values, as many as the reply holds.
        /// </summary>
        private Status_E GetArray<T>(int code, byte[] key, ref T[] values) where T : unmanaged
        {
            byte[] r = null;
            Status_E s = (Status_E)SendCommand(code, key, null, ref r);
            if (s == Status_E.STATUS_OK)
            {
                // The element count is the reply length divided by sizeof(T), rounded down. A
                // 20-byte reply read as doubles gives two values and drops the last four bytes,
                // and an empty reply gives an empty array.
                values = MemoryMarshal.Cast<byte, T>(r).ToArray();
            }
            return s;
        }

        /// <summary>
        /// The payload of a command: each value little-endian in its own size, an enum as 16 bits,
        /// arrays element by element.
        /// </summary>
        private byte[] Pack(params object[] values)
        {
            MemoryStream stream = new MemoryStream();
            // BinaryWriter writes numbers little-endian on every platform.
            BinaryWriter writer = new BinaryWriter(stream);
            foreach (object value in values)
            {
                switch (value)
                {
                    // The Enum case comes first, so an enum is always written as 16 bits whatever
                    // its underlying type. Convert.ToUInt16 throws OverflowException for members
                    // outside 0..65535.
                    case Enum e: writer.Write(Convert.ToUInt16(e)); break;
                    // A byte[] is written as it is, with no length prefix, so its extent is known
                    // only from the layout or the frame length.
                    case byte[] a: writer.Write(a); break;
                    case ushort[] a: Array.ForEach(a, writer.Write); break;
                    case double[] a: Array.ForEach(a, writer.Write); break;
                    case float f: writer.Write(FloatToBytes(f)); break;
                    case double d: writer.Write(d); break;
                    case ushort u: writer.Write(u); break;
                    case short h: writer.Write(h); break;
                    case uint u: writer.Write(u); break;
                    case int i: writer.Write(i); break;
                }
            }
            // A value of a type with no case above, such as a long, a single byte or null, adds
            // nothing to the payload.
            return stream.ToArray();
        }

        /// <summary>
        /// Sends frame, if any, then reads one reply frame of the command code; a socket fault is
        /// logged and answered NET_HARD_ERROR.
        /// </summary>
        private int Exchange(int code, byte[] frame, ref byte[] payload)
        {
            try
            {
                if (frame != null)
                {
                    socket.Send(frame);
                }
                // receiveLock is static, so reads from every instance queue behind one another, on
                // top of the sendLock that callers already hold.
                lock (receiveLock)
                {
                    return ReceiveFrame(code, ref payload);
                }
            }
            catch (Exception ex)
            {
                Logs.ErrorLog("Command " + FormatCode(code) + ": " + ex.Message);
                // Any exception from sending or receiving is logged and turned into
                // NET_HARD_ERROR. Unlike ReceiveAll's failures, this path does not disconnect.
                return (int)Status_E.NET_HARD_ERROR;
            }
        }

        /// <summary>
        /// Reads one reply frame of the command code; the payload comes back in payload and the
        /// frame's status is returned.
        /// </summary>
        private int ReceiveFrame(int code, ref byte[] payload)
        {
            // The 8-byte header is read first, and its length word decides how many body bytes to
            // wait for.
            byte[] header = new byte[headerSize];
            int status = ReceiveAll(header);
            if (status != (int)Status_E.STATUS_OK)
            {
                return status;
            }
            // Swapped back from network order, so the code sits in the high half and the reply
            // status in the low half.
            uint word = ConvertUInt(ReadUInt32(header, headerOffset, 4));
            // The length word is swapped the same way. A length of 0 gives an empty body, which
            // ReceiveAll completes without reading.
            byte[] body = new byte[ConvertUInt(ReadUInt32(header, headerOffset + 4, 4))];
            // The body is read before the code is compared, so a reply to another code is still
            // consumed whole. Both cases report NET_DATA_LEN_ERROR and leave payload untouched.
            if (ReceiveAll(body) != (int)Status_E.STATUS_OK || ShiftBits(word, -16) != code)
            {
                return (int)Status_E.NET_DATA_LEN_ERROR;
            }
            payload = body;
            // The low 16 bits become the command status. Example: header bytes 03 0A 00 00 for
            // code 0x030A give status 0.
            return (int)(word & 0xFFFF);
        }

        /// <summary>
        /// Fills buffer from the socket, waiting on responseEvent at most maxRetries times for each read.
        /// </summary>
        private int ReceiveAll(byte[] buffer)
        {
            // Copied to a local so the callback keeps the socket this read began on, even after
            // DisConnect nulls the field.
            Socket s = socket;
            // Reads repeat until the buffer is full, each one picking up at got, since a frame may
            // arrive in pieces. read is one variable for the whole loop, so the callback's write
            // is what got advances by.
            for (int got = 0, read = 0; got < buffer.Length; got += read)
            {
                // Reset before each read, so a Set from the previous read cannot end this wait
                // early.
                responseEvent.Reset();
                s.BeginReceive(buffer, got, buffer.Length - got, SocketFlags.None, result =>
                {
                    try
                    {
                        read = s.EndReceive(result);
                    }
                    catch (Exception)
                    {
                        // An exception, such as one from a socket closed by DisConnect, is
                        // reported as 0 bytes, so the wait below ends and the read counts as a
                        // failure.
                        read = 0;
                    }
                    responseEvent.Set();
                }, null);
                // Each wait lasts 300 ms. With maxRetries at 10, the tenth failed wait gives up,
                // so one read can stall for about 3 s.
                for (int waits = 0; !responseEvent.WaitOne(300); waits++)
                {
                    if (waits + 1 >= maxRetries)
                    {
                        // The reply may still come and would answer the next command: start over.
                        DisConnect();
                        return (int)Status_E.NET_TIME_OUT;
                    }
                }
                if (read <= 0)
                {
                    // The controller closed the connection: connect again before the next command.
                    DisConnect();
                    return (int)Status_E.NET_DATA_LEN_ERROR;
                }
            }
            return (int)Status_E.STATUS_OK;
        }

        /// <summary>
        /// Cuts data into packets: number, count, up to packetSize bytes, then the CRC16 of all before it.
        /// </summary>
        private List<byte[]> Packets(byte[] data)
        {
            List<byte[]> packets = new List<byte[]>();
            // Ceiling division: 2500 bytes give (2500 + 1023) / 1024 = 3 packets. Max keeps at
            // least one, so empty data still sends one packet with no data bytes.
            int count = Math.Max(1, (data.Length + packetSize - 1) / packetSize);
            for (int n = 0; n < count; n++)
            {
                // Each packet holds its 0-based number and the total count as 16-bit values, then
                // its slice. The last slice is the remainder, 452 bytes in the example above.
                byte[] packet = Pack((ushort)n, (ushort)count, data.AsSpan(n * packetSize, Math.Min(packetSize, data.Length - n * packetSize)).ToArray());
                // The CRC covers the number, the count and the data, and Pack appends it after
                // them at its own type's size.
                packets.Add(Pack(packet, Serial.CRC16(packet)));
            }
            return packets;
        }

        /// <summary>
        /// Sends the file at file_dir in packets under code; each packet is answered, the last one for the whole image.
        /// </summary>
        private int Download(int code, string file_dir)
        {
            byte[] image;
            try
            {
                // A missing or unreadable file is reported as STATUS_ERROR before the connection
                // is checked, so nothing is sent.
                image = File.ReadAllBytes(file_dir);
            }
            catch (Exception ex)
            {
                Logs.ErrorLog("Download " + FormatCode(code) + " " + file_dir + ": " + ex.Message);
                return (int)Status_E.STATUS_ERROR;
            }
            byte[] r = null;
            // Each packet is answered before the next goes out. The first non-OK reply stops the
            // download and is returned.
            return SendCommand(code, null, Packets(image), ref r);
        }

        /// <summary>
        /// A parameter's or register's bytes as the value of its ConfigDataType, boxed as its own type.
        /// </summary>
        private object ParaValue(ConfigDataType type, byte[] values)
        {
            // values must hold at least the type's size, or a shorter array throws, and extra
            // bytes are ignored.
            switch (type)
            {
                case ConfigDataType.type_char: return (sbyte)values[0];
                case ConfigDataType.type_uchar: return values[0];
                case ConfigDataType.type_short: return BitConverter.ToInt16(values, 0);
                case ConfigDataType.type_ushort: return BitConverter.ToUInt16(values, 0);
                case ConfigDataType.type_int: return ReadInt32(values, 0, 4);
                case ConfigDataType.type_uint: return ReadUInt32(values, 0, 4);
                // long and ulong are read as four bytes and widened. long sign-extends, so bytes
                // FF FF FF FF give -1, while ulong gives 4294967295.
                case ConfigDataType.type_long: return (long)ReadInt32(values, 0, 4);
                case ConfigDataType.type_ulong: return (ulong)ReadUInt32(values, 0, 4);
                case ConfigDataType.type_float: return BitConverter.ToSingle(values, 0);
                case ConfigDataType.type_double: return BitConverter.ToDouble(values, 0);
                // Any other type, type_string included, is decoded as UTF-8 text.
                default: return BytesToString(values, 0, values.Length);
            }
        }

        /// <summary>
        /// Bytes of one value of the type: 1 for char, 2 for short, 8 for double, 4 for the others
        /// (long is 32 bits on the controller), 0 for a string of any length.
        /// </summary>
        private int ValueSize(ConfigDataType type)
        {
            // Relies on the declared order of ConfigDataType: types ordered before type_short
            // count as one byte, and those before type_int as two. String and double are checked
            // first, so their place in the enum does not matter.
            return type == ConfigDataType.type_string ? 0 : type == ConfigDataType.type_double ? 8 : type < ConfigDataType.type_short ? 1 : type < ConfigDataType.type_int ? 2 : 4;
        }

        /// <summary>
        /// A parameter's value as config file text; values of another size than their type's are written as 0x and hex.
        /// </summary>
        private string ValueToText(ConfigDataType type, byte[] values)
        {
            // A string has size 0 and is never written as hex. Example: a type_ushort value of 4
            // bytes is written as 0x and eight hex digits, which TextToValue turns back into the
            // same 4 bytes.
            if (ValueSize(type) != 0 && ValueSize(type) != values.Length)
            {
                return "0x" + BytesToHex(values);
            }
            object value = ParaValue(type, values);
            // Floats and doubles use round-trip text, strings are escaped so tabs and line breaks
            // cannot split the line, and other values use ToString.
            return value is float f ? FloatToString(f) : value is double d ? DoubleToString(d) : value is string str ? ConvertText(str) : value.ToString();
        }

        /// <summary>
        /// The twin of ValueToText: config file text back to a parameter's bytes.
        /// </summary>
        private byte[] TextToValue(ConfigDataType type, string text)
        {
            // The 0x prefix selects raw hex for every type except string, so a string value that
            // starts with 0x stays text.
            if (ValueSize(type) != 0 && text.StartsWith("0x"))
            {
                return HexToBytes(text.Substring(2));
            }
            switch (type)
            {
                case ConfigDataType.type_float: return FloatToBytes(ParseFloat(text));
                case ConfigDataType.type_double: return BitConverter.GetBytes(ParseDouble(text));
                // Regex.Unescape reverses ConvertText: a backslash and t become a tab again, and a
                // doubled backslash becomes one.
                case ConfigDataType.type_string: return StringToBytes(Regex.Unescape(text));
                // Integers are parsed as long, and the first ValueSize bytes of its host-order
                // form are kept, which on a little-endian host are the low bytes. Signed and
                // unsigned types share this path. Example: type_ushort 300 gives 2C 01, and
                // type_short -1 gives FF FF.
                default: return BitConverter.GetBytes(long.Parse(text, CultureInfo.InvariantCulture)).AsSpan(0, ValueSize(type)).ToArray();
            }
        }

        /// <summary>
        /// Runs once, before the first use of TCP, whether through a static member or the first
        /// instance. It sets up the shared event and send lock that every connection relies on. It
        /// also leaves the shared event unsignaled and connectSucceeded false.
        /// </summary>
        [DebuggerHidden]
        static TCP()
        {
            // Eight bytes: one 32-bit word for code and status, one for the payload length.
            headerSize = 8;
            headerOffset = 0;
            // Together with the 300 ms wait in ReceiveAll, this bounds one read at about 3 s.
            maxRetries = 10;
            connectSucceeded = false;
            connectDone = new ManualResetEvent(false);
            sendLock = new object();
        }

        /// <summary>
        /// Static, so it can be called without creating a TCP object or opening a connection.
        /// </summary>
        [CLSCompliant(false)]
        [DebuggerHidden]
        public static bool CheckIPStatus(string str_ip)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    // One ICMP echo with a 1000 ms limit. Any reply status other than Success
                    // counts as unreachable.
                    return ping.Send(IPAddress.Parse(str_ip), 1000).Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                // A malformed address or a failed ping also returns false instead of throwing.
                return false;
            }
        }
    }
}
