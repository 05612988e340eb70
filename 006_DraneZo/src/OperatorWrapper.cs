/*
 * OperatorWrapper adapts a scanner owner to an IMatrixView token input, and answers operand, name
 * and input-stream queries from that inner view. It also builds synthetic tokens for symbols the
 * input lacks. ContentStream is a separate container for a Matrix and an ordered list of
 * operators, with a copy operation and a space-separated text form.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DraneZo;

internal class OperatorWrapper : IScannerOwner
{
    protected internal IMatrixView Inner;

    public override void Reset()
    {
        base.Reset();
        if (Inner != null)
            Inner.Decrement(0);
    }

    protected override object GetOperand(IRowCounter input)
    {
        return ((IMatrixView)input).LookAhead(1);
    }

    /// <summary>
    /// Creates a synthetic token of the expected type. Its text uses the type's name from
    /// GetTokenNames, or fixed text when the type is Unset, and it is positioned at the column and
    /// end line of a nearby token.
    /// </summary>
    protected override object GetMissingSymbol(IRowCounter input, ScriptException2 error, int expectedType, GrammarRule follow)
    {
        string text = null;
        if (expectedType == DefaultValues.Unset)
        {
            text = StringDecoder2.GetString(1580707900);
        }
        else
        {
            text = StringDecoder2.GetString(1580708040) + GetTokenNames()[expectedType] + StringDecoder2.GetString(1580706472);
        }

        SourceSpan token = new SourceSpan(expectedType, text);
        Token2 current = ((IMatrixView)input).LookAhead(1);
        // When the next token has no line, the previous token's position is used instead.
        if (current.GetLine() == DefaultValues.Unset)
        {
            current = ((IMatrixView)input).LookAhead(-1);
        }

        token.column = current.GetColumn();
        token.SetEndLine(current.GetEndLine());
        token.SetIndex(0);
        return token;
    }

    internal virtual IMatrixView GetInner() { return Inner; }

    internal virtual void SetInner(IMatrixView value)
    {
        // Inner is cleared first so that Reset skips the Decrement call on the old view. The new
        // view is attached only after the reset.
        Inner = null;
        Reset();
        Inner = value;
    }

    #region Properties

    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return Inner.GetLabel();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override IRowCounter GetInputStream()
    {
        return Inner;
    }

    #endregion
    #region Methods

    public virtual void WriteOperation(string name, int index)
    {
        // Supplies the inner view's next token as the extra argument to the base writer.
        base.WriteOperation(name, index, Inner.LookAhead(1));
    }

    public virtual void WriteOperationLine(string name, int index)
    {
        base.WriteOperationLine(name, index, Inner.LookAhead(1));
    }

    #endregion
}

internal sealed class ContentStream
{
    private Matrix matrix;
    private List<Operator> operators;

    public ContentStream()
    {
        SetMatrix(new Matrix());
        SetOperators(new List<Operator>());
    }

    public Matrix GetMatrix()
    {
        return matrix;
    }

    public void SetMatrix(Matrix value)
    {
        matrix = value;
    }

    public List<Operator> GetOperators()
    {
        return operators;
    }

    private void SetOperators(List<Operator> value)
    {
        operators = value;
    }

    public void Append(Operator op)
    {
        this.GetOperators().Add(op);
    }

    /// <summary>
    /// Only the operator list is copied, as a new list holding the same Operator objects. The copy
    /// keeps the new Matrix created by its own constructor.
    /// </summary>
    public ContentStream Clone()
    {
        ContentStream copy = new ContentStream();
        copy.SetOperators(this.GetOperators().ToList());
        return copy;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        foreach (Operator op in GetOperators())
        {
            sb.Append(op);
            sb.Append(' ');
        }
        // remove last space
        if (sb.Length > 0)
            --sb.Length;

        return sb.ToString();
    }
}
