/*
 * Checks one footnote arc of an XBRL instance or an inline XBRL document. An error is reported
 * through the base adapter when the arc's from side has no locators, and another when its to side
 * has no footnotes.
 */
using System.Collections.Generic;
using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Inline;
using Aspose.Finance.Xbrl.Validator;

internal sealed class FootnoteArcChecker : XbrlDocumentAdapter
{
	private FootnoteArc arc;

	public FootnoteArcChecker(XbrlInstance instance, FootnoteArc footnoteArc)
		: base(instance)
	{
		this.arc = footnoteArc;
	}

	public FootnoteArcChecker(InlineXbrlDocument document, FootnoteArc footnoteArc)
		: base(document)
	{
		this.arc = footnoteArc;
	}

	internal void ValidateArc()
	{
		// The two checks run independently, so an arc missing both ends gets two errors. A null
		// list and an empty list count the same.
		List<LocatorElement> fromLocs = arc.GetFromLocs();
		if (fromLocs == null || fromLocs.Count == 0)
		{
			string message = StringTable2.GetString(1901470038) + arc.From + StringTable2.GetString(1901471176) + arc.To + StringTable2.GetString(1901471221);
			AddError(new ArcValidationError(ValidationErrorCode.FootnoteArcFromNotFound, message, arc));
		}

		List<Footnote> toFootnotes = arc.GetToFootnotes();
		if (toFootnotes == null || toFootnotes.Count == 0)
		{
			string message2 = StringTable2.GetString(1901470038) + arc.From + StringTable2.GetString(1901471176) + arc.To + StringTable2.GetString(1901470065);
			AddError(new ArcValidationError(ValidationErrorCode.FootnoteArcToNotFound, message2, arc));
		}
	}
}
