/*
 * Writes one worksheet as a series of text lines through CommandWriter.ebg, with a
 * PageBreakPlanner built for the same sheet supplying block descriptions, segment renderers and
 * index limits. Write emits a pair of totals lines first, then one line per planner block, then
 * every row segment followed by a list of per-index sizes, and finally a closing string. Stored
 * rows are written in order, and the gaps between them and the tail up to the planner's last index
 * are filled with empty segments. Consecutive empty segments with no owner are collapsed into one
 * segment with a multiplier.
 */
using System;
using System.Collections;


		internal sealed class ReportBuilder {
			private CommandWriter writer;
			private DocumentSession session;
			private Worksheet2 sheet;
			private ArrayList entries;
			private double defaultRowHeight;
			private int widthInPixels;
			private ArchiveSession archiveSession;
			private PageBreakPlanner planner;
			private bool isFirstSegment = true;

			internal ReportBuilder(ArchiveSession owner, Worksheet2 source, CommandWriter output) {
				archiveSession = owner;
				sheet = source;
				writer = output;
				planner = new PageBreakPlanner(archiveSession, source);
				session = archiveSession.archive;
				entries = new ArrayList();
				// Default row height and pixel width are read once here, so later changes to the
				// sheet do not reach this builder.
				defaultRowHeight = sheet.CellTable().GetDefaultRowHeight();
				widthInPixels = sheet.CellTable().GetWidthInPixels();
			}


			internal void Write() {
				WriteTotals();
				WriteBlocks();
				WriteRows();
				writer.ebg(StringTable2.fmp(1901523109));
			}

			private void WriteRows() {
				int lastRow, rowNumber;
				Worksheet table = sheet.CellTable();
				table.CellCount();
				lastRow = -1;
				// Rows are taken in stored order, and a jump of more than one, such as from row 0
				// to row 3, first writes rows 1 and 2 as empty segments.
				for (rowNumber = 0; rowNumber < table.GetCells().Count; rowNumber++) {
					int id;
					SheetRow row = table.GetCells().cad(rowNumber);
					id = row.RowIndex;
					if (id > lastRow + 1) {
						WriteEmptyRows(lastRow, id);
					}
					WriteRow(row);
					lastRow = id;
				}
				// Pads after the last stored row so every index up to the planner's last one is
				// written; the +1 is needed because WriteEmptyRows stops before its upper bound.
				if (lastRow < planner.GetLastIndex()) {
					WriteEmptyRows(lastRow, planner.GetLastIndex() + 1);
				}
				WriteEntrySizes();
			}

			private void WriteEmptyRows(int fromTopicID, int toTopicID) {
				FormulaRenderer prevSecValues = null;
				// Both bounds are exclusive: fromTopicID 0 and toTopicID 3 produce indices 1 and
				// 2.
				for (int i = fromTopicID + 1; i < toTopicID; i++) {
					FormulaRenderer secValues = planner.CreateSegmentFrom(null, i);
					// A run of mergeable segments becomes one segment, so three such rows in a row
					// give one written segment whose multiplier was raised twice.
					if (CanMerge(prevSecValues, secValues)) {
						prevSecValues.SetMultiplier(prevSecValues.GetMultiplier() + 1);
					} else {
						if (prevSecValues != null) {
							WriteSegment(prevSecValues);
						}
						prevSecValues = secValues;
					}
				}
				if (prevSecValues != null) {
					WriteSegment(prevSecValues);
				}
			}

			private bool CanMerge(FormulaRenderer prevSec, FormulaRenderer secValue) {
				if (prevSec == null || secValue == null) {
					return false;
				}

				// Only segments with no owning row and no content merge; any owned or non-empty
				// segment starts a new run.
				if (prevSec.GetOwner() == null && prevSec.IsEmpty() &&
					secValue.GetOwner() == null && secValue.IsEmpty()) {
					return true;
				}

				return false;
			}

			private void WriteEntrySizes() {
				writer.ebg(StringTable2.fmp(1901523026));
				writer.ebg(StringTable2.fmp(1901523067));

				// The bound is inclusive, so a GetMaxIndex of 4 writes five lines, each with the
				// raw size and its value converted by the session accumulator.
				for (int i = 0; i <= planner.GetMaxIndex(); i++) {
					int periodID = planner.GetEntrySize(i);
					double date = archiveSession.GetAccumulator().agv(periodID);
					System.Text.StringBuilder sBuilder = new System.Text.StringBuilder(StringTable2.fmp(1901522949));
					sBuilder.Append(NumberFormatter.eex(periodID)).Append(StringTable2.fmp(1901522998))
						.Append(NumberFormatter.eex(date)).Append(StringTable2.fmp(1901522989));
					writer.ebg(sBuilder.ToString());
				}

				writer.ebg(StringTable2.fmp(1901527005));
				writer.ebg(StringTable2.fmp(1901526984));
			}

			private void WriteRow(SheetRow groupConcept) {
				FormulaRenderer sv = planner.CreateSegmentFrom(groupConcept, groupConcept.GetRowIndex());
				int dateID = -1;
				// A cell whose column index equals that of the cell just before it is skipped, so
				// only the first cell of each such run is processed; the renderer then fills in up
				// to the planner's maximum index.
				for (int datesCntr = 0; datesCntr < groupConcept.GetCellCount(); datesCntr++) {
					Cell date = groupConcept.GetCell(datesCntr);
					if (dateID != date.GetColumnIndex()) {
						sv.ProcessCell(date);
						dateID = date.GetColumnIndex();
					}
				}
				sv.ProcessCellsUpTo(planner.GetMaxIndex());

				WriteSegment(sv);
			}

			private void WriteSegment(FormulaRenderer sv) {
				// Only the first segment this builder writes, whether empty or not, gets
				// includeDetails set.
				if (isFirstSegment) {
					sv.includeDetails = true;
					isFirstSegment = false;
				}

				WriteSegmentHeader(sv);

				ArrayList al = sv.BuildDescriptions();
				for (int i = 0; i < al.Count; i++) {
					String s = (String)al[i];
					writer.ebg(s);
				}

				writer.ebg(StringTable2.fmp(1901527005));
			}

			private void WriteSegmentHeader(FormulaRenderer cvalues) {
				double val = cvalues.SumWidth();
				System.Text.StringBuilder msgSb = new System.Text.StringBuilder(100);
				System.Text.StringBuilder msgSb2 = new System.Text.StringBuilder(100);

				// Widths at or below 1E-07 count as zero and use the alternative strings, which
				// carry no numbers.
				if (val > 1E-07) {
					msgSb.Append(StringTable2.fmp(1901527034));
					msgSb2.Append(StringTable2.fmp(1901527023));
					msgSb.Append(NumberFormatter.eex(archiveSession.GetAccumulator().agv(val)));
					msgSb2.Append(NumberFormatter.eex(val)).Append(StringTable2.fmp(1901552619));
				} else {
					msgSb.Append(StringTable2.fmp(1901526975));
					msgSb2.Append(StringTable2.fmp(1901526867));
				}

				// The repeat count is written only for merged segments, that is, for multipliers
				// above 1.
				if (cvalues.GetMultiplier() > 1) {
					msgSb2.Append(StringTable2.fmp(1901526860)).Append(NumberFormatter.eex(cvalues.GetMultiplier()));
				}
				SheetRow c = cvalues.GetOwner();
				// The outline level is written only for an owned row whose level is neither -1 nor
				// 15.
				if (c != null && c.GetOutlineLevel() != -1 && c.GetOutlineLevel() != 15) {
					msgSb.Append(StringTable2.fmp(1901526882)).Append(NumberFormatter.eex(c.GetOutlineLevel()));
				}

				// The second builder's text goes after the first, so the line reads: converted
				// width, outline level, raw width, multiplier.
				msgSb.Append(msgSb2.ToString()).Append(StringTable2.fmp(1901526803));
				writer.ebg(msgSb.ToString());
			}

			private void WriteBlocks() {
				ArrayList ee = planner.GetBlocks();
				for (int i = 0; i < ee.Count; i++) {
					EntryInfo er = (EntryInfo)ee[i];
					WriteBlock(er);
				}
			}

			private void WriteBlock(EntryInfo er) {
				System.Text.StringBuilder tagSection = new System.Text.StringBuilder(100);
				// There are three block forms. ecm uses the sheet width, ecj writes no width, and
				// the last form writes privilix and privilix*3/4.
				if (er.ecm) {
					tagSection.Append(StringTable2.fmp(1901526810));
					tagSection.Append(StringTable2.fmp(1901526790)).Append(NumberFormatter.eex(widthInPixels));
					// The count is added only when ech exceeds 1, as in the other two forms.
					if (er.ech > 1) {
						tagSection.Append(StringTable2.fmp(1901526836)).Append(NumberFormatter.eex(er.ech));
					}
					tagSection.Append(StringTable2.fmp(1901522998)).Append(NumberFormatter.eex(archiveSession.GetAccumulator().agv(widthInPixels))).Append(StringTable2.fmp(1901526819));
				} else
					if (er.ecj) {
					int nextDateNum = er.eck;
					tagSection.Append(StringTable2.fmp(1901526810));
					// An eck of 15 is left out, and any other value is written; the third form
					// below does the same.
					if (nextDateNum != 15) {
						tagSection.Append(StringTable2.fmp(1901526882)).Append(NumberFormatter.eex(nextDateNum));
					}
					tagSection.Append(StringTable2.fmp(1901526828));

					if (er.ech > 1) {
						tagSection.Append(StringTable2.fmp(1901526836)).Append(NumberFormatter.eex(er.ech));
					}
					tagSection.Append(StringTable2.fmp(1901526749));
				} else {
					int na = er.eck;
					tagSection.Append(StringTable2.fmp(1901526810));
					if (na != 15) {
						tagSection.Append(StringTable2.fmp(1901526882)).Append(NumberFormatter.eex(na));
					}
					tagSection.Append(StringTable2.fmp(1901526790)).Append(NumberFormatter.eex(er.privilix));
					if (er.ech > 1) {
						tagSection.Append(StringTable2.fmp(1901526836)).Append(NumberFormatter.eex(er.ech));
					}
					// Integer division: privilix 10 gives 7.
					tagSection.Append(StringTable2.fmp(1901526676)).Append(NumberFormatter.eex(er.privilix * 3 / 4)).Append(StringTable2.fmp(1901526819));
				}
				writer.ebg(tagSection.ToString());
			}

			private void WriteTotals() {
				long baTags = planner.GetTotalSize();
				// Long integer division truncates, so a total of 101 gives 75.
				long required = (long)(baTags * 3L / 4L);
				String msg = StringTable2.fmp(1901526690) + NumberFormatter.eex((double)baTags) + StringTable2.fmp(1901526653);
				writer.ebg(msg.ToString());

				msg = StringTable2.fmp(1901526557) + NumberFormatter.eex((double)required) + StringTable2.fmp(1901526819);
				writer.ebg(msg.ToString());
			}

		}
