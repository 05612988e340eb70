using System; internal interface IIdProvider { ushort GetId(vyh element); ushort GetId(bbm node); ulong GetTimestamp(); }
