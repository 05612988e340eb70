static partial class ItemHelpers
{
	public static void WriteEntry(CharacterListFilter writer, ResourceCacheBase cache
		, string text, ElementState state, ItemHelpers.ItemContext context)
	{
		// Null, empty or one particular text writes nothing at all, not even the enclosing
		// cinj/cink pair.
		if (string.IsNullOrEmpty(text) || text == StringDecoder2.GetString(1580251371
			))
		{
			return;
		}
		writer.cinj(StringDecoder2.GetString(1580238528));
		// The content matrix is skipped when __n5e19f7ec6d4f40a44a87b435 returns true.
		if (state.Content() != null && !state.Content().__n5e19f7ec6d4f40a44a87b435())
		{
			writer.WriteMatrix(StringDecoder2.GetString(1580238741), state.Content());
		}
		if ((context & ItemHelpers.ItemContext.Output) != 0)
		{
			writer.WriteFloat(StringDecoder2.GetString(1580237228), state.Width());
			writer.cinr(StringDecoder2.GetString(1580237242), GraphicsHelpers.OrientationName(state.Border
				()));
			// Height is written only when Border is 0.
			if (((int)state.Border()) == 0)
			{
				writer.WriteFloat(StringDecoder2.GetString(1580236865), state.Height());
			}
			writer.cinr(StringDecoder2.GetString(1580236910), GraphicsHelpers.AlignmentName(state.Background(
				)));
			writer.cinr(StringDecoder2.GetString(1580236913), GraphicsHelpers.AlignmentName(state.Background(
				)));
			// Opacity and weights are written only for a non-empty array, and each weight is
			// divided by Width first.
			if (state.Weights() != null && state.Weights().Length > 0)
			{
				writer.WriteFloat(StringDecoder2.GetString(1580236830), state.Opacity());
				writer.cinr(StringDecoder2.GetString(1580236839), GraphicsHelpers.AlignmentName(state.Background
					()));
				writer.cinr(StringDecoder2.GetString(1580236851), ItemHelpers.FormatWeights(state.Weights
					(), state.Width()));
			}
		}
		writer.cinr(StringDecoder2.GetString(1580474588), text);
		// The Width flag adds a trail block from StartPoint and the Output flag a lead block from
		// EndPoint, both after the text and before cink.
		if ((context & ItemHelpers.ItemContext.Width) != 0)
		{
			ItemHelpers.WriteTrailBlock(writer, cache, state.StartPoint());
		}
		if ((context & ItemHelpers.ItemContext.Output) != 0)
		{
			ItemHelpers.WriteLeadBlock(writer, cache, state.EndPoint());
		}
		writer.cink();
	}

	private static string FormatWeights(float[] weights, float scale)
	{
		System.Text.StringBuilder sb;
		sb = new System.Text.StringBuilder();
		// Values are joined by single spaces with none after the last: weights {2, 4} with scale 4
		// format 0.5 and 1.
		for (int i = 0; i < weights.Length; i++)
		{
			sb.Append(ValueConverter6.FormatFloatTwo(weights[i] / scale));
			if (i < weights.Length - 1)
			{
				sb.Append(' ');
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// WriteLeadBlock and WriteTrailBlock differ only in the label passed to cinj; each wraps one
	/// BrushWriter.WriteBrush call between cinj and cink.
	/// </summary>
	internal static void WriteLeadBlock(CharacterListFilter writer, ResourceCacheBase 
		cache, IPaint paint)
	{
		writer.cinj(StringDecoder2.GetString(1580237017));
		BrushWriter.WriteBrush(writer, cache, paint);
		writer.cink();
	}

	internal static void WriteTrailBlock(CharacterListFilter writer, ResourceCacheBase 
		cache, IPaint paint)
	{
		writer.cinj(StringDecoder2.GetString(1580238549));
		BrushWriter.WriteBrush(writer, cache, paint);
		writer.cink();
	}
}
