/*
 * Walks dict-style operand streams: integers and reals are pushed on the operand stack, and each
 * named operator goes with the cursor to the handler set through SetHandler, which therefore has
 * to be set before Process runs. Kinds other than the three handled are ignored.
 */
using System;
using Aspose.Font.Cff.CharStrings;
using Aspose.Font.Sources;

internal sealed class RecordProcessor : MessageProcessorBase
{
	protected override void HandleMessage(IndexCursor cs)
	{
		DictOperandReader reader = (DictOperandReader)cs;
		switch (reader.PeekKind())
		{
		case OperandKind.Operator:
		{
			string text = reader.ReadOperatorName();
			if (text != null)
			{
				GetHandler().HandleToken(text, cs);
			}
			else
			{
				LogOnce(text);
			}
			break;
		}
		case OperandKind.Integer:
			Buffer.Push(reader.ReadInt());
			break;
		case OperandKind.Real:
			Buffer.Push(reader.ReadReal());
			break;
		}
	}

	protected override IndexCursor CreateMessage(ByteSegment binaryReader)
	{
		ByteSegment binaryReader2 = binaryReader;
		return new DictOperandReader(binaryReader2);
	}
}
