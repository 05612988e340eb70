/// <summary>
/// Turns a name and value pair into a BindingBase by picking a concrete handler type from the name
/// alone. CreateHandler hashes the name with HashUtility.dtcb and jumps to the case whose label
/// equals that hash. It then confirms the match by comparing the name with the string
/// ResourceStrings.gjzz returns for that case's key. Only a confirmed match constructs a handler,
/// with value and context passed through untouched, and any name that misses either check ends at
/// an EmptyVisitor. The class keeps no fields, so each call stands alone and returns a fresh
/// object.
/// </summary>
internal sealed class HandlerFactory
{
	/// <summary>
	/// Every path returns a newly constructed object and none returns null: a handler built from
	/// value and context when name is recognised, otherwise an EmptyVisitor. Only name steers the
	/// choice. Value and context are handed to the chosen constructor as they arrive, so whatever
	/// checking they get happens in the handler types, not here. Two calls with identical arguments
	/// give two distinct instances, because nothing is cached.
	/// </summary>
	public BindingBase CreateHandler(string name, string value, HandlerContext context)
	{
		// The hash is computed once and sends control straight to at most one candidate case. A
		// call therefore compares name against at most one expected string and asks
		// ResourceStrings.gjzz for at most one value, instead of testing every known name in turn.
		// The hash never decides on its own: different names can share a hash value, since
		// unlimited possible names map into a finite range of numbers. That is why every case
		// repeats an exact equality test before building anything. C# requires the labels to be
		// unique, and their ascending order is for reading only, since dispatch goes by value.
		switch (HashUtility.dtcb(name))
		{
		// Worked example: if dtcb(name) yields 27291521u, control comes here and name is compared
		// with gjzz(1336862267). If they are equal, KeyedHandler254 is built from value and
		// context and returned at once. If they differ, the break below leaves the switch and the
		// method ends at its EmptyVisitor return. Every later case has this same shape, with its
		// own hash, key and handler type.
		case 27291521u:
			// String == in C# is an ordinal, case-sensitive comparison. A name that reached this
			// case but differs from the expected string in letter case, accents or trailing spaces
			// is rejected here. The method never trims or normalises name before hashing or
			// comparing it.
			if (name == ResourceStrings.gjzz(1336862267))
			{
				return new KeyedHandler254(value, context);
			}
			// C# forbids falling from one case into the next, so this break is required. It sends
			// a name that hit this label but failed the equality test out of the switch, never
			// into a neighbouring constructor.
			break;
		case 28234001u:
			if (name == ResourceStrings.gjzz(1336899535))
			{
				return new KeyedHandler255(value, context);
			}
			break;
		// Handler numbers do not track the hash order: KeyedHandler254 and KeyedHandler255 come
		// first, then KeyedHandler117 below, and the sequence keeps jumping. To find where one
		// handler type is created, search for its type name. To find which case a name reaches,
		// its dtcb value is the only guide.
		case 81975555u:
			if (name == ResourceStrings.gjzz(1336863915))
			{
				return new KeyedHandler117(value, context);
			}
			break;
		case 95128378u:
			if (name == ResourceStrings.gjzz(1336889024))
			{
				return new KeyedHandler021(value, context);
			}
			break;
		case 99919169u:
			if (name == ResourceStrings.gjzz(1336923930))
			{
				return new KeyedHandler266(value, context);
			}
			break;
		// The label and the key in each case form a pair that must stay in step. This case can
		// match only if dtcb applied to the string gjzz(1336899580) returns 107203118u. Editing
		// either number alone leaves a case that no name can satisfy, and the affected name
		// quietly gets an EmptyVisitor instead of KeyedHandler097, with no error raised.
		case 107203118u:
			if (name == ResourceStrings.gjzz(1336899580))
			{
				return new KeyedHandler097(value, context);
			}
			break;
		case 125853681u:
			if (name == ResourceStrings.gjzz(1336899287))
			{
				// Value goes through exactly as received, whether null, empty or malformed. This
				// method never inspects it, so a known name with an unusable value still produces
				// a KeyedHandler019 unless that constructor objects.
				return new KeyedHandler019(value, context);
			}
			break;
		case 127652482u:
			if (name == ResourceStrings.gjzz(1336934062))
			{
				return new KeyedHandler265(value, context);
			}
			break;
		case 148008489u:
			if (name == ResourceStrings.gjzz(1336861318))
			{
				return new KeyedHandler146(value, context);
			}
			break;
		// Context is forwarded unchanged as the second constructor argument in every case, and
		// this method reads nothing from it. The choice of handler never depends on context, only
		// on name.
		case 148971457u:
			if (name == ResourceStrings.gjzz(1336926105))
			{
				return new KeyedHandler164(value, context);
			}
			break;
		case 154498453u:
			if (name == ResourceStrings.gjzz(1336925389))
			{
				return new KeyedHandler092(value, context);
			}
			break;
		case 155649824u:
			if (name == ResourceStrings.gjzz(1336864293))
			{
				return new KeyedHandler029(value, context);
			}
			break;
		case 188903673u:
			if (name == ResourceStrings.gjzz(1336862389))
			{
				return new KeyedHandler231(value, context);
			}
			break;
		case 203035418u:
			if (name == ResourceStrings.gjzz(1336901595))
			{
				return new KeyedHandler003(value, context);
			}
			break;
		case 209028307u:
			if (name == ResourceStrings.gjzz(1336922783))
			{
				return new KeyedHandler149(value, context);
			}
			break;
		case 219030440u:
			if (name == ResourceStrings.gjzz(1336932402))
			{
				return new KeyedHandler112(value, context);
			}
			break;
		case 237178867u:
			if (name == ResourceStrings.gjzz(1336877067))
			{
				return new KeyedHandler240(value, context);
			}
			break;
		case 252494808u:
			if (name == ResourceStrings.gjzz(1336932357))
			{
				return new KeyedHandler111(value, context);
			}
			break;
		case 267276875u:
			if (name == ResourceStrings.gjzz(1336925522))
			{
				return new KeyedHandler103(value, context);
			}
			break;
		case 268382745u:
			if (name == ResourceStrings.gjzz(1336873078))
			{
				// The return type is BindingBase, so each constructed type, KeyedHandler223 here,
				// must convert to it. If a handler type stops deriving from BindingBase, this line
				// no longer compiles, rather than failing at run time.
				return new KeyedHandler223(value, context);
			}
			break;
		case 273915262u:
			if (name == ResourceStrings.gjzz(1336863816))
			{
				return new KeyedHandler118(value, context);
			}
			break;
		case 306900080u:
			if (name == ResourceStrings.gjzz(1336932800))
			{
				return new KeyedHandler151(value, context);
			}
			break;
		case 307892966u:
			if (name == ResourceStrings.gjzz(1336887885))
			{
				return new KeyedHandler005(value, context);
			}
			break;
		case 316221203u:
			if (name == ResourceStrings.gjzz(1336862617))
			{
				return new KeyedHandler260(value, context);
			}
			break;
		case 317295078u:
			// gjzz(1336860871) is evaluated afresh every time a name lands on this case, because
			// this method keeps no copy of the result. Repeated calls with names hashing to
			// 317295078u repeat that lookup, while calls for other names never touch this key.
			if (name == ResourceStrings.gjzz(1336860871))
			{
				return new KeyedHandler185(value, context);
			}
			break;
		case 326678740u:
			if (name == ResourceStrings.gjzz(1336888654))
			{
				return new KeyedHandler078(value, context);
			}
			break;
		case 329283364u:
			if (name == ResourceStrings.gjzz(1336922815))
			{
				return new KeyedHandler225(value, context);
			}
			break;
		case 334234278u:
			if (name == ResourceStrings.gjzz(1336861278))
			{
				return new KeyedHandler150(value, context);
			}
			break;
		case 368851162u:
			if (name == ResourceStrings.gjzz(1336889166))
			{
				return new KeyedHandler050(value, context);
			}
			break;
		case 406140934u:
			if (name == ResourceStrings.gjzz(1336898303))
			{
				return new KeyedHandler196(value, context);
			}
			break;
		case 425970638u:
			if (name == ResourceStrings.gjzz(1336862505))
			{
				return new KeyedHandler269(value, context);
			}
			break;
		case 450102617u:
			if (name == ResourceStrings.gjzz(1336862630))
			{
				return new KeyedHandler261(value, context);
			}
			break;
		case 460122260u:
			if (name == ResourceStrings.gjzz(1336888818))
			{
				return new KeyedHandler073(value, context);
			}
			break;
		case 492953459u:
			if (name == ResourceStrings.gjzz(1336861549))
			{
				return new KeyedHandler175(value, context);
			}
			break;
		case 495842171u:
			if (name == ResourceStrings.gjzz(1336860675))
			{
				return new KeyedHandler200(value, context);
			}
			break;
		case 501918024u:
			if (name == ResourceStrings.gjzz(1336899023))
			{
				return new KeyedHandler282(value, context);
			}
			break;
		case 525480503u:
			if (name == ResourceStrings.gjzz(1336897826))
			{
				return new KeyedHandler023(value, context);
			}
			break;
		// Order of work within a call: dtcb runs first on name, gjzz runs only once a label
		// matches, and a constructor runs only after the equality holds. For a name hashing to
		// 525892986u that does not equal gjzz(1336862380), KeyedHandler233 is never constructed,
		// so none of its constructor's work happens during that call.
		case 525892986u:
			if (name == ResourceStrings.gjzz(1336862380))
			{
				return new KeyedHandler233(value, context);
			}
			break;
		case 530702213u:
			if (name == ResourceStrings.gjzz(1336901436))
			{
				return new KeyedHandler038(value, context);
			}
			break;
		case 540962730u:
			if (name == ResourceStrings.gjzz(1336862336))
			{
				return new KeyedHandler230(value, context);
			}
			break;
		case 542604909u:
			if (name == ResourceStrings.gjzz(1336899302))
			{
				return new KeyedHandler139(value, context);
			}
			break;
		case 546301725u:
			if (name == ResourceStrings.gjzz(1336862714))
			{
				return new KeyedHandler258(value, context);
			}
			break;
		case 549768767u:
			if (name == ResourceStrings.gjzz(1336932455))
			{
				return new KeyedHandler106(value, context);
			}
			break;
		case 554684378u:
			if (name == ResourceStrings.gjzz(1336901456))
			{
				return new KeyedHandler109(value, context);
			}
			break;
		case 596351755u:
			if (name == ResourceStrings.gjzz(1336862525))
			{
				return new KeyedHandler267(value, context);
			}
			break;
		case 597743964u:
			if (name == ResourceStrings.gjzz(1336925124))
			{
				return new KeyedHandler232(value, context);
			}
			break;
		case 600767381u:
			if (name == ResourceStrings.gjzz(1336887904))
			{
				return new KeyedHandler006(value, context);
			}
			break;
		// Reaching a case costs one gjzz call and one string comparison whatever the outcome. A
		// name that hashes to 608407928u pays that cost even when it turns out not to equal
		// gjzz(1336901014).
		case 608407928u:
			if (name == ResourceStrings.gjzz(1336901014))
			{
				return new KeyedHandler031(value, context);
			}
			break;
		case 633956169u:
			if (name == ResourceStrings.gjzz(1336887717))
			{
				return new KeyedHandler243(value, context);
			}
			break;
		case 645643062u:
			if (name == ResourceStrings.gjzz(1336887461))
			{
				return new KeyedHandler014(value, context);
			}
			break;
		case 657121830u:
			if (name == ResourceStrings.gjzz(1336862329))
			{
				return new KeyedHandler249(value, context);
			}
			break;
		case 659427984u:
			if (name == ResourceStrings.gjzz(1336904170))
			{
				return new KeyedHandler105(value, context);
			}
			break;
		case 687964865u:
			if (name == ResourceStrings.gjzz(1336898843))
			{
				return new KeyedHandler246(value, context);
			}
			break;
		case 705180522u:
			if (name == ResourceStrings.gjzz(1336901451))
			{
				return new KeyedHandler024(value, context);
			}
			break;
		case 708094685u:
			if (name == ResourceStrings.gjzz(1336861096))
			{
				return new KeyedHandler213(value, context);
			}
			break;
		case 725314354u:
			if (name == ResourceStrings.gjzz(1336869061))
			{
				return new KeyedHandler163(value, context);
			}
			break;
		case 732521339u:
			if (name == ResourceStrings.gjzz(1336924131))
			{
				return new KeyedHandler096(value, context);
			}
			break;
		case 742030163u:
			if (name == ResourceStrings.gjzz(1336933989))
			{
				return new KeyedHandler276(value, context);
			}
			break;
		case 749268905u:
			if (name == ResourceStrings.gjzz(1336887572))
			{
				return new KeyedHandler022(value, context);
			}
			break;
		case 786459023u:
			if (name == ResourceStrings.gjzz(1336861876))
			{
				return new KeyedHandler279(value, context);
			}
			break;
		case 787794385u:
			if (name == ResourceStrings.gjzz(1336934355))
			{
				return new KeyedHandler285(value, context);
			}
			break;
		case 805531780u:
			if (name == ResourceStrings.gjzz(1336901004))
			{
				return new KeyedHandler035(value, context);
			}
			break;
		case 823368261u:
			if (name == ResourceStrings.gjzz(1336932720))
			{
				return new KeyedHandler162(value, context);
			}
			break;
		case 824710200u:
			if (name == ResourceStrings.gjzz(1336873458))
			{
				return new KeyedHandler288(value, context);
			}
			break;
		case 863171135u:
			if (name == ResourceStrings.gjzz(1336861216))
			{
				return new KeyedHandler166(value, context);
			}
			break;
		case 883380135u:
			if (name == ResourceStrings.gjzz(1336924048))
			{
				return new KeyedHandler270(value, context);
			}
			break;
		// A name equal to gjzz(1336864328) must, by the pairing every case relies on, hash to
		// 899947259u. It reaches this case, passes the test and yields KeyedHandler002. The
		// arguments go in the same order every case uses: value first, context second.
		case 899947259u:
			if (name == ResourceStrings.gjzz(1336864328))
			{
				return new KeyedHandler002(value, context);
			}
			break;
		case 901321448u:
			if (name == ResourceStrings.gjzz(1336861600))
			{
				return new KeyedHandler172(value, context);
			}
			break;
		case 910581990u:
			if (name == ResourceStrings.gjzz(1336864708))
			{
				return new KeyedHandler039(value, context);
			}
			break;
		case 926444256u:
			if (name == ResourceStrings.gjzz(1336924280))
			{
				return new KeyedHandler127(value, context);
			}
			break;
		case 932645411u:
			if (name == ResourceStrings.gjzz(1336860897))
			{
				return new KeyedHandler190(value, context);
			}
			break;
		case 946671509u:
			if (name == ResourceStrings.gjzz(1336932510))
			{
				return new KeyedHandler032(value, context);
			}
			break;
		case 948046534u:
			if (name == ResourceStrings.gjzz(1336880752))
			{
				return new KeyedHandler194(value, context);
			}
			break;
		case 950933805u:
			if (name == ResourceStrings.gjzz(1336864585))
			{
				return new KeyedHandler072(value, context);
			}
			break;
		case 955616807u:
			if (name == ResourceStrings.gjzz(1336897781))
			{
				return new KeyedHandler104(value, context);
			}
			break;
		case 1003732640u:
			if (name == ResourceStrings.gjzz(1336887396))
			{
				return new KeyedHandler015(value, context);
			}
			break;
		case 1008097718u:
			if (name == ResourceStrings.gjzz(1336879996))
			{
				return new KeyedHandler283(value, context);
			}
			break;
		case 1031692888u:
			if (name == ResourceStrings.gjzz(1336904476))
			{
				return new KeyedHandler077(value, context);
			}
			break;
		case 1052057779u:
			if (name == ResourceStrings.gjzz(1336897975))
			{
				return new KeyedHandler065(value, context);
			}
			break;
		case 1071079425u:
			if (name == ResourceStrings.gjzz(1336861301))
			{
				return new KeyedHandler153(value, context);
			}
			break;
		case 1088932025u:
			if (name == ResourceStrings.gjzz(1336862282))
			{
				return new KeyedHandler248(value, context);
			}
			break;
		case 1103135245u:
			if (name == ResourceStrings.gjzz(1336900981))
			{
				return new KeyedHandler049(value, context);
			}
			break;
		// Unlike the cases around it, a name matching gjzz(1336864699) under hash 1127020624u
		// produces a NamedBinding rather than a KeyedHandler type. It still receives the same
		// value and context pair and is returned as BindingBase, so callers see no difference in
		// the declared result type.
		case 1127020624u:
			if (name == ResourceStrings.gjzz(1336864699))
			{
				return new NamedBinding(value, context);
			}
			break;
		case 1135704940u:
			if (name == ResourceStrings.gjzz(1336861647))
			{
				return new KeyedHandler170(value, context);
			}
			break;
		case 1165722346u:
			if (name == ResourceStrings.gjzz(1336860840))
			{
				return new KeyedHandler193(value, context);
			}
			break;
		case 1177978080u:
			if (name == ResourceStrings.gjzz(1336932677))
			{
				return new KeyedHandler161(value, context);
			}
			break;
		case 1187629263u:
			if (name == ResourceStrings.gjzz(1336864594))
			{
				return new KeyedHandler071(value, context);
			}
			break;
		case 1221074042u:
			if (name == ResourceStrings.gjzz(1336900641))
			{
				return new KeyedHandler054(value, context);
			}
			break;
		case 1226656623u:
			if (name == ResourceStrings.gjzz(1336864063))
			{
				return new KeyedHandler137(value, context);
			}
			break;
		case 1229476984u:
			if (name == ResourceStrings.gjzz(1336862456))
			{
				return new KeyedHandler228(value, context);
			}
			break;
		case 1247329441u:
			if (name == ResourceStrings.gjzz(1336900781))
			{
				return new KeyedHandler030(value, context);
			}
			break;
		case 1247877842u:
			if (name == ResourceStrings.gjzz(1336898634))
			{
				return new KeyedHandler154(value, context);
			}
			break;
		case 1269553309u:
			if (name == ResourceStrings.gjzz(1336864274))
			{
				return new KeyedHandler009(value, context);
			}
			break;
		case 1283297819u:
			if (name == ResourceStrings.gjzz(1336837071))
			{
				return new KeyedHandler093(value, context);
			}
			break;
		case 1306599407u:
			if (name == ResourceStrings.gjzz(1336932695))
			{
				return new KeyedHandler160(value, context);
			}
			break;
		case 1319594794u:
			if (name == ResourceStrings.gjzz(1336922259))
			{
				return new KeyedHandler062(value, context);
			}
			break;
		case 1326443451u:
			if (name == ResourceStrings.gjzz(1336932490))
			{
				return new KeyedHandler042(value, context);
			}
			break;
		case 1333179994u:
			if (name == ResourceStrings.gjzz(1336861395))
			{
				// A successful test returns at once, and nothing after it in the switch is
				// consulted. At most one handler object is built per call, here KeyedHandler138
				// for the name behind gjzz(1336861395).
				return new KeyedHandler138(value, context);
			}
			break;
		case 1340784522u:
			if (name == ResourceStrings.gjzz(1336880688))
			{
				return new KeyedHandler083(value, context);
			}
			break;
		case 1350505131u:
			if (name == ResourceStrings.gjzz(1336864229))
			{
				return new KeyedHandler130(value, context);
			}
			break;
		case 1354172335u:
			if (name == ResourceStrings.gjzz(1336925458))
			{
				return new KeyedHandler219(value, context);
			}
			break;
		case 1357297763u:
			if (name == ResourceStrings.gjzz(1336900970))
			{
				return new KeyedHandler055(value, context);
			}
			break;
		case 1359394732u:
			if (name == ResourceStrings.gjzz(1336872221))
			{
				return new KeyedHandler176(value, context);
			}
			break;
		case 1393659643u:
			if (name == ResourceStrings.gjzz(1336932536))
			{
				return new KeyedHandler076(value, context);
			}
			break;
		case 1409495512u:
			if (name == ResourceStrings.gjzz(1336879315))
			{
				return new KeyedHandler064(value, context);
			}
			break;
		case 1410005391u:
			if (name == ResourceStrings.gjzz(1336864666))
			{
				return new KeyedHandler066(value, context);
			}
			break;
		case 1422898045u:
			if (name == ResourceStrings.gjzz(1336900675))
			{
				return new KeyedHandler034(value, context);
			}
			break;
		case 1449133453u:
			if (name == ResourceStrings.gjzz(1336861783))
			{
				return new KeyedHandler287(value, context);
			}
			break;
		case 1466694928u:
			if (name == ResourceStrings.gjzz(1336934036))
			{
				return new KeyedHandler189(value, context);
			}
			break;
		case 1480392903u:
			if (name == ResourceStrings.gjzz(1336864104))
			{
				return new KeyedHandler135(value, context);
			}
			break;
		case 1484657832u:
			if (name == ResourceStrings.gjzz(1336863757))
			{
				return new KeyedHandler123(value, context);
			}
			break;
		case 1492745177u:
			if (name == ResourceStrings.gjzz(1336864245))
			{
				return new KeyedHandler129(value, context);
			}
			break;
		case 1535303043u:
			if (name == ResourceStrings.gjzz(1336862469))
			{
				return new KeyedHandler264(value, context);
			}
			break;
		case 1541930496u:
			if (name == ResourceStrings.gjzz(1336925564))
			{
				return new KeyedHandler218(value, context);
			}
			break;
		case 1550717474u:
			if (name == ResourceStrings.gjzz(1336923116))
			{
				return new KeyedHandler075(value, context);
			}
			break;
		case 1555623813u:
			if (name == ResourceStrings.gjzz(1336861502))
			{
				return new KeyedHandler182(value, context);
			}
			break;
		case 1584624922u:
			if (name == ResourceStrings.gjzz(1336923846))
			{
				return new KeyedHandler082(value, context);
			}
			break;
		// Collision path: a name hashing to 1613962768u whose text differs from gjzz(1336893869)
		// skips KeyedHandler001 and ends at EmptyVisitor. That is exactly what happens to a name
		// whose hash equals no label, so a caller cannot tell the two situations apart from the
		// result.
		case 1613962768u:
			if (name == ResourceStrings.gjzz(1336893869))
			{
				return new KeyedHandler001(value, context);
			}
			break;
		case 1677788725u:
			if (name == ResourceStrings.gjzz(1336863241))
			{
				return new KeyedHandler126(value, context);
			}
			break;
		case 1706478630u:
			if (name == ResourceStrings.gjzz(1336836298))
			{
				return new KeyedHandler095(value, context);
			}
			break;
		case 1726133626u:
			if (name == ResourceStrings.gjzz(1336862565))
			{
				return new KeyedHandler263(value, context);
			}
			break;
		case 1752005876u:
			if (name == ResourceStrings.gjzz(1336861131))
			{
				return new KeyedHandler206(value, context);
			}
			break;
		case 1771179877u:
			if (name == ResourceStrings.gjzz(1336862676))
			{
				return new KeyedHandler256(value, context);
			}
			break;
		case 1773307532u:
			if (name == ResourceStrings.gjzz(1336862221))
			{
				return new KeyedHandler251(value, context);
			}
			break;
		case 1802708130u:
			if (name == ResourceStrings.gjzz(1336864650))
			{
				return new KeyedHandler067(value, context);
			}
			break;
		case 1808779572u:
			if (name == ResourceStrings.gjzz(1336899931))
			{
				return new KeyedHandler241(value, context);
			}
			break;
		case 1818620976u:
			if (name == ResourceStrings.gjzz(1336864520))
			{
				return new KeyedHandler089(value, context);
			}
			break;
		// Each case is self-contained: its if holds the only reference to its key and its handler
		// type. Removing, adding or reordering cases therefore cannot change the outcome for names
		// that hash to other labels, such as 1832877679u here.
		case 1832877679u:
			if (name == ResourceStrings.gjzz(1336888436))
			{
				return new KeyedHandler069(value, context);
			}
			break;
		case 1859705916u:
			if (name == ResourceStrings.gjzz(1336864069))
			{
				return new KeyedHandler134(value, context);
			}
			break;
		case 1887753101u:
			if (name == ResourceStrings.gjzz(1336860769))
			{
				return new KeyedHandler198(value, context);
			}
			break;
		case 1918389196u:
			if (name == ResourceStrings.gjzz(1336862229))
			{
				return new KeyedHandler250(value, context);
			}
			break;
		case 1930946483u:
			if (name == ResourceStrings.gjzz(1336860917))
			{
				return new KeyedHandler188(value, context);
			}
			break;
		case 1966713825u:
			if (name == ResourceStrings.gjzz(1336861116))
			{
				return new KeyedHandler210(value, context);
			}
			break;
		case 1970159179u:
			if (name == ResourceStrings.gjzz(1336922410))
			{
				return new KeyedHandler081(value, context);
			}
			break;
		case 2000487999u:
			if (name == ResourceStrings.gjzz(1336888174))
			{
				return new KeyedHandler016(value, context);
			}
			break;
		case 2024235403u:
			if (name == ResourceStrings.gjzz(1336862681))
			{
				return new KeyedHandler257(value, context);
			}
			break;
		case 2028154341u:
			if (name == ResourceStrings.gjzz(1336922244))
			{
				return new KeyedHandler222(value, context);
			}
			break;
		case 2030565676u:
			if (name == ResourceStrings.gjzz(1336861199))
			{
				return new KeyedHandler157(value, context);
			}
			break;
		case 2039958762u:
			if (name == ResourceStrings.gjzz(1336900815))
			{
				return new KeyedHandler047(value, context);
			}
			break;
		case 2041122471u:
			if (name == ResourceStrings.gjzz(1336933983))
			{
				return new KeyedHandler268(value, context);
			}
			break;
		case 2061052792u:
			if (name == ResourceStrings.gjzz(1336894755))
			{
				return new KeyedHandler167(value, context);
			}
			break;
		case 2115482277u:
			if (name == ResourceStrings.gjzz(1336864152))
			{
				return new KeyedHandler131(value, context);
			}
			break;
		case 2134373861u:
			if (name == ResourceStrings.gjzz(1336933918))
			{
				return new KeyedHandler277(value, context);
			}
			break;
		// 2138312204u here and 2138492413u in the next case are close in value but unrelated. Only
		// exact equality with a label selects a case, so a hash one away from either lands on a
		// different case or on none.
		case 2138312204u:
			if (name == ResourceStrings.gjzz(1336900788))
			{
				return new KeyedHandler026(value, context);
			}
			break;
		case 2138492413u:
			if (name == ResourceStrings.gjzz(1336860749))
			{
				return new KeyedHandler195(value, context);
			}
			break;
		// From this case on, the labels lie above int.MaxValue (2147483647), which is why they
		// carry the u suffix. A hash squeezed into a signed 32-bit int would be negative for every
		// such value, so no name could ever reach this case or any later one.
		case 2148321084u:
			if (name == ResourceStrings.gjzz(1336933921))
			{
				return new KeyedHandler289(value, context);
			}
			break;
		case 2157316278u:
			if (name == ResourceStrings.gjzz(1336932654))
			{
				return new KeyedHandler181(value, context);
			}
			break;
		case 2159630385u:
			if (name == ResourceStrings.gjzz(1336861930))
			{
				return new KeyedHandler275(value, context);
			}
			break;
		case 2165716418u:
			if (name == ResourceStrings.gjzz(1336877519))
			{
				return new KeyedHandler234(value, context);
			}
			break;
		case 2168030451u:
			if (name == ResourceStrings.gjzz(1336860716))
			{
				return new KeyedHandler203(value, context);
			}
			break;
		case 2180996999u:
			if (name == ResourceStrings.gjzz(1336880644))
			{
				return new KeyedHandler085(value, context);
			}
			break;
		case 2224286143u:
			if (name == ResourceStrings.gjzz(1336864536))
			{
				return new KeyedHandler088(value, context);
			}
			break;
		case 2251650999u:
			if (name == ResourceStrings.gjzz(1336861384))
			{
				return new KeyedHandler143(value, context);
			}
			break;
		case 2270283895u:
			if (name == ResourceStrings.gjzz(1336860948))
			{
				return new KeyedHandler217(value, context);
			}
			break;
		case 2279214210u:
			if (name == ResourceStrings.gjzz(1336925482))
			{
				return new KeyedHandler216(value, context);
			}
			break;
		case 2290173017u:
			if (name == ResourceStrings.gjzz(1336932594))
			{
				return new KeyedHandler057(value, context);
			}
			break;
		case 2310863738u:
			if (name == ResourceStrings.gjzz(1336860693))
			{
				return new KeyedHandler199(value, context);
			}
			break;
		case 2335876880u:
			if (name == ResourceStrings.gjzz(1336899445))
			{
				return new KeyedHandler074(value, context);
			}
			break;
		// The gjzz keys are independent of the labels' order. 1336888122 here and 1336888320 in
		// the next case sit beside neighbouring hashes, but elsewhere adjacent cases use keys far
		// apart. Neither number can be predicted from its neighbours when adding a case.
		case 2361821363u:
			if (name == ResourceStrings.gjzz(1336888122))
			{
				return new KeyedHandler013(value, context);
			}
			break;
		case 2362257579u:
			if (name == ResourceStrings.gjzz(1336888320))
			{
				return new KeyedHandler070(value, context);
			}
			break;
		case 2378736196u:
			if (name == ResourceStrings.gjzz(1336836896))
			{
				return new KeyedHandler094(value, context);
			}
			break;
		case 2393169011u:
			if (name == ResourceStrings.gjzz(1336860848))
			{
				return new KeyedHandler192(value, context);
			}
			break;
		case 2410903929u:
			if (name == ResourceStrings.gjzz(1336861073))
			{
				return new KeyedHandler207(value, context);
			}
			break;
		case 2416839281u:
			if (name == ResourceStrings.gjzz(1336932795))
			{
				return new KeyedHandler159(value, context);
			}
			break;
		case 2425137969u:
			if (name == ResourceStrings.gjzz(1336934350))
			{
				return new KeyedHandler152(value, context);
			}
			break;
		case 2446352719u:
			if (name == ResourceStrings.gjzz(1336922748))
			{
				return new KeyedHandler224(value, context);
			}
			break;
		case 2451117840u:
			if (name == ResourceStrings.gjzz(1336861280))
			{
				return new KeyedHandler156(value, context);
			}
			break;
		case 2454833954u:
			if (name == ResourceStrings.gjzz(1336898339))
			{
				return new KeyedHandler101(value, context);
			}
			break;
		case 2463011635u:
			// There is no try or catch anywhere in this method, so an exception thrown by dtcb, by
			// gjzz or by a constructor such as KeyedHandler140's passes straight to the caller. A
			// recognised name with a value its handler refuses can therefore fail loudly. An
			// unrecognised name gets an EmptyVisitor without any handler constructor being run.
			if (name == ResourceStrings.gjzz(1336899218))
			{
				return new KeyedHandler140(value, context);
			}
			break;
		case 2471448074u:
			if (name == ResourceStrings.gjzz(1336934079))
			{
				return new KeyedHandler204(value, context);
			}
			break;
		case 2492700003u:
			if (name == ResourceStrings.gjzz(1336863940))
			{
				return new KeyedHandler107(value, context);
			}
			break;
		case 2502958641u:
			if (name == ResourceStrings.gjzz(1336933939))
			{
				return new KeyedHandler280(value, context);
			}
			break;
		case 2506791029u:
			if (name == ResourceStrings.gjzz(1336861649))
			{
				return new KeyedHandler169(value, context);
			}
			break;
		case 2508680735u:
			if (name == ResourceStrings.gjzz(1336933903))
			{
				return new KeyedHandler284(value, context);
			}
			break;
		case 2521208490u:
			if (name == ResourceStrings.gjzz(1336887640))
			{
				return new KeyedHandler237(value, context);
			}
			break;
		case 2550477024u:
			if (name == ResourceStrings.gjzz(1336877565))
			{
				return new KeyedHandler235(value, context);
			}
			break;
		case 2551242756u:
			if (name == ResourceStrings.gjzz(1336899966))
			{
				return new KeyedHandler245(value, context);
			}
			break;
		case 2560944639u:
			if (name == ResourceStrings.gjzz(1336901382))
			{
				return new KeyedHandler033(value, context);
			}
			break;
		case 2571796248u:
			if (name == ResourceStrings.gjzz(1336862426))
			{
				return new KeyedHandler221(value, context);
			}
			break;
		case 2591907865u:
			if (name == ResourceStrings.gjzz(1336925973))
			{
				return new KeyedHandler098(value, context);
			}
			break;
		case 2602412643u:
			if (name == ResourceStrings.gjzz(1336864259))
			{
				return new KeyedHandler025(value, context);
			}
			break;
		case 2628364783u:
			if (name == ResourceStrings.gjzz(1336887610))
			{
				return new KeyedHandler020(value, context);
			}
			break;
		// Adding a name means computing its dtcb value and adding a case with that label, a
		// matching gjzz key and the handler to build. If the new hash already appears as a label,
		// C# rejects a second identical case. The extra equality test and return would then have
		// to go inside the existing case, tested one after the other before its break.
		case 2649052369u:
			if (name == ResourceStrings.gjzz(1336933181))
			{
				return new KeyedHandler037(value, context);
			}
			break;
		case 2653096150u:
			if (name == ResourceStrings.gjzz(1336861940))
			{
				return new KeyedHandler274(value, context);
			}
			break;
		case 2657269932u:
			if (name == ResourceStrings.gjzz(1336872254))
			{
				return new KeyedHandler177(value, context);
			}
			break;
		case 2678663022u:
			if (name == ResourceStrings.gjzz(1336863893))
			{
				return new KeyedHandler114(value, context);
			}
			break;
		case 2679686814u:
			if (name == ResourceStrings.gjzz(1336900957))
			{
				return new KeyedHandler045(value, context);
			}
			break;
		case 2683585427u:
			if (name == ResourceStrings.gjzz(1336889190))
			{
				return new KeyedHandler051(value, context);
			}
			break;
		case 2687402434u:
			if (name == ResourceStrings.gjzz(1336841396))
			{
				return new KeyedHandler227(value, context);
			}
			break;
		case 2725776009u:
			if (name == ResourceStrings.gjzz(1336862278))
			{
				return new KeyedHandler247(value, context);
			}
			break;
		case 2733085761u:
			if (name == ResourceStrings.gjzz(1336864760))
			{
				return new KeyedHandler053(value, context);
			}
			break;
		case 2756086891u:
			if (name == ResourceStrings.gjzz(1336880707))
			{
				return new KeyedHandler197(value, context);
			}
			break;
		case 2759912352u:
			if (name == ResourceStrings.gjzz(1336887678))
			{
				return new KeyedHandler238(value, context);
			}
			break;
		case 2777748945u:
			if (name == ResourceStrings.gjzz(1336864608))
			{
				return new KeyedHandler086(value, context);
			}
			break;
		case 2789833231u:
			if (name == ResourceStrings.gjzz(1336880226))
			{
				return new KeyedHandler272(value, context);
			}
			break;
		case 2796410118u:
			if (name == ResourceStrings.gjzz(1336898246))
			{
				return new KeyedHandler018(value, context);
			}
			break;
		case 2797886853u:
			if (name == ResourceStrings.gjzz(1336897629))
			{
				return new KeyedHandler100(value, context);
			}
			break;
		case 2802900028u:
			if (name == ResourceStrings.gjzz(1336903345))
			{
				return new KeyedHandler273(value, context);
			}
			break;
		case 2814634252u:
			if (name == ResourceStrings.gjzz(1336900836))
			{
				return new KeyedHandler052(value, context);
			}
			break;
		case 2852774676u:
			if (name == ResourceStrings.gjzz(1336898955))
			{
				return new KeyedHandler147(value, context);
			}
			break;
		case 2858775631u:
			if (name == ResourceStrings.gjzz(1336925189))
			{
				return new KeyedHandler165(value, context);
			}
			break;
		case 2860688845u:
			if (name == ResourceStrings.gjzz(1336880555))
			{
				return new KeyedHandler136(value, context);
			}
			break;
		case 2876269101u:
			if (name == ResourceStrings.gjzz(1336861894))
			{
				return new KeyedHandler271(value, context);
			}
			break;
		case 2876783500u:
			if (name == ResourceStrings.gjzz(1336934093))
			{
				return new KeyedHandler186(value, context);
			}
			break;
		case 2908277915u:
			if (name == ResourceStrings.gjzz(1336897601))
			{
				return new KeyedHandler132(value, context);
			}
			break;
		case 2922416369u:
			if (name == ResourceStrings.gjzz(1336861881))
			{
				return new KeyedHandler286(value, context);
			}
			break;
		case 2930062261u:
			if (name == ResourceStrings.gjzz(1336900823))
			{
				return new KeyedHandler043(value, context);
			}
			break;
		case 2941675018u:
			if (name == ResourceStrings.gjzz(1336861565))
			{
				return new KeyedHandler174(value, context);
			}
			break;
		case 2980770829u:
			if (name == ResourceStrings.gjzz(1336933224))
			{
				return new KeyedHandler012(value, context);
			}
			break;
		case 2985620881u:
			if (name == ResourceStrings.gjzz(1336864190))
			{
				return new KeyedHandler133(value, context);
			}
			break;
		case 3017653616u:
			if (name == ResourceStrings.gjzz(1336861455))
			{
				return new KeyedHandler180(value, context);
			}
			break;
		case 3027848916u:
			if (name == ResourceStrings.gjzz(1336860824))
			{
				return new KeyedHandler191(value, context);
			}
			break;
		case 3046975111u:
			if (name == ResourceStrings.gjzz(1336888554))
			{
				return new KeyedHandler063(value, context);
			}
			break;
		case 3052895671u:
			if (name == ResourceStrings.gjzz(1336888188))
			{
				return new KeyedHandler008(value, context);
			}
			break;
		case 3093296413u:
			if (name == ResourceStrings.gjzz(1336923051))
			{
				return new KeyedHandler079(value, context);
			}
			break;
		case 3114108242u:
			if (name == ResourceStrings.gjzz(1336925601))
			{
				return new KeyedHandler115(value, context);
			}
			break;
		case 3119462523u:
			if (name == ResourceStrings.gjzz(1336880169))
			{
				return new KeyedHandler142(value, context);
			}
			break;
		case 3133968552u:
			if (name == ResourceStrings.gjzz(1336932705))
			{
				return new KeyedHandler168(value, context);
			}
			break;
		case 3159058002u:
			if (name == ResourceStrings.gjzz(1336863841))
			{
				return new KeyedHandler119(value, context);
			}
			break;
		case 3174189745u:
			if (name == ResourceStrings.gjzz(1336922585))
			{
				return new KeyedHandler201(value, context);
			}
			break;
		case 3208954952u:
			if (name == ResourceStrings.gjzz(1336880515))
			{
				return new KeyedHandler209(value, context);
			}
			break;
		case 3247228931u:
			if (name == ResourceStrings.gjzz(1336932385))
			{
				return new KeyedHandler113(value, context);
			}
			break;
		case 3305035399u:
			if (name == ResourceStrings.gjzz(1336862357))
			{
				return new KeyedHandler229(value, context);
			}
			break;
		case 3309482346u:
			if (name == ResourceStrings.gjzz(1336932551))
			{
				return new KeyedHandler061(value, context);
			}
			break;
		case 3328355879u:
			if (name == ResourceStrings.gjzz(1336933233))
			{
				return new KeyedHandler011(value, context);
			}
			break;
		case 3391345689u:
			if (name == ResourceStrings.gjzz(1336934136))
			{
				return new KeyedHandler187(value, context);
			}
			break;
		case 3433336435u:
			if (name == ResourceStrings.gjzz(1336926031))
			{
				return new KeyedHandler211(value, context);
			}
			break;
		case 3435279781u:
			if (name == ResourceStrings.gjzz(1336861516))
			{
				return new KeyedHandler173(value, context);
			}
			break;
		case 3459197220u:
			if (name == ResourceStrings.gjzz(1336861849))
			{
				return new KeyedHandler278(value, context);
			}
			break;
		case 3473090444u:
			if (name == ResourceStrings.gjzz(1336900616))
			{
				return new KeyedHandler048(value, context);
			}
			break;
		case 3474881315u:
			if (name == ResourceStrings.gjzz(1336925674))
			{
				return new KeyedHandler178(value, context);
			}
			break;
		case 3497308387u:
			if (name == ResourceStrings.gjzz(1336922716))
			{
				return new KeyedHandler145(value, context);
			}
			break;
		case 3504398499u:
			if (name == ResourceStrings.gjzz(1336900765))
			{
				return new KeyedHandler058(value, context);
			}
			break;
		// Deleting a case such as this one raises no error anywhere in this method. Names that
		// used to produce KeyedHandler004 would simply receive an EmptyVisitor, so a removal shows
		// up only in what the caller does with the result.
		case 3516728838u:
			if (name == ResourceStrings.gjzz(1336901563))
			{
				return new KeyedHandler004(value, context);
			}
			break;
		case 3543982537u:
			if (name == ResourceStrings.gjzz(1336924639))
			{
				return new KeyedHandler252(value, context);
			}
			break;
		case 3551435658u:
			if (name == ResourceStrings.gjzz(1336861482))
			{
				return new KeyedHandler183(value, context);
			}
			break;
		case 3585981250u:
			if (name == ResourceStrings.gjzz(1336932831))
			{
				return new KeyedHandler120(value, context);
			}
			break;
		case 3592775152u:
			if (name == ResourceStrings.gjzz(1336863710))
			{
				return new KeyedHandler122(value, context);
			}
			break;
		case 3606555187u:
			if (name == ResourceStrings.gjzz(1336860997))
			{
				return new KeyedHandler214(value, context);
			}
			break;
		case 3614522491u:
			if (name == ResourceStrings.gjzz(1336932790))
			{
				return new KeyedHandler158(value, context);
			}
			break;
		// If gjzz(1336861053) ever returned null, the test would fail for every non-null name,
		// because string == treats null as equal only to null. Names hashing to 3630296576u would
		// then get an EmptyVisitor instead of KeyedHandler215.
		case 3630296576u:
			if (name == ResourceStrings.gjzz(1336861053))
			{
				return new KeyedHandler215(value, context);
			}
			break;
		case 3643849909u:
			if (name == ResourceStrings.gjzz(1336863342))
			{
				return new KeyedHandler125(value, context);
			}
			break;
		case 3649187291u:
			if (name == ResourceStrings.gjzz(1336863773))
			{
				return new KeyedHandler121(value, context);
			}
			break;
		case 3659658663u:
			if (name == ResourceStrings.gjzz(1336900624))
			{
				return new KeyedHandler044(value, context);
			}
			break;
		case 3669891332u:
			if (name == ResourceStrings.gjzz(1336860977))
			{
				return new KeyedHandler220(value, context);
			}
			break;
		case 3677397239u:
			if (name == ResourceStrings.gjzz(1336900729))
			{
				return new KeyedHandler040(value, context);
			}
			break;
		case 3707516755u:
			if (name == ResourceStrings.gjzz(1336863780))
			{
				return new KeyedHandler124(value, context);
			}
			break;
		case 3708969055u:
			if (name == ResourceStrings.gjzz(1336888995))
			{
				return new KeyedHandler099(value, context);
			}
			break;
		case 3748513642u:
			if (name == ResourceStrings.gjzz(1336932432))
			{
				return new KeyedHandler091(value, context);
			}
			break;
		case 3762413813u:
			if (name == ResourceStrings.gjzz(1336900005))
			{
				return new KeyedHandler236(value, context);
			}
			break;
		case 3769371381u:
			if (name == ResourceStrings.gjzz(1336932855))
			{
				return new KeyedHandler155(value, context);
			}
			break;
		case 3785632623u:
			if (name == ResourceStrings.gjzz(1336880188))
			{
				return new KeyedHandler017(value, context);
			}
			break;
		case 3815769476u:
			if (name == ResourceStrings.gjzz(1336861423))
			{
				return new KeyedHandler144(value, context);
			}
			break;
		case 3820403181u:
			if (name == ResourceStrings.gjzz(1336861146))
			{
				return new KeyedHandler205(value, context);
			}
			break;
		case 3847623424u:
			if (name == ResourceStrings.gjzz(1336864530))
			{
				return new KeyedHandler087(value, context);
			}
			break;
		case 3855511152u:
			if (name == ResourceStrings.gjzz(1336862698))
			{
				return new KeyedHandler259(value, context);
			}
			break;
		case 3857624035u:
			if (name == ResourceStrings.gjzz(1336933160))
			{
				return new KeyedHandler056(value, context);
			}
			break;
		case 3860607080u:
			if (name == ResourceStrings.gjzz(1336900867))
			{
				return new KeyedHandler060(value, context);
			}
			break;
		case 3892907833u:
			if (name == ResourceStrings.gjzz(1336860734))
			{
				return new KeyedHandler202(value, context);
			}
			break;
		case 3923808616u:
			if (name == ResourceStrings.gjzz(1336879946))
			{
				return new KeyedHandler179(value, context);
			}
			break;
		case 3924485135u:
			if (name == ResourceStrings.gjzz(1336897721))
			{
				return new KeyedHandler212(value, context);
			}
			break;
		case 3928017457u:
			if (name == ResourceStrings.gjzz(1336901062))
			{
				return new KeyedHandler059(value, context);
			}
			break;
		case 3948737961u:
			if (name == ResourceStrings.gjzz(1336862535))
			{
				return new KeyedHandler262(value, context);
			}
			break;
		case 3958883620u:
			if (name == ResourceStrings.gjzz(1336863974))
			{
				return new KeyedHandler110(value, context);
			}
			break;
		case 3959037154u:
			if (name == ResourceStrings.gjzz(1336864199))
			{
				return new KeyedHandler128(value, context);
			}
			break;
		case 3961180909u:
			if (name == ResourceStrings.gjzz(1336888070))
			{
				return new KeyedHandler010(value, context);
			}
			break;
		case 3963006193u:
			if (name == ResourceStrings.gjzz(1336872398))
			{
				return new KeyedHandler208(value, context);
			}
			break;
		case 3966004175u:
			if (name == ResourceStrings.gjzz(1336861370))
			{
				return new KeyedHandler148(value, context);
			}
			break;
		case 3969587278u:
			if (name == ResourceStrings.gjzz(1336901026))
			{
				return new KeyedHandler041(value, context);
			}
			break;
		case 3975754638u:
			if (name == ResourceStrings.gjzz(1336934096))
			{
				return new KeyedHandler184(value, context);
			}
			break;
		case 3983036563u:
			if (name == ResourceStrings.gjzz(1336901472))
			{
				return new KeyedHandler028(value, context);
			}
			break;
		case 3985917679u:
			if (name == ResourceStrings.gjzz(1336887694))
			{
				return new KeyedHandler242(value, context);
			}
			break;
		case 4001223300u:
			if (name == ResourceStrings.gjzz(1336932579))
			{
				return new KeyedHandler046(value, context);
			}
			break;
		// The constructor call runs before the method returns, so any work KeyedHandler116 does on
		// creation, including work with context, happens inside CreateHandler. The factory adds
		// nothing before or after it.
		case 4059566081u:
			if (name == ResourceStrings.gjzz(1336863884))
			{
				return new KeyedHandler116(value, context);
			}
			break;
		case 4063324301u:
			if (name == ResourceStrings.gjzz(1336901105))
			{
				return new KeyedHandler027(value, context);
			}
			break;
		case 4107331715u:
			if (name == ResourceStrings.gjzz(1336877084))
			{
				return new KeyedHandler239(value, context);
			}
			break;
		case 4119229439u:
			if (name == ResourceStrings.gjzz(1336864569))
			{
				return new KeyedHandler090(value, context);
			}
			break;
		case 4119427620u:
			if (name == ResourceStrings.gjzz(1336924148))
			{
				return new KeyedHandler253(value, context);
			}
			break;
		case 4130385793u:
			if (name == ResourceStrings.gjzz(1336933123))
			{
				return new KeyedHandler036(value, context);
			}
			break;
		case 4140728147u:
			if (name == ResourceStrings.gjzz(1336899215))
			{
				return new KeyedHandler141(value, context);
			}
			break;
		case 4163858138u:
			if (name == ResourceStrings.gjzz(1336922950))
			{
				return new KeyedHandler080(value, context);
			}
			break;
		case 4169882269u:
			if (name == ResourceStrings.gjzz(1336899948))
			{
				return new KeyedHandler244(value, context);
			}
			break;
		case 4184975451u:
			if (name == ResourceStrings.gjzz(1336869693))
			{
				return new KeyedHandler281(value, context);
			}
			break;
		case 4217129302u:
			if (name == ResourceStrings.gjzz(1336861585))
			{
				return new KeyedHandler171(value, context);
			}
			break;
		case 4236521830u:
			if (name == ResourceStrings.gjzz(1336898331))
			{
				return new KeyedHandler102(value, context);
			}
			break;
		case 4244048277u:
			if (name == ResourceStrings.gjzz(1336908675))
			{
				return new KeyedHandler084(value, context);
			}
			break;
		case 4270534965u:
			if (name == ResourceStrings.gjzz(1336864359))
			{
				return new KeyedHandler007(value, context);
			}
			break;
		case 4284084733u:
			if (name == ResourceStrings.gjzz(1336862413))
			{
				return new KeyedHandler226(value, context);
			}
			break;
		// 4284404126u is the largest label and 27291521u the smallest. Any hash larger than the
		// first or smaller than the second goes to the EmptyVisitor return without any string
		// being fetched or compared, as does any in-between hash that is not a label.
		case 4284404126u:
			if (name == ResourceStrings.gjzz(1336932373))
			{
				return new KeyedHandler108(value, context);
			}
			break;
		}
		// Reached whenever the switch produced no return, whether no label matched the hash or a
		// label matched and the equality test failed. EmptyVisitor is built with no arguments, so
		// value and context are dropped for such names. The result is still a non-null
		// BindingBase, so telling a miss from a hit means checking the returned type, not
		// comparing with null.
		return new EmptyVisitor();
	}
}
