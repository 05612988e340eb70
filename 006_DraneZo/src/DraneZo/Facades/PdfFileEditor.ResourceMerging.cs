/*
 * Merges form resources, optional-content style groups and their layer references from one parsed
 * document into another, and opens the input documents for concatenation. MergeResources copies
 * one catalog sub-dictionary into the target and hands its field array to CopyResourceEntries,
 * which clones each field, renames it through RenameDuplicateField when unique names are required,
 * and registers it in the shared fieldNames table. MergeOptionalContent clones group objects into
 * the source document and rebuilds its order, off and as arrays, recording each copy in
 * knownLayers. RemapLayerReferences and ConcatenatePages then point page resources, annotations
 * and XObjects at those copies. The OpenDocuments overloads and OpenDocumentAt share the
 * corruptedItems list, which records files that failed to open.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Facades;

public sealed partial class PdfFileEditor : IContextStore
{
	/// <summary>
	/// Leaves target untouched when source has no form entry, when reading it throws, or when it is
	/// not a dictionary; otherwise the target gets a form entry of its own before any content is
	/// copied into it.
	/// </summary>
	private void MergeResources(INamedValueMap source, INamedValueMap target, GraphCloner cloner, DefaultValueDictionary<string, string> renamedFields, Dictionary<string, int> fieldNames)
	{
		if (!source.ContainsKey(MessageLookup.GetString(1580230631)))
		{
			return;
		}
		// The target map doubles as the document context that owns every new node created below.
		DocumentContext context = target;
		INamedValueMap form = null;
		try
		{
			form = source.GetDictionary()[MessageLookup.GetString(1580230631)].GetDictionary();
		}
		catch (Exception)
		{
			return;
		}
		if (form == null)
		{
			return;
		}
		if (!target.ContainsKey(MessageLookup.GetString(1580230631)))
		{
			// A new form dictionary is wrapped as an object with the registry's next object number
			// and generation 0, so the target holds it as a numbered object.
			INamedValueMap formDictionary = new DictionaryNode(context);
			IChannelState value = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetRegistry().NextObjectNumber(), 0, (IStreamObject)formDictionary);
			target.AddChild(MessageLookup.GetString(1580230631), (IStreamObject)value);
		}
		IChannelState targetForm = target.GetDictionary()[MessageLookup.GetString(1580230631)].GetWav();
		// Array items are appended as clones after any items the target form already has, so
		// merging two sources with two items each leaves four.
		if (form.ContainsKey(MessageLookup.GetString(1581205745)) && form[MessageLookup.GetString(1581205745)].GetSdl() != null)
		{
			IMutableNodeList allArray = form[MessageLookup.GetString(1581205745)].GetSdl();
			IMutableNodeList list;
			// A present but non-array entry is replaced with an empty array, so the re-read on the
			// next step always yields a list.
			if (!targetForm.GetDictionary().ContainsKey(MessageLookup.GetString(1581205745)) || targetForm.GetDictionary()[MessageLookup.GetString(1581205745)].GetSdl() == null)
			{
				list = new JsonArrayNode((DocumentContext)targetForm);
				targetForm.GetDictionary().AddChild(MessageLookup.GetString(1581205745), (IStreamObject)list);
			}
			list = targetForm.GetDictionary()[MessageLookup.GetString(1581205745)].GetSdl();
			foreach (IStreamObject item in allArray)
			{
				list.Add(cloner.Copy(item));
			}
		}
		// Only a field array that really is an array is handed on; a missing or non-array entry
		// skips the field, sub-dictionary and remaining-key copying in CopyResourceEntries.
		if (form.GetDictionary().ContainsKey(MessageLookup.GetString(1581156606)))
		{
			IMutableNodeList fields = form.GetDictionary()[MessageLookup.GetString(1581156606)].GetSdl();
			if (fields != null)
			{
				CopyResourceEntries(cloner, renamedFields, fieldNames, context, form, targetForm, fields);
			}
		}
	}

	/// <summary>
	/// Copies fields, one sub-dictionary and every other top-level key from the source form into
	/// the target form, creating the target's containers first so they already exist when later
	/// steps look them up.
	/// </summary>
	private void CopyResourceEntries(GraphCloner cloner, DefaultValueDictionary<string, string> renamedFields, Dictionary<string, int> fieldNames, DocumentContext context, INamedValueMap source, IChannelState target, IMutableNodeList fields)
	{
		if (!target.GetDictionary().ContainsKey(MessageLookup.GetString(1581156606)))
		{
			target.GetDictionary().AddChild(MessageLookup.GetString(1581156606), (IStreamObject)new JsonArrayNode(context));
		}
		IMutableNodeList targetFields = target.GetDictionary()[MessageLookup.GetString(1581156606)].GetSdl();
		// Items without a dictionary are skipped and never registered, so fieldNames and
		// targetFields only ever receive dictionary fields.
		foreach (IStreamObject item in fields)
		{
			if (item.GetDictionary() == null)
			{
				continue;
			}
			string text = GetFieldName(item.GetDictionary());
			// The name is read from the original before cloning, and only the clone's dictionary
			// is renamed, so the source document keeps its own names.
			IStreamObject copy = cloner.Copy(item);
			INamedValueMap copyDictionary = copy.GetDictionary();
			// Renaming happens only when KeepFieldsUnique is set and the field has a name;
			// otherwise a duplicate name is registered as it stands.
			if (text != null && KeepFieldsUnique)
			{
				RenameDuplicateField(renamedFields, fieldNames, context, text, copyDictionary);
			}
			RegisterField(copy.GetWav(), targetFields, fieldNames);
		}
		// Entries already in the target's sub-dictionary are handed to CopyMissingEntries together
		// with the source's, rather than being overwritten here.
		INamedValueMap sourceEntries = null;
		if (source.ContainsKey(MessageLookup.GetString(1581196425)))
		{
			sourceEntries = source[MessageLookup.GetString(1581196425)].GetDictionary();
		}
		if (sourceEntries != null)
		{
			INamedValueMap targetEntries = null;
			if (!target.GetDictionary().ContainsKey(MessageLookup.GetString(1581196425)))
			{
				targetEntries = new DictionaryNode(context);
				target.GetDictionary().AddChild(MessageLookup.GetString(1581196425), (IStreamObject)targetEntries);
			}
			targetEntries = target.GetDictionary()[MessageLookup.GetString(1581196425)].GetDictionary();
			CopyMissingEntries(sourceEntries, targetEntries, cloner);
		}
		// Only keys the target lacks are copied, so the field array and sub-dictionary filled
		// above are never replaced, and one key is excluded altogether.
		foreach (string key in source.Keys())
		{
			if (key != MessageLookup.GetString(1581091622) && !target.GetDictionary().ContainsKey(key))
			{
				target.GetDictionary().AddChild(key, cloner.Copy(source[key]));
			}
		}
	}

	/// <summary>
	/// Finds a free name by trying numbered suffixes on the original name until fieldNames has no
	/// such key, then writes the new name into the field and records old name to qualified new name
	/// in renamedFields.
	/// </summary>
	private void RenameDuplicateField(DefaultValueDictionary<string, string> renamedFields, Dictionary<string, int> fieldNames, DocumentContext context, string name, INamedValueMap field)
	{
		int num = 0;
		string text = name;
		// Each try builds on the original name, not the previous try, so the candidates are name
		// plus 1, name plus 2 and so on; a name not yet in fieldNames leaves the loop unrun and
		// the field unchanged.
		while (fieldNames.ContainsKey(text))
		{
			string text2 = UniqueSuffix;
			num++;
			// UniqueSuffix is used as a template only when it contains the placeholder; for
			// example, with num 3 the placeholder is replaced by "3", and without a usable
			// template the suffix is just "3".
			if (text2 == null || text2.IndexOf(MessageLookup.GetString(1581032085)) == -1)
			{
				text2 = null;
			}
			text2 = text2?.Replace(MessageLookup.GetString(1581032085), num.ToString()) ?? num.ToString();
			text = AppendSuffix(name, text2);
		}
		// Only a name that actually changed is written back, so an unused name adds nothing to
		// renamedFields.
		if (text != null && name != null && !name.Equals(text))
		{
			field.AddChild(MessageLookup.GetString(1580565898), (IStreamObject)new EncodedText2(context, text));
			renamedFields[name] = ToQualifiedName(text);
		}
	}

	/// <summary>
	/// Opens a document from a path and reports failure through the out exception instead of
	/// throwing; document stays null when false is returned.
	/// </summary>
	private bool TryOpenDocument(string filePath, out Document document, out Exception exception)
	{
		document = null;
		exception = null;
		try
		{
			Document document2 = new Document(filePath);
			// In this mode the pages are first copied into a scratch document and the opened one
			// is saved to a scratch stream, so a file that fails during that work is caught here
			// and reported as failing; the returned document is then reopened from the same path.
			if (CorruptedFileAction == ConcatenateCorruptedFileAction.ConcatenateIgnoringCorrupted)
			{
				ScratchStream scratchStream = new ScratchStream();
				Document document3 = new Document();
				document3.IgnoreCorruptedObjects = false;
				document3.Pages.Add(document2.Pages);
				document2.Save((Stream)scratchStream);
				document3.Dispose();
				document2.Dispose();
				Document document4 = new Document(filePath);
				document2 = document4;
			}
			document = document2;
			return true;
		}
		catch (Exception ex)
		{
			exception = ex;
			return false;
		}
	}

	/// <summary>
	/// Opens one file by index and returns null instead of a document when it fails and the action
	/// does not throw.
	/// </summary>
	private Document OpenDocumentAt(string[] fileNames, int i)
	{
		// The list is created lazily and never reset here, so failures from repeated calls
		// accumulate.
		if (corruptedItems == null)
		{
			corruptedItems = new List<CorruptedItem>();
		}
		if (TryOpenDocument(fileNames[i], out var document, out var exception))
		{
			return document;
		}
		// The message receives a one-based position, so the first file is reported as 1.
		if (CorruptedFileAction == ConcatenateCorruptedFileAction.ThrowException)
		{
			throw new ArgumentException(string.Format(MessageLookup.GetString(1581035276), i + 1), exception);
		}
		// The failure is recorded under its zero-based index i, unlike the one-based number in the
		// message.
		corruptedItems.Add(new CorruptedItem(i, exception));
		return null;
	}

	/// <summary>
	/// Opens every path in order and returns only the documents that opened; a failed file leaves
	/// no gap, so array positions shift while corruptedItems keeps each failure's original index.
	/// </summary>
	private Document[] OpenDocuments(string[] fileNames)
	{
		// Resetting to null means that after the call corruptedItems is null exactly when no file
		// failed.
		corruptedItems = null;
		List<Document> list = new List<Document>();
		for (int i = 0; i < fileNames.Length; i++)
		{
			if (TryOpenDocument(fileNames[i], out var document, out var exception))
			{
				list.Add(document);
				continue;
			}
			if (CorruptedFileAction == ConcatenateCorruptedFileAction.ThrowException)
			{
				throw new ArgumentException(string.Format(MessageLookup.GetString(1581035276), i + 1), exception);
			}
			if (corruptedItems == null)
			{
				corruptedItems = new List<CorruptedItem>();
			}
			corruptedItems.Add(new CorruptedItem(i, exception));
		}
		return list.ToArray();
	}

	/// <summary>
	/// Stream counterpart of the path overload, with the same reset of corruptedItems, skipping of
	/// failed inputs and one-based error number.
	/// </summary>
	private Document[] OpenDocuments(Stream[] fileStreams)
	{
		corruptedItems = null;
		List<Document> list = new List<Document>();
		for (int i = 0; i < fileStreams.Length; i++)
		{
			Document document;
			try
			{
				document = new Document(fileStreams[i]);
				// In this mode the second document is opened again from the same stream object
				// after the save, so that stream is read twice.
				if (CorruptedFileAction == ConcatenateCorruptedFileAction.ConcatenateIgnoringCorrupted)
				{
					ScratchStream scratchStream = new ScratchStream();
					Document document2 = new Document();
					document2.IgnoreCorruptedObjects = false;
					document2.Pages.Add(document.Pages);
					document.Save((Stream)scratchStream);
					document = new Document(fileStreams[i]);
				}
				if (document != null)
				{
					list.Add(document);
				}
				continue;
			}
			catch (Exception ex)
			{
				// Any exception from opening or the scratch work either becomes an
				// ArgumentException carrying the original as inner exception, or is recorded and
				// skipped.
				if (CorruptedFileAction == ConcatenateCorruptedFileAction.ThrowException)
				{
					throw new ArgumentException(string.Format(MessageLookup.GetString(1581035276), (i + 1).ToString()), ex);
				}
				if (corruptedItems == null)
				{
					corruptedItems = new List<CorruptedItem>();
				}
				corruptedItems.Add(new CorruptedItem(i, ex));
				continue;
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// Clones dest's groups into src, adds each clone to src's groups and off arrays, then appends
	/// to src's order array in dest's order and moves clones listed in dest's as array from off to
	/// as; knownLayers maps a group's name to its original and copy across calls.
	/// </summary>
	private void MergeOptionalContent(Document dest, Document src, GraphCloner w, DefaultValueDictionary<string, PageLayerEntry> knownLayers)
	{
		// Returns without touching src when dest has no groups array.
		INamedValueMap destProperties = dest.rawDocument.GetCatalog().GetDictionary()[MessageLookup.GetString(1581156712)].GetDictionary();
		if (!destProperties.ContainsKey(MessageLookup.GetString(1581156701)))
		{
			return;
		}
		IMutableNodeList destGroups = destProperties[MessageLookup.GetString(1581156701)].GetSdl();
		if (destGroups == null)
		{
			return;
		}
		// EnsureResourceTree must run before the direct lookups below, which index src's entries
		// without checking that they exist.
		EnsureResourceTree(src);
		DefaultValueDictionary<int, IChannelState> copies = new DefaultValueDictionary<int, IChannelState>();
		INamedValueMap srcProperties = src.rawDocument.GetCatalog().GetDictionary()[MessageLookup.GetString(1581156712)].GetDictionary();
		IMutableNodeList srcGroups = srcProperties[MessageLookup.GetString(1581156701)].GetSdl();
		IMutableNodeList srcOrder = srcProperties[MessageLookup.GetString(1580717241)].GetDictionary()[MessageLookup.GetString(1580234158)].GetSdl();
		IMutableNodeList srcOff = srcProperties[MessageLookup.GetString(1580717241)].GetDictionary()[MessageLookup.GetString(1580271869)].GetSdl();
		IMutableNodeList srcAs = srcProperties[MessageLookup.GetString(1580717241)].GetDictionary()[MessageLookup.GetString(1581156694)].GetSdl();
		// copies maps each dest group's object number to its clone, which the as array pass at the
		// end uses.
		foreach (IStreamObject ccItem in destGroups)
		{
			IChannelState group = ccItem.GetWav();
			INamedValueMap groupDictionary = ccItem.GetDictionary();
			if (groupDictionary == null)
			{
				continue;
			}
			string name = groupDictionary[MessageLookup.GetString(1580722739)].GetEpg().ReadToken();
			IChannelState copy;
			// In shared mode only the first group with a given name is cloned; later groups with
			// the same name, in this or earlier calls, are skipped and add nothing to src.
			if (sharedLayerMode)
			{
				if (!knownLayers.ContainsKey(name))
				{
					copy = w.Copy((IStreamObject)group).GetWav();
					copies[group.GetObjectNumber()] = copy;
					srcGroups.Add((IStreamObject)copy);
					// The entry kept in knownLayers is the same object as the one added to the
					// groups array.
					copy = copies[group.GetObjectNumber()];
					knownLayers[name] = new PageLayerEntry(group, copy);
					srcOff.Add((IStreamObject)copy);
				}
			}
			else
			{
				// Outside shared mode every group is cloned and knownLayers[name] is overwritten,
				// so the last group with a repeated name is the one the order pass uses.
				copy = w.Copy((IStreamObject)group).GetWav();
				copies[group.GetObjectNumber()] = copy;
				INamedValueMap copyDictionary = copy.GetDictionary();
				// The name is written again onto the clone's dictionary, with the clone as its
				// context.
				copyDictionary.AddChild(MessageLookup.GetString(1580722739), (IStreamObject)new EncodedText2((DocumentContext)copyDictionary, name));
				srcGroups.Add((IStreamObject)copy);
				knownLayers[name] = new PageLayerEntry(group, copy);
				srcOff.Add((IStreamObject)copy);
			}
		}
		// The order pass runs only when dest has an order array; entries without a dictionary or
		// name are skipped.
		if (destProperties.ContainsKey(MessageLookup.GetString(1580717241)) && destProperties[MessageLookup.GetString(1580717241)].GetDictionary() != null && destProperties[MessageLookup.GetString(1580717241)].GetDictionary().ContainsKey(MessageLookup.GetString(1580234158)) && destProperties[MessageLookup.GetString(1580717241)].GetDictionary()[MessageLookup.GetString(1580234158)].GetSdl() != null)
		{
			foreach (NodeBase3 node in destProperties[MessageLookup.GetString(1580717241)].GetDictionary()[MessageLookup.GetString(1580234158)].GetSdl())
			{
				if (node.GetDictionary() == null)
				{
					continue;
				}
				if (!node.GetDictionary().ContainsKey(MessageLookup.GetString(1580722739)) || node.GetDictionary()[MessageLookup.GetString(1580722739)].GetEpg() == null)
				{
					continue;
				}
				string name = node.GetDictionary()[MessageLookup.GetString(1580722739)].GetEpg().ReadToken();
				// The Appended flag makes each layer enter src's order once, even when its name
				// appears several times in dest's order or was appended in an earlier call.
				if (knownLayers.ContainsKey(name) && !knownLayers[name].Appended)
				{
					srcOrder.Add((IStreamObject)knownLayers[name].GetCopy());
					knownLayers[name].Appended = true;
				}
			}
		}
		// Layers not named in dest's order, including ones kept from earlier calls, are appended
		// after the ordered ones, in knownLayers' enumeration order.
		foreach (KeyValuePair<string, PageLayerEntry> knownLayer in knownLayers)
		{
			if (!knownLayer.Value.Appended)
			{
				srcOrder.Add((IStreamObject)knownLayer.Value.GetCopy());
				knownLayer.Value.Appended = true;
			}
		}
		// Without an as array in dest the method ends here, leaving every clone in src's off
		// array.
		if (!destProperties.ContainsKey(MessageLookup.GetString(1580717241)) || destProperties[MessageLookup.GetString(1580717241)].GetDictionary() == null || !destProperties[MessageLookup.GetString(1580717241)].GetDictionary().ContainsKey(MessageLookup.GetString(1581156694)) || destProperties[MessageLookup.GetString(1580717241)].GetDictionary()[MessageLookup.GetString(1581156694)].GetSdl() == null)
		{
			return;
		}
		// Each dest as entry is matched to its clone by object number, added to src's as array and
		// removed from src's off array.
		foreach (IStreamObject item in destProperties[MessageLookup.GetString(1580717241)].GetDictionary()[MessageLookup.GetString(1581156694)].GetSdl())
		{
			IChannelState mapped = copies[item.GetWav().GetObjectNumber()];
			if (mapped != null)
			{
				srcAs.Add((IStreamObject)mapped);
				srcOff.Remove(mapped);
			}
		}
	}

	/// <summary>
	/// When MergeDuplicateLayers is set, points page property entries and annotation entries whose
	/// name is a known layer at that layer's shared copy, so same-named layers from different
	/// inputs end up referring to one object.
	/// </summary>
	private void RemapLayerReferences(Document doc, DefaultValueDictionary<string, PageLayerEntry> dicCLNames)
	{
		if (!MergeDuplicateLayers)
		{
			return;
		}
		foreach (Page paSection in doc.Pages)
		{
			if (paSection.Resources.GetResourceDictionary().ContainsKey(MessageLookup.GetString(1580714555)) && paSection.Resources.GetResourceDictionary()[MessageLookup.GetString(1580714555)].GetDictionary() != null)
			{
				// Keys are copied to a list first because AddChild replaces entries in the
				// dictionary that would otherwise be enumerated while it changes.
				List<string> list = new List<string>();
				INamedValueMap properties = paSection.Resources.GetResourceDictionary()[MessageLookup.GetString(1580714555)].GetDictionary();
				foreach (string key in properties.Keys())
				{
					list.Add(key);
				}
				foreach (string key2 in list)
				{
					INamedValueMap entry = properties[key2].GetDictionary();
					if (entry != null && entry.ContainsKey(MessageLookup.GetString(1580722739)) && entry[MessageLookup.GetString(1580722739)].GetEpg() != null)
					{
						string text = entry[MessageLookup.GetString(1580722739)].GetEpg().ReadToken();
						if (dicCLNames.ContainsKey(text))
						{
							// The entry keeps its key; only its value is swapped for the layer
							// copy.
							properties.AddChild(key2, (IStreamObject)dicCLNames[text].GetCopy());
						}
					}
				}
			}
			// An annotation entry is replaced only when its dictionary has a name matching a key
			// in dicCLNames.
			foreach (DraneZo.Annotations.Annotation item in paSection.Annotations)
			{
				if (!item.GetAnnotationDictionary().ContainsKey(MessageLookup.GetString(1581209693)))
				{
					continue;
				}
				INamedValueMap content = item.GetAnnotationDictionary()[MessageLookup.GetString(1581209693)].GetDictionary();
				if (content == null || content[MessageLookup.GetString(1580722739)] == null)
				{
					continue;
				}
				string text2 = content[MessageLookup.GetString(1580722739)].GetEpg().ReadToken();
				if (dicCLNames.ContainsKey(text2))
				{
					item.GetAnnotationDictionary().AddChild(MessageLookup.GetString(1581209693), (IStreamObject)dicCLNames[text2].GetCopy());
				}
			}
		}
	}

	/// <summary>
	/// Gives the pages appended to src their own copies of the group objects that the corresponding
	/// dest pages refer to, then appends those copies to src's groups, order, off and as arrays
	/// wherever dest's arrays list the original objects.
	/// </summary>
	private void ConcatenatePages(Document dest, Document src, int[] insertPoints, GraphCloner w)
	{
		INamedValueMap objDict = GetDictionaryEntry(dest.rawDocument.GetCatalog().GetDictionary(), MessageLookup.GetString(1581156712), false);
		if (objDict == null)
		{
			return;
		}
		INamedValueMap toObj = GetDictionaryEntry(objDict, MessageLookup.GetString(1580717241), false);
		IMutableNodeList toObjs = GetArrayEntry(objDict, MessageLookup.GetString(1581156701), false);
		// Nothing is done when dest has no groups or an empty groups array.
		if (toObjs == null || toObjs.GetCount() == 0)
		{
			return;
		}
		IMutableNodeList toOrder = GetArrayEntry(toObj, MessageLookup.GetString(1580234158), false);
		IMutableNodeList toOff = GetArrayEntry(toObj, MessageLookup.GetString(1580271869), false);
		IMutableNodeList toAs = GetArrayEntry(toObj, MessageLookup.GetString(1581156694), false);
		INamedValueMap frObj = GetDictionaryEntry(src.rawDocument.GetCatalog().GetDictionary(), MessageLookup.GetString(1581156712), true);
		INamedValueMap frObj2 = GetDictionaryEntry(frObj, MessageLookup.GetString(1580717241), true);
		IMutableNodeList frObjs = GetArrayEntry(frObj, MessageLookup.GetString(1581156701), true);
		IMutableNodeList frOrder = GetArrayEntry(frObj2, MessageLookup.GetString(1580234158), true);
		IMutableNodeList frOff = GetArrayEntry(frObj2, MessageLookup.GetString(1580271869), true);
		IMutableNodeList frAs = GetArrayEntry(frObj2, MessageLookup.GetString(1581156694), true);
		DefaultValueDictionary<int, PageLayerEntry> map = new DefaultValueDictionary<int, PageLayerEntry>();
		// The copied pages were appended at the end of src, so the page at insertPoints[i] is
		// paired with src page offset + i + 1; insertPoints must list one page per copied page, in
		// order.
		int offset = src.Pages.Count - insertPoints.Length;
		// For example, src with 10 pages and 3 insert points gives offset 7, so insertPoints[0],
		// [1] and [2] pair with src pages 8, 9 and 10; srcPage is taken from dest and destPage
		// from src.
		for (int i = 0; i < insertPoints.Length; i++)
		{
			Page srcPage = dest.Pages[insertPoints[i]];
			Page destPage = src.Pages[offset + i + 1];
			RemapPageReferences(srcPage, destPage, map, w);
		}
		AppendMappedReferences(toObjs, frObjs, map);
		AppendMappedReferences(toOrder, frOrder, map);
		AppendMappedReferences(toOff, frOff, map);
		AppendMappedReferences(toAs, frAs, map);
	}

	/// <summary>
	/// Replaces srcPage's references to group objects with references to copies on destPage, in
	/// property resources, annotations and XObjects, using map so that each source object is copied
	/// once.
	/// </summary>
	private static void RemapPageReferences(Page srcPage, Page destPage, DefaultValueDictionary<int, PageLayerEntry> map, GraphCloner w)
	{
		// Properties are remapped only when both pages have a properties dictionary; only entries
		// whose type name matches the group type are replaced, under the same key.
		if (srcPage.Resources.GetResourceDictionary().ContainsKey(MessageLookup.GetString(1580714555)) && srcPage.Resources.GetResourceDictionary()[MessageLookup.GetString(1580714555)].GetDictionary() != null &&
			destPage.Resources.GetResourceDictionary().ContainsKey(MessageLookup.GetString(1580714555)) && destPage.Resources.GetResourceDictionary()[MessageLookup.GetString(1580714555)].GetDictionary() != null)
		{
			INamedValueMap srcProperties = srcPage.Resources.GetResourceDictionary()[MessageLookup.GetString(1580714555)].GetDictionary();
			INamedValueMap destProperties = destPage.Resources.GetResourceDictionary()[MessageLookup.GetString(1580714555)].GetDictionary();
			foreach (string key in srcProperties.Keys())
			{
				IChannelState entry = srcProperties[key].GetWav();
				if (entry == null)
				{
					continue;
				}
				INamedValueMap entryDictionary = entry.GetDictionary();
				if (entryDictionary == null)
				{
					continue;
				}
				if (entryDictionary.ContainsKey(MessageLookup.GetString(1580725613)) && entryDictionary[MessageLookup.GetString(1580725613)].GetYuv().GetName() == MessageLookup.GetString(1581156683))
				{
					PageLayerEntry layerEntry = GetOrCreateMapping(entry, map, w);
					destProperties.AddChild(key, (IStreamObject)layerEntry.GetCopy());
				}
			}
		}
		// Annotations are paired by their one-based position, so destPage must hold the same
		// annotations in the same order as srcPage.
		for (int i = 1; i <= srcPage.Annotations.Count; i++)
		{
			DraneZo.Annotations.Annotation annotation = srcPage.Annotations[i];
			if (annotation.GetAnnotationDictionary().ContainsKey(MessageLookup.GetString(1581209693)) && annotation.GetAnnotationDictionary()[MessageLookup.GetString(1581209693)].GetWav() != null)
			{
				DraneZo.Annotations.Annotation annotation2 = destPage.Annotations[i];
				PageLayerEntry layerEntry2 = GetOrCreateMapping(annotation.GetAnnotationDictionary()[MessageLookup.GetString(1581209693)].GetWav(), map, w);
				annotation2.GetAnnotationDictionary().AddChild(MessageLookup.GetString(1581209693), (IStreamObject)layerEntry2.GetCopy());
			}
		}
		// Each XObject with the checked entry is looked up on destPage under the same key, so
		// destPage's XObject dictionary must contain every such key.
		if (srcPage.Resources.GetResourceDictionary().ContainsKey(MessageLookup.GetString(1580250535)) && srcPage.Resources.GetResourceDictionary()[MessageLookup.GetString(1580250535)].GetDictionary() != null)
		{
			INamedValueMap srcObjects = srcPage.Resources.GetResourceDictionary()[MessageLookup.GetString(1580250535)].GetDictionary();
			INamedValueMap objects = destPage.Resources.GetResourceDictionary()[MessageLookup.GetString(1580250535)].GetDictionary();
			foreach (string key2 in srcObjects.Keys())
			{
				INamedValueMap xObject = srcObjects[key2].GetDictionary();
				if (xObject != null && xObject.ContainsKey(MessageLookup.GetString(1581209693)))
				{
					INamedValueMap target = objects[key2].GetDictionary();
					PageLayerEntry layerEntry3 = GetOrCreateMapping(xObject[MessageLookup.GetString(1581209693)].GetWav(), map, w);
					target.AddChild(MessageLookup.GetString(1581209693), (IStreamObject)layerEntry3.GetCopy());
				}
			}
		}
	}

	/// <summary>
	/// Appends to toObjs the copy of every fromObjs entry whose object number is in map, keeping
	/// fromObjs' order; ConcatenatePages passes dest's arrays as fromObjs and src's as toObjs.
	/// </summary>
	private static void AppendMappedReferences(IMutableNodeList fromObjs, IMutableNodeList toObjs, DefaultValueDictionary<int, PageLayerEntry> map)
	{
		if (fromObjs == null || toObjs == null)
		{
			return;
		}
		// Unmapped or non-object entries are skipped, so only groups actually referenced by the
		// remapped pages are added.
		foreach (IStreamObject fromObj in fromObjs)
		{
			IChannelState frm = fromObj.GetWav();
			if (frm != null && map.TryGetValue(frm.GetObjectNumber(), out var value))
			{
				toObjs.Add((IStreamObject)value.GetCopy());
			}
		}
	}

	/// <summary>
	/// Returns the cached entry for obj's object number or clones obj once and caches it; for
	/// example, two pages referring to object 12 both get the same copy.
	/// </summary>
	private static PageLayerEntry GetOrCreateMapping(IChannelState obj, DefaultValueDictionary<int, PageLayerEntry> map, GraphCloner w)
	{
		if (!map.TryGetValue(obj.GetObjectNumber(), out var value))
		{
			IChannelState frm = w.Copy((IStreamObject)obj).GetWav();
			value = new PageLayerEntry(obj, frm);
			map[obj.GetObjectNumber()] = value;
		}
		return value;
	}

	/// <summary>
	/// Creates in source's catalog any missing or wrongly typed part of the structure
	/// MergeOptionalContent reads: the properties dictionary, its groups array, and the order, off
	/// and as arrays under its sub-dictionary.
	/// </summary>
	private void EnsureResourceTree(Document source)
	{
		INamedValueMap catalog = source.rawDocument.GetCatalog().GetDictionary();
		if (!catalog.ContainsKey(MessageLookup.GetString(1581156712)))
		{
			catalog.AddChild(MessageLookup.GetString(1581156712), (IStreamObject)new DictionaryNode((DocumentContext)catalog));
		}
		INamedValueMap properties = catalog[MessageLookup.GetString(1581156712)].GetDictionary();
		// A present entry of the wrong type is replaced with an empty container, discarding its
		// old value.
		if (!properties.ContainsKey(MessageLookup.GetString(1581156701)) || properties[MessageLookup.GetString(1581156701)].GetSdl() == null)
		{
			properties.AddChild(MessageLookup.GetString(1581156701), (IStreamObject)new JsonArrayNode((DocumentContext)catalog));
		}
		if (!properties.ContainsKey(MessageLookup.GetString(1580717241)) || properties[MessageLookup.GetString(1580717241)].GetDictionary() == null)
		{
			properties.AddChild(MessageLookup.GetString(1580717241), (IStreamObject)new DictionaryNode((DocumentContext)catalog));
		}
		if (!properties[MessageLookup.GetString(1580717241)].GetDictionary().ContainsKey(MessageLookup.GetString(1580234158)) || properties[MessageLookup.GetString(1580717241)].GetDictionary()[MessageLookup.GetString(1580234158)].GetSdl() == null)
		{
			properties[MessageLookup.GetString(1580717241)].GetDictionary().AddChild(MessageLookup.GetString(1580234158), (IStreamObject)new JsonArrayNode((DocumentContext)catalog));
		}
		if (!properties[MessageLookup.GetString(1580717241)].GetDictionary().ContainsKey(MessageLookup.GetString(1580271869)) || properties[MessageLookup.GetString(1580717241)].GetDictionary()[MessageLookup.GetString(1580271869)].GetSdl() == null)
		{
			properties[MessageLookup.GetString(1580717241)].GetDictionary().AddChild(MessageLookup.GetString(1580271869), (IStreamObject)new JsonArrayNode((DocumentContext)properties));
		}
		if (!properties[MessageLookup.GetString(1580717241)].GetDictionary().ContainsKey(MessageLookup.GetString(1581156694)) || properties[MessageLookup.GetString(1580717241)].GetDictionary()[MessageLookup.GetString(1581156694)].GetSdl() == null)
		{
			properties[MessageLookup.GetString(1580717241)].GetDictionary().AddChild(MessageLookup.GetString(1581156694), (IStreamObject)new JsonArrayNode((DocumentContext)properties));
		}
	}

	/// <summary>
	/// Reads one catalog entry as an object and returns the count from its overload.
	/// </summary>
	private int GetPageRotation(Document doc)
	{
		IChannelState entry = doc.rawDocument.GetCatalog().GetDictionary()[MessageLookup.GetString(1580717382)].GetWav();
		return GetPageRotation(entry);
	}

	/// <summary>
	/// Returns 1 when the object's type name matches the checked name; otherwise it returns the
	/// element count of one of its entries, which must then exist.
	/// </summary>
	private int GetPageRotation(IChannelState objTOCGs)
	{
		bool flag = false;
		INamedValueMap all = objTOCGs.GetDictionary();
		if (all != null && all.ContainsKey(MessageLookup.GetString(1580725613)) && all[MessageLookup.GetString(1580725613)].GetYuv() != null && all[MessageLookup.GetString(1580725613)].GetYuv().ToString() == MessageLookup.GetString(1580483708))
		{
			flag = true;
		}
		if (flag)
		{
			return 1;
		}
		return objTOCGs.GetDictionary()[MessageLookup.GetString(1580219903)].GetSm().GetCount();
	}

	/// <summary>
	/// Returns an array item as text: a string token first, otherwise a name's text, otherwise
	/// null.
	/// </summary>
	private string GetStringAt(IMutableNodeList found, int num)
	{
		string result = null;
		if (found[num].GetEpg() != null)
		{
			result = found[num].GetEpg().ReadToken();
		}
		else if (found[num].GetYuv() != null)
		{
			result = found[num].GetYuv().ToString();
		}
		return result;
	}

	/// <summary>
	/// Scans name/value pairs two items at a time from px and returns the position of the first key
	/// that is not text or sorts after name by ordinal comparison.
	/// </summary>
	private int FindInsertIndex(IMutableNodeList found, string name, int px)
	{
		int i;
		// For example, with ["a", x, "c", y] and name "b", index 0 holds "a", which sorts before
		// "b", and index 2 holds "c", which sorts after it, so the result is 2.
		for (i = px; i < found.GetCount(); i += 2)
		{
			string text = GetStringAt(found, i);
			if (text == null || string.CompareOrdinal(text, name) > 0)
			{
				break;
			}
		}
		return i;
	}

	/// <summary>
	/// Inserts each finput entry into fpsoff as a name item followed by a copy of its value, at the
	/// sorted position FindInsertIndex gives.
	/// </summary>
	private void InsertSortedEntries(INamedValueMap finput, IMutableNodeList fpsoff, GraphCloner cloner)
	{
		int num = 0;
		foreach (string name in finput.Keys())
		{
			IStreamObject copy = cloner.Copy(finput[name]);
			// A copy that is not an object is wrapped with the next object number so that every
			// inserted value is an object.
			if (copy.GetWav() == null)
			{
				copy = new LazyPdfObject((DocumentContext)fpsoff, fpsoff.GetRegistry().NextObjectNumber(), 0, copy);
			}
			// The search resumes at the previous insert position, so the pairs stay sorted only
			// when finput's keys come in ascending ordinal order.
			num = FindInsertIndex(fpsoff, name, num);
			// An index past the end can occur when fpsoff has an odd count, as 4 with 3 items; the
			// pair is then appended instead of inserted.
			if (num > fpsoff.GetCount())
			{
				fpsoff.Add((IStreamObject)new EncodedText2((DocumentContext)fpsoff, name));
				fpsoff.Add(copy);
			}
			else
			{
				fpsoff.Insert(new EncodedText2((DocumentContext)fpsoff, name), num);
				fpsoff.Insert(copy, num + 1);
			}
		}
	}
}
