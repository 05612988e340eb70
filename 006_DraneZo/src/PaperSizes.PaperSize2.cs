/*
 * Holds a fixed catalogue of paper-format instances nested in PaperSizes, and lets callers look
 * one up. Each entry is built once, as a static field, from a looked-up name plus one or two
 * integers, or from an explicit list of NodeGroup rules, and is sealed as it is created. Two
 * static dictionaries back the lookups: FindByName does an exact name match, while FindClosest
 * walks a map of instances to System.Drawing.Size and returns the first entry that
 * StreamCopier.berg accepts against the requested size using Tolerance, or PaperSizeCustom when
 * none does. WithInputs, WithWidth and WithHeight add rules to the instance they are called on and
 * return it, so calls can be chained; Clone builds a separate instance from an existing one. C#
 * runs static initializers in textual order, so the name array and both dictionaries exist before
 * any catalogue entry is constructed.
 */
using System.Collections.Generic;
using System.Drawing;
internal sealed partial class PaperSizes : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange {
    public sealed partial class PaperSize2 : XmlElementRule, IPaperFormat, FilterBlock, IDescribable {
        /// <summary>
        /// Two lookup keys reported by GetRequiredNames. Their lookup ids are the same ones used
        /// for the two NodeGroups of PaperSizeCustom and, in the same order, by WithWidth (first)
        /// and WithHeight (second), so all four places refer to the same pair of names.
        /// </summary>
        private static string[] RequiredNames = new string[] { StringTable5.Lookup(-845075868), StringTable5.Lookup(-845075959) };
        /// <summary>
        /// Name-to-instance map read by FindByName. It uses the default string comparer, so keys
        /// must match exactly, including case. Because it is declared before every catalogue field,
        /// it is already non-null when their constructors run.
        /// </summary>
        private static Dictionary<string, PaperSize2> ByName = new Dictionary<string, PaperSize2>();
        /// <summary>
        /// Instance-to-Size map that FindClosest scans entry by entry. Like ByName, it is
        /// initialized before the catalogue fields below, so any constructor call that touches it
        /// finds a live dictionary rather than null.
        /// </summary>
        private static Dictionary<PaperSize2, Size> Sizes = new Dictionary<PaperSize2, Size>();
        /// <summary>
        /// Fallback that FindClosest returns when no entry in Sizes passes the tolerance test.
        /// Unlike the numeric entries, it takes no integers. Instead it carries two NodeGroup rules
        /// whose keys use the same lookup ids as RequiredNames, each paired with an XmlElementItem.
        /// </summary>
        public static PaperSize2 PaperSizeCustom = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076446), new FilterRule[] { new NodeGroup(StringTable5.Lookup(-845075868), new XmlElementItem(StringTable5.Lookup(-844212365))), new NodeGroup(StringTable5.Lookup(-845075959), new XmlElementItem(StringTable5.Lookup(-844212451))) }).Seal();
        /// <summary>
        /// Built from five NodeGroup rules, each paired with an XmlElementItem. None of their key
        /// ids are the two used by RequiredNames, WithWidth or WithHeight. No method in this class
        /// returns it.
        /// </summary>
        public static PaperSize2 PaperSizeComposite = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844212282), new FilterRule[] { new NodeGroup(StringTable5.Lookup(-844212262), new XmlElementItem(StringTable5.Lookup(-844212233))), new NodeGroup(StringTable5.Lookup(-844212329), new XmlElementItem(StringTable5.Lookup(-844212306))), new NodeGroup(StringTable5.Lookup(-844214200), new XmlElementItem(StringTable5.Lookup(-844214176))), new NodeGroup(StringTable5.Lookup(-844214261), new XmlElementItem(StringTable5.Lookup(-844214247))), new NodeGroup(StringTable5.Lookup(-844214214), new XmlElementItem(StringTable5.Lookup(-844214062))) }).Seal();
        /// <summary>
        /// Every numeric entry follows this pattern: a looked-up name, then the integers, then
        /// Seal(). The result of Seal() is cast back to PaperSize2 so the static field can hold it.
        /// The digits in most field names repeat the integers passed, but the arguments are what
        /// count.
        /// </summary>
        public static PaperSize2 PaperSize841000x1189000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076729), 841000, 1189000).Seal();
        public static PaperSize2 PaperSize594000x841000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076617), 594000, 841000).Seal();
        public static PaperSize2 PaperSize26000x37000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076760), 26000, 37000).Seal();
        public static PaperSize2 PaperSize420000x594000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076713), 420000, 594000).Seal();
        public static PaperSize2 PaperSize297000x420000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077316), 297000, 420000).Seal();
        /// <summary>
        /// This entry and the one above pass the same two integers in opposite order (297000,
        /// 420000 and 420000, 297000), each under its own lookup key. Many later pairs follow the
        /// same swapped pattern, so any comparison that keeps argument order can tell the two
        /// apart.
        /// </summary>
        public static PaperSize2 PaperSize420000x297000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844214019), 420000, 297000).Seal();
        public static PaperSize2 PaperSize322000x445000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076571), 322000, 445000).Seal();
        public static PaperSize2 PaperSize210000x297000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077172), 210000, 297000).Seal();
        public static PaperSize2 PaperSize297000x210000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844214122), 297000, 210000).Seal();
        public static PaperSize2 PaperSize235500x322300 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076697), 235500, 322300).Seal();
        public static PaperSize2 PaperSize148000x210000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077156), 148000, 210000).Seal();
        public static PaperSize2 PaperSize210000x148000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844214097), 210000, 148000).Seal();
        public static PaperSize2 PaperSize174000x235000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076946), 174000, 235000).Seal();
        public static PaperSize2 PaperSize105000x148000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076633), 105000, 148000).Seal();
        public static PaperSize2 PaperSize148000x105000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844214088), 148000, 105000).Seal();
        public static PaperSize2 PaperSize74000x105000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076510), 74000, 105000).Seal();
        public static PaperSize2 PaperSize52000x74000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076526), 52000, 74000).Seal();
        public static PaperSize2 PaperSize37000x52000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076857), 37000, 52000).Seal();
        public static PaperSize2 PaperSize1000000x1414000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076809), 1000000, 1414000).Seal();
        public static PaperSize2 PaperSize707000x1000000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076825), 707000, 1000000).Seal();
        public static PaperSize2 PaperSize31000x44000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076935), 31000, 44000).Seal();
        public static PaperSize2 PaperSize500000x707000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076649), 500000, 707000).Seal();
        public static PaperSize2 PaperSize353000x500000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076665), 353000, 500000).Seal();
        public static PaperSize2 PaperSize250000x353000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077140), 250000, 353000).Seal();
        /// <summary>
        /// Passes the same pair, 250000 and 353000, as the field above, under a different lookup
        /// key. If both end up in Sizes, FindClosest, which compares only the stored Size, returns
        /// whichever of the two it reaches first.
        /// </summary>
        public static PaperSize2 PaperSize250000x353000Alt = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076595), 250000, 353000).Seal();
        public static PaperSize2 PaperSize176000x250000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077124), 176000, 250000).Seal();
        public static PaperSize2 PaperSize201000x276000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076494), 201000, 276000).Seal();
        public static PaperSize2 PaperSize88000x125000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076841), 88000, 125000).Seal();
        public static PaperSize2 PaperSize62000x88000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076776), 62000, 88000).Seal();
        public static PaperSize2 PaperSize44000x62000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076792), 44000, 62000).Seal();
        public static PaperSize2 PaperSize917000x1297000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078333), 917000, 1297000).Seal();
        public static PaperSize2 PaperSize648000x917000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078477), 648000, 917000).Seal();
        public static PaperSize2 PaperSize28000x40000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078428), 28000, 40000).Seal();
        public static PaperSize2 PaperSize458000x648000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078301), 458000, 648000).Seal();
        public static PaperSize2 PaperSize324000x458000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078317), 324000, 458000).Seal();
        /// <summary>
        /// 324000 and 458000 are also passed by the entry above and by PaperSize324000x4580002
        /// further down, so three fields carry this pair, each under its own lookup key.
        /// </summary>
        public static PaperSize2 PaperSize324000x458000Alt = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213935), 324000, 458000).Seal();
        public static PaperSize2 PaperSize229000x324000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078493), 229000, 324000).Seal();
        /// <summary>
        /// 229000 and 324000 appear here, in the entry above and again in
        /// PaperSize229000x324000Alt2, giving three fields with identical integers and distinct
        /// lookup keys.
        /// </summary>
        public static PaperSize2 PaperSize229000x324000Alt = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213911), 229000, 324000).Seal();
        public static PaperSize2 PaperSize162000x229000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078509), 162000, 229000).Seal();
        /// <summary>
        /// Shares 162000 and 162000's partner 229000 with the field above; only the lookup key
        /// differs.
        /// </summary>
        public static PaperSize2 PaperSize162000x229000Alt = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844214015), 162000, 229000).Seal();
        public static PaperSize2 PaperSize114000x162000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076542), 114000, 162000).Seal();
        /// <summary>
        /// Passes 114000 and 162000, as does the field above and PaperSize114000x162000Alt2 further
        /// down.
        /// </summary>
        public static PaperSize2 PaperSize114000x162000Alt = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213991), 114000, 162000).Seal();
        public static PaperSize2 PaperSize114000x229000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076560), 114000, 229000).Seal();
        public static PaperSize2 PaperSize81000x114000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076686), 81000, 114000).Seal();
        public static PaperSize2 PaperSize57000x81000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078525), 57000, 81000).Seal();
        public static PaperSize2 PaperSize40000x57000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078413), 40000, 57000).Seal();
        public static PaperSize2 PaperSize110000x220000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076970), 110000, 220000).Seal();
        public static PaperSize2 PaperSize220000x110000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213967), 220000, 110000).Seal();
        public static PaperSize2 PaperSize320000x450000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078442), 320000, 450000).Seal();
        public static PaperSize2 PaperSize200000x296000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074854), 200000, 296000).Seal();
        public static PaperSize2 PaperSize1030000x1456000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074657), 1030000, 1456000).Seal();
        public static PaperSize2 PaperSize728000x1030000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074641), 728000, 1030000).Seal();
        public static PaperSize2 PaperSize32000x45000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074624), 32000, 45000).Seal();
        public static PaperSize2 PaperSize515000x728000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074561), 515000, 728000).Seal();
        public static PaperSize2 PaperSize364000x515000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074673), 364000, 515000).Seal();
        public static PaperSize2 PaperSize257000x364000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074465), 257000, 364000).Seal();
        public static PaperSize2 PaperSize364000x257000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213806), 364000, 257000).Seal();
        public static PaperSize2 PaperSize182000x257000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074449), 182000, 257000).Seal();
        public static PaperSize2 PaperSize257000x182000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213781), 257000, 182000).Seal();
        public static PaperSize2 PaperSize128000x182000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074625), 128000, 182000).Seal();
        public static PaperSize2 PaperSize182000x128000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213884), 182000, 128000).Seal();
        public static PaperSize2 PaperSize91000x128000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074481), 91000, 128000).Seal();
        public static PaperSize2 PaperSize64000x91000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074593), 64000, 91000).Seal();
        public static PaperSize2 PaperSize45000x64000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074577), 45000, 64000).Seal();
        public static PaperSize2 PaperSize120000x235000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074807), 120000, 235000).Seal();
        public static PaperSize2 PaperSize235000x120000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213859), 235000, 120000).Seal();
        public static PaperSize2 PaperSize90000x205000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074733), 90000, 205000).Seal();
        public static PaperSize2 PaperSize205000x90000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213831), 205000, 90000).Seal();
        public static PaperSize2 PaperSize100000x148000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074952), 100000, 148000).Seal();
        public static PaperSize2 PaperSize148000x100000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213659), 148000, 100000).Seal();
        public static PaperSize2 PaperSize240000x332000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074896), 240000, 332000).Seal();
        public static PaperSize2 PaperSize332000x240000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213760), 332000, 240000).Seal();
        public static PaperSize2 PaperSize216000x277000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074698), 216000, 277000).Seal();
        public static PaperSize2 PaperSize277000x216000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213716), 277000, 216000).Seal();
        public static PaperSize2 PaperSize105000x235000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074916), 105000, 235000).Seal();
        public static PaperSize2 PaperSize254000x279400 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078017), 254000, 279400).Seal();
        public static PaperSize2 PaperSize254000x355600 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077059), 254000, 355600).Seal();
        /// <summary>
        /// The integers actually passed are 279400 and 431800, the same pair that
        /// PaperSize279400x431800 passes under a different lookup key. The next several fields
        /// likewise have names whose digits differ from their arguments.
        /// </summary>
        public static PaperSize2 PaperSize2794000x431800 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077022), 279400, 431800).Seal();
        public static PaperSize2 PaperSize2286000x279400 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077820), 228600, 279400).Seal();
        public static PaperSize2 PaperSize2286000x304800 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077653), 228600, 304800).Seal();
        public static PaperSize2 PaperSize3048000x457200 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077582), 304800, 457200).Seal();
        public static PaperSize2 PaperSize4572000x609600 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075367), 457200, 609600).Seal();
        public static PaperSize2 PaperSize6096000x914400 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077855), 609600, 914400).Seal();
        public static PaperSize2 PaperSize9144000x1219200 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075401), 914400, 1219200).Seal();
        public static PaperSize2 PaperSize431800x558800 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077983), 431800, 558800).Seal();
        public static PaperSize2 PaperSize5588000x863600 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078179), 558800, 863600).Seal();
        public static PaperSize2 PaperSize8636000x1117600 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075234), 863600, 1117600).Seal();
        public static PaperSize2 PaperSize184150x266700 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077203), 184150, 266700).Seal();
        public static PaperSize2 PaperSize215900x330200 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075456), 215900, 330200).Seal();
        public static PaperSize2 PaperSize215900x304800 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077763), 215900, 304800).Seal();
        public static PaperSize2 PaperSize215900x355600 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077114), 215900, 355600).Seal();
        public static PaperSize2 PaperSize241300x381000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213560), 241300, 381000).Seal();
        public static PaperSize2 PaperSize215900x279400 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077094), 215900, 279400).Seal();
        public static PaperSize2 PaperSize279400x215900 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213513), 279400, 215900).Seal();
        public static PaperSize2 PaperSize241300x304800 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078337), 241300, 304800).Seal();
        /// <summary>
        /// Receives 322326 as its second integer.
        /// </summary>
        public static PaperSize2 PaperSize215900x32232600 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077543), 215900, 322326).Seal();
        public static PaperSize2 PaperSize98425x177800 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078059), 98425, 177800).Seal();
        /// <summary>
        /// Same integers as PaperSize215900x279400 above (215900, 279400), under a different lookup
        /// key. The reversed pair 279400, 215900 has its own field.
        /// </summary>
        public static PaperSize2 PaperSize215900x279400Alt = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213613), 215900, 279400).Seal();
        public static PaperSize2 PaperSize104775x241300 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077921), 104775, 241300).Seal();
        public static PaperSize2 PaperSize241300x104775 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213592), 241300, 104775).Seal();
        /// <summary>
        /// Passes 98425 as its first integer, the same value that PaperSize98425x177800 uses.
        /// </summary>
        public static PaperSize2 PaperSize98452x225425 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077742), 98425, 225425).Seal();
        public static PaperSize2 PaperSize114300x263525 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077896), 114300, 263525).Seal();
        public static PaperSize2 PaperSize120650x279400 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078160), 120650, 279400).Seal();
        public static PaperSize2 PaperSize127000x292100 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078285), 127000, 292100).Seal();
        public static PaperSize2 PaperSize92075x165100 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078125), 92075, 165100).Seal();
        public static PaperSize2 PaperSize215000x275000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078084), 215000, 275000).Seal();
        public static PaperSize2 PaperSize139700x215900 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076874), 139700, 215900).Seal();
        public static PaperSize2 PaperSize227000x356000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077688), 227000, 356000).Seal();
        public static PaperSize2 PaperSize305000x487000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078372), 305000, 487000).Seal();
        public static PaperSize2 PaperSize279400x431800 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213414), 279400, 431800).Seal();
        public static PaperSize2 PaperSize296926x457200 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077700), 296926, 457200).Seal();
        public static PaperSize2 PaperSize210000x330000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074552), 210000, 330000).Seal();
        public static PaperSize2 PaperSize329000x483000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076381), 329000, 483000).Seal();
        /// <summary>
        /// Repeats the pair 215900, 330200 already passed by PaperSize215900x330200, under another
        /// lookup key.
        /// </summary>
        public static PaperSize2 PaperSize215900x330200Alt = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077043), 215900, 330200).Seal();
        /// <summary>
        /// Both integers are equal (220000). Reversing the order would give the same pair, so this
        /// entry has no swapped twin.
        /// </summary>
        public static PaperSize2 PaperSize220000x220000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076409), 220000, 220000).Seal();
        public static PaperSize2 PaperSize110000x230000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076473), 110000, 230000).Seal();
        public static PaperSize2 PaperSize102000x165000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075090), 102000, 165000).Seal();
        public static PaperSize2 PaperSize165000x102000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213380), 165000, 102000).Seal();
        /// <summary>
        /// The third field passing 324000 and 458000. The reversed pair follows on the next line.
        /// </summary>
        public static PaperSize2 PaperSize324000x4580002 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213474), 324000, 458000).Seal();
        public static PaperSize2 PaperSize458000x324000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213450), 458000, 324000).Seal();
        public static PaperSize2 PaperSize146000x215000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075193), 146000, 215000).Seal();
        public static PaperSize2 PaperSize215000x146000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213289), 215000, 146000).Seal();
        public static PaperSize2 PaperSize102000x176000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075215), 102000, 176000).Seal();
        public static PaperSize2 PaperSize176000x102000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213265), 176000, 102000).Seal();
        public static PaperSize2 PaperSize97000x151000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075166), 97000, 151000).Seal();
        public static PaperSize2 PaperSize151000x97000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213375), 151000, 97000).Seal();
        public static PaperSize2 PaperSize97000x151000Alt = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075178), 97000, 151000).Seal();
        public static PaperSize2 PaperSize125000x176000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075151), 125000, 176000).Seal();
        public static PaperSize2 PaperSize176000x125000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213351), 176000, 125000).Seal();
        public static PaperSize2 PaperSize110000x208000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075115), 110000, 208000).Seal();
        public static PaperSize2 PaperSize208000x110000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844213317), 208000, 110000).Seal();
        /// <summary>
        /// Same integers as PaperSize110000x220000 earlier. The next line likewise repeats
        /// PaperSize220000x110000.
        /// </summary>
        public static PaperSize2 PaperSize110000x220000Alt = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077228), 110000, 220000).Seal();
        public static PaperSize2 PaperSize220000x110000Alt = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844211107), 220000, 110000).Seal();
        public static PaperSize2 PaperSize120000x230000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075268), 120000, 230000).Seal();
        public static PaperSize2 PaperSize230000x120000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844211073), 230000, 120000).Seal();
        public static PaperSize2 PaperSize160000x230000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075318), 160000, 230000).Seal();
        public static PaperSize2 PaperSize230000x160000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844211183), 230000, 160000).Seal();
        public static PaperSize2 PaperSize120000x309000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075293), 120000, 309000).Seal();
        public static PaperSize2 PaperSize309000x120000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844211149), 309000, 120000).Seal();
        /// <summary>
        /// The third field passing 229000 and 324000. The swapped pair follows directly after it.
        /// </summary>
        public static PaperSize2 PaperSize229000x324000Alt2 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210987), 229000, 324000).Seal();
        public static PaperSize2 PaperSize324000x229000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210962), 324000, 229000).Seal();
        /// <summary>
        /// Uses the constructor overload that takes a single integer after the name, so no second
        /// value is supplied. The fields through PaperSize1371600 follow this form.
        /// </summary>
        public static PaperSize2 PaperSize152400 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844211072), 152400).Seal();
        /// <summary>
        /// Receives 203200.
        /// </summary>
        public static PaperSize2 PaperSize202300 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844211045), 203200).Seal();
        public static PaperSize2 PaperSize304800 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844211018), 304800).Seal();
        public static PaperSize2 PaperSize381000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210879), 381000).Seal();
        public static PaperSize2 PaperSize457200 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210852), 457200).Seal();
        public static PaperSize2 PaperSize558800 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210825), 558800).Seal();
        public static PaperSize2 PaperSize609600 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210942), 609600).Seal();
        public static PaperSize2 PaperSize762000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210915), 762000).Seal();
        public static PaperSize2 PaperSize914400 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210904), 914400).Seal();
        public static PaperSize2 PaperSize1371600 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210749), 1371600).Seal();
        public static PaperSize2 PaperSize200000x148000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845075046), 200000, 148000).Seal();
        public static PaperSize2 PaperSize148000x200000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210722), 148000, 200000).Seal();
        public static PaperSize2 PaperSize89000x127000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074998), 89000, 127000).Seal();
        public static PaperSize2 PaperSize127000x178000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074941), 127000, 178000).Seal();
        public static PaperSize2 PaperSize120000x176000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074874), 120000, 176000).Seal();
        /// <summary>
        /// The third field carrying 114000 and 162000.
        /// </summary>
        public static PaperSize2 PaperSize114000x162000Alt2 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210813), 114000, 162000).Seal();
        public static PaperSize2 PaperSize98000x148000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074972), 98000, 148000).Seal();
        public static PaperSize2 PaperSize235000x105000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210777), 235000, 105000).Seal();
        public static PaperSize2 PaperSize98000x190000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074772), 98000, 190000).Seal();
        public static PaperSize2 PaperSize190000x98000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-844210620), 190000, 98000).Seal();
        public static PaperSize2 PaperSize101600x152400 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078247), 101600, 152400).Seal();
        public static PaperSize2 PaperSize101600x203200 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845078209), 101600, 203200).Seal();
        public static PaperSize2 PaperSize127000x177800 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077604), 127000, 177800).Seal();
        public static PaperSize2 PaperSize203200x254000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845076911), 203200, 254000).Seal();
        public static PaperSize2 PaperSize254000x304800 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077799), 254000, 304800).Seal();
        public static PaperSize2 PaperSize355600x431800 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845077512), 355600, 431800).Seal();
        /// <summary>
        /// The last two entries pass 55000, 91000 and 54000, 86000. Like every numeric field above,
        /// each is sealed as it is assigned.
        /// </summary>
        public static PaperSize2 PaperSize55000x91000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074433), 55000, 91000).Seal();
        public static PaperSize2 PaperSize54000x86000 = (PaperSize2)new PaperSize2(StringTable5.Lookup(-845074516), 54000, 86000).Seal();
        /// <summary>
        /// Passed as the third argument of StreamCopier.berg in FindClosest, alongside the stored
        /// and requested Size. Static initializers run in textual order, so this field is still 0
        /// while every catalogue entry above is being constructed; any code reached from those
        /// constructors that reads it would see 0, not 2000.
        /// </summary>
        private static readonly double Tolerance = 2000d;
        /// <summary>
        /// Hands the array straight to the inherited AddRules and returns this instance, so it can
        /// be chained with WithWidth and WithHeight. It changes the object it is called on rather
        /// than building a new one.
        /// </summary>
        public PaperSize2 WithInputs(PaperRule[] a) {
            AddRules(a);
            return this;
        }
        /// <summary>
        /// Wraps the value in a single NodeGroup whose key is the first RequiredNames id, with an
        /// IntCondition and an empty FilterArgument array. For example,
        /// x.WithWidth(210000).WithHeight(297000) adds two rules to x and returns x both times.
        /// </summary>
        public PaperSize2 WithWidth(int a) {
            AddRules(new FilterRule[] { new NodeGroup(StringTable5.Lookup(-845075868), new IntCondition(a), new FilterArgument[0]) });
            return this;
        }
        /// <summary>
        /// Mirrors WithWidth, but keys the NodeGroup with the second RequiredNames id, so the two
        /// rules land under different names even when given the same integer.
        /// </summary>
        public PaperSize2 WithHeight(int a) {
            AddRules(new FilterRule[] { new NodeGroup(StringTable5.Lookup(-845075959), new IntCondition(a), new FilterArgument[0]) });
            return this;
        }
        /// <summary>
        /// Linear scan over Sizes that stops at the first match, so cost grows with the number of
        /// entries. The result is never a miss signal: when nothing matches, including when Sizes
        /// is empty and the loop body never runs, the custom entry comes back instead.
        /// </summary>
        internal static PaperSize2 FindClosest(Size a) {
            // Enumerates Sizes as stored, so the instance returned is the first passing entry in
            // dictionary enumeration order, not necessarily the one whose size differs least.
            foreach (KeyValuePair<PaperSize2, Size> i in Sizes) {
                Size b = i.Value;
                // Each stored Size is compared with the requested one through StreamCopier.berg,
                // with Tolerance as the third argument. A true result ends the search immediately
                // with that entry's key.
                if (StreamCopier.berg(b, a, Tolerance))
                    return i.Key;
            }
            // Reached only when no entry passed the test, so callers always get a non-null
            // catalogue entry back, as long as PaperSizeCustom has already been initialized.
            return PaperSizeCustom;
        }
        /// <summary>
        /// Exact lookup in ByName. No tolerance or case folding is applied, so a name that differs
        /// from a key in any character finds nothing.
        /// </summary>
        internal static PaperSize2 FindByName(string a) {
            PaperSize2 b;
            // TryGetValue returns false instead of throwing on a missing key. A null name still
            // throws ArgumentNullException from the dictionary, because null keys are not allowed.
            if (ByName.TryGetValue(a, out b)) {
                return b;
            }
            // Unlike FindClosest, which falls back to PaperSizeCustom, a miss here returns null,
            // so callers must check the result before using it.
            return null;
        }
        /// <summary>
        /// Passes this instance to a PaperSize2 constructor and returns the new object, never this
        /// one. Calling the With methods on the result therefore changes the new object, not the
        /// shared static field it came from.
        /// </summary>
        public PaperSize2 Clone() {
            return new PaperSize2(this);
        }
        /// <summary>
        /// Returns the static array itself rather than a copy. Writing to an element of the
        /// returned array would change what every PaperSize2 instance reports, and the keys
        /// WithWidth and WithHeight use would no longer line up with it.
        /// </summary>
        internal override string[] GetRequiredNames() {
            return RequiredNames;
        }
    }
}
