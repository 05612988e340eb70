/*
 * Collects operators in order next to a current matrix and prints them separated by single spaces.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DraneZo;

internal sealed class ContentStreamBuilder
{
    private Matrix matrix;
    private List<Operator> operators;

    public ContentStreamBuilder()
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

    public void AddOperator(Operator op)
    {
        GetOperators().Add(op);
    }

    /// <summary>
    /// The copy gets a new list holding the same Operator references, so later additions to either
    /// builder stay separate; its matrix is the new one its constructor made, not this builder's.
    /// </summary>
    public ContentStreamBuilder Clone()
    {
        ContentStreamBuilder copy = new ContentStreamBuilder();
        copy.SetOperators(GetOperators().ToList());
        return copy;
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        foreach (Operator op in GetOperators())
        {
            builder.Append(op);
            builder.Append(' ');
        }
        // Drops the trailing space: operators a, b, c print as "a b c", and no operators give an
        // empty string.
        if (builder.Length > 0)
        {
            builder.Length--;
        }
        return builder.ToString();
    }
}
