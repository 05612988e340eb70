/*
 * Imports an e-book archive into a workbook by treating each text segment as HTML and loading it
 * into its own worksheet. Import first merges style and class tables from the archive's strings
 * and registers image entries as named memory streams. It then adds sheets, walks the cell records
 * to name them, and loads every sheet through HtmlWorkbookLoader. Links gathered while loading are
 * kept in pendingLinks by sheet name and become hyperlinks only after all sheets exist. When the
 * archive has an extra section and a cover image, a cover segment is inserted at position 0 and
 * shifts every record's sheet index by one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Cells
{
	internal sealed class EbookWorkbookImporter
	{
		private Workbook workbook;

		private EbookLoadOptions options;

		private NumbersArchiveReader reader;

		private Hashtable styleMap = null;

		private Hashtable classMap = null;

		private Hashtable imageStreams = null;

		private Hashtable pendingLinks = null;

		private bool hasExtraSection;

		private bool hasCoverSheet;

		private string coverImageName;

		private List<byte[]> imageData = new List<byte[]>();

		private List<string> imageNames = new List<string>();

		/// <summary>
		/// Options that are not EbookLoadOptions are copied into new EbookLoadOptions through cftx.
		/// In every case, cftx is then called with LoadFormat.Azw3.
		/// </summary>
		public EbookWorkbookImporter(Workbook targetWorkbook, LoadOptions loadOptions)
		{
			workbook = targetWorkbook;
			if (loadOptions == null)
			{
				options = new EbookLoadOptions(LoadFormat.Azw3);
			}
			else if (!(loadOptions is EbookLoadOptions))
			{
				options = new EbookLoadOptions(LoadFormat.Azw3);
				options.cftx(loadOptions);
			}
			else
			{
				options = (EbookLoadOptions)loadOptions;
			}
			options.cftx(LoadFormat.Azw3);
		}

		internal void Import(Stream stream)
		{
			new ConfigFileParser();
			styleMap = new Hashtable();
			classMap = new Hashtable();
			imageStreams = new Hashtable();
			pendingLinks = new Hashtable();
			reader = new NumbersArchiveReader(stream);
			// Order matters here: LoadCoverImage reads hasExtraSection and may insert a cover
			// segment at index 0. That insertion must happen before the name array and the sheet
			// count are taken from Segments.
			hasExtraSection = HasExtraSection();
			LoadCoverImage();
			string text2 = null;
			foreach (string item in reader.Strings)
			{
				HtmlWorkbookLoader loader = new HtmlWorkbookLoader(null, null, workbook, options);
				loader.bdlv(item, (HtmlNode)null);
				MergeTable(styleMap, loader.bdim.qal());
				MergeTable(classMap, loader.bdim.qam());
			}
			for (int i = 0; i < reader.cayz.Length; i++)
			{
				ArchiveEntryBase entry = reader.cayz[i];
				if (!(entry is ImageEntry))
				{
					continue;
				}
				// Image entries are named by their index relative to Header.nhv, the same
				// numbering RegisterImage uses, so the per-sheet HTML loaders can find them in
				// imageStreams by name.
				MemoryStream memoryStream = new MemoryStream(((ImageEntry)entry).aaur);
				if (memoryStream != null)
				{
					int num = i - (int)reader.Header.nhv;
					string imageName = BuildImageName(num, string.Empty, (ImageEntry)entry);
					imageStreams.Add(imageName, memoryStream);
				}
			}
			// No more cell records are processed than there are segments. The array holds one name
			// per segment, and Segments.Count - 1 sheets are added.
			int num2 = Math.Min(reader.CellRecords.Count, reader.Segments.Count);
			string[] array = new string[reader.Segments.Count];
			for (int j = 0; j < array.Length - 1; j++)
			{
				workbook.Worksheets.Add(StringTable.xjd(-301224258) + (j + 2));
			}
			int num3;
			int num4 = (hasCoverSheet ? 1 : 0);
			string text3 = string.Empty;
			int num5 = -1;
			Regex regex = new Regex(StringTable.xjd(-301276434));
			Hashtable hashtable = new Hashtable();
			if (reader.CellRecords != null)
			{
				for (int k = 0; k < num2; k++)
				{
					SheetSettingsInfo record = reader.CellRecords[k];
					GridDescriptor descriptor = reader.ExternalRefs[record.left];
					num3 = descriptor.askn + num4;
					// Only the first record seen for each target sheet index is used; later
					// records for the same index are skipped.
					if (hashtable.ContainsKey(num3))
					{
						continue;
					}
					hashtable[num3] = true;
					// When records skip over sheet indexes, each skipped slot is named from its
					// index entry's bknh. If the previous entry's name stem appears in it, the
					// slot gets the current name plus the text after that stem. Otherwise it gets
					// the entry name without its extension. Example: previous entry ch1.html and
					// current name Intro give ch1_part2.html the name Intro_part2.
					if (num5 >= 0 && num5 < num3 - 1)
					{
						text2 = reader.Index.btxf.osc.zal[num5].bknh;
						text2 = text2.Substring(0, text2.LastIndexOf('.'));
						for (int l = num5 + 1; l < num3 && l < reader.Index.btxf.osc.zal.Count; l++)
						{
							string text4 = reader.Index.btxf.osc.zal[l].bknh;
							int num6 = text4.IndexOf(text2);
							string text5 = ((num6 <= -1) ? text4.Substring(0, text4.LastIndexOf('.')) : (text3 + text4.Substring(num6 + text2.Length, text4.LastIndexOf('.') - num6 - text2.Length)));
							text5 = SheetNameHelper.bxge(workbook, text5);
							if (array[l] == null)
							{
								array[l] = text5;
							}
						}
					}
					// The record's text is sliced from ExpandedData, starting at the descriptor's
					// Offset plus the record's top. When the pattern matches, bpce becomes the
					// current name only if the slot has no name yet. When it does not match, bpce
					// always becomes the current name.
					byte[] bytes = BinaryHelper2.SliceBytes(reader.ExpandedData, descriptor.Offset + record.top, descriptor.Stride - record.top);
					string input = Encoding.UTF8.GetString(bytes);
					if (regex.Match(input).Success)
					{
						if (array[num3] == null)
						{
							text3 = record.bpce;
						}
					}
					else
					{
						text3 = record.bpce;
					}
					array[num3] = text3;
					num5 = num3;
					if (k == 0 && !hasCoverSheet)
					{
						workbook.Worksheets[0].Name = text3;
					}
				}
			}
			// Empty slots get a default prefix plus the base-32 index, with a suffix appended
			// until no sheet already has that name; the cover slot instead gets the cover name.
			// Filled slots are passed through SheetNameHelper.bxge before being applied to their
			// worksheet.
			for (int m = 0; m < array.Length; m++)
			{
				if (array[m] == null)
				{
					if (m == 0 && hasCoverSheet)
					{
						workbook.Worksheets[0].Name = StringTable.xjd(-301276469);
						array[0] = StringTable.xjd(-301276469);
						continue;
					}
					array[m] = StringTable.xjd(-301224258) + BinaryHelper2.ToBase32Default(m);
					while (workbook.Worksheets[array[m]] != null)
					{
						array[m] += StringTable.xjd(-301276473);
					}
				}
				else
				{
					workbook.Worksheets[m].Name = SheetNameHelper.bxge(workbook, array[m]);
				}
			}
			// Worksheet n is loaded from segment n, so Segments must have at least as many entries
			// as there are sheets.
			for (int n = 0; n < workbook.Worksheets.Count; n++)
			{
				LoadSheet(workbook.Worksheets[n], reader.Segments[n]);
			}
			// Links are resolved only now because a link can point to a sheet loaded later. Each
			// pending entry that has a cell becomes a link on the sheet it was collected from.
			foreach (string key in pendingLinks.Keys)
			{
				foreach (PendingCellRef item2 in (List<PendingCellRef>)pendingLinks[key])
				{
					Cell aduv = item2.aduv;
					if (aduv != null)
					{
						AddHyperlink(workbook.Worksheets[key], aduv.Row, aduv.Column, item2.aduu, null);
					}
				}
			}
		}

		/// <summary>
		/// Creates a fresh HtmlWorkbookLoader for each sheet and hands it this importer, the shared
		/// style and class tables, and every image stream. The loader then parses the segment into
		/// the sheet. The pending references the loader returns from bdmi are stored under the
		/// sheet name; Hashtable.Add throws if two sheets share a name.
		/// </summary>
		private void LoadSheet(Worksheet sheet, byte[] data)
		{
			MemoryStream memoryStream = new MemoryStream(data);
			HtmlWorkbookLoader loader = null;
			if (memoryStream != null)
			{
				loader = new HtmlWorkbookLoader(null, memoryStream, workbook, options);
				loader.bdim.pxt = this;
				loader.bdim.pyn(sheet);
				loader.bdim.pyn(styleMap);
				loader.bdim.pyr(classMap);
				foreach (string key in imageStreams.Keys)
				{
					loader.bdim.pww.Add(key, imageStreams[key]);
				}
				loader.bdlu((string)null, memoryStream, sheet.Name);
			}
			if (loader != null && loader.bdmi().Count > 0)
			{
				pendingLinks.Add(sheet.Name, loader.bdmi());
			}
		}

		/// <summary>
		/// Reads key 201 from the header's bfye table as an entry offset from nhv. The image is
		/// registered only if that entry is in range and its aauq equals a fixed string.
		/// imageData[0] is the cover because nothing is registered before this call in Import. Only
		/// when there is an extra section is an HTML template filled with the image name and two
		/// values from the image metrics and inserted as segment 0.
		/// </summary>
		private void LoadCoverImage()
		{
			if (!reader.Header.nkp.bfye.ContainsKey(201))
			{
				return;
			}
			long num = (long)reader.Header.nkp.bfye[201];
			if ((long)reader.Header.nhv + num >= (long)reader.cayx || !(reader.cayz[(int)((long)reader.Header.nhv + num)].aauq == StringTable.xjd(-301379246)))
			{
				return;
			}
			coverImageName = RegisterImage((int)num, StringTable.xjd(-301276469));
			MemoryStream value = new MemoryStream(imageData[0]);
			imageStreams.Add(coverImageName, value);
			if (hasExtraSection)
			{
				string text = StringTable.xjd(-301276611);
				ImageMetrics metrics = ImageLoader.LoadImageInfo(imageData[imageNames.IndexOf(coverImageName)]);
				string text2 = text.Replace(StringTable.xjd(-301277178), coverImageName).Replace(StringTable.xjd(-301277073), NumberFormatter.aped(metrics.aokb())).Replace(StringTable.xjd(-301277096), NumberFormatter.aped(metrics.aokc()));
				reader.Segments.Insert(0, Encoding.UTF8.GetBytes(text2));
				hasCoverSheet = true;
			}
		}

		/// <summary>
		/// Uses the entry at nhv plus index and stores its bytes once. A later call that produces
		/// the same name returns that name without adding anything. On first registration, the
		/// entry's aaus is set to the name, a fixed separator and the suffix.
		/// </summary>
		private string RegisterImage(int index, string suffix)
		{
			string fileName = null;
			byte[] bytes = null;
			ArchiveEntryBase entry = null;
			if (fileName == null)
			{
				ImageEntry imageEntry = (ImageEntry)reader.cayz[(int)((long)reader.Header.nhv + index)];
				fileName = BuildImageName(index, suffix, imageEntry);
				bytes = imageEntry.aaur;
				entry = imageEntry;
			}
			if (imageNames.Contains(fileName))
			{
				return fileName;
			}
			imageData.Add(bytes);
			imageNames.Add(fileName);
			entry.aaus = fileName + StringTable.xjd(-301277111) + suffix;
			return fileName;
		}

		/// <summary>
		/// True when there is no index, or when its entry count differs from the segment count.
		/// </summary>
		private bool HasExtraSection()
		{
			if (reader.Index != null && reader.Index.btxf.osc.zal.Count == reader.Segments.Count)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// A name is a fixed prefix, then the index in base 32, then the suffix, then the entry's
		/// advv.
		/// </summary>
		private string BuildImageName(int index, string suffix, ImageEntry entry)
		{
			return StringTable.xjd(-301242147) + BinaryHelper2.ToBase32Default(index) + suffix + entry.advv;
		}

		/// <summary>
		/// Finds a fixed marker, moves 13 characters past its start, and reads a base-32 number up
		/// to the next '?' or the end; the entry index is that number minus 1. The image is
		/// registered only when a query part starts with a fixed prefix and has a fixed value
		/// before its first '/'. In that case a prefixed image name is returned; otherwise the
		/// reference comes back unchanged.
		/// </summary>
		internal string ResolveEmbeddedRef(string reference)
		{
			int num = reference.IndexOf(StringTable.xjd(-301277113));
			if (num == -1)
			{
				return reference;
			}
			num += 13;
			string s = ((reference.IndexOf('?', num) != -1) ? reference.Substring(num, reference.IndexOf('?', num) - num) : reference.Substring(num));
			int num2;
			int index = (int)BinaryHelper2.FromBase32(s) - 1;
			if ((num2 = reference.IndexOf('?')) > 1)
			{
				string[] array = reference.Substring(num2 + 1).Split('&');
				foreach (string text in array)
				{
					if (text.StartsWith(StringTable.xjd(-301276757)) && text.Substring(5).Split('/')[0] == StringTable.xjd(-301426464))
					{
						string text2 = RegisterImage(index, string.Empty);
						return StringTable.xjd(-301276761) + text2;
					}
				}
			}
			return reference;
		}

		/// <summary>
		/// Expects a marker, then a base-32 descriptor index ending at ':', then a second marker
		/// and a base-32 offset ending at ':' or the end of the string. If any piece is missing,
		/// the reference is returned unchanged. Otherwise the result is a sheet name, not a cell
		/// address.
		/// </summary>
		internal string ResolveCellReference(string reference)
		{
			string text = StringTable.xjd(-301254593);
			int num = reference.IndexOf(text);
			if (num == -1)
			{
				return reference;
			}
			num += text.Length;
			int num2 = reference.IndexOf(':', num);
			if (num2 == -1)
			{
				return reference;
			}
			string text2 = reference.Substring(num, num2 - num);
			string text3 = StringTable.xjd(-301276778);
			int num3 = reference.IndexOf(text3, num2);
			if (num3 == -1)
			{
				return reference;
			}
			num3 += text3.Length;
			int num4 = reference.IndexOf(':', num3);
			if (num4 == -1)
			{
				num4 = reference.Length;
			}
			string s = reference.Substring(num3, num4 - num3);
			int index = (int)BinaryHelper2.FromBase32(text2);
			int num5 = (int)BinaryHelper2.FromBase32(s);
			return GetSheetName(index, num5);
		}

		/// <summary>
		/// The sheet is the descriptor's askn, plus one when a cover sheet was inserted.
		/// </summary>
		private string GetSheetName(int index, int offset)
		{
			int num = (hasCoverSheet ? 1 : 0);
			GridDescriptor descriptor = reader.ExternalRefs[index];
			byte[] bytes = BinaryHelper2.SliceBytes(reader.ExpandedData, descriptor.Offset + offset, descriptor.Stride - offset);
			Encoding.UTF8.GetString(bytes);
			return workbook.Worksheets[descriptor.askn + num].Name;
		}

		/// <summary>
		/// When bxgf returns a suffix, that suffix and the character before it are cut from target.
		/// The rest, or targetSheet's name when one is given, becomes the sheet name. The link uses
		/// the name of the cell whose pending entry carries that suffix, or a fixed default when no
		/// entry matches. It is added to sheet.ciyd with 1, 1 as its size arguments.
		/// </summary>
		private void AddHyperlink(Worksheet sheet, int row, int column, string target, Worksheet targetSheet)
		{
			string text = SheetNameHelper.bxgf(target);
			if (text != null)
			{
				target = target.Substring(0, target.Length - text.Length - 1);
			}
			string text2 = target;
			if (targetSheet != null)
			{
				text2 = targetSheet.Name;
			}
			if (text2 == null)
			{
				return;
			}
			string formula = StringTable.xjd(-301352294);
			if (text != null && pendingLinks.ContainsKey(text2))
			{
				foreach (PendingCellRef item in (List<PendingCellRef>)pendingLinks[text2])
				{
					if (!(item.aduu == text))
					{
						continue;
					}
					Cell aduv = item.aduv;
					if (aduv == null)
					{
						break;
					}
					formula = aduv.Name;
					break;
				}
			}
			sheet.ciyd.Add(row, column, 1, 1, StringTable.xjd(-301356183) + text2 + StringTable.xjd(-301352303) + formula);
		}

		/// <summary>
		/// Later sources win: keys already in target are overwritten and new keys are added.
		/// </summary>
		private void MergeTable(Hashtable target, Hashtable source)
		{
			foreach (string key in source.Keys)
			{
				if (target.ContainsKey(key))
				{
					target[key] = source[key];
				}
				else
				{
					target.Add(key, source[key]);
				}
			}
		}
	}
}
