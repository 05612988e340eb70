/*
 * Converts between the equation node model and text. Small parse and print pairs map enum values
 * to and from short attribute strings, and static tables map symbols and command names to the text
 * that goes into nodes. BuildEquationFromText turns a linear, command-style formula string into a
 * tree of equation nodes in two passes. ParseTokens first scans the text recursively into a
 * TokenNode tree, steered by the separator, prefix, postfix and flags on each node. BuildNode then
 * walks that tree, picks an equation node type for each group, and sends every leaf through
 * ResolveSymbol. The only shared state is the set of tables, which the static constructor fills
 * once before any member runs.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using Aspose.Cells.Drawing.Equations;

/// <summary>
/// Every member is static, so each call works only on its arguments and the shared tables below;
/// there is no per-instance state to set up or reset.
/// </summary>
internal sealed class EquationFormulaConverter
{
	/// <summary>
	/// Keyed by boxed char, not string, so only a char lookup such as the s[0] in
	/// SubstituteFirstCharacter can match; a Hashtable never treats a string key as equal to a char
	/// key. Its values reappear as keys of the string-keyed tables and as the command names
	/// BuildNode compares against; for example, the value for '∰' is the first name in BuildNode's
	/// n-ary list.
	/// </summary>
	internal static readonly Hashtable CharacterSubstitutions = new Hashtable();
	/// <summary>
	/// String-keyed, and most keys are values of CharacterSubstitutions, so a raw symbol resolves
	/// in two steps. For example, '∀' gives entry -301378101, and here that entry maps to
	/// -301421560, which is also what CharacterCodeMap holds for '∀'. ResolveSymbol consults this
	/// table last, after every other string table.
	/// </summary>
	internal static readonly Hashtable GroupCharacterMap = new Hashtable();
	/// <summary>
	/// Keyed by boxed char like CharacterSubstitutions, and many characters share one value: '-',
	/// '−' and '̅' all map to entry -301378435, and '←' and '⃖' both map to -301423627.
	/// </summary>
	internal static readonly Hashtable CharacterCodeMap = new Hashtable();
	/// <summary>
	/// Maps n-ary command entries to the text stored in NaryEquationNode.NaryOperator. Each value
	/// equals the CharacterCodeMap value of the same symbol; for example, '∑' has the substitution
	/// entry -301378237, which maps here to -301421121, just as CharacterCodeMap['∑'] does. Having
	/// a key here is enough for IsKnownSymbol to return true.
	/// </summary>
	internal static readonly Hashtable NaryOperatorMap = new Hashtable();
	/// <summary>
	/// Names that print as function names. ResolveSymbol checks this table first, IsKnownSymbol
	/// accepts its keys, and BuildNode's superscript branch builds a FunctionEquation when the base
	/// text is one of its keys. Several keys share a value, so different commands can print the
	/// same name.
	/// </summary>
	internal static readonly Hashtable FunctionNameSet = new Hashtable();
	/// <summary>
	/// Command entries that BuildNode gives their own layouts: the three fraction names, the
	/// radical, the two limit or arrow names, the pass-through name and -301417478 with its
	/// separate name argument. ResolveSymbol checks this table second, and IsKnownSymbol also
	/// accepts its keys.
	/// </summary>
	internal static readonly Hashtable ExtraFunctionNameSet = new Hashtable();
	/// <summary>
	/// Maps accent and over/under-mark commands to the character stored in AccentCharacter or
	/// GroupChr. BuildNode reads it with ToString() and no null check, so every name BuildNode
	/// sends here must be a key; each name listed in those BuildNode branches is one.
	/// </summary>
	internal static readonly Hashtable AccentCharacterMap = new Hashtable();
	/// <summary>
	/// Commands built with a script under or beside the name. BuildNode treats any key here as a
	/// function name inside command groups, and tests seven of them by name for the subscript and
	/// lower-limit function layouts.
	/// </summary>
	internal static readonly Hashtable PrefixCommandMap = new Hashtable();
	/// <summary>
	/// ResolveSymbol reads its values, and the '^' case of ParseTokens uses its keys to keep a
	/// preceding node from being wrapped as a superscript base. Some entries, such as -301418063,
	/// map to themselves, so resolving them leaves the text as it was.
	/// </summary>
	internal static readonly Hashtable SpacingCommandMap = new Hashtable();
	/// <summary>
	/// Its four keys are the CharacterSubstitutions entries for '⟨', '⌊', '⌈' and '⟦'. When one
	/// follows the stretchy marker, ParseTokens opens a delimiter group whose prefix is the mapped
	/// value, so this table is the opening side of the bracket pairs.
	/// </summary>
	internal static readonly Hashtable SuperscriptOperatorMap = new Hashtable();
	/// <summary>
	/// The closing side of the bracket pairs, keyed by the entries for '⟩', '⌋', '⌉' and '⟧'.
	/// Inside a repeated group, a matching command token appends its value to the group's postfix
	/// and ends the group.
	/// </summary>
	internal static readonly Hashtable LimitOperatorMap = new Hashtable();

	/// <summary>
	/// Runs once, before first use of the class. Assigning through the Hashtable indexer replaces
	/// an existing key instead of throwing, so if a key were written twice, the later line would
	/// win silently.
	/// </summary>
	static EquationFormulaConverter()
	{
		// The entry stored for each raw character here is reused below as a key: the entry for '∀'
		// is a GroupCharacterMap key, which links the raw character to its resolved text.
		CharacterSubstitutions['∀'] = StringTable.GetString(-301378101);
		CharacterSubstitutions['∁'] = StringTable.GetString(-301378107);
		CharacterSubstitutions['∃'] = StringTable.GetString(-301378261);
		CharacterSubstitutions['∅'] = StringTable.GetString(-301378267);
		CharacterSubstitutions['∆'] = StringTable.GetString(-301378293);
		CharacterSubstitutions['▿'] = StringTable.GetString(-301378181);
		CharacterSubstitutions['∈'] = StringTable.GetString(-301378193);
		CharacterSubstitutions['∏'] = StringTable.GetString(-301378203);
		CharacterSubstitutions['∐'] = StringTable.GetString(-301378223);
		CharacterSubstitutions['∑'] = StringTable.GetString(-301378237);
		CharacterSubstitutions['∧'] = StringTable.GetString(-301421896);
		CharacterSubstitutions['∨'] = StringTable.GetString(-301421909);
		CharacterSubstitutions['∩'] = StringTable.GetString(-301421920);
		CharacterSubstitutions['∪'] = StringTable.GetString(-301421923);
		CharacterSubstitutions['∫'] = StringTable.GetString(-301421942);
		CharacterSubstitutions['∬'] = StringTable.GetString(-301421945);
		CharacterSubstitutions['∭'] = StringTable.GetString(-301421837);
		CharacterSubstitutions['∮'] = StringTable.GetString(-301421842);
		CharacterSubstitutions['∯'] = StringTable.GetString(-301421862);
		CharacterSubstitutions['∰'] = StringTable.GetString(-301421867);
		CharacterSubstitutions['∱'] = StringTable.GetString(-301421881);
		CharacterSubstitutions['∲'] = StringTable.GetString(-301422039);
		CharacterSubstitutions['∳'] = StringTable.GetString(-301422061);
		CharacterSubstitutions['⋀'] = StringTable.GetString(-301422075);
		CharacterSubstitutions['⋁'] = StringTable.GetString(-301421963);
		CharacterSubstitutions['⋂'] = StringTable.GetString(-301421977);
		CharacterSubstitutions['⋃'] = StringTable.GetString(-301421999);
		CharacterSubstitutions['⨁'] = StringTable.GetString(-301422013);
		CharacterSubstitutions['⨂'] = StringTable.GetString(-301421634);
		CharacterSubstitutions['⨀'] = StringTable.GetString(-301421656);
		CharacterSubstitutions['⨄'] = StringTable.GetString(-301421660);
		CharacterSubstitutions['⟨'] = StringTable.GetString(-301421673);
		CharacterSubstitutions['⟩'] = StringTable.GetString(-301421695);
		CharacterSubstitutions['⌊'] = StringTable.GetString(-301421581);
		CharacterSubstitutions['⌋'] = StringTable.GetString(-301421587);
		CharacterSubstitutions['⌈'] = StringTable.GetString(-301421601);
		CharacterSubstitutions['⌉'] = StringTable.GetString(-301421622);
		// ASCII characters that have their own meaning in the parser ('|', '#', braces, '%', '&',
		// '_', '\\') get entries here too, so SubstituteFirstCharacter can replace a literal one.
		CharacterSubstitutions['|'] = StringTable.GetString(-301421627);
		CharacterSubstitutions['‖'] = StringTable.GetString(-301421775);
		CharacterSubstitutions['⟦'] = StringTable.GetString(-301421779);
		CharacterSubstitutions['⟧'] = StringTable.GetString(-301421796);
		CharacterSubstitutions['#'] = StringTable.GetString(-301421821);
		CharacterSubstitutions['}'] = StringTable.GetString(-301421702);
		CharacterSubstitutions['{'] = StringTable.GetString(-301421711);
		CharacterSubstitutions['%'] = StringTable.GetString(-301421720);
		CharacterSubstitutions['&'] = StringTable.GetString(-301421721);
		CharacterSubstitutions['_'] = StringTable.GetString(-301421730);
		CharacterSubstitutions['\\'] = StringTable.GetString(-301421739);
		CharacterSubstitutions['…'] = StringTable.GetString(-301421756);
		CharacterSubstitutions['⋯'] = StringTable.GetString(-301422409);
		CharacterSubstitutions['∂'] = StringTable.GetString(-301422430);
		CharacterSubstitutions['ð'] = StringTable.GetString(-301422445);
		CharacterSubstitutions['∇'] = StringTable.GetString(-301422456);
		CharacterSubstitutions['∘'] = StringTable.GetString(-301422341);
		// Combining marks are single UTF-16 characters, so they work as char keys.
		// ParseCombiningCharacter and CombiningCharacterToText cover the same set of marks.
		CharacterSubstitutions['̇'] = StringTable.GetString(-301422345);
		CharacterSubstitutions['̈'] = StringTable.GetString(-301422356);
		CharacterSubstitutions['⃛'] = StringTable.GetString(-301422376);
		CharacterSubstitutions['̂'] = StringTable.GetString(-301422389);
		CharacterSubstitutions['̌'] = StringTable.GetString(-301422396);
		CharacterSubstitutions['́'] = StringTable.GetString(-301422537);
		CharacterSubstitutions['̀'] = StringTable.GetString(-301422558);
		CharacterSubstitutions['̆'] = StringTable.GetString(-301422563);
		CharacterSubstitutions['̃'] = StringTable.GetString(-301422584);
		CharacterSubstitutions['̅'] = StringTable.GetString(-301422469);
		CharacterSubstitutions['̿'] = StringTable.GetString(-301422480);
		CharacterSubstitutions['⏞'] = StringTable.GetString(-301422496);
		CharacterSubstitutions['⏟'] = StringTable.GetString(-301422505);
		CharacterSubstitutions['⃖'] = StringTable.GetString(-301422523);
		CharacterSubstitutions['⃗'] = StringTable.GetString(-301422168);
		CharacterSubstitutions['⃡'] = StringTable.GetString(-301422190);
		CharacterSubstitutions['⃐'] = StringTable.GetString(-301422088);
		CharacterSubstitutions['⃑'] = StringTable.GetString(-301422111);
		CharacterSubstitutions['←'] = StringTable.GetString(-301422135);
		CharacterSubstitutions['→'] = StringTable.GetString(-301422280);
		CharacterSubstitutions['⇐'] = StringTable.GetString(-301422290);
		CharacterSubstitutions['⇒'] = StringTable.GetString(-301422307);
		CharacterSubstitutions['↔'] = StringTable.GetString(-301422333);
		CharacterSubstitutions['⇔'] = StringTable.GetString(-301422219);
		CharacterSubstitutions['∞'] = StringTable.GetString(-301422241);
		CharacterSubstitutions['α'] = StringTable.GetString(-301422263);
		CharacterSubstitutions['β'] = StringTable.GetString(-301422268);
		CharacterSubstitutions['γ'] = StringTable.GetString(-301420880);
		CharacterSubstitutions['δ'] = StringTable.GetString(-301420893);
		CharacterSubstitutions['ϵ'] = StringTable.GetString(-301420898);
		CharacterSubstitutions['ζ'] = StringTable.GetString(-301420913);
		CharacterSubstitutions['η'] = StringTable.GetString(-301420805);
		CharacterSubstitutions['θ'] = StringTable.GetString(-301420816);
		CharacterSubstitutions['ι'] = StringTable.GetString(-301420829);
		CharacterSubstitutions['κ'] = StringTable.GetString(-301420833);
		CharacterSubstitutions['λ'] = StringTable.GetString(-301420854);
		CharacterSubstitutions['μ'] = StringTable.GetString(-301420860);
		CharacterSubstitutions['ν'] = StringTable.GetString(-301421006);
		CharacterSubstitutions['ξ'] = StringTable.GetString(-301421016);
		CharacterSubstitutions['π'] = StringTable.GetString(-301421018);
		CharacterSubstitutions['ρ'] = StringTable.GetString(-301421028);
		CharacterSubstitutions['σ'] = StringTable.GetString(-301421047);
		CharacterSubstitutions['τ'] = StringTable.GetString(-301421052);
		CharacterSubstitutions['υ'] = StringTable.GetString(-301420943);
		CharacterSubstitutions['ϕ'] = StringTable.GetString(-301420958);
		CharacterSubstitutions['χ'] = StringTable.GetString(-301420961);
		CharacterSubstitutions['ψ'] = StringTable.GetString(-301420972);
		CharacterSubstitutions['ω'] = StringTable.GetString(-301420991);
		CharacterSubstitutions['ϝ'] = StringTable.GetString(-301420612);
		CharacterSubstitutions['ε'] = StringTable.GetString(-301420627);
		CharacterSubstitutions['ϑ'] = StringTable.GetString(-301420653);
		CharacterSubstitutions['ϖ'] = StringTable.GetString(-301420669);
		CharacterSubstitutions['ϱ'] = StringTable.GetString(-301420546);
		CharacterSubstitutions['ς'] = StringTable.GetString(-301420568);
		CharacterSubstitutions['φ'] = StringTable.GetString(-301420584);
		CharacterSubstitutions['Γ'] = StringTable.GetString(-301420598);
		CharacterSubstitutions['Δ'] = StringTable.GetString(-301420603);
		CharacterSubstitutions['Θ'] = StringTable.GetString(-301420752);
		CharacterSubstitutions['Λ'] = StringTable.GetString(-301420765);
		CharacterSubstitutions['Ξ'] = StringTable.GetString(-301420771);
		CharacterSubstitutions['Π'] = StringTable.GetString(-301420789);
		CharacterSubstitutions['Σ'] = StringTable.GetString(-301420799);
		CharacterSubstitutions['Υ'] = StringTable.GetString(-301420676);
		CharacterSubstitutions['Φ'] = StringTable.GetString(-301420691);
		CharacterSubstitutions['Ψ'] = StringTable.GetString(-301420710);
		CharacterSubstitutions['Ω'] = StringTable.GetString(-301420713);
		CharacterSubstitutions['ℏ'] = StringTable.GetString(-301420734);
		CharacterSubstitutions['ı'] = StringTable.GetString(-301421378);
		CharacterSubstitutions['ȷ'] = StringTable.GetString(-301421399);
		CharacterSubstitutions['ℓ'] = StringTable.GetString(-301421404);
		CharacterSubstitutions['ℜ'] = StringTable.GetString(-301421423);
		CharacterSubstitutions['ℑ'] = StringTable.GetString(-301421425);
		CharacterSubstitutions['ℵ'] = StringTable.GetString(-301421435);
		CharacterSubstitutions['ℶ'] = StringTable.GetString(-301421328);
		CharacterSubstitutions['ℷ'] = StringTable.GetString(-301421332);
		CharacterSubstitutions['ℸ'] = StringTable.GetString(-301421345);
		CharacterSubstitutions['℘'] = StringTable.GetString(-301421367);
		CharacterSubstitutions['℧'] = StringTable.GetString(-301421369);
		CharacterSubstitutions['϶'] = StringTable.GetString(-301421508);
		CharacterSubstitutions['Ⓢ'] = StringTable.GetString(-301421535);
		CharacterSubstitutions['§'] = StringTable.GetString(-301421551);

		// Following the chain from CharacterSubstitutions: the key here is the entry for '∀', and
		// its value -301421560 matches CharacterCodeMap['∀'] and MathOperatorToText(ForAll).
		GroupCharacterMap[StringTable.GetString(-301378101)] = StringTable.GetString(-301421560);
		GroupCharacterMap[StringTable.GetString(-301378107)] = StringTable.GetString(-301421561);
		GroupCharacterMap[StringTable.GetString(-301378261)] = StringTable.GetString(-301421442);
		GroupCharacterMap[StringTable.GetString(-301378267)] = StringTable.GetString(-301421451);
		GroupCharacterMap[StringTable.GetString(-301378293)] = StringTable.GetString(-301421460);
		GroupCharacterMap[StringTable.GetString(-301378181)] = StringTable.GetString(-301421477);
		GroupCharacterMap[StringTable.GetString(-301378193)] = StringTable.GetString(-301421486);
		GroupCharacterMap[StringTable.GetString(-301378203)] = StringTable.GetString(-301421495);
		GroupCharacterMap[StringTable.GetString(-301378223)] = StringTable.GetString(-301421504);
		GroupCharacterMap[StringTable.GetString(-301378237)] = StringTable.GetString(-301421121);
		GroupCharacterMap[StringTable.GetString(-301421896)] = StringTable.GetString(-301421130);
		GroupCharacterMap[StringTable.GetString(-301421909)] = StringTable.GetString(-301421139);
		GroupCharacterMap[StringTable.GetString(-301421920)] = StringTable.GetString(-301421148);
		GroupCharacterMap[StringTable.GetString(-301421923)] = StringTable.GetString(-301421165);
		GroupCharacterMap[StringTable.GetString(-301421942)] = StringTable.GetString(-301421174);
		GroupCharacterMap[StringTable.GetString(-301421945)] = StringTable.GetString(-301421183);
		GroupCharacterMap[StringTable.GetString(-301421837)] = StringTable.GetString(-301421064);
		GroupCharacterMap[StringTable.GetString(-301421842)] = StringTable.GetString(-301421065);
		GroupCharacterMap[StringTable.GetString(-301421862)] = StringTable.GetString(-301421074);
		GroupCharacterMap[StringTable.GetString(-301421867)] = StringTable.GetString(-301421083);
		GroupCharacterMap[StringTable.GetString(-301421881)] = StringTable.GetString(-301421092);
		GroupCharacterMap[StringTable.GetString(-301422039)] = StringTable.GetString(-301421109);
		GroupCharacterMap[StringTable.GetString(-301422061)] = StringTable.GetString(-301421118);
		GroupCharacterMap[StringTable.GetString(-301422075)] = StringTable.GetString(-301421255);
		GroupCharacterMap[StringTable.GetString(-301421963)] = StringTable.GetString(-301421264);
		GroupCharacterMap[StringTable.GetString(-301421977)] = StringTable.GetString(-301421265);
		GroupCharacterMap[StringTable.GetString(-301421999)] = StringTable.GetString(-301421274);
		GroupCharacterMap[StringTable.GetString(-301422013)] = StringTable.GetString(-301421283);
		GroupCharacterMap[StringTable.GetString(-301421634)] = StringTable.GetString(-301421292);
		GroupCharacterMap[StringTable.GetString(-301421656)] = StringTable.GetString(-301421309);
		GroupCharacterMap[StringTable.GetString(-301421660)] = StringTable.GetString(-301421190);
		GroupCharacterMap[StringTable.GetString(-301421673)] = StringTable.GetString(-301421199);
		GroupCharacterMap[StringTable.GetString(-301421695)] = StringTable.GetString(-301421208);
		GroupCharacterMap[StringTable.GetString(-301421581)] = StringTable.GetString(-301421209);
		GroupCharacterMap[StringTable.GetString(-301421587)] = StringTable.GetString(-301421218);
		GroupCharacterMap[StringTable.GetString(-301421601)] = StringTable.GetString(-301421227);
		GroupCharacterMap[StringTable.GetString(-301421622)] = StringTable.GetString(-301421236);
		GroupCharacterMap[StringTable.GetString(-301421627)] = StringTable.GetString(-301367945);
		GroupCharacterMap[StringTable.GetString(-301421775)] = StringTable.GetString(-301423941);
		GroupCharacterMap[StringTable.GetString(-301421779)] = StringTable.GetString(-301423950);
		GroupCharacterMap[StringTable.GetString(-301421796)] = StringTable.GetString(-301423959);
		GroupCharacterMap[StringTable.GetString(-301421821)] = StringTable.GetString(-301351107);
		GroupCharacterMap[StringTable.GetString(-301421702)] = StringTable.GetString(-301353898);
		GroupCharacterMap[StringTable.GetString(-301421711)] = StringTable.GetString(-301353930);
		GroupCharacterMap[StringTable.GetString(-301421720)] = StringTable.GetString(-301423968);
		GroupCharacterMap[StringTable.GetString(-301421721)] = StringTable.GetString(-301358165);
		GroupCharacterMap[StringTable.GetString(-301421730)] = StringTable.GetString(-301353922);
		GroupCharacterMap[StringTable.GetString(-301421739)] = StringTable.GetString(-301423976);
		GroupCharacterMap[StringTable.GetString(-301421756)] = StringTable.GetString(-301423984);
		GroupCharacterMap[StringTable.GetString(-301422409)] = StringTable.GetString(-301423985);
		// Not every key comes from CharacterSubstitutions. -301423994, -301424075, -301424012,
		// -301424040, -301424052, -301423684 and -301423680 appear only as map keys, and the space
		// case of ParseTokens also compares tokens with -301423994.
		GroupCharacterMap[StringTable.GetString(-301423994)] = StringTable.GetString(-301423876);
		GroupCharacterMap[StringTable.GetString(-301422430)] = StringTable.GetString(-301423893);
		GroupCharacterMap[StringTable.GetString(-301422445)] = StringTable.GetString(-301423902);
		GroupCharacterMap[StringTable.GetString(-301422456)] = StringTable.GetString(-301423910);
		GroupCharacterMap[StringTable.GetString(-301422341)] = StringTable.GetString(-301423919);
		GroupCharacterMap[StringTable.GetString(-301422345)] = StringTable.GetString(-301423928);
		GroupCharacterMap[StringTable.GetString(-301422356)] = StringTable.GetString(-301423929);
		GroupCharacterMap[StringTable.GetString(-301422376)] = StringTable.GetString(-301424066);
		GroupCharacterMap[StringTable.GetString(-301424075)] = StringTable.GetString(-301378399);
		GroupCharacterMap[StringTable.GetString(-301422396)] = StringTable.GetString(-301424094);
		GroupCharacterMap[StringTable.GetString(-301422537)] = StringTable.GetString(-301424103);
		GroupCharacterMap[StringTable.GetString(-301422558)] = StringTable.GetString(-301424112);
		GroupCharacterMap[StringTable.GetString(-301422563)] = StringTable.GetString(-301424113);
		GroupCharacterMap[StringTable.GetString(-301422584)] = StringTable.GetString(-301424122);
		GroupCharacterMap[StringTable.GetString(-301422469)] = StringTable.GetString(-301424003);
		GroupCharacterMap[StringTable.GetString(-301424012)] = StringTable.GetString(-301424031);
		GroupCharacterMap[StringTable.GetString(-301424040)] = StringTable.GetString(-301424043);
		// -301422389 is also an AccentCharacterMap key with the same value, -301378399, so
		// ResolveSymbol gives the same text whichever table it reaches first.
		GroupCharacterMap[StringTable.GetString(-301422389)] = StringTable.GetString(-301378399);
		GroupCharacterMap[StringTable.GetString(-301424052)] = StringTable.GetString(-301424003);
		GroupCharacterMap[StringTable.GetString(-301423684)] = StringTable.GetString(-301378408);
		GroupCharacterMap[StringTable.GetString(-301422480)] = StringTable.GetString(-301378408);
		GroupCharacterMap[StringTable.GetString(-301422496)] = StringTable.GetString(-301423709);
		GroupCharacterMap[StringTable.GetString(-301422505)] = StringTable.GetString(-301423718);
		GroupCharacterMap[StringTable.GetString(-301422523)] = StringTable.GetString(-301423727);
		GroupCharacterMap[StringTable.GetString(-301422168)] = StringTable.GetString(-301424031);
		GroupCharacterMap[StringTable.GetString(-301422190)] = StringTable.GetString(-301423736);
		GroupCharacterMap[StringTable.GetString(-301422088)] = StringTable.GetString(-301423737);
		GroupCharacterMap[StringTable.GetString(-301422111)] = StringTable.GetString(-301423618);
		GroupCharacterMap[StringTable.GetString(-301422135)] = StringTable.GetString(-301423627);
		GroupCharacterMap[StringTable.GetString(-301422280)] = StringTable.GetString(-301423876);
		GroupCharacterMap[StringTable.GetString(-301422290)] = StringTable.GetString(-301423636);
		GroupCharacterMap[StringTable.GetString(-301422307)] = StringTable.GetString(-301423653);
		GroupCharacterMap[StringTable.GetString(-301422333)] = StringTable.GetString(-301423662);
		GroupCharacterMap[StringTable.GetString(-301422219)] = StringTable.GetString(-301423671);
		GroupCharacterMap[StringTable.GetString(-301423680)] = StringTable.GetString(-301423821);
		GroupCharacterMap[StringTable.GetString(-301422263)] = StringTable.GetString(-301423830);
		GroupCharacterMap[StringTable.GetString(-301422268)] = StringTable.GetString(-301423839);
		GroupCharacterMap[StringTable.GetString(-301420880)] = StringTable.GetString(-301423848);
		GroupCharacterMap[StringTable.GetString(-301420893)] = StringTable.GetString(-301423849);
		GroupCharacterMap[StringTable.GetString(-301420898)] = StringTable.GetString(-301423858);
		GroupCharacterMap[StringTable.GetString(-301420913)] = StringTable.GetString(-301423867);
		GroupCharacterMap[StringTable.GetString(-301420805)] = StringTable.GetString(-301423748);
		GroupCharacterMap[StringTable.GetString(-301420816)] = StringTable.GetString(-301423765);
		GroupCharacterMap[StringTable.GetString(-301420829)] = StringTable.GetString(-301423774);
		GroupCharacterMap[StringTable.GetString(-301420833)] = StringTable.GetString(-301423783);
		GroupCharacterMap[StringTable.GetString(-301420854)] = StringTable.GetString(-301423792);
		GroupCharacterMap[StringTable.GetString(-301420860)] = StringTable.GetString(-301423793);
		GroupCharacterMap[StringTable.GetString(-301421006)] = StringTable.GetString(-301423802);
		GroupCharacterMap[StringTable.GetString(-301421016)] = StringTable.GetString(-301424451);
		GroupCharacterMap[StringTable.GetString(-301421018)] = StringTable.GetString(-301424460);
		GroupCharacterMap[StringTable.GetString(-301421028)] = StringTable.GetString(-301424477);
		GroupCharacterMap[StringTable.GetString(-301421047)] = StringTable.GetString(-301424486);
		GroupCharacterMap[StringTable.GetString(-301421052)] = StringTable.GetString(-301424495);
		GroupCharacterMap[StringTable.GetString(-301420943)] = StringTable.GetString(-301424504);
		GroupCharacterMap[StringTable.GetString(-301420958)] = StringTable.GetString(-301424505);
		GroupCharacterMap[StringTable.GetString(-301420961)] = StringTable.GetString(-301424386);
		GroupCharacterMap[StringTable.GetString(-301420972)] = StringTable.GetString(-301424395);
		GroupCharacterMap[StringTable.GetString(-301420991)] = StringTable.GetString(-301424404);
		GroupCharacterMap[StringTable.GetString(-301420612)] = StringTable.GetString(-301424421);
		GroupCharacterMap[StringTable.GetString(-301420627)] = StringTable.GetString(-301424430);
		GroupCharacterMap[StringTable.GetString(-301420653)] = StringTable.GetString(-301424439);
		GroupCharacterMap[StringTable.GetString(-301420669)] = StringTable.GetString(-301424448);
		GroupCharacterMap[StringTable.GetString(-301420546)] = StringTable.GetString(-301424577);
		GroupCharacterMap[StringTable.GetString(-301420568)] = StringTable.GetString(-301424586);
		GroupCharacterMap[StringTable.GetString(-301420584)] = StringTable.GetString(-301424595);
		GroupCharacterMap[StringTable.GetString(-301420598)] = StringTable.GetString(-301424604);
		GroupCharacterMap[StringTable.GetString(-301420603)] = StringTable.GetString(-301424621);
		GroupCharacterMap[StringTable.GetString(-301420752)] = StringTable.GetString(-301424630);
		GroupCharacterMap[StringTable.GetString(-301420765)] = StringTable.GetString(-301424639);
		GroupCharacterMap[StringTable.GetString(-301420771)] = StringTable.GetString(-301424520);
		GroupCharacterMap[StringTable.GetString(-301420789)] = StringTable.GetString(-301424521);
		GroupCharacterMap[StringTable.GetString(-301420799)] = StringTable.GetString(-301424530);
		GroupCharacterMap[StringTable.GetString(-301420676)] = StringTable.GetString(-301424539);
		GroupCharacterMap[StringTable.GetString(-301420691)] = StringTable.GetString(-301424548);
		GroupCharacterMap[StringTable.GetString(-301420710)] = StringTable.GetString(-301424565);
		GroupCharacterMap[StringTable.GetString(-301420713)] = StringTable.GetString(-301424574);
		GroupCharacterMap[StringTable.GetString(-301420734)] = StringTable.GetString(-301424199);
		GroupCharacterMap[StringTable.GetString(-301421378)] = StringTable.GetString(-301424208);
		GroupCharacterMap[StringTable.GetString(-301421399)] = StringTable.GetString(-301424209);
		GroupCharacterMap[StringTable.GetString(-301421404)] = StringTable.GetString(-301424218);
		GroupCharacterMap[StringTable.GetString(-301421423)] = StringTable.GetString(-301424227);
		GroupCharacterMap[StringTable.GetString(-301421425)] = StringTable.GetString(-301424236);
		GroupCharacterMap[StringTable.GetString(-301421435)] = StringTable.GetString(-301424253);
		GroupCharacterMap[StringTable.GetString(-301421328)] = StringTable.GetString(-301424134);
		GroupCharacterMap[StringTable.GetString(-301421332)] = StringTable.GetString(-301424143);
		GroupCharacterMap[StringTable.GetString(-301421345)] = StringTable.GetString(-301424152);
		GroupCharacterMap[StringTable.GetString(-301421367)] = StringTable.GetString(-301424153);
		GroupCharacterMap[StringTable.GetString(-301421369)] = StringTable.GetString(-301424162);
		GroupCharacterMap[StringTable.GetString(-301421508)] = StringTable.GetString(-301424171);
		GroupCharacterMap[StringTable.GetString(-301421535)] = StringTable.GetString(-301424180);
		GroupCharacterMap[StringTable.GetString(-301421551)] = StringTable.GetString(-301424325);

		// Char-keyed values that MathOperatorToText reuses: for each operator that
		// ParseMathOperator recognises, MathOperatorToText returns the value this table holds for
		// that operator's symbol.
		CharacterCodeMap['-'] = StringTable.GetString(-301378435);
		CharacterCodeMap['±'] = StringTable.GetString(-301424333);
		CharacterCodeMap['<'] = StringTable.GetString(-301382652);
		CharacterCodeMap['='] = StringTable.GetString(-301352423);
		CharacterCodeMap['>'] = StringTable.GetString(-301382549);
		CharacterCodeMap['×'] = StringTable.GetString(-301424341);
		CharacterCodeMap['÷'] = StringTable.GetString(-301424349);
		CharacterCodeMap['ı'] = StringTable.GetString(-301424208);
		CharacterCodeMap['ȷ'] = StringTable.GetString(-301424209);
		CharacterCodeMap['Δ'] = StringTable.GetString(-301423849);
		CharacterCodeMap['′'] = StringTable.GetString(-301424357);
		CharacterCodeMap['″'] = StringTable.GetString(-301424366);
		CharacterCodeMap['‴'] = StringTable.GetString(-301424375);
		CharacterCodeMap['∀'] = StringTable.GetString(-301421560);
		CharacterCodeMap['∁'] = StringTable.GetString(-301421561);
		CharacterCodeMap['∂'] = StringTable.GetString(-301423893);
		CharacterCodeMap['∃'] = StringTable.GetString(-301421442);
		CharacterCodeMap['∄'] = StringTable.GetString(-301424384);
		CharacterCodeMap['∅'] = StringTable.GetString(-301421451);
		CharacterCodeMap['∆'] = StringTable.GetString(-301421460);
		CharacterCodeMap['∇'] = StringTable.GetString(-301423910);
		CharacterCodeMap['∈'] = StringTable.GetString(-301421486);
		CharacterCodeMap['∉'] = StringTable.GetString(-301424257);
		CharacterCodeMap['∊'] = StringTable.GetString(-301424266);
		CharacterCodeMap['∋'] = StringTable.GetString(-301424275);
		CharacterCodeMap['∌'] = StringTable.GetString(-301424284);
		CharacterCodeMap['∍'] = StringTable.GetString(-301424301);
		CharacterCodeMap['∎'] = StringTable.GetString(-301424310);
		CharacterCodeMap['∏'] = StringTable.GetString(-301421495);
		CharacterCodeMap['∐'] = StringTable.GetString(-301421504);
		CharacterCodeMap['∑'] = StringTable.GetString(-301421121);
		// The ASCII hyphen and the Unicode minus sign share one entry, so both give the same
		// output text.
		CharacterCodeMap['−'] = StringTable.GetString(-301378435);
		CharacterCodeMap['∝'] = StringTable.GetString(-301424319);
		CharacterCodeMap['∧'] = StringTable.GetString(-301421130);
		CharacterCodeMap['∨'] = StringTable.GetString(-301421139);
		CharacterCodeMap['∩'] = StringTable.GetString(-301421148);
		CharacterCodeMap['∪'] = StringTable.GetString(-301421165);
		CharacterCodeMap['∫'] = StringTable.GetString(-301421174);
		CharacterCodeMap['∬'] = StringTable.GetString(-301421183);
		CharacterCodeMap['∭'] = StringTable.GetString(-301421064);
		CharacterCodeMap['⨌'] = StringTable.GetString(-301422920);
		CharacterCodeMap['∮'] = StringTable.GetString(-301421065);
		CharacterCodeMap['∯'] = StringTable.GetString(-301421074);
		CharacterCodeMap['∰'] = StringTable.GetString(-301421083);
		CharacterCodeMap['∱'] = StringTable.GetString(-301421092);
		CharacterCodeMap['∲'] = StringTable.GetString(-301421109);
		CharacterCodeMap['∳'] = StringTable.GetString(-301421118);
		CharacterCodeMap['≈'] = StringTable.GetString(-301422921);
		CharacterCodeMap['≠'] = StringTable.GetString(-301422930);
		CharacterCodeMap['≤'] = StringTable.GetString(-301422939);
		CharacterCodeMap['≥'] = StringTable.GetString(-301422948);
		CharacterCodeMap['⋀'] = StringTable.GetString(-301421255);
		CharacterCodeMap['⋁'] = StringTable.GetString(-301421264);
		CharacterCodeMap['⋂'] = StringTable.GetString(-301421265);
		CharacterCodeMap['⋃'] = StringTable.GetString(-301421274);
		CharacterCodeMap['⨁'] = StringTable.GetString(-301421283);
		CharacterCodeMap['⨂'] = StringTable.GetString(-301421292);
		CharacterCodeMap['⨀'] = StringTable.GetString(-301421309);
		CharacterCodeMap['⨄'] = StringTable.GetString(-301421190);
		CharacterCodeMap['⟨'] = StringTable.GetString(-301421199);
		CharacterCodeMap['⟩'] = StringTable.GetString(-301421208);
		CharacterCodeMap['⌊'] = StringTable.GetString(-301421209);
		CharacterCodeMap['⌋'] = StringTable.GetString(-301421218);
		CharacterCodeMap['⌈'] = StringTable.GetString(-301421227);
		CharacterCodeMap['⌉'] = StringTable.GetString(-301421236);
		CharacterCodeMap['|'] = StringTable.GetString(-301367945);
		CharacterCodeMap['‖'] = StringTable.GetString(-301423941);
		CharacterCodeMap['⟦'] = StringTable.GetString(-301423950);
		CharacterCodeMap['⟧'] = StringTable.GetString(-301423959);
		CharacterCodeMap['#'] = StringTable.GetString(-301351107);
		CharacterCodeMap['}'] = StringTable.GetString(-301353898);
		CharacterCodeMap['{'] = StringTable.GetString(-301353930);
		CharacterCodeMap['%'] = StringTable.GetString(-301423968);
		CharacterCodeMap['&'] = StringTable.GetString(-301358165);
		CharacterCodeMap['_'] = StringTable.GetString(-301353922);
		CharacterCodeMap['\\'] = StringTable.GetString(-301423976);
		CharacterCodeMap['̇'] = StringTable.GetString(-301423928);
		CharacterCodeMap['̈'] = StringTable.GetString(-301423929);
		CharacterCodeMap['⃛'] = StringTable.GetString(-301424066);
		CharacterCodeMap['̂'] = StringTable.GetString(-301378399);
		CharacterCodeMap['̌'] = StringTable.GetString(-301424094);
		CharacterCodeMap['́'] = StringTable.GetString(-301424103);
		CharacterCodeMap['̀'] = StringTable.GetString(-301424112);
		CharacterCodeMap['̆'] = StringTable.GetString(-301424113);
		CharacterCodeMap['̃'] = StringTable.GetString(-301424122);
		// '̅' and '̿' share the entries of '-' and '=' here, unlike the overline entries that
		// GroupCharacterMap and CombiningCharacterToText use for the same marks.
		CharacterCodeMap['̅'] = StringTable.GetString(-301378435);
		CharacterCodeMap['̿'] = StringTable.GetString(-301352423);
		CharacterCodeMap['⏞'] = StringTable.GetString(-301423709);
		CharacterCodeMap['⏟'] = StringTable.GetString(-301423718);
		CharacterCodeMap['⃖'] = StringTable.GetString(-301423627);
		CharacterCodeMap['⃗'] = StringTable.GetString(-301423876);
		CharacterCodeMap['⃡'] = StringTable.GetString(-301423662);
		CharacterCodeMap['⃐'] = StringTable.GetString(-301422965);
		CharacterCodeMap['⃑'] = StringTable.GetString(-301422974);
		CharacterCodeMap['←'] = StringTable.GetString(-301423627);
		CharacterCodeMap['→'] = StringTable.GetString(-301423876);
		CharacterCodeMap['⇐'] = StringTable.GetString(-301423636);
		CharacterCodeMap['⇒'] = StringTable.GetString(-301423653);
		CharacterCodeMap['↔'] = StringTable.GetString(-301423662);
		CharacterCodeMap['⇔'] = StringTable.GetString(-301423671);
		CharacterCodeMap['↦'] = StringTable.GetString(-301422855);
		CharacterCodeMap['↼'] = StringTable.GetString(-301422965);
		CharacterCodeMap['⇀'] = StringTable.GetString(-301422974);
		CharacterCodeMap['∞'] = StringTable.GetString(-301423821);
		CharacterCodeMap['…'] = StringTable.GetString(-301423984);
		CharacterCodeMap['⋮'] = StringTable.GetString(-301422864);
		CharacterCodeMap['⋯'] = StringTable.GetString(-301423985);
		CharacterCodeMap['⋰'] = StringTable.GetString(-301422865);
		CharacterCodeMap['⋱'] = StringTable.GetString(-301422874);
		CharacterCodeMap['⋅'] = StringTable.GetString(-301422883);
		CharacterCodeMap['⨯'] = StringTable.GetString(-301422892);
		CharacterCodeMap['∘'] = StringTable.GetString(-301423919);
		CharacterCodeMap['°'] = StringTable.GetString(-301422909);
		CharacterCodeMap['∠'] = StringTable.GetString(-301423045);
		CharacterCodeMap['∡'] = StringTable.GetString(-301423054);
		CharacterCodeMap['∟'] = StringTable.GetString(-301423063);
		CharacterCodeMap['⦜'] = StringTable.GetString(-301423072);
		CharacterCodeMap['⊿'] = StringTable.GetString(-301423073);
		CharacterCodeMap['○'] = StringTable.GetString(-301423082);
		CharacterCodeMap['△'] = StringTable.GetString(-301423091);
		CharacterCodeMap['□'] = StringTable.GetString(-301423100);
		CharacterCodeMap['▱'] = StringTable.GetString(-301422989);
		CharacterCodeMap['∥'] = StringTable.GetString(-301422998);
		CharacterCodeMap['∦'] = StringTable.GetString(-301423007);
		CharacterCodeMap['⊥'] = StringTable.GetString(-301423016);
		CharacterCodeMap['≅'] = StringTable.GetString(-301423017);
		CharacterCodeMap['¬'] = StringTable.GetString(-301423026);
		CharacterCodeMap['⊻'] = StringTable.GetString(-301423034);
		CharacterCodeMap['◻'] = StringTable.GetString(-301422659);
		CharacterCodeMap['◊'] = StringTable.GetString(-301422668);
		CharacterCodeMap['⊢'] = StringTable.GetString(-301422685);
		CharacterCodeMap['⊨'] = StringTable.GetString(-301422694);
		CharacterCodeMap['∴'] = StringTable.GetString(-301422703);
		CharacterCodeMap['⊆'] = StringTable.GetString(-301422712);
		CharacterCodeMap['⊈'] = StringTable.GetString(-301422713);
		CharacterCodeMap['⊂'] = StringTable.GetString(-301422594);
		CharacterCodeMap['⊄'] = StringTable.GetString(-301422603);
		CharacterCodeMap['⊇'] = StringTable.GetString(-301422612);
		CharacterCodeMap['⊉'] = StringTable.GetString(-301422629);
		CharacterCodeMap['⊃'] = StringTable.GetString(-301422638);
		CharacterCodeMap['⊅'] = StringTable.GetString(-301422647);
		CharacterCodeMap['∖'] = StringTable.GetString(-301422656);
		CharacterCodeMap['α'] = StringTable.GetString(-301423830);
		CharacterCodeMap['β'] = StringTable.GetString(-301423839);
		CharacterCodeMap['γ'] = StringTable.GetString(-301423848);
		CharacterCodeMap['δ'] = StringTable.GetString(-301423849);
		CharacterCodeMap['ϵ'] = StringTable.GetString(-301423858);
		CharacterCodeMap['ζ'] = StringTable.GetString(-301423867);
		CharacterCodeMap['η'] = StringTable.GetString(-301423748);
		CharacterCodeMap['θ'] = StringTable.GetString(-301423765);
		CharacterCodeMap['ι'] = StringTable.GetString(-301423774);
		CharacterCodeMap['κ'] = StringTable.GetString(-301423783);
		CharacterCodeMap['λ'] = StringTable.GetString(-301423792);
		CharacterCodeMap['μ'] = StringTable.GetString(-301423793);
		CharacterCodeMap['ν'] = StringTable.GetString(-301423802);
		CharacterCodeMap['ξ'] = StringTable.GetString(-301424451);
		CharacterCodeMap['π'] = StringTable.GetString(-301424460);
		CharacterCodeMap['ρ'] = StringTable.GetString(-301424477);
		CharacterCodeMap['σ'] = StringTable.GetString(-301424486);
		CharacterCodeMap['τ'] = StringTable.GetString(-301424495);
		CharacterCodeMap['υ'] = StringTable.GetString(-301424504);
		CharacterCodeMap['ϕ'] = StringTable.GetString(-301424505);
		CharacterCodeMap['χ'] = StringTable.GetString(-301424386);
		CharacterCodeMap['ψ'] = StringTable.GetString(-301424395);
		CharacterCodeMap['ω'] = StringTable.GetString(-301424404);
		CharacterCodeMap['ϝ'] = StringTable.GetString(-301424421);

		// Twenty operators. BuildNode's two n-ary branches test a fixed list of 17 names, and
		// every one is a key here.
		NaryOperatorMap[StringTable.GetString(-301378203)] = StringTable.GetString(-301421495);
		NaryOperatorMap[StringTable.GetString(-301378223)] = StringTable.GetString(-301421504);
		NaryOperatorMap[StringTable.GetString(-301378237)] = StringTable.GetString(-301421121);
		NaryOperatorMap[StringTable.GetString(-301421896)] = StringTable.GetString(-301421130);
		NaryOperatorMap[StringTable.GetString(-301421909)] = StringTable.GetString(-301421139);
		NaryOperatorMap[StringTable.GetString(-301421920)] = StringTable.GetString(-301421148);
		NaryOperatorMap[StringTable.GetString(-301421923)] = StringTable.GetString(-301421165);
		NaryOperatorMap[StringTable.GetString(-301421942)] = StringTable.GetString(-301421174);
		NaryOperatorMap[StringTable.GetString(-301421945)] = StringTable.GetString(-301421183);
		NaryOperatorMap[StringTable.GetString(-301421837)] = StringTable.GetString(-301421064);
		NaryOperatorMap[StringTable.GetString(-301421842)] = StringTable.GetString(-301421065);
		NaryOperatorMap[StringTable.GetString(-301421862)] = StringTable.GetString(-301421074);
		NaryOperatorMap[StringTable.GetString(-301421867)] = StringTable.GetString(-301421083);
		NaryOperatorMap[StringTable.GetString(-301421881)] = StringTable.GetString(-301421092);
		NaryOperatorMap[StringTable.GetString(-301422039)] = StringTable.GetString(-301421109);
		NaryOperatorMap[StringTable.GetString(-301422061)] = StringTable.GetString(-301421118);
		NaryOperatorMap[StringTable.GetString(-301422075)] = StringTable.GetString(-301421255);
		NaryOperatorMap[StringTable.GetString(-301421963)] = StringTable.GetString(-301421264);
		NaryOperatorMap[StringTable.GetString(-301421977)] = StringTable.GetString(-301421265);
		NaryOperatorMap[StringTable.GetString(-301421999)] = StringTable.GetString(-301421274);

		// Each key is a command name and each value is the name text ResolveSymbol returns for it.
		FunctionNameSet[StringTable.GetString(-301422785)] = StringTable.GetString(-301377538);
		FunctionNameSet[StringTable.GetString(-301422796)] = StringTable.GetString(-301377548);
		FunctionNameSet[StringTable.GetString(-301422815)] = StringTable.GetString(-301422818);
		FunctionNameSet[StringTable.GetString(-301422828)] = StringTable.GetString(-301377624);
		FunctionNameSet[StringTable.GetString(-301422847)] = StringTable.GetString(-301422722);
		FunctionNameSet[StringTable.GetString(-301422732)] = StringTable.GetString(-301422751);
		FunctionNameSet[StringTable.GetString(-301422753)] = StringTable.GetString(-301422775);
		FunctionNameSet[StringTable.GetString(-301422780)] = StringTable.GetString(-301423434);
		FunctionNameSet[StringTable.GetString(-301423455)] = StringTable.GetString(-301423469);
		FunctionNameSet[StringTable.GetString(-301423474)] = StringTable.GetString(-301423368);
		FunctionNameSet[StringTable.GetString(-301423381)] = StringTable.GetString(-301423387);
		FunctionNameSet[StringTable.GetString(-301423408)] = StringTable.GetString(-301423422);
		// These three keys reuse the values of -301423474, -301423381 and -301423408, so two
		// spellings print the same function name.
		FunctionNameSet[StringTable.GetString(-301423555)] = StringTable.GetString(-301423368);
		FunctionNameSet[StringTable.GetString(-301423591)] = StringTable.GetString(-301423387);
		FunctionNameSet[StringTable.GetString(-301423611)] = StringTable.GetString(-301423422);
		FunctionNameSet[StringTable.GetString(-301423519)] = StringTable.GetString(-301423523);
		FunctionNameSet[StringTable.GetString(-301423542)] = StringTable.GetString(-301423546);
		FunctionNameSet[StringTable.GetString(-301423181)] = StringTable.GetString(-301423185);
		FunctionNameSet[StringTable.GetString(-301423196)] = StringTable.GetString(-301423216);
		FunctionNameSet[StringTable.GetString(-301423219)] = StringTable.GetString(-301423125);
		FunctionNameSet[StringTable.GetString(-301423136)] = StringTable.GetString(-301423154);
		FunctionNameSet[StringTable.GetString(-301423301)] = StringTable.GetString(-301423325);
		FunctionNameSet[StringTable.GetString(-301423334)] = StringTable.GetString(-301423358);
		FunctionNameSet[StringTable.GetString(-301423239)] = StringTable.GetString(-301423263);
		FunctionNameSet[StringTable.GetString(-301423272)] = StringTable.GetString(-301423289);
		FunctionNameSet[StringTable.GetString(-301417795)] = StringTable.GetString(-301417830);
		FunctionNameSet[StringTable.GetString(-301417834)] = StringTable.GetString(-301417741);
		FunctionNameSet[StringTable.GetString(-301417745)] = StringTable.GetString(-301417772);
		FunctionNameSet[StringTable.GetString(-301417792)] = StringTable.GetString(-301423216);

		// These eight keys select the special layouts in BuildNode's command branch; see the field
		// comment.
		ExtraFunctionNameSet[StringTable.GetString(-301417938)] = StringTable.GetString(-301417958);
		ExtraFunctionNameSet[StringTable.GetString(-301417961)] = StringTable.GetString(-301417982);
		ExtraFunctionNameSet[StringTable.GetString(-301417858)] = StringTable.GetString(-301417879);
		ExtraFunctionNameSet[StringTable.GetString(-301417883)] = StringTable.GetString(-301377598);
		ExtraFunctionNameSet[StringTable.GetString(-301417903)] = StringTable.GetString(-301417918);
		ExtraFunctionNameSet[StringTable.GetString(-301417540)] = StringTable.GetString(-301417556);
		ExtraFunctionNameSet[StringTable.GetString(-301417571)] = StringTable.GetString(-301417585);
		ExtraFunctionNameSet[StringTable.GetString(-301417478)] = StringTable.GetString(-301417490);

		// Value for the accent and group-character branches in BuildNode; the value becomes the
		// character placed over or under the base.
		AccentCharacterMap[StringTable.GetString(-301422345)] = StringTable.GetString(-301423928);
		AccentCharacterMap[StringTable.GetString(-301422356)] = StringTable.GetString(-301423929);
		AccentCharacterMap[StringTable.GetString(-301422376)] = StringTable.GetString(-301424066);
		AccentCharacterMap[StringTable.GetString(-301424075)] = StringTable.GetString(-301378399);
		AccentCharacterMap[StringTable.GetString(-301422396)] = StringTable.GetString(-301424094);
		AccentCharacterMap[StringTable.GetString(-301422558)] = StringTable.GetString(-301424112);
		AccentCharacterMap[StringTable.GetString(-301422537)] = StringTable.GetString(-301424103);
		AccentCharacterMap[StringTable.GetString(-301422584)] = StringTable.GetString(-301424122);
		AccentCharacterMap[StringTable.GetString(-301422563)] = StringTable.GetString(-301424113);
		AccentCharacterMap[StringTable.GetString(-301422469)] = StringTable.GetString(-301424003);
		AccentCharacterMap[StringTable.GetString(-301424012)] = StringTable.GetString(-301424031);
		AccentCharacterMap[StringTable.GetString(-301424040)] = StringTable.GetString(-301424043);
		// -301417517 maps to -301424122, the same value as -301422584, so two command names give
		// one accent character.
		AccentCharacterMap[StringTable.GetString(-301417517)] = StringTable.GetString(-301424122);
		AccentCharacterMap[StringTable.GetString(-301422389)] = StringTable.GetString(-301378399);
		AccentCharacterMap[StringTable.GetString(-301422523)] = StringTable.GetString(-301423727);
		AccentCharacterMap[StringTable.GetString(-301422168)] = StringTable.GetString(-301424031);
		AccentCharacterMap[StringTable.GetString(-301417534)] = StringTable.GetString(-301423627);
		AccentCharacterMap[StringTable.GetString(-301417676)] = StringTable.GetString(-301423876);
		AccentCharacterMap[StringTable.GetString(-301424052)] = StringTable.GetString(-301424003);
		AccentCharacterMap[StringTable.GetString(-301423684)] = StringTable.GetString(-301378408);
		AccentCharacterMap[StringTable.GetString(-301422496)] = StringTable.GetString(-301423709);
		AccentCharacterMap[StringTable.GetString(-301422505)] = StringTable.GetString(-301423718);
		AccentCharacterMap[StringTable.GetString(-301417699)] = StringTable.GetString(-301417721);
		AccentCharacterMap[StringTable.GetString(-301422190)] = StringTable.GetString(-301423736);
		AccentCharacterMap[StringTable.GetString(-301417602)] = StringTable.GetString(-301423662);
		AccentCharacterMap[StringTable.GetString(-301417637)] = StringTable.GetString(-301423627);
		AccentCharacterMap[StringTable.GetString(-301417655)] = StringTable.GetString(-301423876);

		// Thirteen keys. BuildNode's function branch accepts any of them by ContainsKey, on top of
		// its explicit name list.
		PrefixCommandMap[StringTable.GetString(-301418306)] = StringTable.GetString(-301418325);
		PrefixCommandMap[StringTable.GetString(-301418335)] = StringTable.GetString(-301377626);
		PrefixCommandMap[StringTable.GetString(-301418338)] = StringTable.GetString(-301377636);
		PrefixCommandMap[StringTable.GetString(-301418357)] = StringTable.GetString(-301418368);
		PrefixCommandMap[StringTable.GetString(-301418242)] = StringTable.GetString(-301418252);
		PrefixCommandMap[StringTable.GetString(-301418269)] = StringTable.GetString(-301418279);
		PrefixCommandMap[StringTable.GetString(-301418288)] = StringTable.GetString(-301418291);
		PrefixCommandMap[StringTable.GetString(-301418437)] = StringTable.GetString(-301418448);
		PrefixCommandMap[StringTable.GetString(-301418450)] = StringTable.GetString(-301418469);
		PrefixCommandMap[StringTable.GetString(-301418479)] = StringTable.GetString(-301418493);
		PrefixCommandMap[StringTable.GetString(-301418370)] = StringTable.GetString(-301418392);
		PrefixCommandMap[StringTable.GetString(-301418405)] = StringTable.GetString(-301418416);
		PrefixCommandMap[StringTable.GetString(-301418418)] = StringTable.GetString(-301418053);

		// Self-mapping entries such as this one pass through ResolveSymbol unchanged but still
		// count as spacing keys for the '^' rule in ParseTokens.
		SpacingCommandMap[StringTable.GetString(-301418063)] = StringTable.GetString(-301418063);
		SpacingCommandMap[StringTable.GetString(-301378435)] = StringTable.GetString(-301418071);
		SpacingCommandMap[StringTable.GetString(-301418080)] = StringTable.GetString(-301424341);
		SpacingCommandMap[StringTable.GetString(-301418093)] = StringTable.GetString(-301424349);
		SpacingCommandMap[StringTable.GetString(-301418104)] = StringTable.GetString(-301424333);
		SpacingCommandMap[StringTable.GetString(-301418106)] = StringTable.GetString(-301417988);
		SpacingCommandMap[StringTable.GetString(-301418005)] = StringTable.GetString(-301422883);
		SpacingCommandMap[StringTable.GetString(-301418009)] = StringTable.GetString(-301418020);
		SpacingCommandMap[StringTable.GetString(-301418037)] = StringTable.GetString(-301418041);
		SpacingCommandMap[StringTable.GetString(-301418178)] = StringTable.GetString(-301418200);
		// -301422013 is also a GroupCharacterMap key, with value -301421283. ResolveSymbol checks
		// this table first, so it returns -301418201.
		SpacingCommandMap[StringTable.GetString(-301422013)] = StringTable.GetString(-301418201);
		SpacingCommandMap[StringTable.GetString(-301418210)] = StringTable.GetString(-301418232);
		SpacingCommandMap[StringTable.GetString(-301421634)] = StringTable.GetString(-301418233);
		SpacingCommandMap[StringTable.GetString(-301421656)] = StringTable.GetString(-301418114);
		SpacingCommandMap[StringTable.GetString(-301418123)] = StringTable.GetString(-301418137);
		SpacingCommandMap[StringTable.GetString(-301421660)] = StringTable.GetString(-301418146);
		SpacingCommandMap[StringTable.GetString(-301421923)] = StringTable.GetString(-301421165);
		SpacingCommandMap[StringTable.GetString(-301421920)] = StringTable.GetString(-301421148);
		SpacingCommandMap[StringTable.GetString(-301418155)] = StringTable.GetString(-301418176);
		SpacingCommandMap[StringTable.GetString(-301416769)] = StringTable.GetString(-301416790);
		SpacingCommandMap[StringTable.GetString(-301421909)] = StringTable.GetString(-301421139);
		SpacingCommandMap[StringTable.GetString(-301421896)] = StringTable.GetString(-301421130);
		SpacingCommandMap[StringTable.GetString(-301416799)] = StringTable.GetString(-301422656);
		SpacingCommandMap[StringTable.GetString(-301416815)] = StringTable.GetString(-301423082);
		SpacingCommandMap[StringTable.GetString(-301416830)] = StringTable.GetString(-301416717);
		SpacingCommandMap[StringTable.GetString(-301416726)] = StringTable.GetString(-301423091);
		SpacingCommandMap[StringTable.GetString(-301416739)] = StringTable.GetString(-301416762);
		SpacingCommandMap[StringTable.GetString(-301416899)] = StringTable.GetString(-301416918);
		SpacingCommandMap[StringTable.GetString(-301416927)] = StringTable.GetString(-301416930);
		SpacingCommandMap[StringTable.GetString(-301416939)] = StringTable.GetString(-301416960);
		SpacingCommandMap[StringTable.GetString(-301416833)] = StringTable.GetString(-301416854);
		SpacingCommandMap[StringTable.GetString(-301416863)] = StringTable.GetString(-301416865);
		SpacingCommandMap[StringTable.GetString(-301416874)] = StringTable.GetString(-301416895);
		SpacingCommandMap[StringTable.GetString(-301416520)] = StringTable.GetString(-301416534);
		SpacingCommandMap[StringTable.GetString(-301416543)] = StringTable.GetString(-301416558);
		SpacingCommandMap[StringTable.GetString(-301352423)] = StringTable.GetString(-301352423);
		SpacingCommandMap[StringTable.GetString(-301416567)] = StringTable.GetString(-301422930);
		SpacingCommandMap[StringTable.GetString(-301416569)] = StringTable.GetString(-301422930);
		SpacingCommandMap[StringTable.GetString(-301382652)] = StringTable.GetString(-301382652);
		SpacingCommandMap[StringTable.GetString(-301382549)] = StringTable.GetString(-301382549);
		SpacingCommandMap[StringTable.GetString(-301416452)] = StringTable.GetString(-301422939);
		SpacingCommandMap[StringTable.GetString(-301416470)] = StringTable.GetString(-301422939);
		SpacingCommandMap[StringTable.GetString(-301416473)] = StringTable.GetString(-301422948);
		SpacingCommandMap[StringTable.GetString(-301416483)] = StringTable.GetString(-301422948);
		SpacingCommandMap[StringTable.GetString(-301416502)] = StringTable.GetString(-301416512);
		SpacingCommandMap[StringTable.GetString(-301416641)] = StringTable.GetString(-301416651);
		SpacingCommandMap[StringTable.GetString(-301378193)] = StringTable.GetString(-301421486);
		SpacingCommandMap[StringTable.GetString(-301416660)] = StringTable.GetString(-301424275);
		SpacingCommandMap[StringTable.GetString(-301416678)] = StringTable.GetString(-301424257);
		SpacingCommandMap[StringTable.GetString(-301416683)] = StringTable.GetString(-301422594);
		SpacingCommandMap[StringTable.GetString(-301416697)] = StringTable.GetString(-301422638);
		SpacingCommandMap[StringTable.GetString(-301416591)] = StringTable.GetString(-301422712);
		SpacingCommandMap[StringTable.GetString(-301416607)] = StringTable.GetString(-301422612);
		SpacingCommandMap[StringTable.GetString(-301416623)] = StringTable.GetString(-301416640);
		SpacingCommandMap[StringTable.GetString(-301417281)] = StringTable.GetString(-301417298);
		SpacingCommandMap[StringTable.GetString(-301417307)] = StringTable.GetString(-301417328);
		SpacingCommandMap[StringTable.GetString(-301417329)] = StringTable.GetString(-301423017);
		SpacingCommandMap[StringTable.GetString(-301417221)] = StringTable.GetString(-301422921);
		SpacingCommandMap[StringTable.GetString(-301417227)] = StringTable.GetString(-301417246);
		SpacingCommandMap[StringTable.GetString(-301417255)] = StringTable.GetString(-301417260);
		SpacingCommandMap[StringTable.GetString(-301417277)] = StringTable.GetString(-301424319);
		SpacingCommandMap[StringTable.GetString(-301417411)] = StringTable.GetString(-301417432);

		// Each value equals the CharacterCodeMap value of the same opening bracket; for example,
		// -301421199 is CharacterCodeMap['⟨'].
		SuperscriptOperatorMap[StringTable.GetString(-301421673)] = StringTable.GetString(-301421199);
		SuperscriptOperatorMap[StringTable.GetString(-301421581)] = StringTable.GetString(-301421209);
		SuperscriptOperatorMap[StringTable.GetString(-301421601)] = StringTable.GetString(-301421227);
		SuperscriptOperatorMap[StringTable.GetString(-301421779)] = StringTable.GetString(-301423950);

		// Each value equals the CharacterCodeMap value of the matching closing bracket; for
		// example, -301421208 is CharacterCodeMap['⟩'].
		LimitOperatorMap[StringTable.GetString(-301421695)] = StringTable.GetString(-301421208);
		LimitOperatorMap[StringTable.GetString(-301421587)] = StringTable.GetString(-301421218);
		LimitOperatorMap[StringTable.GetString(-301421622)] = StringTable.GetString(-301421236);
		LimitOperatorMap[StringTable.GetString(-301421796)] = StringTable.GetString(-301423959);
	}

	/// <summary>
	/// Compares s with entry -301417433 ignoring case. That is the entry BoolToLowerText(true)
	/// returns, so that output reads back as true. string.Compare treats null as unequal to a
	/// non-null string, so null gives false.
	/// </summary>
	internal static bool IsTrueText(string s)
	{
		bool _sIsTF = false;
		if(string.Compare(s, StringTable.GetString(-301417433), true) == 0)
		{
			_sIsTF = true;
		}
		else
		{
			_sIsTF = false;
		}

		return _sIsTF;
	}

	/// <summary>
	/// Uses fixed literals rather than the string table, unlike BoolToLowerText.
	/// </summary>
	internal static string BoolToText(bool s)
	{
		if(s)
			return "true";
		else
			return "false";

	}

	/// <summary>
	/// The true entry is exactly what IsTrueText accepts, so the two form a round trip.
	/// </summary>
	internal static string BoolToLowerText(bool s)
	{
		if(s)
			return StringTable.GetString(-301417433);
		else
			return StringTable.GetString(-301417442);

	}

	/// <summary>
	/// Exact, case-sensitive match. null or any unknown value falls back to CenterGroup, which is
	/// also the default in HorizontalJustificationToText, so all four values round-trip.
	/// </summary>
	internal static EquationHorizontalJustificationType ParseHorizontalJustification(string s)
	{
		if(s == "center")
		{
			return EquationHorizontalJustificationType.Center;
		}
		else if(s == "centerGroup")
		{
			return EquationHorizontalJustificationType.CenterGroup;
		}
		else if(s == "left")
		{
			return EquationHorizontalJustificationType.Left;
		}
		else if(s == "right")
		{
			return EquationHorizontalJustificationType.Right;
		}
		else
			return EquationHorizontalJustificationType.CenterGroup;
	}

	/// <summary>
	/// Writes the same four strings ParseHorizontalJustification accepts; values outside the enum
	/// are written as "centerGroup".
	/// </summary>
	internal static string HorizontalJustificationToText(EquationHorizontalJustificationType s)
	{
		switch(s)
		{
			case EquationHorizontalJustificationType.Center:
				return "center";
			case EquationHorizontalJustificationType.CenterGroup:
				return "centerGroup";
			case EquationHorizontalJustificationType.Left:
				return "left";
			case EquationHorizontalJustificationType.Right:
				return "right";
			default:
				return "centerGroup";
		}
	}

	/// <summary>
	/// Only "bot" gives Bottom; "top", null and anything else give Top.
	/// </summary>
	internal static EquationVerticalJustificationType ParseVerticalJustification(string s)
	{
		if(s == "top")
		{
			return EquationVerticalJustificationType.Top;
		}
		else if(s == "bot")
		{
			return EquationVerticalJustificationType.Bottom;
		}
		else
			return EquationVerticalJustificationType.Top;
	}

	/// <summary>
	/// Top and Bottom give the strings ParseVerticalJustification accepts; any other value is
	/// written as "center".
	/// </summary>
	internal static string VerticalJustificationToText(EquationVerticalJustificationType s)
	{
		switch(s)
		{
			case EquationVerticalJustificationType.Top:
				return "top";
			case EquationVerticalJustificationType.Bottom:
				return "bot";
			default:
				return "center";
		}
	}

	/// <summary>
	/// Maps a node tag to EquationNodeType. It first switches on the length and one telling
	/// character, then compares the whole string, so only exact matches count. Examples: "oMath"
	/// has length 5 and starts with 'o', giving MathematicalEquation; "bar" has length 3 with 'r'
	/// at index 2, giving BarEquation.
	/// </summary>
	internal static EquationNodeType ParseNodeType(string prefix)
	{
		// A null tag skips all indexing and returns UnKnow.
		if(prefix != null )
		{
			switch(prefix.Length)
			{
				// Nine-character tags are told apart by their first character before the full
				// comparison.
				case 9:
					if(prefix[0] == 'o')
					{
						if(prefix == StringTable.GetString(-301417373))
							return EquationNodeType.EquationParagraph;
					}
					else if(prefix[0] == 'b')
					{
						if(prefix == StringTable.GetString(-301417389))
							return EquationNodeType.BorderBoxEquation;
					}
					break;
				case 5:
					switch(prefix[0])
					{
						case 'o':
							if(prefix == "oMath")
								return EquationNodeType.MathematicalEquation;
							break;
						case 'f':
							if(prefix == StringTable.GetString(-301417025))
								return EquationNodeType.FunctionName;
							break;
						case 'e':
							if(prefix == StringTable.GetString(-301417045))
								return EquationNodeType.ArrayEquation;
							break;
						default:
							break;
					}
					break;
				case 4:
					// Four-character tags switch on the last character, prefix[3].
					switch(prefix[3])
					{
						case 'p':
							if(prefix == StringTable.GetString(-301417049))
								return EquationNodeType.SuperscriptEquation;
							break;
						case 'c':
							if(prefix == StringTable.GetString(-301417060))
								return EquationNodeType.FunctionEquation;
							break;
						case 'y':
							if(prefix == StringTable.GetString(-301417079))
								return EquationNodeType.NaryEquation;
							break;
						case 'e':
							if(prefix == StringTable.GetString(-301417082))
								return EquationNodeType.PreSubSupEquation;
							break;
						case 'b':
							if(prefix == StringTable.GetString(-301416973))
								return EquationNodeType.SubscriptEquation;
							break;
						default:
							break;
					}
					break;
				case 3:
					// Three-character tags switch on the last character, prefix[2].
					switch(prefix[2])
					{
						case 'p':
							if(prefix == StringTable.GetString(-301418448))
								return EquationNodeType.Superscript;
							break;
						case 'n':
							if(prefix == StringTable.GetString(-301416984))
								return EquationNodeType.Denominator;
							break;
						case 'm':
							if(prefix == StringTable.GetString(-301416986))
								return EquationNodeType.Numerator;
							// Two tags end in 'm', so both are compared here: Numerator first,
							// then Limit.
							if(prefix == StringTable.GetString(-301418325))
								return EquationNodeType.Limit;
							break;
						case 'b':
							if(prefix == StringTable.GetString(-301365114))
								return EquationNodeType.Subscript;
							break;
						case 'd':
							if(prefix == StringTable.GetString(-301416996))
								return EquationNodeType.RadicalEquation;
							break;
						case 'g':
							if(prefix == StringTable.GetString(-301417014))
								return EquationNodeType.Degree;
							break;
						case 'c':
							if(prefix == StringTable.GetString(-301417024))
								return EquationNodeType.AccentEquation;
							break;
						case 'r':
							if(prefix == "bar")
								return EquationNodeType.BarEquation;
							break;
						case 'x':
							if(prefix == StringTable.GetString(-301378473))
								return EquationNodeType.BoxEquation;
							break;
						default:
							break;
					}
					break ;
				case 6:
					// Six-character tags are told apart by prefix[3].
					switch(prefix[3])
					{
						case 'L':
							if(prefix == StringTable.GetString(-301417202))
								return EquationNodeType.LowerLimit;
							break;
						case 'U':
							if(prefix == StringTable.GetString(-301417095))
								return EquationNodeType.UpperLimit;
							break;
						default:
							break;
					}
					break;
				case 7:
					if(prefix == StringTable.GetString(-301417164))
						return EquationNodeType.SubSupEquation;
					break;
				case 8:
					if(prefix == StringTable.GetString(-301417178))
						return EquationNodeType.GroupCharacterEquation;
					break;
				// One-character tags are decided by the character alone: "e", "d", "f" and "m".
				// Any other single character falls through to UnKnow.
				case 1:
					switch(prefix[0])
					{
						case 'e':
							return EquationNodeType.Base;
						case 'd':
							return EquationNodeType.DelimiterEquation;
						case 'f':
							return EquationNodeType.FractionEquation;
						case 'm':
							return EquationNodeType.MatrixEquation;
						default:
							break;
					}
					break;
				case 2:
					if(prefix == StringTable.GetString(-301417193))
						return EquationNodeType.MatrixRow;
					break;
				default:
					break;
			}

		}
		// Reached for the empty string (length 0 hits default), for lengths with no case, and for
		// near-misses in any branch.
		return EquationNodeType.UnKnow;
	}

	/// <summary>
	/// Case-sensitive match; null or an unknown value gives Bar.
	/// </summary>
	internal static EquationFractionType ParseFractionType(string c)
	{
		if(c == "bar")
		{
			return EquationFractionType.Bar;
		}
		else if(c == "lin")
		{
			return EquationFractionType.Linear;
		}
		else if(c == "noBar")
		{
			return EquationFractionType.NoBar;
		}
		else if(c == "skw")
		{
			return EquationFractionType.Skewed;
		}
		else
			return EquationFractionType.Bar;


	}
	/// <summary>
	/// The inverse of ParseFractionType; values outside the enum are written as "bar".
	/// </summary>
	internal static string FractionTypeToText(EquationFractionType p)
	{
		switch(p)
		{
			case EquationFractionType.Bar:
				return "bar";
			case EquationFractionType.Linear:
				return "lin";
			case EquationFractionType.NoBar:
				return "noBar";
			case EquationFractionType.Skewed:
				return "skw";
			default:
				return "bar";
		}
	}

	/// <summary>
	/// Only "match" gives Match; everything else, including null, gives Centered.
	/// </summary>
	internal static EquationDelimiterShapeType ParseDelimiterShape(string c)
	{
		if(c == "cent")
		{
			return EquationDelimiterShapeType.Centered;
		}
		else if(c == "match")
		{
			return EquationDelimiterShapeType.Match;
		}
		else
			return EquationDelimiterShapeType.Centered;
	}

	/// <summary>
	/// Values outside the enum are written as "cent".
	/// </summary>
	internal static string DelimiterShapeToText(EquationDelimiterShapeType c)
	{
		switch(c)
		{
			case EquationDelimiterShapeType.Centered:
				return "cent";
			case EquationDelimiterShapeType.Match:
				return "match";
			default:
				return "cent";
		}
	}

	/// <summary>
	/// Only "subSup" gives SubSup; "undOvr", null and anything else give UndOvr.
	/// </summary>
	internal static EquationLimitLocationType ParseLimitLocation(string c)
	{
		if(c == "subSup")
		{
			return EquationLimitLocationType.SubSup;
		}
		else if(c == "undOvr")
		{
			return EquationLimitLocationType.UndOvr;
		}
		else
			return EquationLimitLocationType.UndOvr;
	}

	/// <summary>
	/// Any value other than SubSup is written as "undOvr".
	/// </summary>
	internal static string LimitLocationToText(EquationLimitLocationType c)
	{
		if(c == EquationLimitLocationType.UndOvr)
		{
			return "undOvr";
		}
		else if(c == EquationLimitLocationType.SubSup)
		{
			return "subSup";
		}
		return "undOvr";
	}

	/// <summary>
	/// Only "bot" gives Bottom; everything else gives Top.
	/// </summary>
	internal static EquationCharacterPositionType ParseCharacterPosition(string c)
	{
		if(c == "top")
		{
			return EquationCharacterPositionType.Top;
		}
		else if(c == "bot")
		{
			return EquationCharacterPositionType.Bottom;
		}
		else
			return EquationCharacterPositionType.Top;
	}

	/// <summary>
	/// Values outside the enum are written as "top".
	/// </summary>
	internal static string CharacterPositionToText(EquationCharacterPositionType c)
	{
		switch(c)
		{
			case EquationCharacterPositionType.Top:
				return "top";
			case EquationCharacterPositionType.Bottom:
				return "bot";
			default:
				return "top";
		}
	}

	/// <summary>
	/// Returns the CharacterCodeMap value of the operator's symbol, not the raw symbol that
	/// ParseMathOperator takes, so text from this method does not feed back into ParseMathOperator.
	/// Unknown and unlisted values give null, which callers must handle.
	/// </summary>
	internal static string MathOperatorToText(EquationMathematicalOperatorType type)
	{
		switch(type)
		{
			case EquationMathematicalOperatorType.ForAll:
				return StringTable.GetString(-301421560);
			case EquationMathematicalOperatorType.Complement:
				return StringTable.GetString(-301421561);
			case EquationMathematicalOperatorType.PartialDifferential:
				return StringTable.GetString(-301423893);
			case EquationMathematicalOperatorType.Exists:
				return StringTable.GetString(-301421442);
			case EquationMathematicalOperatorType.NotExists:
				return StringTable.GetString(-301424384);
			case EquationMathematicalOperatorType.EmptySet:
				return StringTable.GetString(-301421451);
			case EquationMathematicalOperatorType.Increment:
				return StringTable.GetString(-301421460);
			case EquationMathematicalOperatorType.Nabla:
				return StringTable.GetString(-301423910);
			case EquationMathematicalOperatorType.ElementOf:
				return StringTable.GetString(-301421486);
			case EquationMathematicalOperatorType.NotAnElementOf:
				return StringTable.GetString(-301424257);
			case EquationMathematicalOperatorType.SmallElementOf:
				return StringTable.GetString(-301424266);
			case EquationMathematicalOperatorType.Contain:
				return StringTable.GetString(-301424275);
			case EquationMathematicalOperatorType.NotContain:
				return StringTable.GetString(-301424284);
			case EquationMathematicalOperatorType.SmallContain:
				return StringTable.GetString(-301424301);
			case EquationMathematicalOperatorType.EndOfProof:
				return StringTable.GetString(-301424310);
			case EquationMathematicalOperatorType.NaryProduct:
				return StringTable.GetString(-301421495);
			case EquationMathematicalOperatorType.NaryCoproduct:
				return StringTable.GetString(-301421504);
			case EquationMathematicalOperatorType.NarySummation:
				return StringTable.GetString(-301421121);
			case EquationMathematicalOperatorType.LogicalAnd:
				return StringTable.GetString(-301421130);
			case EquationMathematicalOperatorType.LogicalOr:
				return StringTable.GetString(-301421139);
			case EquationMathematicalOperatorType.Intersection:
				return StringTable.GetString(-301421148);
			case EquationMathematicalOperatorType.Union:
				return StringTable.GetString(-301421165);
			case EquationMathematicalOperatorType.Integral:
				return StringTable.GetString(-301421174);
			case EquationMathematicalOperatorType.DoubleIntegral:
				return StringTable.GetString(-301421183);
			case EquationMathematicalOperatorType.TripleIntegral:
				return StringTable.GetString(-301421064);
			case EquationMathematicalOperatorType.ContourIntegral:
				return StringTable.GetString(-301421065);
			case EquationMathematicalOperatorType.SurfaceIntegral:
				return StringTable.GetString(-301421074);
			case EquationMathematicalOperatorType.VolumeIntegral:
				return StringTable.GetString(-301421083);
			case EquationMathematicalOperatorType.Clockwise:
				return StringTable.GetString(-301421092);
			case EquationMathematicalOperatorType.ClockwiseContourIntegral:
				return StringTable.GetString(-301421109);
			case EquationMathematicalOperatorType.AnticlockwiseContourIntegral:
				return StringTable.GetString(-301421118);
			case EquationMathematicalOperatorType.NaryLogicalAnd:
				return StringTable.GetString(-301421255);
			case EquationMathematicalOperatorType.NaryLogicalOr:
				return StringTable.GetString(-301421264);
			case EquationMathematicalOperatorType.NaryIntersection:
				return StringTable.GetString(-301421265);
			case EquationMathematicalOperatorType.NaryUnion:
				return StringTable.GetString(-301421274);
			default:
				return null;
		}
	}


	/// <summary>
	/// Takes a raw one-symbol string and matches it exactly; null, longer strings and unlisted
	/// symbols give Unknown.
	/// </summary>
	internal static EquationMathematicalOperatorType ParseMathOperator(string rawsymbol)
	{
		switch(rawsymbol)
		{
			case "∀":
				return EquationMathematicalOperatorType.ForAll;
			case "∁":
				return EquationMathematicalOperatorType.Complement;
			case "∂":
				return EquationMathematicalOperatorType.PartialDifferential;
			case "∃":
				return EquationMathematicalOperatorType.Exists;
			case "∄":
				return EquationMathematicalOperatorType.NotExists;
			case "∅":
				return EquationMathematicalOperatorType.EmptySet;
			case "∆":
				return EquationMathematicalOperatorType.Increment;
			case "∇":
				return EquationMathematicalOperatorType.Nabla;
			case "∈":
				return EquationMathematicalOperatorType.ElementOf;
			case "∉":
				return EquationMathematicalOperatorType.NotAnElementOf;
			case "∊":
				return EquationMathematicalOperatorType.SmallElementOf;
			case "∋":
				return EquationMathematicalOperatorType.Contain;
			case "∌":
				return EquationMathematicalOperatorType.NotContain;
			case "∍":
				return EquationMathematicalOperatorType.SmallContain;
			case "∎":
				return EquationMathematicalOperatorType.EndOfProof;
			case "∏":
				return EquationMathematicalOperatorType.NaryProduct;
			case "∐":
				return EquationMathematicalOperatorType.NaryCoproduct;
			case "∑":
				return EquationMathematicalOperatorType.NarySummation;
			case "∧":
				return EquationMathematicalOperatorType.LogicalAnd;
			case "∨":
				return EquationMathematicalOperatorType.LogicalOr;
			case "∩":
				return EquationMathematicalOperatorType.Intersection;
			case "∪":
				return EquationMathematicalOperatorType.Union;
			case "∫":
				return EquationMathematicalOperatorType.Integral;
			case "∬":
				return EquationMathematicalOperatorType.DoubleIntegral;
			case "∭":
				return EquationMathematicalOperatorType.TripleIntegral;
			case "∮":
				return EquationMathematicalOperatorType.ContourIntegral;
			case "∯":
				return EquationMathematicalOperatorType.SurfaceIntegral;
			case "∰":
				return EquationMathematicalOperatorType.VolumeIntegral;
			case "∱":
				return EquationMathematicalOperatorType.Clockwise;
			case "∲":
				return EquationMathematicalOperatorType.ClockwiseContourIntegral;
			case "∳":
				return EquationMathematicalOperatorType.AnticlockwiseContourIntegral;
			case "⋀":
				return EquationMathematicalOperatorType.NaryLogicalAnd;
			case "⋁":
				return EquationMathematicalOperatorType.NaryLogicalOr;
			case "⋂":
				return EquationMathematicalOperatorType.NaryIntersection;
			case "⋃":
				return EquationMathematicalOperatorType.NaryUnion;
			default:
				return EquationMathematicalOperatorType.Unknown;
		}


	}

	/// <summary>
	/// Looks up only the first character. On a hit, it returns that character's entry alone: "αx"
	/// gives the entry for 'α', and "x" is not kept. "xα" has no entry for 'x', so it comes back
	/// unchanged. null and "" are returned as they are.
	/// </summary>
	internal static string SubstituteFirstCharacter(string s)
	{
		if(s == null || s == string.Empty)
			return s;
		// The char overload of the indexer is boxed to match the char keys of
		// CharacterSubstitutions.
		string rets = (string)CharacterSubstitutions[s[0]];
		if(rets == null || rets == string.Empty)
		{
			return s;
		}
		return rets;
	}

	/// <summary>
	/// Tries six string tables in a fixed order and returns the first non-empty value; if none
	/// matches, s comes back unchanged. Order matters when a key sits in more than one table:
	/// -301422013 is both a spacing key and a group key, and it resolves to the spacing value.
	/// CharacterSubstitutions and CharacterCodeMap are never consulted here.
	/// </summary>
	internal static string ResolveSymbol(string s)
	{
		if(s == null || s == string.Empty)
			return s;
		// null and "" returned early, which keeps a null key out of the Hashtable indexer, since
		// the indexer throws on null.
		string rets = (string)FunctionNameSet[s];
		if(!string.IsNullOrEmpty(rets))
		{
			return rets;
		}
		rets = (string)ExtraFunctionNameSet[s];
		if(!string.IsNullOrEmpty(rets))
		{
			return rets;
		}
		rets = (string)AccentCharacterMap[s];
		if(!string.IsNullOrEmpty(rets))
		{
			return rets;
		}
		rets = (string)PrefixCommandMap[s];
		if(!string.IsNullOrEmpty(rets))
		{
			return rets;
		}
		rets = (string)SpacingCommandMap[s];
		if(!string.IsNullOrEmpty(rets))
		{
			return rets;
		}
		rets = (string)GroupCharacterMap[s];
		if(!string.IsNullOrEmpty(rets))
		{
			return rets;
		}

		return s;
	}

	/// <summary>
	/// True for the nine raw integral symbols only. null falls to default and gives false.
	/// </summary>
	internal static bool IsIntegralOperator(string s)
	{
		switch(s)
		{
			case "∫":
			case "∬":
			case "∭":
			case "∮":
			case "∯":
			case "∰":
			case "∱":
			case "∲":
			case "∳":
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// For each of the 24 marks, the result equals GroupCharacterMap[CharacterSubstitutions[c]] for
	/// the raw mark c that ParseCombiningCharacter maps to the same value. Unknown gives null.
	/// </summary>
	internal static string CombiningCharacterToText(EquationCombiningCharacterType type)
	{
		switch(type)
		{
			case EquationCombiningCharacterType.DotAbove:
				return StringTable.GetString(-301423928);
			case EquationCombiningCharacterType.Diaeresis:
				return StringTable.GetString(-301423929);
			case EquationCombiningCharacterType.ThreeDotsAbove:
				return StringTable.GetString(-301424066);
			case EquationCombiningCharacterType.CircumflexAccent:
				return StringTable.GetString(-301378399);
			case EquationCombiningCharacterType.Caron:
				return StringTable.GetString(-301424094);
			case EquationCombiningCharacterType.AcuteAccent:
				return StringTable.GetString(-301424103);
			case EquationCombiningCharacterType.GraveAccent:
				return StringTable.GetString(-301424112);
			case EquationCombiningCharacterType.Breve:
				return StringTable.GetString(-301424113);
			case EquationCombiningCharacterType.Tilde:
				return StringTable.GetString(-301424122);
			case EquationCombiningCharacterType.Overline:
				return StringTable.GetString(-301424003);
			case EquationCombiningCharacterType.DoubleOverline:
				return StringTable.GetString(-301378408);
			case EquationCombiningCharacterType.TopCurlyBracket:
				return StringTable.GetString(-301423709);
			case EquationCombiningCharacterType.BottomCurlyBracket:
				return StringTable.GetString(-301423718);
			case EquationCombiningCharacterType.LeftArrowAbove:
				return StringTable.GetString(-301423727);
			case EquationCombiningCharacterType.RightArrowAbove:
				return StringTable.GetString(-301424031);
			case EquationCombiningCharacterType.LeftRightArrowAbove:
				return StringTable.GetString(-301423736);
			case EquationCombiningCharacterType.LeftHarpoonAbove:
				return StringTable.GetString(-301423737);
			case EquationCombiningCharacterType.RightHarpoonAbove:
				return StringTable.GetString(-301423618);
			case EquationCombiningCharacterType.LeftwardsArrow:
				return StringTable.GetString(-301423627);
			case EquationCombiningCharacterType.RightwardsArrow:
				return StringTable.GetString(-301423876);
			case EquationCombiningCharacterType.LeftRightArrow:
				return StringTable.GetString(-301423662);
			case EquationCombiningCharacterType.LeftwardsDoubleArrow:
				return StringTable.GetString(-301423636);
			case EquationCombiningCharacterType.RightwardsDoubleArrow:
				return StringTable.GetString(-301423653);
			case EquationCombiningCharacterType.LeftRightDoubleArrow:
				return StringTable.GetString(-301423671);
			default:
				return null;
		}
	}

	/// <summary>
	/// Exact match on the raw mark or arrow; null and anything unlisted give Unknown.
	/// </summary>
	internal static EquationCombiningCharacterType ParseCombiningCharacter(string s)
	{
		switch(s)
		{
			case "̇":
				return EquationCombiningCharacterType.DotAbove;
			case "̈":
				return EquationCombiningCharacterType.Diaeresis;
			case "⃛":
				return EquationCombiningCharacterType.ThreeDotsAbove;
			case "̂":
				return EquationCombiningCharacterType.CircumflexAccent;
			case "̌":
				return EquationCombiningCharacterType.Caron;
			case "́":
				return EquationCombiningCharacterType.AcuteAccent;
			case "̀":
				return EquationCombiningCharacterType.GraveAccent;
			case "̆":
				return EquationCombiningCharacterType.Breve;
			case "̃":
				return EquationCombiningCharacterType.Tilde;
			case "̅":
				return EquationCombiningCharacterType.Overline;
			case "̿":
				return EquationCombiningCharacterType.DoubleOverline;
			case "⏞":
				return EquationCombiningCharacterType.TopCurlyBracket;
			case "⏟":
				return EquationCombiningCharacterType.BottomCurlyBracket;
			case "⃖":
				return EquationCombiningCharacterType.LeftArrowAbove;
			case "⃗":
				return EquationCombiningCharacterType.RightArrowAbove;
			case "⃡":
				return EquationCombiningCharacterType.LeftRightArrowAbove;
			case "⃐":
				return EquationCombiningCharacterType.LeftHarpoonAbove;
			case "⃑":
				return EquationCombiningCharacterType.RightHarpoonAbove;
			case "←":
				return EquationCombiningCharacterType.LeftwardsArrow;
			case "→":
				return EquationCombiningCharacterType.RightwardsArrow;
			case "↔":
				return EquationCombiningCharacterType.LeftRightArrow;
			case "⇐":
				return EquationCombiningCharacterType.LeftwardsDoubleArrow;
			case "⇒":
				return EquationCombiningCharacterType.RightwardsDoubleArrow;
			case "⇔":
				return EquationCombiningCharacterType.LeftRightDoubleArrow;
			default:
				return EquationCombiningCharacterType.Unknown;
		}
	}

	/// <summary>
	/// Every leaf of a built equation goes through here, so ResolveSymbol decides the text that is
	/// finally stored. The cast relies on AddChild(EquationNodeType.Text) returning a
	/// TextRunEquationNode.
	/// </summary>
	internal static void AddTextNode(EquationNode parentNode, string str)
	{
		string text = ResolveSymbol(str);
		((TextRunEquationNode)parentNode.AddChild(EquationNodeType.Text)).Text = text;
	}

	/// <summary>
	/// True when testString is a key of any of five tables. SpacingCommandMap, GroupCharacterMap
	/// and the char-keyed tables are left out, so their names are resolved as text but never open a
	/// command node in ParseTokens. The Hashtable indexer throws on a null key; ParseTokens only
	/// passes tokens that start as string.Empty.
	/// </summary>
	internal static bool IsKnownSymbol(string testString)
	{
		bool IsContain = false;
		if(NaryOperatorMap[testString] != null)
		{
			IsContain = true;
		}
		else if(FunctionNameSet[testString] != null)
		{
			IsContain = true;
		}
		else if(AccentCharacterMap[testString] != null)
		{
			IsContain = true;
		}
		else if(ExtraFunctionNameSet[testString] != null)
		{
			IsContain = true;
		}
		else if(PrefixCommandMap[testString] != null)
		{
			IsContain = true;
		}
		return IsContain;
	}

	/// <summary>
	/// Parsing finishes before building starts: the whole token tree exists before BuildNode adds
	/// any equation node to parentNode.
	/// </summary>
	internal static void BuildEquationFromText(EquationNode parentNode, string str)
	{
		TokenNode root = new TokenNode();
		// Entry -301352415 is appended to the input before parsing from index 0. It is the same
		// entry that BuildNode and ShouldEndGroup compare separators against.
		ParseTokens(0, str + StringTable.GetString(-301352415), root);
		BuildNode(parentNode, root);
	}

	/// <summary>
	/// Recursive scanner. Each call reads characters into its own pending token and adds child
	/// TokenNodes to parent until a closing character or a complete group sends it back. It returns
	/// the index of the last character it consumed; the caller's for-loop increment then moves past
	/// it. A call that returns index-1 makes the caller read the current character again, which is
	/// how closers and operators reach the level that owns them.
	/// </summary>
	internal static int ParseTokens(int index, string text, TokenNode parent)
	{
		// Local to this call: the stretchy marker affects only the next bracket opened at this
		// level and is reset once that bracket is made.
		bool isStretchy = false;
		string token = string.Empty;
		for(; index < text.Length; index++)
		{
			char ch = text[index];
			switch(ch)
			{
				// Tabs and line breaks are skipped without ending the pending token, so a name
				// split by a newline is read as one token.
				case '\t':
				case '\n':
				case '\r':
					continue;
				case ' ':
				{
					int next = index + 1;
					// A space is dropped when nothing is pending, or when the next character
					// continues the construct (space, a bracket, '_', '^', '|' or a backslash), so
					// "a ^" parses like "a^". Otherwise the space ends the pending token.
					if(next < text.Length && (text[next] == ' ' || text[next] == '{' || text[next] == '_' || text[next] == '^' || text[next] == '(' || text[next] == ')' || text[next] == '[' || text[next] == ']' || text[next] == '|' || text[next] == '\\' || token == string.Empty))
						continue;
					// Reached when the space is the last character and nothing is pending.
					if(token == string.Empty)
						continue;
					// A command token, one that starts with entry -301423994's neighbour
					// -301423976 but is not -301423994 itself, ended by a space may open a
					// bracket, close one, or take the text that follows as its content. Other
					// tokens become literal children at 1463.
					if(token.StartsWith(StringTable.GetString(-301423976)) && token != StringTable.GetString(-301423994))
					{
						TokenNode node = null;
						// After the stretchy marker, an opening-bracket command from
						// SuperscriptOperatorMap starts a nullable repeated group. Parsing resumes
						// at index+1, just past the space.
						if(isStretchy && SuperscriptOperatorMap[token] != null)
						{
							node = new TokenNode();
							node.IsRepeated = true;
							node.SetPrefix(node.GetPrefix() + (string)SuperscriptOperatorMap[token]);
							node.IsNullable = isStretchy;
							parent.GetChildren().Add(node);
							index++;
							index = ParseTokens(index, text, node);
							isStretchy = false;
						}
						else
						{
							// Inside a repeated group, a closing-bracket command appends its
							// LimitOperatorMap value to the postfix and returns the space's index,
							// which ends the group.
							if(parent.IsRepeated && LimitOperatorMap[token] != null)
							{
								parent.SetPostfix(parent.GetPostfix() + (string)LimitOperatorMap[token]);
								return index;
							}
							// A known symbol gets its own node, and the text after the space is
							// parsed into it, so the symbol owns what follows until that recursion
							// returns.
							if(IsKnownSymbol(token))
							{
								node = new TokenNode(token, ' ');
								parent.GetChildren().Add(node);
								index++;
								index = ParseTokens(index, text, node);
								token = string.Empty;
								continue;
							}
							// A command that is not a known symbol, or an opening bracket without
							// the marker, stays as plain text; ResolveSymbol may still rename it
							// when it is built.
							node = new TokenNode(token);
							parent.GetChildren().Add(node);
						}
					}
					else
					{
						parent.GetChildren().Add(new TokenNode(token));
					}
					token = string.Empty;
					continue;
				}
				// A backslash begins a new command token, but first settles whatever was pending.
				case '\\':
				{
					if(token != string.Empty)
					{
						// The marker -301419873 is not kept as a child; it only sets isStretchy
						// for the next bracket at this level.
						if(token == StringTable.GetString(-301419873))
						{
							isStretchy = true;
							token = string.Empty;
						}
						else if(token == StringTable.GetString(-301419893))
						{
							// -301419893 is dropped outright; the ')' and '|' cases also leave it
							// out of the children.
							token = string.Empty;
						}
						else if(token == StringTable.GetString(-301419898))
						{
							// -301419898 sets UseScriptLimits on parent. '_' later copies it onto
							// new script nodes, and BuildNode uses it to choose the subscript
							// layout over the under/over-limit layout.
							parent.UseScriptLimits = true;
							token = string.Empty;
						}
						else if(token != StringTable.GetString(-301419787))
						{
							// For a pending known symbol, recursion starts at the backslash itself
							// (no index++), so the next command is read as the symbol's first
							// child.
							if(IsKnownSymbol(token))
							{
								TokenNode node = new TokenNode(token, ' ');
								parent.GetChildren().Add(node);
								token = string.Empty;
								index = ParseTokens(index, text, node);
								continue;
							}
							// Any other pending token becomes a literal. If that completes the
							// group, index-1 is returned so the caller reads this backslash again
							// at its own level.
							parent.GetChildren().Add(new TokenNode(token));
							token = string.Empty;
							if(ShouldEndGroup(parent))
							{
								index--;
								return index;
							}
						}
					}
					else if(!parent.IsLiteral() && parent.GetChildren().Count > 0 && ShouldEndGroup(parent))
					{
						// With nothing pending, a complete group is still closed before the new
						// command starts.
						index--;
						return index;
					}
					// In every path that does not return, the backslash starts or extends the
					// pending token; after -301419787 it is appended to that token.
					token += ch.ToString();
					continue;
				}
				case '^':
				{
					// A '^' with nothing pending makes the last child the superscript base. That
					// child is moved into a new group whose separator gets '^', and the
					// superscript is parsed into the group. This does not happen in subscript-type
					// groups (-301353922 or -301419803), after a literal, or after a node whose
					// text is a spacing key.
					if(token == string.Empty && parent.GetSeparator() != StringTable.GetString(-301353922) && parent.GetSeparator() != StringTable.GetString(-301419803) && parent.GetChildren().Count > 0)
					{
						int lastIndex = parent.GetChildren().Count - 1;
						TokenNode last = (TokenNode)parent.GetChildren()[lastIndex];
						if(!last.IsLiteral() && SpacingCommandMap[last.GetText()] == null)
						{
							TokenNode first = (TokenNode)parent.GetChildren()[0];
							// In a command group led by the '⏞' substitution entry, the '^' is
							// ignored so the braces after it become the command's next child;
							// BuildNode reads that child as the limit.
							if(parent.GetSeparator() == StringTable.GetString(-301352415) && first.GetText() == StringTable.GetString(-301422496))
								continue;
							TokenNode group = new TokenNode();
							group.GetChildren().Add(last);
							group.SetSeparator(group.GetSeparator() + ch.ToString());
							parent.GetChildren().RemoveAt(lastIndex);
							parent.GetChildren().Add(group);
							index++;
							index = ParseTokens(index, text, group);
							continue;
						}
					}
					// A command group led by a token that starts with -301417478 only records the
					// '^' in its separator.
					if(parent.GetSeparator() == StringTable.GetString(-301352415) && ((TokenNode)parent.GetChildren()[0]).GetText().StartsWith(StringTable.GetString(-301417478)))
					{
						parent.SetSeparator(parent.GetSeparator() + ch.ToString());
					}
					else if(parent.GetSeparator() == StringTable.GetString(-301353922) || parent.GetSeparator() == StringTable.GetString(-301419803))
					{
						// A subscript-type group takes the superscript as well: the pending token
						// is flushed and '^' is appended to its separator, so the same group goes
						// on to collect the superscript.
						if(token != string.Empty)
							parent.GetChildren().Add(new TokenNode(token));
						parent.SetSeparator(parent.GetSeparator() + ch.ToString());
					}
					else
					{
						// Otherwise the pending token, possibly empty, and '^' form a new node,
						// and the superscript is parsed into it from the next character.
						TokenNode node = new TokenNode(token, ch);
						parent.GetChildren().Add(node);
						index++;
						index = ParseTokens(index, text, node);
					}
					token = string.Empty;
					continue;
				}
				case '_':
				{
					// A '_' right after a repeated (bracketed) group makes that group the
					// subscript base, by the same wrapping that '^' uses.
					if(token == string.Empty && parent.GetChildren().Count > 0 && ((TokenNode)parent.GetChildren()[parent.GetChildren().Count - 1]).IsRepeated)
					{
						int lastIndex = parent.GetChildren().Count - 1;
						TokenNode group = new TokenNode();
						group.GetChildren().Add(parent.GetChildren()[lastIndex]);
						group.SetSeparator(group.GetSeparator() + ch.ToString());
						parent.GetChildren().RemoveAt(lastIndex);
						parent.GetChildren().Add(group);
						index++;
						index = ParseTokens(index, text, group);
						continue;
					}
					// The token -301419812 before '_' marks parent as IsRequired. BuildNode uses
					// that flag to give the integral entry -301421942 UndOvr limits.
					if(token == StringTable.GetString(-301419812))
					{
						parent.IsRequired = true;
						parent.SetSeparator(parent.GetSeparator() + ch.ToString());
						token = string.Empty;
						continue;
					}
					TokenNode node = null;
					// A known symbol followed by '_' gets a node built with ' ', and then '_' is
					// appended to its separator, so BuildNode sees a command with a subscript
					// rather than a plain subscript.
					if(IsKnownSymbol(token))
					{
						node = new TokenNode(token, ' ');
						node.SetSeparator(node.GetSeparator() + ch.ToString());
					}
					else
					{
						// Mirrors the '⏞' rule in '^': in a command group led by the '⏟'
						// substitution entry, a bare '_' is skipped so the next braces become the
						// third child.
						if(token == string.Empty && parent.GetSeparator() == StringTable.GetString(-301352415) && parent.GetChildren().Count > 0 && ((TokenNode)parent.GetChildren()[0]).GetText() == StringTable.GetString(-301422505))
							continue;
						node = new TokenNode(token, ch);
					}
					// Script nodes copy UseScriptLimits when they are created; a marker seen later
					// at the parent level does not reach nodes that already exist.
					node.UseScriptLimits = parent.UseScriptLimits;
					parent.GetChildren().Add(node);
					index++;
					index = ParseTokens(index, text, node);
					token = string.Empty;
					continue;
				}
				case '[':
				case '{':
				{
					TokenNode node = null;
					// After -301417478, the bracket character is appended to the token instead of
					// opening a group.
					if(token == StringTable.GetString(-301417478))
					{
						token += ch.ToString();
						continue;
					}
					// A pending -301423976 followed by '[' or '{' opens a repeated delimiter group
					// with that bracket as prefix; the group is nullable when the stretchy marker
					// came before it.
					if(token == StringTable.GetString(-301423976))
					{
						node = new TokenNode();
						node.IsRepeated = true;
						node.SetPrefix(node.GetPrefix() + ch.ToString());
						node.IsNullable = isStretchy;
						parent.GetChildren().Add(node);
						index++;
						index = ParseTokens(index, text, node);
						isStretchy = false;
						token = string.Empty;
						continue;
					}
					// A pending token before the bracket becomes the owner of the group. Recursion
					// starts at the bracket itself, so inside that node the bracket is met with
					// nothing pending and opens an optional child.
					if(token != string.Empty)
					{
						if(IsKnownSymbol(token))
							node = new TokenNode(token, ' ');
						else
							node = new TokenNode(token);
						parent.GetChildren().Add(node);
						token = string.Empty;
					}
					else
					{
						// A bare '{' or '[' opens an optional child, and index++ makes the child
						// start with its content. IsOptional lets the matching close bracket end
						// exactly this group (see 1660).
						node = new TokenNode();
						parent.GetChildren().Add(node);
						node.IsOptional = true;
						index++;
					}
					// Both paths continue here: a named node re-reads the bracket, and an optional
					// node starts after it.
					index = ParseTokens(index, text, node);
					continue;
				}
				case ']':
				case '}':
				{
					// A token that starts with -301419826 takes the closing bracket into its own
					// text, becomes a node, and the text after the bracket is parsed into it.
					if(token.StartsWith(StringTable.GetString(-301419826)))
					{
						token += ch.ToString();
						TokenNode node = new TokenNode(token, ' ');
						parent.GetChildren().Add(node);
						index++;
						index = ParseTokens(index, text, node);
						token = string.Empty;
						continue;
					}
					// Inside a repeated group, -301423976 followed by a closing bracket puts that
					// bracket into the postfix, which closes the group.
					if(token == StringTable.GetString(-301423976) && parent.IsRepeated)
					{
						token = string.Empty;
						parent.SetPostfix(parent.GetPostfix() + ch.ToString());
					}
					else
					{
						if(token != string.Empty)
						{
							parent.GetChildren().Add(new TokenNode(token));
							token = string.Empty;
						}
						// A non-optional group that is complete returns index-1, so the enclosing
						// level sees the same closing bracket. This climbs up until an optional
						// group consumes it at 1666.
						if(!parent.IsOptional && ShouldEndGroup(parent))
						{
							index--;
							return index;
						}
					}
					// Returns the bracket's own index, so the caller resumes right after it.
					return index;
				}
				case '(':
				{
					// A pending known symbol owns the parenthesis: parsing starts again at '('
					// inside the symbol's node. Other pending text becomes a literal, except the
					// stretchy marker -301419873, which makes the new bracket nullable instead.
					if(token != string.Empty && token != StringTable.GetString(-301419873))
					{
						if(IsKnownSymbol(token))
						{
							TokenNode node = new TokenNode(token, ' ');
							parent.GetChildren().Add(node);
							index = ParseTokens(index, text, node);
							token = string.Empty;
							continue;
						}
						parent.GetChildren().Add(new TokenNode(token));
					}
					// Example: "(x)" gives a repeated node with prefix "(" and one literal child
					// "x". The ')' case appends ")" to the postfix and returns, and BuildNode
					// makes a DelimiterEquation with BeginChar "(" and EndChar ")".
					TokenNode bracket = new TokenNode();
					bracket.IsRepeated = true;
					bracket.SetPrefix(bracket.GetPrefix() + ch.ToString());
					if(token == StringTable.GetString(-301419873))
						bracket.IsNullable = true;
					parent.GetChildren().Add(bracket);
					index++;
					index = ParseTokens(index, text, bracket);
					token = string.Empty;
					continue;
				}
				case ')':
				{
					// ')' always ends the current level and flushes any pending token except
					// -301419893; only a repeated group records ")" as its postfix.
					if(token != string.Empty && token != StringTable.GetString(-301419893))
						parent.GetChildren().Add(new TokenNode(token));
					token = string.Empty;
					if(parent.IsRepeated)
						parent.SetPostfix(parent.GetPostfix() + ch.ToString());
					return index;
				}
				case '|':
				{
					// '|' inside a repeated group closes it, so in "|x|" the first bar opens a
					// group and the second ends it with postfix "|". When -301423976 is pending,
					// the postfix gets -301423941 instead, the CharacterCodeMap value of '‖'.
					if(parent.IsRepeated)
					{
						if(token != string.Empty && token != StringTable.GetString(-301419893) && token != StringTable.GetString(-301423976))
							parent.GetChildren().Add(new TokenNode(token));
						if(token == StringTable.GetString(-301423976))
							parent.SetPostfix(parent.GetPostfix() + StringTable.GetString(-301423941));
						else
							parent.SetPostfix(parent.GetPostfix() + ch.ToString());
						token = string.Empty;
						return index;
					}
					// Outside a repeated group, '|' always opens one. The marker tokens -301419873
					// and -301423976 are not kept as literals; they decide the prefix and
					// IsNullable.
					if(token != string.Empty && token != StringTable.GetString(-301419873) && token != StringTable.GetString(-301423976))
						parent.GetChildren().Add(new TokenNode(token));
					TokenNode bar = new TokenNode();
					bar.IsRepeated = true;
					if(token == StringTable.GetString(-301419873))
					{
						bar.IsNullable = true;
						bar.SetPrefix(bar.GetPrefix() + ch.ToString());
					}
					else if(isStretchy && token == StringTable.GetString(-301423976))
					{
						// A command token after the stretchy marker opens a nullable group
						// prefixed with the '‖' code entry instead of a plain bar.
						bar.IsNullable = true;
						bar.SetPrefix(bar.GetPrefix() + StringTable.GetString(-301423941));
					}
					else
					{
						bar.SetPrefix(bar.GetPrefix() + ch.ToString());
					}
					parent.GetChildren().Add(bar);
					index++;
					index = ParseTokens(index, text, bar);
					isStretchy = false;
					token = string.Empty;
					continue;
				}
				case '+':
				case '-':
				case '<':
				case '=':
				case '>':
				{
					// For '+', '-', '<', '=' and '>', the pending token is flushed first. A
					// complete group is then closed, and index-1 lets the enclosing level read the
					// operator again; otherwise the operator becomes its own literal child.
					if(token != string.Empty)
					{
						parent.GetChildren().Add(new TokenNode(token));
						token = string.Empty;
					}
					if(ShouldEndGroup(parent))
					{
						index--;
						return index;
					}
					parent.GetChildren().Add(new TokenNode(ch.ToString()));
					// The operator is also appended to the separator, so later separator
					// comparisons in ShouldEndGroup and BuildNode see it as part of that string.
					parent.SetSeparator(parent.GetSeparator() + ch.ToString());
					continue;
				}
				default:
					// Every other character, including letters, digits and non-ASCII symbols,
					// extends the pending token.
					token += ch.ToString();
					break;
			}
		}
		// When the text runs out, the loop ends with index == text.Length. Only the case branches
		// add tokens, so a token still pending here is not added to parent.
		return index;
	}

	/// <summary>
	/// Decides whether a group already has the children its separator calls for. An empty separator
	/// never ends a group. Any other separator reads children[0], so a group with a non-empty
	/// separator is expected to hold at least one child. Example: a sub/sup group whose first child
	/// is an empty literal returns false at 3 children and true at 4.
	/// </summary>
	internal static bool ShouldEndGroup(TokenNode node)
	{
		if(node.GetSeparator() != string.Empty)
		{
			TokenNode first = (TokenNode)node.GetChildren()[0];
			// The two sub/sup separators: an empty first child stands for a pre-script group of
			// empty, base, sub and sup.
			if(node.GetSeparator() == StringTable.GetString(-301419983) || node.GetSeparator() == StringTable.GetString(-301419992))
			{
				if(first.IsLiteral() && first.GetText() == string.Empty)
				{
					if(node.GetChildren().Count == 4)
						return true;
					if(node.GetChildren().Count == 3)
						return false;
				}
				else if(node.GetChildren().Count == 3 && first.IsLiteral() && first.GetText().StartsWith(StringTable.GetString(-301423976)))
				{
					// A command-led sub/sup group with three children (name, sub, sup) still waits
					// for its base, the fourth child that BuildNode's n-ary branch reads.
					return false;
				}
			}
			// Command groups (-301352415) are complete after one argument, that is two children.
			// Groups led by -301417478 need two arguments, that is three children, matching
			// BuildNode's reads of children[1] and children[2].
			if(node.GetSeparator() == StringTable.GetString(-301352415))
			{
				if(node.GetChildren().Count == 1)
					return false;
				if(first.IsLiteral() && first.GetText() == StringTable.GetString(-301417478) && node.GetChildren().Count == 2)
					return false;
				return true;
			}
			string separator = node.GetSeparator();
			// Subscript, -301419803 and superscript-type groups are complete once they are reached
			// here, as is any sub/sup group whose count did not match above.
			if(separator == StringTable.GetString(-301353922) || separator == StringTable.GetString(-301419803) || separator == StringTable.GetString(-301419994) || separator == StringTable.GetString(-301419983) || separator == StringTable.GetString(-301419992))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Recursive builder: turns one TokenNode into equation nodes under parentNode, choosing the
	/// layout from IsLiteral, IsRepeated and then the exact separator. Inside command groups it
	/// chooses by the text of the first child. Child positions are fixed by layout (name at 0,
	/// arguments at 1 and 2), so a group built here must hold the children its branch indexes.
	/// </summary>
	internal static void BuildNode(EquationNode parentNode, TokenNode token)
	{
		// A leaf becomes a text run, after ResolveSymbol has possibly replaced its text.
		if(token.IsLiteral())
		{
			AddTextNode(parentNode, token.GetText());
			return;
		}
		// A bracketed group becomes a DelimiterEquation with all children in one Base.
		if(token.IsRepeated)
		{
			DelimiterEquationNode delimiter = (DelimiterEquationNode)parentNode.AddChild(EquationNodeType.DelimiterEquation);
			// IsNullable comes from the stretchy marker or the -301419873 token in ParseTokens.
			delimiter.NaryGrow = token.IsNullable;
			delimiter.BeginChar = token.GetPrefix();
			delimiter.EndChar = token.GetPostfix();
			EquationNode delimiterBase = delimiter.AddChild(EquationNodeType.Base);
			foreach(TokenNode child in token.GetChildren())
			{
				BuildNode(delimiterBase, child);
			}
		}
		else if(token.GetSeparator() == StringTable.GetString(-301352415))
		{
			// A command group whose first child is not a literal adds nothing and returns.
			TokenNode command = (TokenNode)token.GetChildren()[0];
			if(!command.IsLiteral())
				return;
			string name = command.GetText();
			// This name adds no node of its own: children 1 and 2, and any after them, are built
			// straight into parentNode, so at least three children are expected.
			if(name == StringTable.GetString(-301417571))
			{
				BuildNode(parentNode, (TokenNode)token.GetChildren()[1]);
				BuildNode(parentNode, (TokenNode)token.GetChildren()[2]);
				for(int i = 3; i < token.GetChildren().Count; i++)
				{
					BuildNode(parentNode, (TokenNode)token.GetChildren()[i]);
				}
			}
			else if(name == StringTable.GetString(-301417938) || name == StringTable.GetString(-301417858) || name == StringTable.GetString(-301417961))
			{
				// A fraction: child 1 is the numerator, child 2 the denominator, and any extra
				// children follow it as siblings.
				EquationNode fraction = parentNode.AddChild(EquationNodeType.FractionEquation);
				BuildNode(fraction.AddChild(EquationNodeType.Numerator), (TokenNode)token.GetChildren()[1]);
				BuildNode(fraction.AddChild(EquationNodeType.Denominator), (TokenNode)token.GetChildren()[2]);
				for(int i = 3; i < token.GetChildren().Count; i++)
				{
					BuildNode(parentNode, (TokenNode)token.GetChildren()[i]);
				}
			}
			else if(name == StringTable.GetString(-301421867) || name == StringTable.GetString(-301378223) || name == StringTable.GetString(-301421963)
				|| name == StringTable.GetString(-301421977) || name == StringTable.GetString(-301421999) || name == StringTable.GetString(-301421945)
				|| name == StringTable.GetString(-301421842) || name == StringTable.GetString(-301378203) || name == StringTable.GetString(-301421837)
				|| name == StringTable.GetString(-301421862) || name == StringTable.GetString(-301421896) || name == StringTable.GetString(-301421942)
				|| name == StringTable.GetString(-301378237) || name == StringTable.GetString(-301421909) || name == StringTable.GetString(-301421920)
				|| name == StringTable.GetString(-301421923) || name == StringTable.GetString(-301422075))
			{
				// Every name in this list is a NaryOperatorMap key. Without scripts, empty
				// Subscript and Superscript nodes are still added but hidden, and child 1 is the
				// base.
				NaryEquationNode nary = (NaryEquationNode)parentNode.AddChild(EquationNodeType.NaryEquation);
				if(NaryOperatorMap[name] != null)
					nary.NaryOperator = (string)NaryOperatorMap[name];
				nary.IsHideSubscript = true;
				nary.IsHideSuperscript = true;
				nary.AddChild(EquationNodeType.Subscript);
				nary.AddChild(EquationNodeType.Superscript);
				BuildNode(nary.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[1]);
			}
			else if(name == StringTable.GetString(-301417883))
			{
				// With three or more children, child 1 is the degree and child 2 the base.
				// Otherwise the degree node is still added but hidden, and child 1 is the base.
				RadicalEquationNode radical = (RadicalEquationNode)parentNode.AddChild(EquationNodeType.RadicalEquation);
				EquationNode degree = radical.AddChild(EquationNodeType.Degree);
				if(token.GetChildren().Count > 2)
				{
					BuildNode(degree, (TokenNode)token.GetChildren()[1]);
					BuildNode(radical.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[2]);
					return;
				}
				radical.IsDegHide = true;
				BuildNode(radical.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[1]);
			}
			else if(name == StringTable.GetString(-301423474) || name == StringTable.GetString(-301422753) || name == StringTable.GetString(-301423455)
				|| name == StringTable.GetString(-301422780) || name == StringTable.GetString(-301423381) || name == StringTable.GetString(-301423408)
				|| name == StringTable.GetString(-301423519) || name == StringTable.GetString(-301420002) || name == StringTable.GetString(-301423542)
				|| name == StringTable.GetString(-301423196) || name == StringTable.GetString(-301420022) || name == StringTable.GetString(-301423181)
				|| name == StringTable.GetString(-301422785) || name == StringTable.GetString(-301422815) || name == StringTable.GetString(-301422828)
				|| name == StringTable.GetString(-301422847) || name == StringTable.GetString(-301422732) || name == StringTable.GetString(-301422796)
				|| PrefixCommandMap.ContainsKey(name))
			{
				// Function layout: child 0, the command itself, becomes the name and goes through
				// ResolveSymbol, so the FunctionNameSet value is shown. Child 1 is the argument.
				FunctionEquationNode function = (FunctionEquationNode)parentNode.AddChild(EquationNodeType.FunctionEquation);
				BuildNode(function.AddChild(EquationNodeType.FunctionName), (TokenNode)token.GetChildren()[0]);
				BuildNode(function.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[1]);
			}
			else if(name == StringTable.GetString(-301417478))
			{
				// More than three children builds nothing for this group. Otherwise child 1 is the
				// name and child 2 the argument.
				if(token.GetChildren().Count > 3)
					return;
				FunctionEquationNode function = (FunctionEquationNode)parentNode.AddChild(EquationNodeType.FunctionEquation);
				BuildNode(function.AddChild(EquationNodeType.FunctionName), (TokenNode)token.GetChildren()[1]);
				BuildNode(function.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[2]);
			}
			else if(name == StringTable.GetString(-301422356) || name == StringTable.GetString(-301422396) || name == StringTable.GetString(-301422584)
				|| name == StringTable.GetString(-301422376) || name == StringTable.GetString(-301422558) || name == StringTable.GetString(-301422537)
				|| name == StringTable.GetString(-301422563) || name == StringTable.GetString(-301424012) || name == StringTable.GetString(-301422345)
				|| name == StringTable.GetString(-301424075) || name == StringTable.GetString(-301422469) || name == StringTable.GetString(-301424040))
			{
				// Accent over child 1; the accent character is the AccentCharacterMap value of the
				// command.
				AccentEquationNode accent = (AccentEquationNode)parentNode.AddChild(EquationNodeType.AccentEquation);
				accent.AccentCharacter = AccentCharacterMap[name].ToString();
				BuildNode(accent.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[1]);
			}
			else if(name == StringTable.GetString(-301422523) || name == StringTable.GetString(-301417676) || name == StringTable.GetString(-301422190)
				|| name == StringTable.GetString(-301417602) || name == StringTable.GetString(-301424052) || name == StringTable.GetString(-301417517)
				|| name == StringTable.GetString(-301423684) || name == StringTable.GetString(-301422389) || name == StringTable.GetString(-301422168)
				|| name == StringTable.GetString(-301417534) || name == StringTable.GetString(-301417699))
			{
				// Group character over or under child 1. Three names place it at the bottom,
				// -301423684 keeps the node's own defaults, and every other name places it on top
				// with VertJc at the bottom.
				GroupCharacterEquationNode group = (GroupCharacterEquationNode)parentNode.AddChild(EquationNodeType.GroupCharacterEquation);
				group.GroupChr = AccentCharacterMap[name].ToString();
				if(name == StringTable.GetString(-301417534) || name == StringTable.GetString(-301417676) || name == StringTable.GetString(-301417602))
				{
					group.Position = EquationCharacterPositionType.Bottom;
				}
				else if(name != StringTable.GetString(-301423684) && name != StringTable.GetString(-301422505))
				{
					group.Position = EquationCharacterPositionType.Top;
					group.VertJc = EquationCharacterPositionType.Bottom;
				}
				BuildNode(group.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[1]);
			}
			else if(name == StringTable.GetString(-301422496) || name == StringTable.GetString(-301422505))
			{
				// The '⏞' and '⏟' entries. With a third child, the brace is wrapped in an
				// UpperLimit (for '⏞') or a LowerLimit (for '⏟') whose limit is child 2. Without
				// one, the brace goes straight into parentNode.
				EquationNode target = parentNode;
				if(token.GetChildren().Count > 2)
				{
					EquationNodeType limitType = EquationNodeType.LowerLimit;
					// Only the '⏟' entry keeps LowerLimit; the '⏞' entry switches to UpperLimit.
					if(name != StringTable.GetString(-301422505))
						limitType = EquationNodeType.UpperLimit;
					LimLowUppEquationNode limit = (LimLowUppEquationNode)parentNode.AddChild(limitType);
					target = limit.AddChild(EquationNodeType.Base);
					BuildNode(limit.AddChild(EquationNodeType.Limit), (TokenNode)token.GetChildren()[2]);
				}
				GroupCharacterEquationNode group = (GroupCharacterEquationNode)target.AddChild(EquationNodeType.GroupCharacterEquation);
				group.GroupChr = AccentCharacterMap[name].ToString();
				if(name != StringTable.GetString(-301422505))
				{
					group.Position = EquationCharacterPositionType.Top;
					group.VertJc = EquationCharacterPositionType.Bottom;
				}
				BuildNode(group.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[1]);
			}
			else if(name == StringTable.GetString(-301417540) || name == StringTable.GetString(-301417903))
			{
				// A one-item optional second argument that holds just the '←' or '→' substitution
				// entry turns the command into a stretched arrow over child 1, drawn with
				// GroupCharacterMap's value for that arrow. -301417903 sets VertJc to bottom, and
				// the other name sets Position to top.
				bool handled = false;
				TokenNode second = (TokenNode)token.GetChildren()[2];
				if(second.IsOptional && second.GetChildren().Count == 1)
				{
					TokenNode inner = (TokenNode)second.GetChildren()[0];
					if(inner.IsLiteral() && (inner.GetText() == StringTable.GetString(-301422135) || inner.GetText() == StringTable.GetString(-301422280)))
					{
						GroupCharacterEquationNode arrow = (GroupCharacterEquationNode)parentNode.AddChild(EquationNodeType.GroupCharacterEquation);
						if(GroupCharacterMap[inner.GetText()] != null)
							arrow.GroupChr = (string)GroupCharacterMap[inner.GetText()];
						if(name == StringTable.GetString(-301417903))
							arrow.VertJc = EquationCharacterPositionType.Bottom;
						else
							arrow.Position = EquationCharacterPositionType.Top;
						BuildNode(arrow.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[1]);
						handled = true;
					}
				}
				if(handled)
					return;
				// Otherwise a limit layout: child 2 is the base and child 1 the limit, the reverse
				// of their order in the text.
				EquationNodeType limitType = EquationNodeType.LowerLimit;
				if(name == StringTable.GetString(-301417903))
					limitType = EquationNodeType.UpperLimit;
				LimLowUppEquationNode limit = (LimLowUppEquationNode)parentNode.AddChild(limitType);
				BuildNode(limit.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[2]);
				BuildNode(limit.AddChild(EquationNodeType.Limit), (TokenNode)token.GetChildren()[1]);
			}
			else if(name == StringTable.GetString(-301417655) || name == StringTable.GetString(-301417637))
			{
				// An arrow with text below (child 1) and above (child 2): a LowerLimit holds an
				// UpperLimit whose base is the arrow accent over blank text, giving a stacked
				// arrow.
				LimLowUppEquationNode lower = (LimLowUppEquationNode)parentNode.AddChild(EquationNodeType.LowerLimit);
				EquationNode lowerBase = lower.AddChild(EquationNodeType.Base);
				BuildNode(lower.AddChild(EquationNodeType.Limit), (TokenNode)token.GetChildren()[1]);
				LimLowUppEquationNode upper = (LimLowUppEquationNode)lowerBase.AddChild(EquationNodeType.UpperLimit);
				AccentEquationNode accent = (AccentEquationNode)upper.AddChild(EquationNodeType.Base).AddChild(EquationNodeType.AccentEquation);
				accent.AccentCharacter = AccentCharacterMap[name].ToString();
				EquationNode accentBase = accent.AddChild(EquationNodeType.Base);
				// The blank base is twice the longer argument. Example: child 1 "ab" (2) and child
				// 2 "xyz" (3) give width 3, so six spaces.
				int width = Math.Max(MeasureLength((TokenNode)token.GetChildren()[1]), MeasureLength((TokenNode)token.GetChildren()[2]));
				AddTextNode(accentBase, new string(' ', width * 2));
				BuildNode(upper.AddChild(EquationNodeType.Limit), (TokenNode)token.GetChildren()[2]);
			}
			else
			{
				// Any other command prints its own resolved name and then builds only child 1.
				AddTextNode(parentNode, name);
				BuildNode(parentNode, (TokenNode)token.GetChildren()[1]);
			}
		}
		else if(token.GetSeparator() == StringTable.GetString(-301419803))
		{
			// Command-with-subscript groups (-301419803). Non-literal heads, and names other than
			// the seven listed below, add nothing.
			TokenNode command = (TokenNode)token.GetChildren()[0];
			if(!command.IsLiteral())
				return;
			string name = command.GetText();
			// Four names always put their subscript beside the name, in a SubscriptEquation inside
			// FunctionName.
			if(name == StringTable.GetString(-301418357) || name == StringTable.GetString(-301418288) || name == StringTable.GetString(-301418242) || name == StringTable.GetString(-301418269))
			{
				FunctionEquationNode function = (FunctionEquationNode)parentNode.AddChild(EquationNodeType.FunctionEquation);
				EquationNode sub = function.AddChild(EquationNodeType.FunctionName).AddChild(EquationNodeType.SubscriptEquation);
				BuildNode(sub.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[0]);
				BuildNode(sub.AddChild(EquationNodeType.Subscript), (TokenNode)token.GetChildren()[1]);
				// With just the name and the subscript, the function gets no Base child at all;
				// the argument is child 2.
				if(token.GetChildren().Count <= 2)
					return;
				BuildNode(function.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[2]);
			}
			else if(name == StringTable.GetString(-301418306) || name == StringTable.GetString(-301418335) || name == StringTable.GetString(-301418338))
			{
				FunctionEquationNode function = (FunctionEquationNode)parentNode.AddChild(EquationNodeType.FunctionEquation);
				EquationNode functionName = function.AddChild(EquationNodeType.FunctionName);
				// UseScriptLimits chooses a subscript beside the name; without it, the script sits
				// under the name as a LowerLimit. Base is added in both cases, even when empty.
				if(token.UseScriptLimits)
				{
					EquationNode sub = functionName.AddChild(EquationNodeType.SubscriptEquation);
					BuildNode(sub.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[0]);
					BuildNode(sub.AddChild(EquationNodeType.Subscript), (TokenNode)token.GetChildren()[1]);
				}
				else
				{
					LimLowUppEquationNode lower = (LimLowUppEquationNode)functionName.AddChild(EquationNodeType.LowerLimit);
					BuildNode(lower.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[0]);
					BuildNode(lower.AddChild(EquationNodeType.Limit), (TokenNode)token.GetChildren()[1]);
				}
				EquationNode functionBase = function.AddChild(EquationNodeType.Base);
				if(token.GetChildren().Count > 2)
					BuildNode(functionBase, (TokenNode)token.GetChildren()[2]);
			}
		}
		else if(token.GetSeparator() == StringTable.GetString(-301353922))
		{
			// Plain subscript: child 0 is the base and child 1 the subscript.
			EquationNode sub = parentNode.AddChild(EquationNodeType.SubscriptEquation);
			BuildNode(sub.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[0]);
			BuildNode(sub.AddChild(EquationNodeType.Subscript), (TokenNode)token.GetChildren()[1]);
		}
		else if(token.GetSeparator() == StringTable.GetString(-301419994) || token.GetSeparator() == StringTable.GetString(-301420026))
		{
			// Superscript groups. position counts the children used, so any children left after
			// the script layout are built as siblings.
			int position = 0;
			TokenNode first = (TokenNode)token.GetChildren()[position];
			// A FunctionNameSet key as base gives a function with a superscripted name, and child
			// 2 as its argument, so this path reads three children.
			if(first.IsLiteral() && FunctionNameSet[first.GetText()] != null)
			{
				FunctionEquationNode function = (FunctionEquationNode)parentNode.AddChild(EquationNodeType.FunctionEquation);
				EquationNode sup = function.AddChild(EquationNodeType.FunctionName).AddChild(EquationNodeType.SuperscriptEquation);
				BuildNode(sup.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[position++]);
				BuildNode(sup.AddChild(EquationNodeType.Superscript), (TokenNode)token.GetChildren()[position++]);
				BuildNode(function.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[position++]);
			}
			else
			{
				EquationNode sup = parentNode.AddChild(EquationNodeType.SuperscriptEquation);
				BuildNode(sup.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[position++]);
				BuildNode(sup.AddChild(EquationNodeType.Superscript), (TokenNode)token.GetChildren()[position++]);
			}
			// Leftovers, such as operators that ParseTokens added to the same group, follow the
			// script in parentNode.
			for(; position < token.GetChildren().Count; position++)
			{
				BuildNode(parentNode, (TokenNode)token.GetChildren()[position]);
			}
		}
		else if(token.GetSeparator() == StringTable.GetString(-301419983) || token.GetSeparator() == StringTable.GetString(-301419992))
		{
			// Four children mean either a pre-script group (empty first child: base, sub, sup at 1
			// to 3) or an n-ary command with sub, sup and base. Other counts give an ordinary
			// SubSupEquation from children 0 to 2.
			if(token.GetChildren().Count == 4)
			{
				TokenNode first = (TokenNode)token.GetChildren()[0];
				if(first.IsLiteral() && first.GetText() == string.Empty)
				{
					EquationNode preSubSup = parentNode.AddChild(EquationNodeType.PreSubSupEquation);
					BuildNode(preSubSup.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[1]);
					BuildNode(preSubSup.AddChild(EquationNodeType.Subscript), (TokenNode)token.GetChildren()[2]);
					BuildNode(preSubSup.AddChild(EquationNodeType.Superscript), (TokenNode)token.GetChildren()[3]);
				}
				else if(first.IsLiteral() && first.GetText().StartsWith(StringTable.GetString(-301423976)))
				{
					string name = first.GetText();
					if(name == StringTable.GetString(-301421867) || name == StringTable.GetString(-301378223) || name == StringTable.GetString(-301421963)
						|| name == StringTable.GetString(-301421977) || name == StringTable.GetString(-301421999) || name == StringTable.GetString(-301421945)
						|| name == StringTable.GetString(-301421842) || name == StringTable.GetString(-301378203) || name == StringTable.GetString(-301421837)
						|| name == StringTable.GetString(-301421862) || name == StringTable.GetString(-301421896) || name == StringTable.GetString(-301421942)
						|| name == StringTable.GetString(-301378237) || name == StringTable.GetString(-301421909) || name == StringTable.GetString(-301421920)
						|| name == StringTable.GetString(-301421923) || name == StringTable.GetString(-301422075))
					{
						NaryEquationNode nary = (NaryEquationNode)parentNode.AddChild(EquationNodeType.NaryEquation);
						if(NaryOperatorMap[name] != null)
							nary.NaryOperator = (string)NaryOperatorMap[name];
						// The integral entry -301421942 gets UndOvr only when IsRequired was set.
						// Other operators get UndOvr unless UseScriptLimits was set. In the
						// remaining cases, LimitLocation keeps the node's own value.
						if(name == StringTable.GetString(-301421942) && token.IsRequired)
							nary.LimitLocation = EquationLimitLocationType.UndOvr;
						else if(name != StringTable.GetString(-301421942) && !token.UseScriptLimits)
							nary.LimitLocation = EquationLimitLocationType.UndOvr;
						BuildNode(nary.AddChild(EquationNodeType.Subscript), (TokenNode)token.GetChildren()[1]);
						BuildNode(nary.AddChild(EquationNodeType.Superscript), (TokenNode)token.GetChildren()[2]);
						BuildNode(nary.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[3]);
					}
				}
			}
			else
			{
				// Children 0 to 2 are base, subscript and superscript, in the order ParseTokens
				// collected them.
				EquationNode subSup = parentNode.AddChild(EquationNodeType.SubSupEquation);
				BuildNode(subSup.AddChild(EquationNodeType.Base), (TokenNode)token.GetChildren()[0]);
				BuildNode(subSup.AddChild(EquationNodeType.Subscript), (TokenNode)token.GetChildren()[1]);
				BuildNode(subSup.AddChild(EquationNodeType.Superscript), (TokenNode)token.GetChildren()[2]);
			}
		}
		else
		{
			// Groups with no special separator are transparent: their children go straight into
			// parentNode.
			foreach(TokenNode child in token.GetChildren())
			{
				BuildNode(parentNode, child);
			}
		}
	}

	/// <summary>
	/// Width estimate in characters: a leaf gives its text length, and a group follows only its
	/// first child. Example: {abc} with one literal child "abc" gives 3, and an empty group gives
	/// 0.
	/// </summary>
	internal static int MeasureLength(TokenNode node)
	{
		if(node.IsLiteral())
			return node.GetText().Length;
		if(node.GetChildren().Count > 0)
			return MeasureLength((TokenNode)node.GetChildren()[0]);
		return 0;
	}
}
