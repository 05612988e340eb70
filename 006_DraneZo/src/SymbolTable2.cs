/*
 * Holds one shared table that pairs decoded names with integer values and answers lookups in both
 * directions through the INumberCodec methods. The private constructor fills the inherited
 * NameIndexTable2 by calling Register once per pair, and the static constructor builds the single
 * instance that GetInstance hands out. Lookups from a value go through GetNames or GetFirstName,
 * and lookups from a name go through GetIndices or GetFirstIndex, with each uint argument or
 * result cast to or from int. No method here other than the constructor adds to the table.
 */
using System;

/// <summary>
/// Known Zapf Dingbats character encoding.
/// </summary>
internal sealed class SymbolTable2 : NameIndexTable2, INumberCodec
{
    /// <summary>
    /// Single instance of the ZapfDingbatsEncoding.
    /// </summary>
    private static readonly SymbolTable2 instance;

    /// <summary>
    /// Initializes static members of the <see cref="SymbolTable2" /> class.
    /// </summary>
    static SymbolTable2()
    {
        // The static constructor runs once, before the type is first used, so the 203 Register
        // calls in the private constructor happen only once and every caller of GetInstance shares
        // this object.
        SymbolTable2.instance = new();
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="SymbolTable2" /> class from being created.
    /// </summary>
    private SymbolTable2()
    {
        // Every call below passes a one-element array, pairing one name with one value. The names
        // are produced by StringDecoder2 while the type initializes, so if a GetString call
        // throws, the static constructor fails and the type becomes unusable through
        // TypeInitializationException.
        this.Register(StringDecoder2.GetString(1580719199), new int[] { 0x0020 });
        // This passes the same string id as the previous line, so one name is paired with two
        // values, 0x0020 and 0x00A0. GetLength on that name and the two-argument ParseCode reach
        // both values, while the one-argument ParseCode returns only what GetFirstIndex picks.
        this.Register(StringDecoder2.GetString(1580719199), new int[] { 0x00A0 });
        // From here most values rise by one, 0x2701, 0x2702 and so on. Single values from other
        // ranges sit where the next step of the run would be.
        this.Register(StringDecoder2.GetString(1580596029), new int[] { 0x2701 });
        this.Register(StringDecoder2.GetString(1580596020), new int[] { 0x2702 });
        this.Register(StringDecoder2.GetString(1580596175), new int[] { 0x2703 });
        this.Register(StringDecoder2.GetString(1580596160), new int[] { 0x2704 });
        // 0x260E stands where the run would reach 0x2705, and 0x2705 is not registered anywhere in
        // this table, so no name is paired with it.
        this.Register(StringDecoder2.GetString(1580596187), new int[] { 0x260E });
        this.Register(StringDecoder2.GetString(1580596178), new int[] { 0x2706 });
        this.Register(StringDecoder2.GetString(1580596197), new int[] { 0x2707 });
        this.Register(StringDecoder2.GetString(1580596222), new int[] { 0x2708 });
        this.Register(StringDecoder2.GetString(1580596211), new int[] { 0x2709 });
        // 0x261B on this call and 0x261E on the next take the places of 0x270A and 0x270B, which
        // are left out of the table.
        this.Register(StringDecoder2.GetString(1580596100), new int[] { 0x261B });
        this.Register(StringDecoder2.GetString(1580596126), new int[] { 0x261E });
        // The run resumes at 0x270C and continues without gaps through 0x2727.
        this.Register(StringDecoder2.GetString(1580596112), new int[] { 0x270C });
        this.Register(StringDecoder2.GetString(1580596138), new int[] { 0x270D });
        this.Register(StringDecoder2.GetString(1580596156), new int[] { 0x270E });
        this.Register(StringDecoder2.GetString(1580596150), new int[] { 0x270F });
        this.Register(StringDecoder2.GetString(1580595784), new int[] { 0x2710 });
        this.Register(StringDecoder2.GetString(1580595805), new int[] { 0x2711 });
        this.Register(StringDecoder2.GetString(1580595799), new int[] { 0x2712 });
        this.Register(StringDecoder2.GetString(1580595817), new int[] { 0x2713 });
        this.Register(StringDecoder2.GetString(1580595811), new int[] { 0x2714 });
        this.Register(StringDecoder2.GetString(1580595829), new int[] { 0x2715 });
        this.Register(StringDecoder2.GetString(1580595727), new int[] { 0x2716 });
        this.Register(StringDecoder2.GetString(1580595713), new int[] { 0x2717 });
        this.Register(StringDecoder2.GetString(1580595739), new int[] { 0x2718 });
        this.Register(StringDecoder2.GetString(1580595757), new int[] { 0x2719 });
        this.Register(StringDecoder2.GetString(1580595751), new int[] { 0x271A });
        this.Register(StringDecoder2.GetString(1580595769), new int[] { 0x271B });
        this.Register(StringDecoder2.GetString(1580595763), new int[] { 0x271C });
        this.Register(StringDecoder2.GetString(1580595909), new int[] { 0x271D });
        this.Register(StringDecoder2.GetString(1580595932), new int[] { 0x271E });
        this.Register(StringDecoder2.GetString(1580595927), new int[] { 0x271F });
        this.Register(StringDecoder2.GetString(1580595950), new int[] { 0x2720 });
        this.Register(StringDecoder2.GetString(1580595937), new int[] { 0x2721 });
        this.Register(StringDecoder2.GetString(1580595963), new int[] { 0x2722 });
        this.Register(StringDecoder2.GetString(1580595853), new int[] { 0x2723 });
        this.Register(StringDecoder2.GetString(1580595847), new int[] { 0x2724 });
        this.Register(StringDecoder2.GetString(1580595865), new int[] { 0x2725 });
        this.Register(StringDecoder2.GetString(1580595859), new int[] { 0x2726 });
        this.Register(StringDecoder2.GetString(1580595877), new int[] { 0x2727 });
        // 0x2605 takes the place of 0x2728, which is not registered; the run picks up again at
        // 0x2729 on the next call.
        this.Register(StringDecoder2.GetString(1580595903), new int[] { 0x2605 });
        this.Register(StringDecoder2.GetString(1580595889), new int[] { 0x2729 });
        this.Register(StringDecoder2.GetString(1580582219), new int[] { 0x272A });
        this.Register(StringDecoder2.GetString(1580582237), new int[] { 0x272B });
        this.Register(StringDecoder2.GetString(1580582231), new int[] { 0x272C });
        this.Register(StringDecoder2.GetString(1580582249), new int[] { 0x272D });
        this.Register(StringDecoder2.GetString(1580582243), new int[] { 0x272E });
        this.Register(StringDecoder2.GetString(1580582261), new int[] { 0x272F });
        this.Register(StringDecoder2.GetString(1580582159), new int[] { 0x2730 });
        this.Register(StringDecoder2.GetString(1580582145), new int[] { 0x2731 });
        this.Register(StringDecoder2.GetString(1580582171), new int[] { 0x2732 });
        this.Register(StringDecoder2.GetString(1580582189), new int[] { 0x2733 });
        this.Register(StringDecoder2.GetString(1580582183), new int[] { 0x2734 });
        this.Register(StringDecoder2.GetString(1580582201), new int[] { 0x2735 });
        this.Register(StringDecoder2.GetString(1580582195), new int[] { 0x2736 });
        this.Register(StringDecoder2.GetString(1580582341), new int[] { 0x2737 });
        this.Register(StringDecoder2.GetString(1580582367), new int[] { 0x2738 });
        this.Register(StringDecoder2.GetString(1580582353), new int[] { 0x2739 });
        this.Register(StringDecoder2.GetString(1580582379), new int[] { 0x273A });
        this.Register(StringDecoder2.GetString(1580582397), new int[] { 0x273B });
        this.Register(StringDecoder2.GetString(1580582391), new int[] { 0x273C });
        this.Register(StringDecoder2.GetString(1580582281), new int[] { 0x273D });
        this.Register(StringDecoder2.GetString(1580582275), new int[] { 0x273E });
        this.Register(StringDecoder2.GetString(1580582293), new int[] { 0x273F });
        this.Register(StringDecoder2.GetString(1580582319), new int[] { 0x2740 });
        this.Register(StringDecoder2.GetString(1580582305), new int[] { 0x2741 });
        this.Register(StringDecoder2.GetString(1580582331), new int[] { 0x2742 });
        this.Register(StringDecoder2.GetString(1580581965), new int[] { 0x2743 });
        this.Register(StringDecoder2.GetString(1580581959), new int[] { 0x2744 });
        this.Register(StringDecoder2.GetString(1580581977), new int[] { 0x2745 });
        this.Register(StringDecoder2.GetString(1580581971), new int[] { 0x2746 });
        this.Register(StringDecoder2.GetString(1580581989), new int[] { 0x2747 });
        this.Register(StringDecoder2.GetString(1580582015), new int[] { 0x2748 });
        this.Register(StringDecoder2.GetString(1580582001), new int[] { 0x2749 });
        this.Register(StringDecoder2.GetString(1580581899), new int[] { 0x274A });
        this.Register(StringDecoder2.GetString(1580581917), new int[] { 0x274B });
        // 0x25CF here and 0x25A0 two calls later take the places of 0x274C and 0x274E, while
        // 0x274D between them stays in the run.
        this.Register(StringDecoder2.GetString(1580581911), new int[] { 0x25CF });
        this.Register(StringDecoder2.GetString(1580581929), new int[] { 0x274D });
        this.Register(StringDecoder2.GetString(1580581923), new int[] { 0x25A0 });
        this.Register(StringDecoder2.GetString(1580581941), new int[] { 0x274F });
        this.Register(StringDecoder2.GetString(1580582095), new int[] { 0x2750 });
        this.Register(StringDecoder2.GetString(1580582080), new int[] { 0x2751 });
        this.Register(StringDecoder2.GetString(1580582106), new int[] { 0x2752 });
        // This call and the next two register 0x25B2, 0x25BC and 0x25C6 where 0x2753 to 0x2755
        // would fall, and 0x2756 then continues the run.
        this.Register(StringDecoder2.GetString(1580582127), new int[] { 0x25B2 });
        this.Register(StringDecoder2.GetString(1580582113), new int[] { 0x25BC });
        this.Register(StringDecoder2.GetString(1580582139), new int[] { 0x25C6 });
        this.Register(StringDecoder2.GetString(1580582029), new int[] { 0x2756 });
        // 0x25D7 stands in for 0x2757, the last break before the run ends at 0x275E seven calls
        // later.
        this.Register(StringDecoder2.GetString(1580582023), new int[] { 0x25D7 });
        this.Register(StringDecoder2.GetString(1580582041), new int[] { 0x2758 });
        this.Register(StringDecoder2.GetString(1580582035), new int[] { 0x2759 });
        this.Register(StringDecoder2.GetString(1580582053), new int[] { 0x275A });
        this.Register(StringDecoder2.GetString(1580582079), new int[] { 0x275B });
        this.Register(StringDecoder2.GetString(1580582065), new int[] { 0x275C });
        this.Register(StringDecoder2.GetString(1580582731), new int[] { 0x275D });
        this.Register(StringDecoder2.GetString(1580582749), new int[] { 0x275E });
        // The order changes here. 0x2768 through 0x2775 are registered before 0x2761 through
        // 0x2767, and 0x275F and 0x2760 are not registered at all, so registration order is not
        // value order.
        this.Register(StringDecoder2.GetString(1580491479), new int[] { 0x2768 });
        this.Register(StringDecoder2.GetString(1580491497), new int[] { 0x2769 });
        this.Register(StringDecoder2.GetString(1580491491), new int[] { 0x276A });
        this.Register(StringDecoder2.GetString(1580491509), new int[] { 0x276B });
        this.Register(StringDecoder2.GetString(1580491407), new int[] { 0x276C });
        this.Register(StringDecoder2.GetString(1580491393), new int[] { 0x276D });
        this.Register(StringDecoder2.GetString(1580491419), new int[] { 0x276E });
        this.Register(StringDecoder2.GetString(1580491436), new int[] { 0x276F });
        this.Register(StringDecoder2.GetString(1580491430), new int[] { 0x2770 });
        this.Register(StringDecoder2.GetString(1580491451), new int[] { 0x2771 });
        this.Register(StringDecoder2.GetString(1580494157), new int[] { 0x2772 });
        this.Register(StringDecoder2.GetString(1580494151), new int[] { 0x2773 });
        this.Register(StringDecoder2.GetString(1580494169), new int[] { 0x2774 });
        this.Register(StringDecoder2.GetString(1580494163), new int[] { 0x2775 });
        // Seven consecutive values, 0x2761 to 0x2767, are registered after the higher block that
        // ends at 0x2775.
        this.Register(StringDecoder2.GetString(1580582742), new int[] { 0x2761 });
        this.Register(StringDecoder2.GetString(1580582763), new int[] { 0x2762 });
        this.Register(StringDecoder2.GetString(1580582780), new int[] { 0x2763 });
        this.Register(StringDecoder2.GetString(1580582769), new int[] { 0x2764 });
        this.Register(StringDecoder2.GetString(1580582666), new int[] { 0x2765 });
        this.Register(StringDecoder2.GetString(1580582687), new int[] { 0x2766 });
        this.Register(StringDecoder2.GetString(1580582672), new int[] { 0x2767 });
        // The next four values, 0x2663, 0x2666, 0x2665 and 0x2660, come from outside the 0x27xx
        // range and are not in ascending order.
        this.Register(StringDecoder2.GetString(1580582693), new int[] { 0x2663 });
        this.Register(StringDecoder2.GetString(1580582718), new int[] { 0x2666 });
        this.Register(StringDecoder2.GetString(1580582707), new int[] { 0x2665 });
        this.Register(StringDecoder2.GetString(1580582852), new int[] { 0x2660 });
        // Ten consecutive values, 0x2460 through 0x2469, are registered here before the run
        // returns to 0x2776.
        this.Register(StringDecoder2.GetString(1580582873), new int[] { 0x2460 });
        this.Register(StringDecoder2.GetString(1580582866), new int[] { 0x2461 });
        this.Register(StringDecoder2.GetString(1580582887), new int[] { 0x2462 });
        this.Register(StringDecoder2.GetString(1580582904), new int[] { 0x2463 });
        this.Register(StringDecoder2.GetString(1580582797), new int[] { 0x2464 });
        this.Register(StringDecoder2.GetString(1580582790), new int[] { 0x2465 });
        this.Register(StringDecoder2.GetString(1580582811), new int[] { 0x2466 });
        this.Register(StringDecoder2.GetString(1580582828), new int[] { 0x2467 });
        this.Register(StringDecoder2.GetString(1580582817), new int[] { 0x2468 });
        this.Register(StringDecoder2.GetString(1580582842), new int[] { 0x2469 });
        // 0x2776 through 0x2794 follow as 31 consecutive values with no gaps.
        this.Register(StringDecoder2.GetString(1580582479), new int[] { 0x2776 });
        this.Register(StringDecoder2.GetString(1580582464), new int[] { 0x2777 });
        this.Register(StringDecoder2.GetString(1580582485), new int[] { 0x2778 });
        this.Register(StringDecoder2.GetString(1580582510), new int[] { 0x2779 });
        this.Register(StringDecoder2.GetString(1580582499), new int[] { 0x277A });
        this.Register(StringDecoder2.GetString(1580582516), new int[] { 0x277B });
        this.Register(StringDecoder2.GetString(1580582409), new int[] { 0x277C });
        this.Register(StringDecoder2.GetString(1580582402), new int[] { 0x277D });
        this.Register(StringDecoder2.GetString(1580582423), new int[] { 0x277E });
        this.Register(StringDecoder2.GetString(1580582440), new int[] { 0x277F });
        this.Register(StringDecoder2.GetString(1580582461), new int[] { 0x2780 });
        this.Register(StringDecoder2.GetString(1580582454), new int[] { 0x2781 });
        this.Register(StringDecoder2.GetString(1580582603), new int[] { 0x2782 });
        this.Register(StringDecoder2.GetString(1580582620), new int[] { 0x2783 });
        this.Register(StringDecoder2.GetString(1580582609), new int[] { 0x2784 });
        this.Register(StringDecoder2.GetString(1580582634), new int[] { 0x2785 });
        this.Register(StringDecoder2.GetString(1580582655), new int[] { 0x2786 });
        this.Register(StringDecoder2.GetString(1580582640), new int[] { 0x2787 });
        this.Register(StringDecoder2.GetString(1580582533), new int[] { 0x2788 });
        this.Register(StringDecoder2.GetString(1580582558), new int[] { 0x2789 });
        this.Register(StringDecoder2.GetString(1580582547), new int[] { 0x278A });
        this.Register(StringDecoder2.GetString(1580582564), new int[] { 0x278B });
        this.Register(StringDecoder2.GetString(1580582585), new int[] { 0x278C });
        this.Register(StringDecoder2.GetString(1580582578), new int[] { 0x278D });
        this.Register(StringDecoder2.GetString(1580581191), new int[] { 0x278E });
        this.Register(StringDecoder2.GetString(1580581208), new int[] { 0x278F });
        this.Register(StringDecoder2.GetString(1580581229), new int[] { 0x2790 });
        this.Register(StringDecoder2.GetString(1580581222), new int[] { 0x2791 });
        this.Register(StringDecoder2.GetString(1580581243), new int[] { 0x2792 });
        this.Register(StringDecoder2.GetString(1580581132), new int[] { 0x2793 });
        this.Register(StringDecoder2.GetString(1580581121), new int[] { 0x2794 });
        // 0x2192, 0x2194 and 0x2195, on this call and the next two, fill the places of 0x2795 to
        // 0x2797, and 0x2193 is not registered.
        this.Register(StringDecoder2.GetString(1580581146), new int[] { 0x2192 });
        this.Register(StringDecoder2.GetString(1580581167), new int[] { 0x2194 });
        this.Register(StringDecoder2.GetString(1580581152), new int[] { 0x2195 });
        // 0x2798 through 0x27AF follow as 24 consecutive values.
        this.Register(StringDecoder2.GetString(1580581173), new int[] { 0x2798 });
        this.Register(StringDecoder2.GetString(1580581326), new int[] { 0x2799 });
        this.Register(StringDecoder2.GetString(1580581315), new int[] { 0x279A });
        this.Register(StringDecoder2.GetString(1580581332), new int[] { 0x279B });
        this.Register(StringDecoder2.GetString(1580581353), new int[] { 0x279C });
        this.Register(StringDecoder2.GetString(1580581346), new int[] { 0x279D });
        this.Register(StringDecoder2.GetString(1580581367), new int[] { 0x279E });
        this.Register(StringDecoder2.GetString(1580581256), new int[] { 0x279F });
        this.Register(StringDecoder2.GetString(1580581277), new int[] { 0x27A0 });
        this.Register(StringDecoder2.GetString(1580581270), new int[] { 0x27A1 });
        this.Register(StringDecoder2.GetString(1580581291), new int[] { 0x27A2 });
        this.Register(StringDecoder2.GetString(1580581308), new int[] { 0x27A3 });
        this.Register(StringDecoder2.GetString(1580581297), new int[] { 0x27A4 });
        this.Register(StringDecoder2.GetString(1580580938), new int[] { 0x27A5 });
        this.Register(StringDecoder2.GetString(1580580959), new int[] { 0x27A6 });
        this.Register(StringDecoder2.GetString(1580580944), new int[] { 0x27A7 });
        this.Register(StringDecoder2.GetString(1580580965), new int[] { 0x27A8 });
        this.Register(StringDecoder2.GetString(1580580990), new int[] { 0x27A9 });
        this.Register(StringDecoder2.GetString(1580580979), new int[] { 0x27AA });
        this.Register(StringDecoder2.GetString(1580580868), new int[] { 0x27AB });
        this.Register(StringDecoder2.GetString(1580580889), new int[] { 0x27AC });
        this.Register(StringDecoder2.GetString(1580580882), new int[] { 0x27AD });
        this.Register(StringDecoder2.GetString(1580580903), new int[] { 0x27AE });
        this.Register(StringDecoder2.GetString(1580580920), new int[] { 0x27AF });
        // 0x27B0 is skipped, and the table ends with 0x27B1 through 0x27BE, fourteen consecutive
        // values.
        this.Register(StringDecoder2.GetString(1580581069), new int[] { 0x27B1 });
        this.Register(StringDecoder2.GetString(1580581062), new int[] { 0x27B2 });
        this.Register(StringDecoder2.GetString(1580581083), new int[] { 0x27B3 });
        this.Register(StringDecoder2.GetString(1580581100), new int[] { 0x27B4 });
        this.Register(StringDecoder2.GetString(1580581089), new int[] { 0x27B5 });
        this.Register(StringDecoder2.GetString(1580581114), new int[] { 0x27B6 });
        this.Register(StringDecoder2.GetString(1580581007), new int[] { 0x27B7 });
        this.Register(StringDecoder2.GetString(1580580992), new int[] { 0x27B8 });
        this.Register(StringDecoder2.GetString(1580581013), new int[] { 0x27B9 });
        this.Register(StringDecoder2.GetString(1580581038), new int[] { 0x27BA });
        this.Register(StringDecoder2.GetString(1580581027), new int[] { 0x27BB });
        this.Register(StringDecoder2.GetString(1580581044), new int[] { 0x27BC });
        this.Register(StringDecoder2.GetString(1580581705), new int[] { 0x27BD });
        // This is the last pair, so any value above 0x27BE has no name in this table.
        this.Register(StringDecoder2.GetString(1580581698), new int[] { 0x27BE });
    }

    /// <summary>
    /// Gets known Zapf Dingbats encoding.
    /// </summary>
    public static SymbolTable2 GetInstance()
    {
        // GetInstance never builds a table itself. The instance already exists once the static
        // constructor has run, so repeated calls return the same object.
        return SymbolTable2.instance;
    }

    /// <summary>
    /// Counts the names paired with value a. For 0x0020, that is the one name it shares with
    /// 0x00A0. The uint is cast to int, so in an unchecked context a value above int.MaxValue
    /// becomes negative before the lookup.
    /// </summary>
    public int CountDigits(uint a)
    {
        // The result is the length of the array that GetNames returns, which is also the exclusive
        // upper bound for b in FormatCode(a, b).
        return base.GetNames((int)a).Length;
    }

    /// <summary>
    /// Returns the b-th name paired with value a, so b counts from zero and must stay below
    /// CountDigits(a).
    /// </summary>
    public string FormatCode(uint a, int b)
    {
        // The uint value is cast to int in the same way as in CountDigits, so both methods look up
        // the same key for a.
        var names = base.GetNames((int)a);
        // A b that is negative or not below names.Length is out of range for this index access.
        return names[b];
    }

    /// <summary>
    /// Returns one name for value a without taking an index and leaves the choice to GetFirstName;
    /// the two-argument overload reaches every name.
    /// </summary>
    public string FormatCode(uint a)
    {
        return base.GetFirstName((int)a);
    }

    /// <summary>
    /// Returns the b-th value paired with name a. For the name registered with both 0x0020 and
    /// 0x00A0, b ranges over both entries and must stay below GetLength(a).
    /// </summary>
    public uint ParseCode(string a, int b)
    {
        // GetIndices is looked up by the string a itself, so a must match the registered name
        // text.
        var indices = base.GetIndices(a);
        // The stored int is cast to uint. Every value registered here is positive and below
        // 0x10000, so the cast leaves it unchanged.
        return (uint)indices[b];
    }

    /// <summary>
    /// Gives the number of values paired with name a, which is the exclusive upper bound for b in
    /// ParseCode(a, b).
    /// </summary>
    public int GetLength(string a)
    {
        return base.GetIndices(a).Length;
    }

    /// <summary>
    /// Returns one value for name a and leaves the choice among several to GetFirstIndex. For the
    /// name registered with 0x0020 and 0x00A0, only one of them comes back.
    /// </summary>
    public uint ParseCode(string a)
    {
        return (uint)base.GetFirstIndex(a);
    }
}
