/*
 * Streams JSON tokens straight to a TextWriter and checks, as it goes, that the calls form a
 * well-shaped document. Two parallel stacks track the open scopes: one holds each scope's kind and
 * the other how many items that scope has so far, which decides when a comma and a line break come
 * before the next token. Inside an object, a value must follow WritePropertyName, and the name is
 * held until that value or a nested scope is written. Every token passes through TokenWrite, and
 * BeginScope and EndScope push and pop both stacks together, so Depth() is the nesting level.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Renders JSON values into a <see cref="TextWriter"/> as valid JSON text,
/// optionally indented with the given whitespace.
/// </summary>
internal sealed class JsonWriter : JsonWriterBase
{
    private readonly TextWriter _writer;
    private readonly string _indent;
    /// <summary>
    /// This is a mutable struct held in a non-readonly field, so Push, Pop and SetTop change the
    /// field itself rather than a copy of it.
    /// </summary>
    private ValueStack<int> _scopeItemCount;
    private ValueStack<ScopeType> _scopeTypeStack;
    /// <summary>
    /// Holds a name given to WritePropertyName that has not been written yet; it is written
    /// together with the next value or opening bracket and then cleared.
    /// </summary>
    private string _pendingPropertyName;

    public JsonWriter(TextWriter writer, string indent)
    {
        _writer = writer;

        if (_writer == null)
            throw new ArgumentNullException(StringTable.foup(620704336));
        // Only a null, empty or whitespace-only indent is accepted; null becomes empty, which
        // turns off all line breaks and indentation.
        if (!string.IsNullOrWhiteSpace(indent))
            throw new ArgumentException(StringTable.foup(620705217), StringTable.foup(620704299));

        _indent = indent ?? string.Empty;
        _scopeItemCount = new ValueStack<int>(8);
        _scopeTypeStack = new ValueStack<ScopeType>(8);
    }

    internal int Depth()
    {
        return _scopeTypeStack.Count();
    }

    public override void WriteStartArray()
    {
        BeginScope(ScopeType.Array);
    }

    public override void WriteEndArray()
    {
        EndScope();
    }

    public override void WriteStartObject()
    {
        BeginScope(ScopeType.Object);
    }

    public override void WriteEndObject()
    {
        EndScope();
    }

    public override void WritePropertyName(string name)
    {
        if (name == null)
            throw new ArgumentNullException(StringTable.foup(620704294));
        // A name is valid only directly inside an object, and only one may wait at a time, so a
        // second call before a value throws.
        if (Depth() == 0 || _scopeTypeStack.Peek() != ScopeType.Object)
            throw new InvalidOperationException(StringTable.foup(620704305));
        if (_pendingPropertyName != null)
            throw new InvalidOperationException(string.Concat(StringTable.foup(620704744), _pendingPropertyName));

        _pendingPropertyName = name;
    }

    public override void WriteString(string value)
    {
        // A null string is written as the JSON null literal, not as an empty string.
        if (value == null)
        {
            WriteNull();
            return;
        }

        TokenWrite(value, JsonTokenType.String);
    }

    public override void WriteNull()
    {
        TokenWrite(StringTable.foup(619636266), JsonTokenType.Literal);
    }

    public override void WriteBoolean(bool value)
    {
        TokenWrite(value ? StringTable.foup(619596592) : StringTable.foup(619611739), JsonTokenType.Literal);
    }

    public void WriteNumber(int value)
    {
        TokenWrite(value.ToString(CultureInfo.InvariantCulture), JsonTokenType.Literal);
    }

    public override void WriteNumber(long value)
    {
        TokenWrite(value.ToString(CultureInfo.InvariantCulture), JsonTokenType.Literal);
    }

    public override void WriteNumber(double value)
    {
        // JSON has no form for NaN or infinity, so these values are rejected instead of written.
        if (double.IsNaN(value) || double.IsInfinity(value))
            throw new ArgumentOutOfRangeException(StringTable.foup(620704713), value, null);

        // The invariant culture keeps the decimal separator a period whatever the thread's culture
        // is.
        TokenWrite(value.ToString(CultureInfo.InvariantCulture), JsonTokenType.Literal);
    }

    private bool HasIndent()
    {
        return _indent != string.Empty;
    }

    private void WriteLineIfRequired()
    {
        if (!HasIndent())
            return;

        _writer.WriteLine();
    }

    private void Indent(int? depth)
    {
        if (!HasIndent())
            return;

        int i = depth ?? Depth();

        for (int k = 0; k < i; k++)
            _writer.Write(_indent);
    }

    private void BeginScope(ScopeType scope)
    {
        // The bracket is written as a token of the enclosing scope before the new scope is pushed,
        // so it gets the parent's comma, line break and pending name, and it counts as one item of
        // the parent.
        TokenWrite(scope == ScopeType.Array ? StringTable.foup(619637620) : StringTable.foup(619638264), JsonTokenType.StartScope);
        _scopeItemCount.Push(0);
        _scopeTypeStack.Push(scope);
    }

    private void EndScope()
    {
        if (Depth() == 0)
            throw new InvalidOperationException(StringTable.foup(620704708));

        if (_pendingPropertyName != null)
            throw new InvalidOperationException(string.Concat(StringTable.foup(620704744), _pendingPropertyName));

        // An empty scope closes right after its opening bracket; otherwise the closer goes on a
        // new line indented one level less than its contents, so at depth 2 it is indented once.
        if (_scopeItemCount.Peek() > 0)
        {
            WriteLineIfRequired();
            Indent(Depth() - 1);
        }

        // The kind popped here picks the closing bracket, and both stacks shrink together to keep
        // Depth() in step.
        _writer.Write(_scopeTypeStack.Pop() == ScopeType.Array ? StringTable.foup(619636306) : StringTable.foup(619637992));
        _scopeItemCount.Pop();
    }

    /// <summary>
    /// With an indent of two spaces, WriteStartObject writes the brace and pushes depth 1, and
    /// WritePropertyName("a") holds the name. WriteNumber(1) then sees a count of 0, so it writes
    /// no comma; it breaks the line, indents once, writes the escaped name, its separator and 1,
    /// and raises the count to 1. WriteEndObject breaks the line and writes the brace at indent 0.
    /// </summary>
    private void TokenWrite(string json, JsonTokenType type)
    {
        // Only a bracket or a string may start the document; a bare literal at top level throws.
        if (Depth() == 0 && type == JsonTokenType.Literal)
            throw new InvalidOperationException(StringTable.foup(620704679));

        TextWriter writer = _writer;

        if (Depth() > 0)
        {
            if (_scopeTypeStack.Peek() == ScopeType.Object && _pendingPropertyName == null)
                throw new InvalidOperationException(StringTable.foup(620704622));

            // A comma goes before every item after the first in the current scope.
            if (_scopeItemCount.Peek() > 0)
                writer.Write(',');

            WriteLineIfRequired();
        }

        string pendingPropertyName = _pendingPropertyName;
        _pendingPropertyName = null;

        if (pendingPropertyName != null)
        {
            Indent(null);
            WriteStringEscape(pendingPropertyName, writer);
            // The separator after the name is chosen by whether indentation is on.
            writer.Write(HasIndent() ? StringTable.foup(619380214) : StringTable.foup(619641090));
        }

        // Array items are indented here, while object items were already indented ahead of their
        // name.
        if (Depth() > 0 && _scopeTypeStack.Peek() == ScopeType.Array)
            Indent(null);

        switch (type)
        {
            case JsonTokenType.String:
                WriteStringEscape(json, writer);
                break;
            default:
                writer.Write(json);
                break;
        }

        // A top-level token has no scope to be counted in.
        if (Depth() > 0)
            _scopeItemCount.SetTop(_scopeItemCount.Peek() + 1);
    }

    private static void WriteStringEscape(string value, TextWriter writer)
    {
        // A null value is treated as empty, so only the two quote marks are written.
        int length = (value ?? string.Empty).Length;

        writer.Write('"');
        for (int k = 0; k < length; k++)
        {
            char ch = value[k];
            switch (ch)
            {
                default:
                {
                    // A backslash or a quote is escaped with a leading backslash.
                    if (ch == '\\' || ch == '"')
                    {
                        writer.Write('\\');
                        writer.Write(ch);
                        break;
                    }

                    // Any other character at or above space, non-ASCII included, is written
                    // unchanged.
                    if (ch >= ' ')
                    {
                        writer.Write(ch);
                        break;
                    }

                    // Each remaining control character is written as a table prefix followed by
                    // its code, formatted with a table format string.
                    writer.Write(StringTable.foup(619380111));
                    writer.Write(((int)ch).ToString(StringTable.foup(619380120), CultureInfo.InvariantCulture));
                    break;
                }

                // These five control characters get their own table strings instead of the generic
                // form.
                case '\b':
                    writer.Write(StringTable.foup(619522032));
                    break;

                case '\t':
                    writer.Write(StringTable.foup(619635401));
                    break;

                case '\n':
                    writer.Write(StringTable.foup(619635440));
                    break;

                case '\f':
                    writer.Write(StringTable.foup(619380150));
                    break;

                case '\r':
                    writer.Write(StringTable.foup(619635394));
                    break;
            }
        }
        writer.Write('"');
    }

    private enum ScopeType : byte
    {
        Array,
        Object
    }

    private enum JsonTokenType
    {
        Literal,
        String,
        StartScope
    }

    /// <summary>
    /// A growable, array-backed stack of value types; index 0 is the bottom, and enumeration runs
    /// from bottom to top.
    /// </summary>
    private struct ValueStack<T0> : IEnumerable<T0> where T0 : struct
    {
        private T0[] _array;
        private int _count;

        /// <summary>Initializes a new instance of <see cref="ValueStack{T0}"/>,
        /// that is empty and has the specified initial capacity.</summary>
        public ValueStack(int capacity)
            : this()
        {
            _array = new T0[capacity];
            _Store(0);
        }

        private int _Capacity()
        {
            return _array.Length;
        }

        /// <summary>Gets the number of elements in the <see cref="ValueStack{T0}"/>.</summary>
        public int Count()
        {
            return _count;
        }

        private void _Store(int value)
        {
            _count = value;
        }

        /// <summary>Returns the object at the top of the <see cref="ValueStack{T0}"/> without removing it.</summary>
        public T0 Peek()
        {
            if (Count() <= 0)
                throw new InvalidOperationException();

            return _array[Count() - 1];
        }

        public void SetTop(T0 item)
        {
            // There is no emptiness check here; callers use it only when the stack holds at least
            // one item.
            _array[Count() - 1] = item;
        }

        /// <summary>Returns an enumerator for the stack.</summary>
        public IEnumerator<T0> GetEnumerator()
        {
            for (int k = 0; k < Count(); k++)
                yield return _array[k];
        }

        System.Collections.IEnumerator
            System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Push(T0 item)
        {
            // Capacity doubles when full, with a floor of 4: 8 becomes 16, and 0 becomes 4.
            if (Count() == _Capacity())
                Array.Resize(ref _array, Math.Max(_Capacity()*2, 4));

            _array[Count()] = item;
            _Store(Count() + 1);
        }

        /// <summary>Removes and returns the object at the top of the <see cref="ValueStack{T0}"/>.</summary>
        public T0 Pop()
        {
            if (Count() == 0)
                throw new InvalidOperationException();

            T0 result = Peek();
            // The vacated slot is cleared to default before the count shrinks.
            SetTop(default(T0));
            _Store(Count() - 1);

            return result;
        }
    }
}
