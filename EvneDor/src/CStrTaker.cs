using System;

namespace EvneDor
{
    using int32 = Int32;
    using uint32 = UInt32;
    using int64 = Int64;
    using uint64 = UInt64;
    using int16 = Int16;
    using uint16 = UInt16;
    using int8 = SByte;
    using uint8 = Byte;

    using Count = UInt32;
    using AxisNumber = SByte;
}
