/*
 * Reads a set of options from a token stream. ReadFrom calls bqzm once and then reads tokens until
 * one has kind 0. Kinds 1 to 10 each fill their own field, and any other kind is passed with its
 * payload to bqyq so the loop can go on. Fields whose kind never appears keep their defaults, and
 * a repeated kind overwrites the earlier value.
 */
using System.Runtime.CompilerServices;

internal sealed class RecordOptions
{
	internal static RecordOptions ReadFrom(RecordReader4 reader)
	{
		RecordOptions options = new RecordOptions();
		reader.bqzm();
		for (;;)
		{
			ParseToken token = reader.bqyr();
			if (token.Kind == 0)
			{
				return options;
			}
			switch (token.Kind)
			{
				case 1:
					// Kinds 1 to 3 are read with bqzd as unsigned values, while the flag kinds are
					// read with bqza.
					options.FirstValue = reader.bqzd();
					break;
				case 2:
					options.SecondValue = reader.bqzd();
					break;
				case 3:
					options.ThirdValue = reader.bqzd();
					break;
				case 4:
					options.Flag4 = reader.bqza();
					break;
				case 5:
					options.EmbeddedObject = PayloadRecord.Read(reader);
					break;
				case 6:
					options.Flag6 = reader.bqza();
					break;
				case 7:
					options.Flag7 = reader.bqza();
					break;
				case 8:
					options.Flag8 = reader.bqza();
					break;
				case 9:
					options.Payload = Extension.bhet(reader);
					break;
				case 10:
					options.Flag10 = reader.bqza();
					break;
				default:
					reader.bqyq(token.Payload);
					break;
			}
		}
	}

	internal uint FirstValue;

	internal uint SecondValue;

	internal uint ThirdValue;

	internal bool Flag4;

	internal PayloadRecord EmbeddedObject;

	internal bool Flag6;

	internal bool Flag7;

	internal bool Flag8;

	internal bool Flag10;

	internal Extension Payload;
}
