using System;
using System.Collections.Generic;
namespace DraneZo.LogicalStructure
{
/// <summary>
/// Represents categories of standard structure types.
/// </summary>
public sealed class StructureTypeCategory
{
/// <summary>
/// Instances exist only as the static fields below. The private constructor keeps the set of
/// categories fixed, which lets comparisons use reference equality.
/// </summary>
private readonly string tagText;
private readonly string categoryName;
private StructureTypeCategory(string tag, string category)
{
tagText = tag;
categoryName = category;
// Registers the instance for lookup by tag. A repeated tag would silently replace the earlier
// entry.
categoriesByTag[tagText] = this;
}
/// <summary>
/// This must be declared above the static instances. Static initializers run in textual order, so
/// the constructors would otherwise meet a null dictionary.
/// </summary>
private static readonly Dictionary<string, StructureTypeCategory> categoriesByTag = new Dictionary<string, StructureTypeCategory>();
/// <summary>
/// Grouping elements
/// </summary>
public static readonly StructureTypeCategory GroupingElements = new StructureTypeCategory(ResourceStrings.gjzz(1336096298), ResourceStrings.gjzz(1336096706));
/// <summary>
/// Block-level structure elements
/// </summary>
public static readonly StructureTypeCategory BLSEs = new StructureTypeCategory(ResourceStrings.gjzz(1336096736), ResourceStrings.gjzz(1336096660));
/// <summary>
/// Inline-level structure elements
/// </summary>
public static readonly StructureTypeCategory ILSEs = new StructureTypeCategory(ResourceStrings.gjzz(1336096689), ResourceStrings.gjzz(1336096677));
/// <summary>
/// Illustration elements
/// </summary>
public static readonly StructureTypeCategory IllustrationElements = new StructureTypeCategory(ResourceStrings.gjzz(1336096591), ResourceStrings.gjzz(1336096611));

 
/// <summary>
/// Returns category by its tag
/// </summary>
public static explicit operator StructureTypeCategory(string name)
{
// Lookup uses the dictionary's default ordinal, case-sensitive string comparison. An unknown tag
// throws InvalidCastException, and a null name makes TryGetValue throw ArgumentNullException.
StructureTypeCategory standard;
if (categoriesByTag.TryGetValue(name, out standard))
{
return standard;
}
throw new System.InvalidCastException();
}
/// <summary>
/// Returns tag as a text.
/// </summary>
public override string ToString() { return tagText; }
}
/// <summary>
/// Represents standard structure types
/// </summary>
public sealed class StructureTypeStandard
{
 
/// <summary>
/// Gets tag as a text
/// </summary>
public string Tag { get { return structureTag; } }
/// <summary>
/// Fixed at construction. CanContain compares categories by reference.
/// </summary>
readonly private StructureTypeCategory structureCategory;
/// <summary>
/// Gets category of standard structure element
/// </summary>
public StructureTypeCategory Category { get { return structureCategory; } }
readonly private string structureTag;
private ElementFactory elementFactory;
/// <summary>
/// Each standard type is created once, with its category, tag and element factory, and registers
/// itself by tag.
/// </summary>
private StructureTypeStandard(StructureTypeCategory category, string tag, ElementFactory constructor)
{
structureCategory = category;
structureTag = tag;
elementFactory = constructor;
// A repeated tag would replace the earlier entry, so tags must stay unique.
standardsByTag[structureTag] = this;
}
/// <summary>
/// Like categoriesByTag, this must come before the static instances that fill it during type
/// initialization.
/// </summary>
private static readonly Dictionary<string, StructureTypeStandard> standardsByTag = new Dictionary<string, StructureTypeStandard>();
/// <summary>
/// Document structure type
/// </summary>
public static readonly StructureTypeStandard Document = new StructureTypeStandard(StructureTypeCategory.GroupingElements, ResourceStrings.gjzz(1336644812), new ElementFactory(gtc.bulv));
/// <summary>
/// Part structure type
/// </summary>
public static readonly StructureTypeStandard Part = new StructureTypeStandard(StructureTypeCategory.GroupingElements, ResourceStrings.gjzz(1336096899), new ElementFactory(gtc.bulw));
/// <summary>
/// Art structure type
/// </summary>
public static readonly StructureTypeStandard Art = new StructureTypeStandard(StructureTypeCategory.GroupingElements, ResourceStrings.gjzz(1336096950), new ElementFactory(gtc.bulx));
/// <summary>
/// Sect structure type
/// </summary>
public static readonly StructureTypeStandard Sect = new StructureTypeStandard(StructureTypeCategory.GroupingElements, ResourceStrings.gjzz(1336096956), new ElementFactory(gtc.buly));
/// <summary>
/// Div structure type
/// </summary>
public static readonly StructureTypeStandard Div = new StructureTypeStandard(StructureTypeCategory.GroupingElements, ResourceStrings.gjzz(1336930820), new ElementFactory(gtc.bulz));
/// <summary>
/// BlockQuote structure type
/// </summary>
public static readonly StructureTypeStandard BlockQuote = new StructureTypeStandard(StructureTypeCategory.GroupingElements, ResourceStrings.gjzz(1336096931), new ElementFactory(gtc.buma));
/// <summary>
/// Caption structure type
/// </summary>
public static readonly StructureTypeStandard Caption = new StructureTypeStandard(StructureTypeCategory.GroupingElements, ResourceStrings.gjzz(1336925072), new ElementFactory(gtc.bumb));
/// <summary>
/// TOC structure type
/// </summary>
public static readonly StructureTypeStandard TOC = new StructureTypeStandard(StructureTypeCategory.GroupingElements, ResourceStrings.gjzz(1336096848), new ElementFactory(gtc.bumc));
/// <summary>
/// TOCI structure type
/// </summary>
public static readonly StructureTypeStandard TOCI = new StructureTypeStandard(StructureTypeCategory.GroupingElements, ResourceStrings.gjzz(1336260640), new ElementFactory(gtc.bumd));
/// <summary>
/// Index structure type
/// </summary>
public static readonly StructureTypeStandard Index = new StructureTypeStandard(StructureTypeCategory.GroupingElements, ResourceStrings.gjzz(1336307499), new ElementFactory(gtc.bume));
/// <summary>
/// NonStruct structure type
/// </summary>
public static readonly StructureTypeStandard NonStruct = new StructureTypeStandard(StructureTypeCategory.GroupingElements, ResourceStrings.gjzz(1336257718), new ElementFactory(gtc.bumf));
/// <summary>
/// Private structure type
/// </summary>
public static readonly StructureTypeStandard Private = new StructureTypeStandard(StructureTypeCategory.GroupingElements, ResourceStrings.gjzz(1336775653), new ElementFactory(gtc.bumg));
/// <summary>
/// P structure type
/// </summary>
public static readonly StructureTypeStandard P = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336931049), new ElementFactory(gtc.bumh));
/// <summary>
/// H structure type
/// </summary>
public static readonly StructureTypeStandard H = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336773307), new ElementFactory(gtc.bumi));
/// <summary>
/// H1 structure type
/// </summary>
public static readonly StructureTypeStandard H1 = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336654906), new ElementFactory(gtc.bumk));
/// <summary>
/// H2 structure type
/// </summary>
public static readonly StructureTypeStandard H2 = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336694220), new ElementFactory(gtc.buml));
/// <summary>
/// H3 structure type
/// </summary>
public static readonly StructureTypeStandard H3 = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336579739), new ElementFactory(gtc.bumm));
/// <summary>
/// H4 structure type
/// </summary>
public static readonly StructureTypeStandard H4 = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336579712), new ElementFactory(gtc.bumn));
/// <summary>
/// H5 structure type
/// </summary>
public static readonly StructureTypeStandard H5 = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336579721), new ElementFactory(gtc.bumo));
/// <summary>
/// H6 structure type
/// </summary>
public static readonly StructureTypeStandard H6 = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336579774), new ElementFactory(gtc.bump));
/// <summary>
/// L structure type
/// </summary>
public static readonly StructureTypeStandard L = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336773203), new ElementFactory(gtc.bumq));
/// <summary>
/// LI structure type
/// </summary>
public static readonly StructureTypeStandard LI = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336650559), new ElementFactory(gtc.bumr));
/// <summary>
/// Lbl structure type
/// </summary>
public static readonly StructureTypeStandard Lbl = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336259434), new ElementFactory(gtc.bums));
/// <summary>
/// LBody structure type
/// </summary>
public static readonly StructureTypeStandard LBody = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336259344), new ElementFactory(gtc.bumt));
/// <summary>
/// Table structure type
/// </summary>
public static readonly StructureTypeStandard Table = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336930899), new ElementFactory(gtc.bumu));
/// <summary>
/// THead structure type
/// </summary>
public static readonly StructureTypeStandard THead = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336297395), new ElementFactory(gtc.bumv));
/// <summary>
/// TBody structure type
/// </summary>
public static readonly StructureTypeStandard TBody = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336297359), new ElementFactory(gtc.bumw));
/// <summary>
/// TFoot structure type
/// </summary>
public static readonly StructureTypeStandard TFoot = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336297383), new ElementFactory(gtc.bumx));
/// <summary>
/// TR structure type
/// </summary>
public static readonly StructureTypeStandard TR = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336654901), new ElementFactory(gtc.bumy));
/// <summary>
/// TH structure type
/// </summary>
public static readonly StructureTypeStandard TH = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336654860), new ElementFactory(gtc.bumz));
/// <summary>
/// TD structure type
/// </summary>
public static readonly StructureTypeStandard TD = new StructureTypeStandard(StructureTypeCategory.BLSEs, ResourceStrings.gjzz(1336654855), new ElementFactory(gtc.buna));
/// <summary>
/// Span structure type
/// </summary>
public static readonly StructureTypeStandard Span = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336931003), new ElementFactory(gtc.bunb));
/// <summary>
/// Quote structure type
/// </summary>
public static readonly StructureTypeStandard Quote = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336882076), new ElementFactory(gtc.bunc));
/// <summary>
/// Note structure type
/// </summary>
public static readonly StructureTypeStandard Note = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336365565), new ElementFactory(gtc.bund));
/// <summary>
/// Reference structure type
/// </summary>
public static readonly StructureTypeStandard Reference = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336251005), new ElementFactory(gtc.bune));
/// <summary>
/// BibEntry structure type
/// </summary>
public static readonly StructureTypeStandard BibEntry = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336258760), new ElementFactory(gtc.bunf));
/// <summary>
/// Code structure type
/// </summary>
public static readonly StructureTypeStandard Code = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336690014), new ElementFactory(gtc.bung));
/// <summary>
/// Link structure type
/// </summary>
public static readonly StructureTypeStandard Link = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336930958), new ElementFactory(gtc.bunh));
/// <summary>
/// Annot structure type
/// </summary>
public static readonly StructureTypeStandard Annot = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336369847), new ElementFactory(gtc.buni));
/// <summary>
/// Ruby structure type
/// </summary>
public static readonly StructureTypeStandard Ruby = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336096838), new ElementFactory(gtc.bunj));
/// <summary>
/// RB structure type
/// </summary>
public static readonly StructureTypeStandard RB = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336096845), new ElementFactory(gtc.bunk));
/// <summary>
/// RT structure type
/// </summary>
public static readonly StructureTypeStandard RT = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336400997), new ElementFactory(gtc.bunl));
/// <summary>
/// RP structure type
/// </summary>
public static readonly StructureTypeStandard RP = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336096882), new ElementFactory(gtc.bunm));
/// <summary>
/// Warichu structure type
/// </summary>
public static readonly StructureTypeStandard Warichu = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336096891), new ElementFactory(gtc.bunn));
/// <summary>
/// WT structure type
/// </summary>
public static readonly StructureTypeStandard WT = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336096877), new ElementFactory(gtc.buno));
/// <summary>
/// WP structure type
/// </summary>
public static readonly StructureTypeStandard WP = new StructureTypeStandard(StructureTypeCategory.ILSEs, ResourceStrings.gjzz(1336375847), new ElementFactory(gtc.bunp));
/// <summary>
/// Figure structure type
/// </summary>
public static readonly StructureTypeStandard Figure = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, ResourceStrings.gjzz(1336261857), new ElementFactory(gtc.bunq));
/// <summary>
/// Formula structure type
/// </summary>
public static readonly StructureTypeStandard Formula = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, ResourceStrings.gjzz(1336261778), new ElementFactory(gtc.bunr));
/// <summary>
/// Form structure type
/// </summary>
public static readonly StructureTypeStandard Form = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, ResourceStrings.gjzz(1336431084), new ElementFactory(gtc.buns));
/// <summary>
/// Returns structure type by its tag
/// </summary>
public static explicit operator StructureTypeStandard(string tag)
{
// Same rules as the category cast: the match is exact and case-sensitive, an unknown tag throws
// InvalidCastException, and null throws ArgumentNullException.
StructureTypeStandard standard;
if (standardsByTag.TryGetValue(tag, out standard))
{
return standard;
}
throw new System.InvalidCastException();
}
/// <summary>
/// Returns tag as a text.
/// </summary>
public override string ToString() { return structureTag; }
/// <summary>
/// Builds the Element object for a structure node of this standard type inside the given tree.
/// </summary>
internal delegate Element ElementFactory(StructureTree tree, INode3 node);
/// <summary>
/// Delegates to the factory given at construction. If there is none, it throws
/// NotImplementedException with the tag in the message.
/// </summary>
internal Element CreateElement(StructureTree tree, INode3 node)
{
if (elementFactory != null)
return elementFactory(tree, node);
else throw new System.NotImplementedException(ResourceStrings.gjzz(1336096525) + Tag + ResourceStrings.gjzz(1336096547));
}
/// <summary>
/// Category rules apply first, then per-type restrictions, and any failed rule returns false at
/// once. For example, Table.CanContain(TR) is true, TR.CanContain(P) is false, Span.CanContain(P)
/// is false, Sect.CanContain(TOC) is false and Document.CanContain(TOC) is true.
/// </summary>
internal bool CanContain(StructureTypeStandard other)
{
var res = true;
// A caption is allowed in tables, lists and illustration elements, before the other rules.
if (other == Caption && (structureCategory == StructureTypeCategory.IllustrationElements || this == Table || this == L))
return true;
// Grouping elements have no category limit on their children.
if (structureCategory == StructureTypeCategory.GroupingElements) { }
else if (structureCategory == StructureTypeCategory.BLSEs)
{
// Block-level elements may hold block-level, inline and illustration elements, but no grouping
// elements.
if (other.structureCategory == StructureTypeCategory.GroupingElements)
return false;
}
else if (structureCategory == StructureTypeCategory.ILSEs)
{
// Inline elements may hold only inline and illustration elements.
if (other.structureCategory == StructureTypeCategory.GroupingElements || other.structureCategory == StructureTypeCategory.BLSEs)
return false;
}
else if (structureCategory == StructureTypeCategory.IllustrationElements)
{
// Illustration elements may hold only other illustration elements.
if (other.structureCategory != StructureTypeCategory.IllustrationElements)
return false;
}
// restricted
if (this == L)
{
// A list may hold only list items.
if (other != LI)
return false;
}
if (this == LI)
{
// A list item may hold only a label, a body or a link.
if (other != Lbl && other != LBody && other != Link)
return false;
}
if (this == TOC)
{
// A TOC may hold only TOCI items.
if (other != TOCI)
return false;
}
if (this == TOCI)
{
// A TOCI may not hold a TOC or TOCI directly. Nested tables of contents therefore cannot sit under
// an item.
if (other == TOC || other == TOCI)
return false;
}
// A TOC is allowed only directly under Document. This applies even to other grouping elements.
if (this != Document && other == TOC)
{
return false;
}
if (this == Table)
{
// Tables accept only row groups or rows.
res = other == THead || other == TBody || other == TFoot || other == TR;
if (!res)
return false;
}
if (this == THead || this == TBody || this == TFoot)
{
// Row groups accept only rows.
res = other == TR;
if (!res)
return false;
}
if (this == TR)
{
// Rows accept only header or data cells.
res = other == TH || other == TD;
if (!res)
return false;
}
if (other == Caption)
{
if (structureCategory == StructureTypeCategory.IllustrationElements || this == Table || this == L) { res = true; }
}
return res;
}
}
}
