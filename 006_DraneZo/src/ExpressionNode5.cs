/// <summary>
/// Represents a leaf node over a span of source tokens, together with the error object it was built
/// for. The constructor normalizes the end token. TextValue reads the span's text from the owning
/// view by token offsets. ToString wraps that text in a message whose format depends on the runtime
/// type of the stored error. The node never reports itself as null and never has children.
/// </summary>
internal sealed class ExpressionNode5 : WrapperNode2
{
public IRowCounter owner;
public Token2 start;
public Token2 end;
public ScriptException2 expression;

    public ExpressionNode5(IMatrixView view, Token2 startToken, Token2 endToken, ScriptException2 error)
    {
        // Because && binds tighter than ||, the end falls back to the start token in two cases:
        // when it is null, or when it lies before the start and its kind is not Unset. An Unset
        // end is kept so TextValue can treat the span as open.
        if (endToken == null || endToken.GetOffset() < startToken.GetOffset() &&
            endToken.GetKind() != DefaultValues.Unset)
        {
            endToken = startToken;
        }

        owner = view;
        start = startToken;
        end = endToken;
        expression = error;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsNull()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int ChildCount()
    {
        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string TextValue()
    {
        var text = default(string);
        if (start != null)
        {
            var num = start.GetOffset();
            var index = end.GetOffset();
            // An Unset end token makes the span run to the owner's current index; for example,
            // start offset 10 and current index 25 call GetText(10, 25).
            if (end.GetKind() == DefaultValues.Unset)
            {
                index = ((IMatrixView)owner).GetIndex();
            }

            text = ((IMatrixView)owner).GetText(num, index);
        }
        else if (start is IPropertyList)
        {
            text = ((IObjectModel)owner).GetText(start, end);
        }
        else
        {
            text = StringDecoder2.GetString(1580706767);
        }

        return text;
    }

    public override string ToString()
    {
        // These type checks run in order and the first match wins, so an error matching several
        // types gets the earliest format.
        if (expression is TaggedValue2)
        {
            var str = StringDecoder2.GetString(1580708879);
            var indexValue = ((TaggedValue2)expression).GetIndexValue();
            return str + indexValue + StringDecoder2.GetString(1580706472);
        }

        if (expression is LabeledScriptException)
        {
            return StringDecoder2.GetString(1580708885) + ((LabeledScriptException)expression).GetLabel() + StringDecoder2.GetString(1580708897) + TextValue() +
                   StringDecoder2.GetString(1580706472);
        }

        if (expression is IndexedBase)
        {
            return StringDecoder2.GetString(1580708913) + expression.GetLocation() + StringDecoder2.GetString(1580708897) + TextValue() + StringDecoder2.GetString(1580706472);
        }

        return expression is LocatedError
            ? StringDecoder2.GetString(1580709083) + expression.GetLocation() + StringDecoder2.GetString(1580708897) + TextValue() + StringDecoder2.GetString(1580706472)
            : StringDecoder2.GetString(1580709095) + TextValue() + StringDecoder2.GetString(1580706472);
    }
}
