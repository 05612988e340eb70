/*
 * Loads a table of records from a big-endian stream. It reads a list of 16-bit offsets at a base
 * position and loads one new T at each offset, measured from that base.
 */
using System;
using System.Collections.Generic;

internal sealed class RecordList<T> : BinaryRecordBase where T : RecordBase3, new()
{
    private List<T> _patterns;

    internal RecordList(long offset) : base(offset)
    {
        _patterns = new List<T>();
    }

    public int CountItems()
    {
        return _patterns.Count;
    }

    public T this[int i]
    {
        get { return _patterns[i]; }
    }

    public T[] ToArray()
    {
        return _patterns.ToArray();
    }

    internal override void Read(BigEndianReader str)
    {
        str.Seek(Checksum);
        List<ushort> offsets = BinaryRecordBase.ReadUShortList(str);
        for (var i = 0; i < offsets.Count; i++)
        {
            var record = new T();
            try
            {
                // Each record starts at Checksum plus its listed offset: a base of 1000 with an
                // offset of 24 loads at 1024.
                record.Load(Checksum + offsets[i], str);
            }
            catch (Exception e)
            {
                // In Isolate mode a failed load is swallowed and the partly loaded record is still
                // added. In any other mode a format exception carrying the message is thrown.
                if (RuntimeConfig.GetInstance().GetMode() != RuntimeConfig.LookupMode.Isolate)
                    throw ExceptionHelper2.CreateFormatException(typeof(Table2),
                        ErrorInfo5.CreateFrom(ErrorCodes2.ArrayElementReadFailed, new object[] { e.Message }));
            }

            _patterns.Add(record);
        }
    }
}
