/// <summary>
/// Stack of ConfigTable frames. The constructor pushes three base frames: root at index 0, extra at
/// 1 and auxiliary at 2. Pop and ResetList never go below these three, so count is at least 3 once
/// construction finishes.
/// </summary>
internal sealed class ScopeStack : ValueStack, ITransformer2 {
	/// <summary>
	/// Static, so every ScopeStack is built from the same two arrays. Each is positional with 256
	/// entries, one per character code 0 to 255. Inserting or removing an entry shifts every later
	/// code, so keep exactly 256.
	/// </summary>
	private static string[] primaryEncoding;

	private static string[] alternateEncoding;

	/// <summary>
	/// A new set of handler objects is created for each ScopeStack. Every child of every set is
	/// registered into root under its kind name. A name shared by two children, even across
	/// different sets, ends the process during construction (see Register).
	/// </summary>
	private ArgumentHandler[] componentSets = new ArgumentHandler[]
	{
		new ArrayOperationBase(),
		new LazyTypeBase(),
		new BuiltinObjectList(),
		new SerializableTypeRegistry(),
		new ItemProvider5(),
		new ProviderRegistry4(),
		new CommandSequence(),
		new ProcessorSet(),
		new ProviderRegistry(),
		new RecordFactory(),
		new ComponentRegistry6(),
		new OperatorSet(),
		new ConfigurableComponent(),
		new ComponentRegistry(),
		new LargeRuleSet(),
		new NodeRegistry(),
		new ElementSet(),
		new ItemProvider2(),
		new SmallRuleSet(),
		new StyleSynchronizer(),
		new FontSubsetter4(),
		new PatternOperation(),
		new PluginRegistry(),
		new MediumRuleSet(),
		new ItemCollection21()
	};

	/// <summary>
	/// Each key text comes from a StringDecoder2 id that the constructor reuses for the label of
	/// the table stored under that key. For example, 1580221795 is both sourceKey and the operators
	/// label. Change an id here and the matching one there together.
	/// </summary>
	private StringLiteral sourceKey = new StringLiteral(StringDecoder2.GetString(1580221795));

	private StringLiteral modeKey = new StringLiteral(StringDecoder2.GetString(1580221811));

	private StringLiteral flagsKey = new StringLiteral(StringDecoder2.GetString(1580221724));

	private StringLiteral rootKey = new StringLiteral(StringDecoder2.GetString(1580221715));

	private StringLiteral auxiliaryKey = new StringLiteral(StringDecoder2.GetString(1580221730));

	private StringLiteral extraKey = new StringLiteral(StringDecoder2.GetString(1580221747));

	private StringLiteral settingsKey = new StringLiteral(StringDecoder2.GetString(1580221890));

	private StringLiteral infoKey = new StringLiteral(StringDecoder2.GetString(1580221933));

	private StringLiteral primaryEncodingKey = new StringLiteral(StringDecoder2.GetString(1580472397));

	private StringLiteral alternateEncodingKey = new StringLiteral(StringDecoder2.GetString(1580221948));

	private StringLiteral sharedKey = new StringLiteral(StringDecoder2.GetString(1580221828));

	private StringLiteral categoriesKey = new StringLiteral(StringDecoder2.GetString(1580235308));

	private StringLiteral nestedCategoryKey = new StringLiteral(StringDecoder2.GetString(1580206002));

	private StringLiteral firstGroupKey = new StringLiteral(StringDecoder2.GetString(1580233263));

	private StringLiteral secondGroupKey = new StringLiteral(StringDecoder2.GetString(1580236174));

	private StringLiteral thirdGroupKey = new StringLiteral(StringDecoder2.GetString(1580231921));

	private StringLiteral handlerGroupKey = new StringLiteral(StringDecoder2.GetString(1580221840));

	private StringLiteral filterKey = new StringLiteral(StringDecoder2.GetString(1580221887));

	private StringLiteral contextKey = new StringLiteral(StringDecoder2.GetString(1580221514));

	private StringLiteral scopeKey = new StringLiteral(StringDecoder2.GetString(1580221520));

	private StringLiteral reservedKey = new StringLiteral(StringDecoder2.GetString(1580221563));

	private StringLiteral defaultFrameKey = new StringLiteral(StringDecoder2.GetString(1580221469));

	/// <summary>
	/// Builds root and its child tables, then pushes root, extra and auxiliary. Other members that
	/// index the base frames by position rely on this push order.
	/// </summary>
	public ScopeStack() {
		ConfigTable operators = new ConfigTable(false);
		operators.SetLabel(StringDecoder2.GetString(1580221795));
		// Built-in operators go into their own table, not root. A duplicate kind name among them
		// is fatal in the same way as in root.
		ArgumentHandler[] builtins = new DescriptorBase3().GetChildren();
		for (int i = 0; i < builtins.Length; i++) {
			this.Register(operators, builtins[i]);
		}
		ConfigTable flags = new ConfigTable(false);
		flags.SetLabel(StringDecoder2.GetString(1580221724));
		// Flags entries are keyed by plain strings. The values mix SerializableFlag and
		// MarkerNode2 objects.
		flags.SetEntry(StringDecoder2.GetString(1580221479), (ProtocolMessage)new SerializableFlag(false));
		flags.SetEntry(StringDecoder2.GetString(1580221492), (ProtocolMessage)new MarkerNode2());
		flags.SetEntry(StringDecoder2.GetString(1580727317), (ProtocolMessage)new MarkerNode2());
		flags.SetEntry(StringDecoder2.GetString(1580221636), (ProtocolMessage)new MarkerNode2());
		flags.SetEntry(StringDecoder2.GetString(1580221652), (ProtocolMessage)new MarkerNode2());
		flags.SetEntry(StringDecoder2.GetString(1580221675), (ProtocolMessage)new MarkerNode2());
		flags.SetEntry(StringDecoder2.GetString(1580221694), (ProtocolMessage)new MarkerNode2());
		flags.SetEntry(StringDecoder2.GetString(1580221581), (ProtocolMessage)new SerializableFlag(true));
		flags.SetEntry(StringDecoder2.GetString(1580411463), (ProtocolMessage)new SerializableFlag(false));
		ConfigTable auxiliary = new ConfigTable(false);
		auxiliary.SetLabel(StringDecoder2.GetString(1580221730));
		auxiliary.AccessLevel = 3;
		ConfigTable extra = new ConfigTable(true);
		extra.SetLabel(StringDecoder2.GetString(1580221747));
		extra.AccessLevel = 3;
		ConfigTable settings = new ConfigTable(false);
		settings.SetLabel(StringDecoder2.GetString(1580221890));
		settings.AccessLevel = 3;
		settings.SetEntry(StringDecoder2.GetString(1580221598), (ProtocolMessage)new MarkerNode2());
		settings.SetEntry(StringDecoder2.GetString(1580221611), (ProtocolMessage)new IntegerValue6(3));
		ConfigTable mode = new ConfigTable(false);
		mode.SetLabel(StringDecoder2.GetString(1580221811));
		mode.AccessLevel = 3;
		// Root is the only table here given AccessLevel 2. auxiliary, extra, settings and mode get
		// 3, and operators and flags are left unset.
		ConfigTable root = new ConfigTable(true);
		root.SetLabel(StringDecoder2.GetString(1580221715));
		root.AccessLevel = 2;
		// Root stores itself under rootKey, which creates a cycle. Anything that walks tables
		// recursively from root will reach root again.
		root.SetEntry((ProtocolMessage)this.rootKey, (ProtocolMessage)root);
		root.SetEntry((ProtocolMessage)this.sourceKey, (ProtocolMessage)operators);
		root.SetEntry((ProtocolMessage)this.flagsKey, (ProtocolMessage)flags);
		root.SetEntry((ProtocolMessage)this.auxiliaryKey, (ProtocolMessage)auxiliary);
		root.SetEntry((ProtocolMessage)this.settingsKey, (ProtocolMessage)settings);
		root.SetEntry((ProtocolMessage)this.modeKey, (ProtocolMessage)mode);
		root.SetEntry((ProtocolMessage)this.extraKey, (ProtocolMessage)extra);
		// Component children are registered straight into root, after the fixed entries above. A
		// kind name equal to one of those root keys counts as a duplicate and exits the process.
		for (int m = 0; m < this.componentSets.Length; m++) {
			ArgumentHandler[] children = this.componentSets[m].GetChildren();
			for (int n = 0; n < children.Length; n++) {
				this.Register(root, children[n]);
			}
		}
		// The static constructor has already filled both arrays before any instance constructor
		// runs, so neither value is null here. Resolve hands out clones of these two entries.
		root.SetEntry(this.primaryEncodingKey, primaryEncoding, true);
		root.SetEntry(this.alternateEncodingKey, alternateEncoding, true);
		// One table is stored under two root keys. FindScope and a lookup of sharedKey return the
		// same instance, and writes through either one are seen by the other.
		ConfigTable shared = new ConfigTable(false);
		root.SetEntry((ProtocolMessage)this.sharedKey, (ProtocolMessage)shared);
		root.SetEntry((ProtocolMessage)this.scopeKey, (ProtocolMessage)shared);
		// This one frame instance is reused below under defaultFrameKey and under both integer
		// keys in numbered.
		ConfigTable defaultFrame = this.CreateDefaultFrame();
		root.SetEntry((ProtocolMessage)this.defaultFrameKey, (ProtocolMessage)defaultFrame);
		ConfigTable categories = new ConfigTable(true);
		root.SetEntry((ProtocolMessage)this.categoriesKey, (ProtocolMessage)categories);
		categories.SetEntry(StringDecoder2.GetString(1580221623), (ProtocolMessage)new ConfigTable(true));
		// The nested category table gets five empty child tables. The one stored under the handler
		// group name is a fresh table, not the handlers table built further down.
		ConfigTable nested = new ConfigTable(true);
		categories.SetEntry((ProtocolMessage)this.nestedCategoryKey, (ProtocolMessage)nested);
		nested.SetEntry(StringDecoder2.GetString(1580222277), (ProtocolMessage)new ConfigTable(true));
		nested.SetEntry(StringDecoder2.GetString(1580222288), (ProtocolMessage)new ConfigTable(true));
		nested.SetEntry(StringDecoder2.GetString(1580221840), (ProtocolMessage)new ConfigTable(true));
		nested.SetEntry(StringDecoder2.GetString(1580222310), (ProtocolMessage)new ConfigTable(true));
		nested.SetEntry(StringDecoder2.GetString(1580222320), (ProtocolMessage)new ConfigTable(true));
		ConfigTable firstGroup = new ConfigTable(true);
		categories.SetEntry((ProtocolMessage)this.firstGroupKey, (ProtocolMessage)firstGroup);
		ConfigTable secondGroup = new ConfigTable(true);
		categories.SetEntry((ProtocolMessage)this.secondGroupKey, (ProtocolMessage)secondGroup);
		ConfigTable thirdGroup = new ConfigTable(true);
		categories.SetEntry((ProtocolMessage)this.thirdGroupKey, (ProtocolMessage)thirdGroup);
		ConfigTable handlers = new ConfigTable(true);
		categories.SetEntry((ProtocolMessage)this.handlerGroupKey, (ProtocolMessage)handlers);
		// Keyed by IntegerValue6 rather than strings. Keys 42 and 32 both map to the same
		// defaultFrame instance.
		ConfigTable numbered = new ConfigTable(true);
		categories.SetEntry(StringDecoder2.GetString(1580472787), (ProtocolMessage)numbered);
		numbered.SetEntry((ProtocolMessage)new IntegerValue6(42), (ProtocolMessage)defaultFrame);
		numbered.SetEntry((ProtocolMessage)new IntegerValue6(32), (ProtocolMessage)defaultFrame);
		root.SetEntry((ProtocolMessage)this.filterKey, (ProtocolMessage)new ConfigTable(false));
		// Context repeats the category tables under the same decoded names the categories table
		// uses. These are the same instances, not copies, so a change made through context is
		// visible through categories and the reverse.
		ConfigTable context = new ConfigTable(true);
		root.SetEntry((ProtocolMessage)this.contextKey, (ProtocolMessage)context);
		context.SetEntry(StringDecoder2.GetString(1580293411), (ProtocolMessage)shared);
		context.SetEntry(StringDecoder2.GetString(1580235308), (ProtocolMessage)categories);
		context.SetEntry(StringDecoder2.GetString(1580206002), (ProtocolMessage)nested);
		context.SetEntry(StringDecoder2.GetString(1580233263), (ProtocolMessage)firstGroup);
		context.SetEntry(StringDecoder2.GetString(1580236174), (ProtocolMessage)secondGroup);
		context.SetEntry(StringDecoder2.GetString(1580472787), (ProtocolMessage)numbered);
		context.SetEntry(StringDecoder2.GetString(1580231921), (ProtocolMessage)thirdGroup);
		context.SetEntry(StringDecoder2.GetString(1580221840), (ProtocolMessage)handlers);
		// Each handler is a fresh one-entry table holding a string under one common key. The
		// variable is reused, but no two handler entries share a table.
		ConfigTable handler = new ConfigTable(1, true);
		handler.SetEntry(StringDecoder2.GetString(1580222209), StringDecoder2.GetString(1580222255));
		handlers.SetEntry(StringDecoder2.GetString(1580222270), (ProtocolMessage)handler);
		handler = new ConfigTable(1, true);
		handler.SetEntry(StringDecoder2.GetString(1580222209), StringDecoder2.GetString(1580222403));
		handlers.SetEntry(StringDecoder2.GetString(1580222436), (ProtocolMessage)handler);
		handler = new ConfigTable(1, true);
		handler.SetEntry(StringDecoder2.GetString(1580222209), StringDecoder2.GetString(1580222339));
		handlers.SetEntry(StringDecoder2.GetString(1580222354), (ProtocolMessage)handler);
		handler = new ConfigTable(1, true);
		handler.SetEntry(StringDecoder2.GetString(1580222209), StringDecoder2.GetString(1580222391));
		handlers.SetEntry(StringDecoder2.GetString(1580222040), (ProtocolMessage)handler);
		handler = new ConfigTable(1, true);
		handler.SetEntry(StringDecoder2.GetString(1580222209), StringDecoder2.GetString(1580222071));
		handlers.SetEntry(StringDecoder2.GetString(1580221959), (ProtocolMessage)handler);
		ConfigTable info = new ConfigTable(true);
		root.SetEntry((ProtocolMessage)this.infoKey, (ProtocolMessage)info);
		info.SetEntry(StringDecoder2.GetString(1580222013), (ProtocolMessage)new StringLiteral(StringDecoder2.GetString(1580718553)));
		info.SetEntry(StringDecoder2.GetString(1580222156), (ProtocolMessage)new StringLiteral(StringDecoder2.GetString(1580699529)));
		info.SetEntry(StringDecoder2.GetString(1580222171), (ProtocolMessage)new StringLiteral(StringDecoder2.GetString(1580633129)));
		info.SetEntry(StringDecoder2.GetString(1580222179), (ProtocolMessage)new SerializableFlag(false));
		info.SetEntry(StringDecoder2.GetString(1580222093), (ProtocolMessage)new SerializableFlag(false));
		// These two root entries use keys created inline, so no field or Find method reaches them.
		// Look them up by text if they are needed.
		root.SetEntry((ProtocolMessage)new StringLiteral(StringDecoder2.GetString(1580709356)), (ProtocolMessage)new MarkerNode2());
		root.SetEntry((ProtocolMessage)new StringLiteral(StringDecoder2.GetString(1580222111)), (ProtocolMessage)new IntegerValue6(3));
		// Order matters. Lookup searches from the top, so names in auxiliary shadow extra, and
		// both shadow root. Pop's floor of 3 assumes exactly these three pushes.
		this.Accept(root);
		this.Accept(extra);
		this.Accept(auxiliary);
	}

	/// <summary>
	/// Fills the two encoding tables once per process, before the first instance is built. Both
	/// arrays are complete before either static field is assigned.
	/// </summary>
	static ScopeStack() {
		string[] a = new string[]
		{
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580719199),
			StringDecoder2.GetString(1580579714),
			StringDecoder2.GetString(1580579729),
			StringDecoder2.GetString(1580579750),
			StringDecoder2.GetString(1580579761),
			StringDecoder2.GetString(1580579396),
			StringDecoder2.GetString(1580579418),
			StringDecoder2.GetString(1580579434),
			StringDecoder2.GetString(1580579445),
			StringDecoder2.GetString(1580579333),
			StringDecoder2.GetString(1580579348),
			StringDecoder2.GetString(1580579365),
			StringDecoder2.GetString(1580579390),
			StringDecoder2.GetString(1580671622),
			StringDecoder2.GetString(1580579378),
			StringDecoder2.GetString(1580579521),
			StringDecoder2.GetString(1580579541),
			StringDecoder2.GetString(1580579566),
			StringDecoder2.GetString(1580579552),
			StringDecoder2.GetString(1580579578),
			StringDecoder2.GetString(1580579470),
			StringDecoder2.GetString(1580579459),
			StringDecoder2.GetString(1580579476),
			StringDecoder2.GetString(1580579502),
			StringDecoder2.GetString(1580579490),
			StringDecoder2.GetString(1580579510),
			StringDecoder2.GetString(1580565835),
			StringDecoder2.GetString(1580565855),
			StringDecoder2.GetString(1580565871),
			StringDecoder2.GetString(1580565856),
			StringDecoder2.GetString(1580565876),
			StringDecoder2.GetString(1580565770),
			StringDecoder2.GetString(1580565787),
			StringDecoder2.GetString(1580727373),
			StringDecoder2.GetString(1580727562),
			StringDecoder2.GetString(1580565778),
			StringDecoder2.GetString(1580717241),
			StringDecoder2.GetString(1580565802),
			StringDecoder2.GetString(1580565794),
			StringDecoder2.GetString(1580565818),
			StringDecoder2.GetString(1580565810),
			StringDecoder2.GetString(1580727643),
			StringDecoder2.GetString(1580565962),
			StringDecoder2.GetString(1580565954),
			StringDecoder2.GetString(1580565978),
			StringDecoder2.GetString(1580565970),
			StringDecoder2.GetString(1580565994),
			StringDecoder2.GetString(1580565986),
			StringDecoder2.GetString(1580727666),
			StringDecoder2.GetString(1580566010),
			StringDecoder2.GetString(1580666656),
			StringDecoder2.GetString(1580566002),
			StringDecoder2.GetString(1580565898),
			StringDecoder2.GetString(1580565890),
			StringDecoder2.GetString(1580565914),
			StringDecoder2.GetString(1580565906),
			StringDecoder2.GetString(1580565930),
			StringDecoder2.GetString(1580565922),
			StringDecoder2.GetString(1580565946),
			StringDecoder2.GetString(1580565938),
			StringDecoder2.GetString(1580565596),
			StringDecoder2.GetString(1580565612),
			StringDecoder2.GetString(1580565625),
			StringDecoder2.GetString(1580671735),
			StringDecoder2.GetString(1580565515),
			StringDecoder2.GetString(1580565531),
			StringDecoder2.GetString(1580711592),
			StringDecoder2.GetString(1580665465),
			StringDecoder2.GetString(1580565523),
			StringDecoder2.GetString(1580565547),
			StringDecoder2.GetString(1580565539),
			StringDecoder2.GetString(1580707625),
			StringDecoder2.GetString(1580719636),
			StringDecoder2.GetString(1580674416),
			StringDecoder2.GetString(1580565563),
			StringDecoder2.GetString(1580711327),
			StringDecoder2.GetString(1580665441),
			StringDecoder2.GetString(1580711584),
			StringDecoder2.GetString(1580711603),
			StringDecoder2.GetString(1580717662),
			StringDecoder2.GetString(1580716535),
			StringDecoder2.GetString(1580565555),
			StringDecoder2.GetString(1580717644),
			StringDecoder2.GetString(1580565707),
			StringDecoder2.GetString(1580719090),
			StringDecoder2.GetString(1580674482),
			StringDecoder2.GetString(1580717684),
			StringDecoder2.GetString(1580719115),
			StringDecoder2.GetString(1580719855),
			StringDecoder2.GetString(1580719866),
			StringDecoder2.GetString(1580565699),
			StringDecoder2.GetString(1580565723),
			StringDecoder2.GetString(1580672223),
			StringDecoder2.GetString(1580565739),
			StringDecoder2.GetString(1580565754),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580565637),
			StringDecoder2.GetString(1580565652),
			StringDecoder2.GetString(1580565673),
			StringDecoder2.GetString(1580565694),
			StringDecoder2.GetString(1580566351),
			StringDecoder2.GetString(1580566337),
			StringDecoder2.GetString(1580716436),
			StringDecoder2.GetString(1580566356),
			StringDecoder2.GetString(1580566373),
			StringDecoder2.GetString(1580566391),
			StringDecoder2.GetString(1580566272),
			StringDecoder2.GetString(1580566316),
			StringDecoder2.GetString(1580566328),
			StringDecoder2.GetString(1580711544),
			StringDecoder2.GetString(1580711447),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580566471),
			StringDecoder2.GetString(1580566490),
			StringDecoder2.GetString(1580566505),
			StringDecoder2.GetString(1580566521),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580689217),
			StringDecoder2.GetString(1580566404),
			StringDecoder2.GetString(1580566427),
			StringDecoder2.GetString(1580566438),
			StringDecoder2.GetString(1580566451),
			StringDecoder2.GetString(1580566111),
			StringDecoder2.GetString(1580566122),
			StringDecoder2.GetString(1580566139),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580566021),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580566038),
			StringDecoder2.GetString(1580566058),
			StringDecoder2.GetString(1580566078),
			StringDecoder2.GetString(1580566217),
			StringDecoder2.GetString(1580566237),
			StringDecoder2.GetString(1580566224),
			StringDecoder2.GetString(1580566244),
			StringDecoder2.GetString(1580566260),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580566149),
			StringDecoder2.GetString(1580566174),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580566188),
			StringDecoder2.GetString(1580566201),
			StringDecoder2.GetString(1580564812),
			StringDecoder2.GetString(1580564800),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580564823),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580564846),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580564856),
			StringDecoder2.GetString(1580564751),
			StringDecoder2.GetString(1580564738),
			StringDecoder2.GetString(1580564757),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580605739),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580564774),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580564791),
			StringDecoder2.GetString(1580564938),
			StringDecoder2.GetString(1580564953),
			StringDecoder2.GetString(1580564944),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580208336)
		};
		string[] b = new string[]
		{
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580719199),
			StringDecoder2.GetString(1580579714),
			StringDecoder2.GetString(1580579729),
			StringDecoder2.GetString(1580579750),
			StringDecoder2.GetString(1580579761),
			StringDecoder2.GetString(1580579396),
			StringDecoder2.GetString(1580579418),
			StringDecoder2.GetString(1580579434),
			StringDecoder2.GetString(1580579445),
			StringDecoder2.GetString(1580579333),
			StringDecoder2.GetString(1580579348),
			StringDecoder2.GetString(1580579365),
			StringDecoder2.GetString(1580579390),
			StringDecoder2.GetString(1580564688),
			StringDecoder2.GetString(1580579378),
			StringDecoder2.GetString(1580579521),
			StringDecoder2.GetString(1580579541),
			StringDecoder2.GetString(1580579566),
			StringDecoder2.GetString(1580579552),
			StringDecoder2.GetString(1580579578),
			StringDecoder2.GetString(1580579470),
			StringDecoder2.GetString(1580579459),
			StringDecoder2.GetString(1580579476),
			StringDecoder2.GetString(1580579502),
			StringDecoder2.GetString(1580579490),
			StringDecoder2.GetString(1580579510),
			StringDecoder2.GetString(1580565835),
			StringDecoder2.GetString(1580565855),
			StringDecoder2.GetString(1580565871),
			StringDecoder2.GetString(1580565856),
			StringDecoder2.GetString(1580565876),
			StringDecoder2.GetString(1580565770),
			StringDecoder2.GetString(1580565787),
			StringDecoder2.GetString(1580727373),
			StringDecoder2.GetString(1580727562),
			StringDecoder2.GetString(1580565778),
			StringDecoder2.GetString(1580717241),
			StringDecoder2.GetString(1580565802),
			StringDecoder2.GetString(1580565794),
			StringDecoder2.GetString(1580565818),
			StringDecoder2.GetString(1580565810),
			StringDecoder2.GetString(1580727643),
			StringDecoder2.GetString(1580565962),
			StringDecoder2.GetString(1580565954),
			StringDecoder2.GetString(1580565978),
			StringDecoder2.GetString(1580565970),
			StringDecoder2.GetString(1580565994),
			StringDecoder2.GetString(1580565986),
			StringDecoder2.GetString(1580727666),
			StringDecoder2.GetString(1580566010),
			StringDecoder2.GetString(1580666656),
			StringDecoder2.GetString(1580566002),
			StringDecoder2.GetString(1580565898),
			StringDecoder2.GetString(1580565890),
			StringDecoder2.GetString(1580565914),
			StringDecoder2.GetString(1580565906),
			StringDecoder2.GetString(1580565930),
			StringDecoder2.GetString(1580565922),
			StringDecoder2.GetString(1580565946),
			StringDecoder2.GetString(1580565938),
			StringDecoder2.GetString(1580565596),
			StringDecoder2.GetString(1580565612),
			StringDecoder2.GetString(1580565625),
			StringDecoder2.GetString(1580671735),
			StringDecoder2.GetString(1580565515),
			StringDecoder2.GetString(1580565531),
			StringDecoder2.GetString(1580711592),
			StringDecoder2.GetString(1580665465),
			StringDecoder2.GetString(1580565523),
			StringDecoder2.GetString(1580565547),
			StringDecoder2.GetString(1580565539),
			StringDecoder2.GetString(1580707625),
			StringDecoder2.GetString(1580719636),
			StringDecoder2.GetString(1580674416),
			StringDecoder2.GetString(1580565563),
			StringDecoder2.GetString(1580711327),
			StringDecoder2.GetString(1580665441),
			StringDecoder2.GetString(1580711584),
			StringDecoder2.GetString(1580711603),
			StringDecoder2.GetString(1580717662),
			StringDecoder2.GetString(1580716535),
			StringDecoder2.GetString(1580565555),
			StringDecoder2.GetString(1580717644),
			StringDecoder2.GetString(1580565707),
			StringDecoder2.GetString(1580719090),
			StringDecoder2.GetString(1580674482),
			StringDecoder2.GetString(1580717684),
			StringDecoder2.GetString(1580719115),
			StringDecoder2.GetString(1580719855),
			StringDecoder2.GetString(1580719866),
			StringDecoder2.GetString(1580565699),
			StringDecoder2.GetString(1580565723),
			StringDecoder2.GetString(1580672223),
			StringDecoder2.GetString(1580565739),
			StringDecoder2.GetString(1580565754),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580564774),
			StringDecoder2.GetString(1580566038),
			StringDecoder2.GetString(1580566058),
			StringDecoder2.GetString(1580566078),
			StringDecoder2.GetString(1580566217),
			StringDecoder2.GetString(1580566237),
			StringDecoder2.GetString(1580566224),
			StringDecoder2.GetString(1580566244),
			StringDecoder2.GetString(1580566260),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580566149),
			StringDecoder2.GetString(1580566174),
			StringDecoder2.GetString(1580668227),
			StringDecoder2.GetString(1580566188),
			StringDecoder2.GetString(1580566201),
			StringDecoder2.GetString(1580564812),
			StringDecoder2.GetString(1580307772),
			StringDecoder2.GetString(1580565637),
			StringDecoder2.GetString(1580565652),
			StringDecoder2.GetString(1580565673),
			StringDecoder2.GetString(1580566356),
			StringDecoder2.GetString(1580566351),
			StringDecoder2.GetString(1580564592),
			StringDecoder2.GetString(1580716436),
			StringDecoder2.GetString(1580566260),
			StringDecoder2.GetString(1580564635),
			StringDecoder2.GetString(1580564846),
			StringDecoder2.GetString(1580566272),
			StringDecoder2.GetString(1580564877),
			StringDecoder2.GetString(1580671622),
			StringDecoder2.GetString(1580564673),
			StringDecoder2.GetString(1580566237),
			StringDecoder2.GetString(1580564480),
			StringDecoder2.GetString(1580596277),
			StringDecoder2.GetString(1580564535),
			StringDecoder2.GetString(1580564623),
			StringDecoder2.GetString(1580566058),
			StringDecoder2.GetString(1580564892),
			StringDecoder2.GetString(1580689217),
			StringDecoder2.GetString(1580566521),
			StringDecoder2.GetString(1580566174),
			StringDecoder2.GetString(1580564963),
			StringDecoder2.GetString(1580564757),
			StringDecoder2.GetString(1580566111),
			StringDecoder2.GetString(1580564562),
			StringDecoder2.GetString(1580564921),
			StringDecoder2.GetString(1580564523),
			StringDecoder2.GetString(1580566021),
			StringDecoder2.GetString(1580565336),
			StringDecoder2.GetString(1580564651),
			StringDecoder2.GetString(1580564670),
			StringDecoder2.GetString(1580565347),
			StringDecoder2.GetString(1580565320),
			StringDecoder2.GetString(1580565359),
			StringDecoder2.GetString(1580564823),
			StringDecoder2.GetString(1580565366),
			StringDecoder2.GetString(1580565300),
			StringDecoder2.GetString(1580565255),
			StringDecoder2.GetString(1580565274),
			StringDecoder2.GetString(1580565284),
			StringDecoder2.GetString(1580565496),
			StringDecoder2.GetString(1580565451),
			StringDecoder2.GetString(1580565470),
			StringDecoder2.GetString(1580565480),
			StringDecoder2.GetString(1580534903),
			StringDecoder2.GetString(1580565391),
			StringDecoder2.GetString(1580565427),
			StringDecoder2.GetString(1580565378),
			StringDecoder2.GetString(1580565393),
			StringDecoder2.GetString(1580565062),
			StringDecoder2.GetString(1580565411),
			StringDecoder2.GetString(1580564734),
			StringDecoder2.GetString(1580564751),
			StringDecoder2.GetString(1580565017),
			StringDecoder2.GetString(1580565096),
			StringDecoder2.GetString(1580565119),
			StringDecoder2.GetString(1580565001),
			StringDecoder2.GetString(1580565036),
			StringDecoder2.GetString(1580564574),
			StringDecoder2.GetString(1580564944),
			StringDecoder2.GetString(1580565239),
			StringDecoder2.GetString(1580565190),
			StringDecoder2.GetString(1580565205),
			StringDecoder2.GetString(1580565150),
			StringDecoder2.GetString(1580565223),
			StringDecoder2.GetString(1580565130),
			StringDecoder2.GetString(1580605739),
			StringDecoder2.GetString(1580565165),
			StringDecoder2.GetString(1580567891),
			StringDecoder2.GetString(1580565154),
			StringDecoder2.GetString(1580565169),
			StringDecoder2.GetString(1580567875),
			StringDecoder2.GetString(1580567831),
			StringDecoder2.GetString(1580567910),
			StringDecoder2.GetString(1580567925),
			StringDecoder2.GetString(1580567815),
			StringDecoder2.GetString(1580534866),
			StringDecoder2.GetString(1580567850),
			StringDecoder2.GetString(1580568046),
			StringDecoder2.GetString(1580567865),
			StringDecoder2.GetString(1580568012),
			StringDecoder2.GetString(1580568061),
			StringDecoder2.GetString(1580568030),
			StringDecoder2.GetString(1580564605),
			StringDecoder2.GetString(1580564938),
			StringDecoder2.GetString(1580567988),
			StringDecoder2.GetString(1580567943),
			StringDecoder2.GetString(1580567962),
			StringDecoder2.GetString(1580567972),
			StringDecoder2.GetString(1580567627),
			StringDecoder2.GetString(1580564503),
			StringDecoder2.GetString(1580567646),
			StringDecoder2.GetString(1580665019)
		};
		// Assigned only after both arrays are fully built, so no reader ever sees a partly filled
		// table.
		primaryEncoding = a;
		alternateEncoding = b;
	}

	/// <summary>
	/// Adds handler b to table a under its kind name and labels b with that name. A name already
	/// present is not overwritten. The message goes to standard error and the whole process exits
	/// with code 1, so duplicates must be fixed where the handlers are defined.
	/// </summary>
	private void Register(ConfigTable a, ArgumentHandler b) {
		StringLiteral c = new StringLiteral(b.GetKindName());
		bool d = a.Lookup(c) == null;
		if (d) {
			a.SetEntry(c, (ProtocolMessage)b);
			// The label comes from the key's summary, so the handler's label and its table key
			// stay in step.
			b.SetLabel(c.GetSummary());
		}
		else {
			System.IO.TextWriter e = System.Console.Error;
			string f = StringDecoder2.GetString(1580222123);
			StringLiteral g = c;
			string h;
			if (c == null) {
				h = null;
			}
			else {
				h = g.ToString();
			}
			e.WriteLine(f + h + StringDecoder2.GetString(1580704890));
			// Ends the process from inside the constructor. No exception reaches the caller, so
			// callers cannot catch a duplicate name.
			System.Environment.Exit(1);
		}
	}

	/// <summary>
	/// Untyped pushes are refused so that every frame is a ConfigTable. Lookup and the Get methods
	/// cast items without checking.
	/// </summary>
	public override object Append(object a) {
		throw new System.ArgumentException(StringDecoder2.GetString(1580220748));
	}

	/// <summary>
	/// Calls base.Append directly to get past the throwing override above. The frame becomes the
	/// new top and shadows all frames below it.
	/// </summary>
	public ConfigTable Accept(ConfigTable a) {
		base.Append(a);
		ConfigTable b = a;
		return b;
	}

	/// <summary>
	/// Returns null instead of removing anything while count is 3 or less, so the base frames
	/// cannot be popped.
	/// </summary>
	public override object Pop() {
		bool a = count <= 3;
		object b;
		if (a) {
			b = null;
		}
		else {
			b = base.Pop();
		}
		return b;
	}

	/// <summary>
	/// At the floor Pop returns null, and casting null succeeds, so callers get null rather than an
	/// exception.
	/// </summary>
	public ConfigTable PopFrame() {
		ConfigTable a = (ConfigTable)this.Pop();
		return a;
	}

	/// <summary>
	/// Drops every frame above the three base frames. The vacated slots are nulled so dropped
	/// frames are not kept reachable from the backing array. This also makes the above-top check in
	/// Lookup find nothing after a reset.
	/// </summary>
	public override void ResetList() {
		for (int a = 3; a < count; a++) {
			items[a] = null;
		}
		count = 3;
	}

	/// <summary>
	/// Index 0 is root, per the push order in the constructor.
	/// </summary>
	public ConfigTable GetRootFrame() {
		ConfigTable a = (ConfigTable)items[0];
		return a;
	}

	/// <summary>
	/// Index 1 is the extra table pushed second.
	/// </summary>
	public ConfigTable GetSecondFrame() {
		ConfigTable a = (ConfigTable)items[1];
		return a;
	}

	/// <summary>
	/// Index 2 is the auxiliary table pushed third.
	/// </summary>
	public ConfigTable GetThirdFrame() {
		ConfigTable a = (ConfigTable)items[2];
		return a;
	}

	/// <summary>
	/// This and the other Find methods read root directly. A frame pushed later that defines the
	/// same key does not change what they return.
	/// </summary>
	public ConfigTable FindSource() {
		ConfigTable a = (ConfigTable)this.GetRootFrame().Lookup(this.sourceKey);
		return a;
	}

	public ConfigTable FindSettings() {
		ConfigTable a = (ConfigTable)this.GetRootFrame().Lookup(this.settingsKey);
		return a;
	}

	public ConfigTable FindMode() {
		ConfigTable a = (ConfigTable)this.GetRootFrame().Lookup(this.modeKey);
		return a;
	}

	public ConfigTable FindFlags() {
		ConfigTable a = (ConfigTable)this.GetRootFrame().Lookup(this.flagsKey);
		return a;
	}

	/// <summary>
	/// With count always at least 3, count - 1 never goes below 2, so this never indexes before the
	/// base frames.
	/// </summary>
	public ConfigTable GetTopFrame() {
		ConfigTable a = (ConfigTable)items[count - 1];
		return a;
	}

	/// <summary>
	/// Returns the same instance stored under sharedKey.
	/// </summary>
	public ConfigTable FindScope() {
		ConfigTable a = (ConfigTable)this.GetRootFrame().Lookup(this.scopeKey);
		return a;
	}

	public ConfigTable CreateDefaultFrame() {
		ConfigTable a = FontSubsetter4.Registry.CreateTable();
		return a;
	}

	/// <summary>
	/// These three go through GetChildTable with the key's text rather than Lookup with the key
	/// object.
	/// </summary>
	public ConfigTable FindFilter() {
		ConfigTable a = this.GetRootFrame().GetChildTable(this.filterKey.GetText());
		return a;
	}

	public ConfigTable FindContext() {
		ConfigTable a = this.GetRootFrame().GetChildTable(this.contextKey.GetText());
		return a;
	}

	public ConfigTable FindInfo() {
		ConfigTable a = this.GetRootFrame().GetChildTable(this.infoKey.GetText());
		return a;
	}

	/// <summary>
	/// Returns the frame that holds key a, not the value. The search runs from the top frame down
	/// to root, so the nearest definition wins. Null means no frame holds it.
	/// </summary>
	public ConfigTable Lookup(ProtocolMessage a) {
		for (int b = count - 1; b >= 0; b--) {
			ConfigTable d = (ConfigTable)items[b];
			bool f = d.Lookup(a) != null;
			if (f) {
				return d;
			}
		}
		ConfigTable c;
		// When no live frame matches, the slot just past the top is also checked. This happens
		// only if the backing array is long enough and that slot is non-null.
		bool h = items.Length > count && items[count] != null;
		if (h) {
			ConfigTable e = (ConfigTable)items[count];
			bool i = e.Lookup(a) != null;
			if (i) {
				c = e;
			}
			else {
				c = null;
			}
		}
		else {
			c = null;
		}
		return c;
	}

	/// <summary>
	/// Returns the value bound to a in the nearest frame holding it, or null when none does. The
	/// two encoding entries are handed out through CloneMessage, so each call gets its own copy
	/// rather than the array stored in root.
	/// </summary>
	public ProtocolMessage Resolve(ProtocolMessage a) {
		ConfigTable b = this.Lookup(a);
		bool c = b != null;
		bool d;
		ProtocolMessage e;
		if (c) {
			// The match is on the text from a.ToString(). Any message whose text equals either
			// encoding key's text gets a clone, whatever its type.
			d = (a.ToString().Equals(this.primaryEncodingKey.GetText()) || a.ToString().Equals(this.alternateEncodingKey.GetText()));
			if (d) {
				e = b.Lookup(a).CloneMessage();
			}
			else {
				e = b.Lookup(a);
			}
		}
		else {
			e = null;
		}
		return e;
	}

	public override void ClearStack() {
		base.ClearStack();
	}

	public override string ToString() {
		return StringDecoder2.GetString(1580220774);
	}
}
