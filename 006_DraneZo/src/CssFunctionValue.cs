/*
 * Holds one required and one optional primitive argument, renders them as linear-gradient text,
 * and turns them into a counter definition; the text cannot be assigned.
 */
using System.Text;

internal sealed class CssFunctionValue : NotSupportedWriter
{
    private CssPrimitiveValue first;
    private CssPrimitiveValue second;

    internal CssFunctionValue(CssPrimitiveValue firstArgument, CssPrimitiveValue secondArgument)
      : base(25)
    {
      first = firstArgument;
      second = secondArgument;
    }

    internal CssPrimitiveValue GetFirstArgument()
    {
      return first;
    }

    internal CssPrimitiveValue GetSecondArgument()
    {
      return second;
    }

    public override string CSSText
    {
      get
      {
        // With arguments a and b the text is linear-gradient(a, b); with no second argument it is
        // linear-gradient(a).
        StringBuilder stringBuilder = new StringBuilder("linear-gradient(");
        stringBuilder.Append(first.GetStringValue());
        if (second != null)
        {
          stringBuilder.Append(", ");
          stringBuilder.Append(second.GetStringValue());
        }
        stringBuilder.Append(')');
        return stringBuilder.ToString();
      }
      set
      {
        ThrowHelper.ThrowError15();
      }
    }

    public override CounterDefinition GetCounterValue()
    {
      string identifier = first.GetStringValue();
      // A missing second argument becomes a null list style in the counter definition.
      string listStyle = second != null ? second.GetStringValue() : null;
      return new CounterDefinition(identifier, listStyle, null);
    }
}
