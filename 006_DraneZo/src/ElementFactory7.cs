/*
 * Acts as a lazily created single instance that builds two name-keyed registries of ConfigNode
 * objects, each keyed by the node's own GetName(), and then answers lookups from them. GetHandler
 * chooses a registry by Flag and returns the stored node's ParentNode() result. CreateLayoutEngine
 * maps a holder's LayoutFlow to one of six layout container types. CreateTagHandler maps a tag
 * name to an OptionItemBase subtype and falls back to NamedStringValue.
 */
using System;
using System.Collections.Generic;

internal sealed class ElementFactory7
{
	/// <summary>
	/// This registry is used for Flag.Style2010 lookups.
	/// </summary>
	private Dictionary<string, ConfigNode> handlers;

	/// <summary>
	/// This registry is used for Flag.Style2013B lookups.
	/// </summary>
	private Dictionary<string, ConfigNode> extendedHandlers;

	/// <summary>
	/// Created on the first GetInstance call and reused after that.
	/// </summary>
	private static ElementFactory7 instance = null;

	private ElementFactory7()
	{
		this.handlers = new Dictionary<string, ConfigNode>();
		ConfigNode[] array = new ConfigNode[]
		{
			new DefaultTask(),
			new MetricsXmlElement(),
			new ImageElementInfo(),
			new DefaultTextLayout(),
			new DefaultHandler2(),
			new ImageElement5(),
			new DataRefNode(),
			new TypeNameProvider(),
			new KeyedTask(),
			new BooleanSetting(),
			new DrawingElement2(),
			new SettingsEntry(),
			new NoDefaults(),
			new DefaultTemplate(),
			new ShapeRenderer4(),
			new TypeNameProvider2(),
			new ConfigSection(),
			new SimpleTagType(),
			new CatalogDescriptor(),
			new BulletArea(),
			new BreakHandler(),
			new VersionSetting(),
			new VersionReader(),
			new PlainTextFormat(),
			new SizeProvider(),
			new NumericValueReader2(),
			new ConfigValue(),
			new TextValue3(),
			new DateFormatConverter(),
			new DecimalValue2(),
			new BasicDefaults(),
			new OptionNames(),
			new LinkNode(),
			new CommandBase_Impl(),
			new TextBoxShape(),
			new SettingsReader2(),
			new NotSupportedEntry(),
			new PrimaryDescriptor(),
			new DefaultProvider2(),
			new XmlNodeSerializer(),
			new LabelShape(),
			new StringValue5(),
			new KeyedCloneable(),
			new TurbulenceDescriptor(),
			new CharacterTable(),
			new ReportItem(),
			new LayerElement(),
			new ProviderFactory(),
			new ScaledValueHolder(),
			new SettingsRecord2(),
			new DescriptorProvider3(),
			new ItemDescriptor(),
			new Preferences(),
			new ImageElement6(),
			new PlaceholderElement3(),
			new CountSetting(),
			new ExtensionDescriptor2(),
			new SelectionInfo(),
			new ImageElementSettings(),
			new KeyNameItem(),
			new ArrowShape(),
			new DefaultDescriptor6(),
			new EmptyDescriptor(),
			new PlainTextOptions(),
			new MeasurementProvider(),
			new EmptyNode2(),
			new ParameterSet2(),
			new PlainAdapter(),
			new NumberFormatter(),
			new SettingsStore4(),
			new CloneableName(),
			new DefaultFontProvider(),
			new CloneableNode(),
			new ActionDescriptor(),
			new PropertyKindDescriptor(),
			new SettingsReader(),
			new ProviderDescriptor(),
			new HatchPainter(),
			new ChoiceFieldBase(),
			new PathLayoutFactory(),
			new TableBodyHandler(),
			new XmlNodeBuilder(),
			new DescriptorItem(),
			new ShapeDecorator(),
			new XmlAttributeHandler(),
			new CatalogEntry(),
			new KeyedTemplate(),
			new SymbolFontProvider(),
			new SecondaryDescriptor(),
			new TypeDescriptor2(),
			new OperatorNameSource(),
			new DefaultNode2(),
			new DescriptorProvider4(),
			new DrawingElement(),
			new ServiceRegistry(),
			new BoolFlagOption(),
			new DefaultDescriptor4(),
			new Descriptor2(),
			new TitledItem2(),
			new TextElement3(),
			new LabelItem(),
			new TextElement2(),
			new XmlElementHandler(),
			new CombinedDefaults(),
			new TypeNameOperation(),
			new SpreadsheetOptions(),
			new SchemaDescriptor(),
			new ValueElement(),
			new NameListProvider()
		};
		// Entries are assigned through the indexer, so a later node that reports the same name
		// replaces an earlier one and does not throw.
		for (int i = 0; i < array.Length; i++)
		{
			ConfigNode node = array[i];
			this.handlers[node.GetName()] = node;
		}
		this.extendedHandlers = new Dictionary<string, ConfigNode>();
		ConfigNode[] array2 = new ConfigNode[]
		{
			new FontResolver3(),
			new ResourceNameProvider(),
			new FontMatcher2(),
			new ExportDescriptor(),
			new ModuleDescriptor(),
			new TextCollectorDescriptor(),
			new DefaultProviderFactory(),
			new TemplateSource()
		};
		for (int j = 0; j < array2.Length; j++)
		{
			ConfigNode node2 = array2[j];
			this.extendedHandlers[node2.GetName()] = node2;
		}
	}

	/// <summary>
	/// The constructor builds every node in both registries on first use. GetInstance does no
	/// locking.
	/// </summary>
	internal static ElementFactory7 GetInstance()
	{
		if (ElementFactory7.instance != null)
		{
			return ElementFactory7.instance;
		}
		return ElementFactory7.instance = new ElementFactory7();
	}

	/// <summary>
	/// An unknown name throws KeyNotFoundException from the dictionary indexer, and any other flag
	/// throws ArgumentException. The catch rethrows unchanged, so callers see the original
	/// exception. The result is the node's ParentNode(), not the registered node itself.
	/// </summary>
	internal ConfigNode GetHandler(string name, Flag flag)
	{
		ConfigNode result;
		try
		{
			switch (flag)
			{
			case Flag.Style2010:
				result = this.handlers[name].ParentNode();
				break;
			case Flag.Style2013B:
				result = this.extendedHandlers[name].ParentNode();
				break;
			default:
				throw new ArgumentException();
			}
		}
		catch (Exception)
		{
			throw;
		}
		return result;
	}

	/// <summary>
	/// A null holder and any LayoutFlow outside the six handled values both throw
	/// ArgumentException. Each handled value gets its own container, built around the same holder.
	/// </summary>
	internal LayoutContainer2 CreateLayoutEngine(IColorProfileHolder holder)
	{
		if (holder == null)
		{
			throw new ArgumentException();
		}
		EnumNameParser.LayoutFlow flow = holder.GetColorProfile();
		if (flow == EnumNameParser.LayoutFlow.Position)
		{
			return new StackLayoutBox(holder);
		}
		if (flow == EnumNameParser.LayoutFlow.LeftRightTopBottom)
		{
			return new FlowLayoutBlock2(holder);
		}
		if (flow == EnumNameParser.LayoutFlow.RightLeftTopBottom)
		{
			return new RowLayout(holder);
		}
		if (flow == EnumNameParser.LayoutFlow.Row)
		{
			return new NoOpCommand2(holder);
		}
		if (flow == EnumNameParser.LayoutFlow.Table)
		{
			return new RowLayout2(holder);
		}
		if (flow == EnumNameParser.LayoutFlow.TopBottom)
		{
			return new StackedLayoutBox2(holder);
		}
		throw new ArgumentException();
	}

	/// <summary>
	/// Comparison uses string equality, so it is case-sensitive.
	/// </summary>
	internal OptionItemBase CreateTagHandler(string tagName)
	{
		if (tagName == StringDecoder2.GetString(1580918050))
		{
			return new ChromaticityProfile();
		}
		if (tagName == StringDecoder2.GetString(1580918213))
		{
			return new DescriptionItem();
		}
		if (tagName == StringDecoder2.GetString(1580918252))
		{
			return new XmlEntity();
		}
		if (tagName == StringDecoder2.GetString(1580918262))
		{
			// The fourth match and the fallback both produce NamedStringValue, so any tag that is
			// not matched earlier gets that type.
			return new NamedStringValue();
		}
		return new NamedStringValue();
	}
}
