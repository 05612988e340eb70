using System.Collections.Generic;

internal sealed class WordJoiner : TypedHandler<IEnumerable<AnimatedInteger>>
{
	/// <summary>
	/// Joins the serialized values with single spaces, with no separator at the ends; an empty
	/// sequence gives "".
	/// </summary>
	public override string Format(IEnumerable<AnimatedInteger> values, TextState2 state)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		using (IEnumerator<AnimatedInteger> enumerator = values.GetEnumerator())
		{
			if (enumerator.MoveNext())
			{
				sb.Append(SerializerRegistry.Serialize<AnimatedInteger>(enumerator.Current));
				while (enumerator.MoveNext())
				{
					sb.Append(' ').Append(SerializerRegistry.Serialize<AnimatedInteger>(enumerator.Current));
				}
			}
		}
		return sb.ToString();
	}
}
