/// <summary>
/// Holds a fixed tree of ObjectIdentifier keys as static fields, each made by calling Append on an
/// earlier key with a segment fetched from StringTable by number. Static initializers run in
/// textual order, so each parent must stay declared above the keys that extend it, or Append would
/// read an unset field. Alias fields reuse an existing key, and the same StringTable numbers recur
/// under different parents, so a key is told apart only by its whole path from RootKey.
/// </summary>
internal sealed class ShapeKeyTree
{
  /// <summary>
  /// Private and empty, so no instance can be created outside the class and all access goes through
  /// the static fields.
  /// </summary>
  private ShapeKeyTree()
  {
  }

  /// <summary>
  /// The only key built straight from a StringTable string rather than by Append; every other key
  /// in the class descends from it.
  /// </summary>
  public static readonly ObjectIdentifier RootKey = new ObjectIdentifier(StringTable.GetString(-301754992 /*0xEFA22ED0*/));
  /// <summary>
  /// Appends -301262335 to RootKey; FirstGroupKey below appends that same number again to GroupKey,
  /// so the two differ only by that extra segment.
  /// </summary>
  public static readonly ObjectIdentifier GroupKey = ShapeKeyTree.RootKey.Append(StringTable.GetString(-301262335));
  /// <summary>
  /// Alias only: it holds whatever GroupKey holds, adds no new node, and needs GroupKey initialized
  /// first.
  /// </summary>
  public static readonly ObjectIdentifier GroupAliasKey = ShapeKeyTree.GroupKey;
  public static readonly ObjectIdentifier GroupChildKey = ShapeKeyTree.GroupKey.Append(StringTable.GetString(-301362082));
  public static readonly ObjectIdentifier SecondGroupKey = ShapeKeyTree.GroupKey.Append(StringTable.GetString(-301377800));
  public static readonly ObjectIdentifier FirstGroupKey = ShapeKeyTree.GroupKey.Append(StringTable.GetString(-301262335));
  public static readonly ObjectIdentifier FirstGroupOtherKey = ShapeKeyTree.GroupKey.Append(StringTable.GetString(-301293011));
  /// <summary>
  /// The three SecondGroup children reuse -301362082, -301377800 and -301262335, the numbers that
  /// GroupKey's own children use, so only the parent tells them apart.
  /// </summary>
  public static readonly ObjectIdentifier SecondGroupFirstKey = ShapeKeyTree.SecondGroupKey.Append(StringTable.GetString(-301362082));
  public static readonly ObjectIdentifier SecondGroupSecondKey = ShapeKeyTree.SecondGroupKey.Append(StringTable.GetString(-301377800));
  public static readonly ObjectIdentifier SecondGroupThirdKey = ShapeKeyTree.SecondGroupKey.Append(StringTable.GetString(-301262335));
  public static readonly ObjectIdentifier FirstGroupChildKey = ShapeKeyTree.FirstGroupKey.Append(StringTable.GetString(-301362082));
  public static readonly ObjectIdentifier FirstGroupChildAliasKey = ShapeKeyTree.FirstGroupChildKey;
  public static readonly ObjectIdentifier FirstGroupChildSecondKey = ShapeKeyTree.FirstGroupChildKey.Append(StringTable.GetString(-301377800));
  public static readonly ObjectIdentifier FirstGroupChildThirdKey = ShapeKeyTree.FirstGroupChildKey.Append(StringTable.GetString(-301262335));
  public static readonly ObjectIdentifier FirstGroupChildFourthKey = ShapeKeyTree.FirstGroupChildKey.Append(StringTable.GetString(-301293011));
  /// <summary>
  /// Extends FirstGroupKey, not GroupKey, so the third group and everything under it sit one level
  /// below SecondGroupKey.
  /// </summary>
  public static readonly ObjectIdentifier ThirdGroupKey = ShapeKeyTree.FirstGroupKey.Append(StringTable.GetString(-301377800));
  public static readonly ObjectIdentifier ThirdGroupFirstKey = ShapeKeyTree.ThirdGroupKey.Append(StringTable.GetString(-301362082));
  public static readonly ObjectIdentifier ThirdGroupSecondKey = ShapeKeyTree.ThirdGroupKey.Append(StringTable.GetString(-301377800));
  public static readonly ObjectIdentifier ThirdGroupThirdKey = ShapeKeyTree.ThirdGroupKey.Append(StringTable.GetString(-301262335));
  public static readonly ObjectIdentifier ThirdGroupFourthKey = ShapeKeyTree.ThirdGroupKey.Append(StringTable.GetString(-301293011));
  public static readonly ObjectIdentifier ThirdGroupFifthKey = ShapeKeyTree.ThirdGroupKey.Append(StringTable.GetString(-301075442));
  public static readonly ObjectIdentifier FourthGroupKey = ShapeKeyTree.ThirdGroupKey.Append(StringTable.GetString(-300955727));
  public static readonly ObjectIdentifier FourthGroupAliasKey = ShapeKeyTree.FourthGroupKey;
  public static readonly ObjectIdentifier FourthGroupChildKey = ShapeKeyTree.FourthGroupKey.Append(StringTable.GetString(-301362082));
  /// <summary>
  /// FourthGroupChildKey, FourthGroupNestedKey and FourthGroupNestedFirstKey each append -301362082
  /// to the key before, a chain of three equal segments; FourthGroupNestedFirstKey ends up seven
  /// Append calls from RootKey.
  /// </summary>
  public static readonly ObjectIdentifier FourthGroupNestedKey = ShapeKeyTree.FourthGroupChildKey.Append(StringTable.GetString(-301362082));
  /// <summary>
  /// The fourteen children of FourthGroupNestedKey each use a different StringTable number, the
  /// largest set of siblings in the tree.
  /// </summary>
  public static readonly ObjectIdentifier FourthGroupNestedFirstKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-301362082));
  public static readonly ObjectIdentifier FourthGroupNestedSecondKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-301377800));
  public static readonly ObjectIdentifier FourthGroupNestedThirdKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-301262335));
  public static readonly ObjectIdentifier FourthGroupNestedFourthKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-301293011));
  public static readonly ObjectIdentifier FourthGroupNestedFifthKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-301075442));
  public static readonly ObjectIdentifier FourthGroupNestedSixthKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-300957604));
  public static readonly ObjectIdentifier FourthGroupNestedSeventhKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-300956103));
  public static readonly ObjectIdentifier FourthGroupNestedEighthKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-300955727));
  public static readonly ObjectIdentifier FourthGroupNestedNinthKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-300956589));
  public static readonly ObjectIdentifier FourthGroupNestedTenthKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-301111621));
  public static readonly ObjectIdentifier FourthGroupNestedEleventhKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-300942414));
  public static readonly ObjectIdentifier FourthGroupNestedTwelfthKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-301973530));
  public static readonly ObjectIdentifier FourthGroupNestedThirteenthKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-301319801));
  public static readonly ObjectIdentifier FourthGroupNestedFourteenthKey = ShapeKeyTree.FourthGroupNestedKey.Append(StringTable.GetString(-301973539));
}
