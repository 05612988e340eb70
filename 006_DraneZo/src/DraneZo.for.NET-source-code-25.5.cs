internal sealed partial class PageSizes : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource, Cloneable {
public sealed partial class PageSize : AttributedEntry, PageSizes.IPageSizeProvider, ArgumentSource, ISerializable {
/// <summary>
/// AttributeKeys holds two resolved keys from the same resolver arguments that Default uses for its
/// two entries and that WithWidth and WithHeight use. Index 0 matches WithWidth's key and index 1
/// matches WithHeight's. If either key here changes, the matching arguments in Default, WithWidth
/// and WithHeight must change with it, or they stop lining up.
/// </summary>
private static string[] AttributeKeys = new string[] {
StringResolver.Resolve(-1442173303), StringResolver.Resolve(-1442173230)
};
/// <summary>
/// ByName and Sizes are declared above every PageSize instance because static field initializers
/// run in textual order. Both maps therefore already exist when the instance initializers below
/// run. If they were moved beneath those initializers, any code reached from them that touched the
/// maps would find null. ByName uses the default string comparer, which is ordinal and
/// case-sensitive.
/// </summary>
private static System.Collections.Generic.Dictionary<string, PageSizes.PageSize> ByName = new System.Collections.Generic.Dictionary<string, PageSizes.PageSize>();
/// <summary>
/// Sizes maps instances to a System.Drawing.Size and is the only collection FindBySize scans. Size
/// holds an int width and height, so every stored value must fit in int.
/// </summary>
private static System.Collections.Generic.Dictionary<PageSizes.PageSize, System.Drawing.Size> Sizes = new System.Collections.Generic.Dictionary<PageSizes.PageSize, System.Drawing.Size>();
/// <summary>
/// Default is built from two text-valued attributes under the two AttributeKeys keys, unlike the
/// numbered instances below, which take integer arguments. FindBySize also returns it as its
/// fallback. The cast turns Seal's result back into a PageSize and would throw InvalidCastException
/// if Seal returned a different type.
/// </summary>
public static PageSizes.PageSize Default = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176821), new AttributeItem[] {
new AttributeEntry(StringResolver.Resolve(-1442173303), new AttributeValueText(StringResolver.Resolve(-1442509106))), new AttributeEntry(StringResolver.Resolve(-1442173230), new AttributeValueText(StringResolver.Resolve(-1442509292)))
}).Seal();
/// <summary>
/// Custom uses five attribute keys, and none of them is in AttributeKeys, so WithWidth and
/// WithHeight add entries under different keys from the ones Custom was created with. Like Default,
/// it is built from text values rather than numbers.
/// </summary>
public static PageSizes.PageSize Custom = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509187), new AttributeItem[] {
new AttributeEntry(StringResolver.Resolve(-1442509223), new AttributeValueText(StringResolver.Resolve(-1442509238))), new AttributeEntry(StringResolver.Resolve(-1442508886), new AttributeValueText(StringResolver.Resolve(-1442508923))), new AttributeEntry(StringResolver.Resolve(-1442508821), new AttributeValueText(StringResolver.Resolve(-1442508861))), new AttributeEntry(StringResolver.Resolve(-1442509018), new AttributeValueText(StringResolver.Resolve(-1442509032))), new AttributeEntry(StringResolver.Resolve(-1442508935), new AttributeValueText(StringResolver.Resolve(-1442508975)))
}).Seal();
/// <summary>
/// From here on each instance is built from a resolved name and two integer arguments and is sealed
/// at once. These fields are public static and not readonly, so code elsewhere can assign a
/// different instance to any of them.
/// </summary>
public static PageSizes.PageSize PageSize_841_1189 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169884), 841000, 1189000).Seal();
public static PageSizes.PageSize PageSize_594_841 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169868), 594000, 841000).Seal();
public static PageSizes.PageSize PageSize_26_37 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170251), 26000, 37000).Seal();
public static PageSizes.PageSize PageSize_420_594 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169900), 420000, 594000).Seal();
public static PageSizes.PageSize PageSize_297_420 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169439), 297000, 420000).Seal();
/// <summary>
/// Some instances come in pairs with their two arguments swapped, such as this one (420000, 297000)
/// and PageSize_297_420 (297000, 420000). Each one of a pair gets its own resolver key, so the two
/// are distinct objects with distinct names.
/// </summary>
public static PageSizes.PageSize PageSize_420_297 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509644), 420000, 297000).Seal();
public static PageSizes.PageSize PageSize_322_445 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170042), 322000, 445000).Seal();
public static PageSizes.PageSize PageSize_210_297 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169455), 210000, 297000).Seal();
public static PageSizes.PageSize PageSize_297_210 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509651), 297000, 210000).Seal();
/// <summary>
/// The arguments need not be whole thousands: this instance passes 235500 and 322300 as they stand.
/// </summary>
public static PageSizes.PageSize PageSize_235_5_322_3 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169916), 235500, 322300).Seal();
public static PageSizes.PageSize PageSize_148_210 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169471), 148000, 210000).Seal();
public static PageSizes.PageSize PageSize_210_148 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509694), 210000, 148000).Seal();
public static PageSizes.PageSize PageSize_174_235 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170161), 174000, 235000).Seal();
public static PageSizes.PageSize PageSize_105_148 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169980), 105000, 148000).Seal();
public static PageSizes.PageSize PageSize_148_105 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509573), 148000, 105000).Seal();
public static PageSizes.PageSize PageSize_74_105 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170101), 74000, 105000).Seal();
public static PageSizes.PageSize PageSize_52_74 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170085), 52000, 74000).Seal();
public static PageSizes.PageSize PageSize_37_52 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170268), 37000, 52000).Seal();
public static PageSizes.PageSize PageSize_1000_1414 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169932), 1000000, 1414000).Seal();
public static PageSizes.PageSize PageSize_707_1000 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170300), 707000, 1000000).Seal();
public static PageSizes.PageSize PageSize_31_44 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170334), 31000, 44000).Seal();
public static PageSizes.PageSize PageSize_500_707 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169964), 500000, 707000).Seal();
public static PageSizes.PageSize PageSize_353_500 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169948), 353000, 500000).Seal();
public static PageSizes.PageSize PageSize_250_353 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169359), 250000, 353000).Seal();
/// <summary>
/// PageSize_250_353_Alt repeats the arguments of PageSize_250_353 under a different resolver key.
/// If both are present in Sizes, FindBySize may return either one. Which one it returns depends on
/// the Dictionary's enumeration order, and Dictionary does not specify that order.
/// </summary>
public static PageSizes.PageSize PageSize_250_353_Alt = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170002), 250000, 353000).Seal();
public static PageSizes.PageSize PageSize_176_250 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169375), 176000, 250000).Seal();
public static PageSizes.PageSize PageSize_201_276 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169989), 201000, 276000).Seal();
public static PageSizes.PageSize PageSize_88_125 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170284), 88000, 125000).Seal();
public static PageSizes.PageSize PageSize_62_88 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170363), 62000, 88000).Seal();
public static PageSizes.PageSize PageSize_44_62 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170347), 44000, 62000).Seal();
public static PageSizes.PageSize PageSize_917_1297 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170840), 917000, 1297000).Seal();
public static PageSizes.PageSize PageSize_648_917 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170824), 648000, 917000).Seal();
public static PageSizes.PageSize PageSize_28_40 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170743), 28000, 40000).Seal();
public static PageSizes.PageSize PageSize_458_648 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170872), 458000, 648000).Seal();
public static PageSizes.PageSize PageSize_324_458 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170856), 324000, 458000).Seal();
/// <summary>
/// The pair 324000, 458000 appears three times: here, in PageSize_324_458 and in
/// PageSize_324_458_Alt2, each with a distinct key. FindByName can tell them apart by key, but a
/// lookup by size value alone cannot.
/// </summary>
public static PageSizes.PageSize PageSize_324_458_Alt = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509616), 324000, 458000).Seal();
public static PageSizes.PageSize PageSize_229_324 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170680), 229000, 324000).Seal();
public static PageSizes.PageSize PageSize_229_324_Alt = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509624), 229000, 324000).Seal();
public static PageSizes.PageSize PageSize_162_229 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170664), 162000, 229000).Seal();
public static PageSizes.PageSize PageSize_162_229_Alt = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509792), 162000, 229000).Seal();
public static PageSizes.PageSize PageSize_114_162 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170069), 114000, 162000).Seal();
public static PageSizes.PageSize PageSize_114_162_Alt = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509800), 114000, 162000).Seal();
public static PageSizes.PageSize PageSize_114_229 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170691), 114000, 229000).Seal();
public static PageSizes.PageSize PageSize_81_114 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170053), 81000, 114000).Seal();
public static PageSizes.PageSize PageSize_57_81 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170648), 57000, 81000).Seal();
public static PageSizes.PageSize PageSize_40_57 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170632), 40000, 57000).Seal();
public static PageSizes.PageSize PageSize_110_220 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170153), 110000, 220000).Seal();
public static PageSizes.PageSize PageSize_220_110 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509712), 220000, 110000).Seal();
public static PageSizes.PageSize PageSize_320_450 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170729), 320000, 450000).Seal();
public static PageSizes.PageSize PageSize_200_296 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176381), 200000, 296000).Seal();
public static PageSizes.PageSize PageSize_1030_1456 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176036), 1030000, 1456000).Seal();
public static PageSizes.PageSize PageSize_728_1030 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176052), 728000, 1030000).Seal();
public static PageSizes.PageSize PageSize_32_45 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176083), 32000, 45000).Seal();
public static PageSizes.PageSize PageSize_515_728 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176004), 515000, 728000).Seal();
public static PageSizes.PageSize PageSize_364_515 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176020), 364000, 515000).Seal();
public static PageSizes.PageSize PageSize_257_364 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176228), 257000, 364000).Seal();
public static PageSizes.PageSize PageSize_364_257 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509743), 364000, 257000).Seal();
public static PageSizes.PageSize PageSize_182_257 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176244), 182000, 257000).Seal();
public static PageSizes.PageSize PageSize_257_182 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509754), 257000, 182000).Seal();
public static PageSizes.PageSize PageSize_128_182 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176196), 128000, 182000).Seal();
public static PageSizes.PageSize PageSize_182_128 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509377), 182000, 128000).Seal();
public static PageSizes.PageSize PageSize_91_128 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176212), 91000, 128000).Seal();
public static PageSizes.PageSize PageSize_64_91 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176100), 64000, 91000).Seal();
public static PageSizes.PageSize PageSize_45_64 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176116), 45000, 64000).Seal();
public static PageSizes.PageSize PageSize_120_235 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176430), 120000, 235000).Seal();
public static PageSizes.PageSize PageSize_235_120 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509420), 235000, 120000).Seal();
public static PageSizes.PageSize PageSize_90_205 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176488), 90000, 205000).Seal();
public static PageSizes.PageSize PageSize_205_90 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509320), 205000, 90000).Seal();
public static PageSizes.PageSize PageSize_100_148 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175643), 100000, 148000).Seal();
public static PageSizes.PageSize PageSize_148_100 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509348), 148000, 100000).Seal();
public static PageSizes.PageSize PageSize_240_332 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176451), 240000, 332000).Seal();
public static PageSizes.PageSize PageSize_332_240 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509533), 332000, 240000).Seal();
public static PageSizes.PageSize PageSize_216_277 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176393), 216000, 277000).Seal();
public static PageSizes.PageSize PageSize_277_216 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509561), 277000, 216000).Seal();
public static PageSizes.PageSize PageSize_105_235 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176319), 105000, 235000).Seal();
public static PageSizes.PageSize PageSize_254_279_4 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170500), 254000, 279400).Seal();
public static PageSizes.PageSize PageSize_254_355_6 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170178), 254000, 355600).Seal();
public static PageSizes.PageSize PageSize_2794_431_8 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169589), 279400, 431800).Seal();
public static PageSizes.PageSize PageSize_2286_279_4 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175447), 228600, 279400).Seal();
public static PageSizes.PageSize PageSize_2286_304_8 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442174992), 228600, 304800).Seal();
public static PageSizes.PageSize PageSize_3048_457_2 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175813), 304800, 457200).Seal();
public static PageSizes.PageSize PageSize_4572_609_6 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175870), 457200, 609600).Seal();
public static PageSizes.PageSize PageSize_6096_914_4 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175414), 609600, 914400).Seal();
public static PageSizes.PageSize PageSize_9144_1219_2 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175948), 914400, 1219200).Seal();
public static PageSizes.PageSize PageSize_431_8_558_8 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175286), 431800, 558800).Seal();
public static PageSizes.PageSize PageSize_5588_863_6 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170466), 558800, 863600).Seal();
public static PageSizes.PageSize PageSize_8636_1117_6 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175969), 863600, 1117600).Seal();
public static PageSizes.PageSize PageSize_184_15_266_7 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169394), 184150, 266700).Seal();
public static PageSizes.PageSize PageSize_215_9_330_2 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175763), 215900, 330200).Seal();
public static PageSizes.PageSize PageSize_215_9_304_8 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175362), 215900, 304800).Seal();
public static PageSizes.PageSize PageSize_215_9_355_6 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169497), 215900, 355600).Seal();
public static PageSizes.PageSize PageSize_241_3_381 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509461), 241300, 381000).Seal();
public static PageSizes.PageSize PageSize_215_9_279_4 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169533), 215900, 279400).Seal();
public static PageSizes.PageSize PageSize_279_4_215_9 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509494), 279400, 215900).Seal();
public static PageSizes.PageSize PageSize_241_3_304_8 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170436), 241300, 304800).Seal();
public static PageSizes.PageSize PageSize_215_9_32232_6 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175230), 215900, 322326).Seal();
public static PageSizes.PageSize PageSize_98_425_177_8 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170602), 98425, 177800).Seal();
public static PageSizes.PageSize PageSize_215_9_279_4_Alt = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510162), 215900, 279400).Seal();
public static PageSizes.PageSize PageSize_104_775_241_3 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175332), 104775, 241300).Seal();
public static PageSizes.PageSize PageSize_241_3_104_775 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510197), 241300, 104775).Seal();
public static PageSizes.PageSize PageSize_98_452_225_425 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175013), 98425, 225425).Seal();
public static PageSizes.PageSize PageSize_114_3_263_525 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175259), 114300, 263525).Seal();
public static PageSizes.PageSize PageSize_120_65_279_4 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170371), 120650, 279400).Seal();
public static PageSizes.PageSize PageSize_127_292_1 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170760), 127000, 292100).Seal();
public static PageSizes.PageSize PageSize_92_075_165_1 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170536), 92075, 165100).Seal();
public static PageSizes.PageSize PageSize_215_275 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175327), 215000, 275000).Seal();
public static PageSizes.PageSize PageSize_139_7_215_9 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170121), 139700, 215900).Seal();
public static PageSizes.PageSize PageSize_227_356 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175083), 227000, 356000).Seal();
public static PageSizes.PageSize PageSize_305_487 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170815), 305000, 487000).Seal();
public static PageSizes.PageSize PageSize_279_4_431_8 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510119), 279400, 431800).Seal();
public static PageSizes.PageSize PageSize_296_926_457_2 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175199), 296926, 457200).Seal();
public static PageSizes.PageSize PageSize_210_330 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176171), 210000, 330000).Seal();
public static PageSizes.PageSize PageSize_329_483 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176888), 329000, 483000).Seal();
public static PageSizes.PageSize PageSize_215_9_330_2_Alt = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169554), 215900, 330200).Seal();
/// <summary>
/// PageSize_220_220 passes equal arguments, so swapping them yields the same pair, and unlike many
/// entries it has no swapped partner.
/// </summary>
public static PageSizes.PageSize PageSize_220_220 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176860), 220000, 220000).Seal();
public static PageSizes.PageSize PageSize_110_230 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176796), 110000, 230000).Seal();
public static PageSizes.PageSize PageSize_102_165 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175601), 102000, 165000).Seal();
public static PageSizes.PageSize PageSize_165_102 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510281), 165000, 102000).Seal();
/// <summary>
/// PageSize_324_458_Alt2 is the third instance built with 324000 and 458000, and its swapped
/// partner PageSize_458_324 follows on the next line.
/// </summary>
public static PageSizes.PageSize PageSize_324_458_Alt2 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510315), 324000, 458000).Seal();
public static PageSizes.PageSize PageSize_458_324 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510323), 458000, 324000).Seal();
public static PageSizes.PageSize PageSize_146_215 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175516), 146000, 215000).Seal();
public static PageSizes.PageSize PageSize_215_146 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510230), 215000, 146000).Seal();
public static PageSizes.PageSize PageSize_102_176 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175878), 102000, 176000).Seal();
public static PageSizes.PageSize PageSize_176_102 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510270), 176000, 102000).Seal();
public static PageSizes.PageSize PageSize_97_151 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175541), 97000, 151000).Seal();
public static PageSizes.PageSize PageSize_151_97 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509920), 151000, 97000).Seal();
public static PageSizes.PageSize PageSize_97_151_Alt = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175529), 97000, 151000).Seal();
public static PageSizes.PageSize PageSize_125_176 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175686), 125000, 176000).Seal();
public static PageSizes.PageSize PageSize_176_125 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509928), 176000, 125000).Seal();
public static PageSizes.PageSize PageSize_110_208 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175594), 110000, 208000).Seal();
public static PageSizes.PageSize PageSize_208_110 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509834), 208000, 110000).Seal();
public static PageSizes.PageSize PageSize_110_220_Alt = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442169383), 110000, 220000).Seal();
public static PageSizes.PageSize PageSize_220_110_Alt = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509868), 220000, 110000).Seal();
public static PageSizes.PageSize PageSize_120_230 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175583), 120000, 230000).Seal();
public static PageSizes.PageSize PageSize_230_120 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510030), 230000, 120000).Seal();
public static PageSizes.PageSize PageSize_160_230 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175917), 160000, 230000).Seal();
public static PageSizes.PageSize PageSize_230_160 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510064), 230000, 160000).Seal();
public static PageSizes.PageSize PageSize_120_309 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175928), 120000, 309000).Seal();
public static PageSizes.PageSize PageSize_309_120 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510066), 309000, 120000).Seal();
public static PageSizes.PageSize PageSize_229_324_Alt2 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442509972), 229000, 324000).Seal();
public static PageSizes.PageSize PageSize_324_229 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510011), 324000, 229000).Seal();
/// <summary>
/// This and the next nine instances use a constructor overload that takes a name and one integer.
/// How that single value is stored is decided in the constructor, not here.
/// </summary>
public static PageSizes.PageSize PageSize_152_4 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510685), 152400).Seal();
public static PageSizes.PageSize PageSize_202_3 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510698), 203200).Seal();
public static PageSizes.PageSize PageSize_304_8 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510707), 304800).Seal();
public static PageSizes.PageSize PageSize_381 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510624), 381000).Seal();
public static PageSizes.PageSize PageSize_457_2 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510633), 457200).Seal();
public static PageSizes.PageSize PageSize_558_8 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510646), 558800).Seal();
public static PageSizes.PageSize PageSize_609_6 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510815), 609600).Seal();
public static PageSizes.PageSize PageSize_762 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510828), 762000).Seal();
public static PageSizes.PageSize PageSize_914_4 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510837), 914400).Seal();
public static PageSizes.PageSize PageSize_1371_6 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510722), 1371600).Seal();
/// <summary>
/// Instances built from two arguments resume here and run to the end of the list.
/// </summary>
public static PageSizes.PageSize PageSize_200_148 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175677), 200000, 148000).Seal();
public static PageSizes.PageSize PageSize_148_200 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510763), 148000, 200000).Seal();
public static PageSizes.PageSize PageSize_89_127 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175725), 89000, 127000).Seal();
public static PageSizes.PageSize PageSize_127_178 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176280), 127000, 178000).Seal();
public static PageSizes.PageSize PageSize_120_176 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176345), 120000, 176000).Seal();
public static PageSizes.PageSize PageSize_114_162_Alt2 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510402), 114000, 162000).Seal();
public static PageSizes.PageSize PageSize_98_148 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175735), 98000, 148000).Seal();
public static PageSizes.PageSize PageSize_235_105 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510438), 235000, 105000).Seal();
public static PageSizes.PageSize PageSize_98_190 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176079), 98000, 190000).Seal();
public static PageSizes.PageSize PageSize_190_98 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442510337), 190000, 98000).Seal();
public static PageSizes.PageSize PageSize_101_6_152_4 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170430), 101600, 152400).Seal();
public static PageSizes.PageSize PageSize_101_6_203_2 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170564), 101600, 203200).Seal();
public static PageSizes.PageSize PageSize_127_177_8 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175167), 127000, 177800).Seal();
public static PageSizes.PageSize PageSize_203_2_254 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442170214), 203200, 254000).Seal();
public static PageSizes.PageSize PageSize_254_304_8 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175486), 254000, 304800).Seal();
public static PageSizes.PageSize PageSize_355_6_431_8 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442175131), 355600, 431800).Seal();
public static PageSizes.PageSize PageSize_55_91 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176132), 55000, 91000).Seal();
public static PageSizes.PageSize PageSize_54_86 = (PageSizes.PageSize)new PageSizes.PageSize(StringResolver.Resolve(-1442176847), 54000, 86000).Seal();
/// <summary>
/// Tolerance is the fixed third argument that FindBySize passes to SizeComparer.AreClose for every
/// entry, so all lookups use the same value. It is a double even though Size holds ints. How it is
/// applied is decided inside AreClose.
/// </summary>
private static readonly double Tolerance = 2000.0;
/// <summary>
/// WithItems hands the items to AddAttributes and returns this same object rather than a copy, so
/// calls chain, e.g. page.WithItems(items).WithWidth(w). WithWidth and WithHeight return the same
/// reference too.
/// </summary>
public PageSizes.PageSize WithItems(PageSizes.PageSizeItem[] items) {
AddAttributes(items);
return this;
}
/// <summary>
/// WithWidth adds one entry under the first AttributeKeys key, holding the width as an IntValue
/// with an empty argument array. Default stores its value under that same key as text, so code
/// reading this key may find either kind of value. The method returns this for chaining.
/// </summary>
public PageSizes.PageSize WithWidth(int width) {
AddAttributes(new AttributeItem[] { new AttributeEntry(StringResolver.Resolve(-1442173303), new IntValue(width), new AttributeArgument[0]) });
return this;
}
/// <summary>
/// WithHeight mirrors WithWidth but uses the second AttributeKeys key. A chain such as
/// WithWidth(w).WithHeight(h) adds two entries, width first and then height.
/// </summary>
public PageSizes.PageSize WithHeight(int height) {
AddAttributes(new AttributeItem[] { new AttributeEntry(StringResolver.Resolve(-1442173230), new IntValue(height), new AttributeArgument[0]) });
return this;
}
/// <summary>
/// FindBySize returns the first entry in Sizes whose stored size SizeComparer.AreClose accepts
/// against the requested size, using Tolerance, so an inexact size can still resolve to a named
/// instance. If Sizes is empty or no entry passes, the loop ends without returning and Default is
/// returned, so the result is never null.
/// </summary>
internal static PageSizes.PageSize FindBySize(System.Drawing.Size size) {
foreach (var entry in PageSizes.PageSize.Sizes) {
// The stored size is passed first and the requested size second. The first true result ends the
// scan, so later entries that would also pass are never looked at.
if (SizeComparer.AreClose(entry.Value, size, PageSizes.PageSize.Tolerance)) {
return entry.Key;
}
}
// Because the fallback is Default rather than null, a caller getting Default back cannot tell "no
// match" from a real match on Default without checking further.
return PageSizes.PageSize.Default;
}
/// <summary>
/// FindByName returns the instance stored under an exactly matching key, or null when the name is
/// absent, unlike FindBySize, which falls back to Default. The comparison is ordinal and
/// case-sensitive, and a null name makes TryGetValue throw ArgumentNullException.
/// </summary>
internal static PageSizes.PageSize FindByName(string name) => PageSizes.PageSize.ByName.TryGetValue(name, out var found) ? found : null;
}
}
/// <summary>
/// Orientations is not declared partial, so the nested Orientation below is its whole definition.
/// </summary>
internal sealed class Orientations : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource {
/// <summary>
/// Orientation has only a private constructor and is not partial, so the three static fields below
/// are the only instances that ordinary code can create. Each starts from an empty attribute array
/// passed to the base constructor.
/// </summary>
public sealed class Orientation : AttributedEntry {
/// <summary>
/// Primary and Secondary pass false explicitly, which is the parameter's default, so neither gets
/// the extra attribute; only Highlighted passes true.
/// </summary>
public static Orientations.Orientation Primary = new Orientations.Orientation(StringResolver.Resolve(-1442502631), false);
public static Orientations.Orientation Secondary = new Orientations.Orientation(StringResolver.Resolve(-1442502650), false);
/// <summary>
/// Highlighted is the one instance built with true, so it alone carries the extra text attribute
/// added in the constructor.
/// </summary>
public static Orientations.Orientation Highlighted = new Orientations.Orientation(StringResolver.Resolve(-1442502533), true);
/// <summary>
/// The constructor passes no attributes to the base, may add one text attribute, and then seals.
/// Because Seal comes last, the optional attribute is already in place when the instance is sealed.
/// </summary>
private Orientation(string name, bool highlighted = false) : base(name, new AttributeItem[0]) {
// One fixed text attribute is added only when highlighted is true, so Highlighted has exactly one
// attribute more than Primary and Secondary.
if (highlighted) {
AddAttributes(new AttributeItem[] { new AttributeEntry(StringResolver.Resolve(-1442502439), new AttributeValueText(StringResolver.Resolve(-1442502603))) });
}
// PageSize instances are sealed by the caller chaining Seal after new, but here the constructor
// seals itself. As a result no code outside the constructor ever holds an unsealed Orientation.
Seal();
}
}
}
internal sealed partial class Flags : EntityBase, IIdentifiable, Described, ISerializable {
public sealed partial class Flag : AttributedEntry {
/// <summary>
/// Enabled is built from the same resolver argument as Orientations.Orientation.Secondary, so both
/// names resolve from one key. Both Flag fields are readonly, unlike the page-size and orientation
/// fields, so they cannot be reassigned after type initialization.
/// </summary>
public static readonly Flags.Flag Enabled = new Flags.Flag(StringResolver.Resolve(-1442502650));
public static readonly Flags.Flag Disabled = new Flags.Flag(StringResolver.Resolve(-1442505395));
}
}
/// <summary>
/// ReportBuilder's nested step gives fluent methods that each forward one value to Target and then
/// return the same step. Calls therefore chain, e.g. step.WithName(n).AddItem(c).WithFlag(true),
/// and they reach Target in the order written.
/// </summary>
internal sealed class ReportBuilder : BuilderContext {
/// <summary>
/// Target comes from the base Step&lt;ReportBuilder&gt;. The step keeps no values of its own, so
/// each call passes its value straight through to the builder when it is made.
/// </summary>
internal sealed class ReportBuilderStep : BuilderContext.Step<ReportBuilder> {
/// <summary>
/// WithName passes the name to Target.SetName unchanged; this method does no null or empty check.
/// </summary>
public ReportBuilder.ReportBuilderStep WithName(string name) {
Target.SetName(name);
return this;
}
/// <summary>
/// AddItem forwards one command per call, so two calls pass two commands. Whether Target keeps
/// duplicates is up to AddCommand.
/// </summary>
public ReportBuilder.ReportBuilderStep AddItem(Command command) {
Target.AddCommand(command);
return this;
}
/// <summary>
/// WithFlag passes the boolean straight to Target.SetFlag and returns the step for further
/// chaining.
/// </summary>
public ReportBuilder.ReportBuilderStep WithFlag(bool flag) {
Target.SetFlag(flag);
return this;
}
/// <summary>
/// The generic overload asks ServiceLocator for a context on every call, has that context create a
/// command of type T from the byte code, and sends the result through the non-generic AddItem. Both
/// overloads therefore end in Target.AddCommand. The context is fetched each time rather than
/// stored in the step.
/// </summary>
public ReportBuilder.ReportBuilderStep AddItem<T>(byte code) => AddItem(ServiceLocator.GetContext().CreateCommand<T>(code));
}
}
