/*
 * Declares plain data holders with public fields and abstract bases whose members all lack bodies,
 * so behaviour comes only from subclasses. Nothing here fills, checks or relates the holders'
 * fields, and every array or object field stays null until a caller assigns it.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class MeshData : SegmentInfo
{
    public int Rows;
    public int Columns;
    /// <summary>
    /// Only the field is declared; nothing here ties the length of Cells to Rows and Columns.
    /// </summary>
    public int[] Cells;
}

internal sealed class Payload
{
    public byte[] Data;
}

internal sealed class KeyValueSlot
{
    public object Key;
    public object Value;
    /// <summary>
    /// Hash is a separate int field, so nothing recomputes it from Key when Key is reassigned.
    /// </summary>
    public int Hash;
}

internal abstract class ItemSource<T> : IProvider<T> where T : class
{
    public abstract T Create();
    public abstract bool Release(T item);
}

internal abstract class StreamFilter2
{
    internal abstract Stream Apply(Stream input);
    internal abstract void Configure(ConfigurationNode settings);
}

internal abstract class ICommandSink
{
    public abstract void Apply(Command command);
}

internal abstract class IPainter
{
    internal abstract void Paint(PaintContext context, bool clip);
}

internal abstract class ValueWriter
{
    public abstract void WriteNull();
    /// <summary>
    /// Between the two WriteNumber overloads, C# binds an int or long argument to the long one and
    /// a float argument to the double one.
    /// </summary>
    public abstract void WriteNumber(long value);
    public abstract void WriteNumber(double value);
    public abstract void WriteString(string value);
    public abstract void WriteBool(bool value);
    public abstract void BeginObject();
    public abstract void EndObject();
    public abstract void BeginArray();
    public abstract void WriteKey(string key);
    public abstract void EndArray();
}

internal abstract class IIntMapper
{
    public abstract int Map(int value);
}

internal abstract class ICallbackHost
{
    public abstract object Invoke(Action action);
    public abstract object Invoke<T>(Action<T> action);
    public abstract object Invoke<T1, T2>(Action<T1, T2> action);
    public abstract object Invoke<T1, T2, T3>(Action<T1, T2, T3> action);
    public abstract object GetProperty(object target, string name);
    public abstract BindingValue Wrap(object value);
}

internal abstract class ValueWriterBase<T> : ResourceDescriptor where T : struct
{
    public abstract void WriteValue(T value);
    public abstract void WriteValue(T value, KeyValuePair<string, object> property);
    public abstract void WriteValue(T value, KeyValuePair<string, object>[] properties);
}

internal abstract class ValueMatcher : BaseBinder
{
    public abstract bool Matches(IAttributeSource source);
}
