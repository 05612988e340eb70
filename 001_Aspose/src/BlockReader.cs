/*
 * Walks a token stream from a RecordReader4 until a token of kind 0 ends the current level.
 * ProcessBlock creates a BlockParser for each kind-1 token and passes kind 11 to
 * ProcessStatements, which reads the header first. ProcessStatements reads or skips the other
 * kinds, stores a kind-11 value in options.OptionThree, and for kind 10 opens a related part
 * through the shared context and reads it with a ColorReader.
 */
using System.Linq;


#nullable disable
internal sealed class BlockReader
{
	private ParseContext context;

	internal BlockParser parser;

	internal OptionFlags options;

	internal BlockReader(ParseContext ownerBand)
	{
		context = ownerBand;
		options = new OptionFlags();
	}

	internal void ProcessStatements(RecordReader4 xmlReader, bool checkStart)
	{
		if (checkStart)
		{
			xmlReader.ReadHeader();
		}
		while (true)
		{
			ParseToken token = xmlReader.NextToken();
			switch (token.Kind)
			{
			default:
				xmlReader.Skip(token.Payload);
				break;
			case 0:
				return;
			case 1:
				xmlReader.ReadValue();
				break;
			case 2:
				xmlReader.ReadGroup();
				break;
			case 7:
				xmlReader.ReadText();
				break;
			case 8:
				xmlReader.ReadValue();
				break;
			case 10:
			{
				PayloadMessage4 message = PayloadMessage4.Read(xmlReader);
				// When OpenPart returns null, nothing is read for this token and the loop
				// continues.
				RecordReader4 partReader = context.OpenPart(message.Code, RecordId.ExternalLink, context.CurrentPart, false);
				if (partReader != null)
				{
					ColorReader colorReader = new ColorReader(context);
					colorReader.Read(partReader, RecordId.ExternalLink);
				}
				break;
			}
			case 11:
				options.OptionThree = xmlReader.ReadValue();
				break;
			}
		}
	}

	internal void ProcessBlock(RecordReader4 xmlReader)
	{
		while (true)
		{
			ParseToken token = xmlReader.NextToken();
			switch (token.Kind)
			{
			default:
				xmlReader.Skip(token.Payload);
				break;
			case 0:
				return;
			case 1:
				// Each kind-1 token replaces the previous parser, so the field keeps only the last
				// one.
				parser = new BlockParser();
				parser.ReadFrom(xmlReader);
				break;
			case 11:
				ProcessStatements(xmlReader, checkStart: true);
				break;
			}
		}
	}
}
