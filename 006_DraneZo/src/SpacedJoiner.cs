using System.Collections.Generic;
using System.Text;

/// <summary>
/// Joins animated numbers into a space-separated string.
/// </summary>
internal sealed class SpacedJoiner : TypedHandler<IEnumerable<AnimatedNumber>>
{
    /// <summary>
    /// Values are joined with single spaces and no trailing separator; an empty sequence yields an
    /// empty string.
    /// </summary>
    public override string Format(IEnumerable<AnimatedNumber> values, TextState2 state)
    {
        StringBuilder text = new StringBuilder();
        using (IEnumerator<AnimatedNumber> enumerator = values.GetEnumerator())
        {
            if (enumerator.MoveNext())
            {
                // The first value is written without a leading space, and every later one is
                // preceded by one.
                text.Append(SerializerRegistry.Serialize<AnimatedNumber>(enumerator.Current));
                while (enumerator.MoveNext())
                {
                    text.Append(' ').Append(SerializerRegistry.Serialize<AnimatedNumber>(enumerator.Current));
                }
            }
        }
        return text.ToString();
    }
}
