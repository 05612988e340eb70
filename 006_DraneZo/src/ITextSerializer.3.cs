/// <summary>
/// Serializes an OpcodeEntry node either to a returned string or into a TextWriter. Each target has
/// five overload shapes: plain, with IIntegerProvider options, with a boolean flag, with both
/// options and flag, or with a SerializeOptions filter. Every string method has a writer
/// counterpart that takes the same extra arguments.
/// </summary>
internal interface ITextSerializer {
    string SerializeToString(OpcodeEntry node);
    string SerializeToStringWithOptions(OpcodeEntry node, IIntegerProvider options);
    string SerializeToStringFlag(OpcodeEntry node, bool flag);
    string SerializeToStringWithOptionsFlag(OpcodeEntry node, IIntegerProvider options, bool flag);
    string SerializeToStringWithFilter(OpcodeEntry node, SerializeOptions filter);
    void SerializeToWriter(OpcodeEntry node, System.IO.TextWriter writer);
    void SerializeToWriterWithOptions(OpcodeEntry node, System.IO.TextWriter writer, IIntegerProvider options);
    void SerializeToWriterFlag(OpcodeEntry node, System.IO.TextWriter writer, bool flag);
    void SerializeToWriterWithOptionsFlag(OpcodeEntry node, System.IO.TextWriter writer, IIntegerProvider options, bool flag);
    void SerializeToWriterWithFilter(OpcodeEntry node, System.IO.TextWriter writer, SerializeOptions filter);
}
