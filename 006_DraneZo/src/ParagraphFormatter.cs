/*
 * Turns a laid-out paragraph into a list of Word paragraph sprms and passes it to the builder
 * context. First, AdjustRightIndent may hand spare line width to feuu. Next, when tab stops differ
 * from one another or number more than 64, tabs after the first line are replaced with spaces.
 * Each item is then attached to the context, and a number run is added if the paragraph asks for
 * one. Last come the sprms for indent, list, tabs, spacing, rsid and justification. Tab stops that
 * are used up are removed from the paragraph's own list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using Aspose.Doc.wordcore;

internal sealed class ParagraphFormatter
{
	/// <summary>
	/// Finds the widest line end as bwjg() plus bwjh(). For example, with maxRight 300 and
	/// availableWidth 400, it passes 100 to feuu, provided no line check returns first.
	/// </summary>
	private static void AdjustRightIndent(EmptyParagraph paragraph, float availableWidth)
	{
		List<TextLine> lines = paragraph.feul();
		// A single line or an empty paragraph is left unchanged.
		if (lines.Count < 2)
		{
			return;
		}
		
		float maxRight = 0f;
		for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
		{
			maxRight = Math.Max(maxRight, lines[lineIndex].bwjg() + lines[lineIndex].bwjh());
		}
		
		for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
		{
			FormattedTextRun firstRun = lines[lineIndex].bwjf()[0];
			// Stops the adjustment if a later line starts with the looked-up string and its font
			// size is larger than cryz gives for a space in that font.
			if (lineIndex > 0 && firstRun.GetText().StartsWith(StringTable5.Lookup(-844756260)) && firstRun.GetFontSize() > firstRun.GetParent().Font().cryz(' ', firstRun.GetParent().Size()))
			{
				return;
			}
			// Stops if a line end plus the next line's bwji() is still below maxRight. The last
			// line has no next line, so it is not tested.
			if (lineIndex < lines.Count - 1 && lines[lineIndex].bwjg() + lines[lineIndex].bwjh() + lines[lineIndex + 1].bwji() < maxRight)
			{
				return;
			}
		}
		
		if (maxRight < availableWidth)
		{
			paragraph.feuu(availableWidth - maxRight);
		}
	}

	public void ApplyParagraphFormat(EmptyParagraph paragraph, BuilderContext context)
	{
		// The right-indent adjustment is skipped whenever bsdo() is true.
		if (!context.gtyi().eapr().afwg().bsdo())
		{
			AdjustRightIndent(paragraph, context.gtyg());
		}
		
		if (paragraph.feuk().Count > 0)
		{
			StringBuilder text = new StringBuilder();
			foreach (FormattedTextRun item in paragraph.fevh())
			{
				FormattedTextRun run = item;
				text.Append(run.GetText());
			}
			
			// Splitting on '\r' gives one more part than there are returns. For example, "a\rb\r"
			// gives 3 parts, so the count is 2.
			int lineBreakCount = text.ToString().Split(new char[] { '\r' }).Length - 1;
			if (lineBreakCount > 0 || paragraph.feuk().Count > 64)
			{
				// Tabs count as uniform only when every stop's fevn() equals the first stop's.
				bool uniformTabs = true;
				float firstTabPosition = 0f;
				for (int tabIndex = 0; tabIndex < paragraph.feuk().Count; tabIndex++)
				{
					EmptyParagraph.TabStop2 tabStop = paragraph.feuk()[tabIndex];
					if (tabIndex == 0)
					{
						firstTabPosition = tabStop.fevn();
					}
					else if (!firstTabPosition.Equals(tabStop.fevn()))
					{
						uniformTabs = false;
						break;
					}
				}
				
				if (!uniformTabs || paragraph.feuk().Count > 64)
				{
					// Tabs up to and including the first run that has '\r' only add to usedTabs
					// and are kept. Tabs in later runs are swapped for spaces.
					int usedTabs = 0;
					bool pastFirstLine = false;
					foreach (FormattedTextRun run in paragraph.fevh())
					{
						if (!string.IsNullOrEmpty(run.GetText()) && paragraph.feuk().Count != 0)
						{
							int tabCount = run.GetText().Split(new char[] { '\t' }).Length - 1;
							if (!pastFirstLine)
							{
								usedTabs += tabCount;
								if (run.GetText().IndexOf('\r') != -1)
								{
									pastFirstLine = true;
								}
							}
							else if (pastFirstLine)
							{
								for (int tab = 0; tab < tabCount; tab++)
								{
									if (usedTabs < paragraph.feuk().Count)
									{
										// Each pass replaces the first tab left in the run.
										int tabPosition = run.GetText().IndexOf('\t');
										run.SetText(run.GetText().Remove(tabPosition, 1));
										// The space count is fevm() rounded, at least 1, so 2.6
										// gives 3. Removing the stop at usedTabs moves the next
										// stop into that index, so usedTabs never changes.
										int spaceCount = (int)Math.Round((double)paragraph.feuk()[usedTabs].fevm());
										if (spaceCount == 0)
										{
											spaceCount = 1;
										}
										StringBuilder spaces = new StringBuilder();
										for (int space = 0; space < spaceCount; space++)
										{
											spaces.Append(' ');
										}
										run.SetText(run.GetText().Insert(tabPosition, spaces.ToString()));
										paragraph.feuk().RemoveAt(usedTabs);
									}
								}
							}
						}
					}
				}
			}
		}
		
		// Holds the parent font of the last text run attached. The number run uses it below.
		StyledFont lastFont = null;
		for (int index = 0; index < paragraph.fevh().Count; index++)
		{
			IAttachable item = paragraph.fevh()[index];
			FormattedTextRun textRun = item as FormattedTextRun;
			if (textRun != null)
			{
				lastFont = textRun.GetParent();
			}
			item.Attach(context);
		}
		
		if (paragraph.feue)
		{
			if (lastFont != null)
			{
				FormattedTextRun numberRun = new FormattedTextRun();
				numberRun.SetText(context.gtyk().ToString());
				// With no glyph for a space, or when hbju() is not zero, the metrics come from the
				// context and the font size instead of the parent font.
				if (lastFont.Font().crxl()[' '] == null || lastFont.Font().crxl()[' '].hbju() != 0)
				{
					numberRun.GetMetrics().dzsp(context.gtyf());
					numberRun.GetMetrics().dzsr(lastFont.Size());
				}
				else
				{
					numberRun.SetParent(lastFont);
				}
				numberRun.SetTextColor(Color.Black);
				numberRun.Attach(context);
			}
			else
			{
				// With no text run, gtyk() is written through eaql and its cihn() passed to eaqj.
				context.gtyi().eaql().ciht(context.gtyk().ToString());
				context.gtyi().eaqj().dwjm(context.gtyi().eaql().cihn());
			}
		}
		
		Paragraphs2 properties = new Paragraphs2();
		properties.dumc(0);
		// The left indent is feuz() if it is not zero, else fevb(), else 0.
		properties.duma().Add(Sprm.Create(SprmCode.sprmPDxaLeft180, !paragraph.feuz().Equals(0f) ? (short)UnitConverter2.cgcc(paragraph.feuz()) : (paragraph.fevb() != 0f ? (short)UnitConverter2.cgcc(paragraph.fevb()) : (short)0)));
		
		if (paragraph.fevh().Count > 0)
		{
			Hyperlink3 listItem = paragraph.fevh()[0] as Hyperlink3;
			if (listItem != null)
			{
				// A leading Hyperlink3 marks a list item at level 0 with its ehth() reference.
				properties.duma().Add(Sprm.Create(SprmCode.sprmPIlvl, new byte[1]));
				properties.duma().Add(Sprm.Create(SprmCode.sprmPIlfo, listItem.ehth()));
			}
		}
		
		if (paragraph.feuk().Count > 0)
		{
			TabsProperty tabs = new TabsProperty();
			StringBuilder allText = new StringBuilder();
			foreach (FormattedTextRun run in paragraph.fevh())
			{
				allText.Append(run.GetText());
			}
			
			// Only as many stops as tab characters are written, in order. With three stops and two
			// tabs, the first two are written, then removed.
			int tabCharCount = allText.ToString().Split(new char[] { '\t' }).Length - 1;
			int addedCount = 0;
			foreach (EmptyParagraph.TabStop2 tabStop in paragraph.feuk())
			{
				if (addedCount != tabCharCount)
				{
					// A stop at position 0 is written as 1.
					tabs.godp().asnd().Add((short)UnitConverter2.cgcc((tabStop.fevn().Equals(0f) ? 1f : tabStop.fevn())));
					RecordEntry entry = new RecordEntry();
					entry.bqjx(tabStop.fevo());
					entry.bqjz(tabStop.fevp());
					tabs.godp().asne().Add(entry);
					addedCount++;
				}
			}
			
			// Capping the count keeps RemoveRange within the list.
			if (tabCharCount > paragraph.feuk().Count)
			{
				tabCharCount = paragraph.feuk().Count;
			}
			paragraph.feuk().RemoveRange(0, tabCharCount);
			
			MemoryStream stream = new MemoryStream();
			tabs.__ne615c8d6406eccdde53b4a9c(new BinaryWriter(stream));
			BlockItem tabsSprm = Sprm.Create(SprmCode.sprmPChgTabsPapx, stream.ToArray());
			properties.duma().Add(tabsSprm);
		}
		
		// The right indent is lowered by 2 before it is converted.
		properties.duma().Add(Sprm.Create(SprmCode.sprmPDxaRight, !paragraph.feut().Equals(0f) ? (short)UnitConverter2.cgcc(paragraph.feut() - 2f) : (short)0));
		// A left or first-line indent of 1 or less is written as 0.
		properties.duma().Add(Sprm.Create(SprmCode.sprmPDxaLeft, paragraph.feup() > 1f ? (short)UnitConverter2.cgcc(paragraph.feup()) : (short)0));
		properties.duma().Add(Sprm.Create(SprmCode.sprmPDxaLeft1, paragraph.feur() > 1f ? (short)UnitConverter2.cgcc(paragraph.feur()) : (short)0));
		properties.duma().Add(Sprm.Create(SprmCode.sprmPDyaBefore, paragraph.feuv() > 0f ? (short)UnitConverter2.cgcc(paragraph.feuv()) : (short)0));
		// Spacing above 1 is stored as 65536 minus the converted value, so a converted 240 becomes
		// 65296. Spacing of 1 or less is written as converted.
		int lineSpacing = (paragraph.fevd() > 1f ? (65536 - (short)UnitConverter2.cgcc(paragraph.fevd())) : (short)UnitConverter2.cgcc(paragraph.fevd()));
		properties.duma().Add(Sprm.Create(SprmCode.sprmPDyaLine, !paragraph.fevd().Equals(0f) ? lineSpacing : 0));
		properties.duma().Add(Sprm.Create(SprmCode.sprmPDyaAfter, !paragraph.feux().Equals(0f) ? (short)UnitConverter2.cgcc(paragraph.feux()) : (short)0));
		properties.duma().Add(Sprm.Create(SprmCode.sprmPRsid, new byte[] { 32, 75, 221, 0 }));
		
		// Alignments other than the three listed keep 0.
		byte justification = 0;
		switch (paragraph.fevf())
		{
		case Alignment.Center:
			justification = 1;
			break;
		case Alignment.Left:
			justification = 0;
			break;
		case Alignment.Right:
			justification = 2;
			break;
		}
		properties.duma().Add(Sprm.Create(SprmCode.sprmPJc, new byte[] { justification }));
		// dumf() runs after every sprm is added. Then asxy gets the properties, the cihn()
		// position, and whether the output is DocX.
		properties.dumf();
		context.gtyi().eaqi().asxy(properties, context.gtyi().eaql().cihn(), context.gtyi().eapr().afwh() == DocFormat.DocX);
	}
}
