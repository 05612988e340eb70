/*
 * Builds a static lookup that maps each source file type to its possible conversions, and each
 * conversion pair to a factory that creates the pipeline for that pair. The type's static
 * constructor holds a lock and calls RegisterAllConverters. That method registers converter types
 * one by one and through batch helpers, and every registration feeds a type's static Conversions
 * list into RegisterConverter. RegisterConverter fills both dictionaries. Instances own no state:
 * the indexer and FindConverter only read the shared maps. No call order is needed, because the
 * runtime finishes the type initializer before any instance or static member is used.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

/// <summary>
///  Contains all possible inputs and outputs
/// </summary>
internal sealed class ConversionTargetResolver
{
	/// <summary>
	/// Runs once, before the first use of the type. Static field initializers run before this body,
	/// so LockObject and both dictionaries already exist even though they are declared further
	/// down. If any registration throws, for example a duplicate key in a Dictionary.Add, the
	/// runtime wraps it in a TypeInitializationException and the type stays unusable for the rest
	/// of the process.
	/// </summary>
	static ConversionTargetResolver() {
		// The lock is held for the whole registration pass, so any other code that takes
		// LockObject waits until both maps are filled.
		lock (LockObject)
		{
			// RegisterConverter is private and is reached only from this call chain, so the maps
			// change only here. Later reads take no lock.
			RegisterAllConverters();
		}
	}

	/// <summary>
	/// Keeps no per-instance data. Every instance reads the same static maps filled by the type
	/// initializer, so creating several resolvers costs nothing and they all give identical
	/// answers.
	/// </summary>
	public ConversionTargetResolver() {
	}

	/// <summary>
	/// Calls RegisterConverter for each converter type, directly or through the batch helpers. The
	/// order of the calls sets the order in which pairs reach each source type's
	/// PossibleConversions and the order in which keys enter the pair map.
	/// </summary>
	private static void RegisterAllConverters() {
		// Each registration passes a type's static Conversions as the pairs it handles, plus a
		// lambda that builds a fresh instance from the given ConverterSettings each time it is
		// invoked.
		RegisterConverter<AudioConversions>(AudioConversions.Conversions, (settings) => new AudioConversions(settings));
		RegisterConverter<CadConversionProfile>(CadConversionProfile.Conversions, (settings) => new CadConversionProfile(settings));
		RegisterConverter<CompressionConverter3>(CompressionConverter3.Conversions, (settings) => new CompressionConverter3(settings));
		RegisterConverter<DiagramConversionProvider>(DiagramConversionProvider.Conversions, (settings) => new DiagramConversionProvider(settings));
		// The batch helpers run inline at this point, so their pairs are added after the direct
		// registrations above and before the ones that follow.
		RegisterConverterBatch1();
		RegisterConverterBatch2();
		RegisterConverter<FinanceConverter>(FinanceConverter.Conversions, (settings) => new FinanceConverter(settings));
		RegisterConverter<FontConverter>(FontConverter.Conversions, (settings) => new FontConverter(settings));
		RegisterConverterBatch3();
		RegisterConverterBatch4();
		RegisterConverterBatch5();
		RegisterConverterBatch6();
		// Registrations placed between batches keep their place in the sequence. Moving one
		// changes only the order in which its pairs are added, unless a pair repeats, in which
		// case the first Add wins and the later one throws.
		RegisterConverter<EmptySourceProvider>(EmptySourceProvider.Conversions, (settings) => new EmptySourceProvider(settings));
		RegisterConverterBatch7();
		RegisterConverter<FileEntrySequence>(FileEntrySequence.Conversions, (settings) => new FileEntrySequence(settings));
		RegisterConverter<EmptyPairSource>(EmptyPairSource.Conversions, (settings) => new EmptyPairSource(settings));
		RegisterConverter<ChartSource>(ChartSource.Conversions, (settings) => new ChartSource(settings));
		RegisterConverterBatch8();
		RegisterConverterBatch9();
	}

	/// <summary>
	/// Registers one group of converter types in the same way as RegisterAllConverters. The
	/// grouping adds no behaviour beyond the order of the calls.
	/// </summary>
	private static void RegisterConverterBatch1() {
		RegisterConverter<CadEBookConverters>(CadEBookConverters.Conversions, (settings) => new CadEBookConverters(settings));
		RegisterConverter<GroupedSource>(GroupedSource.Conversions, (settings) => new GroupedSource(settings));
		RegisterConverter<ArraySource>(ArraySource.Conversions, (settings) => new ArraySource(settings));
		RegisterConverter<EBookConverter2>(EBookConverter2.Conversions, (settings) => new EBookConverter2(settings));
		RegisterConverter<GroupProvider>(GroupProvider.Conversions, (settings) => new GroupProvider(settings));
		RegisterConverter<MailConversionSet>(MailConversionSet.Conversions, (settings) => new MailConversionSet(settings));
		RegisterConverter<ImageConversionProvider>(ImageConversionProvider.Conversions, (settings) => new ImageConversionProvider(settings));
		RegisterConverter<ConversionFileTypeProvider>(ConversionFileTypeProvider.Conversions, (settings) => new ConversionFileTypeProvider(settings));
		RegisterConverter<FieldSequences>(FieldSequences.Conversions, (settings) => new FieldSequences(settings));
		RegisterConverter<ArchiveSequence>(ArchiveSequence.Conversions, (settings) => new ArchiveSequence(settings));
		RegisterConverter<ConversionSetCatalog>(ConversionSetCatalog.Conversions, (settings) => new ConversionSetCatalog(settings));
		RegisterConverter<ArchiveTreeSource>(ArchiveTreeSource.Conversions, (settings) => new ArchiveTreeSource(settings));
		RegisterConverter<PipelineSource2>(PipelineSource2.Conversions, (settings) => new PipelineSource2(settings));
		RegisterConverter<FormatProvider>(FormatProvider.Conversions, (settings) => new FormatProvider(settings));
		RegisterConverter<SecondaryPipeline>(SecondaryPipeline.Conversions, (settings) => new SecondaryPipeline(settings));
		RegisterConverter<EBookConversionProvider>(EBookConversionProvider.Conversions, (settings) => new EBookConversionProvider(settings));
	}

	/// <summary>
	/// Registers two converter types. As with the other batches, any pair already present in the
	/// pair map makes Dictionary.Add throw and fails the whole type initializer.
	/// </summary>
	private static void RegisterConverterBatch2() {
		RegisterConverter<EmailConversionSet>(EmailConversionSet.Conversions, (settings) => new EmailConversionSet(settings));
		RegisterConverter<EmailConversions>(EmailConversions.Conversions, (settings) => new EmailConversions(settings));
	}

	/// <summary>
	/// Another block of registrations. The factories capture nothing but the constructor call, so
	/// each FindConverter result can be invoked many times, and every invocation yields a new
	/// converter.
	/// </summary>
	private static void RegisterConverterBatch3() {
		RegisterConverter<EldeTixConverter2>(EldeTixConverter2.Conversions, (settings) => new EldeTixConverter2(settings));
		RegisterConverter<CompressionConverter4>(CompressionConverter4.Conversions, (settings) => new CompressionConverter4(settings));
		RegisterConverter<DiagramConversionProvider2>(DiagramConversionProvider2.Conversions, (settings) => new DiagramConversionProvider2(settings));
		RegisterConverter<EBookConverter>(EBookConverter.Conversions, (settings) => new EBookConverter(settings));
		RegisterConverter<EmailConverter3>(EmailConverter3.Conversions, (settings) => new EmailConverter3(settings));
		RegisterConverter<BranchProvider>(BranchProvider.Conversions, (settings) => new BranchProvider(settings));
		RegisterConverter<ImageFileConverter>(ImageFileConverter.Conversions, (settings) => new ImageFileConverter(settings));
		RegisterConverter<ChartProvider>(ChartProvider.Conversions, (settings) => new ChartProvider(settings));
		RegisterConverter<ComposePipeline>(ComposePipeline.Conversions, (settings) => new ComposePipeline(settings));
		RegisterConverter<ConverterSequence>(ConverterSequence.Conversions, (settings) => new ConverterSequence(settings));
		RegisterConverter<PresentationConversionSettings>(PresentationConversionSettings.Conversions, (settings) => new PresentationConversionSettings(settings));
		RegisterConverter<PipelineSource>(PipelineSource.Conversions, (settings) => new PipelineSource(settings));
		RegisterConverter<MixedPipelineSource>(MixedPipelineSource.Conversions, (settings) => new MixedPipelineSource(settings));
		RegisterConverter<ImageOptionsProvider>(ImageOptionsProvider.Conversions, (settings) => new ImageOptionsProvider(settings));
		RegisterConverter<FooterSequences>(FooterSequences.Conversions, (settings) => new FooterSequences(settings));
		RegisterConverter<PipelineSequence>(PipelineSequence.Conversions, (settings) => new PipelineSequence(settings));
	}

	/// <summary>
	/// The longest batch. Each line reads the type's Conversions when it runs, so any exception
	/// raised while building those lists surfaces here, during type initialization.
	/// </summary>
	private static void RegisterConverterBatch4() {
		RegisterConverter<CadConversionSet>(CadConversionSet.Conversions, (settings) => new CadConversionSet(settings));
		RegisterConverter<CadConversions>(CadConversions.Conversions, (settings) => new CadConversions(settings));
		RegisterConverter<CadConverter2>(CadConverter2.Conversions, (settings) => new CadConverter2(settings));
		RegisterConverter<DiagramConverter2>(DiagramConverter2.Conversions, (settings) => new DiagramConverter2(settings));
		RegisterConverter<DiagramConverter5>(DiagramConverter5.Conversions, (settings) => new DiagramConverter5(settings));
		RegisterConverter<DiagramConverter>(DiagramConverter.Conversions, (settings) => new DiagramConverter(settings));
		RegisterConverter<EBookConverter6>(EBookConverter6.Conversions, (settings) => new EBookConverter6(settings));
		RegisterConverter<EBookConverter4>(EBookConverter4.Conversions, (settings) => new EBookConverter4(settings));
		RegisterConverter<EbookConverter>(EbookConverter.Conversions, (settings) => new EbookConverter(settings));
		RegisterConverter<EmailConverter2>(EmailConverter2.Conversions, (settings) => new EmailConverter2(settings));
		RegisterConverter<ImportSequence>(ImportSequence.Conversions, (settings) => new ImportSequence(settings));
		RegisterConverter<EmailFormatConversionSet>(EmailFormatConversionSet.Conversions, (settings) => new EmailFormatConversionSet(settings));
		RegisterConverter<PageDescriptionConverter2>(PageDescriptionConverter2.Conversions, (settings) => new PageDescriptionConverter2(settings));
		RegisterConverter<ChainProvider>(ChainProvider.Conversions, (settings) => new ChainProvider(settings));
		RegisterConverter<QuietSource>(QuietSource.Conversions, (settings) => new QuietSource(settings));
		RegisterConverter<ConverterOptionsProvider>(ConverterOptionsProvider.Conversions, (settings) => new ConverterOptionsProvider(settings));
		RegisterConverter<ImageAndVectorConverter>(ImageAndVectorConverter.Conversions, (settings) => new ImageAndVectorConverter(settings));
		RegisterConverter<ContentSequence>(ContentSequence.Conversions, (settings) => new ContentSequence(settings));
		RegisterConverter<ItemPairSource>(ItemPairSource.Conversions, (settings) => new ItemPairSource(settings));
		RegisterConverter<ChildSequenceSource>(ChildSequenceSource.Conversions, (settings) => new ChildSequenceSource(settings));
		RegisterConverter<NoteConversionSet>(NoteConversionSet.Conversions, (settings) => new NoteConversionSet(settings));
		RegisterConverter<ImageSequences>(ImageSequences.Conversions, (settings) => new ImageSequences(settings));
		RegisterConverter<DocumentSource>(DocumentSource.Conversions, (settings) => new DocumentSource(settings));
		RegisterConverter<PageDescriptionConverter4>(PageDescriptionConverter4.Conversions, (settings) => new PageDescriptionConverter4(settings));
		RegisterConverter<ActionSequence>(ActionSequence.Conversions, (settings) => new ActionSequence(settings));
		RegisterConverter<PdfFileConverter>(PdfFileConverter.Conversions, (settings) => new PdfFileConverter(settings));
		RegisterConverter<PdfSvgConverter>(PdfSvgConverter.Conversions, (settings) => new PdfSvgConverter(settings));
		RegisterConverter<CellSource>(CellSource.Conversions, (settings) => new CellSource(settings));
		RegisterConverter<ArchiveSource>(ArchiveSource.Conversions, (settings) => new ArchiveSource(settings));
		RegisterConverter<PresentationConverter5>(PresentationConverter5.Conversions, (settings) => new PresentationConverter5(settings));
		RegisterConverter<HeaderPipeline>(HeaderPipeline.Conversions, (settings) => new HeaderPipeline(settings));
		RegisterConverter<ConversionRegistry>(ConversionRegistry.Conversions, (settings) => new ConversionRegistry(settings));
		RegisterConverter<ScriptSource>(ScriptSource.Conversions, (settings) => new ScriptSource(settings));
		RegisterConverter<BatchSource>(BatchSource.Conversions, (settings) => new BatchSource(settings));
		RegisterConverter<ConversionProvider>(ConversionProvider.Conversions, (settings) => new ConversionProvider(settings));
		RegisterConverter<BasePipelineSource>(BasePipelineSource.Conversions, (settings) => new BasePipelineSource(settings));
		RegisterConverter<WebConversionSet>(WebConversionSet.Conversions, (settings) => new WebConversionSet(settings));
		RegisterConverter<FullContentPipeline>(FullContentPipeline.Conversions, (settings) => new FullContentPipeline(settings));
		RegisterConverter<BundleSequence>(BundleSequence.Conversions, (settings) => new BundleSequence(settings));
		RegisterConverter<ChainSource>(ChainSource.Conversions, (settings) => new ChainSource(settings));
		RegisterConverter<FormatOptionSource>(FormatOptionSource.Conversions, (settings) => new FormatOptionSource(settings));
		RegisterConverter<FrameSource>(FrameSource.Conversions, (settings) => new FrameSource(settings));
		RegisterConverter<PageDescriptionConverter3>(PageDescriptionConverter3.Conversions, (settings) => new PageDescriptionConverter3(settings));
		RegisterConverter<FilterProvider>(FilterProvider.Conversions, (settings) => new FilterProvider(settings));
		RegisterConverter<ExtendedPipeline>(ExtendedPipeline.Conversions, (settings) => new ExtendedPipeline(settings));
		RegisterConverter<CompressionConverter5>(CompressionConverter5.Conversions, (settings) => new CompressionConverter5(settings));
	}

	/// <summary>
	/// Registers further converter types. A type whose Conversions is empty adds nothing to either
	/// map, not even an entry for a source file type.
	/// </summary>
	private static void RegisterConverterBatch5() {
		RegisterConverter<CadConversionProvider>(CadConversionProvider.Conversions, (settings) => new CadConversionProvider(settings));
		RegisterConverter<CompressionConversions>(CompressionConversions.Conversions, (settings) => new CompressionConversions(settings));
		RegisterConverter<DiagramConverter4>(DiagramConverter4.Conversions, (settings) => new DiagramConverter4(settings));
		RegisterConverter<EbookConverterSet>(EbookConverterSet.Conversions, (settings) => new EbookConverterSet(settings));
		RegisterConverter<EmailConversionProvider2>(EmailConversionProvider2.Conversions, (settings) => new EmailConversionProvider2(settings));
		RegisterConverter<MailboxProvider>(MailboxProvider.Conversions, (settings) => new MailboxProvider(settings));
		RegisterConverter<ImageAndPdlConverter>(ImageAndPdlConverter.Conversions, (settings) => new ImageAndPdlConverter(settings));
		RegisterConverter<MergeSource>(MergeSource.Conversions, (settings) => new MergeSource(settings));
		RegisterConverter<CatalogProvider>(CatalogProvider.Conversions, (settings) => new CatalogProvider(settings));
		RegisterConverter<PdfConverter2>(PdfConverter2.Conversions, (settings) => new PdfConverter2(settings));
		RegisterConverter<PresentationConverter6>(PresentationConverter6.Conversions, (settings) => new PresentationConverter6(settings));
		RegisterConverter<BufferSource>(BufferSource.Conversions, (settings) => new BufferSource(settings));
		RegisterConverter<PublisherPipeline>(PublisherPipeline.Conversions, (settings) => new PublisherPipeline(settings));
		RegisterConverter<SpreadsheetPdfConversions>(SpreadsheetPdfConversions.Conversions, (settings) => new SpreadsheetPdfConversions(settings));
		RegisterConverter<ModelSource>(ModelSource.Conversions, (settings) => new ModelSource(settings));
		RegisterConverter<ScheduleSource>(ScheduleSource.Conversions, (settings) => new ScheduleSource(settings));
		RegisterConverter<ListProvider>(ListProvider.Conversions, (settings) => new ListProvider(settings));
		RegisterConverter<PageEntryProvider>(PageEntryProvider.Conversions, (settings) => new PageEntryProvider(settings));
	}

	/// <summary>
	/// Batch of registrations called from RegisterAllConverters between batches four and the direct
	/// EmptySourceProvider registration.
	/// </summary>
	private static void RegisterConverterBatch6() {
		RegisterConverter<CadConversionPipeline>(CadConversionPipeline.Conversions, (settings) => new CadConversionPipeline(settings));
		RegisterConverter<CompressionPresentationConverter>(CompressionPresentationConverter.Conversions, (settings) => new CompressionPresentationConverter(settings));
		RegisterConverter<DiagramPresentationConverter>(DiagramPresentationConverter.Conversions, (settings) => new DiagramPresentationConverter(settings));
		RegisterConverter<MergeProvider>(MergeProvider.Conversions, (settings) => new MergeProvider(settings));
		RegisterConverter<EmailConversionProvider>(EmailConversionProvider.Conversions, (settings) => new EmailConversionProvider(settings));
		RegisterConverter<EmailPresentationConverter>(EmailPresentationConverter.Conversions, (settings) => new EmailPresentationConverter(settings));
		RegisterConverter<ImageFileTypeProvider>(ImageFileTypeProvider.Conversions, (settings) => new ImageFileTypeProvider(settings));
		RegisterConverter<NoteConversionProvider>(NoteConversionProvider.Conversions, (settings) => new NoteConversionProvider(settings));
		RegisterConverter<PageLanguageProvider>(PageLanguageProvider.Conversions, (settings) => new PageLanguageProvider(settings));
		RegisterConverter<ItemSourceWithSteps>(ItemSourceWithSteps.Conversions, (settings) => new ItemSourceWithSteps(settings));
		RegisterConverter<CompositeSource>(CompositeSource.Conversions, (settings) => new CompositeSource(settings));
		RegisterConverter<ProjectConversionSet>(ProjectConversionSet.Conversions, (settings) => new ProjectConversionSet(settings));
		RegisterConverter<MeltaTravider>(MeltaTravider.Conversions, (settings) => new MeltaTravider(settings));
		RegisterConverter<AttachmentPipeline>(AttachmentPipeline.Conversions, (settings) => new AttachmentPipeline(settings));
		RegisterConverter<ExportSequence>(ExportSequence.Conversions, (settings) => new ExportSequence(settings));
		RegisterConverter<PairStepSource>(PairStepSource.Conversions, (settings) => new PairStepSource(settings));
	}

	/// <summary>
	/// Batch called right after the EmptySourceProvider registration and before the
	/// FileEntrySequence, EmptyPairSource and ChartSource registrations.
	/// </summary>
	private static void RegisterConverterBatch7() {
		RegisterConverter<CadConverter3>(CadConverter3.Conversions, (settings) => new CadConverter3(settings));
		RegisterConverter<CompressionSpreadsheetConverter>(CompressionSpreadsheetConverter.Conversions, (settings) => new CompressionSpreadsheetConverter(settings));
		RegisterConverter<DiagramSpreadsheetConverter>(DiagramSpreadsheetConverter.Conversions, (settings) => new DiagramSpreadsheetConverter(settings));
		RegisterConverter<EBookConverter3>(EBookConverter3.Conversions, (settings) => new EBookConverter3(settings));
		RegisterConverter<EmailConversionProvider3>(EmailConversionProvider3.Conversions, (settings) => new EmailConversionProvider3(settings));
		RegisterConverter<EmailSpreadsheetConverter>(EmailSpreadsheetConverter.Conversions, (settings) => new EmailSpreadsheetConverter(settings));
		RegisterConverter<FinanceSpreadsheetConverter>(FinanceSpreadsheetConverter.Conversions, (settings) => new FinanceSpreadsheetConverter(settings));
		RegisterConverter<ImageConverter5>(ImageConverter5.Conversions, (settings) => new ImageConverter5(settings));
		RegisterConverter<NoteConverter>(NoteConverter.Conversions, (settings) => new NoteConverter(settings));
		RegisterConverter<LogProvider>(LogProvider.Conversions, (settings) => new LogProvider(settings));
		RegisterConverter<MessagePipeline>(MessagePipeline.Conversions, (settings) => new MessagePipeline(settings));
		RegisterConverter<ResolverSequence>(ResolverSequence.Conversions, (settings) => new ResolverSequence(settings));
		RegisterConverter<ProjectManagementConversionSettings>(ProjectManagementConversionSettings.Conversions, (settings) => new ProjectManagementConversionSettings(settings));
		RegisterConverter<MeltaTravider2>(MeltaTravider2.Conversions, (settings) => new MeltaTravider2(settings));
		RegisterConverter<ThinPipelineSource>(ThinPipelineSource.Conversions, (settings) => new ThinPipelineSource(settings));
		RegisterConverter<ArchiveOptionsProvider>(ArchiveOptionsProvider.Conversions, (settings) => new ArchiveOptionsProvider(settings));
		RegisterConverter<HeaderSequences>(HeaderSequences.Conversions, (settings) => new HeaderSequences(settings));
	}

	/// <summary>
	/// Second-to-last batch. Its pairs enter the maps after the ChartSource registration.
	/// </summary>
	private static void RegisterConverterBatch8() {
		RegisterConverter<ImageSource>(ImageSource.Conversions, (settings) => new ImageSource(settings));
		RegisterConverter<CompressionWebConverter>(CompressionWebConverter.Conversions, (settings) => new CompressionWebConverter(settings));
		RegisterConverter<MapSource>(MapSource.Conversions, (settings) => new MapSource(settings));
		RegisterConverter<EBookConversionProvider2>(EBookConversionProvider2.Conversions, (settings) => new EBookConversionProvider2(settings));
		RegisterConverter<EmailWebConverter>(EmailWebConverter.Conversions, (settings) => new EmailWebConverter(settings));
		RegisterConverter<VoidSource>(VoidSource.Conversions, (settings) => new VoidSource(settings));
		RegisterConverter<ShapeTreeSource>(ShapeTreeSource.Conversions, (settings) => new ShapeTreeSource(settings));
		RegisterConverter<MetadataSource>(MetadataSource.Conversions, (settings) => new MetadataSource(settings));
		RegisterConverter<ExportProvider>(ExportProvider.Conversions, (settings) => new ExportProvider(settings));
		RegisterConverter<NoteConverter2>(NoteConverter2.Conversions, (settings) => new NoteConverter2(settings));
		RegisterConverter<ItemSequenceSource>(ItemSequenceSource.Conversions, (settings) => new ItemSequenceSource(settings));
		RegisterConverter<CatalogSource>(CatalogSource.Conversions, (settings) => new CatalogSource(settings));
		RegisterConverter<ChainSource2>(ChainSource2.Conversions, (settings) => new ChainSource2(settings));
		RegisterConverter<ShareProvider>(ShareProvider.Conversions, (settings) => new ShareProvider(settings));
		RegisterConverter<FormatOptionsProvider>(FormatOptionsProvider.Conversions, (settings) => new FormatOptionsProvider(settings));
		RegisterConverter<ContentPipeline>(ContentPipeline.Conversions, (settings) => new ContentPipeline(settings));
		RegisterConverter<WebConversionProvider>(WebConversionProvider.Conversions, (settings) => new WebConversionProvider(settings));
		RegisterConverter<FourItemSource>(FourItemSource.Conversions, (settings) => new FourItemSource(settings));
		RegisterConverter<EmptySourceSet>(EmptySourceSet.Conversions, (settings) => new EmptySourceSet(settings));
		RegisterConverter<ImageSource2>(ImageSource2.Conversions, (settings) => new ImageSource2(settings));
	}

	/// <summary>
	/// Final batch of the registration pass. Once it returns, the static constructor releases the
	/// lock and both maps are complete.
	/// </summary>
	private static void RegisterConverterBatch9() {
		RegisterConverter<CadWordConverter>(CadWordConverter.Conversions, (settings) => new CadWordConverter(settings));
		RegisterConverter<CompressionConverter6>(CompressionConverter6.Conversions, (settings) => new CompressionConverter6(settings));
		RegisterConverter<DiagramToWordConverter>(DiagramToWordConverter.Conversions, (settings) => new DiagramToWordConverter(settings));
		RegisterConverter<DualSource>(DualSource.Conversions, (settings) => new DualSource(settings));
		RegisterConverter<FormatSource>(FormatSource.Conversions, (settings) => new FormatSource(settings));
		RegisterConverter<EmailDatabaseConverter>(EmailDatabaseConverter.Conversions, (settings) => new EmailDatabaseConverter(settings));
		RegisterConverter<GroupSource>(GroupSource.Conversions, (settings) => new GroupSource(settings));
		RegisterConverter<NoteWordConverter>(NoteWordConverter.Conversions, (settings) => new NoteWordConverter(settings));
		RegisterConverter<ConversionSourceProvider>(ConversionSourceProvider.Conversions, (settings) => new ConversionSourceProvider(settings));
		RegisterConverter<PdfWordConverter>(PdfWordConverter.Conversions, (settings) => new PdfWordConverter(settings));
		RegisterConverter<QuerySource>(QuerySource.Conversions, (settings) => new QuerySource(settings));
		RegisterConverter<CollectionProvider>(CollectionProvider.Conversions, (settings) => new CollectionProvider(settings));
		RegisterConverter<ArchiveEntrySource>(ArchiveEntrySource.Conversions, (settings) => new ArchiveEntrySource(settings));
		RegisterConverter<ProviderSource>(ProviderSource.Conversions, (settings) => new ProviderSource(settings));
		RegisterConverter<SettingsProvider>(SettingsProvider.Conversions, (settings) => new SettingsProvider(settings));
		RegisterConverter<BodyPipeline>(BodyPipeline.Conversions, (settings) => new BodyPipeline(settings));
		RegisterConverter<EmptyNodeSource>(EmptyNodeSource.Conversions, (settings) => new EmptyNodeSource(settings));
	}

	/// <summary>
	/// Adding converter types
	/// </summary>
	private static void RegisterConverter<T>(IEnumerable<ConversionPair> conversionPairs, Func<ConverterSettings, T> factory) where T : ConversionPipeline2
	{
		// Each pair is added to two places, in this order. First the source type's
		// PossibleConversions receives the pair, then the pair map receives it. Example: if T's
		// Conversions holds S→D1 and S→D2, the first pass creates PossibleConversions(S) and adds
		// S→D1, then stores (typeof(T), factory) under S→D1. The second pass finds S already
		// present, appends S→D2 and stores the same tuple under S→D2.
		foreach (ConversionPair conversionPair in conversionPairs)
		{
			// The concrete type is stored next to the factory in the pair map. FindConverter
			// returns only the factory, so within this class the type is never read back.
			Type converterType = typeof(T);
			// The first pair seen for a source type creates its PossibleConversions container.
			// Later pairs with the same source reuse it, no matter which converter type they come
			// from.
			if (!SourceFileTypeMap.ContainsKey(conversionPair.Source()))
			{
				// The container is built with the source type it belongs to, so the indexer can
				// hand it out as the full set of conversions for that source.
				SourceFileTypeMap.Add(conversionPair.Source(), new GalnoRas.Conversion.Contracts.PossibleConversions(conversionPair.Source()));
			}
			// This add happens before the pair-map Add below. If that Add throws on a duplicate,
			// the pair has already been appended here, but the failed type initializer keeps the
			// whole class from being used.
			SourceFileTypeMap[conversionPair.Source()].AddConversion(conversionPair);
			// Dictionary.Add throws ArgumentException when an equal ConversionPair is already a
			// key, so each pair may be claimed by only one converter type. The factory is stored
			// as a delegate returning ConversionPipeline2, so callers work with the base type
			// regardless of T.
			ConversionPairToConverterTypeMap.Add(conversionPair, new ValueTuple<Type, Func<ConverterSettings, ConversionPipeline2>>(converterType, factory));
		}
	}

	/// <summary>
	/// Indexer
	/// </summary>
	public PossibleConversions this[FileType fileType]
	{
		// Known source types return the PossibleConversions built at registration. Any other type,
		// including one never listed in any Conversions, returns PossibleConversions.Null instead
		// of throwing.
		get
		{
			// A file type appears as a key only if at least one registered pair uses it as its
			// source. Types that appear only as destinations fall through to the Null result.
			if (!SourceFileTypeMap.ContainsKey(fileType))
			{
				// Returning a shared placeholder lets FindConverter chain FindConversion onto the
				// result without a null check.
				return PossibleConversions.Null;
			}
			// Returns the shared container itself, so every caller sees the same instance that
			// RegisterConverter filled.
			return SourceFileTypeMap[fileType];
		}
	}

	/// <summary>
	/// Gets converter type for conversion pair
	/// </summary>
	/// <param name="sourceFileType">Source file type</param>
	/// <param name="destinationFileType">Destination file type</param>
	public Func<ConverterSettings, ConversionPipeline2> FindConverter(FileType sourceFileType, FileType destinationFileType) {
		// Resolves in two steps. The indexer picks the source's PossibleConversions (or Null),
		// then FindConversion selects the pair for the destination. Example: after the
		// registration traced above, FindConverter(S, D1) yields the pair S→D1, and that pair is
		// then looked up in the pair map.
		ConversionPair conversionPair = this[sourceFileType].FindConversion(destinationFileType);
		// Only pairs stored by RegisterConverter are keys here, so any pair FindConversion yields
		// that was never registered ends the lookup.
		if (!ConversionPairToConverterTypeMap.ContainsKey(conversionPair))
		{
			// A null return means there is no converter for this source and destination. Callers
			// must check for it before invoking the result.
			return null;
		}
		// Returns the factory, not a converter. The caller supplies ConverterSettings and gets a
		// newly constructed pipeline of the registered type on each invocation.
		return ConversionPairToConverterTypeMap[conversionPair].Item2;
	}

	/// <summary>
	/// Static initializers run in declaration order before the static constructor body. This object
	/// therefore exists when the constructor locks on it, even though it is declared below that
	/// constructor.
	/// </summary>
	private static readonly object LockObject = new object();

	/// <summary>
	/// Keyed by source file type. Each value collects every registered pair whose Source() is that
	/// type, across all converter types. Its companion below maps each individual pair to its
	/// converter type and factory, and the two are always filled together in RegisterConverter.
	/// </summary>
	private static readonly IDictionary<FileType, PossibleConversions> SourceFileTypeMap = new Dictionary<FileType, PossibleConversions>();

	/// <summary>
	/// Store converter types
	/// </summary>
	private static readonly IDictionary<ConversionPair, ValueTuple<Type, Func<ConverterSettings, ConversionPipeline2>>> ConversionPairToConverterTypeMap = new Dictionary<ConversionPair, ValueTuple<Type, Func<ConverterSettings, ConversionPipeline2>>>();
}
