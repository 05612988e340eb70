/*
 * Reads a token stream into fields. Parse loops over tokens until one of kind 0, sending each
 * known kind to a field. Kind 8 enters a nested details section, and within it kind 1 enters a
 * nested extra section. Each section ends at its own kind-0 token and returns to the loop above
 * it. Unknown kinds are skipped by passing their payload to bqyq.
 */
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class RecordBundle
{
	/// <summary>
	/// Created in the constructor, so it is never null after construction. Top-level kind-1 tokens
	/// append to it, while a repeated kind on any other field overwrites the earlier value.
	/// </summary>
	internal List<PayloadMessage4> Items;

	internal PayloadMessage4 HeaderValue;

	internal PayloadMessage4 FirstValue;

	internal PayloadMessage4 SecondValue;

	internal PayloadMessage4 FourthValue;

	internal PayloadMessage4 FifthValue;

	internal string Title;

	internal string Description;

	internal double[] Weights;

	internal PayloadMessage4 ExtraValue;

	/// <summary>
	/// Set by top-level kind 3 and by details kind 4, whichever is read last. FourthValue is shared
	/// the same way, by top-level kind 9 and details kind 12.
	/// </summary>
	internal PayloadMessage4 ThirdValue;

	internal PayloadMessage4 DetailValueA;

	internal PayloadMessage4 DetailValueB;

	internal PayloadMessage4 DetailValueC;

	internal string DetailLabel;

	internal string DetailText;

	internal RecordBundle()
	{
		Items = new List<PayloadMessage4>();
	}

	internal static RecordBundle Parse(RecordReader4 reader)
	{
		RecordBundle bundle = new RecordBundle();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return bundle;
			case 1:
				bundle.Items.Add(PayloadMessage4.Read(reader));
				break;
			case 8:
				bundle.ParseDetails(reader);
				break;
			case 3:
				bundle.ThirdValue = PayloadMessage4.Read(reader);
				break;
			case 4:
				bundle.HeaderValue = PayloadMessage4.Read(reader);
				break;
			case 5:
				bundle.FirstValue = PayloadMessage4.Read(reader);
				break;
			case 6:
				bundle.SecondValue = PayloadMessage4.Read(reader);
				break;
			case 7:
				bundle.FifthValue = PayloadMessage4.Read(reader);
				break;
			case 9:
				bundle.FourthValue = PayloadMessage4.Read(reader);
				break;
			case 10:
				bundle.Title = reader.bqzb();
				break;
			case 11:
				bundle.Description = reader.bqzb();
				break;
			case 12:
				bundle.Weights = WorkbookUtils.ReadDoublePair(reader);
				break;
			default:
				reader.bqyq(token.Payload);
				break;
			}
		}
	}

	private void ParseDetails(RecordReader4 reader)
	{
		// bqzm is called on entering the nested section. A kind-0 token then ends only this
		// section, and Parse's loop continues.
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return;
			case 13:
			case 14:
			// Kinds 13 and 14 are skipped like any unhandled kind.
			default:
				reader.bqyq(token.Payload);
				break;
			case 1:
				ParseExtra(reader);
				break;
			case 3:
				DetailText = reader.bqzb();
				break;
			case 4:
				ThirdValue = PayloadMessage4.Read(reader);
				break;
			case 5:
				DetailValueA = PayloadMessage4.Read(reader);
				break;
			case 6:
				DetailValueB = PayloadMessage4.Read(reader);
				break;
			case 7:
				DetailValueC = PayloadMessage4.Read(reader);
				break;
			case 9:
				DetailLabel = reader.bqzb();
				break;
			case 12:
				FourthValue = PayloadMessage4.Read(reader);
				break;
			}
		}
	}

	private void ParseExtra(RecordReader4 reader)
	{
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return;
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			default:
				reader.bqyq(token.Payload);
				break;
			// Kind 7 is the only kind this section stores. All others are skipped.
			case 7:
				ExtraValue = PayloadMessage4.Read(reader);
				break;
			}
		}
	}
}
