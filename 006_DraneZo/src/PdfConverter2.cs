/*
 * Checks a loaded PDF against a target format family and, unless the run is inspect-only, rewrites
 * it toward that format, logging each finding as an element in an XML report. Initialize fills the
 * shared state: report writer, document, catalog host, format, error action and options.
 * ExecuteConversion then writes the report header, checks permissions and, when a subclass asks
 * for a content pass, runs ConvertBody before closing the report. The helpers work on output
 * intents and ICC profiles, on images (re-encoding, CMYK conversion, replacement inside resources
 * and forms), on fonts (conversion, sharing through IccCache, rewriting the text that uses them),
 * and on annotations, marked content and XMP metadata. Subclasses supply ProcessContents and
 * override hooks such as GetIntentKey, RequiresContentPass, ConvertBody and ProcessOperators. Many
 * modifying steps consult CanModify, so an inspect-only run mostly just reports.
 */
using SelneNo.CoreExceptions;
using SelneNo.FileFormats.Jpeg;
using SelneNo.ImageOptions;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Operators;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

internal abstract class PdfConverter2 : IFormatConverter
{
	/// <summary>
	/// When true, the converter only reports. CanModify returns the negation, ShouldDeleteInvalid
	/// returns false, and WriteReportEntry treats every error entry as a failure.
	/// </summary>
	protected bool InspectOnly;

	/// <summary>
	/// Receives the report. WriteHeader leaves two elements open, and CloseElements, or the
	/// permission-failure path of ExecuteConversion, closes them.
	/// </summary>
	protected XmlTextWriter ReportWriter;

	/// <summary>
	/// Set only by the options overload of Initialize and otherwise stays false. ConvertImages
	/// passes it to each page's contents.
	/// </summary>
	protected bool LowMemoryMode;

	/// <summary>
	/// Host taken from the raw document in Initialize. GetCatalog casts it to PdfDocument2, so the
	/// host must be that type whenever that helper is used.
	/// </summary>
	protected IAnnotationHost Catalog;

	protected Document SourceDocument;

	/// <summary>
	/// ShouldDeleteInvalid compares this against Delete to decide whether invalid objects are
	/// removed.
	/// </summary>
	protected ConvertErrorAction ErrorAction;

	protected PdfFormat TargetFormat;

	protected PdfFormatConversionOptions ConversionOptions;

	/// <summary>
	/// When true, ReencodeMatchingImages gathers the matching images first and re-encodes them in a
	/// parallel pass instead of one at a time.
	/// </summary>
	private bool collecting = false;

	/// <summary>
	/// Set by FindOutputIntent to the first intent whose subtype equals GetIntentKey.
	/// PruneOutputIntents keeps this intent, or the first one when this is null.
	/// </summary>
	protected INamedValueMap OutputIntentDict;

	/// <summary>
	/// Collectors keyed by object id. RewritePages indexes it with font ids, ResolveFont looks up a
	/// font's object id, and ApplyPendingFixes visits every entry.
	/// </summary>
	protected Dictionary<int, TextCollector2> PageItems;

	protected TextShowHandler TextHandler;

	protected ConverterContext Context;

	protected IStyleApplier ImageRegistry;

	protected IToggleState ConversionFlags;

	/// <summary>
	/// Records font links during ProcessOutlineDestination. ApplyPendingFixes then reduces its
	/// successors, operands or targets according to ConversionFlags.
	/// </summary>
	protected FlowGraphBuilder PatchTracker;

	/// <summary>
	/// Maps the value of a font's GetLayer to a ResourceEntry, so that later fonts with the same
	/// value can reuse one resource-store slot in ResolveFont instead of each being replaced on its
	/// own.
	/// </summary>
	protected Dictionary<string, ResourceEntry> IccCache;

	/// <summary>
	/// Starts true. Only WriteReportEntry clears it, and ExecuteConversion returns it as the result
	/// of the run.
	/// </summary>
	protected bool Succeeded = true;

	protected ConvertTransparencyAction TransparencyAction = ConvertTransparencyAction.Mask;

	protected PdfConverter2()
	{
	}

	/// <summary>
	/// Must return true only when it changed the operators, because ProcessPages and ProcessForm
	/// write the contents back only in that case.
	/// </summary>
	protected abstract bool ProcessContents(OperatorCollection contents, Resources resources, Stream iccProfile);

	public bool IsCollecting()
	{
		return collecting;
	}

	public void SetCollecting(bool value)
	{
		collecting = value;
	}

	/// <summary>
	/// True only after FindOutputIntent has found an intent whose subtype matches.
	/// </summary>
	protected bool HasOutputIntent()
	{
		return OutputIntentDict != null;
	}

	internal bool CanModify()
	{
		return !InspectOnly;
	}

	/// <summary>
	/// A direct cast, so it throws InvalidCastException when Catalog holds another IAnnotationHost
	/// implementation.
	/// </summary>
	protected PdfDocument2 GetCatalog()
	{
		return (PdfDocument2)Catalog;
	}

	protected IDocumentCursor GetResourceStore()
	{
		return Catalog.GetCursor();
	}

	/// <summary>
	/// Inspect-only takes precedence: even with the Delete action, nothing is removed during an
	/// inspect-only run.
	/// </summary>
	protected bool ShouldDeleteInvalid()
	{
		if (InspectOnly)
		{
			return false;
		}
		return ErrorAction == ConvertErrorAction.Delete;
	}

	internal Dictionary<int, TextCollector2> GetPageItems()
	{
		return PageItems;
	}

	/// <summary>
	/// Maps formats in groups to one shared decoded string per group; for example, all three
	/// A-level PDF/A formats return the same value. PDF_X_3 and PDF_A_4 return an empty string, and
	/// every other format, such as PDF_UA_1, PDF_X_4 or PDF_E_1, reaches the default case and
	/// throws.
	/// </summary>
	internal static string GetConformanceName(PdfFormat format)
	{
		switch (format)
		{
			case PdfFormat.PDF_A_1A:
			case PdfFormat.PDF_A_2A:
			case PdfFormat.PDF_A_3A:
			{
				return StringDecoder2.GetString(1580727373);
			}
			case PdfFormat.PDF_A_1B:
			case PdfFormat.PDF_A_2B:
			case PdfFormat.PDF_A_3B:
			case PdfFormat.ZUGFeRD:
			{
				return StringDecoder2.GetString(1580727562);
			}
			case PdfFormat.PDF_A_2U:
			case PdfFormat.PDF_A_3U:
			{
				return StringDecoder2.GetString(1580565890);
			}
			case PdfFormat.PDF_X_1A_2001:
			case PdfFormat.PDF_X_1A:
			{
				return StringDecoder2.GetString(1580565531);
			}
			case PdfFormat.PDF_X_3:
			case PdfFormat.PDF_A_4:
			{
				return string.Empty;
			}
			case PdfFormat.PDF_A_4E:
			{
				return StringDecoder2.GetString(1580565802);
			}
			case PdfFormat.PDF_A_4F:
			{
				return StringDecoder2.GetString(1580565794);
			}
			default:
			{
				throw new Exception(string.Format(StringDecoder2.GetString(1581138414), format));
			}
		}
	}

	/// <summary>
	/// Unlike the switch methods, this never throws. PDF_X_1A_2001 gets its own value, PDF_X_1A and
	/// PDF_X_3 share a second one, and any other format gets an empty string.
	/// </summary>
	internal static string GetXmpPdfxName(PdfFormat format)
	{
		if (format == PdfFormat.PDF_X_1A_2001)
		{
			return StringDecoder2.GetString(1581104992);
		}
		if (format == PdfFormat.PDF_X_1A || format == PdfFormat.PDF_X_3)
		{
			return StringDecoder2.GetString(1581105007);
		}
		return string.Empty;
	}

	/// <summary>
	/// Groups every format into one of four categories. An enum value not listed here falls to the
	/// default case and throws with the format in the message.
	/// </summary>
	public static PdfFormatCategory GetFormatCategory(PdfFormat format)
	{
		switch (format)
		{
			case PdfFormat.PDF_A_1A:
			case PdfFormat.PDF_A_1B:
			case PdfFormat.PDF_A_2A:
			case PdfFormat.PDF_A_3A:
			case PdfFormat.PDF_A_2B:
			case PdfFormat.PDF_A_2U:
			case PdfFormat.PDF_A_3B:
			case PdfFormat.PDF_A_3U:
			case PdfFormat.ZUGFeRD:
			case PdfFormat.PDF_A_4:
			case PdfFormat.PDF_A_4E:
			case PdfFormat.PDF_A_4F:
			{
				return PdfFormatCategory.PDF_A;
			}
			case PdfFormat.PDF_UA_1:
			{
				return PdfFormatCategory.PDF_UA;
			}
			case PdfFormat.PDF_X_1A_2001:
			case PdfFormat.PDF_X_1A:
			case PdfFormat.PDF_X_3:
			case PdfFormat.PDF_X_4:
			{
				return PdfFormatCategory.PDF_X;
			}
			case PdfFormat.PDF_E_1:
			{
				return PdfFormatCategory.PDF_E;
			}
			default:
			{
				throw new Exception(string.Format(StringDecoder2.GetString(1581138414), format));
			}
		}
	}

	/// <summary>
	/// The PDF/X formats reuse the strings of PDF/A groups: PDF_X_1A_2001 and PDF_X_1A get the same
	/// value as the PDF/A-1 group, and PDF_X_3 gets the PDF/A-3 group's value. PDF_UA_1, PDF_X_4
	/// and PDF_E_1 throw.
	/// </summary>
	internal static string GetPdfaPartName(PdfFormat format)
	{
		switch (format)
		{
			case PdfFormat.PDF_A_1A:
			case PdfFormat.PDF_A_1B:
			{
				return StringDecoder2.GetString(1580726572);
			}
			case PdfFormat.PDF_A_2A:
			case PdfFormat.PDF_A_2B:
			case PdfFormat.PDF_A_2U:
			{
				return StringDecoder2.GetString(1580708995);
			}
			case PdfFormat.PDF_A_3A:
			case PdfFormat.PDF_A_3B:
			case PdfFormat.PDF_A_3U:
			case PdfFormat.ZUGFeRD:
			{
				return StringDecoder2.GetString(1580717390);
			}
			case PdfFormat.PDF_X_1A_2001:
			case PdfFormat.PDF_X_1A:
			{
				return StringDecoder2.GetString(1580726572);
			}
			case PdfFormat.PDF_X_3:
			{
				return StringDecoder2.GetString(1580717390);
			}
			case PdfFormat.PDF_A_4:
			case PdfFormat.PDF_A_4E:
			case PdfFormat.PDF_A_4F:
			{
				return StringDecoder2.GetString(1580679194);
			}
			default:
			{
				throw new Exception(string.Format(StringDecoder2.GetString(1581138414), format));
			}
		}
	}

	/// <summary>
	/// Counts the leading children whose object id is smaller than objectId and stops at the first
	/// child that is not smaller. For child ids 3, 7 and 12 with objectId 9, the count is 2. The
	/// navigator must also implement IElementNode, or the cast throws. ProcessMarkedContent reports
	/// the result as the page value.
	/// </summary>
	protected int CountItemsBefore(int objectId, ITreeNavigator navigator)
	{
		int count = 0;
		IElementNode node = (IElementNode)navigator;
		while (node.GetChildArray().Length > count && objectId > node.GetChildArray()[count].GetObjectId())
		{
			count++;
		}
		return count;
	}

	internal void WriteReportEntry(string severity, string clause, string objectId, string pageNumber, string message, bool convertable, string details)
	{
		// Only entries whose severity equals the value passed by almost every call in this class
		// can clear Succeeded: unconvertable issues always do, and in inspect-only mode every such
		// entry does.
		if (severity == StringDecoder2.GetString(1580487510))
		{
			if (!convertable || InspectOnly)
			{
				Succeeded = false;
			}
		}
		// Attributes are written before the raw message because an XmlWriter cannot add attributes
		// once element content has started.
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581105013));
		ReportWriter.WriteAttributeString(StringDecoder2.GetString(1581104907), severity);
		if (clause != null)
		{
			ReportWriter.WriteAttributeString(StringDecoder2.GetString(1581097464), clause);
		}
		if (objectId != null)
		{
			ReportWriter.WriteAttributeString(StringDecoder2.GetString(1581104920), objectId);
		}
		if (pageNumber != null)
		{
			ReportWriter.WriteAttributeString(StringDecoder2.GetString(1580483708), pageNumber);
		}
		ReportWriter.WriteAttributeString(StringDecoder2.GetString(1581104937), convertable.ToString());
		if (details != null)
		{
			ReportWriter.WriteAttributeString(StringDecoder2.GetString(1580487005), details);
		}
		// WriteRaw does not escape text, so the message must already be valid XML content.
		ReportWriter.WriteRaw(message);
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Default empty key. FindOutputIntent and PruneOutputIntents compare intent subtypes with it,
	/// so subclasses override it to name the subtype they require.
	/// </summary>
	protected virtual string GetIntentKey()
	{
		return string.Empty;
	}

	protected void FindOutputIntent()
	{
		// Reads the intents array from the catalog root under a single key, or null when the key
		// is absent.
		IMutableNodeList intents = ((!Catalog.AcroForm().GetRoot().ContainsKey(StringDecoder2.GetString(1581144761))) ? null : Catalog.AcroForm().GetRoot()[StringDecoder2.GetString(1581144761)].GetSdl());
		// With no intents, OutputIntentDict keeps its previous value, which stays null on a fresh
		// converter.
		if (intents == null || intents.GetCount() == 0)
		{
			return;
		}
		string intentKey = GetIntentKey();
		// The first match wins; later intents with the same subtype are left for
		// PruneOutputIntents to report.
		foreach (IStreamObject item in intents)
		{
			INamedValueMap intent = item.GetOsu();
			if (intent != null && intent.ContainsKey(StringDecoder2.GetString(1580566002)) && intent[StringDecoder2.GetString(1580566002)].GetYuv().GetValue() == intentKey)
			{
				OutputIntentDict = intent;
				break;
			}
		}
	}

	/// <summary>
	/// Gets the intents array from the root or creates and attaches it, and with replaceExisting
	/// empties it first, so the array then ends with exactly the new intent. The new intent carries
	/// the subtype and identifier, an embedded copy of the profile, and any output intent
	/// information from the options.
	/// </summary>
	protected void AddOutputIntentProfile(string subtype, string identifier, Stream iccProfile, int components, bool replaceExisting)
	{
		INamedValueMap root = Catalog.AcroForm().GetRoot();
		IMutableNodeList intents;
		if (root.ContainsKey(StringDecoder2.GetString(1581144761)))
		{
			intents = root[StringDecoder2.GetString(1581144761)].GetSdl();
			if (replaceExisting)
			{
				intents.Clear();
			}
		}
		else
		{
			// The new array is attached to the root before the intent is added, so the Add at the
			// end lands in an array that the catalog already holds.
			intents = PdfObjectFactory.CreateArray((DocumentContext)GetCatalog().GetOwner());
			root.SetChild(StringDecoder2.GetString(1581144761), (IStreamObject)intents);
		}
		IChannelState intentObject = CreateOutputIntent(subtype, identifier);
		INamedValueMap intent = intentObject.GetOsu();
		EmbedIccProfile(intent, iccProfile, components);
		// Values from the options can overwrite the identifier just written and set or remove the
		// other descriptive entries.
		if (ConversionOptions.OutputIntent != null)
		{
			SetOutputIntentInfo(intent, ConversionOptions.OutputIntent);
		}
		intents.Add((IStreamObject)intentObject);
	}

	private IChannelState CreateOutputIntent(string subtype, string identifier)
	{
		// Builds a typed dictionary holding the subtype as a name and the identifier as a text
		// string, then wraps it as an indirect object at the cursor's start position with
		// generation 0.
		INamedValueMap intent = PdfObjectFactory.CreateNamedDictionary((DocumentContext)Catalog.AcroForm(), StringDecoder2.GetString(1581104955));
		intent.SetChild(StringDecoder2.GetString(1580566002), PdfObjectFactory.CreateName(subtype));
		intent.SetChild(StringDecoder2.GetString(1581104364), PdfObjectFactory.CreateStringObjectFromText(identifier, (DocumentContext)intent));
		return PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)Catalog.AcroForm(), Catalog.GetCursor().GetStart(), 0, (IStreamObject)intent);
	}

	/// <summary>
	/// Reads the whole profile from the stream's current position in a single Read call and throws
	/// PdfException when fewer than Length bytes arrive. For example, a 3144-byte profile must be
	/// at position 0 and returned in one read. Unlike CreateIccColorSpace, nothing rewinds the
	/// stream here.
	/// </summary>
	protected void EmbedIccProfile(INamedValueMap intent, Stream iccProfile, int components)
	{
		byte[] profile = new byte[iccProfile.Length];
		if (iccProfile.Read(profile, 0, profile.Length) < profile.Length)
		{
			throw new PdfException(StringDecoder2.GetString(1581105092));
		}
		// When the intent already holds a profile stream, that stream object is kept: its data is
		// replaced with the deflated bytes and the component count is added to it.
		if (intent.ContainsKey(StringDecoder2.GetString(1581098309)))
		{
			PdfStream destStream = intent[StringDecoder2.GetString(1581098309)].GetAbma();
			IStreamFilter2 objectCompressor = ResultFactory3.CreateByKind(ObjectKind3.Flate);
			byte[] compressed = ObjectFactory8.Create(ObjectKind3.Flate).DeflateBytes(profile, Array.Empty<object>());
			((INamedValueMap)destStream).AddChild(StringDecoder2.GetString(1580565994), PdfObjectFactory.CreateNumber(components));
			destStream.Source().Write(objectCompressor, destStream.Source().GetIdentity(), new MemoryStream(compressed));
		}
		else
		{
			// Otherwise a new Flate stream is created from the raw bytes, given the component
			// count and stored in the intent.
			PdfStream newStream = PdfObjectFactory.CreateStreamFromBytesWithSave((DocumentContext)Catalog.AcroForm(), ObjectKind3.Flate, profile, true);
			((INamedValueMap)newStream).SetChild(StringDecoder2.GetString(1580565994), PdfObjectFactory.CreateNumber(components));
			intent.SetChild(StringDecoder2.GetString(1581098309), newStream.GetPdfValue());
		}
	}

	/// <summary>
	/// The identifier is overwritten only when the option supplies one. The other three entries are
	/// removed when their option value is null or empty, so the intent never keeps values from an
	/// earlier source.
	/// </summary>
	protected void SetOutputIntentInfo(INamedValueMap intent, OutputIntent outputIntent)
	{
		if (!string.IsNullOrEmpty(outputIntent.OutputConditionIdentifier))
		{
			intent.AddChild(StringDecoder2.GetString(1581104364), PdfObjectFactory.CreateStringObjectFromText(outputIntent.OutputConditionIdentifier, (DocumentContext)intent));
		}
		if (!string.IsNullOrEmpty(outputIntent.OutputCondition))
		{
			intent.AddChild(StringDecoder2.GetString(1581105071), PdfObjectFactory.CreateStringObjectFromText(outputIntent.OutputCondition, (DocumentContext)intent));
		}
		else
		{
			intent.RemoveChild(StringDecoder2.GetString(1581105071));
		}
		if (!string.IsNullOrEmpty(outputIntent.RegistryName))
		{
			intent.AddChild(StringDecoder2.GetString(1581105077), PdfObjectFactory.CreateStringObjectFromText(outputIntent.RegistryName, (DocumentContext)intent));
		}
		else
		{
			intent.RemoveChild(StringDecoder2.GetString(1581105077));
		}
		if (!string.IsNullOrEmpty(outputIntent.Info))
		{
			intent.AddChild(StringDecoder2.GetString(1580230507), PdfObjectFactory.CreateStringObjectFromText(outputIntent.Info, (DocumentContext)intent));
		}
		else
		{
			intent.RemoveChild(StringDecoder2.GetString(1580230507));
		}
	}

	/// <summary>
	/// Prefixes the name with a fixed namespace string and opens it from the executing assembly
	/// through Environment2.OpenResource.
	/// </summary>
	protected static Stream LoadEmbeddedResource(string name)
	{
		string resourceName = StringDecoder2.GetString(1581104710) + name;
		Assembly executingAssembly = Assembly.GetExecutingAssembly();
		Stream result = Environment2.OpenResource(resourceName, StringDecoder2.GetString(1581210390), executingAssembly);
		return result;
	}

	/// <summary>
	/// Does nothing unless the root holds more than one intent. The kept intent's profile sets the
	/// reference component count, and every other intent is checked against it.
	/// </summary>
	protected void PruneOutputIntents(string clause)
	{
		if (!Catalog.AcroForm().GetRoot().ContainsKey(StringDecoder2.GetString(1581144761)))
		{
			return;
		}
		IMutableNodeList intents = Catalog.AcroForm().GetRoot()[StringDecoder2.GetString(1581144761)].GetSdl();
		if (intents.GetCount() <= 1)
		{
			return;
		}
		INamedValueMap keptIntent = ((OutputIntentDict != null) ? OutputIntentDict : intents[0].GetOsu());
		IChannelState keptProfile = keptIntent[StringDecoder2.GetString(1581098309)].GetWav();
		// The kept intent must hold a profile stream with a component-count entry, because the
		// count is read without checks.
		int componentCount = ((INamedValueMap)keptProfile.GetAbma())[StringDecoder2.GetString(1580565994)].GetSm().IntValue();
		string intentKey = GetIntentKey();
		// Walks backwards so that RemoveAt never shifts an index still to be visited; with three
		// intents the order is 2, 1, 0. IsOutputIntentKept runs first in the condition, so its
		// report entries are written even in inspect-only runs, where nothing is removed.
		for (int i = intents.GetCount() - 1; i >= 0; i--)
		{
			IStreamObject item = intents[i];
			if (!IsOutputIntentKept(item, keptIntent, intentKey, keptProfile, componentCount, clause) && CanModify())
			{
				intents.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Rules in order: the kept intent itself stays. Another intent with the required subtype is
	/// reported and dropped. An intent sharing the kept profile stays. One whose profile has a
	/// different component count is reported and dropped. One with a different profile of the same
	/// count is reported as convertable and, when modifying, pointed at the kept profile. An intent
	/// with neither match keeps silently.
	/// </summary>
	private bool IsOutputIntentKept(IStreamObject item, INamedValueMap keptIntent, string intentKey, IChannelState keptProfile, int componentCount, string clause)
	{
		INamedValueMap intent = item.GetOsu();
		if (intent == keptIntent)
		{
			return true;
		}
		if (intent.ContainsKey(StringDecoder2.GetString(1580566002)))
		{
			string subtype = intent[StringDecoder2.GetString(1580566002)].GetYuv().GetValue();
			if (subtype == intentKey)
			{
				string objectId = ((!item.HasWav()) ? null : item.GetWav().GetObjectId().ToString());
				// Convertable is InspectOnly || ShouldDeleteInvalid(). In a modifying run with an
				// action other than Delete it is false, so WriteReportEntry clears Succeeded; in
				// inspect mode, Succeeded is cleared anyway.
				WriteReportEntry(StringDecoder2.GetString(1580487510), clause, objectId, null, string.Format(StringDecoder2.GetString(1581104731), subtype), InspectOnly || ShouldDeleteInvalid(), null);
				return false;
			}
		}
		if (intent.ContainsKey(StringDecoder2.GetString(1581098309)))
		{
			IChannelState profile = intent[StringDecoder2.GetString(1581098309)].GetWav();
			if (profile.Equals(keptProfile))
			{
				return true;
			}
			if (((INamedValueMap)profile.GetAbma())[StringDecoder2.GetString(1580565994)].GetSm().IntValue() != componentCount)
			{
				WriteReportEntry(StringDecoder2.GetString(1580487510), clause, profile.GetObjectId().ToString(), null, StringDecoder2.GetString(1581104661), InspectOnly || ShouldDeleteInvalid(), null);
				return false;
			}
			WriteReportEntry(StringDecoder2.GetString(1580487510), clause, profile.GetObjectId().ToString(), null, StringDecoder2.GetString(1581104848), true, null);
			if (CanModify())
			{
				intent.AddChild(StringDecoder2.GetString(1581098309), (IStreamObject)keptProfile);
			}
		}
		return true;
	}

	/// <summary>
	/// For each page, flattens its highlight annotations, runs a PageRenderer10 whose changes are
	/// applied to the page, and reports pages whose content changed. All renderers share one bitmap
	/// cache and one set of object ids, and after the loop a LazyPdfObject is constructed for each
	/// collected id against the document context.
	/// </summary>
	protected void FlattenHighlightAnnotations()
	{
		HashSet<int> objectIds = new HashSet<int>();
		using (BitmapCache cache = new BitmapCache())
		{
			// The flag passed in is the negation of CanModify, so it is true for inspect-only
			// runs.
			RenderOptions options = new RenderOptions(!CanModify());
			options.SetCache(cache);
			foreach (Page page in SourceDocument.Pages.EnumeratePages())
			{
				page.Contents.EnsureLoaded();
				// Highlights are gathered into a separate list first, so page.Annotations is not
				// being enumerated while Flatten runs.
				List<Annotation> highlights = new List<Annotation>();
				foreach (Annotation annotation in page.Annotations)
				{
					if (annotation is HighlightAnnotation)
					{
						highlights.Add(annotation);
					}
				}
				foreach (Annotation highlight in highlights)
				{
					highlight.Flatten();
				}
				PageRenderer10 renderer = new PageRenderer10(page, options);
				renderer.SetObjectIds(objectIds);
				renderer.ApplyChanges();
				// The page's memory is released before the changed flag is read; the flag is taken
				// from the renderer, not from the page.
				page.FreeMemory();
				if (renderer.GetContentChanged())
				{
					WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581144555), page.EngineObject.GetObjectId().ToString(), page.Number.ToString(), string.Format(StringDecoder2.GetString(1581145056), StringDecoder2.GetString(1581210437)), true, null);
				}
			}
		}
		DocumentContext documentContext = SourceDocument.rawDocument.AcroForm();
		foreach (int objectId in objectIds)
		{
			new LazyPdfObject(documentContext, objectId, 0, new ValueProvider2());
		}
	}

	/// <summary>
	/// Wraps the check in its own report element, which is always closed before returning. Only an
	/// encrypted document without modify-contents permission fails, and only in a modifying run;
	/// the entry is written as not convertable, so Succeeded is cleared as well.
	/// </summary>
	protected virtual bool CheckPermissions()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581104831));
		bool allowed = true;
		if (SourceDocument.IsEncrypted)
		{
			DocumentPrivilege privilege = new DocumentPrivilege(SourceDocument.Permissions);
			if (!privilege.AllowModifyContents && CanModify())
			{
				WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581144469), SourceDocument.Id.Original, null, string.Format(StringDecoder2.GetString(1581103436), StringDecoder2.GetString(1581103480)), false, null);
				allowed = false;
			}
		}
		ReportWriter.WriteEndElement();
		return allowed;
	}

	/// <summary>
	/// Default empty; WriteHeader writes the result as an attribute of the root report element.
	/// </summary>
	protected virtual string GetVersionName(PdfFormat format)
	{
		return string.Empty;
	}

	/// <summary>
	/// Default false, so ExecuteConversion closes the report without calling ConvertBody unless a
	/// subclass overrides this.
	/// </summary>
	protected virtual bool RequiresContentPass()
	{
		return false;
	}

	/// <summary>
	/// Opens the root element with three attributes and three child text elements, the third being
	/// the local time in the current culture's format. It then opens a nested document element with
	/// attributes taken from the trailer, the file name and the font cache count. Both elements are
	/// left open for CloseElements.
	/// </summary>
	protected void WriteHeader()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581103371));
		ReportWriter.WriteAttributeString(StringDecoder2.GetString(1580722739), StringDecoder2.GetString(1581103386));
		ReportWriter.WriteAttributeString(StringDecoder2.GetString(1581103404), StringDecoder2.GetString(1581103420));
		ReportWriter.WriteAttributeString(StringDecoder2.GetString(1580725578), GetVersionName(TargetFormat));
		ReportWriter.WriteElementString(StringDecoder2.GetString(1581236023), StringDecoder2.GetString(1580670058));
		ReportWriter.WriteElementString(StringDecoder2.GetString(1580572469), StringDecoder2.GetString(1581103567));
		DateTime now = DateTime.Now;
		ReportWriter.WriteElementString(StringDecoder2.GetString(1580676530), now.ToString());
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1580459718));
		ReportWriter.WriteAttributeString(StringDecoder2.GetString(1581236023), Catalog.Trailer().Zoom().ToString());
		ReportWriter.WriteAttributeString(StringDecoder2.GetString(1580722739), GetFileName());
		ReportWriter.WriteAttributeString(StringDecoder2.GetString(1580717382), Catalog.FontCache().GetCount().ToString());
	}

	/// <summary>
	/// Returns only the last path segment, or an empty string when the document has no file name,
	/// so the report never holds a directory path.
	/// </summary>
	protected string GetFileName()
	{
		string result = string.Empty;
		if (!string.IsNullOrEmpty(SourceDocument.FileName))
		{
			result = Path.GetFileName(SourceDocument.FileName);
		}
		return result;
	}

	/// <summary>
	/// Closes exactly the two elements opened by WriteHeader; calling it twice would unbalance the
	/// XML.
	/// </summary>
	protected void CloseElements()
	{
		ReportWriter.WriteEndElement();
		ReportWriter.WriteEndElement();
		CloseWriter();
	}

	/// <summary>
	/// XmlTextWriter.Close also closes the underlying stream, so it is used only for file streams.
	/// Any other stream is flushed and left open for the caller.
	/// </summary>
	private void CloseWriter()
	{
		if (ReportWriter.BaseStream is FileStream)
		{
			ReportWriter.Close();
		}
		else
		{
			ReportWriter.Flush();
		}
	}

	protected virtual void ConvertBody()
	{
	}

	/// <summary>
	/// Order: header, permission check, reference recalculation for modifying runs, optional
	/// ConvertBody, close. On permission failure the two header elements are closed here directly,
	/// which CloseElements would also do. The result is Succeeded, which can be false even after a
	/// complete run.
	/// </summary>
	protected bool ExecuteConversion()
	{
		WriteHeader();
		if (!CheckPermissions())
		{
			ReportWriter.WriteEndElement();
			ReportWriter.WriteEndElement();
			CloseWriter();
			return Succeeded;
		}
		if (!InspectOnly)
		{
			// Switched on only in modifying runs, before any body work that could change objects.
			SourceDocument.EngineDocument.SetRecalculateReferences(true);
		}
		if (!RequiresContentPass())
		{
			CloseElements();
			return Succeeded;
		}
		ConvertBody();
		CloseElements();
		return Succeeded;
	}

	/// <summary>
	/// Walks pages 1 to Count, first processing the page's forms depth-first, then every appearance
	/// of each annotation, then the page contents. visitedForms spans the whole document, so a form
	/// shared by many pages is handled once, while visitedResources is reset for each page.
	/// EndBatchUpdate runs in finally, so the batch closes even when a page throws.
	/// </summary>
	protected void ProcessPages(Stream iccProfile)
	{
		if (!CanModify())
		{
			return;
		}
		HashSet<int> visitedForms = new HashSet<int>();
		try
		{
			Document.BeginBatchUpdate();
			for (int i = 1; i <= SourceDocument.Pages.Count; i++)
			{
				Page page = SourceDocument.Pages[i];
				Resources resources = page.Resources;
				HashSet<Resources> visitedResources = new HashSet<Resources>();
				visitedResources.Add(resources);
				foreach (XForm form in resources.Forms)
				{
					ProcessForm(visitedForms, form, resources, visitedResources, iccProfile);
				}
				foreach (Annotation annotation in page.Annotations)
				{
					foreach (string key in annotation.Appearance.Keys)
					{
						XForm appearance = annotation.Appearance[key];
						// An appearance without its own resources is processed with the page's
						// resources. The result of ProcessContents is not used for appearances,
						// and ReleaseAppearance follows each annotation.
						ProcessContents(appearance.Contents, appearance.HasOwnResources() ? appearance.Resources : resources, iccProfile);
					}
					annotation.ReleaseAppearance();
				}
				// Updates are suppressed while operators change, and the contents are written back
				// only when something changed and the contents are not read-only.
				page.Contents.SuppressUpdate();
				bool changed = ProcessContents(page.Contents, resources, iccProfile);
				page.Contents.ResumeUpdate();
				if (changed && !page.Contents.IsReadOnly())
				{
					page.Contents.Write();
				}
				page.FreeMemory();
			}
		}
		finally
		{
			Document.EndBatchUpdate();
		}
	}

	/// <summary>
	/// Returns at once when this form's object id was already handled anywhere in the document. A
	/// form whose dictionary has its own resources entry recurses into those resources' forms
	/// first, but only the first time those resources are seen on this page. A form without its own
	/// resources uses the parent's, whose forms the caller already enumerates. Contents are written
	/// only when ProcessContents reports a change.
	/// </summary>
	protected virtual void ProcessForm(HashSet<int> visitedForms, XForm form, Resources parentResources, HashSet<Resources> visitedResources, Stream iccProfile)
	{
		if (!visitedForms.Add(form.EngineObject.GetObjectId()))
		{
			return;
		}
		form.Contents.SuppressUpdate();
		bool hasOwnResources = form.EngineObject.GetOsu().ContainsKey(StringDecoder2.GetString(1580206073));
		Resources resources = (hasOwnResources ? form.GetResources() : parentResources);
		if (hasOwnResources && visitedResources.Add(resources))
		{
			foreach (XForm child in resources.Forms)
			{
				ProcessForm(visitedForms, child, resources, visitedResources, iccProfile);
			}
		}
		bool changed = ProcessContents(form.Contents, resources, iccProfile);
		form.Contents.ResumeUpdate();
		if (changed)
		{
			form.Contents.Write();
		}
		form.FreeMemory();
	}

	/// <summary>
	/// Reads the page's annotations array directly. For each annotation with an appearance entry, a
	/// normal appearance that is a stream is processed once; one that is a dictionary of states has
	/// each of its stream values processed. Any exception skips only that annotation.
	/// </summary>
	protected void ProcessAnnotationForms(Page page, int pageNumber, EntryCache log)
	{
		if (page.EngineObject.GetResources().GetAnnots() == null || page.EngineObject.GetResources().GetAnnots().GetCount() == 0)
		{
			return;
		}
		foreach (IStreamObject item in page.EngineObject.GetResources().GetAnnots())
		{
			try
			{
				INamedValueMap annotation = item.GetOsu();
				if (!annotation.ContainsKey(StringDecoder2.GetString(1580665644)))
				{
					continue;
				}
				INamedValueMap appearance = annotation[StringDecoder2.GetString(1580665644)].GetOsu();
				IStreamObject normal = ((appearance != null && appearance.ContainsKey(StringDecoder2.GetString(1580565994))) ? NodeTraversal2.GetOwnerOrSelf(appearance[StringDecoder2.GetString(1580565994)]) : null);
				if (normal != null && (normal.HasAbma() || normal.HasOsu()))
				{
					if (normal.HasAbma())
					{
						ProcessAppearanceStream(normal.GetAbma(), page, pageNumber, log);
						continue;
					}
					INamedValueMap states = normal.GetOsu();
					foreach (string key in states.Keys())
					{
						PdfStream stream = states[key].GetAbma();
						if (stream != null)
						{
							ProcessAppearanceStream(stream, page, pageNumber, log);
						}
					}
				}
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Appearance streams without a resources entry are skipped. Otherwise the operators are parsed
	/// with no page content attached, handed to ProcessOperators with resources built from the
	/// stream's dictionary, and disposed in finally.
	/// </summary>
	private void ProcessAppearanceStream(PdfStream stream, Page page, int pageNumber, EntryCache log)
	{
		IStreamObject resourcesNode = ((INamedValueMap)stream).GetChild(StringDecoder2.GetString(1580206073));
		IDocumentNodeMap resourceMap = null;
		if (resourcesNode != null)
		{
			resourceMap = PdfObjectFactory.CreateGraphicsState(resourcesNode.GetOsu());
		}
		if (resourceMap != null)
		{
			OperatorCollection operators = new OperatorCollection((IStreamObject)stream, (IPageContent2)null);
			try
			{
				ProcessOperators(page, operators, Resources.Create(page.OwnerDocument, resourceMap), pageNumber, log);
			}
			finally
			{
				((IDisposable)operators).Dispose();
			}
		}
	}

	/// <summary>
	/// Default no-op. Subclasses inspect or change the operators of annotation appearance streams
	/// here.
	/// </summary>
	protected virtual void ProcessOperators(Page page, OperatorCollection operators, Resources resources, int pageNumber, EntryCache log)
	{
	}

	/// <summary>
	/// Works on the font's encoding entry. A named encoding other than the two excluded names is
	/// looked up as a CMap: the finding is logged as convertable only when the CMap stream exists,
	/// and a modifying run embeds that CMap as a new stream that replaces the encoding entry. An
	/// encoding given as a stream has its numeric flag made to agree with the handler's CMap.
	/// </summary>
	protected void ProcessFileSpecification(FontResource font, int objectId, int pageNumber, EntryCache log, string clause)
	{
		byte[] data = null;
		if (font == null || !font.GetResourceDict().ContainsKey(StringDecoder2.GetString(1580571784)))
		{
			return;
		}
		Stream stream = null;
		IStreamObject encoding = NodeTraversal2.GetOwnerOrSelf(font.GetResourceDict()[StringDecoder2.GetString(1580571784)]);
		if (encoding.HasYuv())
		{
			INamedValue encodingName = encoding.GetYuv();
			if (encodingName.GetValue() != StringDecoder2.GetString(1580229075) && encodingName.GetValue() != StringDecoder2.GetString(1581184819))
			{
				string cmapName = encodingName.GetValue();
				stream = CMapFactory.Instance().OpenStream(cmapName);
				try
				{
					// The entry is written before the modification check, so inspect-only runs
					// report the same findings.
					log.AddEntry(StringDecoder2.GetString(1580487510), clause, objectId, pageNumber, string.Format(StringDecoder2.GetString(1581103496), DocumentAccess.GetDefaultSettings().GetFontName(font)), stream != null);
					if (CanModify() && stream != null)
					{
						data = new byte[stream.Length];
						stream.Read(data, 0, (int)stream.Length);
						PdfStream cmapStream = PdfObjectFactory.CreateStreamFromBytes((DocumentContext)font, ObjectKind3.None, data);
						PdfFontWrapper wrapper = (object)font as PdfFontWrapper;
						IContentNode descriptorSource;
						if (wrapper != null)
						{
							descriptorSource = wrapper.GetWrappedTarget();
						}
						else
						{
							descriptorSource = (object)font as FontFile;
						}
						// The embedded CMap gets three entries: a type name, the CMap's own name,
						// and the descriptor of the wrapped target or of the font file.
						cmapStream.Source().GetIdentity().SetChild(StringDecoder2.GetString(1580725613), PdfObjectFactory.CreateName(StringDecoder2.GetString(1580233263)));
						cmapStream.Source().GetIdentity().SetChild(StringDecoder2.GetString(1580223662), PdfObjectFactory.CreateName(cmapName));
						cmapStream.Source().GetIdentity().SetChild(StringDecoder2.GetString(1580228679), descriptorSource.FontDescriptor());
						// The stream is wrapped as an indirect object at the font cursor's start
						// position with generation 0, and that reference replaces the name in the
						// encoding entry.
						IChannelState cmapReference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)font, font.GetCursor().GetStart(), 0, (IStreamObject)cmapStream);
						font.GetResourceDict().AddChild(StringDecoder2.GetString(1580571784), (IStreamObject)cmapReference);
					}
					// Returning inside the try still runs finally, so the CMap stream is disposed
					// on every path; the null-conditional covers a name with no CMap.
					return;
				}
				finally
				{
					stream?.Dispose();
				}
			}
			return;
		}
		if (encoding.HasAbma())
		{
			PdfStream encodingStream = encoding.GetAbma();
			// A missing flag entry counts as 0.
			int symbolic = (((INamedValueMap)encodingStream).ContainsKey(StringDecoder2.GetString(1580236282)) ? ((INamedValueMap)encodingStream)[StringDecoder2.GetString(1580236282)].GetSm().IntValue() : 0);
			bool notSymbolic = symbolic == 0;
			TextFontHandler handler = (TextFontHandler)(object)font.GetTextLayout();
			// After this step, a stored 0 means a symbolic CMap and 1 a non-symbolic one. For
			// example, with no entry and a non-symbolic CMap, true XOR false is true, so 1 is
			// written; with a stored 1 and a symbolic CMap, 0 is written.
			if (notSymbolic ^ handler.GetEncoding().GetCMap().IsSymbolic())
			{
				symbolic = ((handler.GetEncoding().GetCMap().IsSymbolic() ? 1 : 0) ^ 1);
				((INamedValueMap)encodingStream).AddChild(StringDecoder2.GetString(1580236282), PdfObjectFactory.CreateNumber(symbolic));
			}
		}
	}

	/// <summary>
	/// Finds the font wrapper, directly or through a FontFile's parent, and returns when its base
	/// font's ToUnicode already holds the collector's actual-text record. Otherwise it logs a
	/// convertable entry and, when modifying, records the font link in PatchTracker and sets the
	/// stroked flag both globally and on the collector. ApplyPendingFixes later acts on that flag.
	/// </summary>
	protected void ProcessOutlineDestination(TextCollector2 collector, int pageNumber, EntryCache log, string clause)
	{
		IFontHost font = collector.GetContent();
		PdfFontWrapper wrapper = (object)font as PdfFontWrapper;
		if (wrapper == null && (object)font is FontFile)
		{
			wrapper = (PdfFontWrapper)(object)((FontFile)(object)font).ParentFont();
		}
		if (wrapper.GetBaseFont().GetToUnicode() != null && wrapper.GetBaseFont().GetToUnicode().Contains(collector.GetActualTextRecord()))
		{
			return;
		}
		log.AddEntry(StringDecoder2.GetString(1580487510), clause, wrapper.GetObjectId(), pageNumber, string.Format(StringDecoder2.GetString(1581144885), DocumentAccess.GetDefaultSettings().GetFontName(font)), true);
		if (CanModify())
		{
			PatchTracker.AddOperandWithLink(wrapper.GetBaseFont().GetObjectId(), wrapper.GetWrappedTarget().GetObjectId(), wrapper.GetObjectId());
			ConversionFlags.SetStroked(true);
			collector.GetFeatureFlags().SetStroked(true);
		}
	}

	/// <summary>
	/// Does nothing in inspect-only runs or when no font ids are given. The log argument is passed
	/// to RewritePages.
	/// </summary>
	protected void ProcessPagesWith(EntryCache log, List<int> fontIds)
	{
		if (!CanModify())
		{
			return;
		}
		if (fontIds.Count == 0)
		{
			return;
		}
		RewritePages(fontIds, log);
	}

	/// <summary>
	/// Returns the PageItems keys whose collector has a tagged element, in dictionary enumeration
	/// order. These keys are the ids that RewritePages and ReplaceFontsInText look up.
	/// </summary>
	protected List<int> GetPagesNeedingUpdate()
	{
		List<int> list = new List<int>();
		foreach (int key in GetPageItems().Keys)
		{
			if (GetPageItems()[key].GetTaggedElement() != null)
			{
				list.Add(key);
			}
		}
		return list;
	}

	/// <summary>
	/// Merges the page numbers listed by each font's collector into one list without duplicates and
	/// sorts it, so each page is rewritten once and in order; code lists 3, 1 and 1, 5 give pages
	/// 1, 3, 5. Every id in fontIds must be a key of PageItems, or the Dictionary indexer throws
	/// KeyNotFoundException.
	/// </summary>
	protected void RewritePages(List<int> fontIds, EntryCache log)
	{
		List<int> pageNumbers = new List<int>();
		foreach (int fontId in fontIds)
		{
			int[] codes = GetPageItems()[fontId].GetCodeList();
			for (int i = 0; i < codes.Length; i++)
			{
				int pageNumber = codes[i];
				if (!pageNumbers.Contains(pageNumber))
				{
					pageNumbers.Add(pageNumber);
				}
			}
		}
		pageNumbers.Sort();
		foreach (int pageNumber in pageNumbers)
		{
			// After the page contents, each annotation appearance is rewritten and released, then
			// memory of the page and its owner document is freed before the next page.
			Page page = SourceDocument.Pages.GetPageByNumber(pageNumber);
			RewritePageContents(page, fontIds);
			foreach (Annotation annotation in page.Annotations)
			{
				RewriteAnnotationAppearance(annotation, fontIds);
				annotation.ReleaseAppearance();
			}
			page.FreeMemory();
			if (page.OwnerDocument != null)
			{
				page.OwnerDocument.FreeMemory();
			}
		}
	}

	/// <summary>
	/// Pages with null or empty contents are skipped.
	/// </summary>
	protected virtual void RewritePageContents(Page page, List<int> fontIds)
	{
		if (page.Contents != null && !page.Contents.IsEmpty())
		{
			TextExtractor extractor = new TextExtractor(page, page.Resources, page.Contents);
			ReplaceFontsInText(extractor, fontIds);
		}
	}

	/// <summary>
	/// Searches with an empty pattern and walks every returned segment. A segment whose font id is
	/// in fontIds is switched to that id's tagged replacement font, under the name the segment's
	/// font map gives for the replacement. Only one operator collection has updates suppressed at a
	/// time: when a segment belongs to a different collection, the previous one resumes before the
	/// new one is suppressed, and finally resumes the last one.
	/// </summary>
	private void ReplaceFontsInText(TextExtractor extractor, List<int> fontIds)
	{
		QueryState[] results = extractor.SearchText(string.Empty, false);
		ColorTypes operators = extractor.GetEngine();
		operators.SuppressUpdates();
		try
		{
			foreach (QueryState result in results)
			{
				for (int j = 0; j < result.Items.Length; j++)
				{
					TextSegment3 segment = result.Items[j];
					IFontHost font = segment.GetGraphicsState().GetFont();
					int index = fontIds.IndexOf(font.GetObjectId());
					if (index != -1)
					{
						PdfFontWrapper replacement = GetPageItems()[fontIds[index]].GetTaggedElement();
						string fontName = segment.FontMap.FindByNode(replacement).GetValue();
						if (segment.Operators != operators)
						{
							operators.ResumeUpdates();
							operators = segment.Operators;
							operators.SuppressUpdates();
						}
						segment.ApplyStyleChange(replacement, fontName, false);
						segment.OnBeforeLayout();
					}
				}
			}
		}
		finally
		{
			operators.ResumeUpdates();
		}
	}

	/// <summary>
	/// Only annotations with an appearance entry whose normal appearance has its own resources are
	/// rewritten; the others keep their text unchanged.
	/// </summary>
	private void RewriteAnnotationAppearance(Annotation annotation, List<int> fontIds)
	{
		if (annotation.EngineDictionary().ContainsKey(StringDecoder2.GetString(1580665644)) && annotation.NormalAppearance != null && annotation.NormalAppearance.HasOwnResources())
		{
			TextExtractor extractor = new TextExtractor(annotation.NormalAppearance, annotation.NormalAppearance.Contents);
			ReplaceFontsInText(extractor, fontIds);
		}
	}

	/// <summary>
	/// Does nothing when none of the three flags is set. Otherwise the PatchTracker reduction
	/// matching each set flag runs, then every collector tracks font usage, attaches actual text
	/// and applies its span record, in that order.
	/// </summary>
	protected void ApplyPendingFixes()
	{
		if (ConversionFlags.GetFilled() || ConversionFlags.GetStroked() || ConversionFlags.GetClipped())
		{
			if (ConversionFlags.GetFilled())
			{
				PatchTracker.ReduceAllSuccessors();
			}
			if (ConversionFlags.GetStroked())
			{
				PatchTracker.ReduceAllOperands();
			}
			if (ConversionFlags.GetClipped())
			{
				PatchTracker.ReduceAllTargets();
			}
			foreach (int key in GetPageItems().Keys)
			{
				TextCollector2 collector = GetPageItems()[key];
				collector.TrackFontUsage(ImageRegistry, PatchTracker.FontUsage);
				collector.AttachActualText();
				collector.ApplySpanRecord();
			}
		}
	}

	/// <summary>
	/// Embedded means that the source resolved by ObjectFactory7 holds a font file.
	/// </summary>
	protected internal bool IsFontEmbedded(IFontHost font)
	{
		return ObjectFactory7.ResolveSource(font).HasFontFile();
	}

	protected internal bool IsFontEmbedded(IDocumentNode3 font)
	{
		return ObjectFactory7.ResolveSource(font).HasFontFile();
	}

	/// <summary>
	/// The font must be a FontResource: the final cast throws otherwise. An embedded TextMeasurer7
	/// with TrueType or OTF data is wrapped in a SpectrumChannel, reloaded, given an extra entry,
	/// measured, marked usable unless subset, removed from the font store cache, and registered in
	/// fontItems. The returned id comes from Embed on the resulting font.
	/// </summary>
	protected internal IFontHost ConvertFont(IFontHost font, Dictionary<int, TextCollector2> fontItems, out int fontId)
	{
		FontResource resource = (object)font as FontResource;
		if (NeedsConversion(resource))
		{
			SpectrumChannel converted = new SpectrumChannel((IChannelState)resource);
			converted.Reload();
			converted.GetResourceDict().AddChild(StringDecoder2.GetString(1580230355), PdfObjectFactory.CreateName(StringDecoder2.GetString(1580665631)));
			converted.GetMetrics();
			if (!converted.IsSubset())
			{
				converted.UpdateUsable();
			}
			// TryGetValue writes into font itself, so on a hit the cached instance is removed, and
			// on a miss font becomes the type's default. Either way font is reassigned to the
			// converted font just after.
			if (font.GetResolvedSettings().GetFontStore().GetCache().TryGetValue(font, out font))
			{
				font.GetResolvedSettings().GetFontStore().GetCache().Remove(font);
			}
			RegisterFont(fontItems, converted);
			font = converted;
		}
		fontId = ((FontResource)(object)font).Embed();
		return font;
	}

	/// <summary>
	/// A null or non-TextMeasurer7 font never needs conversion, which also covers a failed
	/// FontResource cast in ConvertFont.
	/// </summary>
	private static bool NeedsConversion(IFontHost font)
	{
		if (font is TextMeasurer7 && font.IsEmbedded())
		{
			if (font.GetSubstitution().GetFontData().GetFormat() == FontFormat.TrueType)
			{
				return true;
			}
			return font.GetSubstitution().GetFontData().GetFormat() == FontFormat.OTF;
		}
		return false;
	}

	protected internal int GetFontId(IFontHost font)
	{
		return ((FontResource)(object)font).Embed();
	}

	/// <summary>
	/// Fonts without a layer value are simply replaced. The first font with a given value is
	/// replaced and cached. A later font with that value is written into the cached slot when
	/// compatible with the first font, converted into that slot when the cached font is a
	/// SpectrumChannel and this one needs conversion, and otherwise replaced on its own without
	/// updating the cache.
	/// </summary>
	protected IFontHost ResolveFont(IFontHost font, Dictionary<int, TextCollector2> fontItems)
	{
		INamedValue layer = font.GetLayer();
		if (layer == null)
		{
			return ReplaceFont(font, fontItems, out _);
		}
		string key = layer.GetValue();
		if (!IccCache.ContainsKey(key))
		{
			font = ReplaceFont(font, fontItems, out int fontId);
			// The id from ReplaceFont becomes the slot index, and the font's object id becomes the
			// key later used to fetch the first font from fontItems.
			IccCache.Add(key, new ResourceEntry(fontId, font.GetObjectId()));
		}
		else
		{
			ResourceEntry entry = IccCache[key];
			// fontItems must hold the cached object id; otherwise the indexer throws
			// KeyNotFoundException.
			IFontHost existing = fontItems[entry.PageNumber].GetContent();
			if (AreFontsCompatible(existing, font))
			{
				IChannelState target = GetResourceStore().Slice(entry.ResourceIndex, 0);
				ImageRegistry.Write((FontResource)(object)font, target);
				if (!font.IsSubset())
				{
					((FontResource)(object)font).UpdateUsable();
				}
			}
			else if (existing is SpectrumChannel && NeedsConversion(font))
			{
				font = ConvertToSharedFont(font, entry);
			}
			else
			{
				font = ReplaceFont(font, fontItems, out _);
			}
		}
		return font;
	}

	/// <summary>
	/// Works like ConvertFont without the reload, measurement, registration and Embed: the wrapped
	/// font is written straight into the slot recorded for the shared key, and marked usable unless
	/// subset.
	/// </summary>
	private IFontHost ConvertToSharedFont(IFontHost font, ResourceEntry entry)
	{
		SpectrumChannel converted = new SpectrumChannel((IChannelState)font);
		converted.GetResourceDict().AddChild(StringDecoder2.GetString(1580230355), PdfObjectFactory.CreateName(StringDecoder2.GetString(1580665631)));
		if (font.GetResolvedSettings().GetFontStore().GetCache().TryGetValue(font, out font))
		{
			font.GetResolvedSettings().GetFontStore().GetCache().Remove(font);
		}
		ImageRegistry.Write((FontResource)converted, GetResourceStore().Slice(entry.ResourceIndex, 0));
		if (!converted.IsSubset())
		{
			converted.UpdateUsable();
		}
		return converted;
	}

	/// <summary>
	/// When Embed yields 0 or -1, the font is written through ImageRegistry, marked usable, and the
	/// registry's Id becomes the returned id.
	/// </summary>
	protected IFontHost ReplaceFont(IFontHost font, Dictionary<int, TextCollector2> fontItems, out int fontId)
	{
		font = ConvertFont(font, fontItems, out fontId);
		if (fontId == 0 || fontId == -1)
		{
			ImageRegistry.Write((FontResource)(object)font);
			((FontResource)(object)font).UpdateUsable();
			fontId = ImageRegistry.Id();
		}
		return font;
	}

	/// <summary>
	/// Two wrappers match when both have containers with equal values. A wrapper and a
	/// SpectrumChannel, in either order, match when the wrapper's container equals one fixed value.
	/// Two SpectrumChannels, or two TextMeasurer7 fonts, always match. A wrapper with no container
	/// matches nothing, and every other pair is incompatible.
	/// </summary>
	protected bool AreFontsCompatible(IFontHost first, IFontHost second)
	{
		if (first is PdfFontWrapper)
		{
			if (first.GetContainer() == null)
			{
				return false;
			}
			if (second is PdfFontWrapper)
			{
				if (second.GetContainer() != null)
				{
					return first.GetContainer().GetValue().Equals(second.GetContainer().GetValue());
				}
			}
			else if (second is SpectrumChannel)
			{
				return first.GetContainer().GetValue().Equals(StringDecoder2.GetString(1580229009));
			}
			return false;
		}
		if (second is PdfFontWrapper)
		{
			if (first is SpectrumChannel)
			{
				if (second.GetContainer() != null)
				{
					return second.GetContainer().GetValue().Equals(StringDecoder2.GetString(1580229009));
				}
				return false;
			}
			return false;
		}
		if (first is SpectrumChannel && second is SpectrumChannel)
		{
			return true;
		}
		if (first is TextMeasurer7 && second is TextMeasurer7)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only replaces the source of a collector that already exists for the font's object id; an
	/// unknown id adds nothing.
	/// </summary>
	protected void RegisterFont(Dictionary<int, TextCollector2> fontItems, IFontHost font)
	{
		if (fontItems.ContainsKey(font.GetObjectId()))
		{
			fontItems[font.GetObjectId()].ChangeSource(font);
		}
	}

	/// <summary>
	/// Compares the ToString text of each element with the value, so it works for name arrays whose
	/// text equals the filter name.
	/// </summary>
	private bool ArrayContains(JsonArrayNode array, string value)
	{
		for (int i = 0; i < array.GetCount(); i++)
		{
			if (array[i].ToString() == value)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Entry point for the parallel pass: resolves the materialized object and re-encodes its
	/// stream with its dictionary.
	/// </summary>
	private void ReencodeImage(IStreamObject item)
	{
		IChannelState channel = item.GetWav();
		ReencodeImage((channel.Resolve() as LayeredContent).Source(), channel.GetOsu());
	}

	/// <summary>
	/// Image data that loads as JPEG2000 is decoded and saved as JPEG, and the dictionary gets a
	/// bit depth of 8, a filter name and a color space. When a particular key is present, the color
	/// space is a two-element array holding a name and a parameter dictionary of four fixed numeric
	/// arrays; otherwise it is a single name. Unloadable data, or an ImageSaveException, leads to
	/// the fallback, which deflates the raw bytes instead.
	/// </summary>
	protected void ReencodeImage(IStreamSession session, INamedValueMap imageDict)
	{
		bool fallback = false;
		if (PdfImageWrapper.CanLoad(session.GetBuffer(), ImageFilterType.Jpeg2000))
		{
			imageDict.RemoveChild(StringDecoder2.GetString(1581179903));
			try
			{
				using PdfImageWrapper image = new PdfImageWrapper(session.GetBuffer(), ImageFilterType.Jpeg2000);
				MemoryStream output = new MemoryStream();
				StreamCodec codec = new StreamCodec();
				// Save runs before any dictionary change except the key removal, so when it throws
				// only that removal has been applied before the fallback.
				image.GetJpeg2000Image().Save(output, new JpegOptions());
				imageDict.SetChild(StringDecoder2.GetString(1580231550), new NumericValue4(8.0));
				imageDict.AddChild(StringDecoder2.GetString(1580232699), new PathReference(StringDecoder2.GetString(1580223601)));
				if (imageDict.ContainsKey(StringDecoder2.GetString(1580228765)))
				{
					JsonArrayNode colorSpace = new JsonArrayNode((DocumentContext)Catalog.AcroForm());
					((IMutableNodeList)colorSpace).Add(new PathReference(StringDecoder2.GetString(1581161714)));
					DictionaryNode parameters = new DictionaryNode((DocumentContext)Catalog.AcroForm());
					JsonArrayNode blackPoint = new JsonArrayNode((DocumentContext)Catalog.AcroForm());
					blackPoint.Add(new NumericValue4(0.0));
					blackPoint.Add(new NumericValue4(0.0));
					blackPoint.Add(new NumericValue4(0.0));
					parameters.SetChild(StringDecoder2.GetString(1581230196), blackPoint);
					JsonArrayNode gamma = new JsonArrayNode((DocumentContext)Catalog.AcroForm());
					gamma.Add(new NumericValue4(2.2));
					gamma.Add(new NumericValue4(2.2));
					gamma.Add(new NumericValue4(2.2));
					parameters.SetChild(StringDecoder2.GetString(1580594129), gamma);
					JsonArrayNode matrix = new JsonArrayNode((DocumentContext)Catalog.AcroForm());
					matrix.Add(new NumericValue4(0.4361));
					matrix.Add(new NumericValue4(0.2225));
					matrix.Add(new NumericValue4(0.0139));
					matrix.Add(new NumericValue4(0.3851));
					matrix.Add(new NumericValue4(0.7169));
					matrix.Add(new NumericValue4(0.0971));
					matrix.Add(new NumericValue4(0.1431));
					matrix.Add(new NumericValue4(0.0606));
					matrix.Add(new NumericValue4(0.7141));
					parameters.SetChild(StringDecoder2.GetString(1580336656), matrix);
					JsonArrayNode whitePoint = new JsonArrayNode((DocumentContext)Catalog.AcroForm());
					whitePoint.Add(new NumericValue4(0.9505));
					whitePoint.Add(new NumericValue4(1.0));
					whitePoint.Add(new NumericValue4(1.0891));
					parameters.SetChild(StringDecoder2.GetString(1581230510), whitePoint);
					colorSpace.Add(parameters);
					imageDict.SetChild(StringDecoder2.GetString(1580231921), colorSpace);
				}
				else
				{
					imageDict.SetChild(StringDecoder2.GetString(1580231921), new PathReference(StringDecoder2.GetString(1580633129)));
				}
				session.Write(codec, imageDict, output);
			}
			catch (ImageSaveException)
			{
				fallback = true;
			}
		}
		else
		{
			fallback = true;
		}
		if (fallback)
		{
			// Reads the whole read stream in a single Read call from its current position, then
			// removes the same key as above before writing the deflated bytes.
			byte[] data = new byte[session.GetReadStream().Length];
			imageDict.RemoveChild(StringDecoder2.GetString(1581179903));
			session.GetReadStream().Read(data, 0, Convert.ToInt32(session.GetReadStream().Length));
			DeflateEncoder encoder = new DeflateEncoder();
			session.Write(encoder, imageDict, new MemoryStream(encoder.DeflateBytes(data, null)));
		}
	}

	/// <summary>
	/// Walks parent-range entries until a null entry or one of kind XDash. Each entry reached is
	/// attached in modifying runs and reported as convertable. Then two owner-dictionary keys are
	/// checked: the first is removed only when its value's text equals one fixed string, after
	/// which the catalog is marked not updated; the second is removed whenever present.
	/// </summary>
	protected virtual void ValidateResources()
	{
		foreach (RecordHeader6 entry in GetResourceStore().GetParentRange())
		{
			if (entry == null || entry.GetValueKind() == CertificateStatus.XDash)
			{
				break;
			}
			if (CanModify())
			{
				GetResourceStore().Attach(entry);
			}
			WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581097106), entry.GetSequence().ToString(), null, StringDecoder2.GetString(1581103522), true, null);
		}
		if (GetCatalog().GetOwner().ContainsKey(StringDecoder2.GetString(1580725613)) && GetCatalog().GetOwner()[StringDecoder2.GetString(1580725613)].ToString() == StringDecoder2.GetString(1581150574))
		{
			if (CanModify())
			{
				GetCatalog().GetOwner().RemoveChild(StringDecoder2.GetString(1580725613));
				Catalog.SetUpdated(false);
			}
			WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581097106), null, null, StringDecoder2.GetString(1581103175), true, null);
		}
		if (GetCatalog().GetOwner().ContainsKey(StringDecoder2.GetString(1581159715)))
		{
			if (CanModify())
			{
				GetCatalog().GetOwner().RemoveChild(StringDecoder2.GetString(1581159715));
			}
			WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581097106), null, null, StringDecoder2.GetString(1581103175), true, null);
		}
	}

	/// <summary>
	/// Visits every cursor entry in temporary mode, which finally always turns off. Entries that
	/// fail to load, resolve to null, lack a dictionary or filter entry, name another filter, or
	/// are not streams are skipped. Each match is reported and, when modifying, either re-encoded
	/// at once or collected for the parallel pass.
	/// </summary>
	protected void ReencodeMatchingImages(IDocumentCursor cursor, string filterName)
	{
		cursor.SetTemporary(true);
		try
		{
			List<IStreamObject> pendingItems = new List<IStreamObject>();
			foreach (RecordHeader6 entry in cursor.GetRange())
			{
				IChannelState obj;
				try
				{
					obj = cursor.Slice(entry.GetSequence(), entry.GetSecondary());
				}
				catch (Exception)
				{
					continue;
				}
				if (obj == null)
				{
					continue;
				}
				INamedValueMap dict = obj.GetOsu();
				if (dict == null || dict[StringDecoder2.GetString(1580232699)] == null)
				{
					continue;
				}
				// A filter array matches when any of its elements has the filter name as its text;
				// a single filter must equal it exactly.
				if (!(dict[StringDecoder2.GetString(1580232699)].ToString() == filterName))
				{
					if (dict[StringDecoder2.GetString(1580232699)] is JsonArrayNode)
					{
						if (!ArrayContains(dict[StringDecoder2.GetString(1580232699)] as JsonArrayNode, filterName))
						{
							continue;
						}
					}
					else
					{
						continue;
					}
				}
				if (!obj.Resolve().HasAbma())
				{
					continue;
				}
				WriteReportEntry(StringDecoder2.GetString(1580487510), null, obj.GetObjectId().ToString(), string.Empty, string.Format(StringDecoder2.GetString(1581103203), filterName), true, null);
				if (CanModify())
				{
					if (IsCollecting())
					{
						pendingItems.Add(obj.Materialize());
					}
					else
					{
						ReencodeImage((obj.Resolve() as LayeredContent).Source(), dict);
					}
				}
			}
			// In inspect-only runs nothing is collected, so the parallel loop runs zero
			// iterations.
			if (IsCollecting())
			{
				SequenceHelpers2.ParallelFor(0, pendingItems.Count, new ActionHandler2<int>(index => ReencodeImage(pendingItems[index])));
			}
		}
		finally
		{
			cursor.SetTemporary(false);
		}
	}

	/// <summary>
	/// Builds the options from the format and error action and sets them up with the same writer,
	/// document and flag. LowMemoryMode is not set on this path, so it keeps its current value.
	/// Always returns true, after OnInitialized has run.
	/// </summary>
	public virtual bool Initialize(XmlTextWriter writer, PdfFormat format, Document document, bool inspectOnly, ConvertErrorAction errorAction)
	{
		ReportWriter = writer;
		SourceDocument = document;
		Catalog = document.rawDocument.GetFile().GetHost();
		ErrorAction = errorAction;
		TargetFormat = format;
		InspectOnly = inspectOnly;
		ConversionOptions = new PdfFormatConversionOptions(format, errorAction);
		ConversionOptions.Setup(writer, document, inspectOnly);
		OnInitialized(ConversionOptions);
		return true;
	}

	/// <summary>
	/// Copies every setting from the prepared options, including LowMemoryMode, and keeps the
	/// options object itself.
	/// </summary>
	public virtual bool Initialize(PdfFormatConversionOptions options)
	{
		ReportWriter = options.GetLogWriter();
		SourceDocument = options.GetDocument();
		Catalog = options.GetDocument().rawDocument.GetFile().GetHost();
		ErrorAction = options.ErrorAction;
		TargetFormat = options.Format;
		InspectOnly = options.IsInspectOnly();
		LowMemoryMode = options.IsLowMemoryMode;
		ConversionOptions = options;
		OnInitialized(options);
		return true;
	}

	/// <summary>
	/// Runs last in both Initialize overloads, so overrides can rely on every field set there.
	/// </summary>
	protected virtual void OnInitialized(PdfFormatConversionOptions options)
	{
	}

	/// <summary>
	/// Rewinds the profile first, so the caller's position does not matter. The component count is
	/// 3 for one specific color space name and 4 for any other. The deflated profile becomes a
	/// stream holding that count and the name, wrapped as an indirect object at the cursor's start
	/// position with generation 0. The result is a two-element array of the ICCBased name and that
	/// reference.
	/// </summary>
	protected static IMutableNodeList CreateIccColorSpace(string colorSpace, DocumentContext documentContext, Stream iccProfile)
	{
		iccProfile.Seek(0L, SeekOrigin.Begin);
		PdfStream profileStream = null;
		INumericValue components;
		if (colorSpace == StringDecoder2.GetString(1580633129))
		{
			components = new NumericValue4(3.0);
		}
		else
		{
			components = new NumericValue4(4.0);
		}
		byte[] data = new byte[iccProfile.Length];
		iccProfile.Read(data, 0, data.Length);
		IStreamFilter2 objectCompressor = ResultFactory3.CreateByKind(ObjectKind3.Flate);
		ByteCodec2 expressionCompressor = ObjectFactory8.Create(ObjectKind3.Flate);
		INamedValueMap dictionaryToStream = new DictionaryNode(documentContext);
		IStreamSession streamToStoreImage = new CachedResourceStream(objectCompressor, dictionaryToStream, new MemoryStream(expressionCompressor.DeflateBytes(data, Array.Empty<object>())));
		profileStream = new LayeredContent(documentContext, streamToStoreImage);
		((INamedValueMap)profileStream).SetChild(StringDecoder2.GetString(1580565994), components);
		((INamedValueMap)profileStream).SetChild(StringDecoder2.GetString(1581161669), new PathReference(colorSpace));
		IChannelState reference = new LazyPdfObject(documentContext, documentContext.GetCursor().GetStart(), 0, profileStream);
		JsonArrayNode result = new JsonArrayNode(documentContext);
		result.Add(new PathReference(PdfUtility.ColorSpaceName(ColorSpaceKind.ICCBased)));
		((IMutableNodeList)result).Add((IStreamObject)reference);
		return result;
	}

	private double Clamp(double value, double min, double max)
	{
		if (value < min)
		{
			value = min;
		}
		if (value > max)
		{
			value = max;
		}
		return value;
	}

	private double Max3(double first, double second, double third)
	{
		return System.Math.Max(first, System.Math.Max(second, third));
	}

	private double Min3(double first, double second, double third)
	{
		return System.Math.Min(first, System.Math.Min(second, third));
	}

	/// <summary>
	/// Produces tightly packed 4-byte output pixels, row after row, from the locked bitmap. Each
	/// source pixel is read as three bytes with the byte at +2 as the first channel and the byte at
	/// +0 as the third, as in 24-bit BGR memory. Width 10, stride 32, pixel (2, 1): the source is
	/// at 32 + 6 = 38 and the target at 12 × 4 = 48.
	/// </summary>
	private MemoryStream ConvertToCmyk(Bitmap bitmap, MetricsSource converter)
	{
		byte[] result = new byte[bitmap.Width * bitmap.Height * 4];
		BitmapData bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
		IntPtr scan = bitmapData.Scan0;
		byte[] pixels = new byte[System.Math.Abs(bitmapData.Stride) * bitmap.Height];
		System.Runtime.InteropServices.Marshal.Copy(scan, pixels, 0, pixels.Length);
		double[] rgb = new double[3];
		double[] cmyk = new double[4];
		for (int y = 0; y < bitmap.Height; y++)
		{
			for (int x = 0; x < bitmap.Width; x++)
			{
				int source = y * bitmapData.Stride + x * 3;
				int target = (y * bitmap.Width + x) * 4;
				// Channels are scaled into 0..1 for the converter.
				rgb[0] = (double)(int)pixels[source + 2] / 255.0;
				rgb[1] = (double)(int)pixels[source + 1] / 255.0;
				rgb[2] = (double)(int)pixels[source] / 255.0;
				converter.AddPoints(rgb, cmyk);
				// Results are scaled by 255 and truncated, so 0.5 becomes 127.
				result[target] = (byte)(255.0 * cmyk[0]);
				result[target + 1] = (byte)(255.0 * cmyk[1]);
				result[target + 2] = (byte)(255.0 * cmyk[2]);
				result[target + 3] = (byte)(255.0 * cmyk[3]);
			}
		}
		bitmap.UnlockBits(bitmapData);
		// The buffer is made publicly visible because ReplaceImageData calls GetBuffer, which
		// MemoryStream refuses otherwise.
		return new MemoryStream(result, 0, result.Length, writable: true, publiclyVisible: true);
	}

	/// <summary>
	/// The soft mask reference is read before the stream is rewritten and set again afterwards, and
	/// a backdrop in its dictionary is converted with the same converter as the pixels. The new
	/// data is deflated and written, then the filter, width, height, color space, bit depth of 8
	/// and two type entries are set.
	/// </summary>
	private void ReplaceImageData(XImage image, MemoryStream data, MetricsSource converter)
	{
		PdfStream stream = image.EngineStream;
		IStreamObject softMask = ((INamedValueMap)image.EngineStream)[StringDecoder2.GetString(1580228758)];
		IStreamFilter2 objectCompressor = ResultFactory3.CreateByKind(ObjectKind3.Flate);
		ByteCodec2 expressionCompressor = ObjectFactory8.Create(ObjectKind3.Flate);
		INamedValueMap dictionaryToStream = new DictionaryNode((DocumentContext)stream);
		int width = image.Width;
		int height = image.Height;
		byte[] compressed = expressionCompressor.DeflateBytes(data.GetBuffer(), new object[] { dictionaryToStream });
		stream.Source().Write(objectCompressor, dictionaryToStream, new MemoryStream(compressed));
		((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580232699), new PathReference(StringDecoder2.GetString(1580223922)));
		((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580725513), new NumericValue4(width));
		((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580722793), new NumericValue4(height));
		((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231921), new PathReference(StringDecoder2.GetString(1580633103)));
		((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231550), new NumericValue4(8.0));
		((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1580250535)));
		((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1580461630)));
		if (softMask != null)
		{
			((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580228758), softMask);
			INamedValueMap softMaskDict = softMask.GetOsu();
			if (softMaskDict != null && softMaskDict.ContainsKey(StringDecoder2.GetString(1581251224)))
			{
				IMutableNodeList backdrop = softMaskDict[StringDecoder2.GetString(1581251224)].GetSdl();
				ConvertBackdropColor(backdrop, softMaskDict, converter);
			}
		}
	}

	/// <summary>
	/// Only a backdrop of exactly three values is converted, into four real numbers that replace
	/// it; any other backdrop is left unchanged.
	/// </summary>
	private void ConvertBackdropColor(IMutableNodeList backdrop, INamedValueMap softMaskDict, MetricsSource converter)
	{
		if (backdrop != null && backdrop.GetCount() == 3)
		{
			double[] rgb = new double[backdrop.GetCount()];
			for (int i = 0; i < backdrop.GetCount(); i++)
			{
				rgb[i] = backdrop[i].GetSm().DoubleValue();
			}
			double[] cmyk = new double[4];
			converter.AddPoints(rgb, cmyk);
			IMutableNodeList converted = PdfObjectFactory.CreateArrayWithCapacity((DocumentContext)softMaskDict, 4);
			for (int j = 0; j < cmyk.Length; j++)
			{
				converted.Add(PdfObjectFactory.CreateRealNumber(cmyk[j]));
			}
			softMaskDict.AddChild(StringDecoder2.GetString(1581251224), (IStreamObject)converted);
		}
	}

	/// <summary>
	/// An ArgumentException while collecting or converting a page's placements abandons the rest of
	/// that page and continues with the next. The page's memory is freed in every case.
	/// </summary>
	protected void ConvertImages(string filterName, string colorSpace, Stream iccProfile)
	{
		for (int i = 1; i <= SourceDocument.Pages.Count; i++)
		{
			Page page = SourceDocument.Pages[i];
			ImagePlacementAbsorber imagePlacementAbsorber = new ImagePlacementAbsorber();
			page.Contents.SetLowMemory(LowMemoryMode);
			try
			{
				page.Accept(imagePlacementAbsorber);
				foreach (ImagePlacement imagePlacement in imagePlacementAbsorber.ImagePlacements)
				{
					ConvertImagePlacement(filterName, colorSpace, imagePlacement, page, iccProfile);
				}
			}
			catch (ArgumentException)
			{
				imagePlacementAbsorber.ImagePlacements.Clear();
			}
			finally
			{
				page.FreeMemory();
			}
		}
	}

	/// <summary>
	/// Images without an engine object are skipped, and an image matches when any of its filters
	/// equals filterName. Inline images are always re-encoded as YCbCr JPEG whatever the color
	/// space. One specific color space name sends the image through the ICC-based CMYK path; any
	/// other recompresses it as JPEG.
	/// </summary>
	protected virtual void ConvertImagePlacement(string filterName, string colorSpace, ImagePlacement placement, Page page, Stream iccProfile)
	{
		bool matches = false;
		if (placement.Image.GetEngineObject() == null)
		{
			return;
		}
		string[] filters = placement.Image.GetFilters();
		foreach (string filter in filters)
		{
			if (filter == filterName)
			{
				matches = true;
				break;
			}
		}
		if (matches)
		{
			if (placement.IsInline())
			{
				ReplaceInlineImage(placement, page.Resources);
			}
			else if (colorSpace == StringDecoder2.GetString(1580633103))
			{
				ConvertImageToCmyk(placement.Image, iccProfile);
			}
			else
			{
				RecompressImage(colorSpace, placement.Image, page);
			}
		}
	}

	/// <summary>
	/// The image is saved to memory and reloaded as JPEG. Only one specific color space name
	/// selects the Cmyk color mode; both other branches select YCbCr. The result replaces the image
	/// with mode 1 and replaceOnly false.
	/// </summary>
	private static void RecompressImage(string colorSpace, XImage image, Page page)
	{
		using MemoryStream source = new MemoryStream();
		image.Save(source);
		source.Position = 0L;
		using PdfImageWrapper imageData = new PdfImageWrapper(source, ImageFilterType.Jpeg);
		if (!(colorSpace == StringDecoder2.GetString(1580633129)))
		{
			if (colorSpace == StringDecoder2.GetString(1580633103))
			{
				imageData.GetJpegImage().JpegOptions.ColorType = JpegCompressionColorMode.Cmyk;
			}
			else
			{
				imageData.GetJpegImage().JpegOptions.ColorType = JpegCompressionColorMode.YCbCr;
			}
		}
		else
		{
			imageData.GetJpegImage().JpegOptions.ColorType = JpegCompressionColorMode.YCbCr;
		}
		using MemoryStream output = new MemoryStream();
		imageData.Save3(output);
		ReplaceImageInResources(page, image, output, 1, false);
	}

	/// <summary>
	/// The bitmap comes from ToBitmap as BMP with 150 as the second argument. The same converter is
	/// passed on so that the soft-mask backdrop matches the pixels.
	/// </summary>
	private void ConvertImageToCmyk(XImage image, Stream iccProfile)
	{
		using Bitmap bitmap = image.ToBitmap(System.Drawing.Imaging.ImageFormat.Bmp, 150);
		MetricsSource converter = new MetricsSource(null, iccProfile);
		using MemoryStream memoryStream = ConvertToCmyk(bitmap, converter);
		ReplaceImageData(image, memoryStream, converter);
	}

	/// <summary>
	/// Searches in a fixed order and stops at the first success: images inside the page's
	/// referenced objects when the resources hold a particular key, then the page's own image
	/// collection, matched by object id with 1-based indexes, then forms recursively.
	/// </summary>
	protected static void ReplaceImageInResources(Page page, XImage image, MemoryStream data, byte imageMode, bool replaceOnly)
	{
		bool replaced = false;
		if (page.Resources.GetDictionary().ContainsKey(StringDecoder2.GetString(1580292658)))
		{
			replaced = ReplaceImageInXObjects(page, data, image, imageMode, replaceOnly);
		}
		if (!replaced)
		{
			for (int i = 1; i <= page.Resources.Images.Count; i++)
			{
				XImage candidate = page.Resources.Images[i];
				if (image.GetEngineObject().GetObjectId() == candidate.GetEngineObject().GetObjectId())
				{
					replaced = true;
					page.Resources.Images.ReplaceAt(i, data, 100, false, ImageFilterType.Jpeg, imageMode, replaceOnly);
					XImageCollection.CopyProperties(page.Resources.Images[i].EngineStream, image);
					break;
				}
			}
		}
		if (!replaced && page.Resources.Forms.Count > 0)
		{
			ReplaceImageInForms(data, image, page.Resources.Forms, imageMode, replaceOnly, new Dictionary<int, int>());
		}
	}

	/// <summary>
	/// Returns when the image data operator is no longer in its collection. Otherwise the image is
	/// re-encoded as YCbCr JPEG and added to the content's resources, or to the given ones. A save,
	/// matrix, draw and restore sequence is added through Add, and the BI, ID and EI triple is
	/// deleted. The operators just before and after ID must be BI and EI, or the casts throw.
	/// </summary>
	private static void ReplaceInlineImage(ImagePlacement placement, Resources resources)
	{
		XImage image = placement.Image;
		OperatorCollection operatorCollection = placement.Operator.Owner;
		if (!operatorCollection.Contains(placement.Operator))
		{
			return;
		}
		IPageContent2 content = operatorCollection.Content;
		using MemoryStream memoryStream = new MemoryStream();
		image.Save(memoryStream);
		memoryStream.Position = 0L;
		using PdfImageWrapper imageData = new PdfImageWrapper(memoryStream, ImageFilterType.Jpeg);
		imageData.GetJpegImage().JpegOptions.ColorType = JpegCompressionColorMode.YCbCr;
		using MemoryStream output = new MemoryStream();
		imageData.Save3(output);
		string imageName = (content.Resources ?? resources).Images.Add(output);
		operatorCollection.SuppressUpdate();
		try
		{
			((BaseOperatorCollection)operatorCollection).Add(new GSave());
			((BaseOperatorCollection)operatorCollection).Add(new ConcatenateMatrix(placement.Matrix));
			((BaseOperatorCollection)operatorCollection).Add(new Do(imageName));
			((BaseOperatorCollection)operatorCollection).Add(new GRestore());
			ID imageDataOperator = (ID)placement.Operator;
			BI beginImage = (BI)operatorCollection[imageDataOperator.Index - 1];
			EI endImage = (EI)operatorCollection[imageDataOperator.Index + 1];
			operatorCollection.Delete(new Operator[] { beginImage, imageDataOperator, endImage });
		}
		finally
		{
			operatorCollection.ResumeUpdate();
		}
	}

	/// <summary>
	/// Depth-first: a form's child forms are searched before its own images. Only forms that have
	/// child forms are recorded in visited, which keeps a cycle of forms from recursing forever.
	/// The index counts image names in enumeration order from 1 and is passed to both ReplaceAt and
	/// the indexer.
	/// </summary>
	private static bool ReplaceImageInForms(MemoryStream data, XImage image, XFormCollection forms, byte imageMode, bool replaceOnly, Dictionary<int, int> visited)
	{
		foreach (XForm form in forms)
		{
			if (form.GetResources().Forms.Count > 0 && !visited.ContainsKey(form.EngineObject.GetObjectId()))
			{
				visited[form.EngineObject.GetObjectId()] = 1;
				if (ReplaceImageInForms(data, image, form.GetResources().Forms, imageMode, replaceOnly, visited))
				{
					return true;
				}
			}
			int index = 1;
			foreach (string name in form.GetResources().Images.Names)
			{
				if (form.GetResources().Images[name].GetEngineObject().GetObjectId() == image.GetEngineObject().GetObjectId())
				{
					Resources resources = form.GetResources();
					resources.Images.ReplaceAt(index, data, 100, false, ImageFilterType.Jpeg, imageMode, replaceOnly);
					XImageCollection.CopyProperties(resources.Images[index].EngineStream, image);
					return true;
				}
				index++;
			}
		}
		return false;
	}

	/// <summary>
	/// Looks through each indirect entry in the resources returned by GetPrevious. An entry
	/// qualifies when it resolves to a dictionary whose resources hold an images dictionary.
	/// Matching is by object id, and unlike the other two search paths, properties are copied only
	/// when replaceOnly is false.
	/// </summary>
	private static bool ReplaceImageInXObjects(Page page, MemoryStream data, XImage image, byte imageMode, bool replaceOnly)
	{
		foreach (string key in page.Resources.GetEngineResources().GetPrevious().Keys())
		{
			if (!(page.Resources.GetEngineResources().GetPrevious().GetChild(key) is IChannelState channel))
			{
				continue;
			}
			INamedValueMap xObject = channel.Resolve() as INamedValueMap;
			if (xObject == null || !xObject.ContainsKey(StringDecoder2.GetString(1580206073)))
			{
				continue;
			}
			INamedValueMap xObjectResources = xObject.GetChild(StringDecoder2.GetString(1580206073)) as INamedValueMap;
			if (xObjectResources == null || !xObjectResources.ContainsKey(StringDecoder2.GetString(1580250535)))
			{
				continue;
			}
			INamedValueMap images = xObjectResources.GetChild(StringDecoder2.GetString(1580250535)) as INamedValueMap;
			if (images != null)
			{
				XImageCollection xImageCollection = new XImageCollection(page.Resources, images);
				int index = 1;
				foreach (XImage candidate in xImageCollection)
				{
					if (candidate.GetEngineObject().GetObjectId() == image.GetEngineObject().GetObjectId())
					{
						xImageCollection.ReplaceAt(index, data, 100, false, ImageFilterType.Jpeg, imageMode, replaceOnly);
						if (!replaceOnly)
						{
							XImageCollection.CopyProperties(xImageCollection[index].EngineStream, image);
						}
						return true;
					}
					index++;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// When the node has a value and kids, each kid with an indirect object is reported with its
	/// object number and its position from CountItemsBefore. When deleting, that kid's xref entry
	/// is removed, then the node itself. Finally, when deleting, the key is removed from every
	/// owner dictionary, and an owner left empty is removed too. In inspect-only runs nothing is
	/// deleted.
	/// </summary>
	protected void ProcessMarkedContent(ITreeNavigator navigator, ITreeNode2 node, string clause, string key, List<IChannelState> owners)
	{
		if (node != null && node.GetValue() != null && node.GetKids() != null)
		{
			for (int i = 0; i < node.GetKids().Length; i++)
			{
				if (node.GetKids()[i].GetObject().GetWav() != null)
				{
					RecordHeader6 entry = node.GetKids()[i].GetObject().GetWav().GetXrefEntry();
					int objectNumber = entry.GetSequence();
					int position = CountItemsBefore(objectNumber, navigator);
					WriteReportEntry(StringDecoder2.GetString(1580487510), clause, objectNumber.ToString(), position.ToString(), string.Format(StringDecoder2.GetString(1581097909), key, StringDecoder2.GetString(1580230524)), InspectOnly || ShouldDeleteInvalid(), null);
					if (ShouldDeleteInvalid())
					{
						GetResourceStore().Remove5(entry);
					}
				}
			}
			if (ShouldDeleteInvalid())
			{
				GetResourceStore().Remove4((IChannelState)node);
			}
		}
		if (!ShouldDeleteInvalid())
		{
			return;
		}
		foreach (IChannelState owner in owners)
		{
			INamedValueMap dict = owner.GetOsu();
			dict.RemoveChild(key);
			if (dict.Keys().Count == 0)
			{
				GetResourceStore().Remove4(owner);
			}
		}
	}

	/// <summary>
	/// Registers one namespace when modifying and it is missing. Every key starting with a given
	/// prefix is reported with the second severity value and, when modifying, re-added under a name
	/// in which one substring is replaced by the registered prefix.
	/// </summary>
	protected void FixXmpMetadata(XmpDictionary metadata, string clause, string objectId)
	{
		if (CanModify() && metadata.FindNamespace(StringDecoder2.GetString(1580374367)) == null)
		{
			metadata.RegisterNamespace(StringDecoder2.GetString(1580374367), StringDecoder2.GetString(1581222951));
		}
		foreach (string key in metadata.Keys)
		{
			if (!key.StartsWith(StringDecoder2.GetString(1581103125)))
			{
				continue;
			}
			if (CanModify())
			{
				XmpValue value = metadata[key];
				metadata.Remove(key);
				metadata.Add(key.Replace(StringDecoder2.GetString(1581103150), StringDecoder2.GetString(1580374367)), value);
			}
			WriteReportEntry(StringDecoder2.GetString(1580487530), clause, objectId, null, StringDecoder2.GetString(1581103136), true, null);
		}
	}

	/// <summary>
	/// A missing flags entry is reported and set to 4. Otherwise the value is reset to (flags | 4)
	/// &amp; -36 when bit 4 is clear or bit 1, 2 or 32 is set: 34 gives 38 &amp; ~35 = 4. Text
	/// annotations lacking either NoZoom or NoRotate also get 0x18 ORed into their flags.
	/// </summary>
	protected void ProcessAnnotationFlags(Annotation annotation, int pageNumber)
	{
		string objectId = annotation.EngineObject().GetObjectId().ToString();
		string page = pageNumber.ToString();
		if (!annotation.EngineDictionary().ContainsKey(StringDecoder2.GetString(1580565794)))
		{
			WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581103338), objectId, page, StringDecoder2.GetString(1581103356), true, null);
			if (CanModify())
			{
				annotation.EngineDictionary().SetChild(StringDecoder2.GetString(1580565794), PdfObjectFactory.CreateNumber(4));
			}
		}
		else
		{
			int flags = (int)annotation.Flags;
			if ((flags & 4) != 4 || (flags & 2) == 2 || (flags & 1) == 1 || (flags & 0x20) == 32)
			{
				WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581103338), objectId, page, StringDecoder2.GetString(1581103259), true, null);
				if (CanModify())
				{
					flags = (flags | 4) & -36;
					annotation.EngineDictionary().AddChild(StringDecoder2.GetString(1580565794), PdfObjectFactory.CreateNumber(flags));
				}
			}
		}
		if (annotation.AnnotationType == AnnotationType.Text && (annotation.Flags & (AnnotationFlags.NoZoom | AnnotationFlags.NoRotate)) != (AnnotationFlags.NoZoom | AnnotationFlags.NoRotate))
		{
			WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581103338), objectId, page, StringDecoder2.GetString(1581103877), true, null);
			if (CanModify())
			{
				int newFlags = (int)annotation.Flags | 0x18;
				annotation.EngineDictionary().AddChild(StringDecoder2.GetString(1580565794), PdfObjectFactory.CreateNumber(newFlags));
			}
		}
	}

	/// <summary>
	/// Wraps a single text-show operator in a marked-content block whose properties carry a text
	/// string built from the segment's characters. Outside modifying runs it does nothing. Its
	/// context is shared with the converter through ConverterContext.
	/// </summary>
	internal sealed class TextShowHandler : EncodingInfo
	{
		private readonly PdfConverter2 owner;

		private EntryCache logger;

		private readonly ConverterContext context;

		public TextShowHandler(PdfConverter2 owner, ConverterContext context)
		{
			this.owner = owner;
			this.context = context;
		}

		public void HandleTextShow(TextSegment3 segment, char character, int position, Page page, TextCollector2 collector)
		{
			if (!owner.CanModify())
			{
				return;
			}
			// The entry is written before the operator check, so a finding is logged even when no
			// wrapping follows.
			if (logger != null)
			{
				logger.AddEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581144152), collector.GetContent().GetObjectId(), page.Number, string.Format(StringDecoder2.GetString(1581104268), DocumentAccess.GetDefaultSettings().GetFontName(collector.GetContent())), true);
			}
			if (!(segment.Operators.GetOperatorAt(segment.Position.GetIndex()) is TextShowOperator))
			{
				return;
			}
			MarkedContentBlock block = new MarkedContentBlock();
			PdfValue[] operands = new PdfValue[2]
			{
				new PdfValue(StringDecoder2.GetString(1580727584)),
				null
			};
			INamedValueMap properties = PdfObjectFactory.CreateStreamDictionary((DocumentContext)page.EngineObject, null);
			ITextCursor actualText = PdfObjectFactory.CreateStringObjectFromText(MapSymbols(segment.GetCharacters().GetText(), position, collector.GetContent()), (DocumentContext)properties);
			properties.SetChild(StringDecoder2.GetString(1581148912), (IStreamObject)actualText);
			operands[1] = NodeConversion.FromNode(properties);
			block.SetOperators(operands);
			Operator beginOperator = Operator.Create(block);
			// The end operator is added after the show operator before the begin operator is
			// inserted at the show operator's index; in the other order, the show operator would
			// move one index and the end marker would land in the wrong place.
			segment.Operators.AddOperatorAfter(segment.Position.GetIndex(), Operator.Create(new MarkedContentFactory()));
			segment.Operators.InsertOperator(segment.Position.GetIndex(), beginOperator);
		}

		public void SetLogger(EntryCache log)
		{
			logger = log;
		}

		public IConversionContext Context()
		{
			return context;
		}

		private string MapSymbols(string text, int position, IFontHost font)
		{
			if (text.Length == 0)
			{
				return string.Empty;
			}
			StringBuilder stringBuilder = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				if (i == position || SymbolCharMapper.IsPrivateUseChar(text[i]))
				{
					stringBuilder.Append(SymbolCharMapper.MapSymbolChar(text[i], font.GetMetrics()));
				}
				else
				{
					stringBuilder.Append(text[i]);
				}
			}
			return stringBuilder.ToString();
		}
	}

	/// <summary>
	/// Exposes converter state to IConversionContext users by reading the owner's fields on each
	/// call, so values changed after construction are seen.
	/// </summary>
	internal sealed class ConverterContext : IConversionContext
	{
		private PdfConverter2 owner;

		public ConverterContext(PdfConverter2 owner)
		{
			this.owner = owner;
		}

		public PdfFormat GetFormat()
		{
			return owner.TargetFormat;
		}

		public Document GetDocument()
		{
			return owner.SourceDocument;
		}

		/// <summary>
		/// Returns the owner's CanModify result.
		/// </summary>
		public bool IsLinearized()
		{
			return owner.CanModify();
		}

		/// <summary>
		/// Returns the owner's InspectOnly flag.
		/// </summary>
		public bool IsCompressed()
		{
			return owner.InspectOnly;
		}

		public IDocumentCursor GetCursor()
		{
			return owner.GetResourceStore();
		}

		public PdfFormatConversionOptions GetFormatOptions()
		{
			return owner.ConversionOptions;
		}

		public PdfConverter2 GetLogger()
		{
			return owner;
		}

		public IStyleApplier GetProgressReporter()
		{
			return owner.ImageRegistry;
		}

		public IToggleState GetFontCache()
		{
			return owner.ConversionFlags;
		}

		public FlowGraphBuilder GetImageSettings()
		{
			return owner.PatchTracker;
		}
	}

	/// <summary>
	/// Value stored in IccCache. ResolveFont puts the id from ReplaceFont in ResourceIndex and the
	/// font's object id in PageNumber, then uses them as a resource-store slot index and as a
	/// fontItems key.
	/// </summary>
	protected sealed class ResourceEntry
	{
		public int ResourceIndex;

		public int PageNumber;

		public ResourceEntry(int resourceIndex, int pageNumber)
		{
			ResourceIndex = resourceIndex;
			PageNumber = pageNumber;
		}
	}
}
