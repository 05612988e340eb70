/*
 * Serializes a ChildNode either to a returned string or to a TextWriter, with matching overload
 * sets on both sides: the node alone, with ILongValue options, with a pretty flag, with both, or
 * with IFormatSettings.
 */
using System.IO;

namespace DraneZo;

internal interface ITextSerializer3
{
    string Serialize(ChildNode node);

    string Serialize(ChildNode node, ILongValue options);

    string Serialize(ChildNode node, bool pretty);

    string Serialize(ChildNode node, ILongValue options, bool pretty);

    string Serialize(ChildNode node, IFormatSettings settings);

    void WriteTo(ChildNode node, TextWriter writer);

    void WriteTo(ChildNode node, TextWriter writer, ILongValue options);

    void WriteTo(ChildNode node, TextWriter writer, bool pretty);

    void WriteTo(ChildNode node, TextWriter writer, ILongValue options, bool pretty);

    void WriteTo(ChildNode node, TextWriter writer, IFormatSettings settings);
}
