/*
 * One step of a reference-parsing state machine. Characters that pass alzz go to parser.WriteTo. A
 * terminating character parses the buffered text as a number and stores it on the root node. Any
 * other character reports an error.
 */
using System.Globalization;

internal sealed class NumericCharacterReferenceState : CharacterReferenceState
{
	public override void Process(TemplateParser parser, CharReader2 reader)
	{
		if (CharClassifier.alzz(reader.fhkm()))
		{
			parser.WriteTo(reader);
			return;
		}
		// Terminators are the end condition fhkn, '/', '?' and '#', a backslash when the root's
		// ejju holds, or any character once an initial state is set.
		if (reader.fhkn() || CharClassifier.alzx(reader.fhkm(), '/', '?', '#') || (parser.GetRootNode().ejju() && reader.fhkm() == '\\') || parser.GetInitialState() != null)
		{
			if (!parser.IsBufferEmpty())
			{
				ushort code;
				// NumberStyles.None accepts digits only, so "+1", " 1" or "65536" fail and are
				// reported like a bad character.
				if (!ushort.TryParse(parser.GetBufferText(), NumberStyles.None, CultureInfo.InvariantCulture, out code))
				{
					parser.gfpd(StringTable5.Lookup(-845064095));
					parser.BeginResults();
					return;
				}
				// When diqn matches the code against ejjq, null is stored instead of the number.
				if (AttributeNames.nme.diqn(parser.GetRootNode().ejjq, code))
				{
					parser.GetRootNode().ejjn = null;
				}
				else
				{
					parser.GetRootNode().ejjn = code;
				}
				parser.ClearBuffer();
			}
			// An initial state stops parsing here, before the state changes.
			if (parser.GetInitialState() != null)
			{
				parser.RequestStop();
				return;
			}
			parser.SetState(CharacterReferenceState.bhjz);
			reader.fhkt();
			return;
		}
		parser.gfpd(StringTable5.Lookup(-845064095));
		parser.BeginResults();
	}
}
