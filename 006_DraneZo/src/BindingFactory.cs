/*
 * Maps a string name to a constructor for a ModelBase-derived handler and builds a fresh handler
 * for each request. A lazily built, process-wide dictionary holds one delegate per key, and each
 * key is produced while the table is built by passing an integer id to StringDecoder2.GetString.
 * CreateHandler looks the name up and forwards its value and ReportElement arguments to the
 * matching delegate, or falls back to a NoOpHandler3 when the name is null or has no registration.
 * The table is built once, on the first lookup with a non-null name, and is only read after that,
 * so every BindingFactory instance shares the same mapping.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds no instance state, because every lookup goes through the static table. Creating several
/// BindingFactory objects therefore costs only the objects themselves and never rebuilds or
/// duplicates the mapping.
/// </summary>
internal sealed class BindingFactory
{
    /// <summary>
    /// The Lazy wrapper defers CreateFactories until Value is first read, so initializing the type
    /// does not build the table. With only a Func supplied, Lazy runs in thread-safe
    /// execution-and-publication mode: concurrent first callers wait while one thread builds, and
    /// all of them see the same dictionary. If CreateFactories throws, Lazy caches that exception
    /// and rethrows it on every later access rather than trying to build again.
    /// </summary>
    private static readonly Lazy<Dictionary<string, Func<string, ReportElement, ModelBase>>> Factories =
        new Lazy<Dictionary<string, Func<string, ReportElement, ModelBase>>>(CreateFactories);

    /// <summary>
    /// Returns a new handler for name, built from value and element. The result is never null,
    /// because every registered delegate ends in a new expression and the fallback is also a new
    /// object. A caller therefore gets either a constructed handler or an exception, which comes
    /// from a constructor or from building the table. For example, a name equal to a registered key
    /// yields that key's type constructed with (value, element), and asking for the same name twice
    /// yields two separate instances.
    /// </summary>
    public ModelBase CreateHandler(string name, string value, ReportElement element)
    {
        // Declared ahead of the lookup because TryGetValue needs a variable of the delegate type
        // to write into. It is only read when the lookup succeeds.
        Func<string, ReportElement, ModelBase> factory;
        // The null test must come first because Dictionary.TryGetValue throws
        // ArgumentNullException for a null key. Since && short-circuits, a null name never reads
        // Factories.Value and so cannot trigger the table build. A non-null name is matched by
        // ordinal comparison, so "Name" and "name" are different keys and no culture rules take
        // part.
        if (name != null && Factories.Value.TryGetValue(name, out factory))
        {
            // value and element are passed on unchanged and unchecked, so whether either may be
            // null is decided by the constructor of the selected type. Any exception from that
            // constructor propagates straight out of CreateHandler.
            return factory(value, element);
        }
        // Reached when name is null or when no entry in the table equals it. That includes names
        // whose registration was skipped because its id produced no key or produced a key already
        // taken. NoOpHandler3 is built with no arguments, so value and element are dropped on this
        // path.
        return new NoOpHandler3();
    }

    /// <summary>
    /// Builds the whole name-to-delegate table in one pass. It is called only through the Lazy
    /// above, so after one successful build it never runs again. Each entry goes through Add, which
    /// turns its integer id into the key and silently skips ids that give a null or already-present
    /// key. The finished dictionary can therefore hold fewer entries than there are registration
    /// lines below.
    /// </summary>
    private static Dictionary<string, Func<string, ReportElement, ModelBase>> CreateFactories()
    {
        // The ordinal comparer matches keys on their exact characters only: case-sensitive,
        // culture-independent, and unaffected by the current thread's culture. Both ContainsKey in
        // Add and TryGetValue in CreateHandler use this same comparer.
        var factories = new Dictionary<string, Func<string, ReportElement, ModelBase>>(StringComparer.Ordinal);
        // Registration order matters only when keys collide: if two ids produce the same key, the
        // earlier line here wins and the later delegate can never be selected. For example, if the
        // id on this line and an id on a later line both produced key K, CreateHandler(K, v, e)
        // would always return a NamedValueOption and never the later type.
        Add(factories, 1580691137, (value, element) => new NamedValueOption(value, element));
        // Each lambda captures nothing and allocates a new object per call. The stored delegates
        // therefore hold no state and can be invoked by concurrent callers without sharing any
        // handler instance.
        Add(factories, 1580655074, (value, element) => new NoOpTask(value, element));
        Add(factories, 1580691539, (value, element) => new ValueResolver(value, element));
        Add(factories, 1580691507, (value, element) => new DefaultedValueSource(value, element));
        Add(factories, 1580680673, (value, element) => new MultiValueSetting(value, element));
        Add(factories, 1580680586, (value, element) => new ListArgumentEvaluator(value, element));
        Add(factories, 1580654991, (value, element) => new NoOpTextHandler(value, element));
        Add(factories, 1580680438, (value, element) => new DirectiveHandler(value, element));
        Add(factories, 1580655000, (value, element) => new TokenDispatcher(value, element));
        Add(factories, 1580680364, (value, element) => new ResourceReference2(value, element));
        Add(factories, 1580725482, (value, element) => new FontFileSource(value, element));
        Add(factories, 1580725491, (value, element) => new ImageResource2(value, element));
        Add(factories, 1580680368, (value, element) => new DimensionSpec(value, element));
        Add(factories, 1580681161, (value, element) => new PercentageRule(value, element));
        Add(factories, 1580681102, (value, element) => new ExpressionValue2(value, element));
        Add(factories, 1580680324, (value, element) => new ResolvedSetting(value, element));
        Add(factories, 1580671911, (value, element) => new PercentageField(value, element));
        Add(factories, 1580694892, (value, element) => new ReferenceResolver3(value, element));
        Add(factories, 1580693855, (value, element) => new PercentExpression(value, element));
        Add(factories, 1580680880, (value, element) => new ExpressionEvaluator2(value, element));
        Add(factories, 1580679530, (value, element) => new DiscountResolver(value, element));
        Add(factories, 1580680862, (value, element) => new ValueEvaluator(value, element));
        Add(factories, 1580693832, (value, element) => new LayoutNode3(value, element));
        Add(factories, 1580691683, (value, element) => new TitledResource(value, element));
        Add(factories, 1580655019, (value, element) => new DeclaredRule(value, element));
        Add(factories, 1580692286, (value, element) => new LabelProvider8(value, element));
        Add(factories, 1580692085, (value, element) => new TypeLabel(value, element));
        Add(factories, 1580691594, (value, element) => new NamedEntry(value, element));
        Add(factories, 1580654665, (value, element) => new EntryHandler(value, element));
        Add(factories, 1580692417, (value, element) => new DefaultLabelItem(value, element));
        Add(factories, 1580691996, (value, element) => new DescriptionProvider(value, element));
        Add(factories, 1580726021, (value, element) => new StyleNode2(value, element));
        Add(factories, 1580691628, (value, element) => new DefaultNameProvider3(value, element));
        Add(factories, 1580692459, (value, element) => new LabelProvider13(value, element));
        Add(factories, 1580692006, (value, element) => new NamedComponent(value, element));
        Add(factories, 1580725400, (value, element) => new ThemeResolver(value, element));
        Add(factories, 1580725414, (value, element) => new ListRuleKey(value, element));
        // The ids in this list follow no numeric order and need none, because Add uses each id
        // only to produce a key and dictionary lookups do not depend on insertion order.
        // Reordering lines changes behaviour only where two ids produce the same key.
        Add(factories, 1580691638, (value, element) => new NamedTypeInfo(value, element));
        Add(factories, 1580654702, (value, element) => new PlainDirective(value, element));
        Add(factories, 1580692365, (value, element) => new DefaultLayer(value, element));
        Add(factories, 1580692168, (value, element) => new FallbackDisplayName(value, element));
        Add(factories, 1580726033, (value, element) => new LineStyleElement(value, element));
        Add(factories, 1580692319, (value, element) => new FallbackFontName(value, element));
        Add(factories, 1580692378, (value, element) => new MarkerBinding(value, element));
        Add(factories, 1580692177, (value, element) => new BodyTextElement(value, element));
        Add(factories, 1580726136, (value, element) => new StrokeStyle7(value, element));
        Add(factories, 1580692327, (value, element) => new DisplayNameSource(value, element));
        Add(factories, 1580692386, (value, element) => new NamedProvider2(value, element));
        Add(factories, 1580692217, (value, element) => new UnitNameProvider(value, element));
        Add(factories, 1580679396, (value, element) => new ParameterEvaluator(value, element));
        Add(factories, 1580679308, (value, element) => new PairValueRule(value, element));
        Add(factories, 1580692238, (value, element) => new DefaultNameProvider4(value, element));
        Add(factories, 1580654706, (value, element) => new NamedChange(value, element));
        Add(factories, 1580692037, (value, element) => new DefaultFontStyle(value, element));
        Add(factories, 1580692096, (value, element) => new TitleNode(value, element));
        Add(factories, 1580725427, (value, element) => new PathNodeBuilder(value, element));
        Add(factories, 1580726121, (value, element) => new ExpressionBuilder(value, element));
        Add(factories, 1580692241, (value, element) => new ResolvedValueEntry(value, element));
        Add(factories, 1580692076, (value, element) => new ProviderName(value, element));
        Add(factories, 1580692139, (value, element) => new LabelProvider3(value, element));
        Add(factories, 1580726108, (value, element) => new BoxShorthandHandler(value, element));
        Add(factories, 1580719880, (value, element) => new KeyedReference(value, element));
        Add(factories, 1580679936, (value, element) => new FontSettingHandler(value, element));
        Add(factories, 1580672840, (value, element) => new VariableRule(value, element));
        Add(factories, 1580695103, (value, element) => new ContentTypeResolver(value, element));
        Add(factories, 1580654608, (value, element) => new DeferredAssignment(value, element));
        Add(factories, 1580654624, (value, element) => new LabelNode(value, element));
        Add(factories, 1580654643, (value, element) => new BoundElement3(value, element));
        Add(factories, 1580680190, (value, element) => new ShadingStyle(value, element));
        Add(factories, 1580680106, (value, element) => new RichTextSegment(value, element));
        Add(factories, 1580654808, (value, element) => new WildcardMatchRule(value, element));
        Add(factories, 1580654845, (value, element) => new FontScaleRule(value, element));
        Add(factories, 1580679800, (value, element) => new PropertyValueResolver(value, element));
        Add(factories, 1580693753, (value, element) => new NamedBinding(value, element));
        Add(factories, 1580719223, (value, element) => new ValueField(value, element));
        Add(factories, 1580726051, (value, element) => new NullPlaceholderItem(value, element));
        Add(factories, 1580696711, (value, element) => new ColorValue7(value, element));
        // Only delegates are stored while the table is built; no handler type is constructed here.
        // Each constructor runs later, on every CreateHandler call that selects its key, so a
        // faulty constructor surfaces as an exception from CreateHandler and does not stop the
        // rest of the table from loading.
        Add(factories, 1580679908, (value, element) => new LinkedResource(value, element));
        Add(factories, 1580719152, (value, element) => new ValueFormatter(value, element));
        Add(factories, 1580719325, (value, element) => new PercentageFormula(value, element));
        Add(factories, 1580719793, (value, element) => new NamedField(value, element));
        Add(factories, 1580718429, (value, element) => new DiscountCalculator(value, element));
        Add(factories, 1580671403, (value, element) => new PercentExpression2(value, element));
        Add(factories, 1580700696, (value, element) => new BindingBase(value, element));
        Add(factories, 1580671391, (value, element) => new FloatProperty(value, element));
        Add(factories, 1580654730, (value, element) => new NameResolver3(value, element));
        Add(factories, 1580654744, (value, element) => new StubOperation(value, element));
        Add(factories, 1580654738, (value, element) => new LiteralNode(value, element));
        Add(factories, 1580654754, (value, element) => new DetachedHandler(value, element));
        Add(factories, 1580655437, (value, element) => new NoOpCommand(value, element));
        Add(factories, 1580726219, (value, element) => new EnvironmentVariableNode(value, element));
        Add(factories, 1580716886, (value, element) => new FontNameResolver(value, element));
        Add(factories, 1580633191, (value, element) => new FilterCommand(value, element));
        Add(factories, 1580633930, (value, element) => new PatternSource(value, element));
        Add(factories, 1580633952, (value, element) => new StringMatchRule(value, element));
        Add(factories, 1580718200, (value, element) => new ElementCountEntry(value, element));
        Add(factories, 1580693622, (value, element) => new AttributeValue(value, element));
        Add(factories, 1580716174, (value, element) => new DelimitedList(value, element));
        Add(factories, 1580679627, (value, element) => new ValueTrimmer(value, element));
        Add(factories, 1580695505, (value, element) => new PathResolver6(value, element));
        Add(factories, 1580695371, (value, element) => new NamedContext(value, element));
        Add(factories, 1580694675, (value, element) => new DeferredBinding(value, element));
        Add(factories, 1580716745, (value, element) => new NamedBinding6(value, element));
        Add(factories, 1580695417, (value, element) => new SettingBinding(value, element));
        Add(factories, 1580697201, (value, element) => new PathEntryBuilder(value, element));
        Add(factories, 1580726268, (value, element) => new FontFamilyMatcher(value, element));
        Add(factories, 1580655470, (value, element) => new NoOpWriter(value, element));
        Add(factories, 1580726158, (value, element) => new FormulaField2(value, element));
        Add(factories, 1580691674, (value, element) => new DecimalText(value, element));
        Add(factories, 1580655372, (value, element) => new PresetItem(value, element));
        Add(factories, 1580726174, (value, element) => new ValueResolver3(value, element));
        Add(factories, 1580726185, (value, element) => new ValueNormalizingField(value, element));
        Add(factories, 1580726202, (value, element) => new PatternFilter(value, element));
        Add(factories, 1580655385, (value, element) => new TextEntryHandler(value, element));
        Add(factories, 1580716602, (value, element) => new NoOpSink(value, element));
        Add(factories, 1580655398, (value, element) => new EnabledHandler(value, element));
        Add(factories, 1580655555, (value, element) => new CacheEntry2(value, element));
        Add(factories, 1580655586, (value, element) => new PlaceholderOperation3(value, element));
        Add(factories, 1580655493, (value, element) => new PassthroughHandler2(value, element));
        Add(factories, 1580725828, (value, element) => new ComputedValueField(value, element));
        Add(factories, 1580655505, (value, element) => new DefaultKeyMapping(value, element));
        Add(factories, 1580655700, (value, element) => new HyphenFallbackRun(value, element));
        Add(factories, 1580655521, (value, element) => new ReferenceEvaluator(value, element));
        Add(factories, 1580655182, (value, element) => new AutoValueNode(value, element));
        Add(factories, 1580656004, (value, element) => new IndentProperty(value, element));
        Add(factories, 1580656061, (value, element) => new NumericCell(value, element));
        Add(factories, 1580718051, (value, element) => new NamedReference(value, element));
        // Every registration shares the (value, element) signature fixed by the dictionary's
        // delegate type. A handler that needs other inputs cannot be listed here unless Factories,
        // CreateHandler, CreateFactories and Add all change to the new delegate type together.
        Add(factories, 1580655215, (value, element) => new PlaceholderNode3(value, element));
        Add(factories, 1580655225, (value, element) => new NamedStage(value, element));
        Add(factories, 1580655113, (value, element) => new TextWrapSetting(value, element));
        Add(factories, 1580655122, (value, element) => new TextSettingWithDefault(value, element));
        Add(factories, 1580695525, (value, element) => new PercentValueEvaluator(value, element));
        Add(factories, 1580655156, (value, element) => new PercentageRule2(value, element));
        Add(factories, 1580655337, (value, element) => new ValueFormula(value, element));
        Add(factories, 1580655234, (value, element) => new ComputedFieldValue(value, element));
        Add(factories, 1580671536, (value, element) => new SimpleTextElement(value, element));
        Add(factories, 1580655287, (value, element) => new EmptyRenderer(value, element));
        Add(factories, 1580658011, (value, element) => new PatternOverride(value, element));
        Add(factories, 1580693772, (value, element) => new ResourceValue(value, element));
        Add(factories, 1580693784, (value, element) => new PathResolver8(value, element));
        Add(factories, 1580693799, (value, element) => new QualifiedElement(value, element));
        Add(factories, 1580671922, (value, element) => new NameResolver(value, element));
        Add(factories, 1580658018, (value, element) => new EmptyNode3(value, element));
        Add(factories, 1580657927, (value, element) => new PathResolver4(value, element));
        Add(factories, 1580719559, (value, element) => new PercentageFormula2(value, element));
        Add(factories, 1580657964, (value, element) => new SettingParser(value, element));
        Add(factories, 1580694051, (value, element) => new NumberedFieldProcessor(value, element));
        Add(factories, 1580657968, (value, element) => new DefaultAttributeBinding(value, element));
        Add(factories, 1580719364, (value, element) => new PathMatchRule(value, element));
        Add(factories, 1580658132, (value, element) => new ValueExpression2(value, element));
        Add(factories, 1580725851, (value, element) => new DisplayNamed2(value, element));
        Add(factories, 1580724309, (value, element) => new NamedValueBinding(value, element));
        Add(factories, 1580658169, (value, element) => new PatternRule(value, element));
        Add(factories, 1580694496, (value, element) => new ResourceLink(value, element));
        Add(factories, 1580725868, (value, element) => new PercentFormula(value, element));
        Add(factories, 1580658058, (value, element) => new NoOpBinding2(value, element));
        Add(factories, 1580658087, (value, element) => new NamedItem2(value, element));
        Add(factories, 1580725805, (value, element) => new CommandParser(value, element));
        Add(factories, 1580725792, (value, element) => new ElementNameProvider(value, element));
        Add(factories, 1580725964, (value, element) => new ElementNameProvider2(value, element));
        Add(factories, 1580725982, (value, element) => new NameProvider2(value, element));
        Add(factories, 1580725995, (value, element) => new DefaultLabelSource(value, element));
        Add(factories, 1580666718, (value, element) => new EmptyContentTask(value, element));
        Add(factories, 1580716034, (value, element) => new NamedBinding5(value, element));
        Add(factories, 1580716958, (value, element) => new NamedConfiguration(value, element));
        Add(factories, 1580657738, (value, element) => new CountCommand(value, element));
        Add(factories, 1580692811, (value, element) => new ResolvedValueSetting(value, element));
        Add(factories, 1580726010, (value, element) => new IntegerText(value, element));
        Add(factories, 1580657749, (value, element) => new NamedSource2(value, element));
        Add(factories, 1580657767, (value, element) => new ReadOnlyValueField(value, element));
        Add(factories, 1580657685, (value, element) => new NullTransformStep(value, element));
        Add(factories, 1580657866, (value, element) => new NamedSetting(value, element));
        Add(factories, 1580657894, (value, element) => new BoundNode(value, element));
        Add(factories, 1580657905, (value, element) => new CountLabel(value, element));
        Add(factories, 1580657793, (value, element) => new FallbackFontSelector(value, element));
        Add(factories, 1580663430, (value, element) => new NamedCommandSetup(value, element));
        Add(factories, 1580663461, (value, element) => new ValueWithDefault(value, element));
        Add(factories, 1580716657, (value, element) => new PlainValueRule(value, element));
        Add(factories, 1580672209, (value, element) => new NoOpBinding3(value, element));
        Add(factories, 1580657831, (value, element) => new DefaultLink(value, element));
        Add(factories, 1580725941, (value, element) => new ArgumentNodeBuilder(value, element));
        Add(factories, 1580657844, (value, element) => new DisplayNameProvider6(value, element));
        Add(factories, 1580658496, (value, element) => new DefaultNameProvider7(value, element));
        Add(factories, 1580724555, (value, element) => new TitledItem(value, element));
        Add(factories, 1580658543, (value, element) => new DefaultNameProvider2(value, element));
        Add(factories, 1580724566, (value, element) => new CmykLabelProvider(value, element));
        Add(factories, 1580724579, (value, element) => new DisplayNameProvider3(value, element));
        Add(factories, 1580658553, (value, element) => new LabelProvider2(value, element));
        Add(factories, 1580724495, (value, element) => new NamedNode2(value, element));
        Add(factories, 1580658437, (value, element) => new ContentOperation(value, element));
        Add(factories, 1580658450, (value, element) => new NoOpBinding(value, element));
        Add(factories, 1580658490, (value, element) => new AttributeBinding(value, element));
        Add(factories, 1580658626, (value, element) => new RecordBinding(value, element));
        Add(factories, 1580671467, (value, element) => new TextValueBinding(value, element));
        Add(factories, 1580658657, (value, element) => new NamedEntry3(value, element));
        Add(factories, 1580694903, (value, element) => new PathResolver2(value, element));
        Add(factories, 1580671448, (value, element) => new ValueFieldProcessor(value, element));
        Add(factories, 1580658565, (value, element) => new PassthroughCommand(value, element));
        Add(factories, 1580658585, (value, element) => new NamedHandler2(value, element));
        Add(factories, 1580658603, (value, element) => new ActionBinding(value, element));
        Add(factories, 1580719682, (value, element) => new ValueBinding(value, element));
        Add(factories, 1580658612, (value, element) => new ContentOperationWrapper(value, element));
        Add(factories, 1580658246, (value, element) => new NamedSink2(value, element));
        Add(factories, 1580724516, (value, element) => new ScriptPathResolver(value, element));
        Add(factories, 1580658256, (value, element) => new OptionalSink(value, element));
        Add(factories, 1580658275, (value, element) => new EmptyRun(value, element));
        Add(factories, 1580658197, (value, element) => new PassiveRenderer(value, element));
        Add(factories, 1580663381, (value, element) => new FallbackNameResolver(value, element));
        Add(factories, 1580671512, (value, element) => new NamedValueHandler(value, element));
        Add(factories, 1580658230, (value, element) => new LabelBinding(value, element));
        Add(factories, 1580716244, (value, element) => new NullDispatcher(value, element));
        Add(factories, 1580695501, (value, element) => new PassThroughValueSource(value, element));
        Add(factories, 1580658370, (value, element) => new TemplateValue(value, element));
        Add(factories, 1580658409, (value, element) => new PlaceholderNode(value, element));
        Add(factories, 1580658417, (value, element) => new ConditionalValueOption(value, element));
        Add(factories, 1580716721, (value, element) => new NamedNodeRef(value, element));
        Add(factories, 1580658334, (value, element) => new NamedLink3(value, element));
        Add(factories, 1580716775, (value, element) => new PlaceholderNode2(value, element));
        Add(factories, 1580716681, (value, element) => new NamedSink(value, element));
        Add(factories, 1580658357, (value, element) => new NamedResourceEntry(value, element));
        Add(factories, 1580656976, (value, element) => new PlaceholderOperation2(value, element));
        Add(factories, 1580719903, (value, element) => new DefaultNameProvider(value, element));
        Add(factories, 1580670957, (value, element) => new NoOpStep(value, element));
        Add(factories, 1580719591, (value, element) => new DashStyleRule2(value, element));
        Add(factories, 1580719396, (value, element) => new TextValueOperation(value, element));
        Add(factories, 1580656993, (value, element) => new PassThroughHandler(value, element));
        Add(factories, 1580636990, (value, element) => new FunctionValueHandler(value, element));
        // A new handler needs only another Add line. Its key becomes available on the next build
        // of the table, which in a running process means never once Lazy has produced a value. A
        // key that collides with an earlier line is dropped without any error, so the only sign of
        // the mistake is a NoOpHandler3 coming back from CreateHandler.
        Add(factories, 1580657010, (value, element) => new ResourceLink2(value, element));
        Add(factories, 1580656921, (value, element) => new NameMatchOperator(value, element));
        Add(factories, 1580656938, (value, element) => new NoOpHandler5(value, element));
        Add(factories, 1580656953, (value, element) => new CallbackSink(value, element));
        Add(factories, 1580717151, (value, element) => new TextEntryHandlerCopy(value, element));
        Add(factories, 1580657094, (value, element) => new EmptyStringOption(value, element));
        Add(factories, 1580674644, (value, element) => new LabelProvider4(value, element));
        Add(factories, 1580674662, (value, element) => new ConditionalEntry(value, element));
        Add(factories, 1580693193, (value, element) => new TypeLabelProvider3(value, element));
        Add(factories, 1580680914, (value, element) => new NameProvider5(value, element));
        Add(factories, 1580680948, (value, element) => new PrefixedNameProvider(value, element));
        Add(factories, 1580674951, (value, element) => new FieldDescriptor4(value, element));
        Add(factories, 1580674960, (value, element) => new ExtendedField(value, element));
        Add(factories, 1580693203, (value, element) => new DefaultNameProvider6(value, element));
        Add(factories, 1580680740, (value, element) => new TitleProvider3(value, element));
        Add(factories, 1580680905, (value, element) => new NamedElement4(value, element));
        Add(factories, 1580693126, (value, element) => new PercentageCalculatedField(value, element));
        Add(factories, 1580693236, (value, element) => new DisplayLabel(value, element));
        Add(factories, 1580694163, (value, element) => new PlaceholderElement4(value, element));
        Add(factories, 1580657132, (value, element) => new DefaultBlock(value, element));
        Add(factories, 1580657120, (value, element) => new NamedVisitor(value, element));
        Add(factories, 1580657037, (value, element) => new ResourceOperator(value, element));
        Add(factories, 1580657049, (value, element) => new ValueBuffer(value, element));
        Add(factories, 1580657057, (value, element) => new ReadOnlyNamedField(value, element));
        Add(factories, 1580717636, (value, element) => new ImageLoader(value, element));
        Add(factories, 1580718191, (value, element) => new ResourceNode2(value, element));
        Add(factories, 1580657075, (value, element) => new NamedNode3(value, element));
        Add(factories, 1580693607, (value, element) => new WildcardRule(value, element));
        Add(factories, 1580656734, (value, element) => new EmptyRule(value, element));
        Add(factories, 1580656749, (value, element) => new NamedSubscription(value, element));
        // The build cost is paid once. All 289 registration lines, each with one GetString call
        // and at most one insert, run on the first CreateHandler call with a non-null name. Every
        // later call costs a single hash lookup plus one allocation.
        Add(factories, 1580656752, (value, element) => new NoOpHandler4(value, element));
        Add(factories, 1580656640, (value, element) => new TargetMatcher(value, element));
        Add(factories, 1580656685, (value, element) => new ConditionalSetting(value, element));
        Add(factories, 1580656844, (value, element) => new TitleResolver(value, element));
        Add(factories, 1580656879, (value, element) => new ResultHandler(value, element));
        Add(factories, 1580656777, (value, element) => new NamedBinding2(value, element));
        Add(factories, 1580656809, (value, element) => new NamedHandler3(value, element));
        Add(factories, 1580724533, (value, element) => new FontNameMapper(value, element));
        Add(factories, 1580718209, (value, element) => new MetadataEntry(value, element));
        Add(factories, 1580656817, (value, element) => new BasicHandler(value, element));
        Add(factories, 1580724676, (value, element) => new ClassFilter(value, element));
        Add(factories, 1580657501, (value, element) => new PassiveHandler(value, element));
        Add(factories, 1580718091, (value, element) => new PercentageCalculator(value, element));
        Add(factories, 1580657516, (value, element) => new NoOpRule3(value, element));
        Add(factories, 1580671993, (value, element) => new ValueEntry(value, element));
        Add(factories, 1580697898, (value, element) => new LabelOverride(value, element));
        Add(factories, 1580657534, (value, element) => new NamedBinding4(value, element));
        Add(factories, 1580657408, (value, element) => new AttachableHandler(value, element));
        Add(factories, 1580724734, (value, element) => new PercentageCell(value, element));
        Add(factories, 1580724613, (value, element) => new ScriptResolver(value, element));
        Add(factories, 1580657453, (value, element) => new NamedDescriptor(value, element));
        Add(factories, 1580657470, (value, element) => new NamedLink(value, element));
        Add(factories, 1580724648, (value, element) => new ResourceDirective(value, element));
        Add(factories, 1580666022, (value, element) => new DefaultValueResolver(value, element));
        Add(factories, 1580694119, (value, element) => new ResourceValue2(value, element));
        Add(factories, 1580672231, (value, element) => new TextSegment7(value, element));
        Add(factories, 1580724628, (value, element) => new ValueCalculator(value, element));
        Add(factories, 1580724296, (value, element) => new PathResolver3(value, element));
        Add(factories, 1580657613, (value, element) => new AttachedHandler(value, element));
        Add(factories, 1580657631, (value, element) => new TargetResolver(value, element));
        Add(factories, 1580670569, (value, element) => new DefaultField(value, element));
        Add(factories, 1580724666, (value, element) => new MessageHandler(value, element));
        // Lazy keeps the returned dictionary, and nothing in this class writes to it after this
        // point. Readers in CreateHandler use TryGetValue without any lock because no writer
        // exists once the build has finished.
        return factories;
    }

    /// <summary>
    /// Registers one delegate under the key derived from nameId. The checks make the build tolerant
    /// of unusable ids. A null key is ignored instead of making Dictionary.Add throw
    /// ArgumentNullException, and a key already present is kept instead of making Dictionary.Add
    /// throw ArgumentException. As a result, one bad or repeated id cannot abort the whole table
    /// and leave the Lazy holding a cached exception.
    /// </summary>
    private static void Add(
        Dictionary<string, Func<string, ReportElement, ModelBase>> factories,
        int nameId,
        Func<string, ReportElement, ModelBase> factory)
    {
        // The key is whatever StringDecoder2.GetString returns for nameId. Nothing here checks its
        // content beyond the null test below, and any exception thrown by GetString propagates out
        // of CreateFactories, where Lazy caches it.
        string key = StringDecoder2.GetString(nameId);
        // ContainsKey uses the dictionary's ordinal comparer, so two keys that differ only in
        // letter case both get added as separate entries. Only exactly equal keys count as
        // duplicates, and for those the first one registered is kept.
        if (key != null && !factories.ContainsKey(key))
        {
            // Reached only with a non-null key that is not yet present, so this Add cannot throw
            // for either a null or a duplicate key.
            factories.Add(key, factory);
        }
    }
}
