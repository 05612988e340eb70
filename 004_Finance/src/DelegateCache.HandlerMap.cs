/*
 * Builds an int-keyed lookup table from a ValueTable, mapping each value the table yields to a
 * HandlerEntry that pairs that table constant with a handler delegate. CreateHandlerMap reads 205
 * table constants, one Add per constant, and uses each constant's GetValue result as the key. Each
 * delegate is held in its own static HandlerCache field and is created from its method only while
 * that field is still null. Later builds therefore reuse the same delegate instances under
 * whatever keys the new table produces. Every call returns a new dictionary that no other code
 * holds.
 */
using System.Collections.Generic;

internal sealed partial class DelegateCache
{
	/// <summary>
	/// The table must be non-null. The first argument evaluated below is
	/// table.Constant096.GetValue(), so a null table throws NullReferenceException before any
	/// HandlerCache slot is read or written and before any entry exists.
	/// </summary>
	private static Dictionary<int, HandlerEntry> CreateHandlerMap(ValueTable table)
	{
		// The capacity of 256 is larger than the 205 Add calls that follow, so the dictionary does
		// not have to grow while this method fills it. The number is only a sizing hint: more
		// entries would still be accepted, with a resize once the count passes the capacity.
		Dictionary<int, HandlerEntry> dictionary = new Dictionary<int, HandlerEntry>(256);
		// Arguments run left to right. GetValue on the constant yields the key first, then
		// HandlerSlot169 is read. Only when that slot is null is a delegate made from CreateArray
		// and stored in it, and HandlerEntry is then built around that delegate. All of this
		// happens before Add runs.
		dictionary.Add(table.Constant096.GetValue(), new HandlerEntry(table.Constant096, HandlerCache.HandlerSlot169 ?? (HandlerCache.HandlerSlot169 = CreateArray)));
		// Keys must be unique across the table. Suppose Constant096 and Constant061 both returned
		// 5. The previous line would insert key 5, and this Add would throw ArgumentException, so
		// no map would be returned. HandlerSlot175 would still already hold its new delegate,
		// because arguments are evaluated before Add is called.
		dictionary.Add(table.Constant061.GetValue(), new HandlerEntry(table.Constant061, HandlerCache.HandlerSlot175 ?? (HandlerCache.HandlerSlot175 = HandleOpcode061)));
		// Each line must use its own HandlerCache slot. If a later line named HandlerSlot044 again
		// with a different method, the ?? would hand back the delegate already stored here, and
		// the other method would silently never be registered.
		dictionary.Add(table.Constant107.GetValue(), new HandlerEntry(table.Constant107, HandlerCache.HandlerSlot044 ?? (HandlerCache.HandlerSlot044 = HandleOpcode107)));
		// The same delegate can end up under different keys in different maps. If one table's
		// Constant086 gives 12 and another table's gives 99, both maps hold the HandlerSlot157
		// delegate, once under 12 and once under 99.
		dictionary.Add(table.Constant086.GetValue(), new HandlerEntry(table.Constant086, HandlerCache.HandlerSlot157 ?? (HandlerCache.HandlerSlot157 = HandleOpcode086)));
		// Slot numbers and constant numbers are unrelated. The pairing of Constant019 with
		// HandlerSlot125 and HandleOpcode019 is fixed only by this line, so moving a slot name to
		// another line changes which delegate that constant gets.
		dictionary.Add(table.Constant019.GetValue(), new HandlerEntry(table.Constant019, HandlerCache.HandlerSlot125 ?? (HandlerCache.HandlerSlot125 = HandleOpcode019)));
		// If HandlerSlot031 is already non-null when this line runs, whatever delegate is stored
		// there is used, and HandleOpcode135 is not consulted at all.
		dictionary.Add(table.Constant135.GetValue(), new HandlerEntry(table.Constant135, HandlerCache.HandlerSlot031 ?? (HandlerCache.HandlerSlot031 = HandleOpcode135)));
		// GetValue is called once per constant per build, in the order the lines appear. A single
		// build therefore makes 205 GetValue calls, and any side effect they have runs that many
		// times.
		dictionary.Add(table.Constant213.GetValue(), new HandlerEntry(table.Constant213, HandlerCache.HandlerSlot196 ?? (HandlerCache.HandlerSlot196 = HandleOpcode213)));
		dictionary.Add(table.Constant108.GetValue(), new HandlerEntry(table.Constant108, HandlerCache.HandlerSlot161 ?? (HandlerCache.HandlerSlot161 = HandleOpcode108)));
		dictionary.Add(table.Constant095.GetValue(), new HandlerEntry(table.Constant095, HandlerCache.HandlerSlot068 ?? (HandlerCache.HandlerSlot068 = HandleOpcode095)));
		// Any int is an acceptable key, including zero and negative numbers. A GetValue result of
		// -3 is as valid here as 200; the capacity of 256 does not restrict keys to 0..255.
		dictionary.Add(table.Constant073.GetValue(), new HandlerEntry(table.Constant073, HandlerCache.HandlerSlot043 ?? (HandlerCache.HandlerSlot043 = HandleOpcode073)));
		dictionary.Add(table.Constant011.GetValue(), new HandlerEntry(table.Constant011, HandlerCache.HandlerSlot078 ?? (HandlerCache.HandlerSlot078 = HandleOpcode011)));
		// Line order does not affect lookups, because entries are found by key. Order matters only
		// for which Add throws when two constants collide, and for which slots are already filled
		// when that happens.
		dictionary.Add(table.Constant182.GetValue(), new HandlerEntry(table.Constant182, HandlerCache.HandlerSlot083 ?? (HandlerCache.HandlerSlot083 = HandleOpcode182)));
		dictionary.Add(table.Constant105.GetValue(), new HandlerEntry(table.Constant105, HandlerCache.HandlerSlot184 ?? (HandlerCache.HandlerSlot184 = HandleOpcode105)));
		dictionary.Add(table.Constant196.GetValue(), new HandlerEntry(table.Constant196, HandlerCache.HandlerSlot028 ?? (HandlerCache.HandlerSlot028 = HandleOpcode196)));
		dictionary.Add(table.Constant211.GetValue(), new HandlerEntry(table.Constant211, HandlerCache.HandlerSlot097 ?? (HandlerCache.HandlerSlot097 = HandleOpcode211)));
		dictionary.Add(table.Constant022.GetValue(), new HandlerEntry(table.Constant022, HandlerCache.HandlerSlot045 ?? (HandlerCache.HandlerSlot045 = HandleOpcode022)));
		// HandlerEntry receives the constant object itself, not only its int. A caller holding an
		// entry found under Constant178's value can still reach Constant178 through the entry.
		dictionary.Add(table.Constant178.GetValue(), new HandlerEntry(table.Constant178, HandlerCache.HandlerSlot107 ?? (HandlerCache.HandlerSlot107 = HandleOpcode178)));
		dictionary.Add(table.Constant071.GetValue(), new HandlerEntry(table.Constant071, HandlerCache.HandlerSlot194 ?? (HandlerCache.HandlerSlot194 = HandleOpcode071)));
		dictionary.Add(table.Constant147.GetValue(), new HandlerEntry(table.Constant147, HandlerCache.HandlerSlot158 ?? (HandlerCache.HandlerSlot158 = HandleOpcode147)));
		dictionary.Add(table.Constant155.GetValue(), new HandlerEntry(table.Constant155, HandlerCache.HandlerSlot205 ?? (HandlerCache.HandlerSlot205 = HandleOpcode155)));
		dictionary.Add(table.Constant160.GetValue(), new HandlerEntry(table.Constant160, HandlerCache.HandlerSlot189 ?? (HandlerCache.HandlerSlot189 = HandleOpcode160)));
		// Each handler is named without an instance inside a static method, so each must be a
		// static method. The delegates therefore carry no target object, and sharing them between
		// maps built from different tables shares no per-table instance through the delegate.
		dictionary.Add(table.Constant181.GetValue(), new HandlerEntry(table.Constant181, HandlerCache.HandlerSlot156 ?? (HandlerCache.HandlerSlot156 = HandleOpcode181)));
		dictionary.Add(table.Constant002.GetValue(), new HandlerEntry(table.Constant002, HandlerCache.HandlerSlot115 ?? (HandlerCache.HandlerSlot115 = HandleOpcode002)));
		dictionary.Add(table.Constant046.GetValue(), new HandlerEntry(table.Constant046, HandlerCache.HandlerSlot087 ?? (HandlerCache.HandlerSlot087 = HandleOpcode046)));
		dictionary.Add(table.Constant069.GetValue(), new HandlerEntry(table.Constant069, HandlerCache.HandlerSlot007 ?? (HandlerCache.HandlerSlot007 = HandleOpcode069)));
		dictionary.Add(table.Constant207.GetValue(), new HandlerEntry(table.Constant207, HandlerCache.HandlerSlot166 ?? (HandlerCache.HandlerSlot166 = HandleOpcode207)));
		dictionary.Add(table.Constant175.GetValue(), new HandlerEntry(table.Constant175, HandlerCache.HandlerSlot143 ?? (HandlerCache.HandlerSlot143 = HandleOpcode175)));
		// Add is used rather than the indexer setter. With the indexer, two constants yielding the
		// same int would leave the later line's entry in place and silently drop the earlier one,
		// instead of throwing.
		dictionary.Add(table.Constant136.GetValue(), new HandlerEntry(table.Constant136, HandlerCache.HandlerSlot126 ?? (HandlerCache.HandlerSlot126 = HandleOpcode136)));
		dictionary.Add(table.Constant186.GetValue(), new HandlerEntry(table.Constant186, HandlerCache.HandlerSlot057 ?? (HandlerCache.HandlerSlot057 = HandleOpcode186)));
		dictionary.Add(table.Constant133.GetValue(), new HandlerEntry(table.Constant133, HandlerCache.HandlerSlot123 ?? (HandlerCache.HandlerSlot123 = HandleOpcode133)));
		dictionary.Add(table.Constant140.GetValue(), new HandlerEntry(table.Constant140, HandlerCache.HandlerSlot094 ?? (HandlerCache.HandlerSlot094 = HandleOpcode140)));
		dictionary.Add(table.Constant076.GetValue(), new HandlerEntry(table.Constant076, HandlerCache.HandlerSlot090 ?? (HandlerCache.HandlerSlot090 = HandleOpcode076)));
		// After a build that throws partway, the slots filled before the failure stay filled. A
		// retry reuses those delegates and creates only the ones for slots that are still null.
		dictionary.Add(table.Constant170.GetValue(), new HandlerEntry(table.Constant170, HandlerCache.HandlerSlot027 ?? (HandlerCache.HandlerSlot027 = HandleOpcode170)));
		dictionary.Add(table.Constant177.GetValue(), new HandlerEntry(table.Constant177, HandlerCache.HandlerSlot127 ?? (HandlerCache.HandlerSlot127 = HandleOpcode177)));
		dictionary.Add(table.Constant204.GetValue(), new HandlerEntry(table.Constant204, HandlerCache.HandlerSlot096 ?? (HandlerCache.HandlerSlot096 = HandleOpcode204)));
		dictionary.Add(table.Constant209.GetValue(), new HandlerEntry(table.Constant209, HandlerCache.HandlerSlot200 ?? (HandlerCache.HandlerSlot200 = HandleOpcode209)));
		dictionary.Add(table.Constant016.GetValue(), new HandlerEntry(table.Constant016, HandlerCache.HandlerSlot182 ?? (HandlerCache.HandlerSlot182 = HandleOpcode016)));
		dictionary.Add(table.Constant082.GetValue(), new HandlerEntry(table.Constant082, HandlerCache.HandlerSlot142 ?? (HandlerCache.HandlerSlot142 = HandleOpcode082)));
		// Registered like every other entry: a lookup of Constant197's value returns this entry.
		// Building the map does not invoke ThrowUnsupported; what happens when it runs depends on
		// that method alone.
		dictionary.Add(table.Constant197.GetValue(), new HandlerEntry(table.Constant197, HandlerCache.HandlerSlot195 ?? (HandlerCache.HandlerSlot195 = ThrowUnsupported)));
		dictionary.Add(table.Constant114.GetValue(), new HandlerEntry(table.Constant114, HandlerCache.HandlerSlot065 ?? (HandlerCache.HandlerSlot065 = HandleOpcode114)));
		dictionary.Add(table.Constant185.GetValue(), new HandlerEntry(table.Constant185, HandlerCache.HandlerSlot162 ?? (HandlerCache.HandlerSlot162 = HandleOpcode185)));
		dictionary.Add(table.Constant199.GetValue(), new HandlerEntry(table.Constant199, HandlerCache.HandlerSlot100 ?? (HandlerCache.HandlerSlot100 = HandleOpcode199)));
		// No handler runs during the build. Each line at most converts a method group to a
		// delegate, so methods such as DiscardTop execute only when some caller invokes the stored
		// delegate.
		dictionary.Add(table.Constant090.GetValue(), new HandlerEntry(table.Constant090, HandlerCache.HandlerSlot035 ?? (HandlerCache.HandlerSlot035 = DiscardTop)));
		dictionary.Add(table.Constant039.GetValue(), new HandlerEntry(table.Constant039, HandlerCache.HandlerSlot192 ?? (HandlerCache.HandlerSlot192 = HandleOpcode039)));
		dictionary.Add(table.Constant149.GetValue(), new HandlerEntry(table.Constant149, HandlerCache.HandlerSlot118 ?? (HandlerCache.HandlerSlot118 = HandleOpcode149)));
		dictionary.Add(table.Constant161.GetValue(), new HandlerEntry(table.Constant161, HandlerCache.HandlerSlot093 ?? (HandlerCache.HandlerSlot093 = HandleOpcode161)));
		dictionary.Add(table.Constant094.GetValue(), new HandlerEntry(table.Constant094, HandlerCache.HandlerSlot016 ?? (HandlerCache.HandlerSlot016 = HandleOpcode094)));
		dictionary.Add(table.Constant202.GetValue(), new HandlerEntry(table.Constant202, HandlerCache.HandlerSlot119 ?? (HandlerCache.HandlerSlot119 = HandleOpcode202)));
		dictionary.Add(table.Constant060.GetValue(), new HandlerEntry(table.Constant060, HandlerCache.HandlerSlot063 ?? (HandlerCache.HandlerSlot063 = HandleOpcode060)));
		dictionary.Add(table.Constant189.GetValue(), new HandlerEntry(table.Constant189, HandlerCache.HandlerSlot102 ?? (HandlerCache.HandlerSlot102 = HandleOpcode189)));
		// Traced example: if Constant010.GetValue() returns 3, then map[3] is a HandlerEntry
		// holding Constant010 and the delegate from HandlerSlot026. On the first build, that
		// delegate is made from PushValue.
		dictionary.Add(table.Constant010.GetValue(), new HandlerEntry(table.Constant010, HandlerCache.HandlerSlot026 ?? (HandlerCache.HandlerSlot026 = PushValue)));
		dictionary.Add(table.Constant146.GetValue(), new HandlerEntry(table.Constant146, HandlerCache.HandlerSlot041 ?? (HandlerCache.HandlerSlot041 = HandleOpcode146)));
		// Removing a line leaves that constant's value with no entry, so a lookup for it misses.
		// HandlerSlot106 would then stay null unless something else assigns it.
		dictionary.Add(table.Constant034.GetValue(), new HandlerEntry(table.Constant034, HandlerCache.HandlerSlot106 ?? (HandlerCache.HandlerSlot106 = ConvertToBool)));
		dictionary.Add(table.Constant174.GetValue(), new HandlerEntry(table.Constant174, HandlerCache.HandlerSlot099 ?? (HandlerCache.HandlerSlot099 = HandleOpcode174)));
		dictionary.Add(table.Constant101.GetValue(), new HandlerEntry(table.Constant101, HandlerCache.HandlerSlot038 ?? (HandlerCache.HandlerSlot038 = HandleOpcode101)));
		dictionary.Add(table.Constant084.GetValue(), new HandlerEntry(table.Constant084, HandlerCache.HandlerSlot159 ?? (HandlerCache.HandlerSlot159 = HandleOpcode084)));
		dictionary.Add(table.Constant070.GetValue(), new HandlerEntry(table.Constant070, HandlerCache.HandlerSlot114 ?? (HandlerCache.HandlerSlot114 = HandleOpcode070)));
		dictionary.Add(table.Constant089.GetValue(), new HandlerEntry(table.Constant089, HandlerCache.HandlerSlot011 ?? (HandlerCache.HandlerSlot011 = HandleOpcode089)));
		dictionary.Add(table.Constant009.GetValue(), new HandlerEntry(table.Constant009, HandlerCache.HandlerSlot084 ?? (HandlerCache.HandlerSlot084 = HandleOpcode009)));
		dictionary.Add(table.Constant064.GetValue(), new HandlerEntry(table.Constant064, HandlerCache.HandlerSlot202 ?? (HandlerCache.HandlerSlot202 = HandleOpcode064)));
		dictionary.Add(table.Constant003.GetValue(), new HandlerEntry(table.Constant003, HandlerCache.HandlerSlot121 ?? (HandlerCache.HandlerSlot121 = HandleOpcode003)));
		dictionary.Add(table.Constant127.GetValue(), new HandlerEntry(table.Constant127, HandlerCache.HandlerSlot020 ?? (HandlerCache.HandlerSlot020 = HandleOpcode127)));
		dictionary.Add(table.Constant023.GetValue(), new HandlerEntry(table.Constant023, HandlerCache.HandlerSlot008 ?? (HandlerCache.HandlerSlot008 = HandleOpcode023)));
		dictionary.Add(table.Constant183.GetValue(), new HandlerEntry(table.Constant183, HandlerCache.HandlerSlot188 ?? (HandlerCache.HandlerSlot188 = HandleOpcode183)));
		dictionary.Add(table.Constant143.GetValue(), new HandlerEntry(table.Constant143, HandlerCache.HandlerSlot092 ?? (HandlerCache.HandlerSlot092 = HandleOpcode143)));
		dictionary.Add(table.Constant180.GetValue(), new HandlerEntry(table.Constant180, HandlerCache.HandlerSlot138 ?? (HandlerCache.HandlerSlot138 = HandleOpcode180)));
		// A new line needs three things: a constant whose value differs from all existing keys, a
		// HandlerCache slot no other line uses, and a method convertible to that slot's delegate
		// type.
		dictionary.Add(table.Constant173.GetValue(), new HandlerEntry(table.Constant173, HandlerCache.HandlerSlot148 ?? (HandlerCache.HandlerSlot148 = ConvertToShort)));
		dictionary.Add(table.Constant043.GetValue(), new HandlerEntry(table.Constant043, HandlerCache.HandlerSlot145 ?? (HandlerCache.HandlerSlot145 = HandleOpcode043)));
		dictionary.Add(table.Constant195.GetValue(), new HandlerEntry(table.Constant195, HandlerCache.HandlerSlot014 ?? (HandlerCache.HandlerSlot014 = HandleOpcode195)));
		dictionary.Add(table.Constant040.GetValue(), new HandlerEntry(table.Constant040, HandlerCache.HandlerSlot010 ?? (HandlerCache.HandlerSlot010 = HandleOpcode040)));
		dictionary.Add(table.Constant214.GetValue(), new HandlerEntry(table.Constant214, HandlerCache.HandlerSlot160 ?? (HandlerCache.HandlerSlot160 = HandleOpcode214)));
		dictionary.Add(table.Constant012.GetValue(), new HandlerEntry(table.Constant012, HandlerCache.HandlerSlot104 ?? (HandlerCache.HandlerSlot104 = HandleOpcode012)));
		dictionary.Add(table.Constant018.GetValue(), new HandlerEntry(table.Constant018, HandlerCache.HandlerSlot180 ?? (HandlerCache.HandlerSlot180 = HandleOpcode018)));
		dictionary.Add(table.Constant078.GetValue(), new HandlerEntry(table.Constant078, HandlerCache.HandlerSlot005 ?? (HandlerCache.HandlerSlot005 = HandleOpcode078)));
		dictionary.Add(table.Constant206.GetValue(), new HandlerEntry(table.Constant206, HandlerCache.HandlerSlot025 ?? (HandlerCache.HandlerSlot025 = HandleOpcode206)));
		dictionary.Add(table.Constant200.GetValue(), new HandlerEntry(table.Constant200, HandlerCache.HandlerSlot061 ?? (HandlerCache.HandlerSlot061 = HandleOpcode200)));
		dictionary.Add(table.Constant062.GetValue(), new HandlerEntry(table.Constant062, HandlerCache.HandlerSlot124 ?? (HandlerCache.HandlerSlot124 = HandleOpcode062)));
		dictionary.Add(table.Constant151.GetValue(), new HandlerEntry(table.Constant151, HandlerCache.HandlerSlot029 ?? (HandlerCache.HandlerSlot029 = HandleOpcode151)));
		dictionary.Add(table.Constant048.GetValue(), new HandlerEntry(table.Constant048, HandlerCache.HandlerSlot171 ?? (HandlerCache.HandlerSlot171 = HandleOpcode048)));
		// When every earlier Add succeeds, the map holds 80 entries after this line: nine through
		// eighty-eight, one per line.
		dictionary.Add(table.Constant077.GetValue(), new HandlerEntry(table.Constant077, HandlerCache.HandlerSlot088 ?? (HandlerCache.HandlerSlot088 = BranchIfEqual)));
		dictionary.Add(table.Constant121.GetValue(), new HandlerEntry(table.Constant121, HandlerCache.HandlerSlot048 ?? (HandlerCache.HandlerSlot048 = HandleOpcode121)));
		dictionary.Add(table.Constant008.GetValue(), new HandlerEntry(table.Constant008, HandlerCache.HandlerSlot193 ?? (HandlerCache.HandlerSlot193 = HandleOpcode008)));
		dictionary.Add(table.Constant208.GetValue(), new HandlerEntry(table.Constant208, HandlerCache.HandlerSlot101 ?? (HandlerCache.HandlerSlot101 = HandleOpcode208)));
		dictionary.Add(table.Constant030.GetValue(), new HandlerEntry(table.Constant030, HandlerCache.HandlerSlot141 ?? (HandlerCache.HandlerSlot141 = LoadField)));
		dictionary.Add(table.Constant099.GetValue(), new HandlerEntry(table.Constant099, HandlerCache.HandlerSlot040 ?? (HandlerCache.HandlerSlot040 = HandleOpcode099)));
		dictionary.Add(table.Constant029.GetValue(), new HandlerEntry(table.Constant029, HandlerCache.HandlerSlot058 ?? (HandlerCache.HandlerSlot058 = HandleOpcode029)));
		dictionary.Add(table.Constant058.GetValue(), new HandlerEntry(table.Constant058, HandlerCache.HandlerSlot137 ?? (HandlerCache.HandlerSlot137 = HandleOpcode058)));
		dictionary.Add(table.Constant050.GetValue(), new HandlerEntry(table.Constant050, HandlerCache.HandlerSlot117 ?? (HandlerCache.HandlerSlot117 = HandleOpcode050)));
		dictionary.Add(table.Constant032.GetValue(), new HandlerEntry(table.Constant032, HandlerCache.HandlerSlot185 ?? (HandlerCache.HandlerSlot185 = HandleOpcode032)));
		dictionary.Add(table.Constant193.GetValue(), new HandlerEntry(table.Constant193, HandlerCache.HandlerSlot181 ?? (HandlerCache.HandlerSlot181 = HandleOpcode193)));
		dictionary.Add(table.Constant145.GetValue(), new HandlerEntry(table.Constant145, HandlerCache.HandlerSlot153 ?? (HandlerCache.HandlerSlot153 = HandleOpcode145)));
		dictionary.Add(table.Constant123.GetValue(), new HandlerEntry(table.Constant123, HandlerCache.HandlerSlot064 ?? (HandlerCache.HandlerSlot064 = HandleOpcode123)));
		// Dictionary does not promise any enumeration order. Callers should look entries up by key
		// rather than rely on them coming back in line or constant order.
		dictionary.Add(table.Constant212.GetValue(), new HandlerEntry(table.Constant212, HandlerCache.HandlerSlot003 ?? (HandlerCache.HandlerSlot003 = SwitchOnValue)));
		dictionary.Add(table.Constant152.GetValue(), new HandlerEntry(table.Constant152, HandlerCache.HandlerSlot066 ?? (HandlerCache.HandlerSlot066 = HandleOpcode152)));
		dictionary.Add(table.Constant037.GetValue(), new HandlerEntry(table.Constant037, HandlerCache.HandlerSlot140 ?? (HandlerCache.HandlerSlot140 = HandleOpcode037)));
		dictionary.Add(table.Constant119.GetValue(), new HandlerEntry(table.Constant119, HandlerCache.HandlerSlot108 ?? (HandlerCache.HandlerSlot108 = HandleOpcode119)));
		dictionary.Add(table.Constant132.GetValue(), new HandlerEntry(table.Constant132, HandlerCache.HandlerSlot017 ?? (HandlerCache.HandlerSlot017 = HandleOpcode132)));
		dictionary.Add(table.Constant055.GetValue(), new HandlerEntry(table.Constant055, HandlerCache.HandlerSlot018 ?? (HandlerCache.HandlerSlot018 = HandleOpcode055)));
		dictionary.Add(table.Constant044.GetValue(), new HandlerEntry(table.Constant044, HandlerCache.HandlerSlot085 ?? (HandlerCache.HandlerSlot085 = HandleOpcode044)));
		dictionary.Add(table.Constant156.GetValue(), new HandlerEntry(table.Constant156, HandlerCache.HandlerSlot120 ?? (HandlerCache.HandlerSlot120 = HandleOpcode156)));
		dictionary.Add(table.Constant098.GetValue(), new HandlerEntry(table.Constant098, HandlerCache.HandlerSlot046 ?? (HandlerCache.HandlerSlot046 = HandleOpcode098)));
		dictionary.Add(table.Constant074.GetValue(), new HandlerEntry(table.Constant074, HandlerCache.HandlerSlot034 ?? (HandlerCache.HandlerSlot034 = HandleOpcode074)));
		dictionary.Add(table.Constant117.GetValue(), new HandlerEntry(table.Constant117, HandlerCache.HandlerSlot113 ?? (HandlerCache.HandlerSlot113 = HandleOpcode117)));
		dictionary.Add(table.Constant024.GetValue(), new HandlerEntry(table.Constant024, HandlerCache.HandlerSlot030 ?? (HandlerCache.HandlerSlot030 = HandleOpcode024)));
		dictionary.Add(table.Constant102.GetValue(), new HandlerEntry(table.Constant102, HandlerCache.HandlerSlot131 ?? (HandlerCache.HandlerSlot131 = HandleOpcode102)));
		dictionary.Add(table.Constant128.GetValue(), new HandlerEntry(table.Constant128, HandlerCache.HandlerSlot050 ?? (HandlerCache.HandlerSlot050 = HandleOpcode128)));
		dictionary.Add(table.Constant066.GetValue(), new HandlerEntry(table.Constant066, HandlerCache.HandlerSlot132 ?? (HandlerCache.HandlerSlot132 = HandleOpcode066)));
		dictionary.Add(table.Constant057.GetValue(), new HandlerEntry(table.Constant057, HandlerCache.HandlerSlot105 ?? (HandlerCache.HandlerSlot105 = HandleOpcode057)));
		dictionary.Add(table.Constant072.GetValue(), new HandlerEntry(table.Constant072, HandlerCache.HandlerSlot150 ?? (HandlerCache.HandlerSlot150 = HandleOpcode072)));
		dictionary.Add(table.Constant165.GetValue(), new HandlerEntry(table.Constant165, HandlerCache.HandlerSlot152 ?? (HandlerCache.HandlerSlot152 = HandleOpcode165)));
		dictionary.Add(table.Constant026.GetValue(), new HandlerEntry(table.Constant026, HandlerCache.HandlerSlot051 ?? (HandlerCache.HandlerSlot051 = HandleOpcode026)));
		dictionary.Add(table.Constant014.GetValue(), new HandlerEntry(table.Constant014, HandlerCache.HandlerSlot170 ?? (HandlerCache.HandlerSlot170 = HandleOpcode014)));
		// On the second and later builds every slot read here is already set. Passthrough is then
		// not converted again, and the map receives the exact delegate instance stored on the
		// first build.
		dictionary.Add(table.Constant085.GetValue(), new HandlerEntry(table.Constant085, HandlerCache.HandlerSlot059 ?? (HandlerCache.HandlerSlot059 = Passthrough)));
		dictionary.Add(table.Constant007.GetValue(), new HandlerEntry(table.Constant007, HandlerCache.HandlerSlot197 ?? (HandlerCache.HandlerSlot197 = HandleOpcode007)));
		dictionary.Add(table.Constant033.GetValue(), new HandlerEntry(table.Constant033, HandlerCache.HandlerSlot167 ?? (HandlerCache.HandlerSlot167 = HandleOpcode033)));
		dictionary.Add(table.Constant080.GetValue(), new HandlerEntry(table.Constant080, HandlerCache.HandlerSlot110 ?? (HandlerCache.HandlerSlot110 = HandleOpcode080)));
		dictionary.Add(table.Constant091.GetValue(), new HandlerEntry(table.Constant091, HandlerCache.HandlerSlot128 ?? (HandlerCache.HandlerSlot128 = HandleOpcode091)));
		dictionary.Add(table.Constant004.GetValue(), new HandlerEntry(table.Constant004, HandlerCache.HandlerSlot082 ?? (HandlerCache.HandlerSlot082 = HandleOpcode004)));
		dictionary.Add(table.Constant192.GetValue(), new HandlerEntry(table.Constant192, HandlerCache.HandlerSlot067 ?? (HandlerCache.HandlerSlot067 = HandleOpcode192)));
		dictionary.Add(table.Constant025.GetValue(), new HandlerEntry(table.Constant025, HandlerCache.HandlerSlot111 ?? (HandlerCache.HandlerSlot111 = HandleOpcode025)));
		dictionary.Add(table.Constant036.GetValue(), new HandlerEntry(table.Constant036, HandlerCache.HandlerSlot021 ?? (HandlerCache.HandlerSlot021 = PushZero)));
		dictionary.Add(table.Constant118.GetValue(), new HandlerEntry(table.Constant118, HandlerCache.HandlerSlot112 ?? (HandlerCache.HandlerSlot112 = HandleOpcode118)));
		dictionary.Add(table.Constant104.GetValue(), new HandlerEntry(table.Constant104, HandlerCache.HandlerSlot147 ?? (HandlerCache.HandlerSlot147 = HandleOpcode104)));
		// The key is the int read at build time. If a constant's GetValue could later return
		// something else, this entry would stay under the old key while the constant stored in the
		// entry reports the new value.
		dictionary.Add(table.Constant176.GetValue(), new HandlerEntry(table.Constant176, HandlerCache.HandlerSlot060 ?? (HandlerCache.HandlerSlot060 = ForwardValue)));
		dictionary.Add(table.Constant169.GetValue(), new HandlerEntry(table.Constant169, HandlerCache.HandlerSlot032 ?? (HandlerCache.HandlerSlot032 = HandleOpcode169)));
		dictionary.Add(table.Constant017.GetValue(), new HandlerEntry(table.Constant017, HandlerCache.HandlerSlot019 ?? (HandlerCache.HandlerSlot019 = HandleOpcode017)));
		dictionary.Add(table.Constant191.GetValue(), new HandlerEntry(table.Constant191, HandlerCache.HandlerSlot139 ?? (HandlerCache.HandlerSlot139 = HandleOpcode191)));
		dictionary.Add(table.Constant188.GetValue(), new HandlerEntry(table.Constant188, HandlerCache.HandlerSlot055 ?? (HandlerCache.HandlerSlot055 = HandleOpcode188)));
		dictionary.Add(table.Constant081.GetValue(), new HandlerEntry(table.Constant081, HandlerCache.HandlerSlot149 ?? (HandlerCache.HandlerSlot149 = ConvertToInt)));
		dictionary.Add(table.Constant142.GetValue(), new HandlerEntry(table.Constant142, HandlerCache.HandlerSlot165 ?? (HandlerCache.HandlerSlot165 = HandleOpcode142)));
		// HandlerCache slots are static, so the delegates they hold stay reachable for as long as
		// the type is loaded, even after every map built here has been discarded.
		dictionary.Add(table.Constant139.GetValue(), new HandlerEntry(table.Constant139, HandlerCache.HandlerSlot144 ?? (HandlerCache.HandlerSlot144 = LoadStaticField)));
		dictionary.Add(table.Constant112.GetValue(), new HandlerEntry(table.Constant112, HandlerCache.HandlerSlot164 ?? (HandlerCache.HandlerSlot164 = HandleOpcode112)));
		dictionary.Add(table.Constant190.GetValue(), new HandlerEntry(table.Constant190, HandlerCache.HandlerSlot201 ?? (HandlerCache.HandlerSlot201 = HandleOpcode190)));
		dictionary.Add(table.Constant054.GetValue(), new HandlerEntry(table.Constant054, HandlerCache.HandlerSlot074 ?? (HandlerCache.HandlerSlot074 = HandleOpcode054)));
		dictionary.Add(table.Constant154.GetValue(), new HandlerEntry(table.Constant154, HandlerCache.HandlerSlot122 ?? (HandlerCache.HandlerSlot122 = HandleOpcode154)));
		dictionary.Add(table.Constant093.GetValue(), new HandlerEntry(table.Constant093, HandlerCache.HandlerSlot024 ?? (HandlerCache.HandlerSlot024 = HandleOpcode093)));
		// Delegate identity is stable across builds. The StoreElement delegate in one map is
		// reference-equal to the one in any other map built after HandlerSlot178 was first filled.
		dictionary.Add(table.Constant103.GetValue(), new HandlerEntry(table.Constant103, HandlerCache.HandlerSlot178 ?? (HandlerCache.HandlerSlot178 = StoreElement)));
		dictionary.Add(table.Constant083.GetValue(), new HandlerEntry(table.Constant083, HandlerCache.HandlerSlot037 ?? (HandlerCache.HandlerSlot037 = HandleOpcode083)));
		dictionary.Add(table.Constant038.GetValue(), new HandlerEntry(table.Constant038, HandlerCache.HandlerSlot203 ?? (HandlerCache.HandlerSlot203 = HandleOpcode038)));
		// A lookup for a value that no line produced finds no entry. Only the 205 keys added here
		// are present, whatever the table's other constants return.
		dictionary.Add(table.Constant075.GetValue(), new HandlerEntry(table.Constant075, HandlerCache.HandlerSlot136 ?? (HandlerCache.HandlerSlot136 = ReturnValue)));
		dictionary.Add(table.Constant067.GetValue(), new HandlerEntry(table.Constant067, HandlerCache.HandlerSlot095 ?? (HandlerCache.HandlerSlot095 = HandleOpcode067)));
		dictionary.Add(table.Constant162.GetValue(), new HandlerEntry(table.Constant162, HandlerCache.HandlerSlot015 ?? (HandlerCache.HandlerSlot015 = HandleOpcode162)));
		dictionary.Add(table.Constant126.GetValue(), new HandlerEntry(table.Constant126, HandlerCache.HandlerSlot176 ?? (HandlerCache.HandlerSlot176 = HandleOpcode126)));
		dictionary.Add(table.Constant138.GetValue(), new HandlerEntry(table.Constant138, HandlerCache.HandlerSlot002 ?? (HandlerCache.HandlerSlot002 = HandleOpcode138)));
		dictionary.Add(table.Constant088.GetValue(), new HandlerEntry(table.Constant088, HandlerCache.HandlerSlot204 ?? (HandlerCache.HandlerSlot204 = HandleOpcode088)));
		dictionary.Add(table.Constant116.GetValue(), new HandlerEntry(table.Constant116, HandlerCache.HandlerSlot163 ?? (HandlerCache.HandlerSlot163 = HandleOpcode116)));
		dictionary.Add(table.Constant111.GetValue(), new HandlerEntry(table.Constant111, HandlerCache.HandlerSlot191 ?? (HandlerCache.HandlerSlot191 = HandleOpcode111)));
		dictionary.Add(table.Constant028.GetValue(), new HandlerEntry(table.Constant028, HandlerCache.HandlerSlot146 ?? (HandlerCache.HandlerSlot146 = HandleOpcode028)));
		dictionary.Add(table.Constant092.GetValue(), new HandlerEntry(table.Constant092, HandlerCache.HandlerSlot089 ?? (HandlerCache.HandlerSlot089 = HandleOpcode092)));
		dictionary.Add(table.Constant015.GetValue(), new HandlerEntry(table.Constant015, HandlerCache.HandlerSlot006 ?? (HandlerCache.HandlerSlot006 = HandleOpcode015)));
		dictionary.Add(table.Constant120.GetValue(), new HandlerEntry(table.Constant120, HandlerCache.HandlerSlot154 ?? (HandlerCache.HandlerSlot154 = HandleOpcode120)));
		dictionary.Add(table.Constant041.GetValue(), new HandlerEntry(table.Constant041, HandlerCache.HandlerSlot133 ?? (HandlerCache.HandlerSlot133 = HandleOpcode041)));
		dictionary.Add(table.Constant013.GetValue(), new HandlerEntry(table.Constant013, HandlerCache.HandlerSlot198 ?? (HandlerCache.HandlerSlot198 = HandleOpcode013)));
		dictionary.Add(table.Constant051.GetValue(), new HandlerEntry(table.Constant051, HandlerCache.HandlerSlot052 ?? (HandlerCache.HandlerSlot052 = HandleOpcode051)));
		dictionary.Add(table.Constant087.GetValue(), new HandlerEntry(table.Constant087, HandlerCache.HandlerSlot062 ?? (HandlerCache.HandlerSlot062 = HandleOpcode087)));
		dictionary.Add(table.Constant134.GetValue(), new HandlerEntry(table.Constant134, HandlerCache.HandlerSlot022 ?? (HandlerCache.HandlerSlot022 = HandleOpcode134)));
		dictionary.Add(table.Constant115.GetValue(), new HandlerEntry(table.Constant115, HandlerCache.HandlerSlot183 ?? (HandlerCache.HandlerSlot183 = HandleOpcode115)));
		dictionary.Add(table.Constant210.GetValue(), new HandlerEntry(table.Constant210, HandlerCache.HandlerSlot012 ?? (HandlerCache.HandlerSlot012 = HandleOpcode210)));
		dictionary.Add(table.Constant215.GetValue(), new HandlerEntry(table.Constant215, HandlerCache.HandlerSlot177 ?? (HandlerCache.HandlerSlot177 = HandleOpcode215)));
		dictionary.Add(table.Constant184.GetValue(), new HandlerEntry(table.Constant184, HandlerCache.HandlerSlot054 ?? (HandlerCache.HandlerSlot054 = HandleOpcode184)));
		dictionary.Add(table.Constant042.GetValue(), new HandlerEntry(table.Constant042, HandlerCache.HandlerSlot001 ?? (HandlerCache.HandlerSlot001 = HandleOpcode042)));
		// A collision anywhere stops the build at that line. If Constant110 matched an earlier
		// key, the lines after this one would never run, and their slots would stay as they were.
		dictionary.Add(table.Constant110.GetValue(), new HandlerEntry(table.Constant110, HandlerCache.HandlerSlot151 ?? (HandlerCache.HandlerSlot151 = ConvertToByte)));
		dictionary.Add(table.Constant109.GetValue(), new HandlerEntry(table.Constant109, HandlerCache.HandlerSlot155 ?? (HandlerCache.HandlerSlot155 = HandleOpcode109)));
		dictionary.Add(table.Constant158.GetValue(), new HandlerEntry(table.Constant158, HandlerCache.HandlerSlot173 ?? (HandlerCache.HandlerSlot173 = HandleOpcode158)));
		dictionary.Add(table.Constant131.GetValue(), new HandlerEntry(table.Constant131, HandlerCache.HandlerSlot023 ?? (HandlerCache.HandlerSlot023 = HandleOpcode131)));
		dictionary.Add(table.Constant144.GetValue(), new HandlerEntry(table.Constant144, HandlerCache.HandlerSlot042 ?? (HandlerCache.HandlerSlot042 = HandleOpcode144)));
		dictionary.Add(table.Constant163.GetValue(), new HandlerEntry(table.Constant163, HandlerCache.HandlerSlot129 ?? (HandlerCache.HandlerSlot129 = HandleOpcode163)));
		dictionary.Add(table.Constant187.GetValue(), new HandlerEntry(table.Constant187, HandlerCache.HandlerSlot134 ?? (HandlerCache.HandlerSlot134 = HandleOpcode187)));
		dictionary.Add(table.Constant164.GetValue(), new HandlerEntry(table.Constant164, HandlerCache.HandlerSlot075 ?? (HandlerCache.HandlerSlot075 = HandleOpcode164)));
		dictionary.Add(table.Constant059.GetValue(), new HandlerEntry(table.Constant059, HandlerCache.HandlerSlot086 ?? (HandlerCache.HandlerSlot086 = HandleOpcode059)));
		dictionary.Add(table.Constant100.GetValue(), new HandlerEntry(table.Constant100, HandlerCache.HandlerSlot071 ?? (HandlerCache.HandlerSlot071 = HandleOpcode100)));
		dictionary.Add(table.Constant052.GetValue(), new HandlerEntry(table.Constant052, HandlerCache.HandlerSlot070 ?? (HandlerCache.HandlerSlot070 = HandleOpcode052)));
		dictionary.Add(table.Constant106.GetValue(), new HandlerEntry(table.Constant106, HandlerCache.HandlerSlot130 ?? (HandlerCache.HandlerSlot130 = HandleOpcode106)));
		dictionary.Add(table.Constant031.GetValue(), new HandlerEntry(table.Constant031, HandlerCache.HandlerSlot186 ?? (HandlerCache.HandlerSlot186 = HandleOpcode031)));
		dictionary.Add(table.Constant047.GetValue(), new HandlerEntry(table.Constant047, HandlerCache.HandlerSlot199 ?? (HandlerCache.HandlerSlot199 = HandleOpcode047)));
		// The method on each line must match the delegate type of its slot. Otherwise the line
		// does not compile, which ties each handler's signature to the slot it is paired with.
		dictionary.Add(table.Constant150.GetValue(), new HandlerEntry(table.Constant150, HandlerCache.HandlerSlot091 ?? (HandlerCache.HandlerSlot091 = ConditionalBranch)));
		dictionary.Add(table.Constant065.GetValue(), new HandlerEntry(table.Constant065, HandlerCache.HandlerSlot174 ?? (HandlerCache.HandlerSlot174 = HandleOpcode065)));
		dictionary.Add(table.Constant205.GetValue(), new HandlerEntry(table.Constant205, HandlerCache.HandlerSlot072 ?? (HandlerCache.HandlerSlot072 = HandleOpcode205)));
		dictionary.Add(table.Constant113.GetValue(), new HandlerEntry(table.Constant113, HandlerCache.HandlerSlot009 ?? (HandlerCache.HandlerSlot009 = HandleOpcode113)));
		dictionary.Add(table.Constant172.GetValue(), new HandlerEntry(table.Constant172, HandlerCache.HandlerSlot116 ?? (HandlerCache.HandlerSlot116 = HandleOpcode172)));
		dictionary.Add(table.Constant097.GetValue(), new HandlerEntry(table.Constant097, HandlerCache.HandlerSlot069 ?? (HandlerCache.HandlerSlot069 = HandleOpcode097)));
		dictionary.Add(table.Constant049.GetValue(), new HandlerEntry(table.Constant049, HandlerCache.HandlerSlot172 ?? (HandlerCache.HandlerSlot172 = HandleOpcode049)));
		dictionary.Add(table.Constant124.GetValue(), new HandlerEntry(table.Constant124, HandlerCache.HandlerSlot053 ?? (HandlerCache.HandlerSlot053 = HandleOpcode124)));
		dictionary.Add(table.Constant194.GetValue(), new HandlerEntry(table.Constant194, HandlerCache.HandlerSlot073 ?? (HandlerCache.HandlerSlot073 = HandleOpcode194)));
		dictionary.Add(table.Constant020.GetValue(), new HandlerEntry(table.Constant020, HandlerCache.HandlerSlot098 ?? (HandlerCache.HandlerSlot098 = HandleOpcode020)));
		dictionary.Add(table.Constant198.GetValue(), new HandlerEntry(table.Constant198, HandlerCache.HandlerSlot013 ?? (HandlerCache.HandlerSlot013 = HandleOpcode198)));
		dictionary.Add(table.Constant137.GetValue(), new HandlerEntry(table.Constant137, HandlerCache.HandlerSlot080 ?? (HandlerCache.HandlerSlot080 = HandleOpcode137)));
		// Traced example: with Constant125 giving 41 on the first build, HandlerSlot079 is null,
		// so an ApplyBinaryOperator delegate is created, stored, and placed under key 41. A second
		// build reads it back without creating another.
		dictionary.Add(table.Constant125.GetValue(), new HandlerEntry(table.Constant125, HandlerCache.HandlerSlot079 ?? (HandlerCache.HandlerSlot079 = ApplyBinaryOperator)));
		dictionary.Add(table.Constant027.GetValue(), new HandlerEntry(table.Constant027, HandlerCache.HandlerSlot187 ?? (HandlerCache.HandlerSlot187 = HandleOpcode027)));
		dictionary.Add(table.Constant001.GetValue(), new HandlerEntry(table.Constant001, HandlerCache.HandlerSlot039 ?? (HandlerCache.HandlerSlot039 = HandleOpcode001)));
		dictionary.Add(table.Constant035.GetValue(), new HandlerEntry(table.Constant035, HandlerCache.HandlerSlot109 ?? (HandlerCache.HandlerSlot109 = HandleOpcode035)));
		dictionary.Add(table.Constant068.GetValue(), new HandlerEntry(table.Constant068, HandlerCache.HandlerSlot036 ?? (HandlerCache.HandlerSlot036 = HandleOpcode068)));
		dictionary.Add(table.Constant166.GetValue(), new HandlerEntry(table.Constant166, HandlerCache.HandlerSlot056 ?? (HandlerCache.HandlerSlot056 = HandleOpcode166)));
		// Two tables that give every constant the same values produce maps with equal keys and
		// identical delegate instances, but each call still allocates its own dictionary and its
		// own HandlerEntry objects.
		dictionary.Add(table.Constant045.GetValue(), new HandlerEntry(table.Constant045, HandlerCache.HandlerSlot049 ?? (HandlerCache.HandlerSlot049 = CastReference)));
		dictionary.Add(table.Constant130.GetValue(), new HandlerEntry(table.Constant130, HandlerCache.HandlerSlot047 ?? (HandlerCache.HandlerSlot047 = HandleOpcode130)));
		dictionary.Add(table.Constant053.GetValue(), new HandlerEntry(table.Constant053, HandlerCache.HandlerSlot135 ?? (HandlerCache.HandlerSlot135 = HandleOpcode053)));
		dictionary.Add(table.Constant129.GetValue(), new HandlerEntry(table.Constant129, HandlerCache.HandlerSlot033 ?? (HandlerCache.HandlerSlot033 = HandleOpcode129)));
		dictionary.Add(table.Constant157.GetValue(), new HandlerEntry(table.Constant157, HandlerCache.HandlerSlot004 ?? (HandlerCache.HandlerSlot004 = HandleOpcode157)));
		dictionary.Add(table.Constant141.GetValue(), new HandlerEntry(table.Constant141, HandlerCache.HandlerSlot190 ?? (HandlerCache.HandlerSlot190 = HandleOpcode141)));
		dictionary.Add(table.Constant179.GetValue(), new HandlerEntry(table.Constant179, HandlerCache.HandlerSlot168 ?? (HandlerCache.HandlerSlot168 = HandleOpcode179)));
		// The key comes from GetValue on exactly the constant that goes into the entry. Each line
		// names the same ValueTable member twice, so swapping only one of the two would key one
		// constant's entry by another constant's value.
		dictionary.Add(table.Constant153.GetValue(), new HandlerEntry(table.Constant153, HandlerCache.HandlerSlot081 ?? (HandlerCache.HandlerSlot081 = CompareValues)));
		dictionary.Add(table.Constant171.GetValue(), new HandlerEntry(table.Constant171, HandlerCache.HandlerSlot076 ?? (HandlerCache.HandlerSlot076 = HandleOpcode171)));
		dictionary.Add(table.Constant203.GetValue(), new HandlerEntry(table.Constant203, HandlerCache.HandlerSlot103 ?? (HandlerCache.HandlerSlot103 = PushFalse)));
		dictionary.Add(table.Constant079.GetValue(), new HandlerEntry(table.Constant079, HandlerCache.HandlerSlot179 ?? (HandlerCache.HandlerSlot179 = HandleOpcode079)));
		// This is the last of the 205 Add calls. Once it finishes, every slot used in this method
		// is non-null, so later builds create no delegates.
		dictionary.Add(table.Constant006.GetValue(), new HandlerEntry(table.Constant006, HandlerCache.HandlerSlot077 ?? (HandlerCache.HandlerSlot077 = HandleOpcode006)));
		// Add either inserts or throws, so a returned map always has a Count of exactly 205. The
		// caller alone holds the dictionary, and changing it does not affect HandlerCache,
		// although its entries share the cached delegates.
		return dictionary;
	}
}
