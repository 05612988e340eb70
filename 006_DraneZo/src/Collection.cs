/*
 * Declares serialization of a ChildNode, either to a returned string or to a TextWriter. Overloads
 * take no extras, a nub value, an indent flag, both together, or a sup value.
 */
using System.IO;

internal interface Collection
{
    string Serialize(ChildNode node);

    string Serialize(ChildNode node, nub options);

    string Serialize(ChildNode node, bool indent);

    string Serialize(ChildNode node, nub options, bool indent);

    string Serialize(ChildNode node, sup formatter);

    void Write(ChildNode node, TextWriter writer);

    void Write(ChildNode node, TextWriter writer, nub options);

    void Write(ChildNode node, TextWriter writer, bool indent);

    void Write(ChildNode node, TextWriter writer, nub options, bool indent);

    void Write(ChildNode node, TextWriter writer, sup formatter);
}
