/*
 * Declares option contracts for conversion and loading, a progress-listener contract, and the step
 * sequences of several conversion pipelines, each written as an explicit enumerator state machine.
 * Every iterator class implements both the enumerable and enumerator interfaces, keeping its
 * position in an integer state field. MoveNext sets the state to -1 while it works, assigns the
 * next object to current, stores the state to resume from and returns true, or returns false once
 * the sequence ends. Steps that depend on configuration call the owning converter's GetSettings
 * only when MoveNext reaches them, so settings are read lazily. The two archive iterators instead
 * walk a library enumerator and copy each entry into a rewound memory stream paired with its name.
 */
namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Extending IConvertOptions means any implementer is also usable wherever the general
    /// convert-options contract is expected.
    /// </summary>
    public interface IPageOrientationConvertOptions : GalnoRas.Conversion.Options.Convert.IConvertOptions
    {
        GalnoRas.Conversion.Options.Convert.PageOrientation PageOrientation { get; set; }
    }
    public interface IPageRangedConvertOptions : GalnoRas.Conversion.Options.Convert.IConvertOptions
    {
        /// <summary>
        /// A mutable List&lt;int&gt; of selected pages; the contract sets no ordering, uniqueness
        /// or bounds, so any such rule belongs to whatever code reads the list.
        /// </summary>
        System.Collections.Generic.List<int> Pages { get; set; }
    }
    /// <summary>
    /// Carries a PageSize value alongside explicit float width and height; the contract does not
    /// say which one wins when both are set, nor what unit the floats use.
    /// </summary>
    public interface IPageSizeConvertOptions : GalnoRas.Conversion.Options.Convert.IConvertOptions
    {
        GalnoRas.Conversion.Options.Convert.PageSize PageSize { get; set; }
        float PageWidth { get; set; }
        float PageHeight { get; set; }
    }
    /// <summary>
    /// As plain settable ints, PageNumber and PagesCount can hold zero or negative values unless an
    /// implementer or consumer checks them.
    /// </summary>
    public interface IPagedConvertOptions : GalnoRas.Conversion.Options.Convert.IConvertOptions
    {
        int PageNumber { get; set; }
        int PagesCount { get; set; }
    }
    /// <summary>
    /// Unlike the other convert contracts in this namespace, this one does not extend
    /// IConvertOptions, so types outside that hierarchy can implement it.
    /// </summary>
    public interface IPdfRecognitionModeOptions
    {
        GalnoRas.Conversion.Options.Convert.PdfRecognitionMode PdfRecognitionMode { get; set; }
    }
    /// <summary>
    /// Exposes one settable WatermarkOptions value for converters that stamp a watermark.
    /// </summary>
    public interface IWatermarkedConvertOptions : GalnoRas.Conversion.Options.Convert.IConvertOptions
    {
        GalnoRas.Conversion.Options.Convert.WatermarkOptions Watermark { get; set; }
    }
}

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// None of the load-side contracts in this namespace extend a base interface, so a load-options
    /// type can pick any combination of them.
    /// </summary>
    public interface IFontSubstituteLoadOptions
    {
        string DefaultFont { get; set; }
        /// <summary>
        /// An IList of FontSubstitute entries, kept separate from DefaultFont; the contract does
        /// not define how the two interact.
        /// </summary>
        System.Collections.Generic.IList<GalnoRas.Conversion.Contracts.FontSubstitute> FontSubstitutes { get; set; }
    }
    /// <summary>
    /// Two independent flags, so built-in and custom document properties can be cleared separately
    /// or together.
    /// </summary>
    public interface IMetadataLoadOptions
    {
        bool ClearBuiltInDocumentProperties { get; set; }
        bool ClearCustomDocumentProperties { get; set; }
    }
    public interface IPageNumberingLoadOptions
    {
        bool PageNumbering { get; set; }
    }
    /// <summary>
    /// Pairs a skip flag with a list of resource strings; the contract alone does not define how
    /// the flag and the list combine.
    /// </summary>
    public interface IResourceLoadingOptions
    {
        bool SkipExternalResources { get; set; }
        System.Collections.Generic.IList<string> WhitelistedResources { get; set; }
    }
}

namespace GalnoRas.Conversion.Reporting
{
    /// <summary>
    /// Progress receives a byte, so any reported value is limited to 0 through 255.
    /// </summary>
    public interface IConverterListener
    {
        void Started();
        void Progress(byte current);
        void Completed();
    }
}

internal sealed partial class PdfWordConverter : ConversionPipeline2
{
    private sealed partial class ShapeListIterator : System.Collections.Generic.IEnumerable<ConversionStep>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionStep>, System.IDisposable, System.Collections.IEnumerator
    {
        /// <summary>
        /// DebuggerHidden keeps the debugger from stepping into this constructor.
        /// </summary>
        [System.Diagnostics.DebuggerHiddenAttribute]
        public ShapeListIterator(int initialState)
        {
            // initialState selects the starting position; 0 is the first step, and any value
            // without a matching case makes MoveNext return false at once.
            state = initialState;
            // Records the id of the managed thread that constructed the instance.
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields a PdfSanitizer and then a PageRangeFilter, in that order, then reports the end.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            // The owning converter is read once per call; only the PageRangeFilter step uses it.
            PdfWordConverter owner = parent;
            switch (step)
            {
                // Any unlisted state, including -1 after completion or after a failure, ends
                // enumeration with no side effects.
                default:
                return false;
                case 0:
                // State is -1 while the item is built, so if the constructor throws, the next call
                // lands in the default case and ends enumeration.
                state = -1;
                current = new PdfSanitizer();
                // Storing 1 makes the next call resume at the second step.
                state = 1;
                return true;
                case 1:
                state = -1;
                // GetSettings runs here, when the second item is requested, not when enumeration
                // begins.
                current = new PageRangeFilter(owner.GetSettings());
                state = 2;
                return true;
                case 2:
                // Setting -1 after the last item means every later call also returns false.
                state = -1;
                return false;
            }
        }
    }
    private sealed partial class ShapeTextIterator : System.Collections.Generic.IEnumerable<ContentSegment>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ContentSegment>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public ShapeTextIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields a single SettingsHolder2 built from the owner's settings, then ends.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            PdfWordConverter owner = parent;
            switch (step)
            {
                case 0:
                state = -1;
                current = new SettingsHolder2(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                return false;
            }
            // States other than 0 and 1 fall out of the switch and end enumeration.
            return false;
        }
    }
}
internal sealed partial class ImageAndPdlConverter : ConversionPipeline2
{
    private sealed partial class TableElementIterator : System.Collections.Generic.IEnumerable<ConversionHandler>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionHandler>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public TableElementIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields thirteen handlers in a fixed order. Trace: the first call, in state 0, yields
        /// PagedImageConverter and stores 1; the thirteenth call, in state 12, yields
        /// EncryptionConverter and stores 13; the fourteenth call sets -1 and returns false.
        /// Reordering cases changes the order consumers see.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            ImageAndPdlConverter owner = parent;
            switch (step)
            {
                default:
                return false;
                case 0:
                state = -1;
                // Only this step and the next receive the owner's settings; each calls GetSettings
                // separately when reached.
                current = new PagedImageConverter(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new PageRangeFilter(owner.GetSettings());
                state = 2;
                return true;
                case 2:
                state = -1;
                // The remaining eleven handlers are created with no arguments.
                current = new ConversionRouter();
                state = 3;
                return true;
                case 3:
                state = -1;
                // This handler, PdfPageLayoutAdjuster and PdfInfoCopier appear in this sequence
                // but not in ImageAndVectorConverter's otherwise matching handler list.
                current = new PageNumberingPostProcessor();
                state = 4;
                return true;
                case 4:
                state = -1;
                current = new PdfPageLayoutAdjuster();
                state = 5;
                return true;
                case 5:
                state = -1;
                current = new WatermarkStamper();
                state = 6;
                return true;
                case 6:
                state = -1;
                current = new ZoomConverter();
                state = 7;
                return true;
                case 7:
                state = -1;
                current = new GrayscaleProcessor();
                state = 8;
                return true;
                case 8:
                state = -1;
                current = new RotationHandlers();
                state = 9;
                return true;
                case 9:
                state = -1;
                current = new PdfOptimizer();
                state = 10;
                return true;
                case 10:
                state = -1;
                current = new Divider();
                state = 11;
                return true;
                case 11:
                state = -1;
                current = new PdfInfoCopier();
                state = 12;
                return true;
                case 12:
                state = -1;
                current = new EncryptionConverter();
                state = 13;
                return true;
                case 13:
                // Set to -1 so any further call hits the default case.
                state = -1;
                return false;
            }
        }
    }
    private sealed partial class TableTextIterator : System.Collections.Generic.IEnumerable<ContentSegment>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ContentSegment>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public TableTextIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields one ConversionContext built from the owner's settings, then ends.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            ImageAndPdlConverter owner = parent;
            switch (step)
            {
                case 0:
                state = -1;
                current = new ConversionContext(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                return false;
            }
            // Any state other than 0 or 1 falls through to return false.
            return false;
        }
    }
    private sealed partial class TableBlockIterator : System.Collections.Generic.IEnumerable<ConversionStep>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionStep>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public TableBlockIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields four steps in order: image passthrough, OCR, vectorization, then EmptySettings.
        /// ImageAndVectorConverter's ImageSourceEnumerable yields the same sequence.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            ImageAndPdlConverter owner = parent;
            switch (step)
            {
                default:
                return false;
                case 0:
                state = -1;
                // Each of the first three steps gets the owner's settings through its own
                // GetSettings call.
                current = new ImagePassthroughConverter(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new OcrImageConverter(owner.GetSettings());
                state = 2;
                return true;
                case 2:
                state = -1;
                current = new ImageVectorizationConverter(owner.GetSettings());
                state = 3;
                return true;
                case 3:
                state = -1;
                // The closing EmptySettings step takes no arguments.
                current = new EmptySettings();
                state = 4;
                return true;
                case 4:
                state = -1;
                return false;
            }
        }
    }
}
internal sealed partial class IsoArchiveDocument : LoadedDocument<Aspose.Zip.Iso.IsoArchive>, IArchiveDocument, IDocumentSource, IDocument, System.IDisposable, IDisposableDocument, IDocumentLoader
{
    private sealed partial class IsoEntryStreamIterator : System.Collections.Generic.IEnumerable<ArchiveEntry2>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ArchiveEntry2>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public IsoEntryStreamIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Produces one named memory stream per ISO archive entry, walking the archive's Entries
        /// enumerator across calls.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            // Stays false only if an exception escapes the try block; the finally block then
            // disposes the iterator.
            bool finished = false;
            try
            {
                int step = state;
                IsoArchiveDocument owner = parent;
                switch (step)
                {
                    // The first call fetches the archive through GetDocument and opens an
                    // enumerator over its entries.
                    case 0:
                    state = -1;
                    enumerator = owner.GetDocument().Entries.GetEnumerator();
                    // State -3 marks the phase in which the entries enumerator is open.
                    state = -3;
                    break;
                    // Resuming after a yielded entry: go back to -3 and advance the same
                    // enumerator.
                    case 1:
                    state = -3;
                    break;
                    // Any other state ends enumeration; finished is set first so the finally block
                    // does not dispose.
                    default:
                    finished = true;
                    return false;
                }
                if (((System.Collections.IEnumerator)enumerator).MoveNext())
                {
                    Aspose.Zip.Iso.IsoEntry entry = enumerator.Current;
                    // Each entry is extracted in full into its own MemoryStream, so memory use
                    // grows with the size of the entry.
                    System.IO.MemoryStream stream = new System.IO.MemoryStream();
                    entry.Extract(stream);
                    // Writing leaves the position after the last byte written; rewinding to 0 lets
                    // a reader start at the first byte.
                    stream.Seek(0L, System.IO.SeekOrigin.Begin);
                    // Pairs the entry's name with its extracted content.
                    current = new NamedStream2(entry.Name, stream);
                    // State 1 tells the next call to continue the entries loop.
                    state = 1;
                    finished = true;
                    return true;
                }
                // Once the entries are exhausted, the enumerator is released and its field cleared
                // before returning false.
                DisposeEnumerator();
                enumerator = null;
                finished = true;
                return false;
            }
            finally
            {
                // A thrown exception leaves finished false, so the iterator disposes itself before
                // the exception propagates.
                if (!finished)
                {
                    ((System.IDisposable)this).Dispose();
                }
            }
        }
    }
}
internal sealed partial class CompressionConverter5 : ConversionPipeline2
{
    private sealed partial class EmptyElementIterator : System.Collections.Generic.IEnumerable<ConversionHandler>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionHandler>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public EmptyElementIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields nothing: the first call, in state 0, moves to -1 and returns false, and every
        /// later call also returns false.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            if (step != 0)
            {
                return false;
            }
            state = -1;
            return false;
        }
    }
    private sealed partial class EmptyTextIterator : System.Collections.Generic.IEnumerable<ContentSegment>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ContentSegment>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public EmptyTextIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Same empty sequence as the element iterator above, for content segments.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            if (step != 0)
            {
                return false;
            }
            state = -1;
            return false;
        }
    }
    private sealed partial class EmptyBlockIterator : System.Collections.Generic.IEnumerable<ConversionStep>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionStep>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public EmptyBlockIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Same empty sequence, for conversion steps.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            if (step != 0)
            {
                return false;
            }
            state = -1;
            return false;
        }
    }
}
internal static partial class ConverterSettingsSource
{
    private sealed partial class ConverterSettingsIterator : System.Collections.Generic.IEnumerable<ConversionHandler>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionHandler>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public ConverterSettingsIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields seven handlers: image adjustment, grayscale, rotation, paged image conversion,
        /// watermark, resize and export settings. The containing class is static, so the paged
        /// image converter receives this iterator's settings field instead of a parent's settings.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            switch (state)
            {
                default:
                return false;
                case 0:
                state = -1;
                current = new ImageAdjustmentProcessor();
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new GrayscaleProcessor();
                state = 2;
                return true;
                case 2:
                state = -1;
                current = new RotationHandlers();
                state = 3;
                return true;
                case 3:
                state = -1;
                // The only step here that takes settings; it uses the value held by the iterator.
                current = new PagedImageConverter(settings);
                state = 4;
                return true;
                case 4:
                state = -1;
                // FooterSequences' element iterator yields the same handlers as this iterator,
                // without this WatermarkProcessor step.
                current = new WatermarkProcessor();
                state = 5;
                return true;
                case 5:
                state = -1;
                current = new ImageResizer();
                state = 6;
                return true;
                case 6:
                state = -1;
                current = new ExportSettings();
                state = 7;
                return true;
                case 7:
                state = -1;
                return false;
            }
        }
    }
}
internal sealed partial class DiagramSpreadsheetConverter : ConversionPipeline2
{
    private sealed partial class DiagramOperationEnumerator : System.Collections.Generic.IEnumerable<ConversionStep>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionStep>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public DiagramOperationEnumerator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields a single PageRangeFilter using the owner's settings, then ends.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            DiagramSpreadsheetConverter owner = parent;
            switch (step)
            {
                case 0:
                state = -1;
                current = new PageRangeFilter(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                return false;
            }
            // Any state other than 0 or 1 ends enumeration.
            return false;
        }
    }
    private sealed partial class DiagramOptionSetEnumerator : System.Collections.Generic.IEnumerable<ContentSegment>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ContentSegment>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public DiagramOptionSetEnumerator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields one SettingsHolder6 built from the owner's settings, then ends.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            DiagramSpreadsheetConverter owner = parent;
            switch (step)
            {
                case 0:
                state = -1;
                current = new SettingsHolder6(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                return false;
            }
            return false;
        }
    }
}
internal sealed partial class CompressionWebConverter : ConversionPipeline2
{
    private sealed partial class CompressionSettingEnumerator : System.Collections.Generic.IEnumerable<ConversionHandler>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionHandler>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public CompressionSettingEnumerator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// This converter yields no handlers; the first call goes from 0 to -1 and returns false.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            if (step != 0)
            {
                return false;
            }
            state = -1;
            return false;
        }
    }
    private sealed partial class CompressionOptionSetEnumerator : System.Collections.Generic.IEnumerable<ContentSegment>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ContentSegment>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public CompressionOptionSetEnumerator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// No content segments are yielded either.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            if (step != 0)
            {
                return false;
            }
            state = -1;
            return false;
        }
    }
    private sealed partial class CompressionOperationEnumerator : System.Collections.Generic.IEnumerable<ConversionStep>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionStep>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public CompressionOperationEnumerator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// No conversion steps are yielded; all three sequences of this converter are empty.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            if (step != 0)
            {
                return false;
            }
            state = -1;
            return false;
        }
    }
}
internal sealed partial class ImageSequences : ConversionPipeline2
{
    private sealed partial class ImageElementIterator : System.Collections.Generic.IEnumerable<ConversionHandler>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionHandler>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public ImageElementIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields a WatermarkConverter and then a PageSizeOptionHandler; neither takes settings, so
        /// the parent is never read.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            switch (state)
            {
                default:
                return false;
                case 0:
                state = -1;
                current = new WatermarkConverter();
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new PageSizeOptionHandler();
                state = 2;
                return true;
                case 2:
                state = -1;
                return false;
            }
        }
    }
    private sealed partial class ImageTextIterator : System.Collections.Generic.IEnumerable<ContentSegment>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ContentSegment>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public ImageTextIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Empty: the first call moves from 0 to -1 and returns false.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            if (step != 0)
            {
                return false;
            }
            state = -1;
            return false;
        }
    }
    private sealed partial class ImageBlockIterator : System.Collections.Generic.IEnumerable<ConversionStep>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionStep>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public ImageBlockIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields the same two steps as PdfWordConverter's ShapeListIterator: a PdfSanitizer, then
        /// a PageRangeFilter built from the owner's settings.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            ImageSequences owner = parent;
            switch (step)
            {
                default:
                return false;
                case 0:
                state = -1;
                current = new PdfSanitizer();
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new PageRangeFilter(owner.GetSettings());
                state = 2;
                return true;
                case 2:
                state = -1;
                return false;
            }
        }
    }
}
internal sealed partial class HeaderSequences : ConversionPipeline2
{
    private sealed partial class HeaderBlockIterator : System.Collections.Generic.IEnumerable<ConversionStep>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionStep>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public HeaderBlockIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields a ConverterDispatcher and then a PageRangeFilter, each calling GetSettings when
        /// its step is reached.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            HeaderSequences owner = parent;
            switch (step)
            {
                default:
                return false;
                case 0:
                state = -1;
                current = new ConverterDispatcher(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new PageRangeFilter(owner.GetSettings());
                state = 2;
                return true;
                case 2:
                state = -1;
                return false;
            }
        }
    }
    private sealed partial class HeaderTextIterator : System.Collections.Generic.IEnumerable<ContentSegment>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ContentSegment>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public HeaderTextIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Empty content-segment sequence for header conversions.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            if (step != 0)
            {
                return false;
            }
            state = -1;
            return false;
        }
    }
}
internal sealed partial class FooterSequences : ConversionPipeline2
{
    private sealed partial class FooterElementIterator : System.Collections.Generic.IEnumerable<ConversionHandler>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionHandler>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public FooterElementIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields six handlers in order: image adjustment, grayscale, rotation, paged image
        /// conversion, resize and export settings; only the fourth takes settings.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            FooterSequences owner = parent;
            switch (step)
            {
                default:
                return false;
                case 0:
                state = -1;
                current = new ImageAdjustmentProcessor();
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new GrayscaleProcessor();
                state = 2;
                return true;
                case 2:
                state = -1;
                current = new RotationHandlers();
                state = 3;
                return true;
                case 3:
                state = -1;
                current = new PagedImageConverter(owner.GetSettings());
                state = 4;
                return true;
                case 4:
                state = -1;
                current = new ImageResizer();
                state = 5;
                return true;
                case 5:
                state = -1;
                current = new ExportSettings();
                state = 6;
                return true;
                case 6:
                state = -1;
                return false;
            }
        }
    }
    private sealed partial class FooterTextIterator : System.Collections.Generic.IEnumerable<ContentSegment>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ContentSegment>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public FooterTextIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields an ImagePdfStep and then an ImageConversionHandler, each with its own GetSettings
        /// call.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            FooterSequences owner = parent;
            switch (step)
            {
                default:
                return false;
                case 0:
                state = -1;
                current = new ImagePdfStep(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new ImageConversionHandler(owner.GetSettings());
                state = 2;
                return true;
                case 2:
                state = -1;
                return false;
            }
        }
    }
    private sealed partial class FooterBlockIterator : System.Collections.Generic.IEnumerable<ConversionStep>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionStep>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public FooterBlockIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields five steps: TIFF resolution defaults, word-processing load processing, page-range
        /// filtering, comment stripping and a second watermark processor; only the PageRangeFilter
        /// takes settings.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            FooterSequences owner = parent;
            switch (step)
            {
                default:
                return false;
                case 0:
                state = -1;
                current = new TiffResolutionDefaults();
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new WordProcessingLoadProcessor();
                state = 2;
                return true;
                case 2:
                state = -1;
                current = new PageRangeFilter(owner.GetSettings());
                state = 3;
                return true;
                case 3:
                state = -1;
                current = new CommentStripper();
                state = 4;
                return true;
                case 4:
                state = -1;
                current = new WatermarkProcessor2();
                state = 5;
                return true;
                case 5:
                state = -1;
                return false;
            }
        }
    }
}
internal sealed partial class PdfAttachmentExporter : PdfSourceDocument, IDocumentLoader2, IArchiveDocument
{
    private sealed partial class PdfAttachmentIterator : System.Collections.Generic.IEnumerable<ArchiveEntry2>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ArchiveEntry2>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public PdfAttachmentIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Produces one named memory stream per file embedded in the PDF, walking the EmbeddedFiles
        /// collection across calls.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            // Stays false only when an exception escapes, which makes the finally block dispose
            // the iterator.
            bool finished = false;
            try
            {
                int step = state;
                PdfAttachmentExporter owner = parent;
                switch (step)
                {
                    case 0:
                    {
                        state = -1;
                        // The first call reads the embedded-file collection from the loaded
                        // document and opens its enumerator.
                        DraneZo.EmbeddedFileCollection files = owner.GetDocument().EmbeddedFiles;
                        enumerator = files.GetEnumerator();
                        // State -3 marks the phase in which the embedded-files enumerator is open.
                        state = -3;
                        break;
                    }
                    // Resuming after a yielded file: go back to -3 and advance.
                    case 1:
                    state = -3;
                    break;
                    default:
                    finished = true;
                    return false;
                }
                // Advances through the non-generic interface; false means every embedded file has
                // been produced.
                if (((System.Collections.IEnumerator)enumerator).MoveNext())
                {
                    DraneZo.FileSpecification file = enumerator.Current;
                    // File contents are copied into a MemoryStream, so each attachment is held
                    // fully in memory.
                    System.IO.MemoryStream stream = StreamUtilities.ToMemoryStream(file.Contents);
                    // Rewinding guarantees the consumer reads from the first byte, whatever
                    // position the copy left.
                    stream.Seek(0L, System.IO.SeekOrigin.Begin);
                    current = new NamedStream2(file.Name, stream);
                    // State 1 makes the next call continue the loop.
                    state = 1;
                    finished = true;
                    return true;
                }
                // Releases the enumerator and clears its field once the collection is exhausted.
                DisposeEnumerator();
                enumerator = null;
                finished = true;
                return false;
            }
            finally
            {
                // A thrown exception leaves finished false, so the iterator disposes itself before
                // the exception propagates.
                if (!finished)
                {
                    ((System.IDisposable)this).Dispose();
                }
            }
        }
    }
}
internal sealed partial class ImageAndVectorConverter : ConversionPipeline2
{
    private sealed partial class ImageOptionEnumerable : System.Collections.Generic.IEnumerable<ConversionHandler>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionHandler>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public ImageOptionEnumerable(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields ten handlers, from PagedImageConverter through EncryptionConverter; after the
        /// first call returns the paged image converter in state 0, the tenth call returns
        /// EncryptionConverter and the eleventh returns false.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            ImageAndVectorConverter owner = parent;
            switch (step)
            {
                default:
                return false;
                case 0:
                state = -1;
                current = new PagedImageConverter(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new PageRangeFilter(owner.GetSettings());
                state = 2;
                return true;
                case 2:
                state = -1;
                current = new ConversionRouter();
                state = 3;
                return true;
                case 3:
                state = -1;
                current = new WatermarkStamper();
                state = 4;
                return true;
                case 4:
                state = -1;
                current = new ZoomConverter();
                state = 5;
                return true;
                case 5:
                state = -1;
                current = new GrayscaleProcessor();
                state = 6;
                return true;
                case 6:
                state = -1;
                current = new RotationHandlers();
                state = 7;
                return true;
                case 7:
                state = -1;
                current = new PdfOptimizer();
                state = 8;
                return true;
                case 8:
                state = -1;
                current = new Divider();
                state = 9;
                return true;
                case 9:
                state = -1;
                current = new EncryptionConverter();
                state = 10;
                return true;
                case 10:
                state = -1;
                return false;
            }
        }
    }
    private sealed partial class ImageTargetEnumerable : System.Collections.Generic.IEnumerable<ContentSegment>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ContentSegment>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public ImageTargetEnumerable(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields one SettingsHolder2 built from the owner's settings, like PdfWordConverter's
        /// ShapeTextIterator.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            ImageAndVectorConverter owner = parent;
            switch (step)
            {
                case 0:
                state = -1;
                current = new SettingsHolder2(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                return false;
            }
            return false;
        }
    }
    private sealed partial class ImageSourceEnumerable : System.Collections.Generic.IEnumerable<ConversionStep>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionStep>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public ImageSourceEnumerable(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields the image passthrough, OCR and vectorization steps, each with the owner's
        /// settings, then EmptySettings.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            ImageAndVectorConverter owner = parent;
            switch (step)
            {
                default:
                return false;
                case 0:
                state = -1;
                current = new ImagePassthroughConverter(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new OcrImageConverter(owner.GetSettings());
                state = 2;
                return true;
                case 2:
                state = -1;
                current = new ImageVectorizationConverter(owner.GetSettings());
                state = 3;
                return true;
                case 3:
                state = -1;
                current = new EmptySettings();
                state = 4;
                return true;
                case 4:
                state = -1;
                return false;
            }
        }
    }
}
internal sealed partial class FieldSequences : ConversionPipeline2
{
    private sealed partial class FieldElementIterator : System.Collections.Generic.IEnumerable<ConversionHandler>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionHandler>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public FieldElementIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields the same ten handlers as ImageAndVectorConverter's option sequence, except that
        /// PageRangeFilter comes before PagedImageConverter, so page filtering is yielded first
        /// here.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            FieldSequences owner = parent;
            switch (step)
            {
                default:
                return false;
                case 0:
                state = -1;
                current = new PageRangeFilter(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new PagedImageConverter(owner.GetSettings());
                state = 2;
                return true;
                case 2:
                state = -1;
                current = new ConversionRouter();
                state = 3;
                return true;
                case 3:
                state = -1;
                current = new WatermarkStamper();
                state = 4;
                return true;
                case 4:
                state = -1;
                current = new ZoomConverter();
                state = 5;
                return true;
                case 5:
                state = -1;
                current = new GrayscaleProcessor();
                state = 6;
                return true;
                case 6:
                state = -1;
                current = new RotationHandlers();
                state = 7;
                return true;
                case 7:
                state = -1;
                current = new PdfOptimizer();
                state = 8;
                return true;
                case 8:
                state = -1;
                current = new Divider();
                state = 9;
                return true;
                case 9:
                state = -1;
                current = new EncryptionConverter();
                state = 10;
                return true;
                case 10:
                state = -1;
                return false;
            }
        }
    }
    private sealed partial class FieldTextIterator : System.Collections.Generic.IEnumerable<ContentSegment>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ContentSegment>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public FieldTextIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields one EBookConverter5 built from the owner's settings, then ends.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            FieldSequences owner = parent;
            switch (step)
            {
                case 0:
                state = -1;
                current = new EBookConverter5(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                return false;
            }
            return false;
        }
    }
    private sealed partial class FieldBlockIterator : System.Collections.Generic.IEnumerable<ConversionStep>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionStep>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public FieldBlockIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Empty step sequence: the first call moves from 0 to -1 and returns false.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            if (step != 0)
            {
                return false;
            }
            state = -1;
            return false;
        }
    }
}
internal sealed partial class NoteConversionProvider : ConversionPipeline2
{
    private sealed partial class NoteBlockIterator : System.Collections.Generic.IEnumerable<ConversionStep>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ConversionStep>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public NoteBlockIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields a single PageRangeFilter using the owner's settings, then ends.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            NoteConversionProvider owner = parent;
            switch (step)
            {
                case 0:
                state = -1;
                current = new PageRangeFilter(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                return false;
            }
            return false;
        }
    }
    private sealed partial class NoteTextIterator : System.Collections.Generic.IEnumerable<ContentSegment>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<ContentSegment>, System.IDisposable, System.Collections.IEnumerator
    {
        [System.Diagnostics.DebuggerHiddenAttribute]
        public NoteTextIterator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        
        /// <summary>
        /// Yields a ConversionContext and then a SettingsHolder, so GetSettings is called twice,
        /// once per step, each time its step is reached.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            int step = state;
            NoteConversionProvider owner = parent;
            switch (step)
            {
                default:
                return false;
                case 0:
                state = -1;
                current = new ConversionContext(owner.GetSettings());
                state = 1;
                return true;
                case 1:
                state = -1;
                current = new SettingsHolder(owner.GetSettings());
                state = 2;
                return true;
                case 2:
                state = -1;
                return false;
            }
        }
    }
}
