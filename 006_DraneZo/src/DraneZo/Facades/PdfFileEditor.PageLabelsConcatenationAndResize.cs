using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Annotations;

namespace DraneZo.Facades
{
	/// <summary>
	/// Provides basic Document processing: Split, Join, Insert, Delete, Extract.
	/// </summary>
	public sealed partial class PdfFileEditor : IOwnerHolder
	{
		/// <summary>
		/// Rewrites named destinations on an outline item and its children, using nameChanges (old
		/// name to new name). Children are visited only when this item's depth is not yet in
		/// avoided, and the depth is recorded before recursing.
		/// </summary>
		private void RemapOutlineDestinations(OutlineItemCollection outline, List<int> avoided, Dictionary<string, string> nameChanges)
		{
			if (outline.hiaq().Contains(StringTable5.Lookup(-844735328)) && outline.hiaq()[StringTable5.Lookup(-844735328)].__n60ce7a6f460d0f6727ed136b() != null)
			{
				INamedNodeCollection action = outline.hiaq()[StringTable5.Lookup(-844735328)].__n60ce7a6f460d0f6727ed136b();
				if (action.Contains(StringTable5.Lookup(-844728932)))
				{
					DraneZo.Annotations.NamedDestination namedDestination = ActionFactory.epus(action[StringTable5.Lookup(-844728932)]) as DraneZo.Annotations.NamedDestination;
					if (namedDestination != null)
					{
						string name = namedDestination.Name;
						// nameChanges may be null here. A name with no rename is still written
						// back, as a string.
						if (nameChanges != null && nameChanges.TryGetValue(name, out string value))
						{
							name = value;
						}
						ITextRange destination = new PdfString(action, name);
						action.Set(StringTable5.Lookup(-844728932), (PdfObject)destination);
					}
				}
			}
			// The item's own destination is replaced only when it is renamed, and it keeps its
			// kind: a name stays a name and a string stays a string.
			if (outline.hiaq().Contains(StringTable5.Lookup(-845035848)))
			{
				DraneZo.Annotations.NamedDestination destDictOutline = ActionFactory.epus(outline.hiaq()[StringTable5.Lookup(-845035848)]) as DraneZo.Annotations.NamedDestination;
				if (destDictOutline != null && nameChanges != null && nameChanges.TryGetValue(destDictOutline.Name, out var value2))
				{
					if (destDictOutline.hcmx() is INamedValue)
					{
						outline.hiaq().Set(StringTable5.Lookup(-845035848), (PdfObject)PdfObjectFactory.fpxp(value2));
					}
					else if (destDictOutline.hcmx() is ITextRange)
					{
						outline.hiaq().Set(StringTable5.Lookup(-845035848), (PdfObject)PdfObjectFactory.fpxv(value2, outline.hiao));
					}
				}
			}
			if (avoided.Contains(outline.hiao.GetDepth()))
			{
				return;
			}
			avoided.Add(outline.hiao.GetDepth());
			foreach (OutlineItemCollection item in outline)
			{
				RemapOutlineDestinations(item, avoided, nameChanges);
			}
		}

		/// <summary>
		/// Runs only when the source root has the looked-up entry and the source outlines return
		/// false from hhzp. Any exception during the copy is caught and dropped, so the merge goes
		/// on without the remaining outlines.
		/// </summary>
		private void CopyOutlines2(Document sourceDoc, Document destinationDoc, ObjectCopier destinationPages, Dictionary<string, string> nameChanges)
		{
			if (sourceDoc.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-845047637)) && !sourceDoc.Outlines.hhzp())
			{
				try
				{
					destinationDoc.Outlines.hhzs();
					OutlineCopier cloner = new OutlineCopier(destinationPages, destinationDoc);
					foreach (OutlineItemCollection item2 in cloner.cgyq(sourceDoc.Outlines))
					{
						string title = item2.Title;
						bool flag = true;
						// An item is skipped only when the destination already has an item with
						// the same title and OutlineItemsEqual finds the two equal. An item with
						// the same title but different content is still added.
						if (MergeDuplicateOutlines)
						{
							OutlineItemCollection outline = FindOutlineByTitle(destinationDoc.Outlines, title);
							if (outline != null)
							{
								flag = !OutlineItemsEqual(item2, outline);
							}
						}
						if (flag)
						{
							// Each top-level item starts with an empty depth list.
							RemapOutlineDestinations(item2, new List<int>(), nameChanges);
							destinationDoc.Outlines.hhzr(item2, false);
						}
					}
					destinationDoc.Outlines.__n4d8dbc4f66d9af02188248cf();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Turns a flat entry into a one-level tree. The pair array moves into a new child
		/// dictionary, which also gets a two-number range when the array is not empty, and the
		/// parent keeps only the child array. Does nothing if the parent already has a child array.
		/// </summary>
		private void ResetPageLabelRanges(INamedNodeCollection destinationPage)
		{
			if (destinationPage.Contains(StringTable5.Lookup(-845035597)))
			{
				return;
			}
			IItemList3 children2 = destinationPage[StringTable5.Lookup(-844161039)].__n11a3872c28fcfe6b207b95d2();
			IItemList3 pageChildren = PdfObjectFactory.fpya(destinationPage);
			INamedNodeCollection pageDict = PdfObjectFactory.fpxw(destinationPage);
			// Example: pair keys 0, 4 and 9 give maxUY 0 and minUY 9, so appending maxUY first
			// stores the range as [0, 9].
			if (TryGetNumberRange(children2, out var minUY, out var maxUY))
			{
				IItemList3 MediaBox = PdfObjectFactory.fpya(pageChildren);
				MediaBox.Append(new PdfNumber(maxUY));
				MediaBox.Append(new PdfNumber(minUY));
				pageDict.Add(StringTable5.Lookup(-844171846), MediaBox);
			}
			pageDict.Add(StringTable5.Lookup(-844161039), children2);
			pageChildren.Append(pageDict);
			destinationPage.Add(StringTable5.Lookup(-845035597), pageChildren);
			destinationPage.Remove(StringTable5.Lookup(-844161039));
		}

		/// <summary>
		/// Nothing is done when neither root has the looked-up entry. When only the destination has
		/// labels, the appended pages get entries that continue from its last label. Otherwise the
		/// source's entries are shifted by destinationCount and appended.
		/// </summary>
		private void CopyPageLabels(Document sourceDoc, Document destinationDoc, int sourceCount, int destinationCount, ObjectCopier destinationPages)
		{
			bool flag = sourceDoc.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-844362498));
			bool flag2 = destinationDoc.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-844362498));
			if (!(flag || flag2))
			{
				return;
			}
			PageLabelCollection labels = destinationDoc.PageLabels;
			labels.hiju();
			if (!flag)
			{
				if (labels.hijs().Contains(StringTable5.Lookup(-844161039)))
				{
					IItemList3 destNums2 = labels.hijs()[StringTable5.Lookup(-844161039)].__n11a3872c28fcfe6b207b95d2();
					// The last element of the array is the value half of its last pair, and it is
					// used as the starting label.
					AppendPageNumbers(sourceCount, destinationCount, destNums2, destNums2[destNums2.Count() - 1], destinationPages);
				}
				else
				{
					int[] array = labels.GetPages();
					// If the destination has no labelled pages, nothing is added for the source
					// pages.
					if (array.Length != 0)
					{
						PageLabel pageLabel = labels.GetLabel(array[array.Length - 1]);
						IItemList3 destKids = labels.hijs()[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2();
						INamedNodeCollection destNode = new PdfDictionary(destKids);
						IItemList3 destNums = new PdfArray2(destKids);
						AppendPageNumbers(sourceCount, destinationCount, destNums, pageLabel.hijo(), destinationPages);
						if (TryGetNumberRange(destNums, out var minUY2, out var maxUY2))
						{
							IItemList3 pageLabelMediaBox = new PdfArray2(destKids);
							pageLabelMediaBox.Append(new PdfNumber(maxUY2));
							pageLabelMediaBox.Append(new PdfNumber(minUY2));
							destNode.Add(StringTable5.Lookup(-844171846), pageLabelMediaBox);
						}
						destNode.Add(StringTable5.Lookup(-844161039), destNums);
						destKids.Append(destNode);
					}
				}
				return;
			}
			if (sourceDoc.PageLabels.hijs().Contains(StringTable5.Lookup(-844161039)) && labels.hijs().Contains(StringTable5.Lookup(-844161039)))
			{
				IItemList3 destNums3 = labels.hijs()[StringTable5.Lookup(-844161039)].__n11a3872c28fcfe6b207b95d2();
				RebaseLabelNumbers(sourceDoc.PageLabels.hijs()[StringTable5.Lookup(-844161039)].__n11a3872c28fcfe6b207b95d2(), destNums3, destinationPages, destinationCount);
			}
			else if (sourceDoc.PageLabels.hijs().Contains(StringTable5.Lookup(-845035597)))
			{
				// The destination is reshaped into a tree first, so the source's child entries can
				// be appended beside its own.
				if (!labels.hijs().Contains(StringTable5.Lookup(-845035597)))
				{
					ResetPageLabelRanges(labels.hijs());
				}
				PdfObject sourceKids = sourceDoc.PageLabels.hijs()[StringTable5.Lookup(-845035597)];
				PdfObject destKids2 = labels.hijs()[StringTable5.Lookup(-845035597)];
				CopyLabelRange(sourceKids, destKids2, destinationPages, destinationCount);
			}
		}

		/// <summary>
		/// Reads only even positions, which are the keys of key/value pairs. minUY ends with the
		/// largest key and maxUY with the smallest. Empty input returns false and leaves
		/// int.MinValue in minUY and int.MaxValue in maxUY.
		/// </summary>
		private static bool TryGetNumberRange(IItemList3 destNums, out int minUY, out int maxUY)
		{
			maxUY = int.MaxValue;
			minUY = int.MinValue;
			if (destNums.Count() == 0)
			{
				return false;
			}
			for (int i = 0; i < destNums.Count(); i += 2)
			{
				int num = destNums[i].__n7cd3014c58b48086f2484ecf().GetInt();
				if (num > minUY)
				{
					minUY = num;
				}
				if (num < maxUY)
				{
					maxUY = num;
				}
			}
			return true;
		}

		/// <summary>
		/// The copied children are shifted through a temporary parent so ShiftPageLabelNumbers can
		/// walk them. They are then appended after the destination's own children.
		/// </summary>
		private void CopyLabelRange(PdfObject sourceKids, PdfObject destKids, ObjectCopier destinationPages, int destinationCount)
		{
			IItemList3 destKidsArray = destinationPages.fazb(sourceKids).__n11a3872c28fcfe6b207b95d2();
			INamedNodeCollection destKidsDictionary = PdfObjectFactory.fpxw(ServiceHost2.GetInstance());
			destKidsDictionary.Add(StringTable5.Lookup(-845035597), destKidsArray);
			ShiftPageLabelNumbers(destKidsDictionary, destinationCount);
			IItemList3 destianation = destKids.__n11a3872c28fcfe6b207b95d2();
			foreach (PdfObject item in destKidsArray)
			{
				destianation.Append(item);
			}
		}

		/// <summary>
		/// Adds one key/value pair per source page, with keys starting at destinationCount (a
		/// zero-based page index). Each label is derived from the one before it. Example:
		/// destinationCount 3, sourceCount 2 and a previous text value "3" give pairs 3 with "4"
		/// and 4 with "5".
		/// </summary>
		private static void AppendPageNumbers(int sourceCount, int destinationCount, IItemList3 destNums, PdfObject oldLabel, ObjectCopier destinationPages)
		{
			PdfObject label = oldLabel;
			for (int i = 0; i < sourceCount; i++)
			{
				int num = destinationCount + i;
				int num2 = num + 1;
				destNums.Append(PdfObjectFactory.fpxx(num));
				INamedNodeCollection kdi2 = destinationPages.fazb(label).__n60ce7a6f460d0f6727ed136b();
				// The text value is advanced only when it equals the zero-based index, that is,
				// when the previous label showed its own one-based page number. Otherwise the
				// numeric entry, if present, is set to num + 1.
				if (kdi2.Contains(StringTable5.Lookup(-844735391)) && kdi2[StringTable5.Lookup(-844735391)].ToString() == num.ToString())
				{
					kdi2.Set(StringTable5.Lookup(-844735391), PdfObjectFactory.fpxv(num2.ToString(), destNums));
				}
				else if (kdi2.Contains(StringTable5.Lookup(-844305141)))
				{
					kdi2[StringTable5.Lookup(-844305141)].__n7cd3014c58b48086f2484ecf().SetDouble(num2);
				}
				destNums.Append(kdi2);
				label = kdi2;
			}
		}

		/// <summary>
		/// Numeric entries are page keys and are shifted by destinationCount; every other entry
		/// goes through destinationPages. Example: [0, a, 2, b] with destinationCount 10 becomes
		/// [10, a', 12, b'].
		/// </summary>
		private static void RebaseLabelNumbers(IItemList3 sourceNums, IItemList3 destNums, ObjectCopier destinationPages, int destinationCount)
		{
			foreach (PdfObject item in sourceNums)
			{
				INumericValue aber2 = item.__n7cd3014c58b48086f2484ecf();
				if (aber2 != null)
				{
					destNums.Append(PdfObjectFactory.fpxx(destinationCount + aber2.GetInt()));
				}
				else
				{
					destNums.Append(destinationPages.fazb(item));
				}
			}
		}

		private void CopyNamedDestinationsRoot(Document sourceDoc, Document destinationDoc, ObjectCopier destinationPages)
		{
			INamedNodeCollection root = sourceDoc.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b();
			if (!root.Contains(StringTable5.Lookup(-844362498)))
			{
				return;
			}
			PdfObject newRoot = destinationPages.fazb(root[StringTable5.Lookup(-844362498)]);
			destinationDoc.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b().Add(StringTable5.Lookup(-844362498), newRoot);
		}

		/// <summary>
		/// Walks the tree and adds destinationCount to every key and every stored range. Example
		/// with destinationCount 5: pair 0 with text value "1" becomes 5 with "6", and a range [0,
		/// 9] becomes [5, 14].
		/// </summary>
		private void ShiftPageLabelNumbers(INamedNodeCollection page, int destinationCount)
		{
			if (page.Contains(StringTable5.Lookup(-845035597)))
			{
				IItemList3 kidPages = page[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2();
				for (int k = 0; k < kidPages.Count(); k++)
				{
					// An inner node's range is shifted once, while its first child is handled, so
					// a node with an empty child array keeps its old range.
					if (k == 0 && page.Contains(StringTable5.Lookup(-844171846)))
					{
						IItemList3 mediaBoxKid = page[StringTable5.Lookup(-844171846)].__n11a3872c28fcfe6b207b95d2();
						mediaBoxKid[0] = new PdfNumber(mediaBoxKid[0].__n7cd3014c58b48086f2484ecf().GetInt() + destinationCount);
						mediaBoxKid[1] = new PdfNumber(mediaBoxKid[1].__n7cd3014c58b48086f2484ecf().GetInt() + destinationCount);
					}
					ShiftPageLabelNumbers(kidPages[k].__n60ce7a6f460d0f6727ed136b(), destinationCount);
				}
				return;
			}
			IItemList3 children = page[StringTable5.Lookup(-844161039)].__n11a3872c28fcfe6b207b95d2();
			for (int i = 0; i < children.Count(); i += 2)
			{
				int num = children[i].__n7cd3014c58b48086f2484ecf().GetInt();
				int num2 = num + destinationCount;
				children[i] = new PdfNumber(num2);
				INamedNodeCollection childDictionary = children[i + 1].__n60ce7a6f460d0f6727ed136b();
				// The text value is rewritten only when it shows the one-based page number (key +
				// 1).
				if (childDictionary.Contains(StringTable5.Lookup(-844735391)) && childDictionary[StringTable5.Lookup(-844735391)].ToString() == (num + 1).ToString())
				{
					INamedNodeCollection obj = childDictionary;
					string key = StringTable5.Lookup(-844735391);
					int num3 = num2 + 1;
					obj.Set(key, PdfObjectFactory.fpxv(num3.ToString(), children));
				}
				if (childDictionary.Contains(StringTable5.Lookup(-844305141)))
				{
					INumericValue startNumber = childDictionary[StringTable5.Lookup(-844305141)].__n7cd3014c58b48086f2484ecf();
					startNumber.SetDouble(startNumber.GetPrecision() + destinationCount);
				}
			}
			if (page.Contains(StringTable5.Lookup(-844171846)))
			{
				IItemList3 mediaBox = page[StringTable5.Lookup(-844171846)].__n11a3872c28fcfe6b207b95d2();
				mediaBox[0] = new PdfNumber(mediaBox[0].__n7cd3014c58b48086f2484ecf().GetInt() + destinationCount);
				mediaBox[1] = new PdfNumber(mediaBox[1].__n7cd3014c58b48086f2484ecf().GetInt() + destinationCount);
			}
			else if (TryGetNumberRange(children, out var minUY, out var maxUY))
			{
				IItemList3 pageChildren = PdfObjectFactory.fpya(children);
				pageChildren.Append(new PdfNumber(maxUY));
				pageChildren.Append(new PdfNumber(minUY));
				page.Add(StringTable5.Lookup(-844171846), pageChildren);
			}
		}

		/// <summary>
		/// Concatenate files.
		/// </summary>
		/// <param name="sources">The source.</param>
		/// <param name="boss">The default boss.</param>
		private void ConcatenateDocuments(Document[] sources, ref Document boss)
		{
			CopyContext nameChanges = null;
			// A CopyContext on the destination root is created only when heol is set; otherwise
			// null goes into the merge state.
			if (heol)
			{
				nameChanges = new CopyContext(boss.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b(), new CopyOptions());
			}
			MergeState results = new MergeState(boss, GetPageNodeCount(boss), nameChanges);
			int concatenationPacketSize = ConcatenationPacketSize;
			heos = null;
			for (int i = 0; i < sources.Length; i++)
			{
				Document source = sources[i];
				if (source == null)
				{
					continue;
				}
				// Example with ConcatenationPacketSize 3 and disk buffering on: sources 0 to 2 are
				// appended, and the counter reaches -1 at source 3. The output is then flushed and
				// reopened before source 3 is appended. The counter is reset without counting
				// source 3, so later batches hold four sources (flushes before 3, 7, 11). Null
				// entries are skipped above and do not count.
				concatenationPacketSize--;
				if (UseDiskBuffer && concatenationPacketSize < 0)
				{
					concatenationPacketSize = ConcatenationPacketSize;
					FlushAndReopen(results, ref boss);
					// Earlier sources are already in the saved file, so their slots are cleared.
					// This changes the caller's array.
					for (int j = 0; j < i; j++)
					{
						sources[j] = null;
					}
				}
				AppendSourceDocument(boss, source, results, i);
				source.coreDocument.__ncbd6926d3dff3920e619abe1().GetStyle().__n991f3c82e2355e1099001d85();
				source.FreeMemory();
				source.Dispose();
				// The source is disposed as soon as its pages are appended, and its slot is
				// cleared, so the caller must not use the passed documents after the merge.
				sources[i] = null;
				// Without disk buffering, the only relief is to clear the shared dictionaries and
				// force a collection once IsMemoryAbove reports more than 2000000000.
				if (!UseDiskBuffer && PdfUtilities.IsMemoryAbove(2000000000))
				{
					Dictionaries.ezmi().ezmy();
					PdfUtilities.ForceGarbageCollection();
				}
			}
			// These finishing steps run once on the final document. FlushAndReopen runs the same
			// steps for each batch it writes out.
			results.hetv.AddCalculationEvent();
			if (results.hety.Count > 0)
			{
				RemapPageResources(boss, results.hety);
			}
			boss.PageNodesToBalancedTree(10);
		}

		/// <summary>
		/// Concatenate files.
		/// </summary>
		/// <param name="sources">The source.</param>
		/// <param name="boss">The default boss.</param>
		private void ConcatenateDocuments(string[] sources, ref Document boss)
		{
			CopyContext nameChanges = null;
			if (heol)
			{
				nameChanges = new CopyContext(boss.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b(), new CopyOptions());
			}
			MergeState results = new MergeState(boss, GetPageNodeCount(boss), nameChanges);
			int concatenationPacketSize = ConcatenationPacketSize;
			heos = null;
			for (int i = 0; i < sources.Length; i++)
			{
				// Unlike the Document[] overload, every path counts toward the batch, even one
				// that fails to load.
				concatenationPacketSize--;
				if (UseDiskBuffer && concatenationPacketSize < 0)
				{
					concatenationPacketSize = ConcatenationPacketSize;
					FlushAndReopen(results, ref boss);
					for (int j = 0; j < i; j++)
					{
						sources[j] = null;
					}
				}
				AppendSourceDocument(boss, sources, results, i);
				if (!UseDiskBuffer && PdfUtilities.IsMemoryAbove(2000000000))
				{
					Dictionaries.ezmi().ezmy();
					PdfUtilities.ForceGarbageCollection();
				}
			}
			results.hetv.AddCalculationEvent();
			if (results.hety.Count > 0)
			{
				RemapPageResources(boss, results.hety);
			}
			boss.PageNodesToBalancedTree(10);
		}

		/// <summary>
		/// Saves the merged document and reopens it from the output.
		/// </summary>
		/// <param name="boss">The boss.</param>
		private void FlushAndReopen(MergeState results, ref Document boss)
		{
			// With no open output stream, the merged document is saved to the output path.
			// Otherwise Save() is called with no target and outputFileStream is closed afterwards.
			// Either way the document is disposed and boss is null before the file is reopened.
			if (outputFileStream == null)
			{
				results.hetv.AddCalculationEvent();
				if (results.hety.Count > 0)
				{
					RemapPageResources(boss, results.hety);
				}
				boss.Save(GetOutputFilePath());
				boss.coreDocument.__ncbd6926d3dff3920e619abe1().GetStyle().__n991f3c82e2355e1099001d85();
				boss.FreeMemory();
				boss.Dispose();
			}
			else
			{
				results.hetv.AddCalculationEvent();
				if (results.hety.Count > 0)
				{
					RemapPageResources(boss, results.hety);
				}
				boss.Save();
				boss.coreDocument.__ncbd6926d3dff3920e619abe1().GetStyle().__n991f3c82e2355e1099001d85();
				boss.FreeMemory();
				boss.Dispose();
				outputFileStream.Dispose();
			}
			boss = null;
			outputFileStream = null;
			results.Release();
			Dictionaries.ezmi().ezmy();
			PdfUtilities.CollectIfAbove(2000000000);
			// The file just written is reopened read-write and kept in outputFileStream, so the
			// next flush takes the Save() branch and writes into the same file.
			outputFileStream = new FileStream(GetOutputFilePath(), System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
			boss = new Document(outputFileStream);
			// Every per-document part of the merge state is rebuilt for the reopened document: the
			// page count, the XfaMerger and the maps. Nothing from the disposed document reaches
			// the next batch.
			results.hett = boss.coreDocument.__ncbd6926d3dff3920e619abe1();
			results.hetu = GetPageNodeCount(boss);
			results.hetv = new XfaMerger(boss);
			results.hety = new ResourceMap<string, DestinationEntry>();
			results.hetw = new Dictionary<string, int>();
			if (heol)
			{
				results.hetx = new CopyContext(boss.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b(), new CopyOptions());
			}
		}

		private IQueryNode AddPageNode(PageCollection pages, ObjectCopier addresses, INodeContainer document, IRuleCollection finalRoot)
		{
			IQueryNode result = ((PageNodeWriter)(object)pages.higw).ejbi(document, addresses);
			((PageNodeWriter)(object)finalRoot).ejbo(result);
			return result;
		}

		/// <summary>
		/// A path that loads to null is skipped. A loaded document is released in finally, even if
		/// the append throws.
		/// </summary>
		private void AppendSourceDocument(Document boss, string[] source, MergeState results, int sourceNumber)
		{
			Document source2 = null;
			try
			{
				if ((source2 = LoadDocumentAt(source, sourceNumber)) != null)
				{
					AppendSourceDocument(boss, source2, results, sourceNumber);
				}
			}
			finally
			{
				if (source2 != null)
				{
					source2.FreeMemory();
					source2.coreDocument.__ncbd6926d3dff3920e619abe1().GetStyle().__n991f3c82e2355e1099001d85();
					source2.Dispose();
				}
			}
		}

		/// <summary>
		/// Keeps only the renames whose old name is used by a link on the source pages or by an
		/// outline item. An empty map is returned as the same instance, not a copy. The page scan
		/// also rewrites those links to the new names.
		/// </summary>
		private Dictionary<string, string> FilterDestinationsToKeep(Document sourceDoc, IQueryNode pag, Dictionary<string, string> nameChanges)
		{
			if (nameChanges.Count == 0)
			{
				return nameChanges;
			}
			Dictionary<string, string> result = new Dictionary<string, string>();
			HashSet<string> potentialConflicts = CollectPageDestinationNames(pag, nameChanges);
			HashSet<string> potentialConflicts2 = CollectOutlineDestinationNames(sourceDoc.Outlines, nameChanges);
			foreach (string key in nameChanges.Keys)
			{
				if (potentialConflicts.Contains(key) || potentialConflicts2.Contains(key))
				{
					result[key] = nameChanges[key];
				}
			}
			return result;
		}

		/// <summary>
		/// Adds every final name to existingNames, so the caller's set grows and later names also
		/// avoid earlier ones. Only renamed names appear in the result, and a name given twice is
		/// renamed on its second occurrence. Example: with "A" and "A" + separator + "1" taken, "A"
		/// becomes "A" + separator + "2".
		/// </summary>
		private Dictionary<string, string> MakeUniqueDestinationNames(IEnumerable<string> names, HashSet<string> existingNames)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			foreach (string name in names)
			{
				int num = 1;
				string renamed = null;
				string candidate = name;
				// HashSet.Add returns false for a name already present, so the loop ends at the
				// first free candidate. Suffixes start at 1.
				while (!existingNames.Add(candidate))
				{
					int num2 = num++;
					candidate = (renamed = name + StringTable5.Lookup(-844756051) + num2.ToString());
				}
				if (renamed != null)
				{
					dictionary[name] = renamed;
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Besides collecting names, this also rewrites the link actions on the pages it scans
		/// (through CollectAnnotationDestinations), so calling it changes the page annotations.
		/// Pages are read from 1 upward, and the scan stops at the first page that comes back null.
		/// </summary>
		private HashSet<string> CollectPageDestinationNames(IQueryNode pag, Dictionary<string, string> nameChanges)
		{
			HashSet<string> set = new HashSet<string>();
			IQueryNode pages = pag;
			int num = GetPageNodeCount((IFlowNode)pag);
			for (int i = 1; i <= num; i++)
			{
				AnnotatedPage page = pages.GetItemAt(i);
				if (page == null)
				{
					break;
				}
				if (page.__n21826b8fab7fbfe4f3fe3ae9() != null && page.__n21826b8fab7fbfe4f3fe3ae9().__nd3daaa72660dce9ae9845363() != null)
				{
					CollectAnnotationDestinations(nameChanges, set, page);
				}
			}
			return set;
		}

		/// <summary>
		/// Only annotations whose action is a dictionary are looked at. A renamed destination keeps
		/// its object kind: a name is replaced by a name and a string by a string.
		/// </summary>
		private void CollectAnnotationDestinations(Dictionary<string, string> renames, HashSet<string> potentialConflicts, AnnotatedPage page)
		{
			foreach (PdfObject item in page.__n21826b8fab7fbfe4f3fe3ae9().__nd3daaa72660dce9ae9845363())
			{
				INamedNodeCollection annotation = item.__n60ce7a6f460d0f6727ed136b();
				if (!annotation.Contains(StringTable5.Lookup(-844735328)))
				{
					continue;
				}
				INamedNodeCollection action = annotation[StringTable5.Lookup(-844735328)].__n60ce7a6f460d0f6727ed136b();
				if (action == null)
				{
					continue;
				}
				NamedDestination destination = ActionFactory.epus(action[StringTable5.Lookup(-844728932)]) as NamedDestination;
				string value;
				if (destination != null && renames.TryGetValue(destination.Name, out value))
				{
					potentialConflicts.Add(destination.Name);
					if (destination.hcmx() is INamedValue)
					{
						action.Set(StringTable5.Lookup(-844728932), (PdfObject)PdfObjectFactory.fpxp(value));
					}
					else if (destination.hcmx() is ITextRange)
					{
						action.Set(StringTable5.Lookup(-844728932), (PdfObject)PdfObjectFactory.fpxv(value, page));
					}
				}
			}
		}

		private HashSet<string> CollectOutlineDestinationNames(OutlineCollection sourceOutlines, Dictionary<string, string> nameChanges)
		{
			OutlineItemCollection nextOutline = null;
			HashSet<string> result = new HashSet<string>();
			foreach (OutlineItemCollection item in sourceOutlines)
			{
				nextOutline = item;
				CollectOutlineDestinationNames(nextOutline, nameChanges, result);
			}
			return result;
		}

		/// <summary>
		/// Both the item's own destination and the one in its action are checked, and every child
		/// is visited.
		/// </summary>
		private void CollectOutlineDestinationNames(OutlineItemCollection source, Dictionary<string, string> renames, HashSet<string> potentialConflicts)
		{
			if (source.hiaq().Contains(StringTable5.Lookup(-845035848)))
			{
				NamedDestination namedDestination = ActionFactory.epus(source.hiaq()[StringTable5.Lookup(-845035848)]) as NamedDestination;
				if (namedDestination != null && renames.ContainsKey(namedDestination.Name))
				{
					potentialConflicts.Add(namedDestination.Name);
				}
			}
			if (source.hiaq().Contains(StringTable5.Lookup(-844735328)) && source.hiaq()[StringTable5.Lookup(-844735328)].__n60ce7a6f460d0f6727ed136b() != null)
			{
				INamedNodeCollection action = source.hiaq()[StringTable5.Lookup(-844735328)].__n60ce7a6f460d0f6727ed136b();
				if (action.Contains(StringTable5.Lookup(-844728932)))
				{
					NamedDestination namedDestination2 = ActionFactory.epus(action[StringTable5.Lookup(-844728932)]) as NamedDestination;
					if (namedDestination2 != null && renames.ContainsKey(namedDestination2.Name))
					{
						potentialConflicts.Add(namedDestination2.Name);
					}
				}
			}
			foreach (OutlineItemCollection item in source)
			{
				CollectOutlineDestinationNames(item, renames, potentialConflicts);
			}
		}

		/// <summary>
		/// Large means that the summed file lengths, formatted with the looked-up format string,
		/// take more than 10 characters.
		/// </summary>
		private bool IsTotalSizeLarge(FileInfo[] sources)
		{
			long num = 0L;
			foreach (FileInfo fileInfo in sources)
			{
				num += fileInfo.Length;
			}
			return num.ToString(StringTable5.Lookup(-844728932)).Length > 10;
		}

		/// <summary>
		/// Paths to missing files are dropped silently; the rest keep their order.
		/// </summary>
		private FileInfo[] GetExistingFiles(string[] source)
		{
			List<FileInfo> list = new List<FileInfo>(source.Length);
			string[] array = source;
			foreach (string fileName in array)
			{
				FileInfo fileInfo = new FileInfo(fileName);
				if (fileInfo.Exists)
				{
					list.Add(fileInfo);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Searches dict and its nested dictionaries for the looked-up key and replaces each value
		/// found with the four numbers width, 0, 0, height. A dictionary that holds the key is not
		/// searched further, but other branches still are.
		/// </summary>
		private void ExpandBoxMargins(INamedNodeCollection dict, double width, double height)
		{
			string text = null;
			if (dict.Contains(StringTable5.Lookup(-844916127)))
			{
				dict[StringTable5.Lookup(-844916127)].__n11a3872c28fcfe6b207b95d2();
				IItemList3 kel2 = new PdfArray2(dict);
				kel2.Append(new PdfNumber(width));
				kel2.Append(new PdfNumber(0.0));
				kel2.Append(new PdfNumber(0.0));
				kel2.Append(new PdfNumber(height));
				dict.Set(StringTable5.Lookup(-844916127), kel2);
				return;
			}
			foreach (string text2 in dict.Keys())
			{
				text = text2;
				if (dict[text].__n60ce7a6f460d0f6727ed136b() != null)
				{
					ExpandBoxMargins(dict[text].__n60ce7a6f460d0f6727ed136b(), width, height);
				}
			}
		}

		/// <summary>
		/// Resizes contents of PDF pages in the source stream using the specified parameters and writes updated PDF file into the destination stream.
		/// </summary>
		/// <param name="source">Source stream containing the PDF file.</param>
		/// <param name="destination">Destination stream.</param>
		/// <param name="pages">Pages affected by the operation (if null, all pages are resized).</param>
		/// <param name="parameters">A PdfFileEditor.ContentsResizeParameters structure that contains options for resizing document contents.</param>
		public bool ResizeContents(Stream source, Stream destination, int[] pages, ContentsResizeParameters parameters)
		{
			// A null pages argument means all pages, 1 through Count. The method either returns
			// true or throws.
			Document document = new Document(source);
			if (pages == null)
			{
				pages = BuildPageRange(1, document.Pages.Count);
			}
			ResizeContents(document, pages, parameters);
			document.Save(destination);
			return true;
		}

		/// <summary>
		/// Resizes contents of PDF pages in the source stream using the specified size and writes updated PDF file into the destination stream.
		/// </summary>
		/// <param name="source">Source stream containing the PDF file.</param>
		/// <param name="destination">Destination stream.</param>
		/// <param name="pages">Pages affected by the operation (if null, all pages are resized).</param>
		/// <param name="newWidth">Horizontal scaling factor.</param>
		/// <param name="newHeight">Vertical scaling factor.</param>
		public bool ResizeContents(Stream source, Stream destination, int[] pages, double newWidth, double newHeight)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.ContentSize(newWidth, newHeight);
			return ResizeContents(source, destination, pages, parameters);
		}

		/// <summary>
		/// Resizes contents of PDF pages in the source stream using the specified size and writes an updated PDF file into the destination stream.
		/// </summary>
		/// <param name="source">Source stream containing the PDF file.</param>
		/// <param name="destination">Destination stream.</param>
		/// <param name="pages">Pages affected by the operation (if null, all pages are resized).</param>
		/// <param name="newWidth">Width of the new content (as a fraction of the original).</param>
		/// <param name="newHeight">Height of the new content (as a fraction of the original).</param>
		public bool ResizeContentsPct(Stream source, Stream destination, int[] pages, double newWidth, double newHeight)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.ContentSizePercent(newWidth, newHeight);
			return ResizeContents(source, destination, pages, parameters);
		}

		/// <summary>
		/// Resizes contents of PDF pages in the source stream using the specified margins and writes the updated PDF file into the destination stream.
		/// </summary>
		/// <param name="source">Source stream containing the PDF file.</param>
		/// <param name="destination">Destination stream.</param>
		/// <param name="pages">Pages affected by the operation (if null, all pages are resized).</param>
		/// <param name="leftMargin">Width of the left margin.</param>
		/// <param name="rightMargin">Width of the right margin.</param>
		/// <param name="topMargin">Width of the top margin.</param>
		/// <param name="bottomMargin">Width of the bottom margin.</param>
		public bool AddMargins(Stream source, Stream destination, int[] pages, double leftMargin, double rightMargin, double topMargin, double bottomMargin)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.Margins(leftMargin, rightMargin, topMargin, bottomMargin);
			return ResizeContents(source, destination, pages, parameters);
		}

		/// <summary>
		/// Resizes contents of PDF pages in the source stream using the specified margins and writes the updated PDF file into the destination stream.
		/// </summary>
		/// <param name="source">Source stream containing the PDF file.</param>
		/// <param name="destination">Destination stream.</param>
		/// <param name="pages">Pages affected by the operation (if null, all pages are resized).</param>
		/// <param name="leftMargin">Width of the left margin (as a fraction of the content's width).</param>
		/// <param name="rightMargin">Width of the right margin (as a fraction of the content's width).</param>
		/// <param name="topMargin">Width of the top margin (as a fraction of the content's width).</param>
		/// <param name="bottomMargin">Width of the bottom margin (as a fraction of the content's width).</param>
		public bool AddMarginsPct(Stream source, Stream destination, int[] pages, double leftMargin, double rightMargin, double topMargin, double bottomMargin)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.MarginsPercent(leftMargin, rightMargin, topMargin, bottomMargin);
			return ResizeContents(source, destination, pages, parameters);
		}

		/// <summary>
		/// Resizes contents of PDF pages in the specified PDF file and writes an updated PDF file into a new file.
		/// </summary>
		/// <param name="source">Path to the PDF file to process.</param>
		/// <param name="destination">Path to the new PDF file that will be created.</param>
		/// <param name="pages">Pages affected by the operation (if null, all pages are resized).</param>
		/// <param name="newWidth">Horizontal scaling factor.</param>
		/// <param name="newHeight">Vertical scaling factor.</param>
		public bool ResizeContents(string source, string destination, int[] pages, double newWidth, double newHeight)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.ContentSize(newWidth, newHeight);
			return ResizeContents(source, destination, pages, parameters);
		}

		/// <summary>
		/// Resizes contents of PDF pages in the specified PDF file and writes an updated PDF file into a new file.
		/// </summary>
		/// <param name="source">Path to the PDF file to process.</param>
		/// <param name="destination">Path to the new PDF file that will be created.</param>
		/// <param name="pages">Pages affected by the operation (if null, all pages are resized).</param>
		/// <param name="newWidth">Width of the new content (as a fraction of the original).</param>
		/// <param name="newHeight">Height of the new content (as a fraction of the original).</param>
		public bool ResizeContentsPct(string source, string destination, int[] pages, double newWidth, double newHeight)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.ContentSizePercent(newWidth, newHeight);
			return ResizeContents(source, destination, pages, parameters);
		}

		/// <summary>
		/// Resizes contents of PDF pages in the specified PDF file and writes an updated PDF file into a new file.
		/// </summary>
		/// <param name="source">Path to the PDF file to process.</param>
		/// <param name="destination">Path to the new PDF file that will be created.</param>
		/// <param name="pages">Pages affected by the operation (if null, all pages are resized).</param>
		/// <param name="leftMargin">Width of the left margin.</param>
		/// <param name="rightMargin">Width of the right margin.</param>
		/// <param name="topMargin">Width of the top margin.</param>
		/// <param name="bottomMargin">Width of the bottom margin.</param>
		public bool AddMargins(string source, string destination, int[] pages, double leftMargin, double rightMargin, double topMargin, double bottomMargin)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.Margins(leftMargin, rightMargin, topMargin, bottomMargin);
			return ResizeContents(source, destination, pages, parameters);
		}

		/// <summary>
		/// Resizes contents of PDF pages in the specified PDF file and writes an updated PDF file into a new file.
		/// </summary>
		/// <param name="source">Path to the PDF file to process.</param>
		/// <param name="destination">Path to the new PDF file that will be created.</param>
		/// <param name="pages">Pages affected by the operation (if null, all pages are resized).</param>
		/// <param name="leftMargin">Width of the left margin (as a fraction of the content's width).</param>
		/// <param name="rightMargin">Width of the right margin (as a fraction of the content's width).</param>
		/// <param name="topMargin">Width of the top margin (as a fraction of the content's width).</param>
		/// <param name="bottomMargin">Width of the bottom margin (as a fraction of the content's width).</param>
		public bool AddMarginsPct(string source, string destination, int[] pages, double leftMargin, double rightMargin, double topMargin, double bottomMargin)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.MarginsPercent(leftMargin, rightMargin, topMargin, bottomMargin);
			return ResizeContents(source, destination, pages, parameters);
		}

		/// <summary>
		/// Resizes contents of PDF pages in the specified PDF file using the specified parameters and writes an updated PDF file into a new file.
		/// </summary>
		/// <param name="source">Path to the PDF file to process.</param>
		/// <param name="destination">Path to the new PDF file that will be created.</param>
		/// <param name="pages">Pages affected by the operation (if null, all pages are resized).</param>
		/// <param name="parameters">A PdfFileEditor.ContentsResizeParameters structure that contains options for resizing document contents.</param>
		public bool ResizeContents(string source, string destination, int[] pages, ContentsResizeParameters parameters)
		{
			// A null pages argument means all pages, 1 through Count. The method either returns
			// true or throws.
			Document document = new Document(source);
			try
			{
				if (pages == null)
				{
					pages = BuildPageRange(1, document.Pages.Count);
				}
				ResizeContents(document, pages, parameters);
				document.Save(destination);
			}
			finally
			{
				document.Dispose();
			}
			return true;
		}
	}
}
