sealed internal partial class LevelCatalog : IDescriptor
  , IBindable
  , IIdentified
  , IComparableValue
  , ILookupItem
  , IEntryProvider {
  sealed public partial class Level : OptionBase {
    /// <summary>
    /// Seven shared levels, each built from one resolved string and created in declaration order
    /// during static initialization; every caller gets these same instances.
    /// </summary>
    public static Level Level1 = new Level(StringResolver.Resolve(105267336)), Level2 = new Level(StringResolver.Resolve(105281159)), Level3 = new Level(StringResolver.Resolve(105281175)), Level4 = new Level(StringResolver.Resolve(105281253)), Level5 = new Level(StringResolver.Resolve(105281268)), Level6 = new Level(StringResolver.Resolve(105280940)), Level7 = new Level(StringResolver.Resolve(105281221));
  }
}
