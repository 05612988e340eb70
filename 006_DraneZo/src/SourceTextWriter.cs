/// <summary>
/// Turns an expression tree into a compact text form by visiting its nodes and appending to one
/// builder: conditionals as cond(a, b, c), ranges as for(start, end), unary nodes as map(x), type
/// references as ref(Name) and delegates as func(MethodName). Render makes a new writer for each
/// call, so output from separate expressions never mixes.
/// </summary>
internal sealed class SourceTextWriter : NodeVisitor4
{
    private readonly System.Text.StringBuilder builder;

    private SourceTextWriter()
    {
        builder = new System.Text.StringBuilder();
    }

    private void Emit(string text)
    {
        builder.Append(text);
    }

    private void Emit(char ch)
    {
        builder.Append(ch);
    }

    public static string Render(Expression2 expr)
    {
        SourceTextWriter writer = new SourceTextWriter();
        expr.Accept(writer);
        return writer.builder.ToString();
    }

    protected internal override void VisitDelegate(DelegateBinding exprN)
    {
        Emit("func");
        Emit('(');
        Emit(exprN.GetDelegate().Method.Name);
        Emit(')');
    }

    protected internal override void VisitBlock(Block2 exprN)
    {
        Emit('{');
        // The base visit handles the block's children, so the braces wrap whatever they emit.
        base.VisitBlock(exprN);
        Emit('}');
    }

    protected internal override void VisitTriple(TripleValue exprN)
    {
        Emit("cond(");
        Visit(exprN.GetFirst());
        Emit(", ");
        Visit(exprN.GetSecond());
        Emit(", ");
        Visit(exprN.GetThird());
        Emit(')');
    }

    protected internal override void VisitConstant(ConstantNode exprN)
    {
        // Null prints as null and strings are quoted without escaping. A value whose ToString
        // equals its type name, as happens for objects that do not override ToString, prints as
        // const(TypeName), and any other value prints as its ToString text.
        if (exprN.GetValue() != null)
        {
            string text = exprN.GetValue().ToString();
            if (exprN.GetValue() is string)
            {
                Emit('"');
                Emit(text);
                Emit('"');
            }
            else if (text == exprN.GetValue().GetType().ToString())
            {
                Emit("const(");
                Emit(text);
                Emit(')');
            }
            else
            {
                Emit(text);
            }
        }
        else
        {
            Emit("null");
        }
    }

    protected internal override void VisitTypeOf(TypeOfNode exprN)
    {
        Emit("ref(");
        Emit(exprN.GetValueType().Name);
        Emit(')');
    }

    protected internal override void VisitRange(RangeNode exprN)
    {
        Emit("for(");
        Visit(exprN.GetStart());
        Emit(", ");
        Visit(exprN.GetEnd());
        Emit(')');
    }

    protected internal override void VisitUnary(UnaryNode exprN)
    {
        Emit("map(");
        Visit(exprN.GetOperand());
        Emit(')');
    }

    public override string ToString()
    {
        return builder.ToString();
    }
}
