/*
 * Sends each code token through the base renderer as a separator, a line break or the token
 * itself. A newline that ends at a block statement becomes a separator only when the options were
 * ready at construction.
 */
using System.Runtime.CompilerServices;

#nullable disable
internal sealed class BlockTokenHandler : ChildRendererBase
{
    public BlockTokenHandler(global::System.IO.TextWriter writer, SharedWriterOptions options) : base(writer, options)
    {
        this.SetInlineAllowed(options.IsReady());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    protected bool IsInlineAllowed()
    {
        return this.inlineAllowed;
    }

    private void SetInlineAllowed(bool inlineAllowed)
    {
        this.inlineAllowed = inlineAllowed;
    }

    protected override void ProcessToken(string text, ContentWriter4.TokenKind kind, ref ContentWriter4.TokenRef token)
    {
        // The newline flag is tested first, so a newline token that also carries Boolean never
        // reaches the separator branch below.
        if (FlagExtensions.HasFlag(kind, ContentWriter4.TokenKind.Newline))
        {
            if (this.IsInlineAllowed() && this.IsBlockStatement(ref token))
            {
                this.WriteSeparator();
                return;
            }
            this.WriteLineBreak();
            return;
        }
        else if (FlagExtensions.HasFlag(kind, ContentWriter4.TokenKind.Boolean) || FlagExtensions.HasFlag(this.GetLastTokenKind(), ContentWriter4.TokenKind.Arguments))
        {
            this.WriteSeparator();
            return;
        }
        this.WriteToken();
    }

    protected bool IsBlockStatement(ref ContentWriter4.TokenRef token)
    {
        BlockNode2 block = this.GetNode(token) as BlockNode2;
        // Compact mode needs a BlockNode2 with at least one statement; otherwise only the node
        // kind counts.
        if (!this.IsCompactMode())
        {
            return this.GetNode(token).GetKind() == NodeKind5.BlockStatement;
        }
        return block != null && block.GetStatements().Count > 0;
    }

    private bool inlineAllowed;
}
