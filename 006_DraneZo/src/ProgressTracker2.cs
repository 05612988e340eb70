/*
 * Builds a stack of configuration scopes and resolves items by searching those scopes from the top
 * down. The constructor assembles a root section: named actions from a fixed list of providers,
 * several nested sections, two static string tables and a settings section. It then pushes root,
 * module and local in that order, and the index-based getters rely on that order. Further scopes
 * enter only through Resolve and leave through Pop or Reset2, and neither can drop below the three
 * base scopes. Transform finds an item through FindEntry and returns the stored value, but hands
 * out a copy for the two table keys.
 */
using System;

/// <summary>
/// A scope stack whose slots 0, 1 and 2 are pinned to the root, module and local sections for the
/// life of the instance; every getter and the Pop and Reset2 overrides assume those three slots are
/// filled.
/// </summary>
internal sealed class ProgressTracker2 : ObjectStack, ITransformer3
{
  /// <summary>
  /// Filled by the static constructor, which runs before any instance exists, so the constructor
  /// can hand it to SetTextArray.
  /// </summary>
  static String[] firstTable;
  /// <summary>
  /// Same as firstTable; both arrays are shared by every instance of the class.
  /// </summary>
  static String[] secondTable;
  /// <summary>
  /// Twenty-five action providers, created by field initializers before the constructor body runs.
  /// Every action each one returns is registered into the root section, and their order decides
  /// which provider's action triggers the duplicate-name exit in Register.
  /// </summary>
  ActionBase2[] sources = new ActionBase2[]{new ArrayCommandBase(), new NodeRegistry(), new ComponentHost(), new ThreadScopedHandlers(), new SerializableBase(), new RuleSetProvider(), new ActionGroup(), new ItemCatalog2(), new MarkerFormatterBase(), new CommandBase6(), new Command2(), new ActionRegistry3(), new ProviderRegistry(), new CommandBase4(), new BaseOperation(), new TimestampProvider(), new ActionRegistry(), new ThrowingNode(), new ActionGroup2(), new ItemCollection6(), new FontEmbedder(), new StepRegistry(), new KnownTypeRegistry(), new CodecSet(), new OperationSet()};
  /// <summary>
  /// Keys for root's entries. Each wraps a name from StringTable5, and the getters and Transform
  /// look entries up through these same instances. The keys stored in root before the action loop
  /// must differ from every registered action name, or Register ends the process.
  /// </summary>
  NamedKey primaryKey = new NamedKey(StringTable5.Lookup(-845029656));
  NamedKey tertiaryKey = new NamedKey(StringTable5.Lookup(-845029640));
  NamedKey quaternaryKey = new NamedKey(StringTable5.Lookup(-845029739));
  NamedKey rootKey = new NamedKey(StringTable5.Lookup(-845029736));
  NamedKey localKey = new NamedKey(StringTable5.Lookup(-845029705));
  NamedKey moduleKey = new NamedKey(StringTable5.Lookup(-845029704));
  NamedKey secondaryKey = new NamedKey(StringTable5.Lookup(-845029545));
  NamedKey settingsKey = new NamedKey(StringTable5.Lookup(-845029530));
  NamedKey firstTableKey = new NamedKey(StringTable5.Lookup(-844776404));
  NamedKey secondTableKey = new NamedKey(StringTable5.Lookup(-845029515));
  NamedKey sharedKey = new NamedKey(StringTable5.Lookup(-845029619));
  NamedKey groupKey = new NamedKey(StringTable5.Lookup(-845029979));
  NamedKey nestedGroupKey = new NamedKey(StringTable5.Lookup(-845047353));
  NamedKey firstMemberKey = new NamedKey(StringTable5.Lookup(-845032028));
  NamedKey secondMemberKey = new NamedKey(StringTable5.Lookup(-845031677));
  NamedKey thirdMemberKey = new NamedKey(StringTable5.Lookup(-845037446));
  NamedKey namedMemberKey = new NamedKey(StringTable5.Lookup(-845029607));
  NamedKey namedScopeKey = new NamedKey(StringTable5.Lookup(-845029580));
  NamedKey namedValueKey = new NamedKey(StringTable5.Lookup(-845029425));
  NamedKey finalKey = new NamedKey(StringTable5.Lookup(-845029415));
  NamedKey spareKey = new NamedKey(StringTable5.Lookup(-845029392));
  NamedKey defaultKey = new NamedKey(StringTable5.Lookup(-845029482));

  /// <summary>
  /// Builds the section tree in a fixed order and finishes by pushing the three base scopes; the
  /// pushes must come last so that root already holds all its entries when it becomes Elements[0].
  /// </summary>
  public ProgressTracker2()
  {
    ConfigSection root,
        entry,
        quaternary,
        group,
        namedValues,
        nestedGroup,
        namedMembers,
        settings,
        secondary;
    int index;
    ConfigSection local, module;
    int sourceIndex, actionIndex;
    ConfigSection mapped;
    // Primary holds only the actions from ActionRegistry2, kept apart from root's actions, so
    // names need only be unique within each of the two sections.
    ConfigSection primary = new ConfigSection(false);
    primary.SetLabel(StringTable5.Lookup(-845029656));
    ConfigSection tertiary,
        shared,
        defaults;
    // The actions are fetched once here; a repeated name among them makes Register exit before
    // root is even built.
    ActionBase2[] registered = new ActionRegistry2().GetActions();

    for (index = 0; index < registered.Length; index++)
    {
      Register(primary, registered[index]);
    }

    // Quaternary is filled with nine named entries: three boolean values and six empty
    // placeholders.
    quaternary = new ConfigSection(false);
    quaternary.SetLabel(StringTable5.Lookup(-845029739));
    quaternary.SetEntryByName(StringTable5.Lookup(-845029460), (DocumentItem)new BoolValue(false));
    quaternary.SetEntryByName(StringTable5.Lookup(-845029443), (DocumentItem)new EmptyValue2());
    quaternary.SetEntryByName(StringTable5.Lookup(-844735112), (DocumentItem)new EmptyValue2());
    quaternary.SetEntryByName(StringTable5.Lookup(-845031347), (DocumentItem)new EmptyValue2());
    quaternary.SetEntryByName(StringTable5.Lookup(-845031331), (DocumentItem)new EmptyValue2());
    quaternary.SetEntryByName(StringTable5.Lookup(-845031328), (DocumentItem)new EmptyValue2());
    quaternary.SetEntryByName(StringTable5.Lookup(-845031309), (DocumentItem)new EmptyValue2());
    quaternary.SetEntryByName(StringTable5.Lookup(-845031418), (DocumentItem)new BoolValue(true));
    quaternary.SetEntryByName(StringTable5.Lookup(-844984940), (DocumentItem)new BoolValue(false));
    // Local, module, secondary and tertiary all get Level 3, while root gets Level 2; module and
    // root are constructed with true and the others with false.
    local = new ConfigSection(false);
    local.SetLabel(StringTable5.Lookup(-845029705));
    local.Level = 3;
    module = new ConfigSection(true);
    module.SetLabel(StringTable5.Lookup(-845029704));
    module.Level = 3;
    secondary = new ConfigSection(false);
    secondary.SetLabel(StringTable5.Lookup(-845029545));
    secondary.Level = 3;
    // Secondary holds one empty placeholder and one integer entry of 3.
    secondary.SetEntryByName(StringTable5.Lookup(-845031405), (DocumentItem)new EmptyValue2());
    secondary.SetEntryByName(StringTable5.Lookup(-845031392), (DocumentItem)new IntegerValue(3));
    tertiary = new ConfigSection(false);
    tertiary.SetLabel(StringTable5.Lookup(-845029640));
    tertiary.Level = 3;
    // Root is the section that every lookup finally falls back to, because it sits at Elements[0].
    root = new ConfigSection(true);
    root.SetLabel(StringTable5.Lookup(-845029736));
    root.Level = 2;
    // Root stores itself under rootKey, so the tree has a cycle, and code that walks root's
    // entries recursively reaches root again.
    root.SetEntry((DocumentItem)rootKey, (DocumentItem)root);
    // These entries are the targets of GetPrimaryEntry, GetQuaternaryEntry, GetSecondaryEntry and
    // GetTertiaryEntry. They are set before the action loop, so an action whose name equals one of
    // these keys makes Register exit.
    root.SetEntry((DocumentItem)primaryKey, (DocumentItem)primary);
    root.SetEntry((DocumentItem)quaternaryKey, (DocumentItem)quaternary);
    root.SetEntry((DocumentItem)localKey, (DocumentItem)local);
    root.SetEntry((DocumentItem)secondaryKey, (DocumentItem)secondary);
    root.SetEntry((DocumentItem)tertiaryKey, (DocumentItem)tertiary);

    ActionBase2[] actions;

    try
    {
      // moduleKey is also set before the loop, so it too is reserved against action names.
      root.SetEntry((DocumentItem)moduleKey, (DocumentItem)module);

      // Each provider's actions go straight into root. For example, if two providers both return
      // an action whose GetName gives the same name, the second Register call finds the first and
      // ends the process.
      for (sourceIndex = 0; sourceIndex < sources.Length; sourceIndex++)
      {
        actions = sources[sourceIndex].GetActions();

        for (actionIndex = 0; actionIndex < actions.Length; actionIndex++)
        {
          Register(root, actions[actionIndex]);
        }
      }
    }
    catch (System.Exception exception)
    {
      throw exception;
    }

    // The two static tables are attached under their own keys. Transform treats these two keys
    // specially and returns copies of them.
    root.SetTextArray(firstTableKey, firstTable, true);
    root.SetTextArray(secondTableKey, secondTable, true);
    // One shared section is stored under both sharedKey and finalKey. GetFinalEntry therefore
    // returns the same instance that sits under sharedKey, and a change through either key shows
    // under both.
    shared = new ConfigSection(false);
    root.SetEntry((DocumentItem)sharedKey, (DocumentItem)shared);
    root.SetEntry((DocumentItem)finalKey, (DocumentItem)shared);
    // Created once, this defaults section is referenced from root under defaultKey and twice more
    // inside mapped below.
    defaults = CreateDefaultScope();
    root.SetEntry((DocumentItem)defaultKey, (DocumentItem)defaults);
    // The group section holds a nested tree. Its first-level children are firstChild, nestedGroup,
    // the three member sections, namedMembers and mapped.
    group = new ConfigSection(true);
    root.SetEntry((DocumentItem)groupKey, (DocumentItem)group);

    ConfigSection firstMember,
        secondMember,
        thirdMember;
    ConfigSection firstChild = new ConfigSection(true);
    group.SetEntryByName(StringTable5.Lookup(-845031364), (DocumentItem)firstChild);
    // nestedGroup holds five fresh empty sections under five names. The third of these names uses
    // the same lookup id as namedMemberKey, yet it is a different section from namedMembers.
    nestedGroup = new ConfigSection(true);
    group.SetEntry((DocumentItem)nestedGroupKey, (DocumentItem)nestedGroup);
    ConfigSection nested1 = new ConfigSection(true);
    nestedGroup.SetEntryByName(StringTable5.Lookup(-845031218), (DocumentItem)nested1);
    ConfigSection nested2 = new ConfigSection(true);
    nestedGroup.SetEntryByName(StringTable5.Lookup(-845031207), (DocumentItem)nested2);
    ConfigSection nested3 = new ConfigSection(true);
    nestedGroup.SetEntryByName(StringTable5.Lookup(-845029607), (DocumentItem)nested3);
    ConfigSection nested4 = new ConfigSection(true);
    nestedGroup.SetEntryByName(StringTable5.Lookup(-845031189), (DocumentItem)nested4);
    ConfigSection nested5 = new ConfigSection(true);
    nestedGroup.SetEntryByName(StringTable5.Lookup(-845031175), (DocumentItem)nested5);
    firstMember = new ConfigSection(true);
    group.SetEntry((DocumentItem)firstMemberKey, (DocumentItem)firstMember);
    secondMember = new ConfigSection(true);
    group.SetEntry((DocumentItem)secondMemberKey, (DocumentItem)secondMember);
    thirdMember = new ConfigSection(true);
    group.SetEntry((DocumentItem)thirdMemberKey, (DocumentItem)thirdMember);
    namedMembers = new ConfigSection(true);
    group.SetEntry((DocumentItem)namedMemberKey, (DocumentItem)namedMembers);
    // Mapped is keyed by integers rather than names.
    mapped = new ConfigSection(true);
    group.SetEntryByName(StringTable5.Lookup(-844776370), (DocumentItem)mapped);
    // Both integer keys, 42 and 32, point at the same defaults instance that root holds under
    // defaultKey, so all three references share one section.
    mapped.SetEntry((DocumentItem)new IntegerValue(42), (DocumentItem)defaults);
    mapped.SetEntry((DocumentItem)new IntegerValue(32), (DocumentItem)defaults);
    // namedScope is an empty section that GetNamedScope later finds by name.
    ConfigSection namedScope = new ConfigSection(false);
    root.SetEntry((DocumentItem)namedScopeKey, (DocumentItem)namedScope);
    // namedValues holds aliases: its names use the same lookup ids as groupKey, nestedGroupKey,
    // the member keys and namedMemberKey. The same section objects can therefore be reached both
    // through the group tree and by name here.
    namedValues = new ConfigSection(true);
    root.SetEntry((DocumentItem)namedValueKey, (DocumentItem)namedValues);
    // This alias points at the shared section, the same one stored under sharedKey and finalKey.
    namedValues.SetEntryByName(StringTable5.Lookup(-845089015), (DocumentItem)shared);
    namedValues.SetEntryByName(StringTable5.Lookup(-845029979), (DocumentItem)group);
    namedValues.SetEntryByName(StringTable5.Lookup(-845047353), (DocumentItem)nestedGroup);
    namedValues.SetEntryByName(StringTable5.Lookup(-845032028), (DocumentItem)firstMember);
    namedValues.SetEntryByName(StringTable5.Lookup(-845031677), (DocumentItem)secondMember);
    namedValues.SetEntryByName(StringTable5.Lookup(-844776370), (DocumentItem)mapped);
    namedValues.SetEntryByName(StringTable5.Lookup(-845037446), (DocumentItem)thirdMember);
    namedValues.SetEntryByName(StringTable5.Lookup(-845029607), (DocumentItem)namedMembers);
    // Each of the five entries is a fresh ConfigSection(1, true) holding one text value, and all
    // five use the same text key. Reusing the entry variable is harmless, because each earlier
    // instance is already stored in namedMembers.
    entry = new ConfigSection(1, true);
    entry.SetText(StringTable5.Lookup(-845031286), StringTable5.Lookup(-845031260));
    namedMembers.SetEntryByName(StringTable5.Lookup(-845031245), (DocumentItem)entry);
    entry = new ConfigSection(1, true);
    entry.SetText(StringTable5.Lookup(-845031286), StringTable5.Lookup(-845031096));
    namedMembers.SetEntryByName(StringTable5.Lookup(-845031059), (DocumentItem)entry);
    entry = new ConfigSection(1, true);
    entry.SetText(StringTable5.Lookup(-845031286), StringTable5.Lookup(-845031160));
    namedMembers.SetEntryByName(StringTable5.Lookup(-845031129), (DocumentItem)entry);
    entry = new ConfigSection(1, true);
    entry.SetText(StringTable5.Lookup(-845031286), StringTable5.Lookup(-845031108));
    namedMembers.SetEntryByName(StringTable5.Lookup(-845030959), (DocumentItem)entry);
    entry = new ConfigSection(1, true);
    entry.SetText(StringTable5.Lookup(-845031286), StringTable5.Lookup(-845030916));
    namedMembers.SetEntryByName(StringTable5.Lookup(-845031028), (DocumentItem)entry);
    // Settings holds three NamedKey values and two false flags; GetSettingsScope finds it by name.
    settings = new ConfigSection(true);
    root.SetEntry((DocumentItem)settingsKey, (DocumentItem)settings);
    settings.SetEntryByName(StringTable5.Lookup(-845030986), (DocumentItem)new NamedKey(StringTable5.Lookup(
              -844728260)));
    settings.SetEntryByName(StringTable5.Lookup(-845030843), (DocumentItem)new NamedKey(StringTable5.Lookup(
              -844747028)));
    settings.SetEntryByName(StringTable5.Lookup(-845030832), (DocumentItem)new NamedKey(StringTable5.Lookup(
              -844685064)));
    settings.SetEntryByName(StringTable5.Lookup(-845030808), (DocumentItem)new BoolValue(false));
    settings.SetEntryByName(StringTable5.Lookup(-845030906), (DocumentItem)new BoolValue(false));
    // These two root entries are keyed by new NamedKey instances rather than by fields, so no
    // getter in this class reaches them.
    root.SetEntry((DocumentItem)new NamedKey(StringTable5.Lookup(-844753787)), (DocumentItem)new
        EmptyValue2());
    root.SetEntry((DocumentItem)new NamedKey(StringTable5.Lookup(-845030892)), (DocumentItem)new
        IntegerValue(3));
    // After these three pushes, Elements[0] is root, [1] is module and [2] is local, and Size is
    // 3. Pop, Reset2 and the getters all treat this as the floor of the stack.
    Resolve(root);
    Resolve(module);
    Resolve(local);
  }

  /// <summary>
  /// Runs once, before the first instance is built, and fills the two positional string tables from
  /// StringTable5.
  /// </summary>
  static ProgressTracker2()
  {
    // A positional table whose first 32 entries all come from the same lookup id. Its order is
    // part of its meaning, so an entry must not be moved or dropped without shifting every later
    // index.
    String[] firstEntries = new String[]{
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844727106), StringTable5.Lookup(-844882323), StringTable5.Lookup(-844882320), StringTable5.Lookup(-844882431),
            StringTable5.Lookup(-844882416), StringTable5.Lookup(-844882397), StringTable5.Lookup(-844882379), StringTable5.Lookup(-844882235),
            StringTable5.Lookup(-844882220), StringTable5.Lookup(-844882204), StringTable5.Lookup(-844882189), StringTable5.Lookup(-844882300),
            StringTable5.Lookup(-844882295), StringTable5.Lookup(-844725259), StringTable5.Lookup(-844882275), StringTable5.Lookup(-844882272),
            StringTable5.Lookup(-844882252), StringTable5.Lookup(-844882247), StringTable5.Lookup(-844882097), StringTable5.Lookup(-844882091),
            StringTable5.Lookup(-844882087), StringTable5.Lookup(-844882066), StringTable5.Lookup(-844882061), StringTable5.Lookup(-844882055),
            StringTable5.Lookup(-844882163), StringTable5.Lookup(-844882159), StringTable5.Lookup(-844882138), StringTable5.Lookup(-844882134),
            StringTable5.Lookup(-844882118), StringTable5.Lookup(-844881969), StringTable5.Lookup(-844881965), StringTable5.Lookup(-844881947),
            StringTable5.Lookup(-844881930), StringTable5.Lookup(-844735328), StringTable5.Lookup(-844735383), StringTable5.Lookup(-844881923),
            StringTable5.Lookup(-844728932), StringTable5.Lookup(-844882043), StringTable5.Lookup(-844882035), StringTable5.Lookup(-844882027),
            StringTable5.Lookup(-844882019), StringTable5.Lookup(-844737606), StringTable5.Lookup(-844882011), StringTable5.Lookup(-844882003),
            StringTable5.Lookup(-844881995), StringTable5.Lookup(-844881987), StringTable5.Lookup(-844883899), StringTable5.Lookup(-844883891),
            StringTable5.Lookup(-844735391), StringTable5.Lookup(-844883883), StringTable5.Lookup(-844714477), StringTable5.Lookup(-844883875),
            StringTable5.Lookup(-844883867), StringTable5.Lookup(-844883859), StringTable5.Lookup(-844883851), StringTable5.Lookup(-844883843),
            StringTable5.Lookup(-844883963), StringTable5.Lookup(-844883955), StringTable5.Lookup(-844883947), StringTable5.Lookup(-844883939),
            StringTable5.Lookup(-844883925), StringTable5.Lookup(-844883909), StringTable5.Lookup(-844883768), StringTable5.Lookup(-844725274),
            StringTable5.Lookup(-844883738), StringTable5.Lookup(-844883722), StringTable5.Lookup(-844752831), StringTable5.Lookup(-844715193),
            StringTable5.Lookup(-844883714), StringTable5.Lookup(-844883834), StringTable5.Lookup(-844883826), StringTable5.Lookup(-844755262),
            StringTable5.Lookup(-844726521), StringTable5.Lookup(-844723101), StringTable5.Lookup(-844883818), StringTable5.Lookup(-844751692),
            StringTable5.Lookup(-844715329), StringTable5.Lookup(-844752823), StringTable5.Lookup(-844752808), StringTable5.Lookup(-844728643),
            StringTable5.Lookup(-844730138), StringTable5.Lookup(-844883810), StringTable5.Lookup(-844728657), StringTable5.Lookup(-844883802),
            StringTable5.Lookup(-844727583), StringTable5.Lookup(-844723039), StringTable5.Lookup(-844728473), StringTable5.Lookup(-844726934),
            StringTable5.Lookup(-844726322), StringTable5.Lookup(-844726311), StringTable5.Lookup(-844883794), StringTable5.Lookup(-844883786),
            StringTable5.Lookup(-844724930), StringTable5.Lookup(-844883642), StringTable5.Lookup(-844883627),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844883612), StringTable5.Lookup(-844883597), StringTable5.Lookup(-844883592), StringTable5.Lookup(-844883703),
            StringTable5.Lookup(-844883686), StringTable5.Lookup(-844883680), StringTable5.Lookup(-844730233), StringTable5.Lookup(-844883661),
            StringTable5.Lookup(-844883516), StringTable5.Lookup(-844883502), StringTable5.Lookup(-844883473), StringTable5.Lookup(-844883461),
            StringTable5.Lookup(-844883561), StringTable5.Lookup(-844751087), StringTable5.Lookup(-844751044), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844883550), StringTable5.Lookup(-844883531), StringTable5.Lookup(-844883528), StringTable5.Lookup(-844883384),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844883357), StringTable5.Lookup(-844883341), StringTable5.Lookup(-844883450),
            StringTable5.Lookup(-844883439), StringTable5.Lookup(-844883410), StringTable5.Lookup(-844883398), StringTable5.Lookup(-844883243),
            StringTable5.Lookup(-844883226), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844883212), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844883327), StringTable5.Lookup(-844883307), StringTable5.Lookup(-844883303), StringTable5.Lookup(-844883288),
            StringTable5.Lookup(-844883268), StringTable5.Lookup(-844883121), StringTable5.Lookup(-844883117), StringTable5.Lookup(-844883101),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844883084), StringTable5.Lookup(-844883079), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844883189), StringTable5.Lookup(-844883176), StringTable5.Lookup(-844883157), StringTable5.Lookup(-844883137),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844883006), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844882999), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844882969),
            StringTable5.Lookup(-844882966), StringTable5.Lookup(-844882947), StringTable5.Lookup(-844883068), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844661882), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844883055), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844883038),
            StringTable5.Lookup(-844883019), StringTable5.Lookup(-844883016), StringTable5.Lookup(-844880817), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-845040551)};
    // Assigned only after the array is fully built, so firstTable is never seen partly filled.
    firstTable = firstEntries;
    // Also opens with 32 repeats of the same lookup. Its next 95 entries match firstTable's,
    // except at index 45, and from there its tail differs from firstTable's.
    String[] secondEntries = new String[]{
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844727106), StringTable5.Lookup(-844882323), StringTable5.Lookup(-844882320), StringTable5.Lookup(-844882431),
            StringTable5.Lookup(-844882416), StringTable5.Lookup(-844882397), StringTable5.Lookup(-844882379), StringTable5.Lookup(-844882235),
            StringTable5.Lookup(-844882220), StringTable5.Lookup(-844882204), StringTable5.Lookup(-844882189), StringTable5.Lookup(-844882300),
            StringTable5.Lookup(-844882295), StringTable5.Lookup(-844880561), StringTable5.Lookup(-844882275), StringTable5.Lookup(-844882272),
            StringTable5.Lookup(-844882252), StringTable5.Lookup(-844882247), StringTable5.Lookup(-844882097), StringTable5.Lookup(-844882091),
            StringTable5.Lookup(-844882087), StringTable5.Lookup(-844882066), StringTable5.Lookup(-844882061), StringTable5.Lookup(-844882055),
            StringTable5.Lookup(-844882163), StringTable5.Lookup(-844882159), StringTable5.Lookup(-844882138), StringTable5.Lookup(-844882134),
            StringTable5.Lookup(-844882118), StringTable5.Lookup(-844881969), StringTable5.Lookup(-844881965), StringTable5.Lookup(-844881947),
            StringTable5.Lookup(-844881930), StringTable5.Lookup(-844735328), StringTable5.Lookup(-844735383), StringTable5.Lookup(-844881923),
            StringTable5.Lookup(-844728932), StringTable5.Lookup(-844882043), StringTable5.Lookup(-844882035), StringTable5.Lookup(-844882027),
            StringTable5.Lookup(-844882019), StringTable5.Lookup(-844737606), StringTable5.Lookup(-844882011), StringTable5.Lookup(-844882003),
            StringTable5.Lookup(-844881995), StringTable5.Lookup(-844881987), StringTable5.Lookup(-844883899), StringTable5.Lookup(-844883891),
            StringTable5.Lookup(-844735391), StringTable5.Lookup(-844883883), StringTable5.Lookup(-844714477), StringTable5.Lookup(-844883875),
            StringTable5.Lookup(-844883867), StringTable5.Lookup(-844883859), StringTable5.Lookup(-844883851), StringTable5.Lookup(-844883843),
            StringTable5.Lookup(-844883963), StringTable5.Lookup(-844883955), StringTable5.Lookup(-844883947), StringTable5.Lookup(-844883939),
            StringTable5.Lookup(-844883925), StringTable5.Lookup(-844883909), StringTable5.Lookup(-844883768), StringTable5.Lookup(-844725274),
            StringTable5.Lookup(-844883738), StringTable5.Lookup(-844883722), StringTable5.Lookup(-844752831), StringTable5.Lookup(-844715193),
            StringTable5.Lookup(-844883714), StringTable5.Lookup(-844883834), StringTable5.Lookup(-844883826), StringTable5.Lookup(-844755262),
            StringTable5.Lookup(-844726521), StringTable5.Lookup(-844723101), StringTable5.Lookup(-844883818), StringTable5.Lookup(-844751692),
            StringTable5.Lookup(-844715329), StringTable5.Lookup(-844752823), StringTable5.Lookup(-844752808), StringTable5.Lookup(-844728643),
            StringTable5.Lookup(-844730138), StringTable5.Lookup(-844883810), StringTable5.Lookup(-844728657), StringTable5.Lookup(-844883802),
            StringTable5.Lookup(-844727583), StringTable5.Lookup(-844723039), StringTable5.Lookup(-844728473), StringTable5.Lookup(-844726934),
            StringTable5.Lookup(-844726322), StringTable5.Lookup(-844726311), StringTable5.Lookup(-844883794), StringTable5.Lookup(-844883786),
            StringTable5.Lookup(-844724930), StringTable5.Lookup(-844883642), StringTable5.Lookup(-844883627),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844715107),
            StringTable5.Lookup(-844883055), StringTable5.Lookup(-844883327), StringTable5.Lookup(-844883307), StringTable5.Lookup(-844883303),
            StringTable5.Lookup(-844883288), StringTable5.Lookup(-844883268), StringTable5.Lookup(-844883121), StringTable5.Lookup(-844883117),
            StringTable5.Lookup(-844883101), StringTable5.Lookup(-844715107), StringTable5.Lookup(-844883084), StringTable5.Lookup(-844883079),
            StringTable5.Lookup(-844715107), StringTable5.Lookup(-844883189), StringTable5.Lookup(-844883176), StringTable5.Lookup(-844883157),
            StringTable5.Lookup(-845140099), StringTable5.Lookup(-844883612), StringTable5.Lookup(-844883597), StringTable5.Lookup(-844883592),
            StringTable5.Lookup(-844883661), StringTable5.Lookup(-844883686), StringTable5.Lookup(-844880657), StringTable5.Lookup(-844730233),
            StringTable5.Lookup(-844883101), StringTable5.Lookup(-844880634), StringTable5.Lookup(-844882999), StringTable5.Lookup(-844883473),
            StringTable5.Lookup(-844880788), StringTable5.Lookup(-844725259), StringTable5.Lookup(-844880720), StringTable5.Lookup(-844883268),
            StringTable5.Lookup(-844880641), StringTable5.Lookup(-844869468), StringTable5.Lookup(-844880734), StringTable5.Lookup(-844880534),
            StringTable5.Lookup(-844883307), StringTable5.Lookup(-844880773), StringTable5.Lookup(-844883357), StringTable5.Lookup(-844883384),
            StringTable5.Lookup(-844883079), StringTable5.Lookup(-844880802), StringTable5.Lookup(-844883068), StringTable5.Lookup(-844883398),
            StringTable5.Lookup(-844880691), StringTable5.Lookup(-844880872), StringTable5.Lookup(-844880746), StringTable5.Lookup(-844883212),
            StringTable5.Lookup(-844880441), StringTable5.Lookup(-844880618), StringTable5.Lookup(-844880615), StringTable5.Lookup(-844880418),
            StringTable5.Lookup(-844880585), StringTable5.Lookup(-844880438), StringTable5.Lookup(-844883006), StringTable5.Lookup(-844880415),
            StringTable5.Lookup(-844880477), StringTable5.Lookup(-844880398), StringTable5.Lookup(-844880507), StringTable5.Lookup(-844880493),
            StringTable5.Lookup(-844880281), StringTable5.Lookup(-844880458), StringTable5.Lookup(-844880455), StringTable5.Lookup(-844880297),
            StringTable5.Lookup(-844848926), StringTable5.Lookup(-844880278), StringTable5.Lookup(-844880338), StringTable5.Lookup(-844880259),
            StringTable5.Lookup(-844880384), StringTable5.Lookup(-844880335), StringTable5.Lookup(-844880354), StringTable5.Lookup(-844880551),
            StringTable5.Lookup(-844882966), StringTable5.Lookup(-844880136), StringTable5.Lookup(-844880169), StringTable5.Lookup(-844880166),
            StringTable5.Lookup(-844880152), StringTable5.Lookup(-844880245), StringTable5.Lookup(-844880839), StringTable5.Lookup(-844880817),
            StringTable5.Lookup(-844880030), StringTable5.Lookup(-844880207), StringTable5.Lookup(-844880060), StringTable5.Lookup(-844880007),
            StringTable5.Lookup(-844880046), StringTable5.Lookup(-844880011), StringTable5.Lookup(-844661882), StringTable5.Lookup(-844880116),
            StringTable5.Lookup(-844879922), StringTable5.Lookup(-844880099), StringTable5.Lookup(-844880096), StringTable5.Lookup(-844880066),
            StringTable5.Lookup(-844879998), StringTable5.Lookup(-844879919), StringTable5.Lookup(-844879900), StringTable5.Lookup(-844879886),
            StringTable5.Lookup(-844848947), StringTable5.Lookup(-844879979), StringTable5.Lookup(-844881847), StringTable5.Lookup(-844879976),
            StringTable5.Lookup(-844879957), StringTable5.Lookup(-844881828), StringTable5.Lookup(-844879943), StringTable5.Lookup(-844880676),
            StringTable5.Lookup(-844883019), StringTable5.Lookup(-844881885), StringTable5.Lookup(-844881806), StringTable5.Lookup(-844881915),
            StringTable5.Lookup(-844881901), StringTable5.Lookup(-844881866), StringTable5.Lookup(-844880766), StringTable5.Lookup(-844881863),
            StringTable5.Lookup(-844715643)};
    secondTable = secondEntries;
  }

  /// <summary>
  /// Adds an action to a section under its own name and gives the action the key's display name as
  /// its label. Both constructor phases use it for every action.
  /// </summary>
  void Register(ConfigSection section, ActionBase2 action)
  {
    // The key is built from the action's GetName result, so two actions reporting the same name
    // clash even if they are different types.
    NamedKey key = new NamedKey(action.GetName());

    // A stored null counts as absent, so only a non-null existing entry triggers the exit.
    if (section.GetEntry((DocumentItem)key) == null)
    {
      section.SetEntry((DocumentItem)key, (DocumentItem)action);
      action.SetLabel(key.DisplayName());
    }
    else
    {
      // A clash writes a message naming the key to standard error and ends the process with exit
      // code 1. The constructor never returns, so no tracker with duplicate names can exist.
      System.Console.Error.WriteLine(StringTable5.Lookup(-845030880) + key + StringTable5.Lookup(
                  -844757569));
      System.Environment.Exit(1);
    }
  }

  /// <summary>
  /// Always throws, so ordinary callers cannot push; new scopes enter only through Resolve, which
  /// calls base.Push directly.
  /// </summary>
  public override Object 
      Push(Object item)
  {
    throw new System.ArgumentException(StringTable5.Lookup(-845030715));
  }

  /// <summary>
  /// Pushes a section onto the stack and returns what base.Push returns, cast to ConfigSection. The
  /// constructor uses it to install the three base scopes.
  /// </summary>
  public ConfigSection Resolve(ConfigSection section)
  {
    return (ConfigSection)base.Push((object)section);
  }

  /// <summary>
  /// Guards the three base scopes. For example, at Size 5 it pops down to Size 4, while at Size 3
  /// it returns null and leaves the stack unchanged.
  /// </summary>
  public override Object Pop()
  {
    return (Size > 3) ? base.Pop() : null;
  }

  /// <summary>
  /// Pop with a cast. It returns the top pushed scope, or null once only root, module and local
  /// remain.
  /// </summary>
  public ConfigSection CloneScope()
  {
    return (ConfigSection)Pop();
  }

  /// <summary>
  /// Drops every scope above the base three at once. For example, at Size 6 it nulls slots 3, 4 and
  /// 5 and sets Size to 3.
  /// </summary>
  public override void Reset2()
  {
    // Nulling the slots, not just lowering Size, matters because FindEntry also looks at
    // Elements[Size]; after a reset that slot is null, so nothing stale is found.
    for (int position = 3; position < Size; position++)
    {
      Elements[position] = null;
    }

    Size = 3;
  }

  /// <summary>
  /// Valid because the constructor's first Resolve put root at index 0, and neither Pop nor Reset2
  /// can remove it.
  /// </summary>
  public ConfigSection GetRootScope()
  {
    return (ConfigSection)Elements[0];
  }

  public ConfigSection GetModuleScope()
  {
    return (ConfigSection)Elements[1];
  }

  public ConfigSection GetLocalScope()
  {
    return (ConfigSection)Elements[2];
  }

  /// <summary>
  /// Reads from root only, not from the scope stack, so a pushed scope holding primaryKey never
  /// shadows this result.
  /// </summary>
  public ConfigSection GetPrimaryEntry()
  {
    // The runtime cast throws InvalidCastException if the stored entry is not a ConfigSection; a
    // missing entry comes back as null.
    return (ConfigSection)(object)GetRootScope().
        GetEntry((DocumentItem)primaryKey);
  }

  public ConfigSection GetSecondaryEntry()
  {
    return (ConfigSection)(object)GetRootScope().
        GetEntry((DocumentItem)secondaryKey);
  }

  public ConfigSection GetTertiaryEntry()
  {
    return (ConfigSection)(object)GetRootScope().
        GetEntry((DocumentItem)tertiaryKey);
  }

  public ConfigSection GetQuaternaryEntry()
  {
    return (ConfigSection)(object)GetRootScope().
        GetEntry((DocumentItem)quaternaryKey);
  }

  /// <summary>
  /// With no scopes pushed beyond the base three this returns the local scope, since Size is 3 and
  /// index 2 holds local.
  /// </summary>
  public ConfigSection GetTopScope()
  {
    return (ConfigSection)Elements[Size - 1];
  }

  /// <summary>
  /// Returns the same shared section instance that root also stores under sharedKey.
  /// </summary>
  public ConfigSection GetFinalEntry()
  {
    return (ConfigSection)(object)GetRootScope().
        GetEntry((DocumentItem)finalKey);
  }

  /// <summary>
  /// Each call asks FontEmbedder.Serializer for a new section. The constructor calls it once and
  /// shares the result across three places.
  /// </summary>
  public ConfigSection CreateDefaultScope()
  {
    return FontEmbedder.Serializer.CreateSection();
  }

  /// <summary>
  /// Looks the entry up by the key's Name string through GetNode, unlike the getters above, which
  /// pass the key itself to GetEntry.
  /// </summary>
  public ConfigSection GetNamedScope()
  {
    return GetRootScope().
        GetNode(namedScopeKey.Name());
  }

  public ConfigSection GetNamedValue()
  {
    return GetRootScope().
        GetNode(namedValueKey.Name());
  }

  public ConfigSection GetSettingsScope()
  {
    return GetRootScope().
        GetNode(settingsKey.Name());
  }

  /// <summary>
  /// Searches the stack from the top down, so the most recently resolved scope holding the item
  /// wins. For example, if both local and a scope pushed by Resolve hold the item, the pushed scope
  /// is returned.
  /// </summary>
  public ConfigSection FindEntry(DocumentItem item)
  {
    // Index 0 is root, so root is the last scope searched and every entry of root is a fallback
    // for all higher scopes.
    for (int position = Size - 1; position >= 0; position--)
    {
      ConfigSection scope = (ConfigSection)Elements[position];

      if (scope.GetEntry(item) != null)
      {
        return scope;
      }
    }

    // Also checks the one slot just past the top, when the backing array is long enough and that
    // slot is non-null.
    if (Elements.Length > Size && Elements[Size] != null)
    {
      ConfigSection scope = (ConfigSection)Elements[Size];

      if (scope.GetEntry(item) != null)
      {
        return scope;
      }
    }

    // Null means no scope in range holds the item, and Transform passes that on as null.
    return null;
  }

  /// <summary>
  /// Implements ITransformer3. It maps an item to the value stored for it in the innermost scope
  /// that holds it, or to null when none does.
  /// </summary>
  public DocumentItem Transform(DocumentItem item)
  {
    ConfigSection scope = FindEntry(item);

    if (scope != null)
    {
      // The comparison is by string: the item's ToString against each table key's Name, so any
      // item whose text matches qualifies, not only those two key instances.
      if (item.ToString().Equals(firstTableKey.Name()) || item.ToString(

                ).Equals(secondTableKey.Name()))
      {
        // For the two table keys, the result of Copy() is returned instead of the stored entry
        // itself.
        return scope.GetEntry(item).Copy();
      }

      // Every other hit is returned as stored, so callers receive the object held in the scope.
      return scope.GetEntry(item);
    }

    return null;
  }

  /// <summary>
  /// Adds nothing to the base behaviour; any reset work happens in ObjectStack.
  /// </summary>
  public override void Reset3()
  {
    base.Reset3();
  }

  /// <summary>
  /// Returns a fixed string from StringTable5, the same for every instance whatever its current
  /// stack contents.
  /// </summary>
  public override String ToString()
  {
    return StringTable5.Lookup(-845030677);
  }
}
