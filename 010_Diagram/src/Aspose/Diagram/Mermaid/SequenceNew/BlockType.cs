/*
 * Lists the kinds of Mermaid sequence-diagram blocks, including else branches.
 */
namespace Aspose.Diagram.Mermaid.SequenceNew
{
    public enum BlockType
    {
        Loop,
        Alt,
        Else,
        Par,
        Opt,
        Critical
    }
}
