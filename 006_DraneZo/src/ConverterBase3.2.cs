/*
 * Base class for converters that bring a loaded document toward a PDF target format and record
 * each finding as an element in an XML report. One of the Convert overloads first stores the
 * writer, document, engine context, target format and options in fields, then calls OnInitialized;
 * subclasses supply ConvertOperators and the virtual hooks and call the protected helpers in their
 * own order. Every change goes through CanModify, so when AnalysisOnly is set the same checks run
 * and are reported but the document is left as it is. WriteReportEntry clears ReportSucceeded on
 * unconvertible or analysis-only errors. WriteReportHeader leaves two report elements open, which
 * CloseReportElements or the early exit in WriteReportAndFinish must close. Font replacement
 * shares FontHandlers, FontRecords, ResourceRegistry, CleanupState and structureTracker across
 * calls.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Drawing.Imaging;
using System.Xml;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using DraneZo;
using DraneZo.Facades;
using DraneZo.Operators;
using DraneZo.Annotations;
using SelneNo.FileFormats.Jpeg;
using SelneNo.ImageOptions;
using SelneNo.CoreExceptions;

internal abstract class ConverterBase3 : IFormatConverter
{
	/// <summary>
	/// Remembers, per font file name, the registry object number the font was written under and the
	/// key of the FontHandlers entry that holds that first font, so later fonts with the same file
	/// can reuse it.
	/// </summary>
	protected sealed class FontRecord
	{
		/// <summary>
		/// Object number later passed to GetCatalog().GetObject(ResourceIndex, 0) to fetch the
		/// shared font reference.
		/// </summary>
		public int ResourceIndex;

		/// <summary>
		/// Depth of the first font seen for this file name; ResolveFontReference uses it as the key
		/// into the handlers dictionary.
		/// </summary>
		public int PageKey;

		public FontRecord(int resourceIndex, int pageKey)
		{
			ResourceIndex = resourceIndex;
			PageKey = pageKey;
		}
	}

	/// <summary>
	/// When true, CanModify returns false: checks and report entries still happen, but no helper
	/// writes to the document.
	/// </summary>
	protected bool AnalysisOnly;

	/// <summary>
	/// Starts true and is only ever cleared, by WriteReportEntry; both WriteReportAndFinish paths
	/// return it as the overall result.
	/// </summary>
	protected bool ReportSucceeded = true;

	/// <summary>
	/// Assigned by Convert; every report helper writes to it without a null check, so Convert must
	/// run before any of them.
	/// </summary>
	protected XmlTextWriter ReportWriter;

	/// <summary>
	/// Only the options overload of Convert sets this; ProcessDocumentImages uses it to mark page
	/// contents read-only.
	/// </summary>
	protected bool IsLowMemoryMode;

	protected IPageContext DocumentAdapter;

	protected Document SourceDocument;

	protected ConvertErrorAction ErrorAction;

	protected PdfFormat TargetFormat;

	protected ConvertTransparencyAction TransparencyAction = ConvertTransparencyAction.Mask;

	protected PdfFormatConversionOptions ConversionOptions;

	/// <summary>
	/// Chooses between converting matching image streams one at a time and collecting them for a
	/// parallel pass in CollectMatchingObjects.
	/// </summary>
	private bool deferred;

	/// <summary>
	/// Output intent whose subtype matched GetOutputSubtype, found by FindOutputIntent;
	/// RemoveDuplicateOutputIntents keeps it, and HasProfile reports whether it was found.
	/// </summary>
	protected INamedNodeCollection OutputIntentDictionary;

	/// <summary>
	/// Font handlers keyed by font depth; GetPageInfos returns this same dictionary, so page and
	/// font helpers share it.
	/// </summary>
	protected Dictionary<int, FontHandler> FontHandlers;

	protected FontResourceBinder textHandler;

	protected FontSourceProvider contextProvider;

	protected IAnnotationCollection ResourceRegistry;

	/// <summary>
	/// Records whether fonts changed and which font operations (subset, merge, unembed)
	/// ApplyFontOptions should run.
	/// </summary>
	protected PropertyBag CleanupState;

	/// <summary>
	/// Collects fonts registered by EmbedFontIfNeeded and applies the requested font operations;
	/// its FontMap is then used to rebind each handler.
	/// </summary>
	protected FontIndexBuilder structureTracker;

	/// <summary>
	/// Keyed by font file name; ResolveFontReference adds one record the first time a name is seen
	/// and never replaces it afterwards.
	/// </summary>
	protected Dictionary<string, FontRecord> FontRecords;

	/// <summary>
	/// Exposes the owner's current state through IConversionOptions; each call reads the owner's
	/// field at that moment, so later changes to the owner are seen.
	/// </summary>
	internal sealed class FontSourceProvider : IConversionOptions
	{
		private ConverterBase3 owner;

		public PdfFormat TargetFormat()
		{
			return owner.TargetFormat;
		}

		public Document SourceDocument()
		{
			return owner.SourceDocument;
		}

		public bool CanModify()
		{
			return owner.CanModify();
		}

		public bool IsAnalysisOnly()
		{
			return owner.AnalysisOnly;
		}

		public PageTree GetCatalog()
		{
			return owner.GetCatalog();
		}

		public PdfFormatConversionOptions ConversionOptions()
		{
			return owner.ConversionOptions;
		}

		public ConverterBase3 Converter()
		{
			return owner;
		}

		public IAnnotationCollection ResourceRegistry()
		{
			return owner.ResourceRegistry;
		}

		public PropertyBag CleanupState()
		{
			return owner.CleanupState;
		}

		public FontIndexBuilder StructureTracker()
		{
			return owner.structureTracker;
		}

		public FontSourceProvider(ConverterBase3 owner) : base()
		{
			this.owner = owner;
		}
	}

	/// <summary>
	/// Wraps individual text-showing operators in a marked-content pair whose properties carry a
	/// mapped copy of the text, and can report the font on each call.
	/// </summary>
	internal sealed class FontResourceBinder : ResourceContext3
	{
		private readonly ConverterBase3 converter;

		/// <summary>
		/// Stays null until SetReportSink is called; while null, HandleTextOperator writes no
		/// report entry.
		/// </summary>
		private Destination reportSink;

		private readonly FontSourceProvider provider;

		public FontResourceBinder(ConverterBase3 converter, FontSourceProvider provider)
		{
			this.converter = converter;
			this.provider = provider;
		}

		public IConversionOptions ContextProvider()
		{
			return provider;
		}

		/// <summary>
		/// In analysis mode returns before reporting. Otherwise it may report the font, and then,
		/// only if the operator at the cursor shows text, it inserts a begin operator before it and
		/// an end operator after it. The begin operator carries two operands: a name and a
		/// dictionary holding a string built by MapCharacters from the segment text.
		/// </summary>
		public void HandleTextOperator(TextElement2 element, char character, int index, Page page, FontHandler fontHandler)
		{
			if (!converter.CanModify())
			{
				return;
			}
			if (reportSink != null)
			{
				reportSink.Report(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844115233), fontHandler.GetFont().GetDepth(), page.Number, string.Format(StringTable5.Lookup(-844105981), DocumentLocator.GetDefault().Describe(fontHandler.GetFont())), true);
			}
			// Any other operator at the cursor is left alone, although the report entry above has
			// already been written.
			if (!(element.Form.GetOperator(element.Cursor.GetIndex()) is TextShowOperator))
			{
				return;
			}
			// The sink receives both operands in order before Operator.Create builds the begin
			// operator from it.
			BeginMarkedContentSink sink = new BeginMarkedContentSink();
			OperandValue[] operands = new OperandValue[2];
			operands[0] = new OperandValue(StringTable5.Lookup(-844735469));
			INamedNodeCollection properties = PdfObjectFactory.CreateDictionary(page.PageNode, default(bool?));
			ITextRange actualText = PdfObjectFactory.CreateString(MapCharacters(element.GetSegment().GetText(), index, fontHandler.GetFont()), properties);
			properties.Add(StringTable5.Lookup(-844124780), actualText);
			operands[1] = OperandFormatter.FromDictionary(properties);
			sink.PushAll(operands);
			Operator beginOperator = Operator.Create(sink);
			// The end operator is inserted after the cursor first, so the cursor index still
			// points at the text operator when the begin operator is inserted at that index and
			// pushes it one place on.
			element.Form.InsertAfter(element.Cursor.GetIndex(), Operator.Create(new MarkedContentHandler()));
			element.Form.Insert(element.Cursor.GetIndex(), beginOperator);
		}

		public void SetReportSink(Destination destination)
		{
			reportSink = destination;
		}

		/// <summary>
		/// Copies text, replacing the character at index and any character CharUtil2.NeedsMapping
		/// flags with CharUtil2.MapCharacter's result for the font. For text "abc" and index 1, 'b'
		/// is always mapped, while 'a' and 'c' are mapped only if flagged. An index outside the
		/// text maps nothing extra.
		/// </summary>
		private string MapCharacters(string text, int index, ITextRenderingState font)
		{
			// Empty text returns at once, without creating a builder.
			if (text.Length == 0)
			{
				return string.Empty;
			}
			StringBuilder stringBuilder = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				if (i == index || CharUtil2.NeedsMapping(text[i]))
				{
					stringBuilder.Append(CharUtil2.MapCharacter(text[i], font.GetFont()));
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
	/// Converts one content stream's operators against the given resources and optional profile;
	/// returns true only when something changed, and callers write the stream back only in that
	/// case.
	/// </summary>
	protected abstract bool ConvertOperators(OperatorCollection operators, Resources resources, Stream profile);

	public bool IsDeferred()
	{
		return deferred;
	}

	public void SetDeferred(bool value)
	{
		deferred = value;
	}

	/// <summary>
	/// True only after FindOutputIntent has found an intent whose subtype matches.
	/// </summary>
	protected bool HasProfile()
	{
		return OutputIntentDictionary != null;
	}

	/// <summary>
	/// The single gate every change in this class checks; it is the inverse of AnalysisOnly.
	/// </summary>
	internal bool CanModify()
	{
		return !AnalysisOnly;
	}

	/// <summary>
	/// Casts the adapter, so it requires the engine context set in Convert to be a DocumentRoot;
	/// anything else throws InvalidCastException.
	/// </summary>
	protected DocumentRoot GetDocumentRoot()
	{
		return (DocumentRoot)DocumentAdapter;
	}

	protected PageTree GetCatalog()
	{
		return DocumentAdapter.GetPageTree();
	}

	/// <summary>
	/// Deletion happens only when changes are allowed and the error action is Delete; in analysis
	/// mode this is always false.
	/// </summary>
	protected bool ShouldDeleteErrors()
	{
		if (!AnalysisOnly)
		{
			return ErrorAction == ConvertErrorAction.Delete;
		}
		return false;
	}

	internal Dictionary<int, FontHandler> GetPageInfos()
	{
		return FontHandlers;
	}

	/// <summary>
	/// Maps a target format to its conformance string. PDF_A_4 and PDF_X_3 give an empty string,
	/// and A, B and U variants share one string per letter. Plain versions, PDF_UA_1 and any format
	/// not listed with a return throw.
	/// </summary>
	internal static string GetConformanceLevel(PdfFormat format)
	{
		switch (format)
		{
		case PdfFormat.PDF_A_1A:
		case PdfFormat.PDF_A_2A:
		case PdfFormat.PDF_A_3A:
			return StringTable5.Lookup(-844735328);
		case PdfFormat.PDF_A_4:
			return string.Empty;
		case PdfFormat.PDF_A_1B:
		case PdfFormat.PDF_A_2B:
		case PdfFormat.PDF_A_3B:
		case PdfFormat.ZUGFeRD:
			return StringTable5.Lookup(-844735383);
		case PdfFormat.PDF_A_2U:
		case PdfFormat.PDF_A_3U:
			return StringTable5.Lookup(-844883859);
		case PdfFormat.PDF_X_1A_2001:
		case PdfFormat.PDF_X_1A:
			return StringTable5.Lookup(-844883722);
		case PdfFormat.PDF_X_3:
			return string.Empty;
		case PdfFormat.PDF_A_4E:
			return StringTable5.Lookup(-844882043);
		case PdfFormat.PDF_A_4F:
			return StringTable5.Lookup(-844882035);
		case PdfFormat.v_1_0:
		case PdfFormat.v_1_1:
		case PdfFormat.v_1_2:
		case PdfFormat.v_1_3:
		case PdfFormat.v_1_4:
		case PdfFormat.v_1_5:
		case PdfFormat.v_1_6:
		case PdfFormat.v_1_7:
		case PdfFormat.v_2_0:
		case PdfFormat.PDF_UA_1:
		default:
			throw new Exception(string.Format(StringTable5.Lookup(-844121297), format));
		}
	}

	/// <summary>
	/// Returns one string for PDF_X_1A_2001, a shared string for PDF_X_3 and PDF_X_4, and an empty
	/// string for every other format, including PDF_X_1A.
	/// </summary>
	internal static string GetPdfxVersion(PdfFormat format)
	{
		if (format == PdfFormat.PDF_X_1A_2001)
		{
			return StringTable5.Lookup(-844105737);
		}
		if (format == PdfFormat.PDF_X_3 || format == PdfFormat.PDF_X_4)
		{
			return StringTable5.Lookup(-844105758);
		}
		return string.Empty;
	}

	/// <summary>
	/// Groups formats into a metadata date-format family: all PDF/A variants and ZUGFeRD, PDF_UA_1,
	/// the PDF/X variants, and PDF_E_1. Plain versions and any format not listed throw.
	/// </summary>
	public static XmpDateFormat GetFormatFamily(PdfFormat format)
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
			return XmpDateFormat.PDFA;
		case PdfFormat.PDF_UA_1:
			return XmpDateFormat.PDFUA;
		case PdfFormat.PDF_X_1A_2001:
		case PdfFormat.PDF_X_1A:
		case PdfFormat.PDF_X_3:
		case PdfFormat.PDF_X_4:
			return XmpDateFormat.PDFX;
		case PdfFormat.PDF_E_1:
			return XmpDateFormat.PDFE;
		case PdfFormat.v_1_0:
		case PdfFormat.v_1_1:
		case PdfFormat.v_1_2:
		case PdfFormat.v_1_3:
		case PdfFormat.v_1_4:
		case PdfFormat.v_1_5:
		case PdfFormat.v_1_6:
		case PdfFormat.v_1_7:
		case PdfFormat.v_2_0:
		default:
			throw new Exception(string.Format(StringTable5.Lookup(-844121297), format));
		}
	}

	/// <summary>
	/// Returns one shared name per group: PDF_A_1x with both PDF/X 1a formats, PDF_A_2x, PDF_A_3x
	/// with ZUGFeRD and PDF_X_3, and PDF_A_4x. Everything else, including PDF_X_4, throws.
	/// </summary>
	internal static string GetStandardName(PdfFormat format)
	{
		switch (format)
		{
		case PdfFormat.PDF_A_1A:
		case PdfFormat.PDF_A_1B:
		case PdfFormat.PDF_X_1A_2001:
		case PdfFormat.PDF_X_1A:
			return StringTable5.Lookup(-844736497);
		case PdfFormat.PDF_A_2A:
		case PdfFormat.PDF_A_2B:
		case PdfFormat.PDF_A_2U:
			return StringTable5.Lookup(-844753496);
		case PdfFormat.PDF_A_3A:
		case PdfFormat.PDF_A_3B:
		case PdfFormat.PDF_A_3U:
		case PdfFormat.ZUGFeRD:
		case PdfFormat.PDF_X_3:
			return StringTable5.Lookup(-844731475);
		case PdfFormat.PDF_A_4:
		case PdfFormat.PDF_A_4E:
		case PdfFormat.PDF_A_4F:
			return StringTable5.Lookup(-844700427);
		case PdfFormat.v_1_0:
		case PdfFormat.v_1_1:
		case PdfFormat.v_1_2:
		case PdfFormat.v_1_3:
		case PdfFormat.v_1_4:
		case PdfFormat.v_1_5:
		case PdfFormat.v_1_6:
		case PdfFormat.v_1_7:
		case PdfFormat.v_2_0:
		case PdfFormat.PDF_UA_1:
		default:
			throw new Exception(string.Format(StringTable5.Lookup(-844121297), format));
		}
	}

	/// <summary>
	/// Counts how many leading items of rules have a depth below objectNumber and stops at the
	/// first that does not. For depths [3, 7, 12] and objectNumber 10 the loop passes 3 and 7 and
	/// stops at 12, returning 2. ReportColorSpaceUsage writes this count in the page slot of its
	/// entry.
	/// </summary>
	protected int CountLeadingBelow(int objectNumber, IRuleCollection rules)
	{
		int count = 0;
		IQueryNode query = (IQueryNode)rules;
		// The length check comes first, so the index never runs past the array; an empty
		// collection returns 0.
		while (query.ToArray().Length > count && objectNumber > query.ToArray()[count].GetDepth())
		{
			count++;
		}
		return count;
	}

	/// <summary>
	/// Writes one report element with a type attribute, optional clause, object, page and extra
	/// attributes (skipped when null), a convertable flag, and the message as raw content. The
	/// message is written unescaped, so callers must pass text that is valid as XML content.
	/// </summary>
	internal void WriteReportEntry(string entryType, string clause, string objectId, string pageNumber, string message, bool convertable, string extra)
	{
		// Only entries of this one type can mark the run as failed: either the problem cannot be
		// converted, or nothing is changed because this is analysis only.
		if (entryType == StringTable5.Lookup(-844762103) && (!convertable || AnalysisOnly))
		{
			ReportSucceeded = false;
		}
		ReportWriter.WriteStartElement(StringTable5.Lookup(-844105732));
		ReportWriter.WriteAttributeString(StringTable5.Lookup(-844105842), entryType);
		if (clause != null)
		{
			ReportWriter.WriteAttributeString(StringTable5.Lookup(-844113281), clause);
		}
		if (objectId != null)
		{
			ReportWriter.WriteAttributeString(StringTable5.Lookup(-844105825), objectId);
		}
		if (pageNumber != null)
		{
			ReportWriter.WriteAttributeString(StringTable5.Lookup(-844767457), pageNumber);
		}
		ReportWriter.WriteAttributeString(StringTable5.Lookup(-844105824), convertable.ToString());
		if (extra != null)
		{
			ReportWriter.WriteAttributeString(StringTable5.Lookup(-844764560), extra);
		}
		ReportWriter.WriteRaw(message);
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Subclasses return the output intent subtype they target; the base returns an empty string,
	/// which FindOutputIntent and duplicate removal compare against.
	/// </summary>
	protected virtual string GetOutputSubtype()
	{
		return string.Empty;
	}

	/// <summary>
	/// Looks up the output intents array in the root dictionary and stores the first dictionary
	/// whose subtype name equals GetOutputSubtype. If there is no array, it is empty, or nothing
	/// matches, the field is left unchanged.
	/// </summary>
	protected void FindOutputIntent()
	{
		IItemList3 intents = ((!DocumentAdapter.GetCanvas().GetRootDictionary().Contains(StringTable5.Lookup(-844112592))) ? null : DocumentAdapter.GetCanvas().GetRootDictionary()[StringTable5.Lookup(-844112592)].AsArray());
		if (intents == null || intents.Count() == 0)
		{
			return;
		}
		string subtype = GetOutputSubtype();
		foreach (PdfObject item in intents)
		{
			INamedNodeCollection intent = null;
			intent = item.AsDictionary();
			// Entries that do not resolve to a dictionary, or have no subtype entry, are skipped
			// rather than failing the search.
			if (intent != null && intent.Contains(StringTable5.Lookup(-844883875)) && intent[StringTable5.Lookup(-844883875)].AsName().GetName() == subtype)
			{
				OutputIntentDictionary = intent;
				break;
			}
		}
	}

	/// <summary>
	/// Appends a new output intent, built from subtype, identifier and the ICC profile, to the
	/// root's intents array, creating the array when it does not exist. With replaceExisting, an
	/// existing array is emptied first, so the new intent ends up the only one.
	/// </summary>
	protected void EmbedOutputIntent(string subtype, string identifier, Stream profile, int components, bool replaceExisting)
	{
		INamedNodeCollection root = DocumentAdapter.GetCanvas().GetRootDictionary();
		IItemList3 intents;
		if (root.Contains(StringTable5.Lookup(-844112592)))
		{
			intents = root[StringTable5.Lookup(-844112592)].AsArray();
			if (replaceExisting)
			{
				intents.Clear();
			}
		}
		else
		{
			intents = PdfObjectFactory.CreateArray(GetDocumentRoot().GetDictionary());
			root.Add(StringTable5.Lookup(-844112592), intents);
		}
		// The intent is created as a new indirect object; the array holds its reference, not the
		// dictionary itself.
		IFlowNode reference = CreateOutputIntentObject(subtype, identifier);
		INamedNodeCollection intent = reference.AsDictionary();
		EmbedIccProfile(intent, profile, components);
		// Details from the conversion options are applied after the profile, so they can overwrite
		// the identifier set when the intent was created.
		if (ConversionOptions.OutputIntent != null)
		{
			WriteOutputIntentDetails(intent, ConversionOptions.OutputIntent);
		}
		intents.Append(reference);
	}

	/// <summary>
	/// Builds the intent dictionary with the subtype as a name and the identifier as a string, and
	/// wraps it in a reference that uses the page tree's next object number with generation 0.
	/// </summary>
	private IFlowNode CreateOutputIntentObject(string subtype, string identifier)
	{
		INamedNodeCollection intent = PdfObjectFactory.CreateDictionary(DocumentAdapter.GetCanvas(), StringTable5.Lookup(-844105794));
		intent.Add(StringTable5.Lookup(-844883875), PdfObjectFactory.CreateName(subtype));
		intent.Add(StringTable5.Lookup(-844105885), PdfObjectFactory.CreateString(identifier, intent));
		return PdfObjectFactory.CreateReference(DocumentAdapter.GetCanvas(), DocumentAdapter.GetPageTree().GetNextObjectNumber(), 0, intent);
	}

	/// <summary>
	/// Reads the profile from its current position into an array sized to its full length, then
	/// stores it flate-compressed with the component count. An existing profile stream in the
	/// intent is rewritten in place; otherwise a new stream is created and its reference is added.
	/// </summary>
	protected void EmbedIccProfile(INamedNodeCollection intent, Stream profile, int components)
	{
		byte[] data = new byte[profile.Length];
		// A short read, for example when the stream is not at position 0 or is shorter than its
		// reported length, throws instead of embedding a truncated profile.
		if (profile.Read(data, 0, data.Length) < data.Length)
		{
			throw new PdfException(StringTable5.Lookup(-844107701));
		}
		// For an existing stream, the data is encoded here and written with a flate codec; the
		// new-stream branch hands raw data to CreateStream with the flate filter kind.
		if (intent.Contains(StringTable5.Lookup(-844112436)))
		{
			ICodec2 codec = ArrayFactory.Create(FilterKind.Flate);
			byte[] encoded = CipherFactory.Create(FilterKind.Flate).Transform(data, new object[0]);
			Appearance stream = intent[StringTable5.Lookup(-844112436)].AsStream();
			((INamedNodeCollection)stream).Set(StringTable5.Lookup(-844883899), PdfObjectFactory.CreateNumber(components));
			stream.GetStreamData().WriteData(codec, stream.GetStreamData().GetEntryInfo(), new MemoryStream(encoded));
		}
		else
		{
			Appearance stream = PdfObjectFactory.CreateStream(DocumentAdapter.GetCanvas(), FilterKind.Flate, data, true);
			((INamedNodeCollection)stream).Add(StringTable5.Lookup(-844883899), PdfObjectFactory.CreateNumber(components));
			intent.Add(StringTable5.Lookup(-844112436), stream.GetReference());
		}
	}

	/// <summary>
	/// Copies the option fields into the intent. The identifier is only overwritten when given and
	/// otherwise keeps its earlier value; each of the other three strings is set when non-empty and
	/// removed from the dictionary when empty or null.
	/// </summary>
	protected void WriteOutputIntentDetails(INamedNodeCollection intent, OutputIntent outputIntent)
	{
		if (!string.IsNullOrEmpty(outputIntent.OutputConditionIdentifier))
		{
			intent.Set(StringTable5.Lookup(-844105885), PdfObjectFactory.CreateString(outputIntent.OutputConditionIdentifier, intent));
		}
		if (!string.IsNullOrEmpty(outputIntent.OutputCondition))
		{
			intent.Set(StringTable5.Lookup(-844107742), PdfObjectFactory.CreateString(outputIntent.OutputCondition, intent));
		}
		else
		{
			intent.Remove(StringTable5.Lookup(-844107742));
		}
		if (!string.IsNullOrEmpty(outputIntent.RegistryName))
		{
			intent.Set(StringTable5.Lookup(-844107716), PdfObjectFactory.CreateString(outputIntent.RegistryName, intent));
		}
		else
		{
			intent.Remove(StringTable5.Lookup(-844107716));
		}
		if (!string.IsNullOrEmpty(outputIntent.Info))
		{
			intent.Set(StringTable5.Lookup(-845039392), PdfObjectFactory.CreateString(outputIntent.Info, intent));
		}
		else
		{
			intent.Remove(StringTable5.Lookup(-845039392));
		}
	}

	/// <summary>
	/// Opens a resource from the executing assembly, building its name from a fixed prefix plus the
	/// given name.
	/// </summary>
	protected static Stream LoadEmbeddedResource(string name)
	{
		return PlatformHelper.OpenEmbeddedResourceIn(StringTable5.Lookup(-844107575) + name, StringTable5.Lookup(-844178368), Assembly.GetExecutingAssembly());
	}

	/// <summary>
	/// With more than one output intent, keeps the found intent (or the first one when none was
	/// found), reports the others and removes those KeepOutputIntent rejects when changes are
	/// allowed. Intents sharing the kept profile, or whose profile can be redirected to it, stay.
	/// </summary>
	protected void RemoveDuplicateOutputIntents(string clause)
	{
		if (!DocumentAdapter.GetCanvas().GetRootDictionary().Contains(StringTable5.Lookup(-844112592)))
		{
			return;
		}
		IItemList3 intents = DocumentAdapter.GetCanvas().GetRootDictionary()[StringTable5.Lookup(-844112592)].AsArray();
		if (intents.Count() <= 1)
		{
			return;
		}
		// The kept intent must have a profile reference whose stream has a component count; the
		// comparisons below rely on both.
		INamedNodeCollection kept = ((OutputIntentDictionary != null) ? OutputIntentDictionary : intents[0].AsDictionary());
		IFlowNode profile = kept[StringTable5.Lookup(-844112436)].AsReference();
		int components = ((INamedNodeCollection)profile.AsStream())[StringTable5.Lookup(-844883899)].AsNumber().GetInt();
		string subtype = GetOutputSubtype();
		// Walking from the end means RemoveAt only shifts entries that have already been visited.
		for (int num = intents.Count() - 1; num >= 0; num--)
		{
			PdfObject item = intents[num];
			if (!KeepOutputIntent(item, kept, subtype, profile, components, clause) && CanModify())
			{
				intents.RemoveAt(num);
			}
		}
	}

	/// <summary>
	/// Decides whether one intent may stay. The kept one stays; one with the same subtype is
	/// reported and rejected; one without a profile stays; one sharing the profile reference stays.
	/// One whose profile has a different component count is rejected; otherwise it is reported and
	/// pointed at the kept profile.
	/// </summary>
	private bool KeepOutputIntent(PdfObject item, INamedNodeCollection kept, string subtype, IFlowNode profile, int components, string clause)
	{
		INamedNodeCollection intent = item.AsDictionary();
		if (intent == kept)
		{
			return true;
		}
		// A second intent with the target subtype is a duplicate regardless of its profile.
		if (intent.Contains(StringTable5.Lookup(-844883875)))
		{
			string text = intent[StringTable5.Lookup(-844883875)].AsName().GetName();
			if (text == subtype)
			{
				WriteReportEntry(StringTable5.Lookup(-844762103), clause, item.IsReference() ? item.AsReference().GetDepth().ToString() : null, null, string.Format(StringTable5.Lookup(-844107554), text), AnalysisOnly || ShouldDeleteErrors(), null);
				return false;
			}
		}
		if (!intent.Contains(StringTable5.Lookup(-844112436)))
		{
			return true;
		}
		IFlowNode otherProfile = intent[StringTable5.Lookup(-844112436)].AsReference();
		if (otherProfile.Equals(profile))
		{
			return true;
		}
		// Profiles with different component counts cannot be shared, so this intent is rejected
		// instead of repointed.
		if (((INamedNodeCollection)otherProfile.AsStream())[StringTable5.Lookup(-844883899)].AsNumber().GetInt() != components)
		{
			WriteReportEntry(StringTable5.Lookup(-844762103), clause, otherProfile.GetDepth().ToString(), null, StringTable5.Lookup(-844107620), AnalysisOnly || ShouldDeleteErrors(), null);
			return false;
		}
		// Same component count: the entry is always convertable, and in modify mode the intent's
		// profile entry is replaced by the kept reference.
		WriteReportEntry(StringTable5.Lookup(-844762103), clause, otherProfile.GetDepth().ToString(), null, StringTable5.Lookup(-844107417), true, null);
		if (CanModify())
		{
			intent.Set(StringTable5.Lookup(-844112436), profile);
		}
		return true;
	}

	/// <summary>
	/// Flattens every highlight annotation on each page, then rewrites the page contents through a
	/// shared slot that collects image object ids across pages, and reports each page where the
	/// rewriter found images. After the buffer is disposed, each collected id gets a new reference
	/// with a null value, generation 0, in the document container.
	/// </summary>
	protected void FlattenHighlightAnnotations()
	{
		HashSet<int> imageIds = new HashSet<int>();
		using (ContentBuffer2 buffer = new ContentBuffer2())
		{
			ReferenceSlot slot = new ReferenceSlot(!CanModify());
			slot.SetHandle(buffer);
			foreach (Page page in SourceDocument.Pages.EnumeratePages())
			{
				page.Contents.IsBalanced();
				// Highlights are gathered into a separate list first, because flattening changes
				// page.Annotations and it cannot be flattened while being enumerated.
				List<Annotation> list = new List<Annotation>();
				foreach (Annotation annotation in page.Annotations)
				{
					if (annotation is HighlightAnnotation)
					{
						list.Add(annotation);
					}
				}
				foreach (Annotation highlight in list)
				{
					highlight.Flatten();
				}
				PageContentRewriter2 rewriter = new PageContentRewriter2(page, slot);
				rewriter.SetImageIds(imageIds);
				rewriter.RewriteContents();
				page.FreeMemory();
				if (rewriter.GetHasImages())
				{
					WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844115346), page.PageNode.GetDepth().ToString(), page.Number.ToString(), string.Format(StringTable5.Lookup(-844112777), StringTable5.Lookup(-844180493)), true, null);
				}
			}
		}
		// The constructed reference objects are not kept; whatever effect they have comes from
		// their constructor with the container.
		INodeContainer container = SourceDocument.coreDocument.GetCanvas();
		foreach (int imageId in imageIds)
		{
			new IPropertyOwner(container, imageId, 0, new PdfNull());
		}
	}

	/// <summary>
	/// Wraps its result in its own report element. An encrypted document that forbids content
	/// changes produces an unconvertable entry and a false result, but only when changes were
	/// planned; analysis runs always pass.
	/// </summary>
	protected virtual bool CheckEncryptionPermissions()
	{
		ReportWriter.WriteStartElement(StringTable5.Lookup(-844107470));
		bool result = true;
		if (SourceDocument.IsEncrypted)
		{
			DocumentPrivilege documentPrivilege = new DocumentPrivilege(SourceDocument.Permissions);
			if (!documentPrivilege.AllowModifyContents && CanModify())
			{
				WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844115428), SourceDocument.Id.Original, null, string.Format(StringTable5.Lookup(-844107325), StringTable5.Lookup(-844107265)), false, null);
				result = false;
			}
		}
		ReportWriter.WriteEndElement();
		return result;
	}

	protected virtual string GetFormatVersionName(PdfFormat format)
	{
		return string.Empty;
	}

	protected virtual bool ShouldRewriteContent()
	{
		return false;
	}

	/// <summary>
	/// Opens the report root with fixed attributes and child elements, then opens a second element
	/// describing the source file (header version, file name, page count). Both stay open for the
	/// caller to close.
	/// </summary>
	protected void WriteReportHeader()
	{
		ReportWriter.WriteStartElement(StringTable5.Lookup(-844107378));
		ReportWriter.WriteAttributeString(StringTable5.Lookup(-844739806), StringTable5.Lookup(-844107363));
		ReportWriter.WriteAttributeString(StringTable5.Lookup(-844107357), StringTable5.Lookup(-844107341));
		ReportWriter.WriteAttributeString(StringTable5.Lookup(-844739671), GetFormatVersionName(TargetFormat));
		ReportWriter.WriteElementString(StringTable5.Lookup(-844230471), StringTable5.Lookup(-844710732));
		ReportWriter.WriteElementString(StringTable5.Lookup(-844877404), StringTable5.Lookup(-844107198));
		// The timestamp uses the default DateTime format of the current culture.
		ReportWriter.WriteElementString(StringTable5.Lookup(-844720991), DateTime.Now.ToString());
		ReportWriter.WriteStartElement(StringTable5.Lookup(-845006234));
		ReportWriter.WriteAttributeString(StringTable5.Lookup(-844230471), DocumentAdapter.GetHeader().GetVersion().ToString());
		ReportWriter.WriteAttributeString(StringTable5.Lookup(-844739806), GetFileNameOrEmpty());
		ReportWriter.WriteAttributeString(StringTable5.Lookup(-844731467), DocumentAdapter.GetPages().Count().ToString());
	}

	protected string GetFileNameOrEmpty()
	{
		string result = string.Empty;
		if (!string.IsNullOrEmpty(SourceDocument.FileName))
		{
			result = Path.GetFileName(SourceDocument.FileName);
		}
		return result;
	}

	/// <summary>
	/// Closes the two elements WriteReportHeader left open, then flushes or closes the writer.
	/// </summary>
	protected void CloseReportElements()
	{
		ReportWriter.WriteEndElement();
		ReportWriter.WriteEndElement();
		CloseWriter();
	}

	/// <summary>
	/// A writer over a file is closed; any other stream is only flushed, so a caller's stream stays
	/// open for reading.
	/// </summary>
	private void CloseWriter()
	{
		if (!(ReportWriter.BaseStream is FileStream))
		{
			ReportWriter.Flush();
		}
		else
		{
			ReportWriter.Close();
		}
	}

	protected virtual void OnBeforeFinalize()
	{
	}

	/// <summary>
	/// Runs the shared finishing sequence: header, encryption check, marking the document modified
	/// when changes are allowed, and OnBeforeFinalize only when ShouldRewriteContent is true. Every
	/// path closes the two header elements and returns ReportSucceeded.
	/// </summary>
	protected bool WriteReportAndFinish()
	{
		WriteReportHeader();
		// On a failed encryption check the two header elements are closed here, and the document
		// is never marked modified.
		if (!CheckEncryptionPermissions())
		{
			ReportWriter.WriteEndElement();
			ReportWriter.WriteEndElement();
			CloseWriter();
			return ReportSucceeded;
		}
		if (!AnalysisOnly)
		{
			SourceDocument.runtimeState.SetModified(true);
		}
		if (!ShouldRewriteContent())
		{
			CloseReportElements();
			return ReportSucceeded;
		}
		OnBeforeFinalize();
		CloseReportElements();
		return ReportSucceeded;
	}

	/// <summary>
	/// For each page in order, converts form XObjects (depth first), every annotation appearance
	/// and the page contents with ConvertOperators, writing a stream back only if it changed. Batch
	/// processing is ended in finally even if a page throws. Nothing runs in analysis mode.
	/// </summary>
	protected void ProcessPagesContent(Stream profile)
	{
		if (!CanModify())
		{
			return;
		}
		// Shared across all pages, so a form used on several pages is converted only once.
		HashSet<int> processed = new HashSet<int>();
		try
		{
			Document.BeginBatchProcessing();
			for (int i = 1; i <= SourceDocument.Pages.Count; i++)
			{
				Page page = SourceDocument.Pages[i];
				Resources resources = page.Resources;
				// Per page: seeded with the page resources so forms without their own resources do
				// not cause the same dictionary to be entered again.
				HashSet<Resources> visited = new HashSet<Resources>
				{
					resources
				};
				foreach (XForm form in resources.Forms)
				{
					ProcessFormXObject(processed, form, resources, visited, profile);
				}
				foreach (Annotation annotation in page.Annotations)
				{
					foreach (string key in annotation.Appearance.Keys)
					{
						XForm xForm = annotation.Appearance[key];
						// An appearance without its own resources is converted against the page
						// resources.
						ConvertOperators(xForm.Contents, (xForm.HasOwnResources() ? xForm.Resources : resources), profile);
					}
					annotation.ReleaseCache();
				}
				// Updates are suppressed while converting and resumed before writing; the write is
				// also skipped when the contents are read-only.
				page.Contents.SuppressUpdate();
				bool changed = ConvertOperators(page.Contents, resources, profile);
				page.Contents.ResumeUpdate();
				if (changed && !page.Contents.GetReadOnly())
				{
					page.Contents.WriteData();
				}
				page.FreeMemory();
			}
		}
		finally
		{
			Document.EndBatchProcessing();
		}
	}

	/// <summary>
	/// Converts one form after all forms nested in its own resources; forms already in processed
	/// return at once, so shared or cyclic forms are handled only once. A form without its own
	/// resources uses its parent's and does not recurse.
	/// </summary>
	protected virtual void ProcessFormXObject(HashSet<int> processed, XForm form, Resources parentResources, HashSet<Resources> visited, Stream profile)
	{
		// HashSet.Add returns false for an object number already seen, which stops both repeated
		// work and infinite recursion.
		if (!processed.Add(form.SourceObject.GetDepth()))
		{
			return;
		}
		form.Contents.SuppressUpdate();
		bool hasOwnResources = form.SourceObject.AsDictionary().Contains(StringTable5.Lookup(-845047438));
		Resources resources = (hasOwnResources ? form.GetResources() : parentResources);
		// Descends only into resource dictionaries not yet visited, so a resource dictionary
		// reached from several forms is walked once.
		if (hasOwnResources && visited.Add(resources))
		{
			foreach (XForm nested in resources.Forms)
			{
				ProcessFormXObject(processed, nested, resources, visited, profile);
			}
		}
		bool changed = ConvertOperators(form.Contents, resources, profile);
		form.Contents.ResumeUpdate();
		if (changed)
		{
			form.Contents.WriteData();
		}
		form.FreeMemory();
	}

	/// <summary>
	/// Feeds each annotation's normal appearance to ProcessAppearanceContent: one stream directly,
	/// or each stream in a dictionary of states. An exception from one annotation is swallowed so
	/// the remaining annotations are still processed.
	/// </summary>
	protected void ProcessAnnotationAppearances(Page page, int pageNumber, Destination destination)
	{
		if (page.PageNode.GetPageObject().GetAnnots() == null || page.PageNode.GetPageObject().GetAnnots().Count() == 0)
		{
			return;
		}
		foreach (PdfObject item in page.PageNode.GetPageObject().GetAnnots())
		{
			try
			{
				INamedNodeCollection annotation = item.AsDictionary();
				if (annotation == null || !annotation.Contains(StringTable5.Lookup(-844715414)))
				{
					continue;
				}
				INamedNodeCollection appearance = annotation[StringTable5.Lookup(-844715414)].AsDictionary();
				// An absent appearance dictionary or normal entry gives null, and the annotation
				// is skipped.
				PdfObject normal = ((appearance == null || !appearance.Contains(StringTable5.Lookup(-844883899))) ? null : NodeWalker.UnwrapContainer(appearance[StringTable5.Lookup(-844883899)]));
				if (normal != null && (normal.IsStream() || normal.IsDictionary()))
				{
					if (normal.IsStream())
					{
						ProcessAppearanceStream(normal.AsStream(), page, pageNumber, destination);
						continue;
					}
					// State entries that are not streams are skipped.
					INamedNodeCollection states = normal.AsDictionary();
					foreach (string key in states.Keys())
					{
						Appearance stream = states[key].AsStream();
						if (stream != null)
						{
							ProcessAppearanceStream(stream, page, pageNumber, destination);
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
	/// Only appearance streams with their own resources are processed; the operator collection is
	/// disposed after the hook returns.
	/// </summary>
	private void ProcessAppearanceStream(Appearance stream, Page page, int pageNumber, Destination destination)
	{
		PdfObject resourcesObject = ((INamedNodeCollection)stream).Get(StringTable5.Lookup(-845047438));
		IDictionaryMap map = null;
		if (resourcesObject != null)
		{
			map = PdfObjectFactory.WrapDictionary(resourcesObject.AsDictionary());
		}
		if (map != null)
		{
			using (OperatorCollection operatorCollection = new OperatorCollection(stream, (ContentContext2)null))
			{
				ProcessAppearanceContent(page, operatorCollection, Resources.Create(page.OwnerDocument, map), pageNumber, destination);
			}
		}
	}

	/// <summary>
	/// Hook for subclasses; the base does nothing with appearance content.
	/// </summary>
	protected virtual void ProcessAppearanceContent(Page page, OperatorCollection operators, Resources resources, int pageNumber, Destination destination)
	{
	}

	/// <summary>
	/// Works on the entry under one fixed key in the item's dictionary. A name other than two
	/// excluded names is looked up with ImageReader, reported (convertable only when a stream was
	/// found) and, when changes are allowed, replaced by a reference to an embedded copy. A stream
	/// has its flags entry aligned with the symbolic state of the encoding.
	/// </summary>
	protected void ProcessImageXObject(AnnotationItem font, int objectNumber, int pageNumber, Destination destination, string clause)
	{
		if (font == null || !font.GetDictionary().Contains(StringTable5.Lookup(-844877449)))
		{
			return;
		}
		PdfObject fontFile = NodeWalker.UnwrapContainer(font.GetDictionary()[StringTable5.Lookup(-844877449)]);
		if (fontFile.IsName())
		{
			INamedValue fontName = fontFile.AsName();
			// The two excluded names are left untouched and produce no report entry.
			if (fontName.GetName() != StringTable5.Lookup(-845038760) && fontName.GetName() != StringTable5.Lookup(-844158765))
			{
				string name = fontName.GetName();
				using Stream stream = ImageReader.GetInstance().OpenStream(name);
				destination.Report(StringTable5.Lookup(-844762103), clause, objectNumber, pageNumber, string.Format(StringTable5.Lookup(-844107249), DocumentLocator.GetDefault().Describe(font)), stream != null);
				if (CanModify() && stream != null)
				{
					byte[] buffer = new byte[stream.Length];
					stream.Read(buffer, 0, (int)stream.Length);
					Appearance embedded = PdfObjectFactory.CreateStream(font, FilterKind.None, buffer);
					// The descriptor comes from a FontObject, or else from the item cast to
					// CidFont.
					IAnnotationNode descriptor = ((!(font is FontObject fontObject)) ? (font as CidFont).GetDescriptor() : fontObject.GetFontDescriptor());
					embedded.GetStreamData().GetEntryInfo().Add(StringTable5.Lookup(-844737472), PdfObjectFactory.CreateName(StringTable5.Lookup(-845032028)));
					embedded.GetStreamData().GetEntryInfo().Add(StringTable5.Lookup(-845029341), PdfObjectFactory.CreateName(name));
					embedded.GetStreamData().GetEntryInfo().Add(StringTable5.Lookup(-845038644), descriptor.GetFontKind());
					IFlowNode reference = PdfObjectFactory.CreateReference(font, font.GetPageTree().GetNextObjectNumber(), 0, embedded);
					font.GetDictionary().Set(StringTable5.Lookup(-844877449), reference);
				}
			}
		}
		else if (fontFile.IsStream())
		{
			Appearance fontStream = fontFile.AsStream();
			// An absent flags entry counts as 1.
			int flags = ((!((INamedNodeCollection)fontStream).Contains(StringTable5.Lookup(-845031553))) ? 1 : ((INamedNodeCollection)fontStream)[StringTable5.Lookup(-845031553)].AsNumber().GetInt());
			bool isZero = flags == 0;
			UnicodeMap unicodeMap = (UnicodeMap)font.GetTextSettings();
			// Changes only on a mismatch: symbolic encodings get 0 and non-symbolic ones get 1.
			// Flags 0 with a non-symbolic encoding becomes 1, flags 5 with a symbolic one becomes
			// 0, and flags 5 with a non-symbolic one stays as it is.
			if (isZero ^ unicodeMap.GetEncoding().GetDescriptor().IsSymbolic())
			{
				flags = ((!unicodeMap.GetEncoding().GetDescriptor().IsSymbolic()) ? 1 : 0);
				((INamedNodeCollection)fontStream).Set(StringTable5.Lookup(-845031553), PdfObjectFactory.CreateNumber(flags));
			}
		}
	}

	/// <summary>
	/// Reports a font unless its embedded subset already covers every character the handler used.
	/// In modify mode it registers the font's character map, descriptor and font depths with
	/// structureTracker and marks both the shared cleanup state and the handler's state as changed.
	/// </summary>
	protected void EmbedFontIfNeeded(FontHandler fontHandler, int pageNumber, Destination destination, string clause)
	{
		ITextRenderingState font = fontHandler.GetFont();
		FontObject fontObject = font as FontObject;
		// For a CID font, the descendant font is the one checked and registered.
		if (fontObject == null && font is CidFont)
		{
			fontObject = (FontObject)((CidFont)font).GetDescendantFont();
		}
		if (fontObject.GetCharacterMap().GetEmbeddedSubset() != null && fontObject.GetCharacterMap().GetEmbeddedSubset().Covers(fontHandler.GetUsedCharacters()))
		{
			return;
		}
		destination.Report(StringTable5.Lookup(-844762103), clause, fontObject.GetDepth(), pageNumber, string.Format(StringTable5.Lookup(-844115012), DocumentLocator.GetDefault().Describe(font)), true);
		if (CanModify())
		{
			structureTracker.RegisterFont(fontObject.GetCharacterMap().GetDepth(), fontObject.GetFontDescriptor().GetDepth(), fontObject.GetDepth());
			CleanupState.SetChanged(true);
			fontHandler.GetState().SetChanged(true);
		}
	}

	/// <summary>
	/// Despite the name, this delegates to ProcessPagesForKeys to swap fonts on the listed
	/// handlers' pages; nothing happens in analysis mode or for an empty list.
	/// </summary>
	protected void RemoveAnnotationsForPages(Destination destination, List<int> keys)
	{
		if (CanModify() && keys.Count != 0)
		{
			ProcessPagesForKeys(keys, destination);
		}
	}

	/// <summary>
	/// Returns the handler keys whose handler already has an embedded font, the list
	/// ProcessPagesForKeys expects.
	/// </summary>
	protected List<int> GetPagesWithFonts()
	{
		List<int> list = new List<int>();
		foreach (int key in GetPageInfos().Keys)
		{
			if (GetPageInfos()[key].GetEmbeddedFont() != null)
			{
				list.Add(key);
			}
		}
		return list;
	}

	/// <summary>
	/// Gathers the distinct page ids of every listed handler, sorts them ascending and visits each
	/// page once: it replaces fonts in the contents and in each annotation appearance, then frees
	/// page and document memory. Each key must be present in the handlers dictionary, or the lookup
	/// throws.
	/// </summary>
	protected void ProcessPagesForKeys(List<int> keys, Destination destination)
	{
		List<int> pageIds = new List<int>();
		foreach (int key in keys)
		{
			int[] pages = GetPageInfos()[key].GetPageNumbers();
			for (int i = 0; i < pages.Length; i++)
			{
				int pageId = pages[i];
				if (!pageIds.Contains(pageId))
				{
					pageIds.Add(pageId);
				}
			}
		}
		// Sorting plus the duplicate check means each page is opened once and in id order. For
		// handlers on pages {4, 2} and {2, 7}, the pages visited are 2, 4, 7.
		pageIds.Sort();
		foreach (int pageId in pageIds)
		{
			Page page = SourceDocument.Pages.GetPageById(pageId);
			ProcessPageContent(page, keys);
			foreach (Annotation annotation in page.Annotations)
			{
				ReplaceFontsInAnnotation(annotation, keys);
				annotation.ReleaseCache();
			}
			page.FreeMemory();
			if (page.OwnerDocument != null)
			{
				page.OwnerDocument.FreeMemory();
			}
		}
	}

	/// <summary>
	/// Pages with no contents or empty contents are skipped.
	/// </summary>
	protected virtual void ProcessPageContent(Page page, List<int> keys)
	{
		if (page.Contents != null && !page.Contents.IsContentEmpty())
		{
			ContentProcessor3 processor = new ContentProcessor3(page, page.Resources, page.Contents);
			ReplaceFontsInContent(processor, keys);
		}
	}

	/// <summary>
	/// Walks every text element of every layout slot and switches elements whose font depth is in
	/// keys to that handler's embedded font, under the resource name the element's mapper gives for
	/// it. Exactly one form is in edit at a time, and the last one is closed in finally.
	/// </summary>
	private void ReplaceFontsInContent(ContentProcessor3 processor, List<int> keys)
	{
		LayoutSlot[] slots = processor.GetSlots(string.Empty, false);
		CachedForm form = processor.GetForm();
		form.BeginEdit();
		try
		{
			LayoutSlot[] array = slots;
			foreach (LayoutSlot slot in array)
			{
				for (int j = 0; j < slot.Elements.Length; j++)
				{
					TextElement2 element = slot.Elements[j];
					// The position in keys picks which handler's embedded font to use.
					int index = keys.IndexOf(element.GetTextState().GetFont().GetDepth());
					if (index != -1)
					{
						FontObject embeddedFont = GetPageInfos()[keys[index]].GetEmbeddedFont();
						string text = element.FontMapper.GetResourceName(embeddedFont).GetName();
						// When an element belongs to a different form, the current edit is closed
						// before the new form's edit begins.
						if (element.Form != form)
						{
							form.EndEdit();
							form = element.Form;
							form.BeginEdit();
						}
						element.SetFont(embeddedFont, text, false);
						element.Commit();
					}
				}
			}
		}
		finally
		{
			form.EndEdit();
		}
	}

	/// <summary>
	/// Only annotations that have an appearance entry and a normal appearance with its own
	/// resources are processed.
	/// </summary>
	private void ReplaceFontsInAnnotation(Annotation annotation, List<int> keys)
	{
		if (!annotation.GetDictionary().Contains(StringTable5.Lookup(-844715414)) || annotation.NormalAppearance == null || !annotation.NormalAppearance.HasOwnResources())
		{
			return;
		}
		ContentProcessor3 processor = new ContentProcessor3(annotation.NormalAppearance, annotation.NormalAppearance.Contents);
		ReplaceFontsInContent(processor, keys);
	}

	/// <summary>
	/// Runs only when at least one font operation was requested, applying subset, merge and unembed
	/// in that order. Every handler is then rebound to the registry and the tracker's font map,
	/// flushed and reset.
	/// </summary>
	protected void ApplyFontOptions()
	{
		if (CleanupState.IsSubsetRequested() || CleanupState.IsMergeRequested() || CleanupState.IsUnembedRequested())
		{
			if (CleanupState.IsSubsetRequested())
			{
				structureTracker.ApplySubset();
			}
			if (CleanupState.IsMergeRequested())
			{
				structureTracker.ApplyMerge();
			}
			if (CleanupState.IsUnembedRequested())
			{
				structureTracker.ApplyUnembed();
			}
			foreach (int key in GetPageInfos().Keys)
			{
				FontHandler fontHandler = GetPageInfos()[key];
				fontHandler.Rebind(ResourceRegistry, structureTracker.FontMap);
				fontHandler.Flush();
				fontHandler.Reset();
			}
		}
	}

	protected internal bool IsFontEmbeddable(ITextRenderingState font)
	{
		return ActionRunner2.ResolveFontFile(font).IsEmbedded();
	}

	protected internal bool IsFontEmbeddableShq(IFontDescriptor font)
	{
		return ActionRunner2.ResolveFontFile(font).IsEmbedded();
	}

	/// <summary>
	/// A bold CFF font from a PFA or OTF source is wrapped in a new descriptor font, marked,
	/// removed from the font cache and stored back into its handler; any other font is returned
	/// unchanged. resourceIndex is read from the returned font, so it must be an AnnotationItem.
	/// </summary>
	protected internal ITextRenderingState ReplaceWithEmbeddedFont(ITextRenderingState font, Dictionary<int, FontHandler> handlers, out int resourceIndex)
	{
		AnnotationItem item = font as AnnotationItem;
		if (IsConvertibleFont(item))
		{
			FontDescriptorObject descriptorFont = new FontDescriptorObject((IFlowNode)item);
			descriptorFont.LoadDescriptor();
			descriptorFont.GetDictionary().Set(StringTable5.Lookup(-845039016), PdfObjectFactory.CreateName(StringTable5.Lookup(-844715431)));
			descriptorFont.GetFont();
			// Italic fonts are not marked as registered here.
			if (!descriptorFont.IsItalic())
			{
				descriptorFont.MarkRegistered();
			}
			// TryGet overwrites the local font with the cached instance, and that instance is what
			// gets removed; the wrapper is assigned to font afterwards.
			if (font.GetOwner().GetFontManager().GetCache()
				.TryGet(font, out font))
			{
				font.GetOwner().GetFontManager().GetCache()
					.Remove(font);
			}
			// The handler keyed by this depth, if there is one, now holds the wrapper instead of
			// the original font.
			RegisterFontInCache(handlers, descriptorFont);
			font = descriptorFont;
		}
		resourceIndex = ((AnnotationItem)font).GetResourceIndex();
		return font;
	}

	/// <summary>
	/// True only for a bold CFF font whose substitution source is PFA or OTF; a null font fails the
	/// type test and gives false.
	/// </summary>
	private static bool IsConvertibleFont(ITextRenderingState font)
	{
		if (font is CffFont && font.IsBold())
		{
			if (font.GetSubstitution().GetSource().GetFormat() == FontFormat2.PFA)
			{
				return true;
			}
			return font.GetSubstitution().GetSource().GetFormat() == FontFormat2.OTF;
		}
		return false;
	}

	protected internal int GetFontObjectNumber(ITextRenderingState font)
	{
		return ((AnnotationItem)font).GetResourceIndex();
	}

	/// <summary>
	/// Reuses one registry entry per font file name. A font without a file is always replaced or
	/// registered on its own. The first font for a name is registered and recorded. Later fonts
	/// share the recorded reference when they are of the same family, become descriptor fonts bound
	/// to it when both sides allow it, and are otherwise registered separately without changing the
	/// record.
	/// </summary>
	protected ITextRenderingState ResolveFontReference(ITextRenderingState font, Dictionary<int, FontHandler> handlers)
	{
		INamedValue fontFile = font.GetFontFile();
		if (fontFile == null)
		{
			return ReplaceFontInCache(font, handlers, out var _);
		}
		string text = fontFile.GetName();
		if (!FontRecords.ContainsKey(text))
		{
			font = ReplaceFontInCache(font, handlers, out var resourceIndex);
			// The record keeps the replaced font's depth, so handlers must hold an entry under
			// that depth when later fonts with this name arrive.
			FontRecords.Add(text, new FontRecord(resourceIndex, ((AnnotationItem)font).GetDepth()));
		}
		else
		{
			FontRecord record = FontRecords[text];
			ITextRenderingState cached = handlers[record.PageKey].GetFont();
			// Same family: the recorded object is added to the registry for this font instead of a
			// new one, and non-italic fonts are marked registered.
			if (IsSameFontFamily(cached, font))
			{
				IFlowNode reference = GetCatalog().GetObject(record.ResourceIndex, 0);
				ResourceRegistry.Add((AnnotationItem)font, reference);
				if (!font.IsItalic())
				{
					((AnnotationItem)font).MarkRegistered();
				}
			}
			else
			{
				// Only when the recorded font was itself converted to a descriptor font and this
				// one qualifies too.
				if (cached is FontDescriptorObject && IsConvertibleFont(font))
				{
					return CreateDescriptorFont(font, record);
				}
				font = ReplaceFontInCache(font, handlers, out var _);
			}
		}
		return font;
	}

	/// <summary>
	/// Like ReplaceWithEmbeddedFont, wraps the font in a descriptor font, sets the same name entry
	/// and removes the cached instance, but registers it under the recorded object and does not
	/// update any handler.
	/// </summary>
	private ITextRenderingState CreateDescriptorFont(ITextRenderingState font, FontRecord record)
	{
		FontDescriptorObject descriptorFont = new FontDescriptorObject((IFlowNode)font);
		descriptorFont.GetDictionary().Set(StringTable5.Lookup(-845039016), PdfObjectFactory.CreateName(StringTable5.Lookup(-844715431)));
		if (font.GetOwner().GetFontManager().GetCache().TryGet(font, out font))
		{
			font.GetOwner().GetFontManager().GetCache()
				.Remove(font);
		}
		ResourceRegistry.Add((AnnotationItem)descriptorFont, GetCatalog().GetObject(record.ResourceIndex, 0));
		if (!descriptorFont.IsItalic())
		{
			descriptorFont.MarkRegistered();
		}
		return descriptorFont;
	}

	/// <summary>
	/// Runs ReplaceWithEmbeddedFont and, if the font has no usable index (0 or -1), adds it to the
	/// registry, marks it and takes the new registry count as its index. With 4 entries already
	/// registered, the font gets index 5.
	/// </summary>
	protected ITextRenderingState ReplaceFontInCache(ITextRenderingState font, Dictionary<int, FontHandler> handlers, out int resourceIndex)
	{
		font = ReplaceWithEmbeddedFont(font, handlers, out resourceIndex);
		if (resourceIndex == 0 || resourceIndex == -1)
		{
			ResourceRegistry.Add((AnnotationItem)font);
			((AnnotationItem)font).MarkRegistered();
			resourceIndex = ResourceRegistry.GetCount();
		}
		return font;
	}

	/// <summary>
	/// Decides whether two fonts may share a registry entry. Two FontObjects need equal base font
	/// names. A FontObject paired with a descriptor font, in either order, needs the FontObject's
	/// base name to equal one fixed name. Two descriptor fonts, or two CFF fonts, always match. A
	/// FontObject without a base font never matches.
	/// </summary>
	protected bool IsSameFontFamily(ITextRenderingState first, ITextRenderingState second)
	{
		if (first is FontObject)
		{
			if (((FontObject)first).GetBaseFont() == null)
			{
				return false;
			}
			if (second is FontObject)
			{
				if (second.GetBaseFont() != null)
				{
					return first.GetBaseFont().GetName().Equals(second.GetBaseFont().GetName());
				}
				return false;
			}
			if (second is FontDescriptorObject)
			{
				return first.GetBaseFont().GetName().Equals(StringTable5.Lookup(-845038822));
			}
			return false;
		}
		if (second is FontObject)
		{
			if (first is FontDescriptorObject && second.GetBaseFont() != null)
			{
				return second.GetBaseFont().GetName().Equals(StringTable5.Lookup(-845038822));
			}
			return false;
		}
		if (first is FontDescriptorObject && second is FontDescriptorObject)
		{
			return true;
		}
		if (first is CffFont && second is CffFont)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only replaces the font of an existing handler keyed by the font's depth; no handler is
	/// added.
	/// </summary>
	protected void RegisterFontInCache(Dictionary<int, FontHandler> handlers, ITextRenderingState font)
	{
		if (!handlers.ContainsKey(font.GetDepth()))
		{
			return;
		}
		handlers[font.GetDepth()].SetFont(font);
	}

	/// <summary>
	/// Compares each element's string form with the name.
	/// </summary>
	private bool ArrayContainsName(PdfArray2 array, string name)
	{
		for (int i = 0; i < array.Count(); i++)
		{
			if (array[i].ToString() == name)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Callback form used by the parallel pass; it resolves the collected reference to its stream
	/// data and dictionary.
	/// </summary>
	private void ConvertImageStream(PdfObject item)
	{
		IFlowNode reference = item.AsReference();
		ConvertImageStream((reference.GetNext() as ItemWrapper).GetStreamData(), reference.AsDictionary());
	}

	/// <summary>
	/// Re-encodes a stream as DCT when it loads as JPEG 2000: it removes one entry, saves the image
	/// as JPEG, sets an 8-bit depth and the filter, and chooses the color space from whether one
	/// entry is present. If loading or saving fails, the raw bytes are recompressed with
	/// ByteCompressor instead.
	/// </summary>
	protected void ConvertImageStream(IPackageWriter source, INamedNodeCollection dictionary)
	{
		bool useFallback = false;
		// The stream is opened once for this test and again for decoding, so the source must allow
		// being opened repeatedly.
		if (ImageEncoder.CanLoad(source.OpenDataStream(), ImageFilterType.Jpeg2000))
		{
			dictionary.Remove(StringTable5.Lookup(-844159857));
			try
			{
				using ImageEncoder encoder = new ImageEncoder(source.OpenDataStream(), ImageFilterType.Jpeg2000);
				MemoryStream memoryStream = new MemoryStream();
				DctCodec codec = new DctCodec();
				encoder.GetJpeg2000Image().Save(memoryStream, new JpegOptions());
				dictionary.Add(StringTable5.Lookup(-845034253), new PdfNumber(8.0));
				dictionary.Set(StringTable5.Lookup(-845037200), new PdfName(StringTable5.Lookup(-845027334)));
				// With that entry present, the color space is an array of a name and a dictionary
				// of fixed arrays holding three, three, nine and three numbers; otherwise it is a
				// single name.
				if (dictionary.Contains(StringTable5.Lookup(-845036522)))
				{
					IItemList3 colorSpace = new PdfArray2(DocumentAdapter.GetCanvas());
					colorSpace.Append(new PdfName(StringTable5.Lookup(-844163182)));
					INamedNodeCollection calibration = new PdfDictionary(DocumentAdapter.GetCanvas());
					IItemList3 blackPoint = new PdfArray2(DocumentAdapter.GetCanvas());
					blackPoint.Append(new PdfNumber(0.0));
					blackPoint.Append(new PdfNumber(0.0));
					blackPoint.Append(new PdfNumber(0.0));
					calibration.Add(StringTable5.Lookup(-844233734), blackPoint);
					IItemList3 gamma = new PdfArray2(DocumentAdapter.GetCanvas());
					gamma.Append(new PdfNumber(2.2));
					gamma.Append(new PdfNumber(2.2));
					gamma.Append(new PdfNumber(2.2));
					calibration.Add(StringTable5.Lookup(-844868032), gamma);
					IItemList3 matrix = new PdfArray2(DocumentAdapter.GetCanvas());
					matrix.Append(new PdfNumber(0.4361));
					matrix.Append(new PdfNumber(0.2225));
					matrix.Append(new PdfNumber(0.0139));
					matrix.Append(new PdfNumber(0.3851));
					matrix.Append(new PdfNumber(0.7169));
					matrix.Append(new PdfNumber(0.0971));
					matrix.Append(new PdfNumber(0.1431));
					matrix.Append(new PdfNumber(0.0606));
					matrix.Append(new PdfNumber(0.7141));
					calibration.Add(StringTable5.Lookup(-844916127), matrix);
					IItemList3 whitePoint = new PdfArray2(DocumentAdapter.GetCanvas());
					whitePoint.Append(new PdfNumber(0.9505));
					whitePoint.Append(new PdfNumber(1.0));
					whitePoint.Append(new PdfNumber(1.0891));
					calibration.Add(StringTable5.Lookup(-844233952), whitePoint);
					colorSpace.Append(calibration);
					dictionary.Add(StringTable5.Lookup(-845037446), colorSpace);
				}
				else
				{
					dictionary.Add(StringTable5.Lookup(-845037446), new PdfName(StringTable5.Lookup(-844685064)));
				}
				// The JPEG bytes are written with the DCT codec together with the updated
				// dictionary.
				source.WriteData(codec, dictionary, memoryStream);
			}
			catch (ImageSaveException)
			{
				useFallback = true;
			}
		}
		else
		{
			useFallback = true;
		}
		// Also reached when JPEG saving fails partway, after entries above may already have been
		// added to the dictionary.
		if (useFallback)
		{
			byte[] array = new byte[source.OpenEntryStream().Length];
			dictionary.Remove(StringTable5.Lookup(-844159857));
			source.OpenEntryStream().Read(array, 0, System.Convert.ToInt32(source.OpenEntryStream().Length));
			ByteCompressor compressor = new ByteCompressor();
			source.WriteData(compressor, dictionary, new MemoryStream(compressor.Transform(array, null)));
		}
	}

	/// <summary>
	/// Removes and reports each catalog entry in enumeration order, stopping at the first null
	/// entry or the first entry of kind PageCount. It then removes two specific root entries when
	/// they are present (the first only when its value equals one fixed name). Report entries are
	/// written even in analysis mode.
	/// </summary>
	protected virtual void RemoveProhibitedContent()
	{
		foreach (Annotation3 entry in GetCatalog().GetEntries())
		{
			if (entry == null || entry.GetKind() == AnnotationFlags2.PageCount)
			{
				break;
			}
			if (CanModify())
			{
				GetCatalog().RemoveEntry(entry);
			}
			WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844113115), entry.GetObjectNumber().ToString(), null, StringTable5.Lookup(-844107211), true, null);
		}
		// Along with removing this entry, the adapter is set to non-interactive.
		if (GetDocumentRoot().GetDictionary().Contains(StringTable5.Lookup(-844737472)) && GetDocumentRoot().GetDictionary()[StringTable5.Lookup(-844737472)].ToString() == StringTable5.Lookup(-844125570))
		{
			if (CanModify())
			{
				GetDocumentRoot().GetDictionary().Remove(StringTable5.Lookup(-844737472));
				DocumentAdapter.SetInteractive(false);
			}
			WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844113115), null, null, StringTable5.Lookup(-844107062), true, null);
		}
		if (GetDocumentRoot().GetDictionary().Contains(StringTable5.Lookup(-844165437)))
		{
			if (CanModify())
			{
				GetDocumentRoot().GetDictionary().Remove(StringTable5.Lookup(-844165437));
			}
			WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844113115), null, null, StringTable5.Lookup(-844107062), true, null);
		}
	}

	/// <summary>
	/// Scans every object in the page tree for a stream whose filter equals filterName or is an
	/// array containing it, reports each match and, in modify mode, converts it either at once or,
	/// when deferred, afterwards in parallel. Bulk mode is switched off in finally.
	/// </summary>
	protected void CollectMatchingObjects(PageTree pageTree, string filterName)
	{
		ImageCollectionState state = new ImageCollectionState();
		state.Converter = this;
		pageTree.SetBulkMode(true);
		try
		{
			state.CollectedObjects = new List<PdfObject>();
			foreach (Annotation3 entry in pageTree.EnumerateEntries())
			{
				IFlowNode reference;
				try
				{
					// Objects that fail to resolve are skipped rather than stopping the scan.
					reference = pageTree.GetObject(entry.GetObjectNumber(), entry.GetGeneration());
				}
				catch (Exception)
				{
					continue;
				}
				if (reference == null)
				{
					continue;
				}
				INamedNodeCollection dictionary = reference.AsDictionary();
				// Skips non-dictionaries, dictionaries without a filter entry, and filters that
				// match neither as a single value nor as an array element.
				if (dictionary == null || dictionary[StringTable5.Lookup(-845037200)] == null || (!(dictionary[StringTable5.Lookup(-845037200)].ToString() == filterName) && (!(dictionary[StringTable5.Lookup(-845037200)] is PdfArray2 filters) || !ArrayContainsName(filters, filterName))))
				{
					continue;
				}
				if (reference.GetNext().IsStream())
				{
					WriteReportEntry(StringTable5.Lookup(-844762103), null, reference.GetDepth().ToString(), string.Empty, string.Format(StringTable5.Lookup(-844107018), filterName), true, null);
					if (CanModify())
					{
						// In deferred mode only the reference is stored; conversion waits until
						// the scan is finished.
						if (IsDeferred())
						{
							state.CollectedObjects.Add(reference.ToPdfObject());
						}
						else
						{
							ConvertImageStream((reference.GetNext() as ItemWrapper).GetStreamData(), dictionary);
						}
					}
				}
			}
			// Each index converts a different collected object, running through ParallelRunner.For
			// over 0 to Count.
			if (IsDeferred())
			{
				Handler<int> handler = new Handler<int>(state.ProcessCollectedAt);
				ParallelRunner.For(0, state.CollectedObjects.Count, handler);
			}
		}
		finally
		{
			pageTree.SetBulkMode(false);
		}
	}

	/// <summary>
	/// Carries the converter and the collected list into the parallel callback.
	/// </summary>
	private sealed class ImageCollectionState
	{
		public ConverterBase3 Converter;

		public List<PdfObject> CollectedObjects;

		internal void ProcessCollectedAt(int index)
		{
			Converter.ConvertImageStream(CollectedObjects[index]);
		}
	}

	/// <summary>
	/// Stores the writer, document, engine context, error action, format and mode, and creates and
	/// initializes conversion options from them before the OnInitialized hook. Unlike the options
	/// overload, this one leaves IsLowMemoryMode unchanged. It always returns true.
	/// </summary>
	public virtual bool Convert(XmlTextWriter writer, PdfFormat format, Document document, bool analysisOnly, ConvertErrorAction errorAction)
	{
		ReportWriter = writer;
		SourceDocument = document;
		DocumentAdapter = document.coreDocument.GetEngine().GetContext();
		ErrorAction = errorAction;
		TargetFormat = format;
		AnalysisOnly = analysisOnly;
		ConversionOptions = new PdfFormatConversionOptions(format, errorAction);
		ConversionOptions.Initialize(writer, document, analysisOnly);
		OnInitialized(ConversionOptions);
		return true;
	}

	/// <summary>
	/// Takes every setting, including low-memory mode, from an options object the caller already
	/// prepared, and always returns true.
	/// </summary>
	public virtual bool Convert(PdfFormatConversionOptions options)
	{
		ReportWriter = options.GetLogWriter();
		SourceDocument = options.GetDocument();
		DocumentAdapter = options.GetDocument().coreDocument.GetEngine().GetContext();
		ErrorAction = options.ErrorAction;
		TargetFormat = options.Format;
		AnalysisOnly = options.GetAnalysisOnly();
		IsLowMemoryMode = options.IsLowMemoryMode;
		ConversionOptions = options;
		OnInitialized(options);
		return true;
	}

	/// <summary>
	/// Hook called at the end of either Convert overload once all fields are set.
	/// </summary>
	protected virtual void OnInitialized(PdfFormatConversionOptions options)
	{
	}

	/// <summary>
	/// Builds a standalone ICC color space array: the ICC-based name plus a reference to a new
	/// flate stream holding the whole profile, its component count and a name taken from
	/// colorSpace. The count is 3 when colorSpace equals one fixed name and 4 for any other value.
	/// </summary>
	protected static IItemList3 CreateOutputIntentFromStream(string colorSpace, INodeContainer container, Stream profile)
	{
		INumericValue components = ((colorSpace == StringTable5.Lookup(-844685064)) ? ((INumericValue)new PdfNumber(3.0)) : ((INumericValue)new PdfNumber(4.0)));
		// Rewinds first, so the full profile is read however the stream was positioned.
		profile.Seek(0L, SeekOrigin.Begin);
		byte[] array = new byte[profile.Length];
		profile.Read(array, 0, array.Length);
		ICodec2 flateStream = ArrayFactory.Create(FilterKind.Flate);
		IBlockTransform flateEncodeFilter = CipherFactory.Create(FilterKind.Flate);
		PdfDictionary streamDictionary = new PdfDictionary(container);
		IPackageWriter streamSource = new FileStreamSource(flateStream, streamDictionary, new MemoryStream(flateEncodeFilter.Transform(array, new object[0])));
		ItemWrapper wrapper = new ItemWrapper(container, streamSource);
		((INamedNodeCollection)wrapper).Add(StringTable5.Lookup(-844883899), components);
		((INamedNodeCollection)wrapper).Add(StringTable5.Lookup(-844163111), new PdfName(colorSpace));
		IFlowNode reference = new IPropertyOwner(container, container.GetStyle().GetNextObjectNumber(), 0, wrapper);
		PdfArray2 result = new PdfArray2(container);
		((IItemList3)result).Append(new PdfName(MathHelper.GetColorSpaceName(ColorSpaceKind4.ICCBased)));
		((IItemList3)result).Append(reference);
		return result;
	}

	/// <summary>
	/// Turns a bitmap into packed CMYK bytes, four per pixel, with no row padding. It reads three
	/// bytes per pixel in blue, green, red order from the locked rows and scales each channel to
	/// 0..1 for the transform. For a 2x2 bitmap, the output is 16 bytes and pixel (row 1, column 1)
	/// lands at offset (1*2+1)*4 = 12.
	/// </summary>
	private MemoryStream ConvertToCmyk(Bitmap bitmap, IccColorTransform transform)
	{
		byte[] output = new byte[bitmap.Width * bitmap.Height * 4];
		BitmapData bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
		IntPtr scan = bitmapData.Scan0;
		byte[] pixels = new byte[Math.Abs(bitmapData.Stride) * bitmap.Height];
		Marshal.Copy(scan, pixels, 0, pixels.Length);
		double[] rgb = new double[3];
		double[] cmyk = new double[4];
		for (int i = 0; i < bitmap.Height; i++)
		{
			for (int j = 0; j < bitmap.Width; j++)
			{
				// The input offset uses the stride, which includes row padding; the output offset
				// uses the plain width.
				int num = i * bitmapData.Stride + j * 3;
				int num2 = (i * bitmap.Width + j) * 4;
				rgb[0] = (double)(int)pixels[num + 2] / 255.0;
				rgb[1] = (double)(int)pixels[num + 1] / 255.0;
				rgb[2] = (double)(int)pixels[num] / 255.0;
				transform.Transform(rgb, cmyk);
				// Each 0..1 component is scaled to 0..255 and truncated by the byte cast, so 0.999
				// becomes 254.
				output[num2] = (byte)(255.0 * cmyk[0]);
				output[num2 + 1] = (byte)(255.0 * cmyk[1]);
				output[num2 + 2] = (byte)(255.0 * cmyk[2]);
				output[num2 + 3] = (byte)(255.0 * cmyk[3]);
			}
		}
		bitmap.UnlockBits(bitmapData);
		// publiclyVisible: true lets ReplaceWithCmykImage call GetBuffer, which would otherwise
		// throw; the buffer is exactly the output array.
		return new MemoryStream(output, 0, output.Length, writable: true, publiclyVisible: true);
	}

	/// <summary>
	/// Replaces the image stream with flate-compressed CMYK data and sets its filter, size, color
	/// space, bit depth and type entries. An existing decode-related entry is carried over, and a
	/// three-value color array inside it is converted with the same transform.
	/// </summary>
	private void ReplaceWithCmykImage(XImage image, MemoryStream data, IccColorTransform transform)
	{
		Appearance source = image.Source;
		PdfObject decode = ((INamedNodeCollection)image.Source)[StringTable5.Lookup(-845036517)];
		ICodec2 flateStream = ArrayFactory.Create(FilterKind.Flate);
		IBlockTransform flateEncodeFilter = CipherFactory.Create(FilterKind.Flate);
		INamedNodeCollection parameters = new PdfDictionary(source);
		int width = image.Width;
		int height = image.Height;
		// GetBuffer returns the whole array because the stream was created over exactly the output
		// bytes.
		byte[] encoded = flateEncodeFilter.Transform(data.GetBuffer(), new object[] { parameters });
		source.GetStreamData().WriteData(flateStream, parameters, new MemoryStream(encoded));
		((INamedNodeCollection)source).Add(StringTable5.Lookup(-845037200), new PdfName(StringTable5.Lookup(-845027385)));
		((INamedNodeCollection)source).Add(StringTable5.Lookup(-844737428), new PdfNumber(width));
		((INamedNodeCollection)source).Add(StringTable5.Lookup(-844739764), new PdfNumber(height));
		((INamedNodeCollection)source).Add(StringTable5.Lookup(-845037446), new PdfName(StringTable5.Lookup(-844685094)));
		((INamedNodeCollection)source).Add(StringTable5.Lookup(-845034253), new PdfNumber(8.0));
		((INamedNodeCollection)source).Add(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-845082739)));
		((INamedNodeCollection)source).Add(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-845004206)));
		// The entry was read before the stream was rewritten and is added back afterwards.
		if (decode != null)
		{
			((INamedNodeCollection)source).Add(StringTable5.Lookup(-845036517), decode);
			INamedNodeCollection decodeDictionary = decode.AsDictionary();
			if (decodeDictionary != null && decodeDictionary.Contains(StringTable5.Lookup(-844210658)))
			{
				IItemList3 values = decodeDictionary[StringTable5.Lookup(-844210658)].AsArray();
				ConvertColorArray(values, decodeDictionary, transform);
			}
		}
	}

	/// <summary>
	/// Only arrays of exactly three numbers are converted; anything else leaves the target
	/// unchanged. The result replaces the same key with a four-value array.
	/// </summary>
	private void ConvertColorArray(IItemList3 values, INamedNodeCollection target, IccColorTransform transform)
	{
		if (values == null || values.Count() != 3)
		{
			return;
		}
		double[] rgb = new double[values.Count()];
		for (int i = 0; i < values.Count(); i++)
		{
			rgb[i] = values[i].AsNumber().GetDouble();
		}
		double[] cmyk = new double[4];
		transform.Transform(rgb, cmyk);
		IItemList3 converted = PdfObjectFactory.CreateArray(target, 4);
		for (int j = 0; j < cmyk.Length; j++)
		{
			converted.Append(PdfObjectFactory.CreateNumber(cmyk[j]));
		}
		target.Set(StringTable5.Lookup(-844210658), converted);
	}

	/// <summary>
	/// Visits each page's image placements and passes each to ProcessImagePlacement, freeing page
	/// memory afterwards even on error.
	/// </summary>
	protected void ProcessDocumentImages(string filterName, string colorSpace, Stream profile)
	{
		for (int i = 1; i <= SourceDocument.Pages.Count; i++)
		{
			Page page = SourceDocument.Pages[i];
			ImagePlacementAbsorber imagePlacementAbsorber = new ImagePlacementAbsorber();
			// In low-memory mode, page contents are made read-only before absorbing.
			page.Contents.SetReadOnly(IsLowMemoryMode);
			try
			{
				page.Accept(imagePlacementAbsorber);
				foreach (ImagePlacement imagePlacement in imagePlacementAbsorber.ImagePlacements)
				{
					ProcessImagePlacement(filterName, colorSpace, imagePlacement, page, profile);
				}
			}
			catch (ArgumentException)
			{
				// An ArgumentException abandons the rest of this page's placements; later pages
				// are still processed.
				imagePlacementAbsorber.ImagePlacements.Clear();
			}
			finally
			{
				page.FreeMemory();
			}
		}
	}

	/// <summary>
	/// Acts only when the image has a stream object and one of its filters equals filterName.
	/// Inline images are replaced with a JPEG XObject; one fixed color space name sends the image
	/// to the CMYK path; any other value recompresses it as JPEG.
	/// </summary>
	protected virtual void ProcessImagePlacement(string filterName, string colorSpace, ImagePlacement placement, Page page, Stream profile)
	{
		bool found = false;
		if (placement.Image.GetStreamObject() == null)
		{
			return;
		}
		string[] filters = placement.Image.GetFilterNames();
		foreach (string text in filters)
		{
			if (text == filterName)
			{
				found = true;
				break;
			}
		}
		if (found)
		{
			if (placement.IsInline())
			{
				ReplaceInlineImage(placement, page.Resources);
			}
			else if (colorSpace == StringTable5.Lookup(-844685094))
			{
				ConvertImageToCmyk(placement.Image, profile);
			}
			else
			{
				RecompressImage(colorSpace, placement.Image, page);
			}
		}
	}

	/// <summary>
	/// Saves the image, re-encodes it as JPEG (CMYK for one color space name, YCbCr otherwise) and
	/// swaps it into the page resources with color kind 1.
	/// </summary>
	private static void RecompressImage(string colorSpace, XImage image, Page page)
	{
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			image.Save(memoryStream);
			memoryStream.Position = 0L;
			using ImageEncoder encoder = new ImageEncoder(memoryStream, ImageFilterType.Jpeg);
			// This name and the fallback branch both select YCbCr; only the second name selects
			// CMYK.
			if (colorSpace == StringTable5.Lookup(-844685064))
			{
				encoder.GetJpegImage().JpegOptions.ColorType = JpegCompressionColorMode.YCbCr;
			}
			else if (colorSpace == StringTable5.Lookup(-844685094))
			{
				encoder.GetJpegImage().JpegOptions.ColorType = JpegCompressionColorMode.Cmyk;
			}
			else
			{
				encoder.GetJpegImage().JpegOptions.ColorType = JpegCompressionColorMode.YCbCr;
			}
			using MemoryStream converted = new MemoryStream();
			encoder.Save3(converted);
			ReplaceImageInResources(page, image, converted, 1, false);
		}
		finally
		{
			memoryStream.Dispose();
		}
	}

	/// <summary>
	/// Renders the image to a bitmap, converts the pixels through an ICC transform built from the
	/// given profile, and writes the result back into the image's own stream.
	/// </summary>
	private void ConvertImageToCmyk(XImage image, Stream profile)
	{
		using Bitmap bitmap = image.RenderBitmap(System.Drawing.Imaging.ImageFormat.Bmp, 150);
		IccColorTransform transform = new IccColorTransform(null, profile);
		using (MemoryStream converted = ConvertToCmyk(bitmap, transform))
		{
			ReplaceWithCmykImage(image, converted, transform);
		}
	}

	/// <summary>
	/// Replaces the image with the same object number in the first place that has it: patterns
	/// (only when the resources contain a particular entry), then the page's image list, then forms
	/// and their nested forms. Once one place succeeds, the later ones are skipped.
	/// </summary>
	protected static void ReplaceImageInResources(Page page, XImage image, MemoryStream data, byte colorKind, bool replaceOnly)
	{
		bool replaced = false;
		if (page.Resources.GetDictionary().Contains(StringTable5.Lookup(-845087208)) && ReplaceImageInPatterns(page, data, image, colorKind, replaceOnly))
		{
			replaced = true;
		}
		if (!replaced)
		{
			// The image list is 1-based, and the index passed to ImportStream is the position of
			// the match.
			for (int i = 1; i <= page.Resources.Images.Count; i++)
			{
				XImage xImage = page.Resources.Images[i];
				if (image.GetStreamObject().GetDepth() == xImage.GetStreamObject().GetDepth())
				{
					replaced = true;
					page.Resources.Images.ImportStream(i, data, 100, false, ImageFilterType.Jpeg, colorKind, replaceOnly);
					XImageCollection.CopyImageReferences(page.Resources.Images[i].Source, image);
					break;
				}
			}
		}
		if (!replaced && page.Resources.Forms.Count > 0)
		{
			ReplaceImageInForms(data, image, page.Resources.Forms, colorKind, replaceOnly, new Dictionary<int, int>());
		}
	}

	/// <summary>
	/// Re-encodes an inline image as a YCbCr JPEG, adds it as a named image to the content's own
	/// resources or else the page resources, appends drawing operators using the placement matrix
	/// and that name, and removes the inline operator together with its neighbors.
	/// </summary>
	private static void ReplaceInlineImage(ImagePlacement placement, Resources resources)
	{
		XImage image = placement.Image;
		OperatorCollection operatorCollection = placement.Operator.OwnerCollection;
		// The operator may already be gone from its collection; in that case nothing is changed.
		if (!operatorCollection.Contains(placement.Operator))
		{
			return;
		}
		ContentContext2 context = operatorCollection.owner;
		using MemoryStream memoryStream = new MemoryStream();
		image.Save(memoryStream);
		memoryStream.Position = 0L;
		using ImageEncoder encoder = new ImageEncoder(memoryStream, ImageFilterType.Jpeg);
		encoder.GetJpegImage().JpegOptions.ColorType = JpegCompressionColorMode.YCbCr;
		using MemoryStream converted = new MemoryStream();
		encoder.Save3(converted);
		string name = ((context.Resources == null) ? resources : context.Resources).Images.Add(converted);
		// Updates are suppressed around the edit and resumed in finally.
		operatorCollection.SuppressUpdate();
		try
		{
			operatorCollection.Add(new GSave());
			operatorCollection.Add(new ConcatenateMatrix(placement.Matrix));
			operatorCollection.Add(new Do(name));
			operatorCollection.Add(new GRestore());
			// The placement operator must be an ID whose neighbors at Index - 1 and Index + 1 are
			// a BI and an EI; the casts throw otherwise.
			ID imageData = (ID)placement.Operator;
			BI beginImage = (BI)operatorCollection[imageData.Index - 1];
			EI endImage = (EI)operatorCollection[imageData.Index + 1];
			operatorCollection.Delete(new Operator[] { beginImage, imageData, endImage });
		}
		finally
		{
			operatorCollection.ResumeUpdate();
		}
	}

	/// <summary>
	/// Depth-first search through forms for an image with the same object number, replacing the
	/// first match and returning true. Forms with nested forms are recorded in visited, so a form
	/// reachable along several paths or in a cycle is descended into only once.
	/// </summary>
	private static bool ReplaceImageInForms(MemoryStream data, XImage image, XFormCollection forms, byte colorKind, bool replaceOnly, Dictionary<int, int> visited)
	{
		foreach (XForm form in forms)
		{
			if (form.GetResources().Forms.Count > 0 && !visited.ContainsKey(form.SourceObject.GetDepth()))
			{
				visited[form.SourceObject.GetDepth()] = 1;
				if (ReplaceImageInForms(data, image, form.GetResources().Forms, colorKind, replaceOnly, visited))
				{
					return true;
				}
			}
			// The 1-based index counts names in enumeration order, on the assumption that this
			// order matches the positions ImportStream uses.
			int index = 1;
			foreach (string name in form.GetResources().Images.Names)
			{
				if (form.GetResources().Images[name].GetStreamObject().GetDepth() == image.GetStreamObject().GetDepth())
				{
					Resources resources = form.GetResources();
					resources.Images.ImportStream(index, data, 100, false, ImageFilterType.Jpeg, colorKind, replaceOnly);
					XImageCollection.CopyImageReferences(resources.Images[index].Source, image);
					return true;
				}
				index++;
			}
		}
		return false;
	}

	/// <summary>
	/// Looks through each pattern that has resources with an XObject dictionary for an image with
	/// the same object number, imports the new data at its 1-based position and returns true.
	/// References are copied only when not replaceOnly.
	/// </summary>
	private static bool ReplaceImageInPatterns(Page page, MemoryStream data, XImage image, byte colorKind, bool replaceOnly)
	{
		foreach (string name in page.Resources.GetResourceHandle().GetPatterns().Keys())
		{
			IFlowNode reference = page.Resources.GetResourceHandle().GetPatterns().Get(name) as IFlowNode;
			if (reference == null)
			{
				continue;
			}
			INamedNodeCollection pattern = reference.GetNext() as INamedNodeCollection;
			if (pattern == null || !pattern.Contains(StringTable5.Lookup(-845047438)))
			{
				continue;
			}
			INamedNodeCollection patternResources = pattern.Get(StringTable5.Lookup(-845047438)) as INamedNodeCollection;
			if (patternResources == null || !patternResources.Contains(StringTable5.Lookup(-845082739)))
			{
				continue;
			}
			INamedNodeCollection xObjects = patternResources.Get(StringTable5.Lookup(-845082739)) as INamedNodeCollection;
			if (xObjects == null)
			{
				continue;
			}
			XImageCollection xImageCollection = new XImageCollection(page.Resources, xObjects);
			int index = 1;
			foreach (XImage item in xImageCollection)
			{
				if (item.GetStreamObject().GetDepth() == image.GetStreamObject().GetDepth())
				{
					xImageCollection.ImportStream(index, data, 100, false, ImageFilterType.Jpeg, colorKind, replaceOnly);
					if (!replaceOnly)
					{
						XImageCollection.CopyImageReferences(xImageCollection[index].Source, image);
					}
					return true;
				}
				index++;
			}
		}
		return false;
	}

	/// <summary>
	/// For each referenced value of the field, reports the referenced object with its
	/// CountLeadingBelow count as the page, and in delete mode deletes that object and then the
	/// field. In delete mode it also removes colorSpaceName from each resource dictionary and
	/// deletes any dictionary left empty.
	/// </summary>
	protected void ReportColorSpaceUsage(IRuleCollection rules, IFieldNode field, string clause, string colorSpaceName, List<IFlowNode> resourceReferences)
	{
		if (field != null && field.GetNext() != null && field.Values() != null)
		{
			for (int i = 0; i < field.Values().Length; i++)
			{
				if (field.Values()[i].GetNode().AsReference() != null)
				{
					Annotation3 entry = field.Values()[i].GetNode().AsReference().GetOwner2();
					int objectNumber = entry.GetObjectNumber();
					// For example, object 10 against rule depths [3, 7, 12] is reported with 2.
					int count = CountLeadingBelow(objectNumber, rules);
					WriteReportEntry(StringTable5.Lookup(-844762103), clause, objectNumber.ToString(), count.ToString(), string.Format(StringTable5.Lookup(-844110788), colorSpaceName, StringTable5.Lookup(-845039371)), AnalysisOnly || ShouldDeleteErrors(), null);
					if (ShouldDeleteErrors())
					{
						GetCatalog().Delete(entry);
					}
				}
			}
			if (ShouldDeleteErrors())
			{
				GetCatalog().Delete((IFlowNode)field);
			}
		}
		if (!ShouldDeleteErrors())
		{
			return;
		}
		// Runs even when the field is null, as long as errors are to be deleted.
		foreach (IFlowNode reference in resourceReferences)
		{
			INamedNodeCollection dictionary = reference.AsDictionary();
			dictionary.Remove(colorSpaceName);
			if (dictionary.Keys().Count == 0)
			{
				GetCatalog().Delete(reference);
			}
		}
	}

	/// <summary>
	/// Adds a schema when one property is absent, then renames every key that starts with one
	/// prefix by replacing one substring with another, reporting each key with an entry type
	/// different from the others. Renaming happens only in modify mode.
	/// </summary>
	protected void FixXmpMetadata(XmpMetadata metadata, string clause, string objectId)
	{
		if (CanModify() && metadata.GetProperty(StringTable5.Lookup(-844942692)) == null)
		{
			metadata.AddSchema(StringTable5.Lookup(-844942692), StringTable5.Lookup(-844224599));
		}
		string current;
		foreach (string item in metadata.Keys)
		{
			current = item;
			if (!current.StartsWith(StringTable5.Lookup(-844107108)))
			{
				continue;
			}
			if (CanModify())
			{
				XmpValue xmpValue = metadata[current];
				metadata.Remove(current);
				metadata.Add(current.Replace(StringTable5.Lookup(-844107103), StringTable5.Lookup(-844942692)), xmpValue);
			}
			WriteReportEntry(StringTable5.Lookup(-844762083), clause, objectId, null, StringTable5.Lookup(-844107081), true, null);
		}
	}

	/// <summary>
	/// Checks an annotation's flags entry. An absent entry is added as 4. An existing value must
	/// have bit 4 set and bits 1, 2 and 32 clear. Text annotations must also have both NoZoom and
	/// NoRotate set. Each case is reported and only changed in modify mode.
	/// </summary>
	protected void FixAnnotationFlags(Annotation annotation, int pageNumber)
	{
		string text = annotation.GetReference().GetDepth().ToString();
		string page = pageNumber.ToString();
		if (!annotation.GetDictionary().Contains(StringTable5.Lookup(-844882035)))
		{
			WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844106899), text, page, StringTable5.Lookup(-844106893), true, null);
			if (CanModify())
			{
				annotation.GetDictionary().Add(StringTable5.Lookup(-844882035), PdfObjectFactory.CreateNumber(4));
			}
		}
		else
		{
			int num = (int)annotation.Flags;
			// For example, 3 fails because bit 4 is clear, 6 fails because bit 2 is set, and 4
			// passes.
			if ((num & 4) != 4 || (num & 2) == 2 || (num & 1) == 1 || (num & 0x20) == 32)
			{
				WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844106899), text, page, StringTable5.Lookup(-844106978), true, null);
				if (CanModify())
				{
					// Sets bit 4 and clears bits 1, 2 and 32, since -36 is the complement of 35.
					// Flags 35 become (35 | 4) & -36 = 4.
					num = (num | 4) & -36;
					annotation.GetDictionary().Set(StringTable5.Lookup(-844882035), PdfObjectFactory.CreateNumber(num));
				}
			}
		}
		// The value is read again from annotation.Flags, which, depending on how that property
		// reads the dictionary, may not reflect a write just made above.
		if (annotation.AnnotationType == AnnotationType.Text && (annotation.Flags & (AnnotationFlags.NoZoom | AnnotationFlags.NoRotate)) != (AnnotationFlags.NoZoom | AnnotationFlags.NoRotate))
		{
			WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844106899), text, page, StringTable5.Lookup(-844106868), true, null);
			if (CanModify())
			{
				int flags = (int)(annotation.Flags | AnnotationFlags.NoZoom | AnnotationFlags.NoRotate);
				annotation.GetDictionary().Set(StringTable5.Lookup(-844882035), PdfObjectFactory.CreateNumber(flags));
			}
		}
	}
}
