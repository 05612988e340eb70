/// <summary>
/// Holds a fixed set of text pairs that are added only in the constructor and never changed in this
/// class. There are 165 pairs from 330 StringTable.Get calls. Every new instance repeats all of
/// those lookups, so building one is not free.
/// </summary>
internal sealed class MappingTable : TableBase
{
	/// <summary>
	/// C# runs base(flag) before any statement in this body. Whatever TableBase sets up from flag
	/// is therefore already in place when the first Add runs. The meaning of flag belongs to
	/// TableBase.
	/// </summary>
	public MappingTable(bool flag) : base(flag)
	{
		// In each call the first Get supplies the first argument to Add and the second Get
		// supplies the second. The integers are ids into StringTable, not values. Changing one
		// digit selects different text, so edit a pair only with the ids of the intended entries.
		// Swapping the two ids in a call reverses that pair.
		Add(StringTable.Get(515996191), StringTable.Get(516137983));
		Add(StringTable.Get(516477824), StringTable.Get(516137808));
		Add(StringTable.Get(516477846), StringTable.Get(516137902));
		Add(StringTable.Get(516039074), StringTable.Get(516140022));
		Add(StringTable.Get(515996723), StringTable.Get(516137877));
		Add(StringTable.Get(516477852), StringTable.Get(516137794));
		Add(StringTable.Get(515996688), StringTable.Get(516137952));
		Add(StringTable.Get(516039900), StringTable.Get(516139137));
		Add(StringTable.Get(516477922), StringTable.Get(516137863));
		Add(StringTable.Get(516477928), StringTable.Get(516138634));
		Add(StringTable.Get(516039434), StringTable.Get(516139156));
		Add(StringTable.Get(516039220), StringTable.Get(516138649));
		Add(StringTable.Get(516477950), StringTable.Get(516137921));
		Add(StringTable.Get(516477892), StringTable.Get(516138265));
		Add(StringTable.Get(515997638), StringTable.Get(516139085));
		Add(StringTable.Get(516039508), StringTable.Get(516139239));
		Add(StringTable.Get(515996607), StringTable.Get(516138686));
		Add(StringTable.Get(515995879), StringTable.Get(516138728));
		Add(StringTable.Get(515935233), StringTable.Get(516139242));
		Add(StringTable.Get(516477898), StringTable.Get(516137515));
		Add(StringTable.Get(516477904), StringTable.Get(516137529));
		Add(StringTable.Get(516477478), StringTable.Get(516137490));
		Add(StringTable.Get(516477484), StringTable.Get(516137949));
		Add(StringTable.Get(516039658), StringTable.Get(516139261));
		Add(StringTable.Get(515994604), StringTable.Get(516137661));
		Add(StringTable.Get(516039214), StringTable.Get(516139200));
		Add(StringTable.Get(515997229), StringTable.Get(516139186));
		Add(StringTable.Get(516039196), StringTable.Get(516139219));
		Add(StringTable.Get(516039248), StringTable.Get(516138790));
		Add(StringTable.Get(516039034), StringTable.Get(516139869));
		Add(StringTable.Get(515996838), StringTable.Get(516137595));
		Add(StringTable.Get(516477490), StringTable.Get(516137545));
		Add(StringTable.Get(516477496), StringTable.Get(516137634));
		Add(StringTable.Get(516477454), StringTable.Get(516137581));
		Add(StringTable.Get(516039346), StringTable.Get(516138793));
		Add(StringTable.Get(515997202), StringTable.Get(516138812));
		Add(StringTable.Get(516039352), StringTable.Get(516138767));
		Add(StringTable.Get(516039458), StringTable.Get(516138564));
		Add(StringTable.Get(516039310), StringTable.Get(516138770));
		Add(StringTable.Get(515995828), StringTable.Get(516138691));
		Add(StringTable.Get(516039322), StringTable.Get(516138853));
		Add(StringTable.Get(515997292), StringTable.Get(516138856));
		Add(StringTable.Get(515996804), StringTable.Get(516137614));
		Add(StringTable.Get(516039514), StringTable.Get(516137274));
		Add(StringTable.Get(516477460), StringTable.Get(516137706));
		Add(StringTable.Get(515996875), StringTable.Get(516137720));
		Add(StringTable.Get(515996828), StringTable.Get(516137263));
		Add(StringTable.Get(516477466), StringTable.Get(516138299));
		Add(StringTable.Get(516477536), StringTable.Get(516137628));
		Add(StringTable.Get(516039028), StringTable.Get(516137228));
		Add(StringTable.Get(516039362), StringTable.Get(516138875));
		Add(StringTable.Get(515996916), StringTable.Get(516137681));
		Add(StringTable.Get(516038960), StringTable.Get(516138830));
		Add(StringTable.Get(516038936), StringTable.Get(516138833));
		Add(StringTable.Get(516039266), StringTable.Get(516138249));
		Add(StringTable.Get(515997259), StringTable.Get(516138916));
		Add(StringTable.Get(516039044), StringTable.Get(516138578));
		Add(StringTable.Get(516039102), StringTable.Get(516138935));
		Add(StringTable.Get(516038976), StringTable.Get(516137400));
		Add(StringTable.Get(516039428), StringTable.Get(516138510));
		Add(StringTable.Get(516039160), StringTable.Get(516138938));
		Add(StringTable.Get(515996433), StringTable.Get(516137320));
		Add(StringTable.Get(516477558), StringTable.Get(516137286));
		Add(StringTable.Get(516477564), StringTable.Get(516137311));
		Add(StringTable.Get(516477506), StringTable.Get(516137242));
		Add(StringTable.Get(516039130), StringTable.Get(516138893));
		Add(StringTable.Get(515997363), StringTable.Get(516138896));
		Add(StringTable.Get(516038710), StringTable.Get(516138979));
		Add(StringTable.Get(515997322), StringTable.Get(516138998));
		Add(StringTable.Get(516038924), StringTable.Get(516137386));
		Add(StringTable.Get(516477512), StringTable.Get(516137367));
		Add(StringTable.Get(516038716), StringTable.Get(516139001));
		Add(StringTable.Get(515994013), StringTable.Get(516138656));
		Add(StringTable.Get(516038664), StringTable.Get(516138956));
		Add(StringTable.Get(516039486), StringTable.Get(516139931));
		Add(StringTable.Get(516477534), StringTable.Get(516139381));
		Add(StringTable.Get(516039652), StringTable.Get(516139333));
		Add(StringTable.Get(516039080), StringTable.Get(516137779));
		Add(StringTable.Get(516039420), StringTable.Get(516138615));
		Add(StringTable.Get(516477604), StringTable.Get(516139349));
		// The ids come from several unrelated ranges, and neither column is sorted. A lookup
		// should therefore not depend on id order. The calls still run top to bottom, so the
		// entries reach Add in exactly the order listed here.
		Add(StringTable.Get(515989677), StringTable.Get(516133897));
		Add(StringTable.Get(516039526), StringTable.Get(516138975));
		Add(StringTable.Get(516039612), StringTable.Get(516134332));
		Add(StringTable.Get(515997148), StringTable.Get(516137846));
		Add(StringTable.Get(516039316), StringTable.Get(516139740));
		Add(StringTable.Get(515996636), StringTable.Get(516137728));
		Add(StringTable.Get(515989861), StringTable.Get(516139957));
		Add(StringTable.Get(516038918), StringTable.Get(516139904));
		Add(StringTable.Get(516038948), StringTable.Get(516139426));
		Add(StringTable.Get(516038658), StringTable.Get(516138186));
		Add(StringTable.Get(515989590), StringTable.Get(516139763));
		Add(StringTable.Get(516039640), StringTable.Get(516137992));
		Add(StringTable.Get(515995694), StringTable.Get(516139442));
		Add(StringTable.Get(516477610), StringTable.Get(516138525));
		Add(StringTable.Get(516039634), StringTable.Get(516139855));
		Add(StringTable.Get(516039924), StringTable.Get(516002871));
		Add(StringTable.Get(516039894), StringTable.Get(516139010));
		Add(StringTable.Get(515997669), StringTable.Get(516139016));
		Add(StringTable.Get(516039930), StringTable.Get(516002834));
		Add(StringTable.Get(515996380), StringTable.Get(516138705));
		Add(StringTable.Get(516039774), StringTable.Get(516138411));
		Add(StringTable.Get(515996610), StringTable.Get(516138131));
		Add(StringTable.Get(516039226), StringTable.Get(516139708));
		Add(StringTable.Get(515996145), StringTable.Get(516138449));
		Add(StringTable.Get(516039872), StringTable.Get(516002941));
		Add(StringTable.Get(515996524), StringTable.Get(516138118));
		Add(StringTable.Get(515989565), StringTable.Get(516139695));
		Add(StringTable.Get(516477616), StringTable.Get(516138436));
		Add(StringTable.Get(516039148), StringTable.Get(516133436));
		// This second id sits outside the range most values use. It is still an ordinary
		// StringTable id and needs the same care as any other.
		Add(StringTable.Get(516039340), StringTable.Get(515967158));
		Add(StringTable.Get(516038688), StringTable.Get(516138272));
		Add(StringTable.Get(516477574), StringTable.Get(516139175));
		Add(StringTable.Get(516039814), StringTable.Get(516139394));
		Add(StringTable.Get(516039464), StringTable.Get(516139410));
		Add(StringTable.Get(516477580), StringTable.Get(516139490));
		Add(StringTable.Get(516039236), StringTable.Get(516137766));
		Add(StringTable.Get(516039414), StringTable.Get(516139727));
		Add(StringTable.Get(516039736), StringTable.Get(516138084));
		Add(StringTable.Get(516477586), StringTable.Get(516139506));
		Add(StringTable.Get(516038930), StringTable.Get(516139535));
		Add(StringTable.Get(515989889), StringTable.Get(516138318));
		Add(StringTable.Get(515997410), StringTable.Get(516138539));
		// The handling of a repeated first value or a failed lookup belongs to TableBase.Add and
		// StringTable.Get, not to this class. Check both before adding, removing or reordering
		// pairs. An added pair whose first value matches an existing one may replace the earlier
		// entry, be ignored or throw, and the shown code does not say which.
		Add(StringTable.Get(516039804), StringTable.Get(516140811));
		Add(StringTable.Get(516039272), StringTable.Get(516138062));
		Add(StringTable.Get(516039368), StringTable.Get(516139639));
		Add(StringTable.Get(516039798), StringTable.Get(516140912));
		Add(StringTable.Get(515995985), StringTable.Get(516133057));
		Add(StringTable.Get(515997520), StringTable.Get(516138390));
		Add(StringTable.Get(516039168), StringTable.Get(516139458));
		Add(StringTable.Get(516039532), StringTable.Get(516139038));
		Add(StringTable.Get(515989842), StringTable.Get(516139973));
		Add(StringTable.Get(516039538), StringTable.Get(516139126));
		Add(StringTable.Get(515990240), StringTable.Get(516139997));
		Add(StringTable.Get(515989913), StringTable.Get(516134272));
		Add(StringTable.Get(516039554), StringTable.Get(516137755));
		Add(StringTable.Get(516038954), StringTable.Get(516139278));
		Add(StringTable.Get(515996248), StringTable.Get(516138358));
		Add(StringTable.Get(516039022), StringTable.Get(516139289));
		Add(StringTable.Get(516477592), StringTable.Get(516139474));
		Add(StringTable.Get(515994761), StringTable.Get(516138555));
		Add(StringTable.Get(516039050), StringTable.Get(516133917));
		Add(StringTable.Get(516039850), StringTable.Get(516138425));
		Add(StringTable.Get(515996484), StringTable.Get(516138238));
		Add(StringTable.Get(516039056), StringTable.Get(516139751));
		Add(StringTable.Get(515996104), StringTable.Get(516138044));
		Add(StringTable.Get(516039190), StringTable.Get(516138208));
		Add(StringTable.Get(516039142), StringTable.Get(516139657));
		Add(StringTable.Get(516477678), StringTable.Get(516138030));
		Add(StringTable.Get(515989800), StringTable.Get(516028415));
		Add(StringTable.Get(515995678), StringTable.Get(516139042));
		Add(StringTable.Get(516039752), StringTable.Get(516138334));
		Add(StringTable.Get(516039154), StringTable.Get(516138154));
		Add(StringTable.Get(516039118), StringTable.Get(516139603));
		Add(StringTable.Get(516039746), StringTable.Get(516140985));
		Add(StringTable.Get(516039628), StringTable.Get(516139304));
		Add(StringTable.Get(515996047), StringTable.Get(516141021));
		Add(StringTable.Get(516477684), StringTable.Get(516139058));
		Add(StringTable.Get(515989929), StringTable.Get(516139572));
		Add(StringTable.Get(516038998), StringTable.Get(516138076));
		Add(StringTable.Get(516039124), StringTable.Get(516139589));
		Add(StringTable.Get(516477690), StringTable.Get(516140949));
		Add(StringTable.Get(516039856), StringTable.Get(516138471));
		Add(StringTable.Get(516039664), StringTable.Get(516138097));
		Add(StringTable.Get(515989540), StringTable.Get(516139546));
		// This is the last pair. A new pair goes above the closing brace and follows the same
		// two-id form, so the count becomes 166.
		Add(StringTable.Get(516477632), StringTable.Get(516138487));
	}
}
