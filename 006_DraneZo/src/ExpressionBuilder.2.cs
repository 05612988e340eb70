/// <summary>
/// Turns the symbol chain that starts at writer.head and follows gonm into an ExpressionTree of
/// factory nodes linked through athn. The chain begins with an operand built from the head symbol.
/// After that, gonq and gong symbols append operands, and gonr, gonw, gonu and gonv symbols append
/// factory.athy nodes for their flag. The root is factory.aths() unless the first such operator has
/// kind gogr, which selects atht(). CreateOperand chooses by kind gogt, gogv or gguh, then by
/// bracketing, and throws ArgumentOutOfRangeException otherwise. A null writer throws
/// ArgumentNullException.
/// </summary>
internal sealed class ExpressionBuilder
{
    public ExpressionTree Build(NodeWriter writer)
    {
        if (writer == null)
        {
            throw new System.ArgumentNullException(StringTable5.Lookup(-844949603));
        }

        SymbolReference symbol = writer.head;
        ExpressionTree.cbh current;
        ExpressionTree.cbh root = factory.aths();
        bool first = true;
        ExpressionTree.cbh firstOperand = CreateOperand(symbol);
        current = firstOperand;
        for (; symbol != null; symbol = symbol.gonm)
        {
            NodeFlag flag = symbol.gonk;
            switch (flag)
            {
            case NodeFlag.gonq:
            case NodeFlag.gong:
                current.athn = CreateOperand(symbol);
                current = current.athn;
                continue;
            case NodeFlag.gonr:
            case NodeFlag.gonw:
            case NodeFlag.gonu:
            case NodeFlag.gonv:
                if (first && symbol.gonl == NodeKind3.gogr)
                {
                    root = factory.atht();
                }

                first = false;
                current.athn = factory.athy(symbol.gonk);
                current = current.athn;
                continue;
            }
        }

        root.athn = firstOperand;
        return new ExpressionTree(root);
    }

    private ExpressionTree.cbh CreateOperand(SymbolReference symbol)
    {
        NodeKind3 kind = symbol.gonl;
        if (kind == NodeKind3.gogt)
        {
            return factory.athu(symbol);
        }

        if (kind == NodeKind3.gogv)
        {
            return factory.athw(symbol);
        }

        if (kind == NodeKind3.gguh)
        {
            return factory.athv(symbol);
        }

        if (symbol.IsBracketed())
        {
            return factory.athx(symbol);
        }

        throw new System.ArgumentOutOfRangeException();
    }

    public ExpressionBuilder()
    {
    }

    readonly ExpressionTree.cbm factory = ExpressionTree.athh;
}
