/*
 * Parses a source node into a float sequence. A node that is itself a number token gives one
 * value; otherwise each child is examined in order.
 */
using System.Collections.Generic;
using System.Globalization;

internal sealed class FloatSequenceParser : ObjectFactoryBase<IEnumerable<float>>
{
	public override Builder<IEnumerable<float>> CreateReader(CreationContext context)
	{
		return new FloatListBuilder(context);
	}

	public override IEnumerable<float> ParseFloats(CreationContext context, ParseInput input)
	{
		SourceNode node = input.GetNode();
		// A node of kind 0 with null content is rejected before anything is parsed.
		if (node.GetKind() == 0 && node.GetContent() == null)
		{
			ErrorHelper.ThrowErrorCode12();
		}
		FloatListBuilder builder = (FloatListBuilder)CreateReader(context);
		// Kinds 17 and 24 are parsed with the invariant culture, so a dot is always the decimal
		// separator whatever the machine's locale.
		if (node.GetKind() == 17 || node.GetKind() == 24)
		{
			builder.Add(float.Parse(node.GetToken().GetText(), CultureInfo.InvariantCulture));
			return builder.Build();
		}
		int count = node.GetChildCount();
		for (int index = 0; index < count; index++)
		{
			INode child = node.GetChild(index);
			switch (child.GetKind())
			{
				// Kinds 6 and 62 are skipped. Any child kind other than these four raises error
				// code 12.
				case 6:
				case 62:
					continue;
				case 17:
				case 24:
					builder.Add(float.Parse(child.GetText(), CultureInfo.InvariantCulture));
					continue;
			}
			ErrorHelper.ThrowErrorCode12();
		}
		return builder.Build();
	}
}
