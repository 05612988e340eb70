/// <summary>
/// Converts a string into a pnz using graphics state and a namespace resolver, and creates
/// resolvers from opcode entries.
/// </summary>
internal interface IConverter
{
    pnz Convert(string p0, GraphicsStateValue p1, INamespaceResolver p2);
    INamespaceResolver CreateConverter(OpcodeEntry p0);
}
