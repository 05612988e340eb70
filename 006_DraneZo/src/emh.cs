/*
 * Sets up typed value descriptors and saves a Document as Markdown text. PropertyDescriptors fills
 * a fixed table of qyp descriptors once, all from one builder. MarkdownSaver checks its inputs,
 * makes a resources directory, and builds a model with one section per page. It fills each section
 * from extracted paragraphs and tables, then renders the model through a context that is disposed
 * whether or not rendering throws. ObjectUnwrapper gets the inner object of a FontBuilder and
 * passes it on to further resolution.
 */
using DraneZo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Holds static readonly qyp descriptors that are each assigned exactly once, in the static
/// constructor. Descriptors set up with esup take a string looked up from StringTable2. Descriptors
/// set up with esuo&lt;T&gt; are typed and get a configuration callback. Fields are not listed in
/// the order they are assigned, so find a descriptor's setup by name in the constructor.
/// </summary>
internal static class PropertyDescriptors {
    public static readonly qyp Descriptor03;
    public static readonly qyp Descriptor04;
    public static readonly qyp Descriptor05;
    public static readonly qyp BoolValue;
    public static readonly qyp ByteValue;
    public static readonly qyp Descriptor06;
    public static readonly qyp Descriptor07;
    public static readonly qyp Descriptor08;
    public static readonly qyp Descriptor09;
    public static readonly qyp Descriptor10;
    public static readonly qyp Descriptor11;
    public static readonly qyp Descriptor12;
    public static readonly qyp Descriptor13;
    public static readonly qyp Descriptor14;
    public static readonly qyp Descriptor15;
    public static readonly qyp Descriptor16;
    public static readonly qyp Descriptor17;
    public static readonly qyp XebValue;
    public static readonly qyp Descriptor18;
    public static readonly qyp Descriptor19;
    public static readonly qyp Descriptor20;
    public static readonly qyp Descriptor21;
    public static readonly qyp Descriptor22;
    public static readonly qyp Descriptor23;
    public static readonly qyp Descriptor24;
    public static readonly qyp Descriptor25;
    public static readonly qyp DoubleValue;
    public static readonly qyp Descriptor26;
    public static readonly qyp Descriptor27;
    public static readonly qyp Descriptor28;
    public static readonly qyp Descriptor29;
    public static readonly qyp Descriptor30;
    public static readonly qyp Descriptor31;
    public static readonly qyp Descriptor32;
    public static readonly qyp Descriptor33;
    public static readonly qyp Descriptor34;
    public static readonly qyp Descriptor35;
    public static readonly qyp Descriptor36;
    public static readonly qyp Descriptor37;
    public static readonly qyp Descriptor38;
    public static readonly qyp TfValue;
    public static readonly qyp TicValue;
    public static readonly qyp TszValue;
    public static readonly qyp VvkValue;
    public static readonly qyp AcuValue;
    public static readonly qyp Descriptor39;
    public static readonly qyp ShortValue;
    public static readonly qyp Descriptor40;
    public static readonly qyp IntValue;
    public static readonly qyp Descriptor41;
    public static readonly qyp LongValue;
    public static readonly qyp Descriptor42;
    public static readonly qyp ZqlValue;
    public static readonly qyp CaoValue;
    public static readonly qyp YguValue;
    public static readonly qyp Descriptor43;
    public static readonly qyp Descriptor44;
    public static readonly qyp Descriptor45;
    public static readonly qyp Descriptor46;
    public static readonly qyp GckValue;
    public static readonly qyp Descriptor47;
    public static readonly qyp GixValue;
    public static readonly qyp Descriptor48;
    public static readonly qyp UtqListValue;
    public static readonly qyp Descriptor49;
    public static readonly qyp Descriptor50;
    public static readonly qyp Descriptor51;
    public static readonly qyp Descriptor52;
    public static readonly qyp Descriptor53;
    public static readonly qyp Descriptor54;
    public static readonly qyp Descriptor55;
    public static readonly qyp ObjectValue;
    /// <summary>
    /// Elements are converted through ObjectValue, so this field depends on ObjectValue being
    /// assigned first in the static constructor.
    /// </summary>
    public static readonly qyp ObjectArrayValue;
    public static readonly qyp Descriptor56;
    public static readonly qyp SbyteValue;
    public static readonly qyp Descriptor57;
    public static readonly qyp Descriptor58;
    public static readonly qyp FloatValue;
    public static readonly qyp Descriptor59;
    public static readonly qyp StringValue;
    /// <summary>
    /// Elements are converted through StringValue and then cast to string, so this field depends on
    /// StringValue being assigned first.
    /// </summary>
    public static readonly qyp StringArrayValue;
    public static readonly qyp DictionaryValue;
    public static readonly qyp StringListValue;
    public static readonly qyp Descriptor60;
    public static readonly qyp Descriptor61;
    public static readonly qyp Descriptor62;
    public static readonly qyp Descriptor63;
    public static readonly qyp Descriptor64;
    public static readonly qyp Descriptor65;
    public static readonly qyp UshortValue;
    public static readonly qyp Descriptor66;
    public static readonly qyp UintValue;
    public static readonly qyp Descriptor67;
    public static readonly qyp UlongValue;
    public static readonly qyp Descriptor68;
    public static readonly qyp Descriptor69;
    public static readonly qyp Descriptor70;
    public static readonly qyp Descriptor71;
    public static readonly qyp Descriptor72;
    public static readonly qyp Descriptor73;
    public static readonly qyp Descriptor74;
    public static readonly qyp Descriptor75;
    public static readonly qyp Descriptor76;
    public static readonly qyp Descriptor77;
    public static readonly qyp Descriptor78;
    public static readonly qyp AahlValue;

    /// <summary>
    /// The runtime runs this once, before the first access to any field. If any call here throws,
    /// the type cannot be used for the rest of the process and later accesses throw
    /// TypeInitializationException. Assignment order matters where a converter reads another
    /// descriptor: ObjectValue must come before ObjectArrayValue, and StringValue must come before
    /// StringArrayValue.
    /// </summary>
    static PropertyDescriptors() {
      // One builder from DataSource.ecqw creates every descriptor in this class.
      suc builder = DataSource.ecqw();
      Descriptor03 = builder.esup(StringTable2.ezih(936397945));
      Descriptor04 = builder.esup(StringTable2.ezih(936397839));
      Descriptor05 = builder.esup(StringTable2.ezih(936397828));
      // Each typed descriptor passes ejsx a numeric argument. In this file, numeric and string
      // types pass 4, interface and collection types pass 2, the two int-backed types with a
      // converter pass 18, object passes 36, and the two arrays pass 68.
      BoolValue = builder.esuo<bool>(new Action<qyp.qyq>(a => a.ejsx<bool>(4)));
      ByteValue = builder.esuo<byte>(new Action<qyp.qyq>(a => a.ejsx<byte>(4)));
      Descriptor06 = builder.esup(StringTable2.ezih(936397841));
      Descriptor07 = builder.esup(StringTable2.ezih(936397862));
      Descriptor08 = builder.esup(StringTable2.ezih(936398282));
      Descriptor09 = builder.esup(StringTable2.ezih(936398492));
      Descriptor10 = builder.esup(StringTable2.ezih(936398510));
      Descriptor11 = builder.esup(StringTable2.ezih(936398520));
      Descriptor12 = builder.esup(StringTable2.ezih(936398414));
      Descriptor13 = builder.esup(StringTable2.ezih(936398420));
      Descriptor14 = builder.esup(StringTable2.ezih(936398276));
      Descriptor15 = builder.esup(StringTable2.ezih(936398293));
      Descriptor16 = builder.esup(StringTable2.ezih(936398331));
      Descriptor17 = builder.esup(StringTable2.ezih(936398324));
      // The ejth converter unboxes the incoming value as int and then casts it to xeb. Because it
      // unboxes to int, a boxed long or a string makes the unboxing throw InvalidCastException.
      XebValue = builder.esuo<xeb>(new Action<qyp.qyq>(a => a.ejsx<xeb>(18).ejth<xeb>((object value) => (xeb)(int)value)));
      Descriptor18 = builder.esup(StringTable2.ezih(936398237));
      Descriptor19 = builder.esup(StringTable2.ezih(936398242));
      Descriptor20 = builder.esup(StringTable2.ezih(936398456));
      Descriptor21 = builder.esup(StringTable2.ezih(936398263));
      Descriptor22 = builder.esup(StringTable2.ezih(936398336));
      Descriptor23 = builder.esup(StringTable2.ezih(936398354));
      Descriptor24 = builder.esup(StringTable2.ezih(936398368));
      Descriptor25 = builder.esup(StringTable2.ezih(936398150));
      DoubleValue = builder.esuo<double>(new Action<qyp.qyq>(a => a.ejsx<double>(4)));
      Descriptor26 = builder.esup(StringTable2.ezih(936398187));
      Descriptor27 = builder.esup(StringTable2.ezih(936398181));
      Descriptor28 = builder.esup(StringTable2.ezih(936398192));
      Descriptor29 = builder.esup(StringTable2.ezih(936398106));
      Descriptor30 = builder.esup(StringTable2.ezih(936398121));
      Descriptor31 = builder.esup(StringTable2.ezih(936398794));
      Descriptor32 = builder.esup(StringTable2.ezih(936398117));
      Descriptor33 = builder.esup(StringTable2.ezih(936398539));
      Descriptor34 = builder.esup(StringTable2.ezih(936398814));
      Descriptor35 = builder.esup(StringTable2.ezih(936398528));
      Descriptor36 = builder.esup(StringTable2.ezih(936398549));
      Descriptor37 = builder.esup(StringTable2.ezih(936398586));
      Descriptor38 = builder.esup(StringTable2.ezih(936398473));
      // Interface-typed descriptors take only the ejsx call, with no converter.
      TfValue = builder.esuo<IDocumentHost2>(new Action<qyp.qyq>(a => a.ejsx<IDocumentHost2>(2)));
      TicValue = builder.esuo<IBlob2>(new Action<qyp.qyq>(a => a.ejsx<IBlob2>(2)));
      TszValue = builder.esuo<IFileBlob>(new Action<qyp.qyq>(a => a.ejsx<IFileBlob>(2)));
      VvkValue = builder.esuo<IItemCollection5>(new Action<qyp.qyq>(a => a.ejsx<IItemCollection5>(2)));
      AcuValue = builder.esuo<INavigator>(new Action<qyp.qyq>(a => a.ejsx<INavigator>(2)));
      Descriptor39 = builder.esup(StringTable2.ezih(936398723));
      ShortValue = builder.esuo<short>(new Action<qyp.qyq>(a => a.ejsx<short>(4)));
      Descriptor40 = builder.esup(StringTable2.ezih(936398738));
      IntValue = builder.esuo<int>(new Action<qyp.qyq>(a => a.ejsx<int>(4)));
      Descriptor41 = builder.esup(StringTable2.ezih(936398753));
      LongValue = builder.esuo<long>(new Action<qyp.qyq>(a => a.ejsx<long>(4)));
      Descriptor42 = builder.esup(StringTable2.ezih(936398768));
      ZqlValue = builder.esuo<IIndexedLookup>(new Action<qyp.qyq>(a => a.ejsx<IIndexedLookup>(2)));
      CaoValue = builder.esuo<IWindow>(new Action<qyp.qyq>(a => a.ejsx<IWindow>(2)));
      YguValue = builder.esuo<IXPathResult>(new Action<qyp.qyq>(a => a.ejsx<IXPathResult>(2)));
      Descriptor43 = builder.esup(StringTable2.ezih(936390858));
      Descriptor44 = builder.esup(StringTable2.ezih(936390878));
      Descriptor45 = builder.esup(StringTable2.ezih(936390895));
      Descriptor46 = builder.esup(StringTable2.ezih(936390898));
      GckValue = builder.esuo<ElementHandler>(new Action<qyp.qyq>(a => a.ejsx<ElementHandler>(2)));
      Descriptor47 = builder.esup(StringTable2.ezih(936390785));
      GixValue = builder.esuo<gix>(new Action<qyp.qyq>(a => a.ejsx<gix>(2)));
      Descriptor48 = builder.esup(StringTable2.ezih(936390826));
      UtqListValue = builder.esuo<IList<utq>>(new Action<qyp.qyq>(a => a.ejsx<IList<utq>>(2)));
      Descriptor49 = builder.esup(StringTable2.ezih(936390845));
      Descriptor50 = builder.esup(StringTable2.ezih(936390722));
      Descriptor51 = builder.esup(StringTable2.ezih(936390738));
      Descriptor52 = builder.esup(StringTable2.ezih(936398831));
      Descriptor53 = builder.esup(StringTable2.ezih(936398846));
      Descriptor54 = builder.esup(StringTable2.ezih(936390767));
      Descriptor55 = builder.esup(StringTable2.ezih(936390776));
      // Must stay above ObjectArrayValue, whose element conversion calls ObjectValue.ejsu.
      ObjectValue = builder.esuo<object>(new Action<qyp.qyq>(a => a.ejsx<object>(36)));
      // The writer callback maps each element through ObjectValue.ejsu into a new array of the
      // same length. For example, a three-item object[] becomes a three-item object[] of converted
      // items.
      ObjectArrayValue = builder.esuo<object[]>(new Action<qyp.qyq>(a => a.ejsx<object[]>(68).ejtb((cnf.cng writer) =>
        writer.avxh<object[], object[]>((object[] items) => items.Select((object item) => ObjectValue.ejsu(item)).ToArray()))));
      Descriptor56 = builder.esup(StringTable2.ezih(936396603));
      SbyteValue = builder.esuo<sbyte>(new Action<qyp.qyq>(a => a.ejsx<sbyte>(4)));
      Descriptor57 = builder.esup(StringTable2.ezih(936390665));
      Descriptor58 = builder.esup(StringTable2.ezih(936390680));
      FloatValue = builder.esuo<float>(new Action<qyp.qyq>(a => a.ejsx<float>(4)));
      Descriptor59 = builder.esup(StringTable2.ezih(936398656));
      StringValue = builder.esuo<string>(new Action<qyp.qyq>(a => a.ejsx<string>(4)));
      // Each element passes through StringValue.ejsu and is then cast to string. A null result
      // stays null, but a non-string result throws InvalidCastException.
      StringArrayValue = builder.esuo<string[]>(new Action<qyp.qyq>(a => a.ejsx<string[]>(68).ejtb((cnf.cng writer) =>
        writer.avxh<object[], string[]>((object[] items) => items.Select((object item) => (string)StringValue.ejsu(item)).ToArray()))));
      DictionaryValue = builder.esuo<IDictionary<string, object>>(new Action<qyp.qyq>(a => a.ejsx<IDictionary<string, object>>(2)));
      StringListValue = builder.esuo<IList<string>>(new Action<qyp.qyq>(a => a.ejsx<IList<string>>(2)));
      Descriptor60 = builder.esup(StringTable2.ezih(936398674));
      Descriptor61 = builder.esup(StringTable2.ezih(936880854));
      Descriptor62 = builder.esup(StringTable2.ezih(936398693));
      Descriptor63 = builder.esup(StringTable2.ezih(936390691));
      Descriptor64 = builder.esup(StringTable2.ezih(936390706));
      Descriptor65 = builder.esup(StringTable2.ezih(936391107));
      UshortValue = builder.esuo<ushort>(new Action<qyp.qyq>(a => a.ejsx<ushort>(4)));
      Descriptor66 = builder.esup(StringTable2.ezih(936391133));
      UintValue = builder.esuo<uint>(new Action<qyp.qyq>(a => a.ejsx<uint>(4)));
      Descriptor67 = builder.esup(StringTable2.ezih(936391139));
      UlongValue = builder.esuo<ulong>(new Action<qyp.qyq>(a => a.ejsx<ulong>(4)));
      Descriptor68 = builder.esup(StringTable2.ezih(936391153));
      Descriptor69 = builder.esup(StringTable2.ezih(936391040));
      Descriptor70 = builder.esup(StringTable2.ezih(936391080));
      Descriptor71 = builder.esup(StringTable2.ezih(936398708));
      Descriptor72 = builder.esup(StringTable2.ezih(936391078));
      Descriptor73 = builder.esup(StringTable2.ezih(936391093));
      Descriptor74 = builder.esup(StringTable2.ezih(936390976));
      Descriptor75 = builder.esup(StringTable2.ezih(936398622));
      Descriptor76 = builder.esup(StringTable2.ezih(936391019));
      Descriptor77 = builder.esup(StringTable2.ezih(936398624));
      Descriptor78 = builder.esup(StringTable2.ezih(936391038));
      // Uses the same pattern as XebValue: the value is unboxed as int and then cast to aahl.
      AahlValue = builder.esuo<aahl>(new Action<qyp.qyq>(a => a.ejsx<aahl>(18).ejth<aahl>((object value) => (aahl)(int)value)));
    }
  }
/// <summary>
/// Both entry points share the same order of steps. They prepare the resources directory, build the
/// Markdown model, wrap the output in a gnh buffer, and render through an fiw context. Only the way
/// each gets a path and the final gnh flag differ.
/// </summary>
internal sealed class MarkdownSaver  {

    /// <summary>
    /// Writes the Markdown for doc to outputPath. Rendering happens inside the using block, so the
    /// file is open only while the model is rendered. The context is disposed in the finally block
    /// before the using block closes the file stream.
    /// </summary>
    internal static void SaveToFile(Document doc, string outputPath, MarkdownSaveOptions options) {
      // options is checked before outputPath, so when both are missing the options error is the
      // one reported.
      if (options == null) {
        throw new Exception(StringTable2.ezih(936962444));
      }

      if (string.IsNullOrEmpty(outputPath)) {
        throw new Exception(StringTable2.ezih(936962467));
      }

      // Must run before BuildDocument, because BuildDocument reads the resources path through
      // options.hhuf(), and this call sets that path.
      PrepareResourcesDirectory(outputPath, options);
      dop markdownDocument = BuildDocument(doc, options);
      // File.Create overwrites an existing file at outputPath. The model is already fully built
      // before this point, so a failure during extraction leaves any existing file untouched.
      using (System.IO.FileStream fileStream = System.IO.File.Create(outputPath)) {
        // The third gnh argument is true here but false in SaveToStream, where the caller owns the
        // stream.
        ITextBuffer outputStream = new gnh(fileStream, options.LineBreakStyle, true);
        IStringMapper2 mapper = new hql();
        aaj context = new fiw(options, mapper, outputStream);
        try {
          markdownDocument.bfxi(context);
        }
        finally {
          context.Dispose();
        }
      }
    }

    /// <summary>
    /// Writes the Markdown for doc to a stream the caller supplies. To place resources beside the
    /// output, it looks for a file path behind the stream; when it finds none it uses a fixed
    /// fallback.
    /// </summary>
    internal static void SaveToStream(Document doc, Stream outputStream, MarkdownSaveOptions options) {
      if (options == null) {
        throw new Exception(StringTable2.ezih(936639536));
      }

      if (outputStream == null) {
        throw new Exception(StringTable2.ezih(936962370));
      }

      // text receives a file path only when the stream is a FileStream or an nis wrapper holding
      // one. Any other stream leaves text null.
      string text = null;
      if (outputStream is System.IO.FileStream) {
        text = ((System.IO.FileStream)outputStream).Name;
      }
      else if (outputStream is nis) {
        nis wrapper = (nis)outputStream;
        // Checks with dokc that the wrapped object is a FileStream before casting the result of
        // dokb, so the cast at the next line cannot fail on other wrapped types.
        if (wrapper.dokc(typeof(System.IO.FileStream))) {
          text = ((System.IO.FileStream)wrapper.dokb()).Name;
        }
      }

      if (text != null) {
        PrepareResourcesDirectory(text, options);
      }
      else {
        // Without a known file, the resources directory is worked out from a fixed path string in
        // StringTable2.
        PrepareResourcesDirectory(options);
      }

      dop markdownDocument = BuildDocument(doc, options);
      // Passes false, where SaveToFile passes true for the same argument.
      ITextBuffer outputStream2 = new gnh(outputStream, options.LineBreakStyle, false);
      IStringMapper2 mapper = new hql();
      aaj context = new fiw(options, mapper, outputStream2);
      try {
        markdownDocument.bfxi(context);
      }
      finally {
        // The context is disposed even if rendering throws. The caller's stream itself is not
        // closed here.
        context.Dispose();
      }
    }

    /// <summary>
    /// Resolves the resources directory next to outputPath, stores it with options.hhug, and
    /// creates it on disk when it does not exist. For example, with the working directory /work,
    /// outputPath "out/a.md" and ResourcesDirectoryName "img", the directory is /work/out/img. This
    /// changes options, so a later save with the same options object sees the stored values.
    /// </summary>
    private static void PrepareResourcesDirectory(string outputPath, MarkdownSaveOptions options) {
      // GetFullPath makes relative paths absolute against the current directory before the parent
      // directory is taken. GetDirectoryName returns null for a root path, which the next check
      // rejects.
      string path = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(outputPath));
      if (path == null) {
        throw new ArgumentNullException(StringTable2.ezih(936962425));
      }

      // A null, empty or whitespace-only name, such as "  ", puts resources directly in the
      // output's directory. The name is then reset to string.Empty, so the abmy constructor in
      // BuildDocument always receives a non-null name.
      if (string.IsNullOrWhiteSpace(options.ResourcesDirectoryName)) {
        options.hhug(path);
        options.ResourcesDirectoryName = string.Empty;
      }
      else {
        options.hhug(System.IO.Path.Combine(path, options.ResourcesDirectoryName));
      }

      // Directory.CreateDirectory also creates any missing parent directories along the path.
      if (!System.IO.Directory.Exists(options.hhuf())) {
        System.IO.Directory.CreateDirectory(options.hhuf());
      }
    }

    /// <summary>
    /// Treats a fixed StringTable2 string as the output path, so relative-path resolution against
    /// the current directory still applies.
    /// </summary>
    private static void PrepareResourcesDirectory(MarkdownSaveOptions options) {
      PrepareResourcesDirectory(StringTable2.ezih(936580185), options);
    }

    /// <summary>
    /// Builds the Markdown model page by page. Every page shares the same extractors and writers,
    /// and each page gets its own lgx context and its own sgl section. The heading recognizer is
    /// handed to the model only after all pages are added.
    /// </summary>
    private static dop BuildDocument(Document doc, MarkdownSaveOptions options) {
      ITextFormatter2 headingRecognizer = CreateHeadingRecognizer(doc, options.HeadingRecognitionStrategy, options.HeadingLevels);
      dop markdownDocument = new dop();
      abmy resources = new abmy(options.hhuf(), options.ResourcesDirectoryName);
      resources.hamz(options.UseImageHtmlTag);
      // SVG extraction options exist only when ExtractVectorGraphics is set, and then AutoGrouping
      // is on. Otherwise aaci receives null.
      DraneZo.Vector.SvgExtractionOptions svgExtractionOptions = null;
      if (options.ExtractVectorGraphics) {
        DraneZo.Vector.SvgExtractionOptions svgExtractionOptions2 = new DraneZo.Vector.SvgExtractionOptions();
        svgExtractionOptions2.AutoGrouping = true;
        svgExtractionOptions = svgExtractionOptions2;
      }

      aaci imageExtractor = new aaci(resources, options.AreaToExtract, svgExtractionOptions);
      bid areaFilter = new bid(options.AreaToExtract);
      esy textExtractor = new esy(headingRecognizer, options.AreaToExtract);
      vjb tableExtractor = new vjb(doc, options.AreaToExtract);
      // fhxo runs once on the table extractor, before any page is processed.
      tableExtractor.fhxo();
      ucg elementSource = new ucg(abfj<vla>.gyoc(new pvm()));
      fqt imageWriter = new fqt(resources);
      // The paragraph writer and the table writer share one fqt image writer, and so share the
      // same abmy resources.
      vwo paragraphWriter = new vwo(imageWriter, null);
      uhf tableWriter = new uhf(imageWriter, elementSource);
      foreach (Page page in doc.Pages) {
        // A new lgx is built for each page, but it wraps the shared extractors, and ddaz then
        // binds it to the current page.
        lgx pageContext = new lgx(imageExtractor, areaFilter, textExtractor, tableExtractor);
        pageContext.ddaz(page);
        sgl section = new sgl();
        // Items are handled in the order the element source yields them. Items that are not iwc,
        // kmm or omy are skipped without output.
        foreach (ConfigOptionsBase current in elementSource.__n7b19507599daad219e499396(pageContext)) {
          if (current is iwc) {
            paragraphWriter.__n8d6642b121f95184ce40df9f((iwc)current);
            // After each item is written, fkym takes the writer's result, and that result is
            // appended to this page's section.
            section.eqjg(paragraphWriter.fkym());
          }
          else if (current is kmm) {
            paragraphWriter.__n8d6642b121f95184ce40df9f((kmm)current);
            section.eqjg(paragraphWriter.fkym());
          }
          else if (current is omy) {
            tableWriter.__n8d6642b121f95184ce40df9f((omy)current);
            // Table output is taken with fbdf, unlike paragraph output, which uses fkym.
            section.eqjg(tableWriter.fbdf());
          }
        }

        // Every page adds one section, even when none of its items produced output.
        markdownDocument.bfxg(section);
      }

      markdownDocument.bfxh(headingRecognizer);
      return markdownDocument;
    }

    /// <summary>
    /// Picks the heading recognizer for strategy. None gives cks. Outlines always gives ate, even
    /// with no outlines, and ignores headingLevels. Auto gives ate only when doc has at least one
    /// outline and headingLevels is null; otherwise it gives kxr. Every other strategy value gives
    /// kxr. kxr receives headingLevels when it is non-null. For example, Auto with three outlines
    /// and non-null levels gives kxr with those levels.
    /// </summary>
    internal static ITextFormatter2 CreateHeadingRecognizer(Document doc, HeadingRecognitionStrategy strategy, HeadingLevels headingLevels) {
      // Every recognizer gets the same abfj instance, built from the default double comparer.
      abfj<double> instance = abfj<double>.gyoc(Comparer<double>.Default);
      if (strategy == HeadingRecognitionStrategy.None) {
        return new cks(instance);
      }

      if (strategy == HeadingRecognitionStrategy.Auto) {
        if (doc.Outlines != null && doc.Outlines.Count > 0 && headingLevels == null) {
          return new ate(doc, instance);
        }

        if (headingLevels == null) {
          return new kxr(doc, (IComparer<double>)instance);
        }

        return new kxr(doc, headingLevels, (IComparer<double>)instance);
      }

      // Any strategy other than None, Auto or Outlines falls through to the same kxr choice as
      // Auto without outlines.
      if (strategy != HeadingRecognitionStrategy.Outlines) {
        if (headingLevels == null) {
          return new kxr(doc, (IComparer<double>)instance);
        }

        return new kxr(doc, headingLevels, (IComparer<double>)instance);
      }

      return new ate(doc, instance);
    }
  
}
internal static partial class ObjectUnwrapper {
    /// <summary>
    /// Returns null for a null FontBuilder. Otherwise it casts the builder to IHandlerHolder and
    /// returns the object its member yields.
    /// </summary>
    public static object UnwrapValue(FontBuilder a) {
      object result = null;
      if (a != null) {
          result = ((IHandlerHolder)a).__necabd7e489b69e12290fbe30();
      }
      return result;
    }

    /// <summary>
    /// Unwraps the builder and passes the result, including null, to the ResolveValue overload that
    /// takes an object.
    /// </summary>
    public static bwe ResolveValue(FontBuilder a) {
      object a2 = UnwrapValue(a);
      return ResolveValue(a2);
    }

  }
