/// <summary>
/// Defines a static tree of object identifiers grown by Branch from one root. The root has seven
/// numbered branches plus a group branch with 37 entries. The fifth branch has two children; the
/// first of those has two of its own, and the SlotFourChildBase fields hang under
/// SlotFiveChildFour, a base node with four children. Static fields initialize in textual order, so
/// each parent must stay above the fields that branch from it, or Branch would be called on null.
/// </summary>
internal abstract class KeyDefinitions
{
	public static readonly ObjectIdentifier Root = new ObjectIdentifier(StringTable.GetString(-301970999));

	public static readonly ObjectIdentifier RootSlotOne = Root.Branch(StringTable.GetString(-301362082));

	public static readonly ObjectIdentifier RootSlotTwo = Root.Branch(StringTable.GetString(-301377800));

	public static readonly ObjectIdentifier RootSlotThree = Root.Branch(StringTable.GetString(-301262335));

	public static readonly ObjectIdentifier RootSlotFour = Root.Branch(StringTable.GetString(-301293011));

	public static readonly ObjectIdentifier RootSlotFive = Root.Branch(StringTable.GetString(-301075442));

	public static readonly ObjectIdentifier RootSlotSix = Root.Branch(StringTable.GetString(-300957604));

	public static readonly ObjectIdentifier RootSlotSeven = Root.Branch(StringTable.GetString(-300956103));

	public static readonly ObjectIdentifier SlotFiveChildOne = RootSlotFive.Branch(StringTable.GetString(-301075442));

	public static readonly ObjectIdentifier SlotFiveChildTwo = RootSlotFive.Branch(StringTable.GetString(-300957604));

	public static readonly ObjectIdentifier SlotFiveChildThree = SlotFiveChildOne.Branch(StringTable.GetString(-300956103));

	public static readonly ObjectIdentifier SlotFiveChildFour = SlotFiveChildOne.Branch(StringTable.GetString(-300955727));

	public static readonly ObjectIdentifier SlotFourChildBase = SlotFiveChildFour.Branch(StringTable.GetString(-301362082));

	public static readonly ObjectIdentifier SlotFourChildBaseOne = SlotFourChildBase.Branch(StringTable.GetString(-301362082));

	public static readonly ObjectIdentifier SlotFourChildBaseTwo = SlotFourChildBase.Branch(StringTable.GetString(-301377800));

	public static readonly ObjectIdentifier SlotFourChildBaseThree = SlotFourChildBase.Branch(StringTable.GetString(-301262335));

	public static readonly ObjectIdentifier SlotFourChildBaseFour = SlotFourChildBase.Branch(StringTable.GetString(-301293011));

	public static readonly ObjectIdentifier RootGroup = Root.Branch(StringTable.GetString(-301971141));

	public static readonly ObjectIdentifier GroupEntry01 = RootGroup.Branch(StringTable.GetString(-301973664));

	public static readonly ObjectIdentifier GroupEntry02 = RootGroup.Branch(StringTable.GetString(-301973665));

	public static readonly ObjectIdentifier GroupEntry03 = RootGroup.Branch(StringTable.GetString(-301376023));

	public static readonly ObjectIdentifier GroupEntry04 = RootGroup.Branch(StringTable.GetString(-301973674));

	public static readonly ObjectIdentifier GroupEntry05 = RootGroup.Branch(StringTable.GetString(-301973683));

	public static readonly ObjectIdentifier GroupEntry06 = RootGroup.Branch(StringTable.GetString(-301973692));

	public static readonly ObjectIdentifier GroupEntry07 = RootGroup.Branch(StringTable.GetString(-301974349));

	public static readonly ObjectIdentifier GroupEntry08 = RootGroup.Branch(StringTable.GetString(-301977110));

	public static readonly ObjectIdentifier GroupEntry09 = RootGroup.Branch(StringTable.GetString(-301977119));

	public static readonly ObjectIdentifier GroupEntry10 = RootGroup.Branch(StringTable.GetString(-301977128));

	public static readonly ObjectIdentifier GroupEntry11 = RootGroup.Branch(StringTable.GetString(-301977129));

	public static readonly ObjectIdentifier GroupEntry12 = RootGroup.Branch(StringTable.GetString(-301977138));

	public static readonly ObjectIdentifier GroupEntry13 = RootGroup.Branch(StringTable.GetString(-301977147));

	public static readonly ObjectIdentifier GroupEntry14 = RootGroup.Branch(StringTable.GetString(-301977284));

	public static readonly ObjectIdentifier GroupEntry15 = RootGroup.Branch(StringTable.GetString(-301977301));

	public static readonly ObjectIdentifier GroupEntry16 = RootGroup.Branch(StringTable.GetString(-301971147));

	public static readonly ObjectIdentifier GroupEntry17 = RootGroup.Branch(StringTable.GetString(-301971156));

	public static readonly ObjectIdentifier GroupEntry18 = RootGroup.Branch(StringTable.GetString(-301971173));

	public static readonly ObjectIdentifier GroupEntry19 = RootGroup.Branch(StringTable.GetString(-301971182));

	public static readonly ObjectIdentifier GroupEntry20 = RootGroup.Branch(StringTable.GetString(-301971191));

	public static readonly ObjectIdentifier GroupEntry21 = RootGroup.Branch(StringTable.GetString(-301971200));

	public static readonly ObjectIdentifier GroupEntry22 = RootGroup.Branch(StringTable.GetString(-301971073));

	public static readonly ObjectIdentifier GroupEntry23 = RootGroup.Branch(StringTable.GetString(-301971082));

	public static readonly ObjectIdentifier GroupEntry24 = RootGroup.Branch(StringTable.GetString(-301971091));

	public static readonly ObjectIdentifier GroupEntry25 = RootGroup.Branch(StringTable.GetString(-301971100));

	public static readonly ObjectIdentifier GroupEntry26 = RootGroup.Branch(StringTable.GetString(-301971117));

	public static readonly ObjectIdentifier GroupEntry27 = RootGroup.Branch(StringTable.GetString(-301971126));

	public static readonly ObjectIdentifier GroupEntry28 = RootGroup.Branch(StringTable.GetString(-301971135));

	public static readonly ObjectIdentifier GroupEntry29 = RootGroup.Branch(StringTable.GetString(-301969736));

	public static readonly ObjectIdentifier GroupEntry30 = RootGroup.Branch(StringTable.GetString(-301969737));

	public static readonly ObjectIdentifier GroupEntry31 = RootGroup.Branch(StringTable.GetString(-301969746));

	public static readonly ObjectIdentifier GroupEntry32 = RootGroup.Branch(StringTable.GetString(-301969755));

	public static readonly ObjectIdentifier GroupEntry33 = RootGroup.Branch(StringTable.GetString(-301969764));

	public static readonly ObjectIdentifier GroupEntry34 = RootGroup.Branch(StringTable.GetString(-301969781));

	public static readonly ObjectIdentifier GroupEntry35 = RootGroup.Branch(StringTable.GetString(-301969790));

	public static readonly ObjectIdentifier GroupEntry36 = RootGroup.Branch(StringTable.GetString(-301969671));

	public static readonly ObjectIdentifier GroupEntry37 = RootGroup.Branch(StringTable.GetString(-301969680));
}
