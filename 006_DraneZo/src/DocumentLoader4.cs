/// <summary>
/// Loads a PdfElement from a FontFile2 that wraps a stream source, a file path or a byte array; the
/// three LoadFrom methods build that FontFile2 and all pass it to Load. Load picks a handler from
/// the file's format and reads the element with it. It then passes the element this loader's
/// annotation, attaches a resource set obtained from the registry, and calls into that set with the
/// element; for non-root elements it logs the handler's memory figure. Load logs and rethrows any
/// failure, whereas LoadWithResolver logs and returns null, and also returns null when the compiler
/// yields no file.
/// </summary>
internal sealed class DocumentLoader4 : IAnnotationHolder {
    private static ILogger2 logger;

    static DocumentLoader4() {
        logger = Platform2.fkkd().fkke().__nc8799630bda2e0a49840249c();
    }

    private PairHolder annotation;

    public PdfElement Load(FontFile2 file) {
        try {
            var pdfDocument = BaseHandler.CreateFontProgram(file.GetFormat());
            PdfElement pageCollection = pdfDocument.Read(file);
            ((IAnnotationHolder)pageCollection).SetAnnotation(annotation);
            pageCollection.SetResourceSet(RegistryHolder.GetInstance().GetRegistry().fzry(pageCollection));
            // GetResourceSet reads back the set assigned on the previous line, so these two calls
            // must stay in this order.
            pageCollection.GetResourceSet().__nac3a6b051152800d5d33d923(pageCollection);

            if (!pageCollection.IsRoot) {
                LogMemory(pdfDocument);
            }

            return pageCollection;
        } catch (System.Exception e) {
            logger.LogException(
                string.Format(StringDecoder2.GetString(1580581719), vti.fvru(file)), e);

            // A bare throw rethrows the same exception object with its stack trace intact, so
            // callers of every LoadFrom method see the failure after it has been logged.
            throw;
        }
    }

    public PdfElement LoadFromSource(FontFormat format, StreamSource2 source) {
        var dataSource = new ResourceKey5(source);

        var uriContext = new FontFile2(format, dataSource);

        return Load(uriContext);
    }

    public PdfElement LoadFromFile(FontFormat format, string path) {
        var dataSource = new ResourceKey5(new System.IO.FileInfo(path));

        var uriContext = new FontFile2(format, dataSource);

        return Load(uriContext);
    }

    public PdfElement LoadFromBytes(FontFormat format, byte[] data) {
        var uriContext = new FontFile2(format, new ByteArrayStream2(data));

        return Load(uriContext);
    }

    internal PdfElement LoadWithResolver(IPartsProvider parts, IPatternCompiler compiler) {
        try {
            FontFile2 file = compiler.Compile(parts);

            // A null file from the compiler skips loading and reaches the final return null, the
            // same result as a caught failure.
            if (file != null) {
                var result = Load(file);

                return result;
            }
        } catch (System.Exception exception) {
            // Only the exception text is logged; nothing is rethrown, so callers must treat null
            // as failure.
            logger.LogMessage(
                string.Format(StringDecoder2.GetString(1580581661), exception.ToString()));
        }

        return null;
    }

    void IAnnotationHolder.SetAnnotation(PairHolder value) {
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd()
            .hnie(ResourceLoader7.dzdk(), "88W*WCi+'J", new object[] { this, value });
    }

    PairHolder IAnnotationHolder.GetAnnotation() {
        return (PairHolder)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd()
            .hnhi(ResourceLoader7.dzdk(), "iGE=FCi+'J", new object[] { this });
    }

    private static void LogMemory(BaseHandler handler) {
        MemoryDiagnostics.LogMegabytes(handler.__n003f9135f5afd07530b8a74f());
    }
}
