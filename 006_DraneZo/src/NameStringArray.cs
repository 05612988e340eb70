/*
 * Reads a count-prefixed run of integer pairs from a ReaderStream and turns each pair into a
 * string in the array that GetStrings returns. A first value of -1 picks one of seven fixed
 * strings by the second value, and any other pair is formatted into a template.
 */
using System.Text;

internal sealed class NameStringArray : Pair6
{
	private string[] strings;

	public string[] GetStrings()
	{
		return strings;
	}

	public static NameStringArray ReadFrom(ReaderStream sdr)
	{
		NameStringArray result = new NameStringArray();
		int num = sdr.CreateLengthReader().ReadCount();
		string[] array = new string[num];
		for (int i = 0; i < num; i++)
		{
			int num2 = sdr.CreateListReader().ReadValue();
			int num3 = sdr.CreateListReader().ReadValue();
			if (num2 == -1)
			{
				// A second value outside 0 to 6 matches no case and leaves that slot null.
				switch (num3)
				{
					case 0:
						array[i] = StringDecoder2.GetString(1580727499);
						break;
					case 1:
						array[i] = StringDecoder2.GetString(1580727509);
						break;
					case 2:
						array[i] = StringDecoder2.GetString(1580727546);
						break;
					case 3:
						array[i] = StringDecoder2.GetString(1580727430);
						break;
					case 4:
						array[i] = StringDecoder2.GetString(1580727460);
						break;
					case 5:
						array[i] = StringDecoder2.GetString(1580728143);
						break;
					case 6:
						array[i] = StringDecoder2.GetString(1580728155);
						break;
				}
			}
			else
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendFormat(StringDecoder2.GetString(1580728167), num2, num3);
				array[i] = stringBuilder.ToString();
			}
		}

		result.strings = array;
		return result;
	}
}
