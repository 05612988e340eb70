/*
 * Lays pages of source PDFs out onto new destination pages, and provides the loading, saving and
 * form-field merging steps that concatenation relies on. Placement runs from ArrangeTwoUp,
 * ArrangeGrid or ArrangeStacked into ScalePageIntoRect, which computes an aspect-preserving
 * centred fit. PlacePageAsForm then wraps the page as an XForm and draws it through one matrix,
 * and TransformAnnotations moves the copied annotation entries through that same matrix. Field
 * merging goes from MergeFormField to MergeFieldKids, which renames clones with
 * MakeUniqueFieldName and groups same-named fields under a shared parent through MergeFieldByName
 * and a name-to-index dictionary. The load helpers record failed sources in heos according to
 * CorruptedFileAction, and the save helpers run optional conversion and resource optimization
 * before writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DraneZo;
using DraneZo.Operators;

namespace DraneZo.Facades
{
	/// <summary>
	/// Enables to combine and 2-up two or more PDF files
	/// </summary>
	public sealed partial class PdfFileEditor : IOwnerHolder
	{
		#region 2-up

		/// <summary>
		/// Copies each item of the source page's array entry into the destination page's array,
		/// creating that array if absent. In each copy it rewrites the four-number rectangle entry,
		/// any flat list of coordinate pairs, and an optional nested matrix entry, so the copy
		/// lands where the page content was drawn. Only the copies are changed; the source items
		/// stay as they were.
		/// </summary>
		private void TransformAnnotations(Page src, Page dest, ConcatenationSettings cloner, Matrix translationMatrix)
		{
			IItemList3 points;
			IItemList3 pos;
			Point point;
			Rectangle rect;

			INamedNodeCollection src_dict = src.PageObject.AsDictionary();
			INamedNodeCollection dest_dict = dest.PageObject.AsDictionary();

			if (src_dict.Contains(StringTable5.Lookup(-845035752)))
			{
				if (!dest_dict.Contains(StringTable5.Lookup(-845035752)))
				{
					// Created only when missing, so a second page placed on the same destination
					// sheet appends to the items the first placement already added.
					dest_dict.Set(StringTable5.Lookup(-845035752), (PdfObject)new PdfArray2(dest_dict));
				}
				foreach (PdfObject srcItem in src_dict[StringTable5.Lookup(-845035752)].AsArray())
				{
					// The shared cloner copies the item into the destination's container; the
					// rectangle below is still read from the source item.
					PdfObject destItem = cloner.Copy(srcItem);
					dest_dict[StringTable5.Lookup(-845035752)].AsArray().Append(destItem);

					// The rectangle is read as exactly four numbers from the source item; an item
					// lacking that entry makes the lookup fail.
					pos = srcItem.AsDictionary()[StringTable5.Lookup(-844992160)].AsArray();
					rect = new Rectangle(pos[0].AsNumber().ToDouble(),
						pos[1].AsNumber().ToDouble(),
						pos[2].AsNumber().ToDouble(),
						pos[3].AsNumber().ToDouble(), true);
					// Example: with scale 0.5 and offset (10, 20), the rectangle (0, 0, 100, 200)
					// becomes (10, 20, 60, 120).
					rect = translationMatrix.Transform(rect);

					destItem.AsDictionary().Set(StringTable5.Lookup(-844992160), (PdfObject)rect.ToPdfArray(destItem as INodeContainer));

					if (destItem.AsDictionary().Contains(StringTable5.Lookup(-844182923)))
					{
						points = destItem.AsDictionary()[StringTable5.Lookup(-844182923)].AsArray();
						// Steps in pairs with the bound Count() - 1, so an odd trailing number is
						// left alone; with 5 numbers, pairs (0,1) and (2,3) move and index 4 does
						// not.
						for (int i = 0; i < points.Count() - 1; i += 2)
						{
							point = new Point(
								points[i].AsNumber().ToDouble(),
								points[i + 1].AsNumber().ToDouble());
							point = translationMatrix.Transform(point);
							// The copied array's entries are replaced in place with new numbers
							// holding the transformed coordinates.
							points[i] = new PdfNumber(point.X);
							points[i + 1] = new PdfNumber(point.Y);
						}
					}

					// When the copy has this entry, the nested dictionaries beneath it are
					// expected to exist, and their matrix entry is overwritten with the same
					// placement matrix.
					if (destItem.AsDictionary().Contains(StringTable5.Lookup(-844715414)))
						destItem.AsDictionary()[StringTable5.Lookup(-844715414)].AsDictionary()[StringTable5.Lookup(-844883899)].AsDictionary()
							.Set(StringTable5.Lookup(-844916127), (PdfObject)translationMatrix.ToPdfArray(destItem as INodeContainer));
				}
			}
		}

		/// <summary>
		/// Registers the source page as a form in the destination's resources, moves its
		/// annotations, and inserts a GSave, cm, Do, GRestore block into the destination contents.
		/// It returns the form it created.
		/// </summary>
		private XForm PlacePageAsForm(Page source, Document source_doc, Page dest, double xStart, double yStart, double scaleRatio, ConcatenationSettings cloner)
		{
			XForm obj = this.CreateXForm(source, source_doc, cloner);
			dest.Resources.Forms.Add(obj);

			Rectangle mediaBox = source.MediaBox;
			Rectangle cropBox = source.CropBox;

			// Uniform scale plus translation; the shift also absorbs the offset between the media
			// box and crop box origins. Example: xStart 100, mediaBox LLX 0 and cropBox LLX 36
			// give a horizontal offset of 64.
			Matrix matrix = new Matrix(new double[]
			{
				scaleRatio, 0, 0, scaleRatio,
				xStart + mediaBox.LLX - cropBox.LLX,
				yStart + mediaBox.LLY - cropBox.LLY
			});

			// Annotations go through the same matrix as the drawn content, so they stay aligned
			// with it.
			this.TransformAnnotations(source, dest, cloner, matrix);

			// GSave and GRestore keep the cm operator from affecting any operators that follow on
			// the page.
			List<Operator> ops = new List<Operator>();
			ops.Add(new DraneZo.Operators.GSave());
			ops.Add(new DraneZo.Operators.ConcatenateMatrix(matrix));
			ops.Add(new Do(obj.Name));
			ops.Add(new DraneZo.Operators.GRestore());

			var dest_operators = dest.GetContents();
			dest_operators.Insert(ops);
			dest_operators.InsertUpdateHandler();

			return obj;
		}

		/// <summary>
		/// Fits source page page_first into dest_rec on destination page page_second, keeping the
		/// page's aspect ratio and centring it. A value of -1, which BuildRoundRobinPairs uses for
		/// blank slots, or any out-of-range number places nothing.
		/// </summary>
		private void ScalePageIntoRect(Document source_doc, Document dest_doc, int page_first,
			int page_second, Rectangle dest_rec, ConcatenationSettings cloner)
		{
			// copy a source page to destination page
			if (page_first != -1 && page_first >= 1 && page_first <= source_doc.Pages.Count)
			{
				Page page = source_doc.Pages[page_first]; // source page
				Page dest_page = dest_doc.Pages[page_second]; // destination page

				// Example: a 612x792 page into a 421x595 cell gives ratios of about 0.688 and
				// 0.751, so the scale is 0.688, the size is about 421x545, left is 0 and bottom is
				// about 25.
				double xRatio = dest_rec.Width / page.Rect.Width;
				double yRatio = dest_rec.Height / page.Rect.Height;

				// The smaller ratio makes both dimensions fit; the other dimension is left with
				// slack that is centred below.
				double scaleRatio = Math.Min(xRatio, yRatio);

				double new_width = page.Rect.Width * scaleRatio;
				double new_heigth = page.Rect.Height * scaleRatio;

				// These offsets are relative to the cell and are added to the cell's LLX and LLY
				// at the call.
				double left = (dest_rec.Width - new_width) / 2;
				double bottom = (dest_rec.Height - new_heigth) / 2;

				PlacePageAsForm(page, source_doc, dest_page, left + dest_rec.LLX, bottom + dest_rec.LLY, scaleRatio, cloner);
			}
		}

		/// <summary>
		/// Creates one destination sheet per index, up to the length of the longer array, with
		/// pages_first on the left half and pages_second on the right half. All placements share
		/// one cloner.
		/// </summary>
		private void ArrangeTwoUp(Document source_doc, Document dest_doc, int[] pages_first, int[] pages_second, double pageWidth, double pageHeight)
		{
			int count = Math.Max(pages_first.Length, pages_second.Length);

			var cloner = this.CreateConcatenationSettings(dest_doc.coreDocument.GetContainer());
			cloner.SetOptimizeSize(this.optimizeSize);

			for (int i = 1; i <= count; i++)
			{
				dest_doc.Pages.Add();
				// Pages are numbered from 1, so index i addresses the sheet just added only when
				// dest_doc started with no pages.
				dest_doc.Pages[i].MediaBox = new Rectangle(0, 0, pageWidth, pageHeight, true);

				// When one array is shorter, that half of the sheet stays blank; -1 entries also
				// leave their half blank through ScalePageIntoRect.
				if (i <= pages_first.Length)
					this.ScalePageIntoRect(source_doc, dest_doc, pages_first[i - 1], i, new Rectangle(0, 0, pageWidth / 2, pageHeight, true), cloner);

				if (i <= pages_second.Length)
					this.ScalePageIntoRect(source_doc, dest_doc, pages_second[i - 1], i, new Rectangle(pageWidth / 2, 0, pageWidth, pageHeight, true), cloner);
			}
		}

		/// <summary>
		/// Compute 2-up pages order
		/// </summary>
		/// <param name="pagesCount">Number of pages</param>
		private int[][] BuildRoundRobinPairs(int pagesCount)
		{
			// Rounds up to a multiple of four so every sheet has four slots; for example, 5
			// becomes 8. A count of 0 gives two empty arrays.
			int count = pagesCount;
			if (count % 4 != 0)
				count += 4 - (count % 4);

			int i, j;

			int temp1 = 1;
			j = count;

			var page_first = new int[count / 2];
			var page_second = new int[count / 2];

			// Walks inward from both ends, with temp1 counting up from 1 and j counting down from
			// count, and alternates which side gets the high number. Numbers above pagesCount
			// become -1. For 5 pages this gives the pairs (-1,1), (2,-1), (-1,3) and (4,5).
			for (i = 0; i < count / 2; i++)
			{
				if (i % 2 == 0)
				{
					page_first[i] = (j > pagesCount) ? -1 : j;
					page_second[i] = temp1;
				}
				else
				{
					page_first[i] = temp1;
					page_second[i] = (j > pagesCount) ? -1 : j;
				}

				++temp1;
				--j;
			}

			return new int[][] { page_first, page_second };
		}

		/// <summary>
		/// Fills cells left to right and then top to bottom, pageCountX by pageCountY per sheet,
		/// starting a new sheet when the grid is full. A negative width or height is taken from the
		/// first source page.
		/// </summary>
		private void ArrangeGrid(Document source_doc, Document dest_doc, int pageCountX, int pageCountY, double pageWidth, double pageHeight)
		{
			var cloner = this.CreateConcatenationSettings(dest_doc.coreDocument.GetContainer());
			cloner.SetOptimizeSize(this.OptimizeSize);
			dest_doc.Pages.Add();

			int countX = 1;

			int pagecol = 0;
			int pagerow = 0;

			if (source_doc.Pages.Count > 0)
			{
				var page_0 = source_doc.Pages[1];
				// The negative-size fallback applies only when the source has pages; otherwise the
				// negative values are kept.
				if (pageWidth < 0)
					pageWidth = page_0.Rect.Width;

				if (pageHeight < 0)
					pageHeight = page_0.Rect.Height;
			}

			var pageSizeX = pageWidth / pageCountX; // x page size
			var pageSizeY = pageHeight / pageCountY; // y page size

			// Every destination page is locked before placement, and pages added in the loop are
			// locked as they are added. All of them are unlocked in the finally block, even if
			// placement throws.
			foreach (Page page in dest_doc.Pages)
			{
				page.GetContents().LockContents();
			}

			try
			{
				for (int i = 1; i <= source_doc.Pages.Count; ++i)
				{
					// The current sheet's rectangle is reset to the full sheet size on each
					// placement.
					dest_doc.Pages[countX].Rect = new Rectangle(0, 0, pageWidth, pageHeight, true);
					// The cell's vertical bounds are passed top first. With pageCountY 2 and
					// height 800, row 0 spans 800 down to 400 and row 1 spans 400 down to 0, so
					// rows fill from the top.
					ScalePageIntoRect(source_doc, dest_doc, i, countX, new Rectangle(
						pagecol * pageSizeX, (pageCountY - pagerow) * pageSizeY,
						(pagecol + 1) * pageSizeX, (pageCountY - pagerow - 1) * pageSizeY, true), cloner);

					pagecol++;
					if (pagecol >= pageCountX)
					{
						pagecol = 0;
						pagerow++;

						if (pagerow >= pageCountY)
						{
							pagerow = 0;
							// A following sheet is added only when more source pages remain, so 4
							// pages in a 2x2 grid produce exactly one sheet, with no empty
							// trailing page.
							countX++;

							// do not add more pages if finish for optimization
							if (i < source_doc.Pages.Count)
								dest_doc.Pages.Add().GetContents().LockContents();
						}
					}
				}
			}
			finally
			{
				foreach (Page page in dest_doc.Pages)
				{
					page.GetContents().UnlockContents();
				}
			}
		}

		/// <summary>
		/// For each page number, places that page of every source side by side when direction is
		/// true, or stacked top to bottom when it is false. Slot sizes come from each source's
		/// first page, and a source with fewer pages leaves its slot empty.
		/// </summary>
		private void ArrangeStacked(List<Document> sourceDocs, Document dest_doc, bool direction)
		{
			Page s_page;
			int page_no, i;
			double x, y;
			int doc_no;
			Document doc;
			var cloners = new List<ConcatenationSettings>();
			double max_width, max_height;
			int max_page_count;
			double width_sum, height_sum;
			Rectangle rect;

			max_page_count = 0;

			// create page with width equal sum of widht for each 
			// page from sources and height equal max height for
			// page and sources

			max_width = 0;
			max_height = 0;
			width_sum = 0;
			height_sum = 0;
			// determine max height and height sum
			for (i = 0; i < sourceDocs.Count; i++)
			{
				doc = sourceDocs[i];
				// A cloner is created for every source, including empty ones, so cloners[doc_no]
				// stays aligned with sourceDocs[doc_no].
				cloners.Add(this.CreateConcatenationSettings(dest_doc.coreDocument.GetContainer()));

				if (max_page_count < doc.Pages.Count)
					max_page_count = doc.Pages.Count;

                // check if page exist
                if (doc.Pages.Count > 0)
                {
                    // Only the first page is measured; later pages of the same source are fitted
                    // into that first page's slot.
                    s_page = doc.Pages[1];
                    width_sum += s_page.Rect.Width;
                    height_sum += s_page.Rect.Height;
                    if (max_width < s_page.Rect.Width)
                        max_width = s_page.Rect.Width;
                    if (max_height < s_page.Rect.Height)
                        max_height = s_page.Rect.Height;
                }
			}
			// Example: sources of 600x800 and 400x500 give a 1000x800 sheet horizontally or a
			// 600x1300 sheet vertically.
			if (direction)
				rect = new Rectangle(0, 0, width_sum, max_height, true);
			else
				rect = new Rectangle(0, 0, max_width, height_sum, true);

			for (page_no = 1; page_no <= max_page_count; page_no++)
			{
				dest_doc.Pages.Add().Rect = rect;

				// place pages
				x = 0;
				y = 0;

				// Vertical layout starts at the top and subtracts each height before placing, so
				// the first source sits at the top.
				if (!direction)
					y = rect.Height;

				for (doc_no = 0; doc_no < sourceDocs.Count; doc_no++)
				{
					doc = sourceDocs[doc_no];
					s_page = null;
					if (doc.Pages.Count > 0)
					{
						s_page = doc.Pages[1];
					}

					// Sources without pages take no space, which matches the sums computed above.
					if (s_page == null)
						continue;

					// right
					if (!direction)
						y -= s_page.Rect.Height;

					// page_no serves as both the source and destination index, so the destination
					// index matches only when dest_doc started empty.
					this.ScalePageIntoRect(doc, dest_doc, page_no, page_no, new Rectangle(
						       x, y, x + s_page.Rect.Width, y + s_page.Rect.Height, true), cloners[doc_no]);

					// concat horizontally
					if (direction)
						x += s_page.Rect.Width;
				}
			} // for
		}

		#endregion

		/// <summary>
		/// Opens by file name without a password, unlike the stream overload.
		/// </summary>
		private Document OpenDocument(string fileName)
		{
			var dest = new Document(fileName);

			return dest;
		}

		private Document OpenDocument(Stream inputStream)
		{
			// Uses OwnerPassword only when it is set.
			return OwnerPassword == null
				? new Document(inputStream)
				: new Document(inputStream, OwnerPassword);
		}

		/// <summary>
		/// When convertOnSave is set, converts the document in place using henz. On failure, the
		/// conversion log is kept in heof as ASCII text and an ArgumentException is thrown; changes
		/// Convert already made are not undone.
		/// </summary>
		private void ConvertIfNeeded(Document document)
		{
			if (this.convertOnSave)
			{
				var xmlStream = new MemoryStream();
				if (!document.Convert(xmlStream, this.henz, ConvertErrorAction.Delete))
				{
					this.heof = new string(Encoding.ASCII.GetChars(xmlStream.ToArray()));
					throw new ArgumentException(StringTable5.Lookup(-844308958));
				}
			}
		}

		/// <summary>
		/// Converts, then optimizes, then writes. Optimization therefore runs on the converted
		/// document, and a conversion failure stops the save before anything is written.
		/// </summary>
		private void SaveDocument(Document document, Stream destinationStream)
		{
			this.ConvertIfNeeded(document);

			if (this.optimizeSize)
				document.OptimizeResources();

			document.Save(destinationStream);
		}

		private void PrepareForSave(Document document)
		{
			this.ConvertIfNeeded(document);

			if (this.optimizeSize)
				document.OptimizeResources();
		}

		/// <summary>
		/// Same preparation as the stream overload, then writes to the named file.
		/// </summary>
		private void SaveDocument(Document document, string filename)
		{
			this.PrepareForSave(document);
			document.Save(filename);
		}

		private void SaveInPlace(Document document)
		{
			this.PrepareForSave(document);
			document.Save();
		}

		/// <summary>
		/// Disposes the streams only when CloseConcatenatedStreams is set; otherwise the caller
		/// remains responsible for them.
		/// </summary>
		private void DisposeStreams(Stream[] streams)
		{
			if (this.CloseConcatenatedStreams)
			{
				foreach (var stream in streams)
				{
					stream.Dispose();
				}
			}
		}

		private void DisposeStream(Stream stream)
		{
			if (this.CloseConcatenatedStreams)
			{
				stream.Dispose();
			}
		}

		/// <summary>
		/// Replaces the first looked-up entry wholesale with a copy. The second entry's dictionary
		/// is merged key by key, with copied values overwriting same-named keys in the destination,
		/// and it is created if missing.
		/// </summary>
		private void CloneResourceEntries(INamedNodeCollection fromDict, INamedNodeCollection toDict, ConcatenationSettings cloner)
		{
			if (fromDict.Contains(StringTable5.Lookup(-845039273)))
			{
				toDict.Set(StringTable5.Lookup(-845039273), cloner.Copy(fromDict[StringTable5.Lookup(-845039273)]));
			}
			if (fromDict.Contains(StringTable5.Lookup(-845015808)))
			{
				var appDict = fromDict[StringTable5.Lookup(-845015808)].AsDictionary();
				INamedNodeCollection appDictNew = null;
				if (toDict.Contains(StringTable5.Lookup(-845015808)))
				{
					appDictNew = toDict[StringTable5.Lookup(-845015808)].AsDictionary();
				}
				if (appDictNew == null)
				{
					appDictNew = new PdfDictionary(toDict);
					toDict.Set(StringTable5.Lookup(-845015808), (PdfObject)appDictNew);
				}

				foreach (string key in appDict.Keys())
				{
					appDictNew.Set(key, cloner.Copy(appDict[key]));
				}
			}
		}

		/// <summary>
		/// Recursive merge where the destination wins: missing keys are copied in, and keys present
		/// on both sides are kept unless both values are dictionaries, in which case the merge
		/// descends. Example: from {A:1, B:{X:1}} into {A:2, B:{Y:2}} gives {A:2, B:{Y:2, X:1}}.
		/// </summary>
		private void MergeDictionaries(INamedNodeCollection fromDict, INamedNodeCollection toDict, ConcatenationSettings cloner)
		{
			foreach (string key in fromDict.Keys())
			{
				var itemFrom = fromDict[key];
				if (toDict.Contains(key))
				{
					var itemTo = toDict[key];
					if (itemFrom.IsDictionary() && itemTo.IsDictionary())
						MergeDictionaries(itemFrom as INamedNodeCollection, itemTo as INamedNodeCollection, cloner);
				}
				else
				{
					toDict.Add(key, cloner.Copy(itemFrom));
				}
			}
		}

		/// <summary>
		/// Reads the name entry as a text range first and as a named value second. Returns null
		/// when the entry is absent or has neither form.
		/// </summary>
		private string GetFieldName(INamedNodeCollection fieldDict)
		{
			if (fieldDict.Contains(StringTable5.Lookup(-844883867)))
			{
				var str = fieldDict[StringTable5.Lookup(-844883867)].AsTextRange();
				var str2 = fieldDict[StringTable5.Lookup(-844883867)].AsNamedValue();
				if (str != null)
					return str.GetFont();
				if (str2 != null)
					return str2.GetName();

				return null;
			}

			return null;
		}

		/// <summary>
		/// Sets the value on toDict and then removes it from fromDict; nothing happens when the key
		/// is absent.
		/// </summary>
		private void MoveEntry(INamedNodeCollection fromDict, INamedNodeCollection toDict, string firstKey)
		{
			var current = fromDict;
			if (current.Contains(firstKey))
			{
				toDict.Set(firstKey, fromDict[firstKey]);
				fromDict.Remove(firstKey);
			}
		}

		/// <summary>
		/// When the field has no kids entry, creates a new indirect parent with the next object
		/// number and a kids array holding the field. It moves four entries up to the parent, links
		/// the field to it, and returns the parent; a field that already has kids is returned
		/// unchanged.
		/// </summary>
		private IFlowNode DuplicatePage(IFlowNode field)
		{
			if (!field.AsDictionary().Contains(StringTable5.Lookup(-845035597)))
			{
				INamedNodeCollection fieldDict = field.AsDictionary();
				INamedNodeCollection parentDict = new PdfDictionary(fieldDict);
				IFlowNode parent = PdfObjectFactory.CreateIndirectObject(fieldDict, fieldDict.GetStyle().NextObjectNumber(), 0, (PdfObject)parentDict);

				PdfArray2 kids = new PdfArray2((INodeContainer)field);
				kids.Append(field);
				parentDict.Set(StringTable5.Lookup(-845035597), (PdfObject)kids);
				// The keys moved here are already gone when LinkDuplicate removes them, so its
				// extra effect on the field is removing its fourth key and setting the parent
				// reference.
				MoveEntry(field.AsDictionary(), parentDict, StringTable5.Lookup(-844189567));
				MoveEntry(field.AsDictionary(), parentDict, StringTable5.Lookup(-844202076));
				MoveEntry(field.AsDictionary(), parentDict, StringTable5.Lookup(-844883867));
				MoveEntry(field.AsDictionary(), parentDict, StringTable5.Lookup(-844361730));
				LinkDuplicate(field, parent);
				field = parent;
			}
			return field;
		}

		/// <summary>
		/// Turns the field into a child: strips four entries and points the parent-reference entry
		/// at the given parent.
		/// </summary>
		private void LinkDuplicate(IFlowNode field, IFlowNode parent)
		{
			INamedNodeCollection fieldDict = field.AsDictionary();
			fieldDict.Remove(StringTable5.Lookup(-844202076));
			fieldDict.Remove(StringTable5.Lookup(-844883867));
			fieldDict.Remove(StringTable5.Lookup(-844361730));
			fieldDict.Remove(StringTable5.Lookup(-844735391));
			fieldDict.Set(StringTable5.Lookup(-845035902), parent);
		}

		/// <summary>
		/// names maps a field name to its index in fields. The first field with a name is appended
		/// and recorded. A later field with the same name is grouped under the existing entry:
		/// either its kids are appended to the existing parent's kids, or the field itself is
		/// linked as a new child. Example: two fields named a give index 0 holding a parent whose
		/// kids are [first, second].
		/// </summary>
		private void MergeFieldByName(IFlowNode field, IItemList3 fields, Dictionary<string, int> names)
		{
			string fieldName = GetFieldName(field.AsDictionary());
			int index;
			string key = fieldName;
			// Fields without a name all share the empty-string key, so they are grouped together.
			if (key == null)
				key = string.Empty;

			if (names.TryGetValue(key, out index))
			{
				IFlowNode existing = fields[index].AsFlowNode();
				if (!existing.AsDictionary().Contains(StringTable5.Lookup(-845035597)))
				{
					existing = DuplicatePage(existing);
					// Replacing the entry at the same index keeps every index already stored in
					// names valid.
					fields.RemoveAt(index);
					fields.Insert(existing, index);
				}
				if (existing.AsDictionary().Contains(StringTable5.Lookup(-845035597)))
				{
					if (field.AsDictionary().Contains(StringTable5.Lookup(-845035597)) && field.AsDictionary()[StringTable5.Lookup(-845035597)].AsArray() != null)
					{
						foreach (IFlowNode kid in field.AsDictionary()[StringTable5.Lookup(-845035597)].AsArray())
						{
							existing.AsDictionary()[StringTable5.Lookup(-845035597)].AsArray().Append(kid);
						}
					}
					else
					{
						// The incoming field becomes a child of the existing parent and is not
						// added to fields itself.
						LinkDuplicate(field, existing);
						existing.AsDictionary()[StringTable5.Lookup(-845035597)].AsArray().Append(field);
						return;
					}
				}
			}
			else
			{
				fields.Append(field);
				names[key] = fields.Count() - 1;
			}
		}

		/// <summary>
		/// Puts the suffix before the last bracketed part. Example: addr[0] with suffix 2 becomes
		/// addr2[0], and name becomes name2.
		/// </summary>
		private string InsertSuffix(string fieldName, string suffix)
		{
			int index = fieldName.LastIndexOf('[');

			if (index != -1)
			{
				suffix += fieldName.Substring(index, fieldName.Length - index);
				fieldName = fieldName.Substring(0, index);
			}

			return fieldName + suffix;
		}

		/// <summary>
		/// Cuts the name at the last occurrence of the looked-up separator, and returns it
		/// unchanged when that separator is absent.
		/// </summary>
		private string StripSuffix(string fieldName)
		{
			string result = fieldName;
			int index = fieldName.LastIndexOf(StringTable5.Lookup(-844752421));

			if (index != -1)
				result = fieldName.Substring(0, index);

			return result;
		}

		/// <summary>
		/// Merges the source's field dictionary into the destination. When the source entry is
		/// unreadable or not a dictionary, the method returns silently without changing anything.
		/// The first array entry is appended copy by copy, and the field array is handed to
		/// MergeFieldKids.
		/// </summary>
		private void MergeFormField(INamedNodeCollection fromDict, INamedNodeCollection toDict, ConcatenationSettings cloner,
			ResourceMap<string, string> fieldNamesMap, Dictionary<string, int> names)
		{
			if (fromDict.Contains(StringTable5.Lookup(-845039252)))
			{
				INodeContainer container = toDict;
				INamedNodeCollection fromFieldsDict = null;
				try
				{
					fromFieldsDict = fromDict.AsDictionary()[StringTable5.Lookup(-845039252)].AsDictionary();
				}
				catch (Exception)
				{
					return;
				}

				if (fromFieldsDict == null)
				{
					return;
				}

				if (!toDict.Contains(StringTable5.Lookup(-845039252)))
				{
					INamedNodeCollection newDict = new PdfDictionary(container);
					// The new dictionary becomes an indirect object numbered by the container's
					// next object number, and toDict references it.
					IFlowNode newObject = PdfObjectFactory.CreateIndirectObject(container, container.GetStyle().NextObjectNumber(), 0, (PdfObject)newDict);
					toDict.Set(StringTable5.Lookup(-845039252), newObject);
				}

				IFlowNode toFields = toDict.AsDictionary()[StringTable5.Lookup(-845039252)].AsFlowNode();

				if (fromFieldsDict.Contains(StringTable5.Lookup(-844184803)) && fromFieldsDict[StringTable5.Lookup(-844184803)].AsArray() != null)
				{
					var fieldsKids = fromFieldsDict[StringTable5.Lookup(-844184803)].AsArray();

					if (!toFields.AsDictionary().Contains(StringTable5.Lookup(-844184803)) || toFields.AsDictionary()[StringTable5.Lookup(-844184803)].AsArray() == null)
					{
						IItemList3 kidsArray = new PdfArray2((INodeContainer)toFields);
						toFields.AsDictionary().Set(StringTable5.Lookup(-844184803), (PdfObject)kidsArray);
					}

					var kidsArr = toFields.AsDictionary()[StringTable5.Lookup(-844184803)].AsArray();

					foreach (PdfObject fieldKid in fieldsKids)
					{
						// Copies are appended after the existing entries; no duplicates are
						// filtered out.
						kidsArr.Append(cloner.Copy(fieldKid));
					}
				}

				if (fromFieldsDict.AsDictionary().Contains(StringTable5.Lookup(-844168454)))
				{
					IItemList3 fieldKids = fromFieldsDict.AsDictionary()[StringTable5.Lookup(-844168454)].AsArray();
					if (fieldKids != null)
					{
						MergeFieldKids(cloner, fieldNamesMap, names, container, fromFieldsDict, toFields, fieldKids);
					}
				}
			}
		}

		/// <summary>
		/// Handles kids in order: non-dictionaries are skipped, each copy may be renamed and is
		/// then grouped by name. After that, the sub-dictionary is merged with destination-wins
		/// rules, and other top-level keys, except one excluded key, are copied only where the
		/// destination lacks them.
		/// </summary>
		private void MergeFieldKids(ConcatenationSettings cloner, ResourceMap<string, string> fieldNamesMap, Dictionary<string, int> names,
			INodeContainer container, INamedNodeCollection fromFieldsDict, IFlowNode toFields, IItemList3 fieldKids)
		{
			if (!toFields.AsDictionary().Contains(StringTable5.Lookup(-844168454)))
			{
				toFields.AsDictionary().Set(StringTable5.Lookup(-844168454), (PdfObject)new PdfArray2(container));
			}

			IItemList3 fieldsArr = toFields.AsDictionary()[StringTable5.Lookup(-844168454)].AsArray();

			foreach (PdfObject fieldKid in fieldKids)
			{
				// Entries that are not dictionaries are skipped.
				if (fieldKid.AsDictionary() == null)
					continue;

				// detect form field name
				var fieldName = GetFieldName(fieldKid.AsDictionary());
				// The name was read from the source kid before copying, so any rename is applied
				// to the clone only.
				PdfObject clone = cloner.Copy(fieldKid);
				INamedNodeCollection cloneDict = clone.AsDictionary();
				// Renaming happens before MergeFieldByName, so a renamed field gets its own slot
				// instead of being grouped with a same-named field.
				if (fieldName != null && this.KeepFieldsUnique)
					MakeUniqueFieldName(fieldNamesMap, names, container, fieldName, cloneDict);

				MergeFieldByName(clone.AsFlowNode(), fieldsArr, names);
			}

			INamedNodeCollection fromSubDict = null;
			if (fromFieldsDict.Contains(StringTable5.Lookup(-844203911)))
			{
				fromSubDict = fromFieldsDict[StringTable5.Lookup(-844203911)].AsDictionary();
			}
			if (fromSubDict != null)
			{
				INamedNodeCollection toSubDict;
				if (!toFields.AsDictionary().Contains(StringTable5.Lookup(-844203911)))
				{
					toSubDict = new PdfDictionary(container);
					toFields.AsDictionary().Set(StringTable5.Lookup(-844203911), (PdfObject)toSubDict);
				}
				// Read back from toFields so both the new and the existing sub-dictionary paths
				// use the stored object.
				toSubDict = toFields.AsDictionary()[StringTable5.Lookup(-844203911)].AsDictionary();
				MergeDictionaries(fromSubDict, toSubDict, cloner);
			}

			foreach (string key in fromFieldsDict.Keys())
			{
				// Existing destination values are kept; only keys the destination lacks are
				// copied.
				if (key != StringTable5.Lookup(-844364887) && !toFields.AsDictionary().Contains(key))
				{
					toFields.AsDictionary().Set(key, cloner.Copy(fromFieldsDict[key]));
				}
			}
		}

		/// <summary>
		/// Tries indexes 1, 2, ... until the candidate name is not in names. UniqueSuffix serves as
		/// a template only when it contains the placeholder, which the index replaces; otherwise
		/// the bare index is used. Example: total already taken with no template gives total1, or
		/// total2 if total1 is also taken.
		/// </summary>
		private void MakeUniqueFieldName(ResourceMap<string, string> fieldNamesMap, Dictionary<string, int> names, INodeContainer doc, string fieldName, INamedNodeCollection dict)
		{
			int index = 0;
			string newFieldName = fieldName;
			// Each candidate is built from the original fieldName, so suffixes never accumulate;
			// the new name is added to names later by MergeFieldByName.
			while (names.ContainsKey(newFieldName))
			{
				string suffix = this.UniqueSuffix;
				++index;
				if (suffix == null || suffix.IndexOf(StringTable5.Lookup(-844307918)) == -1)
					suffix = null;
				if (suffix == null)
					suffix = index.ToString();
				else
					suffix = suffix.Replace(StringTable5.Lookup(-844307918), index.ToString());
				newFieldName = this.InsertSuffix(fieldName, suffix);
			}

			// Writes the new name and records the original-to-stripped mapping only when the name
			// actually changed.
			if (newFieldName != null && fieldName != null && !fieldName.Equals(newFieldName))
			{
				dict.Set(StringTable5.Lookup(-844883867), new PdfString(doc, newFieldName));
				fieldNamesMap[fieldName] = this.StripSuffix(newFieldName);
			}
		}

		/// <summary>
		/// Reports failure through the out exception instead of throwing. In ignore-corrupted mode
		/// it copies pages into a scratch document, saves the source to a buffer, disposes both,
		/// and reopens the file. An exception anywhere in this sequence counts as a failure.
		/// </summary>
		private bool TryOpenDocument(string filename, out Document doc, out Exception exception)
		{
			Document source;
			doc = null;
			exception = null;

			try
			{
				source = new Document(filename);

				if (CorruptedFileAction == ConcatenateCorruptedFileAction.ConcatenateIgnoringCorrupted)
				{
					BufferStream outStream = new BufferStream();
					Document doc1 = new Document();
					doc1.IgnoreCorruptedObjects = false;
					doc1.Pages.Add(source.Pages);
					source.Save(outStream);
					doc1.Dispose();
					source.Dispose();
					source = new Document(filename);
				}

				doc = source;
				return true;
			}
			catch (Exception ex)
			{
				exception = ex;
				return false;
			}
		}

		/// <summary>
		/// Opens the single file at index. On failure it throws under StopOnCorrupted, or else
		/// records the failure and returns null. heos is not reset here, so failures accumulate
		/// across calls.
		/// </summary>
		private Document LoadDocumentAt(string[] fileNames, int index)
		{
			if (this.heos == null)
			{
				this.heos = new List<CorruptedItem>();
			}
			Document doc;
			Exception exception;
			if (this.TryOpenDocument(fileNames[index], out doc, out exception))
			{
				return doc;
			}
			// The message index is 1-based, while the index recorded in CorruptedItem is 0-based.
			if (this.CorruptedFileAction == ConcatenateCorruptedFileAction.StopOnCorrupted)
				throw new ArgumentException(string.Format(StringTable5.Lookup(-844305256), index + 1), exception);
			this.heos.Add(new CorruptedItem(index, exception));
			return null;
		}

		/// <summary>
		/// Resets heos, which stays null when every file opens. Failed files are skipped, so the
		/// result can be shorter than fileNames; CorruptedItem keeps each failure's original index.
		/// </summary>
		private Document[] LoadDocuments(string[] fileNames)
		{
			Document doc;
			Exception exception;

			this.heos = null;

			var sourceDocs = new List<Document>();

			for (int i = 0, count = fileNames.Length; i < count; ++i)
			{
				if (this.TryOpenDocument(fileNames[i], out doc, out exception))
				{
					sourceDocs.Add(doc);
				}
				else
				{
					if (this.CorruptedFileAction == ConcatenateCorruptedFileAction.StopOnCorrupted)
						throw new ArgumentException(string.Format(StringTable5.Lookup(-844305256), i + 1), exception);
					else
					{
						if (this.heos == null)
						{
							this.heos = new List<CorruptedItem>();
						}
						this.heos.Add(new CorruptedItem(i, exception));
					}
				}
			}

			return sourceDocs.ToArray();
		}

		/// <summary>
		/// Stream counterpart of the file loader, using the same failure policy. Documents are
		/// opened without OwnerPassword, and ignore-corrupted mode reopens from the same stream.
		/// </summary>
		private Document[] LoadDocuments(Stream[] inputStreams)
		{
			Document doc;
			this.heos = null;

			var sourceDocs = new List<Document>();

			for (int i = 0, count = inputStreams.Length; i < count; ++i)
			{
				try
				{
					doc = new Document(inputStreams[i]);

					if (CorruptedFileAction == ConcatenateCorruptedFileAction.ConcatenateIgnoringCorrupted)
					{
						BufferStream outStream = new BufferStream();
						Document doc1 = new Document();
						doc1.IgnoreCorruptedObjects = false;
						doc1.Pages.Add(doc.Pages);
						doc.Save(outStream);
						doc = new Document(inputStreams[i]);
					}

					if (doc != null)
					{
						sourceDocs.Add(doc);
					}
				}
				catch (Exception ex)
				{
					// The message is built by concatenating a 1-based stream number.
					if (this.CorruptedFileAction == ConcatenateCorruptedFileAction.StopOnCorrupted)
						throw new ArgumentException(StringTable5.Lookup(-844305072) + (i + 1).ToString(), ex);
					else
					{
						if (this.heos == null)
						{
							this.heos = new List<CorruptedItem>();
						}
						this.heos.Add(new CorruptedItem(i, ex));
					}
				}
			}

			return sourceDocs.ToArray();
		}
	}
}
