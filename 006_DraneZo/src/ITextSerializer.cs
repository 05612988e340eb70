/*
 * Turns a NodeRef into text, either returned as a string by ToText or written to a TextWriter by
 * WriteTo. Both come in the same five shapes: no options, an ICounter64, a bool, both of these, or
 * SerializerSettings.
 */
using System.IO;

internal interface ITextSerializer
{
    //
    // Instance methods
    //
    string ToText(NodeRef p0);

    string ToText(NodeRef p0, ICounter64 p1);

    string ToText(NodeRef p0, bool p1);

    string ToText(NodeRef p0, ICounter64 p1, bool p2);

    string ToText(NodeRef p0, SerializerSettings p1);

    void WriteTo(NodeRef p0, TextWriter p1);

    void WriteTo(NodeRef p0, TextWriter p1, ICounter64 p2);

    void WriteTo(NodeRef p0, TextWriter p1, bool p2);

    void WriteTo(NodeRef p0, TextWriter p1, ICounter64 p2, bool p3);

    void WriteTo(NodeRef p0, TextWriter p1, SerializerSettings p2);
}
