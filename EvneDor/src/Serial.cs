/*
 * Finds the device by probing every serial port, then exchanges newline-terminated text with it.
 * open must succeed first, because it stores the answering port in _serial, which Read, Write and
 * close use. Before that, Read returns null and Write returns false through their catch blocks.
 * CRC16 does not touch the port.
 */
using System;
using System.IO.Ports;
namespace EvneDor
{
	public class Serial
	{
        SerialPort _serial;
        int _baud;
        int _databits;
        int _stopbits;
        string _port;
        int _parity;
        /// <summary>
        /// open sets this when it finishes without an exception, and close clears it.
        /// </summary>
        public bool connected=false;

        public Serial(string port, int baud, int databit, int stopbit, int parity)
        {
            this._port = port;
            this._baud = baud;
            this._databits = databit;
            this._stopbits = stopbit;
            this._parity = parity;
        }
        public bool open()
        {
            bool result = false;
            try
            {
                // Ports are tried in the order GetPortNames returns them, and the first one whose
                // reply contains lh_device is kept.
                string[] ports = SerialPort.GetPortNames();

                foreach (string port in ports)
                {
                    SerialPort _serialPort = new SerialPort();

                    if (_serialPort.IsOpen == true)
                    {
                        _serialPort.Close();
                    }

                    // 실제 연결 확인
                    _serialPort.PortName = port;
                    // The probe always uses 38400 baud, one stop bit and no parity; of the
                    // constructor's settings only the data bits reach the port.
                    _serialPort.BaudRate = 38400;                                  
                    _serialPort.DataBits = _databits;
                    _serialPort.StopBits = StopBits.One;
                    _serialPort.Parity = Parity.None;
                    _serialPort.ReadTimeout = 500;  // 타임아웃 추가
                    _serialPort.WriteTimeout = 500;  // TimeOut

                    string line;
                    try
                    {
                        _serialPort.Open();
                        // One WHO line is sent and one reply line is awaited. A port that cannot
                        // be opened, or gives nothing within 500 ms, is closed and the next one is
                        // probed.
                        _serialPort.WriteLine("WHO");
                        line = _serialPort.ReadLine().Trim();
                    }
                    catch (Exception ex)
                    {
                        _serialPort.Close();
                        Logs.ErrorLog(port + ": " + ex.Message);
                        continue;
                    }

                    if (line.Contains("lh_device"))
                    {
                        _serial = _serialPort;
                        result = true;
                        Logs.WorkLog("open lh_device :" + line);
                        break;
                    }
                    else
                    {
                        _serialPort.Close();
                    }
                }
                if (result == false)
                {
                    Logs.ErrorLog("Can not create serial port");
                }
                connected = result;
            }
            catch (Exception ex)
            {
                Logs.ErrorLog("다음과 같은 오류가 발생되었습니다. " + ex.Message);
            }
            return result;
        }
        public void close()
        {
            if (_serial != null && _serial.IsOpen == true)
            {
                _serial.Close();
            }
            connected = false;
            Logs.WorkLog("close()");
        }
        /// <summary>
        /// Returns one line without its newline, or null on a 500 ms timeout or other failure,
        /// which is logged.
        /// </summary>
        public string Read()
        {
            string recv = null;
            try
            {
                recv = _serial.ReadLine();
                Logs.WorkLog("Read:" + recv);
            }catch(Exception ex)
            {
                Logs.ErrorLog("Read:" + ex.ToString());
            }
            return recv;
        }
        /// <summary>
        /// Returns true only when both the write and the flush complete without an exception.
        /// </summary>
        public bool Write(string data)
        {
            bool result = false;
            try
            {
                _serial.WriteLine(data);
                _serial.BaseStream.Flush();
                result = true;
                Logs.WorkLog("Write:" + data);
            }catch (Exception ex)
            {
                Logs.ErrorLog("Write:"+ex.ToString());
            }
            return result;
        }
        public static string[] GetExistPort()
        {
            return SerialPort.GetPortNames();
        }
        /// <summary>
        /// Returns 0 for an empty array, and also for null, where the exception is logged and
        /// swallowed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ushort CRC16(byte[] bytes)
        {
            ushort result = 0;
            try
            {
                int i;
                ushort crc = 0;
                int len = bytes.Length;
                int pos = 0;
                while (0 != len--)
                {
                    // Bits are taken from the highest down. The register shifts left and is XORed
                    // with 0x8005 when a 1 is shifted out, then again when the data bit is 1. For
                    // the byte 0x01, crc stays 0 until the last bit, which makes it 0x8005.
                    for (i = 0x0080; i != 0; i >>= 1)
                    {
                        if (0 != (crc & 0x8000))
                        {
                            crc <<= 1;
                            crc ^= 0x8005;
                        }
                        else
                            crc <<= 1;
                        if (0 != (bytes[pos] & i))
                            crc ^= 0x8005;
                    }
                    pos++;
                }
                result = crc;
            }catch(Exception ex)
            {
                Logs.ErrorLog("CRC16:"+ex.ToString());
            }
            return result;
        }
    }
}
