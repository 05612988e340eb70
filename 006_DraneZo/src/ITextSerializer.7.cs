using System.IO;

/// <summary>
/// ToText(node, null) is ambiguous between the ILengthProvider2 and SerializationOptions overloads
/// and fails to compile unless the null is cast; the WriteTo variants have distinct names and avoid
/// this.
/// </summary>
internal interface ITextSerializer {
    string ToText(DomNodeBase node);
    string ToText(DomNodeBase node, ILengthProvider2 style);
    string ToText(DomNodeBase node, bool indent);
    string ToText(DomNodeBase node, ILengthProvider2 style, bool indent);
    string ToText(DomNodeBase node, SerializationOptions options);
    void WriteTo(DomNodeBase node, TextWriter writer);
    void WriteToWithStyle(DomNodeBase node, TextWriter writer, ILengthProvider2 style);
    void WriteToWithFlag(DomNodeBase node, TextWriter writer, bool indent);
    void WriteToWithStyleFlag(DomNodeBase node, TextWriter writer, ILengthProvider2 style, bool indent);
    void WriteToWithOptions(DomNodeBase node, TextWriter writer, SerializationOptions options);
}
