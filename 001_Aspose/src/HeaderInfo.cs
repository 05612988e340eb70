/*
 * Holds four unsigned values and a byte payload read from a tagged token stream. Two instances
 * compare equal when all four values match, regardless of payload.
 */
using Aspose.Cells;
internal sealed class HeaderInfo
{
	internal byte[] payload;

	internal uint firstValue;

	internal uint secondValue;

	internal uint thirdValue;

	internal uint fourthValue;

	internal HeaderInfo()
	{
	}

	internal HeaderInfo(uint first, uint second, uint third, uint fourth)
	{
		firstValue = first;
		secondValue = second;
		thirdValue = third;
		fourthValue = fourth;
	}

	public override bool Equals(object obj)
	{
		HeaderInfo other = obj as HeaderInfo;
		if (other == null)
		{
			return false;
		}
		if (firstValue == other.firstValue && secondValue == other.secondValue && thirdValue == other.thirdValue)
		{
			return fourthValue == other.fourthValue;
		}
		return false;
	}

	/// <summary>
	/// Reads tokens until one of kind 0. Kinds 1 to 5 fill the payload and the four values, and a
	/// repeated kind overwrites the earlier value. Any other kind has its payload passed to bqyq.
	/// </summary>
	internal static HeaderInfo Deserialize(RecordReader4 reader)
	{
		HeaderInfo info = new HeaderInfo();
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return info;
			case 1:
				info.payload = reader.bqzc();
				continue;
			case 2:
				info.firstValue = reader.bqzd();
				continue;
			case 3:
				info.secondValue = reader.bqzd();
				continue;
			case 4:
				info.thirdValue = reader.bqzd();
				continue;
			case 5:
				info.fourthValue = reader.bqzd();
				continue;
			}
			reader.bqyq(token.Payload);
		}
	}

	public override int GetHashCode()
	{
		return base.GetHashCode();
	}
}
