/*
 * Builds a fixed catalog of ProviderBase3 instances once and hands out twelve arrays of them.
 * Instances kept in locals appear in more than one array, while those created inline belong to one
 * array only. The internal getters return ProviderBase3 arrays and GetAllSets joins six of them;
 * the public getters return the subset arrays typed as IIdentityProvider.
 */
using System.Linq;

internal static class ProfileSets
{
	private static readonly ProviderBase3[] MainSet;

	private static readonly ProviderBase3[] ExtraSet;

	private static readonly ProviderBase3[] CoreSet;

	private static readonly ProviderBase3[] LegacySet;

	private static readonly ProviderBase3[] SingleSet;

	private static readonly ProviderBase3[] ReviewSet;

	private static readonly ProviderBase3[] ShortSet;

	private static readonly ProviderBase3[] CompactSet;

	private static readonly ProviderBase3[] FullSet;

	private static readonly ProviderBase3[] BasicSet;

	private static readonly ProviderBase3[] MinimalSet;

	private static readonly ProviderBase3[] ReducedSet;

	/// <summary>
	/// Runs once, before the first use of any ProfileSets member, so each shared instance is
	/// created only once and every array is filled before a getter returns it.
	/// </summary>
	static ProfileSets()
	{
		// Locals here go into MainSet and again into later subset arrays; for example,
		// itemProvider sits in MainSet, ShortSet, FullSet and BasicSet as one object.
		ItemProvider4 itemProvider = new ItemProvider4();
		ItemCollectionProvider2 itemCollectionProvider = new ItemCollectionProvider2();
		// MainSet and FullSet hold this same ItemCollectionProvider2 instance.
		TitleValidator titleValidator = new TitleValidator();
		ContentLinkSource contentLinkSource = new ContentLinkSource();
		ContentAnalyzer contentAnalyzer = new ContentAnalyzer();
		MissingAltReport missingAltReport = new MissingAltReport();
		HtmlElementCollector htmlElementCollector = new HtmlElementCollector();
		RelLinkProvider relLinkProvider = new RelLinkProvider();
		LinkValidationRule linkValidationRule = new LinkValidationRule();
		RecordProvider recordProvider = new RecordProvider();
		EmptyElementRule emptyElementRule = new EmptyElementRule();
		TreeNodeProvider treeNodeProvider = new TreeNodeProvider();
		ContentRuleChecker contentRuleChecker = new ContentRuleChecker();
		// The declared length must equal the number of initializer elements or the code does not
		// compile, so adding a provider here means changing 45 too; the same holds below.
		MainSet = new ProviderBase3[45]
		{
			itemProvider,
			itemCollectionProvider,
			titleValidator,
			new TextNodeProvider(),
			contentLinkSource,
			new MatchRule2(),
			contentAnalyzer,
			missingAltReport,
			htmlElementCollector,
			new ListItemRule2(),
			new SiblingRule(),
			new HeadingOrderChecker(),
			new ClassListValidator(),
			new LabelForValidator(),
			new FilteredItemSource(),
			new NodeSpacingRule(),
			new LinkItemProvider(),
			new aamu(),
			new DocumentSectionProvider(),
			new LangStyleProvider(),
			new ItemListProvider3(),
			relLinkProvider,
			new RequirementChecker(),
			new TableRuleChecker(),
			new TitledItemProvider(),
			new CandidateProvider(),
			linkValidationRule,
			new ElementSelectorRule(),
			new ElementItemProvider(),
			new FieldCollector(),
			new XmlLinkResolver(),
			new XmlFileChecker(),
			recordProvider,
			new ItemProvider(),
			new SiblingSpacingRule(),
			emptyElementRule,
			new ElementRules(),
			new DuplicateIdRule(),
			new DuplicateAttributeRule(),
			new sse(),
			new xeb(),
			treeNodeProvider,
			new DocumentPartNode(),
			new RedundantNestedTextRule(),
			contentRuleChecker
		};
		ExtraSet = new ProviderBase3[7]
		{
			new wep(),
			new PrimitiveBindingRule(),
			new PrimitiveTypeFilter(),
			new AllowedValuesRule(),
			new ScaleRatioRule(),
			new NameListMatcher(),
			new ContentFilter2()
		};
		// These locals go into CoreSet and are reused: four of them make up CompactSet,
		// auxiliaryRule is in BasicSet, and duplicateResourceRule is in ShortSet, FullSet and
		// BasicSet.
		kpw auxiliaryRule = new kpw();
		DuplicateResourceRule duplicateResourceRule = new DuplicateResourceRule();
		WordBoxProvider wordBoxProvider = new WordBoxProvider();
		TextSourceHandler textSourceHandler = new TextSourceHandler();
		ItemListProvider itemListProvider = new ItemListProvider();
		ReportBuilder2 reportBuilder = new ReportBuilder2();
		CoreSet = new ProviderBase3[10]
		{
			auxiliaryRule,
			wordBoxProvider,
			textSourceHandler,
			new BreakDetector(),
			itemListProvider,
			new SiblingCheck(),
			new tje(),
			new DefinitionListRule(),
			reportBuilder,
			duplicateResourceRule
		};
		RangeValidationRule rangeValidationRule = new RangeValidationRule();
		MenuItemProvider menuItemProvider = new MenuItemProvider();
		AnchorValidationRule anchorValidationRule = new AnchorValidationRule();
		LegacySet = new ProviderBase3[6]
		{
			new ClassFilterRule(),
			rangeValidationRule,
			new SimpleItemProvider(),
			new ItemListProvider2(),
			menuItemProvider,
			anchorValidationRule
		};
		SingleSet = new ProviderBase3[1] { new KeywordMatcher() };
		// These four instances are also the last four elements of ReducedSet, in the same order.
		itx reviewRule = new itx();
		CsvRowValidator csvRowValidator = new CsvRowValidator();
		ManifestValidator manifestValidator = new ManifestValidator();
		ParagraphReviewRule paragraphReviewRule = new ParagraphReviewRule();
		ReviewSet = new ProviderBase3[4]
		{
			reviewRule,
			csvRowValidator,
			manifestValidator,
			paragraphReviewRule
		};
		// From here on no new providers are created; each element is an instance already placed in
		// MainSet, CoreSet, LegacySet or ReviewSet.
		ShortSet = new ProviderBase3[6]
		{
			itemProvider,
			htmlElementCollector,
			linkValidationRule,
			emptyElementRule,
			duplicateResourceRule,
			menuItemProvider
		};
		CompactSet = new ProviderBase3[4]
		{
			wordBoxProvider,
			textSourceHandler,
			itemListProvider,
			reportBuilder
		};
		FullSet = new ProviderBase3[11]
		{
			itemProvider,
			itemCollectionProvider,
			contentLinkSource,
			contentAnalyzer,
			missingAltReport,
			htmlElementCollector,
			linkValidationRule,
			emptyElementRule,
			menuItemProvider,
			anchorValidationRule,
			duplicateResourceRule
		};
		BasicSet = new ProviderBase3[6]
		{
			itemProvider,
			contentLinkSource,
			relLinkProvider,
			treeNodeProvider,
			auxiliaryRule,
			duplicateResourceRule
		};
		MinimalSet = new ProviderBase3[1] { titleValidator };
		ReducedSet = new ProviderBase3[8]
		{
			rangeValidationRule,
			recordProvider,
			contentRuleChecker,
			titleValidator,
			reviewRule,
			csvRowValidator,
			manifestValidator,
			paragraphReviewRule
		};
	}

	/// <summary>
	/// Returns the stored static array itself rather than a copy, so writing an element through the
	/// result changes it for every later caller.
	/// </summary>
	internal static ProviderBase3[] GetMainSet()
	{
		return MainSet;
	}

	internal static ProviderBase3[] GetExtraSet()
	{
		return ExtraSet;
	}

	internal static ProviderBase3[] GetCoreSet()
	{
		return CoreSet;
	}

	internal static ProviderBase3[] GetLegacySet()
	{
		return LegacySet;
	}

	internal static ProviderBase3[] GetSingleSet()
	{
		return SingleSet;
	}

	/// <summary>
	/// Builds a new array on each call in the order Main, Extra, Core, Legacy, Single, Review,
	/// giving 45 + 7 + 10 + 6 + 1 + 4 = 73 elements; ReviewSet has no getter and is read directly.
	/// The subset arrays are not appended, yet each of their elements is already among these 73,
	/// and no instance repeats.
	/// </summary>
	internal static ProviderBase3[] GetAllSets()
	{
		return GetMainSet().Concat(GetExtraSet()).Concat(GetCoreSet())
			.Concat(GetLegacySet())
			.Concat(GetSingleSet())
			.Concat(ReviewSet)
			.ToArray();
	}

	/// <summary>
	/// The ProviderBase3 array comes back through array covariance as the same object, so storing a
	/// non-ProviderBase3 element through this reference throws ArrayTypeMismatchException.
	/// </summary>
	public static IIdentityProvider[] GetShortSet()
	{
		return ShortSet;
	}

	public static IIdentityProvider[] GetCompactSet()
	{
		return CompactSet;
	}

	public static IIdentityProvider[] GetFullSet()
	{
		return FullSet;
	}

	public static IIdentityProvider[] GetBasicSet()
	{
		return BasicSet;
	}

	public static IIdentityProvider[] GetMinimalSet()
	{
		return MinimalSet;
	}

	public static IIdentityProvider[] GetReducedSet()
	{
		return ReducedSet;
	}
}
