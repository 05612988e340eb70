using System.Collections.Generic;
using System;

/// <summary>
/// A qualified rule: its owning selector, the prelude component values and an optional block in
/// curly braces.
/// </summary>
internal sealed class SelectorBlock : CssNode
{
    private readonly TokenSelector selector;

    private ValueChain block;

    private readonly List<ComponentValue> prelude = new List<ComponentValue>();

    public SelectorBlock(TokenSelector qualifiedSelector)
    {
        if (qualifiedSelector == null)
        {
            // The selector is required because GetSourceSpan always reads the start and the source
            // from it.
            throw new ArgumentNullException(StringResolver.bsm(-1069034582));
        }

        this.selector = qualifiedSelector;
    }

    public TokenSelector Owner()
    {
        return this.selector;
    }

    public List<ComponentValue> Prelude
    {
        get { return this.prelude; }
    }

    public ValueChain Block
    {
        get { return this.block; }
    }

    /// <summary>
    /// Sets a curly braces block item.
    /// </summary>
    /// <param name="value">The block item.</param>
    /// <exception cref="ArgumentException">
    /// Block is not null and does not start with a
    /// <see cref="CssTokenKind.OpeningCurlyBracketToken"/> token.
    /// </exception>
    public void Body(ValueChain value)
    {
        // Null is allowed and clears the block; GetSourceSpan then falls back to the prelude or
        // the selector.
        if (value != null && value.Start().Kind != CssTokenKind.OpeningCurlyBracketToken)
        {
            throw new ArgumentException(StringResolver.bsm(-1069034612));
        }

        this.block = value;
    }

    /// <summary>
    /// Gets the span of the complete qualified rule.
    /// </summary>
    /// <returns>A span starting at the selector.</returns>
    /// <remarks>When the rule has a block, it ends with the block. Otherwise it ends
    /// with the last prelude element, or with the selector when there is no prelude.
    /// </remarks>
    public TextSpan GetSourceSpan()
    {
        int end;

        if (this.Block != null)
        {
            end = this.Block.GetSourceRange().End();
        }
        // no block
        else if (!CollectionHelpers.IsEmpty(this.Prelude))
        {
            // last prelude component
            end = this.Prelude[this.Prelude.Count - 1].GetRawValue().End();
        }
        else
        {
            // no prelude, the selector's span is used
            end = ((NamedDeclarationBase)this.Owner()).GetParent().End();
        }

        // The span always starts at the selector's parent start; only the end changes with the
        // block and the prelude.
        return TextSpan.bxv(
            ((NamedDeclarationBase)this.Owner()).GetParent().Source(),
            ((NamedDeclarationBase)this.Owner()).GetParent().Start(),
            end);
    }
}
