/*
 * Keeps two tables of prototype ConfigNode2 objects, keyed by the string each one returns from
 * __n16eab3381e3b27ffdec9deab. CreateComponent hands out CloneTyped copies from one table or the
 * other, depending on the ProtocolVersion. GetInstance builds a single shared registry on its
 * first call, so every prototype is constructed once and then reused by all later callers. The
 * class also works as a factory in two other places: CreateLayoutEngine picks an engine type from
 * the source's layout direction, and CreateHandler picks a document handler from a content-type
 * string, falling back to TextSetting2.
 */
using System;
using System.Collections.Generic;

internal sealed class ComponentRegistry
{
	/// <summary>
	/// Version 1 prototypes, keyed by name. Callers never receive these instances directly, only
	/// clones of them.
	/// </summary>
	private Dictionary<String, ConfigNode2> primaryComponents;
	/// <summary>
	/// Version 2 prototypes, filled the same way as the primary table.
	/// </summary>
	private Dictionary<String, ConfigNode2> secondaryComponents;
	/// <summary>
	/// Stays null until the first GetInstance call creates it.
	/// </summary>
	private static ComponentRegistry instance;

	private ComponentRegistry()
	{
		primaryComponents = new Dictionary<String, ConfigNode2>();
		ConfigNode2[] primary =
		{
			new tal(),
			new qnt(),
			new ModuleProvider(),
			new LayoutElement(),
			new oet(),
			new FillRenderer(),
			new urm(),
			new qln(),
			new NamedFontFamily(),
			new kno(),
			new qkv(),
			new UserPreferences(),
			new qcx(),
			new EmptyStyleElement(),
			new uro(),
			new CertificateHandlerDescriptor(),
			new PropertyAccessor2(),
			new DefaultFormatter(),
			new bhf(),
			new ejf(),
			new fcm(),
			new NameProvider6(),
			new hpt(),
			new EmptyDependencyNode(),
			new LayoutMetrics(),
			new ValueProvider2(),
			new ecs(),
			new TextNode9(),
			new ynh(),
			new bmo(),
			new ucd(),
			new NameProvider2(),
			new CategoryNodeReader(),
			new scp(),
			new NamedEntity(),
			new pvy(),
			new NullTypeDescriptor(),
			new NameProvider8(),
			new FallbackSection(),
			new DocumentSectionLoader(),
			new Element3(),
			new dry(),
			new CloneableKeyed(),
			new jzu(),
			new KeyProvider2(),
			new NamedRecord2(),
			new ShapeRenderer2(),
			new iqr(),
			new pkf(),
			new aate(),
			new CompositeStyleHandler(),
			new FallbackHandler2(),
			new Labels(),
			new EmbeddedImage(),
			new bhg(),
			new dfc(),
			new zol(),
			new tfj(),
			new EntryLookup(),
			new PlainNode(),
			new LabelElement2(),
			new SupportedNamesProvider(),
			new fek(),
			new ProviderDescriptor(),
			new MarginSet(),
			new amy(),
			new DimensionValue(),
			new rqc(),
			new rdv(),
			new rqd(),
			new zok(),
			new SecondaryPlugin(),
			new pka(),
			new DescriptorProvider(),
			new CatalogSource(),
			new StyleProvider(),
			new ecr(),
			new pkb(),
			new sss(),
			new EntityModel(),
			new aaxi(),
			new ulg(),
			new hal(),
			new BorderPainter(),
			new uxh(),
			new ScriptSettings(),
			new NameProvider7(),
			new eoy(),
			new TagNames(),
			new DependentNode(),
			new tbh(),
			new MarkerShape(),
			new DefaultPlugin(),
			new ElementModel(),
			new ulf(),
			new knp(),
			new jzm(),
			new AttributeNames3(),
			new riu(),
			new kcl(),
			new dxm(),
			new qns(),
			new tak(),
			new uia(),
			new ListValue(),
			new RuleSet(),
			new zqx(),
			new ify(),
			new StandardFontFamily()
		};
		foreach (var component in primary)
		{
			// This is an indexer assignment, not Add. If two prototypes report the same key, the
			// one later in the array replaces the earlier one and no exception is thrown.
			primaryComponents[component.__n16eab3381e3b27ffdec9deab()] = component;
		}

		secondaryComponents = new Dictionary<String, ConfigNode2>();
		ConfigNode2[] secondary =
		{
			new IFontSubstitutor(),
			new ConfigSource(),
			new FontResolver2(),
			new ProviderDescriptor2(),
			new DescriptorProvider2(),
			new kby(),
			new yoy(),
			new NameInfoProvider(),
		};
		foreach (var component in secondary)
		{
			// Same keying rule as the primary table: on a duplicate key, the last prototype wins.
			secondaryComponents[component.__n16eab3381e3b27ffdec9deab()] = component;
		}
	}

	internal static ComponentRegistry GetInstance()
	{
		// Only the first call constructs the registry. Later calls return the same object with the
		// same tables.
		if (instance == null)
		{
			instance = new ComponentRegistry();
		}

		return instance;
	}

	internal ConfigNode2 CreateComponent(String name, ProtocolVersion version)
	{
		try
		{
			// Version 1 reads the primary table and version 2 reads the secondary one. Any other
			// version throws ArgumentException. A name missing from the chosen table throws
			// KeyNotFoundException from the dictionary indexer.
			switch (version)
			{
				case (ProtocolVersion)1:
					return primaryComponents[name].CloneTyped();
				case (ProtocolVersion)2:
					return secondaryComponents[name].CloneTyped();
				default:
					throw new System.ArgumentException();
			}
		}
		catch (Exception)
		{
			// The exception is rethrown unchanged, so the caller sees the original type and stack
			// trace.
			throw;
		}
	}

	internal LayoutElement2 CreateLayoutEngine(LayoutSource source)
	{
		// A null source is reported as ArgumentException before any method is called on it.
		if (source == null)
		{
			throw new System.ArgumentException();
		}

		// Each listed direction maps to exactly one engine type, built around the same source. A
		// direction not listed here throws ArgumentException.
		switch (source.__n25b04fd5c4dce67b7f4015ce())
		{
			case ValueParser.LayoutDirection.Position:
				return new TextNode8(source);
			case ValueParser.LayoutDirection.LeftRightTopBottom:
				return new FlowLayout(source);
			case ValueParser.LayoutDirection.RightLeftTopBottom:
				return new skq(source);
			case ValueParser.LayoutDirection.Row:
				return new EmptyBehavior(source);
			case ValueParser.LayoutDirection.Table:
				return new tqv(source);
			case ValueParser.LayoutDirection.TopBottom:
				return new ColumnLayout(source);
			default:
				throw new System.ArgumentException();
		}
	}

	internal DocumentNode CreateHandler(string contentType)
	{
		// contentType is compared with string == against three table strings, and the first match
		// wins. Anything else, null included, gets a new TextSetting2.
		if (contentType == StringTable5.Lookup(-844424177))
			return new ComponentVector();
		if (contentType == StringTable5.Lookup(-844424154))
			return new cqt();
		if (contentType == StringTable5.Lookup(-844424131))
			return new uwy();
		return new TextSetting2();
	}
}
