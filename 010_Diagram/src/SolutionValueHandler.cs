/*
 * Reads and writes a Value element whose content is either plain text in Val or a nested
 * SolutionXML element with a name attribute and raw XML. ApplyChanges, unless
 * abas().__na9ad7503c5e09269c9b033da() is true, opens the element with the stored WriteMode,
 * writes Ufev and the content, then closes it.
 */
using System;

internal sealed class SolutionValueHandler : ElementBase
{
	private Aspose.Diagram.Value value;

	private WriteMode writeMode;

	public SolutionValueHandler(Aspose.Diagram.Value value, DisposableBase2 owner) : base(value.GetContext(), owner)
	{
		this.value = value;
	}

	public SolutionValueHandler(Aspose.Diagram.Value value, DisposableBase2 owner, WriteMode mode) : base(value.GetContext(), owner)
	{
		this.value = value;
		writeMode = mode;
	}

	protected override void ReadSource()
	{
		fuq(value.Ufev);
	}

	protected override void WriteSource()
	{
		fur(value.Ufev);
	}

	public override void ApplyChanges()
	{
		if (!abas().__na9ad7503c5e09269c9b033da())
		{
			abaq().snv(abas().wom(), writeMode);
			WriteSource();
			WriteSolutionXml();
			abaq().snw();
		}

		return;
	}

	protected override void ReadSolutionXml()
	{
		TokenReader reader = new TokenReader();
		reader.ooh(string.Empty);
		OptionalFlag isText = new OptionalFlag();
		isText.SetValue(false);
		try
		{
			bool found = abap().eyo(isText, reader);
			if (found)
			{
				// isText starts false and is set through eyo. Text goes straight to Val, and a
				// child element is accepted only under the name that WriteSolutionXml emits.
				if (isText.GetValue())
				{
					value.Val = reader.ooh();
				}
				else if (reader.ooh() == StringTable.GetString2(-231435902))
				{
					value.SolutionXML.Name = abap().eyo(StringTable.GetString2(-231419173), string.Empty);
					value.SolutionXML.XmlValue = abap().eyt(StringTable.GetString2(-231435902));
				}
				else
				{
					DiagramErrors.ThrowDiagramError(string.Empty);
				}
			}
		}
		catch (Exception ex)
		{
			// Any failure is rethrown as a diagram error whose message combines the current token,
			// abas().wok() and the original message.
			string format = StringTable.GetString2(-231421885);
			string[] args = new string[2];
			args[0] = reader.ooh();
			args[1] = abas().wok();
			DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(format, args) + ex.Message);
		}
		return;
	}

	protected override void WriteSolutionXml()
	{
		if (!value.IsEmpty())
		{
			// Empty values write nothing. When afsk() is false, the element form is written;
			// otherwise Val is written as text.
			if (!value.SolutionXML.afsk())
			{
				abaq().snv(StringTable.GetString2(-231435902));
				abaq().snw(StringTable.GetString2(-231419173), value.SolutionXML.Name);
				abaq().snx(value.SolutionXML.XmlValue);
				abaq().snw();
			}
			else
			{
				abaq().snw(value.Val);
			}
		}
		return;
	}
}
