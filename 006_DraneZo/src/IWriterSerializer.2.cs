/*
 * Writes CSS structures to a TextWriter: a style sheet, a block, a rule, or a single declaration
 * value paired with a ColorSpaceInput. Each has one overload without IRenderOptions and one with
 * it, giving eight methods.
 */
using System.IO;

interface IWriterSerializer
{
    void Serialize(ICssStyleSheet styleSheet, System.IO.TextWriter writer);
    void Serialize(ICssStyleSheet styleSheet, System.IO.TextWriter writer, IRenderOptions options);
    void Serialize(ICssBlock block, System.IO.TextWriter writer);
    void Serialize(ICssBlock block, System.IO.TextWriter writer, IRenderOptions options);
    void Serialize(ICssRule rule, System.IO.TextWriter writer);
    void Serialize(ICssRule rule, System.IO.TextWriter writer, IRenderOptions options);
    void SerializeValue(ColorSpaceInput input, ICssDeclaration declaration, System.IO.TextWriter writer);
    void SerializeValue(ColorSpaceInput input, ICssDeclaration declaration, System.IO.TextWriter writer, IRenderOptions options);
}
