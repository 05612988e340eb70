/// <summary>
/// Record of six fields exposed through read-only accessors whose names differ from the fields they
/// return; for example, GetSize returns _string_name. No code in this class assigns them.
/// </summary>
sealed class HeaderInfo3 : RecordBase
{
    internal int GetSize() { return _string_name; }
    internal short GetFlags() { return _string_desc; }
    internal short GetLevel() { return _unique_id; }
    internal ushort GetCount() { return _initial_flags; }
    internal BitPackedRun GetFirst() { return _entry_point; }
    internal BitPackedRun GetSecond() { return _bootstrap_plidx; }

    int _string_name;
    short _string_desc, _unique_id;
    ushort _initial_flags;
    BitPackedRun _entry_point, _bootstrap_plidx;
}
