using System;
using System.Collections.Generic;

/// <summary>
/// Maps item names to constructors of Handler subtypes. The name-to-type table is static and
/// shared, while each Create call returns a new handler built from the caller's argument and
/// context.
/// </summary>
internal sealed class ObjectFactory
{
	/// <summary>
	/// The table is built on first use and then shared by every instance and thread. Lazy's default
	/// mode runs BuildFactories once even when several threads ask at the same time. If the build
	/// throws, that exception is cached and rethrown on every later access. Nothing changes the
	/// dictionary after the build, so the concurrent TryGetValue calls in Create only ever read it.
	/// </summary>
	private static readonly Lazy<Dictionary<string, Func<string, RequestContext2, Handler>>> Factories =
		new Lazy<Dictionary<string, Func<string, RequestContext2, Handler>>>(BuildFactories);

	/// <summary>
	/// Each call builds a new handler; no instance is cached or shared between calls. Argument and
	/// context are passed through unchanged, including null, and only name is checked here. For
	/// example, a name registered above returns that handler type built from this argument and
	/// context, while a misspelled or wrongly cased name returns a gjq.
	/// </summary>
	public Handler Create(string name, string argument, RequestContext2 context)
	{
		Func<string, RequestContext2, Handler> factory;
		// The null test is needed because Dictionary.TryGetValue throws ArgumentNullException for
		// a null key. A null name therefore gets the default handler instead of an exception.
		if (name != null && Factories.Value.TryGetValue(name, out factory))
		{
			return factory(argument, context);
		}
		// Unknown and null names fall back to a new gjq. Argument and context are not passed to
		// it, so whatever the caller supplied is ignored on this path.
		return new gjq();
	}

	/// <summary>
	/// Runs at most once, inside the Lazy above. The returned map holds one entry per distinct
	/// non-null key that resolved. Entries whose key came back null or duplicated are not in it, so
	/// it can hold fewer entries than there are Register calls.
	/// </summary>
	private static Dictionary<string, Func<string, RequestContext2, Handler>> BuildFactories()
	{
		// Ordinal comparison makes lookups case-sensitive and independent of the current culture,
		// so a name must match its registered key exactly, character for character.
		var map = new Dictionary<string, Func<string, RequestContext2, Handler>>(StringComparer.Ordinal);
		// Order matters: if two of these ids resolve to the same key, the earlier line wins, so
		// moving a line can change which handler a name produces. The numbers are ids passed to
		// StringTable.axlb, not the names themselves, and each lambda forwards the caller's
		// argument and context to the handler's constructor.
		Register(map, 1487032019, (b, c) => new bug(b, c));
		Register(map, 1487126838, (b, c) => new aako(b, c));
		Register(map, 1487032485, (b, c) => new mxk(b, c));
		Register(map, 1487032517, (b, c) => new coz(b, c));
		Register(map, 1487037747, (b, c) => new koy(b, c));
		Register(map, 1487037726, (b, c) => new vmt(b, c));
		Register(map, 1487126809, (b, c) => new aabb(b, c));
		Register(map, 1487037442, (b, c) => new ork(b, c));
		Register(map, 1487126892, (b, c) => new qj(b, c));
		Register(map, 1487037560, (b, c) => new wdm(b, c));
		Register(map, 1487066127, (b, c) => new cjn(b, c));
		Register(map, 1487066134, (b, c) => new igz(b, c));
		Register(map, 1487037508, (b, c) => new rog(b, c));
		Register(map, 1487038427, (b, c) => new lmd(b, c));
		Register(map, 1487038234, (b, c) => new ehf(b, c));
		Register(map, 1487037456, (b, c) => new kit(b, c));
		Register(map, 1487012674, (b, c) => new xcz(b, c));
		Register(map, 1487035832, (b, c) => new qze(b, c));
		Register(map, 1487034793, (b, c) => new fdu(b, c));
		Register(map, 1487038020, (b, c) => new zyn(b, c));
		Register(map, 1487036862, (b, c) => new uat(b, c));
		Register(map, 1487038058, (b, c) => new puo(b, c));
		Register(map, 1487035996, (b, c) => new oyp(b, c));
		Register(map, 1487032373, (b, c) => new kqn(b, c));
		Register(map, 1487126909, (b, c) => new nbl(b, c));
		Register(map, 1487033290, (b, c) => new aua(b, c));
		Register(map, 1487032975, (b, c) => new ntf(b, c));
		Register(map, 1487032350, (b, c) => new cfy(b, c));
		Register(map, 1487126875, (b, c) => new bxe(b, c));
		Register(map, 1487033299, (b, c) => new brr(b, c));
		Register(map, 1487033064, (b, c) => new fnw(b, c));
		Register(map, 1487067104, (b, c) => new yoj(b, c));
		Register(map, 1487032440, (b, c) => new vug(b, c));
		Register(map, 1487033149, (b, c) => new kwx(b, c));
		Register(map, 1487033074, (b, c) => new ric(b, c));
		Register(map, 1487066237, (b, c) => new enq(b, c));
		Register(map, 1487066179, (b, c) => new huw(b, c));
		Register(map, 1487032386, (b, c) => new jgx(b, c));
		Register(map, 1487126714, (b, c) => new ajt(b, c));
		Register(map, 1487033095, (b, c) => new hky(b, c));
		Register(map, 1487033052, (b, c) => new vnv(b, c));
		Register(map, 1487067124, (b, c) => new rvg(b, c));
		Register(map, 1487033257, (b, c) => new ecg(b, c));
		Register(map, 1487033198, (b, c) => new epn(b, c));
		Register(map, 1487032867, (b, c) => new ugc(b, c));
		Register(map, 1487067037, (b, c) => new qtw(b, c));
		Register(map, 1487033265, (b, c) => new dsg(b, c));
		Register(map, 1487033206, (b, c) => new wwb(b, c));
		Register(map, 1487032843, (b, c) => new mru(b, c));
		Register(map, 1487036464, (b, c) => new vjg(b, c));
		Register(map, 1487036440, (b, c) => new kpk(b, c));
		Register(map, 1487033242, (b, c) => new qxc(b, c));
		Register(map, 1487126662, (b, c) => new snq(b, c));
		Register(map, 1487033183, (b, c) => new mof(b, c));
		Register(map, 1487032852, (b, c) => new qbg(b, c));
		Register(map, 1487066198, (b, c) => new jdr(b, c));
		Register(map, 1487067020, (b, c) => new mas(b, c));
		Register(map, 1487033315, (b, c) => new kwq(b, c));
		Register(map, 1487033016, (b, c) => new xqt(b, c));
		Register(map, 1487032957, (b, c) => new NameProvider(b, c));
		Register(map, 1487067065, (b, c) => new wti(b, c));
		Register(map, 1487077357, (b, c) => new rlw(b, c));
		Register(map, 1487037332, (b, c) => new ktl(b, c));
		Register(map, 1487013805, (b, c) => new dav(b, c));
		Register(map, 1487036105, (b, c) => new awq(b, c));
		Register(map, 1487126756, (b, c) => new shc(b, c));
		Register(map, 1487126772, (b, c) => new kyr(b, c));
		Register(map, 1487126725, (b, c) => new els(b, c));
		Register(map, 1487037194, (b, c) => new ity(b, c));
		Register(map, 1487037310, (b, c) => new mow(b, c));
		Register(map, 1487126572, (b, c) => new mpj(b, c));
		Register(map, 1487126583, (b, c) => new pez(b, c));
		Register(map, 1487037068, (b, c) => new gjk(b, c));
		Register(map, 1487034379, (b, c) => new ngw(b, c));
		Register(map, 1487076498, (b, c) => new ulf(b, c));
		Register(map, 1487067078, (b, c) => new sje(b, c));
		Register(map, 1487053922, (b, c) => new nfb(b, c));
		Register(map, 1487036976, (b, c) => new ath(b, c));
		Register(map, 1487076565, (b, c) => new cau(b, c));
		Register(map, 1487076408, (b, c) => new pkc(b, c));
		Register(map, 1487076948, (b, c) => new hg(b, c));
		Register(map, 1487075768, (b, c) => new mog(b, c));
		Register(map, 1487012174, (b, c) => new mpw(b, c));
		Register(map, 1487058173, (b, c) => new tva(b, c));
		Register(map, 1487012218, (b, c) => new uvq(b, c));
		Register(map, 1487126558, (b, c) => new fef(b, c));
		Register(map, 1487126636, (b, c) => new kad(b, c));
		Register(map, 1487126630, (b, c) => new mur(b, c));
		Register(map, 1487126646, (b, c) => new im(b, c));
		Register(map, 1487126599, (b, c) => new psz(b, c));
		Register(map, 1487066926, (b, c) => new cnj(b, c));
		Register(map, 1487074227, (b, c) => new wvq(b, c));
		Register(map, 1487121585, (b, c) => new ConfigValueResolver(b, c));
		Register(map, 1487121502, (b, c) => new wyw(b, c));
		Register(map, 1487122356, (b, c) => new aoy(b, c));
		Register(map, 1487075485, (b, c) => new yts(b, c));
		Register(map, 1487034498, (b, c) => new cax(b, c));
		Register(map, 1487073387, (b, c) => new omh(b, c));
		Register(map, 1487036893, (b, c) => new fkh(b, c));
		Register(map, 1487036195, (b, c) => new shf(b, c));
		Register(map, 1487035485, (b, c) => new jfp(b, c));
		Register(map, 1487035493, (b, c) => new eiy(b, c));
		Register(map, 1487073836, (b, c) => new smd(b, c));
		Register(map, 1487036299, (b, c) => new ngb(b, c));
		Register(map, 1487054484, (b, c) => new kwi(b, c));
		Register(map, 1487066905, (b, c) => new wfk(b, c));
		Register(map, 1487127482, (b, c) => new hh(b, c));
		Register(map, 1487066987, (b, c) => new agy(b, c));
		Register(map, 1487032366, (b, c) => new jqg(b, c));
		Register(map, 1487127448, (b, c) => new mde(b, c));
		Register(map, 1487067003, (b, c) => new ofr(b, c));
		Register(map, 1487066956, (b, c) => new lyi(b, c));
		Register(map, 1487066975, (b, c) => new mrm(b, c));
		Register(map, 1487127531, (b, c) => new pdd(b, c));
		Register(map, 1487074015, (b, c) => new cek(b, c));
		Register(map, 1487127538, (b, c) => new mbm(b, c));
		Register(map, 1487127509, (b, c) => new kmh(b, c));
		Register(map, 1487127350, (b, c) => new zec(b, c));
		Register(map, 1487127327, (b, c) => new hkz(b, c));
		Register(map, 1487066785, (b, c) => new zed(b, c));
		Register(map, 1487127395, (b, c) => new zpj(b, c));
		Register(map, 1487127712, (b, c) => new jxe(b, c));
		Register(map, 1487127411, (b, c) => new ltu(b, c));
		Register(map, 1487127386, (b, c) => new oep(b, c));
		Register(map, 1487127824, (b, c) => new kck(b, c));
		Register(map, 1487127927, (b, c) => new ktp(b, c));
		Register(map, 1487075078, (b, c) => new zuj(b, c));
		Register(map, 1487127225, (b, c) => new jxz(b, c));
		Register(map, 1487127179, (b, c) => new ptl(b, c));
		Register(map, 1487127195, (b, c) => new sxq(b, c));
		Register(map, 1487127270, (b, c) => new sro(b, c));
		Register(map, 1487036223, (b, c) => new rwu(b, c));
		Register(map, 1487127232, (b, c) => new prv(b, c));
		Register(map, 1487127099, (b, c) => new ralvavex(b, c));
		Register(map, 1487127062, (b, c) => new ehg(b, c));
		Register(map, 1487012565, (b, c) => new xyj(b, c));
		Register(map, 1487127105, (b, c) => new hgs(b, c));
		Register(map, 1487130029, (b, c) => new foa(b, c));
		Register(map, 1487034776, (b, c) => new rxi(b, c));
		Register(map, 1487034860, (b, c) => new cno(b, c));
		Register(map, 1487034865, (b, c) => new klb(b, c));
		Register(map, 1487012695, (b, c) => new oil(b, c));
		Register(map, 1487130038, (b, c) => new gxi(b, c));
		Register(map, 1487130001, (b, c) => new bue(b, c));
		Register(map, 1487076642, (b, c) => new ail(b, c));
		Register(map, 1487130104, (b, c) => new jsz(b, c));
		Register(map, 1487035125, (b, c) => new hxg(b, c));
		Register(map, 1487130052, (b, c) => new lry(b, c));
		Register(map, 1487076833, (b, c) => new egg(b, c));
		Register(map, 1487129888, (b, c) => new spt(b, c));
		Register(map, 1487066814, (b, c) => new dii(b, c));
		Register(map, 1487065264, (b, c) => new asn(b, c));
		Register(map, 1487129867, (b, c) => new vcl(b, c));
		Register(map, 1487035188, (b, c) => new tta(b, c));
		Register(map, 1487066761, (b, c) => new uja(b, c));
		Register(map, 1487129886, (b, c) => new opd(b, c));
		Register(map, 1487129969, (b, c) => new jbf(b, c));
		Register(map, 1487066824, (b, c) => new ltk(b, c));
		Register(map, 1487066821, (b, c) => new cji(b, c));
		Register(map, 1487066665, (b, c) => new aov(b, c));
		Register(map, 1487066683, (b, c) => new qaj(b, c));
		Register(map, 1487066638, (b, c) => new qnd(b, c));
		Register(map, 1487024059, (b, c) => new mmp(b, c));
		Register(map, 1487073511, (b, c) => new eno(b, c));
		Register(map, 1487074171, (b, c) => new ihk(b, c));
		Register(map, 1487129950, (b, c) => new khx(b, c));
		Register(map, 1487030877, (b, c) => new npn(b, c));
		Register(map, 1487066655, (b, c) => new dag(b, c));
		Register(map, 1487129775, (b, c) => new coy(b, c));
		Register(map, 1487129777, (b, c) => new cjb(b, c));
		Register(map, 1487129839, (b, c) => new cow(b, c));
		Register(map, 1487129822, (b, c) => new dmn(b, c));
		Register(map, 1487129650, (b, c) => new vhs(b, c));
		Register(map, 1487129603, (b, c) => new pxu(b, c));
		Register(map, 1487129619, (b, c) => new ynj(b, c));
		Register(map, 1487020643, (b, c) => new njo(b, c));
		Register(map, 1487020608, (b, c) => new qar(b, c));
		Register(map, 1487073940, (b, c) => new aadz(b, c));
		Register(map, 1487012916, (b, c) => new kbv(b, c));
		Register(map, 1487129713, (b, c) => new ffb(b, c));
		Register(map, 1487066704, (b, c) => new sty(b, c));
		Register(map, 1487129664, (b, c) => new xck(b, c));
		Register(map, 1487129684, (b, c) => new dnl(b, c));
		Register(map, 1487065518, (b, c) => new imx(b, c));
		Register(map, 1487130553, (b, c) => new yjl(b, c));
		Register(map, 1487065523, (b, c) => new aanz(b, c));
		Register(map, 1487065478, (b, c) => new gyw(b, c));
		Register(map, 1487130507, (b, c) => new iup(b, c));
		Register(map, 1487065578, (b, c) => new vmb(b, c));
		Register(map, 1487130527, (b, c) => new poo(b, c));
		Register(map, 1487130598, (b, c) => new jnd(b, c));
		Register(map, 1487130574, (b, c) => new mfo(b, c));
		Register(map, 1487130582, (b, c) => new zda(b, c));
		Register(map, 1487012110, (b, c) => new xbl(b, c));
		Register(map, 1487130419, (b, c) => new dsv(b, c));
		Register(map, 1487035777, (b, c) => new pz(b, c));
		Register(map, 1487012157, (b, c) => new bvc(b, c));
		Register(map, 1487130399, (b, c) => new irb(b, c));
		Register(map, 1487130475, (b, c) => new oss(b, c));
		Register(map, 1487130493, (b, c) => new amk(b, c));
		Register(map, 1487077031, (b, c) => new hia(b, c));
		Register(map, 1487130432, (b, c) => new aady(b, c));
		Register(map, 1487130450, (b, c) => new aaee(b, c));
		Register(map, 1487065537, (b, c) => new wyu(b, c));
		Register(map, 1487130276, (b, c) => new dhl(b, c));
		Register(map, 1487130293, (b, c) => new lip(b, c));
		Register(map, 1487130351, (b, c) => new bsz(b, c));
		Register(map, 1487020720, (b, c) => new oxm(b, c));
		Register(map, 1487012605, (b, c) => new vxv(b, c));
		Register(map, 1487130306, (b, c) => new qxx(b, c));
		Register(map, 1487073329, (b, c) => new zko(b, c));
		Register(map, 1487036359, (b, c) => new lvk(b, c));
		Register(map, 1487130326, (b, c) => new arh(b, c));
		Register(map, 1487130171, (b, c) => new tei(b, c));
		Register(map, 1487130115, (b, c) => new rvo(b, c));
		Register(map, 1487073876, (b, c) => new efu(b, c));
		Register(map, 1487130218, (b, c) => new cpu(b, c));
		Register(map, 1487073794, (b, c) => new wgm(b, c));
		Register(map, 1487073900, (b, c) => new pdg(b, c));
		Register(map, 1487130191, (b, c) => new jqv(b, c));
		Register(map, 1487128996, (b, c) => new elw(b, c));
		Register(map, 1487077370, (b, c) => new lsw(b, c));
		Register(map, 1487027976, (b, c) => new qnc(b, c));
		Register(map, 1487076610, (b, c) => new mqg(b, c));
		Register(map, 1487076801, (b, c) => new rud(b, c));
		Register(map, 1487129011, (b, c) => new zil(b, c));
		Register(map, 1487125450, (b, c) => new wrn(b, c));
		Register(map, 1487128966, (b, c) => new nvq(b, c));
		Register(map, 1487129067, (b, c) => new clb(b, c));
		Register(map, 1487129086, (b, c) => new xib(b, c));
		Register(map, 1487129035, (b, c) => new mw(b, c));
		Register(map, 1487074490, (b, c) => new uly(b, c));
		Register(map, 1487129042, (b, c) => new wsc(b, c));
		Register(map, 1487015601, (b, c) => new znx(b, c));
		Register(map, 1487015555, (b, c) => new ojj(b, c));
		Register(map, 1487034075, (b, c) => new ohy(b, c));
		Register(map, 1487037990, (b, c) => new aaay(b, c));
		Register(map, 1487037952, (b, c) => new cip(b, c));
		Register(map, 1487015778, (b, c) => new gei(b, c));
		Register(map, 1487015797, (b, c) => new fxa(b, c));
		Register(map, 1487033893, (b, c) => new gcw(b, c));
		Register(map, 1487038192, (b, c) => new whf(b, c));
		Register(map, 1487038171, (b, c) => new tqf(b, c));
		Register(map, 1487033874, (b, c) => new aapu(b, c));
		Register(map, 1487033856, (b, c) => new arr(b, c));
		Register(map, 1487034981, (b, c) => new mzq(b, c));
		Register(map, 1487128888, (b, c) => new aadf(b, c));
		Register(map, 1487128884, (b, c) => new nba(b, c));
		Register(map, 1487128839, (b, c) => new uxl(b, c));
		Register(map, 1487128939, (b, c) => new ikw(b, c));
		Register(map, 1487128947, (b, c) => new zsh(b, c));
		Register(map, 1487074977, (b, c) => new aanb(b, c));
		Register(map, 1487075466, (b, c) => new bqb(b, c));
		Register(map, 1487128901, (b, c) => new iem(b, c));
		Register(map, 1487034545, (b, c) => new oyo(b, c));
		Register(map, 1487128746, (b, c) => new tmi(b, c));
		Register(map, 1487128743, (b, c) => new qmk(b, c));
		Register(map, 1487128708, (b, c) => new neb(b, c));
		Register(map, 1487128724, (b, c) => new nau(b, c));
		Register(map, 1487128807, (b, c) => new xtg(b, c));
		Register(map, 1487128792, (b, c) => new riw(b, c));
		Register(map, 1487128633, (b, c) => new zit(b, c));
		Register(map, 1487128603, (b, c) => new jms(b, c));
		Register(map, 1487128699, (b, c) => new aaln(b, c));
		Register(map, 1487065552, (b, c) => new aafu(b, c));
		Register(map, 1487075428, (b, c) => new iru(b, c));
		Register(map, 1487128643, (b, c) => new sio(b, c));
		Register(map, 1487065377, (b, c) => new rsv(b, c));
		Register(map, 1487128663, (b, c) => new zna(b, c));
		Register(map, 1487075566, (b, c) => new rie(b, c));
		Register(map, 1487129528, (b, c) => new spj(b, c));
		Register(map, 1487012636, (b, c) => new uun(b, c));
		Register(map, 1487055311, (b, c) => new zbj(b, c));
		Register(map, 1487129482, (b, c) => new cuj(b, c));
		Register(map, 1487129492, (b, c) => new cxn(b, c));
		Register(map, 1487065371, (b, c) => new dga(b, c));
		Register(map, 1487065440, (b, c) => new lyo(b, c));
		Register(map, 1487129575, (b, c) => new oxk(b, c));
		Register(map, 1487129546, (b, c) => new vsx(b, c));
		Register(map, 1487065421, (b, c) => new ewq(b, c));
		Register(map, 1487023171, (b, c) => new ivv(b, c));
		Register(map, 1487035057, (b, c) => new vhq(b, c));
		Register(map, 1487012866, (b, c) => new abp(b, c));
		Register(map, 1487065457, (b, c) => new qel(b, c));
		Register(map, 1487065261, (b, c) => new epk(b, c));
		Register(map, 1487129543, (b, c) => new hun(b, c));
		Register(map, 1487129385, (b, c) => new mmh(b, c));
		Register(map, 1487027852, (b, c) => new dmb(b, c));
		Register(map, 1487065439, (b, c) => new efj(b, c));
		return map;
	}

	/// <summary>
	/// Only BuildFactories calls this, and only on the dictionary it is still filling. That is why
	/// the ContainsKey-then-Add pair needs no locking.
	/// </summary>
	private static void Register(Dictionary<string, Func<string, RequestContext2, Handler>> map, int keyId, Func<string, RequestContext2, Handler> factory)
	{
		// The key string comes from StringTable.axlb. The result may be null, which the check
		// below handles.
		string key = StringTable.axlb(keyId);
		// A key is stored only once: when two ids resolve to the same string, the registration
		// that runs first keeps it and later ones are silently dropped. Map.Add would throw on a
		// duplicate, which would fail the whole build. A null key is skipped, so that handler type
		// can never be created through this factory.
		if (key != null && !map.ContainsKey(key))
		{
			map.Add(key, factory);
		}
	}
}
