/// <summary>
/// Declares write callbacks that extend IFieldSink. Each one takes a target object and an
/// IPosition, and some variants add a name, an index, a value or a flag.
/// </summary>
internal interface IAttributeWriter : IFieldSink
{
    void WriteValue2(object target, IPosition position);

    void WriteValue(object target, IPosition position);

    void WriteNamed2(object target, string name, IPosition position);

    void WriteNamed(object target, string name, IPosition position);

    void WriteBool(object target, IPosition position);

    void WriteNumber(object target, IPosition position);

    void WriteIndexed(object target, string name, int index, IPosition position);

    void WriteObject(object target, IPosition position);

    void WriteNamed3(object target, string name, IPosition position);

    void WriteIndexed2(object target, string name, int index, IPosition position);

    /// <summary>
    /// Takes a name, an explicit value and an index together, which no other overload here does.
    /// </summary>
    void WriteRange(object target, string name, object value, int index, IPosition position);

    void WriteFlag(object target, string name, bool flag, IPosition position);
}
