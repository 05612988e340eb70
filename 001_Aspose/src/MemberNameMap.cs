/*
 * Holds fixed lookup tables that relate ObjectIdentifier keys to two kinds of names, string
 * aliases, setting names and canonical keys, plus a rule for which keys take no parameters. The
 * static constructor fills every table once, before first use, and nothing afterwards changes
 * them, so all later calls only read. GetPrimaryName and GetDisplayName fall back to the key's own
 * id when a key is not registered. FindKeyForSymbol turns a symbol and setting name into one of
 * the registered keys, and CreateWrapper then uses the parameterless set to choose a
 * FunctionWrapper constructor. GetAliases works on the strings that serve as primary names.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// All state is static and read-only after type initialization, so concurrent readers see the same
/// tables; any duplicate key during setup makes Dictionary.Add throw, which fails type
/// initialization for every member.
/// </summary>
internal static class MemberNameMap
{
  /// <summary>
  /// Second name per key, read by GetDisplayName; filled by AddNames and by the direct adds below.
  /// </summary>
  private static readonly Dictionary<ObjectIdentifier, string> displayNames = new Dictionary<ObjectIdentifier, string>();
  /// <summary>
  /// First name per key, read by GetPrimaryName; filled by AddNames and by the direct adds below.
  /// It also holds the targets of canonicalKeys.
  /// </summary>
  private static readonly Dictionary<ObjectIdentifier, string> primaryNames = new Dictionary<ObjectIdentifier, string>();
  /// <summary>
  /// Keyed by strings that are also stored as primary names; each maps to a one-element array here.
  /// </summary>
  private static readonly Dictionary<string, string[]> aliases = new Dictionary<string, string[]>();
  /// <summary>
  /// Fallback for EcDomain symbols in FindKeyForSymbol: setting name to key. Every value stored
  /// here is also in keysWithoutParameters.
  /// </summary>
  private static readonly Dictionary<string, ObjectIdentifier> keysBySettingName = new Dictionary<string, ObjectIdentifier>();
  /// <summary>
  /// Keys whose FunctionWrapper is built without content; membership is the only thing
  /// CreateWrapper checks.
  /// </summary>
  private static readonly HashSet<ObjectIdentifier> keysWithoutParameters = new HashSet<ObjectIdentifier>();
  /// <summary>
  /// Many-to-one map from key to key; twelve entries collapse onto four targets, each of which has
  /// a primary name.
  /// </summary>
  private static readonly Dictionary<ObjectIdentifier, ObjectIdentifier> canonicalKeys = new Dictionary<ObjectIdentifier, ObjectIdentifier>();

  /// <summary>
  /// Order among the blocks does not matter for lookups, but a key may appear only once per
  /// dictionary; AddNames writes both name tables, so a key passed to AddNames must not also be
  /// added directly to either table.
  /// </summary>
  static MemberNameMap()
  {
    // Each AddNames call pairs a key with a primary and a display name; several keys share the
    // same pair of strings, which is allowed because only keys must be unique.
    MemberNameMap.AddNames(AttributeKeyProvider.Key51, StringTable.GetString(-301380311), StringTable.GetString(-301792500));
    MemberNameMap.AddNames(CoreMembers.Member24, StringTable.GetString(-301380311), StringTable.GetString(-301792500));
    MemberNameMap.AddNames(BinaryKeyProvider.Key071, StringTable.GetString(-301777323), StringTable.GetString(-301792500));
    MemberNameMap.AddNames(BinaryKeyProvider.Key072, StringTable.GetString(-301380314), StringTable.GetString(-301792500));
    MemberNameMap.AddNames(BinaryKeyProvider.Key073, StringTable.GetString(-301777318), StringTable.GetString(-301792500));
    MemberNameMap.AddNames(BinaryKeyProvider.Key074, StringTable.GetString(-301426882), StringTable.GetString(-301792500));
    MemberNameMap.AddNames(BinaryKeyProvider.Key075, StringTable.GetString(-301777005), StringTable.GetString(-301792500));
    MemberNameMap.AddNames(BinaryKeyProvider.Key076, StringTable.GetString(-301777344), StringTable.GetString(-301792500));
    MemberNameMap.AddNames(BinaryKeyProvider.Key077, StringTable.GetString(-301776975), StringTable.GetString(-301792500));
    MemberNameMap.AddNames(BinaryKeyProvider.Key078, StringTable.GetString(-301776990), StringTable.GetString(-301792500));
    MemberNameMap.AddNames(AttributeKeyProvider.Key12, StringTable.GetString(-301380311), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(AttributeKeyProvider.Key16, StringTable.GetString(-301777323), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(AttributeKeyProvider.Key17, StringTable.GetString(-301380314), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(AttributeKeyProvider.Key18, StringTable.GetString(-301777318), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(AttributeKeyProvider.Key19, StringTable.GetString(-301426882), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(FormatSet2.Format18, StringTable.GetString(-301380311), StringTable.GetString(-301764624));
    MemberNameMap.AddNames(FormatSet2.Format19, StringTable.GetString(-301777323), StringTable.GetString(-301764624));
    MemberNameMap.AddNames(FormatSet2.Format20, StringTable.GetString(-301380314), StringTable.GetString(-301764624));
    MemberNameMap.AddNames(FormatSet2.Format21, StringTable.GetString(-301777318), StringTable.GetString(-301764624));
    MemberNameMap.AddNames(FormatSet2.Format22, StringTable.GetString(-301426882), StringTable.GetString(-301764624));
    MemberNameMap.AddNames(FormatSet2.Format23, StringTable.GetString(-301777284), StringTable.GetString(-301764624));
    MemberNameMap.AddNames(BinaryKeyProvider.Key079, StringTable.GetString(-301777005), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(BinaryKeyProvider.Key080, StringTable.GetString(-301777344), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(BinaryKeyProvider.Key081, StringTable.GetString(-301776975), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(BinaryKeyProvider.Key082, StringTable.GetString(-301776990), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(CipherFamily.Family16, StringTable.GetString(-301764634), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(CipherFamily.Family17, StringTable.GetString(-301764649), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(FormatSet2.Format24, StringTable.GetString(-301777005), StringTable.GetString(-301764624));
    MemberNameMap.AddNames(FormatSet2.Format25, StringTable.GetString(-301777344), StringTable.GetString(-301764624));
    MemberNameMap.AddNames(FormatSet2.Format26, StringTable.GetString(-301776975), StringTable.GetString(-301764624));
    MemberNameMap.AddNames(FormatSet2.Format27, StringTable.GetString(-301776990), StringTable.GetString(-301764624));
    MemberNameMap.AddNames(CoreMembers.Member15, StringTable.GetString(-301764672), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(CoreMembers.Member17, StringTable.GetString(-301764672), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(CoreMembers.Member16, StringTable.GetString(-301380335), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(CoreMembers.Member25, StringTable.GetString(-301380311), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ChartRecordKeys.ChartKey003, StringTable.GetString(-301777300), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ChartRecordKeys.ChartKey004, StringTable.GetString(-301764672), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ChartRecordKeys.ChartKey005, StringTable.GetString(-301380335), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ChartRecordKeys.ChartKey006, StringTable.GetString(-301380311), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ChartRecordKeys.ChartKey015, StringTable.GetString(-301777323), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ChartRecordKeys.ChartKey012, StringTable.GetString(-301380314), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ChartRecordKeys.ChartKey013, StringTable.GetString(-301777318), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ChartRecordKeys.ChartKey014, StringTable.GetString(-301426882), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ChartRecordKeys.ChartKey016, StringTable.GetString(-301764802), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ChartRecordKeys.ChartKey017, StringTable.GetString(-301764820), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(BinaryKeyProvider.Key083, StringTable.GetString(-301777005), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(BinaryKeyProvider.Key084, StringTable.GetString(-301777344), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(BinaryKeyProvider.Key085, StringTable.GetString(-301776975), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(BinaryKeyProvider.Key086, StringTable.GetString(-301776990), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(CipherFamily.Family14, StringTable.GetString(-301764634), StringTable.GetString(-301764846));
    MemberNameMap.AddNames(CipherFamily.Family15, StringTable.GetString(-301764649), StringTable.GetString(-301764846));
    MemberNameMap.AddNames(ShapeKeyTree.FirstGroupChildThirdKey, StringTable.GetString(-301764851), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ShapeKeyTree.FirstGroupChildSecondKey, StringTable.GetString(-301777284), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ShapeKeyTree.FirstGroupChildFourthKey, StringTable.GetString(-301764739), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ArrayMembers.Item05, StringTable.GetString(-301380311), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(ArrayMembers.Item06, StringTable.GetString(-301777323), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(ArrayMembers.Item07, StringTable.GetString(-301380314), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(ArrayMembers.Item08, StringTable.GetString(-301777318), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(ArrayMembers.Item09, StringTable.GetString(-301426882), StringTable.GetString(-301779965));
    MemberNameMap.AddNames(ArrayMembers.Item00, StringTable.GetString(-301380311), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ArrayMembers.Item01, StringTable.GetString(-301380314), StringTable.GetString(-301978963));
    MemberNameMap.AddNames(ArrayMembers.Item02, StringTable.GetString(-301380311), StringTable.GetString(-301764755));
    MemberNameMap.AddNames(ArrayMembers.Item03, StringTable.GetString(-301380314), StringTable.GetString(-301764755));
    MemberNameMap.AddNames(PropertyKeys.Key13, StringTable.GetString(-301764772), StringTable.GetString(-301764787));
    MemberNameMap.AddNames(PropertyKeys.Key14, StringTable.GetString(-301764772), StringTable.GetString(-301765442));
    MemberNameMap.AddNames(FontFormat.Format27, StringTable.GetString(-301765459), StringTable.GetString(-301765483));
    MemberNameMap.AddNames(FontFormat.Format28, StringTable.GetString(-301765389), StringTable.GetString(-301765413));
    MemberNameMap.AddNames(WellKnownNames.Name57, StringTable.GetString(-301380314), StringTable.GetString(-301765439));
    MemberNameMap.AddNames(WellKnownNames.Name55, StringTable.GetString(-301765569), StringTable.GetString(-301765439));
    // Keys that get only a display name; GetPrimaryName returns GetId() for them.
    MemberNameMap.displayNames.Add(AttributeKeyProvider.Key50, StringTable.GetString(-301792500));
    MemberNameMap.displayNames.Add(ChartRecordKeys.ChartKey002, StringTable.GetString(-301978963));
    MemberNameMap.displayNames.Add(ShapeKeyTree.FirstGroupChildKey, StringTable.GetString(-301978963));
    MemberNameMap.displayNames.Add(CipherFamily.Family09, StringTable.GetString(-301978963));
    MemberNameMap.displayNames.Add(ChartRecordKeys.ChartKey011, StringTable.GetString(-301764755));
    MemberNameMap.displayNames.Add(PropertyKeys.Key11, StringTable.GetString(-301764787));
    MemberNameMap.displayNames.Add(PropertyKeys.Key12, StringTable.GetString(-301765442));
    // A key built from a string rather than a static member; later lookups match it only through
    // ObjectIdentifier's own Equals and GetHashCode.
    MemberNameMap.displayNames.Add(new ObjectIdentifier(StringTable.GetString(-301765579)), StringTable.GetString(-301765442));
    MemberNameMap.displayNames.Add(new ObjectIdentifier(StringTable.GetString(-301765616)), StringTable.GetString(-301764787));
    MemberNameMap.displayNames.Add(FontFormat.Format25, StringTable.GetString(-301765483));
    MemberNameMap.displayNames.Add(FontFormat.Format26, StringTable.GetString(-301765413));
    MemberNameMap.displayNames.Add(AttributeKeyProvider.Key14, StringTable.GetString(-301779965));
    // Keys that get only a primary name; GetDisplayName returns GetId() for them. Key019, Key021,
    // Key029 and Key030 here are the targets of canonicalKeys.
    MemberNameMap.primaryNames.Add(ChartRecordKeys.ChartKey035, StringTable.GetString(-301777300));
    MemberNameMap.primaryNames.Add(ChartRecordKeys.ChartKey036, StringTable.GetString(-301764672));
    MemberNameMap.primaryNames.Add(ChartRecordKeys.ChartKey037, StringTable.GetString(-301380335));
    MemberNameMap.primaryNames.Add(CoreMembers.Member23, StringTable.GetString(-301380311));
    MemberNameMap.primaryNames.Add(BinaryKeyProvider.Key022, StringTable.GetString(-301777323));
    MemberNameMap.primaryNames.Add(BinaryKeyProvider.Key019, StringTable.GetString(-301380314));
    MemberNameMap.primaryNames.Add(BinaryKeyProvider.Key020, StringTable.GetString(-301777318));
    MemberNameMap.primaryNames.Add(BinaryKeyProvider.Key021, StringTable.GetString(-301426882));
    MemberNameMap.primaryNames.Add(BinaryKeyProvider.Key023, StringTable.GetString(-301764802));
    MemberNameMap.primaryNames.Add(BinaryKeyProvider.Key024, StringTable.GetString(-301764820));
    MemberNameMap.primaryNames.Add(BinaryKeyProvider.Key025, StringTable.GetString(-301777005));
    MemberNameMap.primaryNames.Add(BinaryKeyProvider.Key026, StringTable.GetString(-301777344));
    MemberNameMap.primaryNames.Add(BinaryKeyProvider.Key027, StringTable.GetString(-301776975));
    MemberNameMap.primaryNames.Add(BinaryKeyProvider.Key028, StringTable.GetString(-301776990));
    MemberNameMap.primaryNames.Add(BinaryKeyProvider.Key029, StringTable.GetString(-301764634));
    MemberNameMap.primaryNames.Add(BinaryKeyProvider.Key030, StringTable.GetString(-301764649));
    MemberNameMap.primaryNames.Add(ShapeKeyTree.SecondGroupSecondKey, StringTable.GetString(-301764851));
    MemberNameMap.primaryNames.Add(ShapeKeyTree.SecondGroupFirstKey, StringTable.GetString(-301777284));
    MemberNameMap.primaryNames.Add(ShapeKeyTree.SecondGroupThirdKey, StringTable.GetString(-301764739));
    MemberNameMap.primaryNames.Add(PropertyKeys.Key00, StringTable.GetString(-301764772));
    // Same string-built key pattern as in the display table; its primary name is shared with
    // PropertyKeys.Key00.
    MemberNameMap.primaryNames.Add(new ObjectIdentifier(StringTable.GetString(-301765517)), StringTable.GetString(-301764772));
    MemberNameMap.primaryNames.Add(FontFormat.Format21, StringTable.GetString(-301765459));
    MemberNameMap.primaryNames.Add(FontFormat.Format22, StringTable.GetString(-301765389));
    MemberNameMap.primaryNames.Add(WellKnownNames.Name53, StringTable.GetString(-301765569));
    // The alias keys are the same string table entries used as primary names above, so
    // GetAliases(GetPrimaryName(AttributeKeyProvider.Key51)) finds the one alias registered here.
    MemberNameMap.aliases.Add(StringTable.GetString(-301380311), new string[1]
    {
      StringTable.GetString(-301426713)
    });
    MemberNameMap.aliases.Add(StringTable.GetString(-301777323), new string[1]
    {
      StringTable.GetString(-301765538)
    });
    MemberNameMap.aliases.Add(StringTable.GetString(-301380314), new string[1]
    {
      StringTable.GetString(-301426693)
    });
    MemberNameMap.aliases.Add(StringTable.GetString(-301777318), new string[1]
    {
      StringTable.GetString(-301765560)
    });
    MemberNameMap.aliases.Add(StringTable.GetString(-301426882), new string[1]
    {
      StringTable.GetString(-301426699)
    });
    // These nine setting names are looked up only in the EcDomain branch of FindKeyForSymbol, and
    // only when neither of that branch's earlier checks applies.
    MemberNameMap.keysBySettingName.Add(ExportContextBase.SettingKey02, AttributeKeyProvider.Key12);
    MemberNameMap.keysBySettingName.Add(ExportContextBase.SettingKey03, AttributeKeyProvider.Key16);
    MemberNameMap.keysBySettingName.Add(ExportContextBase.SettingKey04, AttributeKeyProvider.Key17);
    MemberNameMap.keysBySettingName.Add(ExportContextBase.SettingKey05, AttributeKeyProvider.Key18);
    MemberNameMap.keysBySettingName.Add(ExportContextBase.SettingKey06, AttributeKeyProvider.Key19);
    MemberNameMap.keysBySettingName.Add(ExportContextBase.SettingKey09, BinaryKeyProvider.Key079);
    MemberNameMap.keysBySettingName.Add(ExportContextBase.SettingKey10, BinaryKeyProvider.Key080);
    MemberNameMap.keysBySettingName.Add(ExportContextBase.SettingKey11, BinaryKeyProvider.Key081);
    MemberNameMap.keysBySettingName.Add(ExportContextBase.SettingKey12, BinaryKeyProvider.Key082);
    // Not every AddNames key is listed; for example FormatSet2.Format23 and the CoreMembers keys
    // are absent, so CreateWrapper passes content to them.
    MemberNameMap.keysWithoutParameters.Add(AttributeKeyProvider.Key51);
    MemberNameMap.keysWithoutParameters.Add(CoreMembers.Member24);
    MemberNameMap.keysWithoutParameters.Add(BinaryKeyProvider.Key071);
    MemberNameMap.keysWithoutParameters.Add(BinaryKeyProvider.Key072);
    MemberNameMap.keysWithoutParameters.Add(BinaryKeyProvider.Key073);
    MemberNameMap.keysWithoutParameters.Add(BinaryKeyProvider.Key074);
    MemberNameMap.keysWithoutParameters.Add(BinaryKeyProvider.Key075);
    MemberNameMap.keysWithoutParameters.Add(BinaryKeyProvider.Key076);
    MemberNameMap.keysWithoutParameters.Add(BinaryKeyProvider.Key077);
    MemberNameMap.keysWithoutParameters.Add(BinaryKeyProvider.Key078);
    MemberNameMap.keysWithoutParameters.Add(AttributeKeyProvider.Key12);
    MemberNameMap.keysWithoutParameters.Add(AttributeKeyProvider.Key16);
    MemberNameMap.keysWithoutParameters.Add(AttributeKeyProvider.Key17);
    MemberNameMap.keysWithoutParameters.Add(AttributeKeyProvider.Key18);
    MemberNameMap.keysWithoutParameters.Add(AttributeKeyProvider.Key19);
    MemberNameMap.keysWithoutParameters.Add(FormatSet2.Format18);
    MemberNameMap.keysWithoutParameters.Add(FormatSet2.Format19);
    MemberNameMap.keysWithoutParameters.Add(FormatSet2.Format20);
    MemberNameMap.keysWithoutParameters.Add(FormatSet2.Format21);
    MemberNameMap.keysWithoutParameters.Add(FormatSet2.Format22);
    MemberNameMap.keysWithoutParameters.Add(BinaryKeyProvider.Key079);
    MemberNameMap.keysWithoutParameters.Add(BinaryKeyProvider.Key080);
    MemberNameMap.keysWithoutParameters.Add(BinaryKeyProvider.Key081);
    MemberNameMap.keysWithoutParameters.Add(BinaryKeyProvider.Key082);
    MemberNameMap.keysWithoutParameters.Add(FormatSet2.Format24);
    MemberNameMap.keysWithoutParameters.Add(FormatSet2.Format25);
    MemberNameMap.keysWithoutParameters.Add(FormatSet2.Format26);
    MemberNameMap.keysWithoutParameters.Add(FormatSet2.Format27);
    MemberNameMap.keysWithoutParameters.Add(PropertyKeys.Key13);
    MemberNameMap.keysWithoutParameters.Add(PropertyKeys.Key14);
    MemberNameMap.keysWithoutParameters.Add(FontFormat.Format27);
    MemberNameMap.keysWithoutParameters.Add(FontFormat.Format28);
    MemberNameMap.keysWithoutParameters.Add(WellKnownNames.Name57);
    MemberNameMap.keysWithoutParameters.Add(WellKnownNames.Name55);
    // These two keys are in the set but have no entry in either name table, so both name getters
    // return GetId() for them.
    MemberNameMap.keysWithoutParameters.Add(FlagMembers.Flag20);
    MemberNameMap.keysWithoutParameters.Add(FlagMembers.Flag21);
    MemberNameMap.keysWithoutParameters.Add(CipherFamily.Family14);
    MemberNameMap.keysWithoutParameters.Add(CipherFamily.Family15);
    MemberNameMap.keysWithoutParameters.Add(CipherFamily.Family16);
    MemberNameMap.keysWithoutParameters.Add(CipherFamily.Family17);
    // Example: GetCanonicalKey(Key094) and GetCanonicalKey(Key093) both yield Key019, whose
    // primary name was added above.
    MemberNameMap.canonicalKeys.Add(BinaryKeyProvider.Key094, BinaryKeyProvider.Key019);
    MemberNameMap.canonicalKeys.Add(BinaryKeyProvider.Key093, BinaryKeyProvider.Key019);
    MemberNameMap.canonicalKeys.Add(BinaryKeyProvider.Key096, BinaryKeyProvider.Key021);
    MemberNameMap.canonicalKeys.Add(BinaryKeyProvider.Key095, BinaryKeyProvider.Key021);
    MemberNameMap.canonicalKeys.Add(BinaryKeyProvider.Key098, BinaryKeyProvider.Key021);
    MemberNameMap.canonicalKeys.Add(BinaryKeyProvider.Key097, BinaryKeyProvider.Key021);
    MemberNameMap.canonicalKeys.Add(BinaryKeyProvider.Key100, BinaryKeyProvider.Key029);
    MemberNameMap.canonicalKeys.Add(BinaryKeyProvider.Key099, BinaryKeyProvider.Key029);
    MemberNameMap.canonicalKeys.Add(BinaryKeyProvider.Key102, BinaryKeyProvider.Key030);
    MemberNameMap.canonicalKeys.Add(BinaryKeyProvider.Key101, BinaryKeyProvider.Key030);
    MemberNameMap.canonicalKeys.Add(BinaryKeyProvider.Key104, BinaryKeyProvider.Key030);
    MemberNameMap.canonicalKeys.Add(BinaryKeyProvider.Key103, BinaryKeyProvider.Key030);
  }

  /// <summary>
  /// Keeps the two name tables in step for a key; the first Add throws on a duplicate key before
  /// the second runs.
  /// </summary>
  private static void AddNames(ObjectIdentifier key, string primaryName, string displayName)
  {
    MemberNameMap.primaryNames.Add(key, primaryName);
    MemberNameMap.displayNames.Add(key, displayName);
  }

  /// <summary>
  /// Example: a key registered by AddNames or in the primary block returns that string; any other
  /// key, such as ChartKey002, returns c.GetId().
  /// </summary>
  internal static string GetPrimaryName(ObjectIdentifier c)
  {
    string e;
    return MemberNameMap.primaryNames.TryGetValue(c, out e) ? e : c.GetId();
  }

  /// <summary>
  /// Keys in keysWithoutParameters get the one-argument constructor and e is ignored; for every
  /// other key e is passed on. Keys from FindKeyForSymbol's BigIntegerKey3 branch and from
  /// keysBySettingName are all in the set, while PropertyKeys.Key11, PropertyKeys.Key12,
  /// FontFormat.Format25, FontFormat.Format26 and ChartKey002 are not.
  /// </summary>
  internal static FunctionWrapper CreateWrapper(ObjectIdentifier c, WritableContent e)
  {
    return !MemberNameMap.keysWithoutParameters.Contains(c) ? new FunctionWrapper(c, e) : new FunctionWrapper(c);
  }

  /// <summary>
  /// Returns a copy of the stored array, so a caller that writes into the result cannot change the
  /// shared table; an unknown string gives a new empty array.
  /// </summary>
  internal static string[] GetAliases(string c)
  {
    string[] e;
    // TryGetValue throws ArgumentNullException when c is null, so the empty-array fallback covers
    // only non-null strings that are not found.
    return MemberNameMap.aliases.TryGetValue(c, out e) ? (string[]) e.Clone() : new string[0];
  }

  /// <summary>
  /// Same fallback as GetPrimaryName but over the display table; a key in only the primary table
  /// still gets GetId().
  /// </summary>
  internal static string GetDisplayName(ObjectIdentifier c)
  {
    string e;
    return MemberNameMap.displayNames.TryGetValue(c, out e) ? e : c.GetId();
  }

  /// <summary>
  /// Pure delegation; the result and any null-on-miss behavior come from BinaryHelper.FindByName.
  /// </summary>
  internal static IByteStream ResolveTypeByName(string c) => BinaryHelper.FindByName(c);

  /// <summary>
  /// Pure delegation to NamespaceLookup.Find with the same string.
  /// </summary>
  internal static IBinaryChannel ResolveNamespace(string c) => NamespaceLookup.Find(c);

  /// <summary>
  /// Chooses a key by the runtime type of c, checked in the order written; e is consulted only for
  /// BigIntegerKey3 and for the last EcDomain fallback. Every case without a match throws
  /// ArgumentException, so the method never returns null from its own branches.
  /// </summary>
  internal static ObjectIdentifier FindKeyForSymbol(FlagOperand c, string e)
  {
    ObjectIdentifier key;
    // Example: a PrimeGroupParameters whose GetFlag() is true yields ChartKey002, which has only a
    // display name.
    if (c is PrimeGroupParameters)
    {
      // A false flag is rejected outright; e plays no part in this branch.
      if (!((PrimeGroupParameters) c).GetFlag())
        throw new ArgumentException(StringTable.GetString(-301765190));
      key = ChartRecordKeys.ChartKey002;
    }
    else if (c is BigIntegerKey3)
    {
      // Compares e by string equality against five setting names; a null e throws
      // NullReferenceException at this call. SettingKey02 maps here to Key51, while
      // keysBySettingName maps the same setting to AttributeKeyProvider.Key12.
      if (e.Equals(ExportContextBase.SettingKey02))
        key = AttributeKeyProvider.Key51;
      else if (e.Equals(ExportContextBase.SettingKey03))
        key = BinaryKeyProvider.Key071;
      else if (e.Equals(ExportContextBase.SettingKey04))
        key = BinaryKeyProvider.Key072;
      else if (e.Equals(ExportContextBase.SettingKey05))
        key = BinaryKeyProvider.Key073;
      else if (e.Equals(ExportContextBase.SettingKey06))
        key = BinaryKeyProvider.Key074;
      else
        throw new ArgumentException(StringTable.GetString(-301765221));
    }
    else if (c is EcDomain ecDomain)
    {
      // The name check comes first, so a matching EcDomain yields PropertyKeys.Key12 even if its
      // declaring type would match below.
      if (ecDomain.GetName() == StringTable.GetString(-301765442))
      {
        // PropertyKeys.Key12 has only a display name.
        key = PropertyKeys.Key12;
      }
      else if (ecDomain.GetDeclaringType() is DeclaringTypeSymbol declaringType)
      {
        // A DeclaringTypeSymbol result moves from the primary-named FontFormat keys to their
        // display-named partners: Format21 becomes Format25, and Format22 becomes Format26.
        ObjectIdentifier identifier = declaringType.GetIdentifier();
        // Matching uses IsSameAs on the identifier rather than dictionary lookup.
        if (identifier.IsSameAs((BinaryObject) FontFormat.Format21))
          key = FontFormat.Format25;
        else if (identifier.IsSameAs((BinaryObject) FontFormat.Format22))
          key = FontFormat.Format26;
        else
          throw new ArgumentException(StringTable.GetString(-301765141));
      }
      else if (!MemberNameMap.keysBySettingName.TryGetValue(e, out key))
      {
        // Reached only when the declaring type is not a DeclaringTypeSymbol and e is not in
        // keysBySettingName; a null e throws ArgumentNullException from TryGetValue before this
        // line.
        throw new ArgumentException(StringTable.GetString(-301765182));
      }
    }
    else
    {
      // Anything that is not one of the four handled symbol types is rejected here.
      if (!(c is ParameterSymbol))
        throw new ArgumentException(StringTable.GetString(-301765361));
      // Any ParameterSymbol maps to this one key regardless of e.
      key = PropertyKeys.Key11;
    }
    // key is always assigned on the paths that reach here, since each branch either sets it or
    // throws.
    return key;
  }

  /// <summary>
  /// Uses the indexer, so a key outside the twelve mapped ones throws KeyNotFoundException; callers
  /// must pass only a mapped key.
  /// </summary>
  internal static ObjectIdentifier GetCanonicalKey(ObjectIdentifier c) => MemberNameMap.canonicalKeys[c];
}
