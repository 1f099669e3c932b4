/*
 * Exercises the controller's system parameter table. It covers the single, list and array get/set
 * overloads, reading the whole table, saving across ReBoot, reset, and writing the table to a file
 * and loading it back. Each parameter is a ParaType keyed by index with a data type code and raw
 * bytes in Values, which the tests build and decode with BitConverter. The error cases cover an
 * unknown index, a mismatched type and a file that does not exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace EvneDor.Tests
{
    public class ParamsTests
    {
        /// <summary>
        /// Builds an int-typed parameter whose Values are the four bytes of value.
        /// </summary>
        private static ParaType Int(ushort index, int value) => new ParaType(index, (ushort)ConfigDataType.type_int) { Values = BitConverter.GetBytes(value) };

        [Fact]
        public void SetThenGetThroughEachOverload()
        {
            TCP tcp = new Rig().Tcp;
            Assert.Equal(Status_E.STATUS_OK, tcp.SetSystemPara(Int(1, 42)));
            ParaType speed = new ParaType(2, (ushort)ConfigDataType.type_float) { Values = BitConverter.GetBytes(2.5f) };
            Assert.Equal(Status_E.STATUS_OK, tcp.SetSystemPara(new List<ParaType> { speed }));
            // A get request names the index and type; the call fills Values.
            ParaType one = new ParaType(1, (ushort)ConfigDataType.type_int);
            Assert.Equal(Status_E.STATUS_OK, tcp.GetSystemPara(ref one));
            Assert.Equal(42, BitConverter.ToInt32(one.Values));
            List<ParaType> list = new List<ParaType> { new ParaType(2, (ushort)ConfigDataType.type_float) };
            Assert.Equal(Status_E.STATUS_OK, tcp.GetSystemPara(ref list));
            Assert.Equal(2.5f, BitConverter.ToSingle(list[0].Values));
            ParaType[] array = { new ParaType(1, (ushort)ConfigDataType.type_int) };
            Assert.Equal(Status_E.STATUS_OK, tcp.GetSystemPara(ref array));
            Assert.Equal(42, BitConverter.ToInt32(array[0].Values));
        }

        [Fact]
        public void GetAllSaveReBootAndReset()
        {
            TCP tcp = new Rig().Tcp;
            List<ParaType> all = null;
            Assert.Equal(Status_E.STATUS_OK, tcp.GetAllSystemPara(ref all));
            Assert.True(all.Count > 1);
            // Every entry has bytes, and the first two come back in ascending index order.
            Assert.True(all.TrueForAll(p => p.Values.Length > 0) && all[0].Index < all[1].Index);
            // The first entry is read and written as a 32-bit int, so this relies on it being
            // int-typed.
            int first = BitConverter.ToInt32(all[0].Values);
            // The value must survive ReBoot, while ResetSystemPara must bring back the value a new
            // controller had, here first, not the saved first + 7.
            Assert.Equal(Status_E.STATUS_OK, tcp.SaveSystemPara(new List<ParaType> { Int(all[0].Index, first + 7) }, 3));
            Assert.Equal(Status_E.STATUS_OK, tcp.ReBoot());
            ParaType read = new ParaType(all[0].Index, all[0].DataType);
            Assert.Equal(Status_E.STATUS_OK, tcp.GetSystemPara(ref read));
            Assert.Equal(first + 7, BitConverter.ToInt32(read.Values));
            Assert.Equal(Status_E.STATUS_OK, tcp.ResetSystemPara());
            Assert.Equal(Status_E.STATUS_OK, tcp.GetSystemPara(ref read));
            Assert.Equal(first, BitConverter.ToInt32(read.Values));
        }

        [Fact]
        public void ConfigFileReadsBackAndLoadsUnchanged()
        {
            TCP tcp = new Rig().Tcp;
            string file = Path.GetTempFileName();
            // A string-typed entry is set so the file also has to carry a text value.
            tcp.SetSystemPara(new ParaType(4, (ushort)ConfigDataType.type_string) { Values = Encoding.UTF8.GetBytes("0x12") });
            List<ParaType> before = null;
            tcp.GetAllSystemPara(ref before);
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_ReadSysConfig(file));
            // The file holds one line per parameter.
            Assert.Equal(before.Count, File.ReadAllLines(file).Length);
            // Changing a value after the file is written shows that loading restores it.
            tcp.SetSystemPara(Int(before[0].Index, -5));
            Assert.Equal(Status_E.STATUS_OK, tcp.LH_LoadSysConfig(file));
            List<ParaType> after = null;
            tcp.GetAllSystemPara(ref after);
            // Byte arrays are compared as hex strings so each entry is compared by content.
            Assert.Equal(before.ConvertAll(p => Convert.ToHexString(p.Values)), after.ConvertAll(p => Convert.ToHexString(p.Values)));
        }

        [Fact]
        public void RefusedParametersAndMissingFile()
        {
            TCP tcp = new Rig().Tcp;
            byte[] values = { 1, 2, 3, 4 };
            // Index 999 is not in the table.
            ParaType unknown = new ParaType(999, (ushort)ConfigDataType.type_int) { Values = values };
            Assert.Equal(Status_E.UNSUPPORT_PRM, tcp.GetSystemPara(ref unknown));
            // A refused get leaves the caller's Values array untouched.
            Assert.Same(values, unknown.Values);
            Assert.Equal(Status_E.UNSUPPORT_PRM, tcp.SetSystemPara(unknown));
            // Index 1 is int-typed, so asking for it as a double is refused.
            ParaType wrongType = new ParaType(1, (ushort)ConfigDataType.type_double) { Values = values };
            Assert.Equal(Status_E.PRM_FILE_TYPE_NOT_MATCH, tcp.GetSystemPara(ref wrongType));
            // A random file name in the temp folder does not exist, so loading fails.
            Assert.Equal(Status_E.STATUS_ERROR, tcp.LH_LoadSysConfig(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cfg")));
        }
    }
}
