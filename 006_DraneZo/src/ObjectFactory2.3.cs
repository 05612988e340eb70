/// <summary>
/// Builds a new DeclarationBase object from a class name, choosing the concrete type by matching
/// the name against a fixed set of strings held in StringTable. Create first reduces className to a
/// uint with HashCalculator.ddsw and switches on it, so only the one case carrying that value is
/// examined. Inside that case, a full string comparison against a StringTable.cpps entry decides
/// whether that type is built. A match passes joinedArgsTypes and joinedArgsSerialized unchanged to
/// the chosen constructor and returns at once. Any miss, whether from an unknown hash or from a
/// known hash whose string does not match, ends in a new DefaultProduct. The class has no fields,
/// so one call leaves nothing behind that affects a later one.
/// </summary>
sealed class ObjectFactory2
{
	/// <summary>
	/// Builds one object per call. Only className picks the type. joinedArgsTypes and
	/// joinedArgsSerialized are never read or checked here; they go straight to whichever
	/// constructor is chosen, so any rule about their form belongs to those constructors. Every
	/// value returned comes from a new expression, so the caller never gets null and never gets the
	/// same instance twice. An unmatched name yields a DefaultProduct rather than an exception from
	/// this method.
	/// </summary>
	public DeclarationBase Create(string className, string joinedArgsTypes, OwnerNode joinedArgsSerialized)
	{
		// The hash only narrows the search. Two different names may share a uint, so the hash
		// alone never decides the result, and every case re-checks the full string before building
		// anything. A name can reach its case only if ddsw of that name equals the label written
		// there, so the labels and ddsw must stay in step. Changing either one sends the affected
		// names to the fallback.
		uint symbol = HashCalculator.ddsw(className);
		// Each label is a distinct uint, as C# requires, and the labels run in ascending order.
		// That order helps a reader but has no effect on which case runs. When no label equals
		// symbol, control skips the whole block and reaches the DefaultProduct return. To add a
		// type whose hash already appears as a label, put a second string check inside that
		// existing case, because a repeated label does not compile.
		switch (symbol)
		{
			case 27291521u:
				// Worked case: a name hashing to 27291521 enters here, but KeyedProduct254 is
				// built only when the name also equals the string StringTable.cpps returns for
				// -1036763058. The == operator on strings compares by ordinal value and is case
				// sensitive, so a name that differs only in letter case fails here and falls
				// through.
				if (className == StringTable.cpps(-1036763058))
				{
					return new KeyedProduct254(joinedArgsTypes, joinedArgsSerialized);
				}
				// break leaves the switch without trying any other case, so a failed comparison
				// goes straight to the fallback. No other label could have been chosen, because
				// symbol equals only one label.
				break;
			case 28234001u:
				// Each case pairs its own table key with its own type; here -1036660614 guards
				// KeyedProduct255. The key passed to cpps and the label above must describe the
				// same name. Editing one without the other means no input can pass this check.
				if (className == StringTable.cpps(-1036660614))
				{
					return new KeyedProduct255(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 81975555u:
				// The type numbers do not follow label order: KeyedProduct117 sits between 255 and
				// 021. To find the branch for a type, search for the type's name rather than
				// relying on its position.
				if (className == StringTable.cpps(-1036760098))
				{
					return new KeyedProduct117(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 95128378u:
				if (className == StringTable.cpps(-1036654217))
				{
					return new KeyedProduct021(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 99919169u:
				// Trace: symbol 99919169 together with a name equal to the -1036685139 entry
				// returns a new KeyedProduct266 holding both arguments. The same symbol with any
				// other name leaves by the break below and ends as a DefaultProduct.
				if (className == StringTable.cpps(-1036685139))
				{
					return new KeyedProduct266(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 107203118u:
				if (className == StringTable.cpps(-1036660725))
				{
					// Returning from inside the case is what ends the search. There is no shared
					// result variable, so each successful branch stands apart from all the others.
					return new KeyedProduct097(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 125853681u:
				if (className == StringTable.cpps(-1036660382))
				{
					return new KeyedProduct019(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 127652482u:
				if (className == StringTable.cpps(-1036690983))
				{
					return new KeyedProduct265(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 148008489u:
				// The labels 148008489 here and 148971457 in the next case are close in value but
				// unrelated. A switch tests for exact equality, so two hashes being near each
				// other means nothing for matching.
				if (className == StringTable.cpps(-1036761807))
				{
					return new KeyedProduct146(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 148971457u:
				if (className == StringTable.cpps(-1036683216))
				{
					return new KeyedProduct164(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 154498453u:
				if (className == StringTable.cpps(-1036682372))
				{
					return new KeyedProduct092(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 155649824u:
				// Trace: 155649824 plus the string for key -1036761004 yields KeyedProduct029. If
				// only the hash agrees, the call ends in the fallback.
				if (className == StringTable.cpps(-1036761004))
				{
					return new KeyedProduct029(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 188903673u:
				if (className == StringTable.cpps(-1036762684))
				{
					return new KeyedProduct231(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 203035418u:
				if (className == StringTable.cpps(-1036658578))
				{
					return new KeyedProduct003(joinedArgsTypes, joinedArgsSerialized);
				}
				// C# does not let control fall from one case section into the next, so this break
				// is required. It also means a failed check goes to the fallback instead of trying
				// another type.
				break;
			case 209028307u:
				if (className == StringTable.cpps(-1036683990))
				{
					return new KeyedProduct149(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 219030440u:
				// StringTable.cpps is called each time this comparison is reached. Only the one
				// case whose label equals symbol performs a lookup, so each call costs at most one
				// table access.
				if (className == StringTable.cpps(-1036689851))
				{
					return new KeyedProduct112(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 237178867u:
				if (className == StringTable.cpps(-1036679234))
				{
					return new KeyedProduct240(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 252494808u:
				if (className == StringTable.cpps(-1036689484))
				{
					return new KeyedProduct111(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 267276875u:
				if (className == StringTable.cpps(-1036682523))
				{
					return new KeyedProduct103(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 268382745u:
				// Trace: symbol 268382745 compared with the entry for -1036667007; equality
				// returns KeyedProduct223, and inequality breaks to DefaultProduct.
				if (className == StringTable.cpps(-1036667007))
				{
					return new KeyedProduct223(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 273915262u:
				if (className == StringTable.cpps(-1036760065))
				{
					return new KeyedProduct118(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 306900080u:
				if (className == StringTable.cpps(-1036689801))
				{
					return new KeyedProduct151(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 307892966u:
				if (className == StringTable.cpps(-1036653060))
				{
					return new KeyedProduct005(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 316221203u:
				// Trace: 316221203 and key -1036763088 together lead to KeyedProduct260. Both
				// conditions must hold; either one alone is not enough.
				if (className == StringTable.cpps(-1036763088))
				{
					return new KeyedProduct260(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 317295078u:
				if (className == StringTable.cpps(-1036761230))
				{
					return new KeyedProduct185(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 326678740u:
				if (className == StringTable.cpps(-1036653831))
				{
					return new KeyedProduct078(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 329283364u:
				if (className == StringTable.cpps(-1036683830))
				{
					return new KeyedProduct225(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 334234278u:
				if (className == StringTable.cpps(-1036761623))
				{
					return new KeyedProduct150(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 368851162u:
				// Equality is exact. A name with an extra space, a different letter case or
				// another spelling misses here even if it happens to hash to 368851162. Only the
				// table entry for -1036654343 leads to KeyedProduct050.
				if (className == StringTable.cpps(-1036654343))
				{
					return new KeyedProduct050(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 406140934u:
				if (className == StringTable.cpps(-1036659446))
				{
					return new KeyedProduct196(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 425970638u:
				if (className == StringTable.cpps(-1036762272))
				{
					return new KeyedProduct269(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 450102617u:
				if (className == StringTable.cpps(-1036762927))
				{
					return new KeyedProduct261(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 460122260u:
				if (className == StringTable.cpps(-1036654075))
				{
					// Nothing is cached. Two calls with the same matching name build two separate
					// KeyedProduct073 objects, each holding the arguments of its own call.
					return new KeyedProduct073(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 492953459u:
				if (className == StringTable.cpps(-1036761956))
				{
					return new KeyedProduct175(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 495842171u:
				if (className == StringTable.cpps(-1036761162))
				{
					return new KeyedProduct200(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 501918024u:
				if (className == StringTable.cpps(-1036660102))
				{
					return new KeyedProduct282(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 525480503u:
				// Trace: symbol 525480503 with a name equal to the -1036660395 entry returns
				// KeyedProduct023.
				if (className == StringTable.cpps(-1036660395))
				{
					return new KeyedProduct023(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 525892986u:
				if (className == StringTable.cpps(-1036762661))
				{
					return new KeyedProduct233(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 530702213u:
				if (className == StringTable.cpps(-1036657845))
				{
					return new KeyedProduct038(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 540962730u:
				if (className == StringTable.cpps(-1036762825))
				{
					return new KeyedProduct230(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 542604909u:
				if (className == StringTable.cpps(-1036660463))
				{
					// Nothing here catches exceptions. If the KeyedProduct139 constructor throws
					// for these arguments, the exception leaves Create as is instead of turning
					// into a fallback object.
					return new KeyedProduct139(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 546301725u:
				if (className == StringTable.cpps(-1036763123))
				{
					return new KeyedProduct258(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 549768767u:
				if (className == StringTable.cpps(-1036689518))
				{
					return new KeyedProduct106(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 554684378u:
				if (className == StringTable.cpps(-1036658457))
				{
					return new KeyedProduct109(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 596351755u:
				if (className == StringTable.cpps(-1036762292))
				{
					return new KeyedProduct267(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 597743964u:
				// Trace: 597743964 plus the string for -1036682125 gives KeyedProduct232. Any
				// other string under the same hash gives DefaultProduct.
				if (className == StringTable.cpps(-1036682125))
				{
					return new KeyedProduct232(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 600767381u:
				if (className == StringTable.cpps(-1036653161))
				{
					return new KeyedProduct006(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 608407928u:
				if (className == StringTable.cpps(-1036658143))
				{
					return new KeyedProduct031(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 633956169u:
				if (className == StringTable.cpps(-1036652844))
				{
					return new KeyedProduct243(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 645643062u:
				if (className == StringTable.cpps(-1036652588))
				{
					return new KeyedProduct014(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 657121830u:
				if (className == StringTable.cpps(-1036762736))
				{
					// joinedArgsSerialized is passed on as received, null included. Whether
					// KeyedProduct249 accepts that is up to its constructor, because this method
					// checks nothing.
					return new KeyedProduct249(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 659427984u:
				if (className == StringTable.cpps(-1036702187))
				{
					return new KeyedProduct105(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 687964865u:
				if (className == StringTable.cpps(-1036660050))
				{
					return new KeyedProduct246(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 705180522u:
				if (className == StringTable.cpps(-1036658434))
				{
					return new KeyedProduct024(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 708094685u:
				// Trace: label 708094685 and key -1036761377 select KeyedProduct213.
				if (className == StringTable.cpps(-1036761377))
				{
					return new KeyedProduct213(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 725314354u:
				if (className == StringTable.cpps(-1036671116))
				{
					return new KeyedProduct163(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 732521339u:
				if (className == StringTable.cpps(-1036685290))
				{
					return new KeyedProduct096(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 742030163u:
				if (className == StringTable.cpps(-1036691052))
				{
					return new KeyedProduct276(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 749268905u:
				// Trace: 749268905 with a name equal to the -1036652893 entry returns
				// KeyedProduct022.
				if (className == StringTable.cpps(-1036652893))
				{
					return new KeyedProduct022(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 786459023u:
				if (className == StringTable.cpps(-1036762173))
				{
					return new KeyedProduct279(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 787794385u:
				if (className == StringTable.cpps(-1036691354))
				{
					return new KeyedProduct285(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 805531780u:
				if (className == StringTable.cpps(-1036658117))
				{
					return new KeyedProduct035(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 823368261u:
				// Trace: symbol 823368261 compared against key -1036689785; a match builds
				// KeyedProduct162.
				if (className == StringTable.cpps(-1036689785))
				{
					return new KeyedProduct162(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 824710200u:
				if (className == StringTable.cpps(-1036667387))
				{
					return new KeyedProduct288(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 863171135u:
				if (className == StringTable.cpps(-1036762025))
				{
					return new KeyedProduct166(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 883380135u:
				if (className == StringTable.cpps(-1036685273))
				{
					return new KeyedProduct270(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 899947259u:
				// Trace: 899947259 and the entry for -1036760577 lead to KeyedProduct002, even
				// though the case sits far from the start of the switch. Position carries no
				// meaning for matching.
				if (className == StringTable.cpps(-1036760577))
				{
					return new KeyedProduct002(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 901321448u:
				if (className == StringTable.cpps(-1036761897))
				{
					return new KeyedProduct172(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 910581990u:
				if (className == StringTable.cpps(-1036760973))
				{
					return new KeyedProduct039(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 926444256u:
				if (className == StringTable.cpps(-1036681329))
				{
					return new KeyedProduct127(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 932645411u:
				if (className == StringTable.cpps(-1036761320))
				{
					return new KeyedProduct190(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 946671509u:
				if (className == StringTable.cpps(-1036689623))
				{
					return new KeyedProduct032(joinedArgsTypes, joinedArgsSerialized);
				}
				// Deleting a case such as this one would not raise an error for its name. That
				// name would simply come back as DefaultProduct, so a removal changes results
				// without any signal.
				break;
			case 948046534u:
				if (className == StringTable.cpps(-1036678777))
				{
					return new KeyedProduct194(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 950933805u:
				if (className == StringTable.cpps(-1036760960))
				{
					return new KeyedProduct072(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 955616807u:
				if (className == StringTable.cpps(-1036658940))
				{
					return new KeyedProduct104(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1003732640u:
				if (className == StringTable.cpps(-1036652653))
				{
					// The new KeyedProduct015 is handed back as DeclarationBase, so callers see
					// only that base type unless they test the runtime type.
					return new KeyedProduct015(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1008097718u:
				if (className == StringTable.cpps(-1036678005))
				{
					return new KeyedProduct283(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1031692888u:
				if (className == StringTable.cpps(-1036702557))
				{
					return new KeyedProduct077(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1052057779u:
				if (className == StringTable.cpps(-1036659006))
				{
					// Create reads nothing but its parameters and two static calls, so the result
					// for a given name depends only on ddsw, cpps and the constructors.
					return new KeyedProduct065(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1071079425u:
				if (className == StringTable.cpps(-1036761724))
				{
					return new KeyedProduct153(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1088932025u:
				if (className == StringTable.cpps(-1036762627))
				{
					return new KeyedProduct248(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1103135245u:
				if (className == StringTable.cpps(-1036658044))
				{
					return new KeyedProduct049(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1127020624u:
				if (className == StringTable.cpps(-1036760882))
				{
					return new KeyedProduct068(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1135704940u:
				if (className == StringTable.cpps(-1036761990))
				{
					// Moving this case elsewhere in the switch would change nothing, because case
					// sections are selected by value, not tried in sequence.
					return new KeyedProduct170(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1165722346u:
				if (className == StringTable.cpps(-1036761121))
				{
					return new KeyedProduct193(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1177978080u:
				if (className == StringTable.cpps(-1036689676))
				{
					return new KeyedProduct161(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1187629263u:
				if (className == StringTable.cpps(-1036760859))
				{
					return new KeyedProduct071(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1221074042u:
				if (className == StringTable.cpps(-1036658088))
				{
					return new KeyedProduct054(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1226656623u:
				if (className == StringTable.cpps(-1036761782))
				{
					// Renaming the type KeyedProduct137 would not affect matching. Only the table
					// string decides which name reaches this line.
					return new KeyedProduct137(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1229476984u:
				if (className == StringTable.cpps(-1036762865))
				{
					return new KeyedProduct228(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1247329441u:
				if (className == StringTable.cpps(-1036657700))
				{
					return new KeyedProduct030(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1247877842u:
				if (className == StringTable.cpps(-1036659715))
				{
					return new KeyedProduct154(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1269553309u:
				if (className == StringTable.cpps(-1036760667))
				{
					return new KeyedProduct009(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1283297819u:
				// Trace: symbol 1283297819 with a name equal to the -1036770182 entry returns
				// KeyedProduct093.
				if (className == StringTable.cpps(-1036770182))
				{
					return new KeyedProduct093(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1306599407u:
				if (className == StringTable.cpps(-1036689694))
				{
					return new KeyedProduct160(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1319594794u:
				if (className == StringTable.cpps(-1036683482))
				{
					return new KeyedProduct062(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1326443451u:
				if (className == StringTable.cpps(-1036689603))
				{
					return new KeyedProduct042(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1333179994u:
				if (className == StringTable.cpps(-1036761754))
				{
					return new KeyedProduct138(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1340784522u:
				if (className == StringTable.cpps(-1036679097))
				{
					return new KeyedProduct083(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1350505131u:
				if (className == StringTable.cpps(-1036760556))
				{
					return new KeyedProduct130(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1354172335u:
				// Trace: 1354172335 and key -1036682587 select KeyedProduct219. Equal hash with a
				// different string breaks out.
				if (className == StringTable.cpps(-1036682587))
				{
					return new KeyedProduct219(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1357297763u:
				if (className == StringTable.cpps(-1036658019))
				{
					return new KeyedProduct055(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1359394732u:
				if (className == StringTable.cpps(-1036670292))
				{
					return new KeyedProduct176(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1393659643u:
				if (className == StringTable.cpps(-1036689457))
				{
					return new KeyedProduct076(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1409495512u:
				if (className == StringTable.cpps(-1036677274))
				{
					return new KeyedProduct064(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1410005391u:
				// Trace: label 1410005391 plus the string for -1036761043 yields KeyedProduct066.
				if (className == StringTable.cpps(-1036761043))
				{
					return new KeyedProduct066(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1422898045u:
				if (className == StringTable.cpps(-1036657674))
				{
					return new KeyedProduct034(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1449133453u:
				if (className == StringTable.cpps(-1036762142))
				{
					return new KeyedProduct287(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1466694928u:
				if (className == StringTable.cpps(-1036691165))
				{
					return new KeyedProduct189(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1480392903u:
				if (className == StringTable.cpps(-1036760417))
				{
					return new KeyedProduct135(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1484657832u:
				if (className == StringTable.cpps(-1036760132))
				{
					return new KeyedProduct123(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1492745177u:
				if (className == StringTable.cpps(-1036760572))
				{
					return new KeyedProduct129(joinedArgsTypes, joinedArgsSerialized);
				}
				// symbol is computed once before the switch and no branch recomputes it. This
				// break only hands control to the fallback.
				break;
			case 1535303043u:
				if (className == StringTable.cpps(-1036762956))
				{
					return new KeyedProduct264(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1541930496u:
				if (className == StringTable.cpps(-1036682613))
				{
					return new KeyedProduct218(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1550717474u:
				if (className == StringTable.cpps(-1036684261))
				{
					return new KeyedProduct075(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1555623813u:
				if (className == StringTable.cpps(-1036761271))
				{
					return new KeyedProduct182(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1584624922u:
				if (className == StringTable.cpps(-1036684943))
				{
					return new KeyedProduct082(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1613962768u:
				// Trace: 1613962768 and key -1036663076 lead to KeyedProduct001. Missing either
				// condition gives DefaultProduct.
				if (className == StringTable.cpps(-1036663076))
				{
					return new KeyedProduct001(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1677788725u:
				if (className == StringTable.cpps(-1036760000))
				{
					return new KeyedProduct126(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1706478630u:
				if (className == StringTable.cpps(-1036769411))
				{
					return new KeyedProduct095(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1726133626u:
				if (className == StringTable.cpps(-1036762988))
				{
					return new KeyedProduct263(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1752005876u:
				if (className == StringTable.cpps(-1036761474))
				{
					return new KeyedProduct206(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1771179877u:
				if (className == StringTable.cpps(-1036763037))
				{
					// Only the concrete type differs between branches. KeyedProduct256 receives
					// the same two values that any other branch would have received for this call.
					return new KeyedProduct256(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1773307532u:
				if (className == StringTable.cpps(-1036762692))
				{
					return new KeyedProduct251(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1802708130u:
				if (className == StringTable.cpps(-1036761027))
				{
					return new KeyedProduct067(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1808779572u:
				if (className == StringTable.cpps(-1036656914))
				{
					return new KeyedProduct241(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1818620976u:
				if (className == StringTable.cpps(-1036760897))
				{
					return new KeyedProduct089(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1832877679u:
				if (className == StringTable.cpps(-1036653693))
				{
					return new KeyedProduct069(joinedArgsTypes, joinedArgsSerialized);
				}
				// As in every case, a failed string check ends the switch here rather than
				// searching on.
				break;
			case 1859705916u:
				if (className == StringTable.cpps(-1036760332))
				{
					return new KeyedProduct134(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1887753101u:
				if (className == StringTable.cpps(-1036761192))
				{
					return new KeyedProduct198(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1918389196u:
				if (className == StringTable.cpps(-1036762716))
				{
					return new KeyedProduct250(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1930946483u:
				if (className == StringTable.cpps(-1036761340))
				{
					return new KeyedProduct188(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1966713825u:
				if (className == StringTable.cpps(-1036761397))
				{
					return new KeyedProduct210(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 1970159179u:
				if (className == StringTable.cpps(-1036684963))
				{
					return new KeyedProduct081(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2000487999u:
				if (className == StringTable.cpps(-1036653415))
				{
					return new KeyedProduct016(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2024235403u:
				if (className == StringTable.cpps(-1036763024))
				{
					return new KeyedProduct257(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2028154341u:
				if (className == StringTable.cpps(-1036683469))
				{
					return new KeyedProduct222(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2030565676u:
				if (className == StringTable.cpps(-1036761670))
				{
					return new KeyedProduct157(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2039958762u:
				// Trace: 2039958762 compared against the entry for -1036657798; equality builds
				// KeyedProduct047.
				if (className == StringTable.cpps(-1036657798))
				{
					return new KeyedProduct047(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2041122471u:
				if (className == StringTable.cpps(-1036690966))
				{
					return new KeyedProduct268(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2061052792u:
				if (className == StringTable.cpps(-1036657322))
				{
					return new KeyedProduct167(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2115482277u:
				if (className == StringTable.cpps(-1036760529))
				{
					return new KeyedProduct131(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2134373861u:
				if (className == StringTable.cpps(-1036691031))
				{
					return new KeyedProduct277(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2138312204u:
				if (className == StringTable.cpps(-1036657725))
				{
					return new KeyedProduct026(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2138492413u:
				if (className == StringTable.cpps(-1036761092))
				{
					// Not every product is a KeyedProduct. This branch builds NamedNoOpAction from
					// the same two arguments in the same order, so its constructor must accept a
					// string followed by an OwnerNode, like the others.
					return new NamedNoOpAction(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			// This label and every later one exceed int.MaxValue, 2147483647. That is why symbol
			// is a uint and the labels carry the u suffix; an int switch could not hold these
			// values.
			case 2148321084u:
				if (className == StringTable.cpps(-1036691368))
				{
					return new KeyedProduct289(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2157316278u:
				if (className == StringTable.cpps(-1036691111))
				{
					return new KeyedProduct181(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2159630385u:
				if (className == StringTable.cpps(-1036762339))
				{
					return new KeyedProduct275(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2165716418u:
				if (className == StringTable.cpps(-1036679558))
				{
					return new KeyedProduct234(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2168030451u:
				if (className == StringTable.cpps(-1036761509))
				{
					return new KeyedProduct203(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2180996999u:
				if (className == StringTable.cpps(-1036678733))
				{
					// At most one constructor runs per call: the first successful comparison
					// returns, and a failed one leaves the switch.
					return new KeyedProduct085(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2224286143u:
				if (className == StringTable.cpps(-1036760913))
				{
					return new KeyedProduct088(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2251650999u:
				if (className == StringTable.cpps(-1036761729))
				{
					return new KeyedProduct143(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2270283895u:
				if (className == StringTable.cpps(-1036761437))
				{
					return new KeyedProduct217(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2279214210u:
				if (className == StringTable.cpps(-1036683939))
				{
					return new KeyedProduct216(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2290173017u:
				if (className == StringTable.cpps(-1036689659))
				{
					return new KeyedProduct057(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2310863738u:
				if (className == StringTable.cpps(-1036761180))
				{
					return new KeyedProduct199(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2335876880u:
				// Trace: symbol 2335876880 and key -1036660604 select KeyedProduct074.
				if (className == StringTable.cpps(-1036660604))
				{
					return new KeyedProduct074(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2361821363u:
				if (className == StringTable.cpps(-1036652723))
				{
					return new KeyedProduct013(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2362257579u:
				if (className == StringTable.cpps(-1036653641))
				{
					return new KeyedProduct070(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2378736196u:
				if (className == StringTable.cpps(-1036769449))
				{
					return new KeyedProduct094(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2393169011u:
				if (className == StringTable.cpps(-1036761145))
				{
					return new KeyedProduct192(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2410903929u:
				if (className == StringTable.cpps(-1036761560))
				{
					return new KeyedProduct207(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2416839281u:
				if (className == StringTable.cpps(-1036689714))
				{
					// The KeyedProduct159 instance is returned directly. Nothing is registered or
					// stored, so the caller holds the only reference this method creates.
					return new KeyedProduct159(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2425137969u:
				if (className == StringTable.cpps(-1036691335))
				{
					return new KeyedProduct152(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2446352719u:
				if (className == StringTable.cpps(-1036683893))
				{
					return new KeyedProduct224(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2451117840u:
				if (className == StringTable.cpps(-1036761705))
				{
					return new KeyedProduct156(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2454833954u:
				if (className == StringTable.cpps(-1036658858))
				{
					return new KeyedProduct101(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2463011635u:
				if (className == StringTable.cpps(-1036660443))
				{
					return new KeyedProduct140(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2471448074u:
				if (className == StringTable.cpps(-1036690998))
				{
					// A constructor is never run speculatively: KeyedProduct204 is created only
					// after its string check succeeds, so no object is built and then thrown away.
					return new KeyedProduct204(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2492700003u:
				if (className == StringTable.cpps(-1036760205))
				{
					return new KeyedProduct107(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2502958641u:
				if (className == StringTable.cpps(-1036691386))
				{
					return new KeyedProduct280(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2506791029u:
				if (className == StringTable.cpps(-1036762008))
				{
					return new KeyedProduct169(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2508680735u:
				if (className == StringTable.cpps(-1036691014))
				{
					return new KeyedProduct284(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2521208490u:
				if (className == StringTable.cpps(-1036652817))
				{
					return new KeyedProduct237(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2550477024u:
				// Trace: 2550477024 with a name equal to the -1036679668 entry returns
				// KeyedProduct235.
				if (className == StringTable.cpps(-1036679668))
				{
					return new KeyedProduct235(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2551242756u:
				if (className == StringTable.cpps(-1036657015))
				{
					return new KeyedProduct245(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2560944639u:
				if (className == StringTable.cpps(-1036658511))
				{
					return new KeyedProduct033(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2571796248u:
				if (className == StringTable.cpps(-1036762771))
				{
					return new KeyedProduct221(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2591907865u:
				if (className == StringTable.cpps(-1036683100))
				{
					return new KeyedProduct098(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2602412643u:
				if (className == StringTable.cpps(-1036760650))
				{
					return new KeyedProduct025(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2628364783u:
				if (className == StringTable.cpps(-1036654259))
				{
					return new KeyedProduct020(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2649052369u:
				if (className == StringTable.cpps(-1036689588))
				{
					// The arguments reach KeyedProduct037 exactly as passed in; no copying or
					// conversion happens in this method.
					return new KeyedProduct037(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2653096150u:
				if (className == StringTable.cpps(-1036762365))
				{
					return new KeyedProduct274(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2657269932u:
				if (className == StringTable.cpps(-1036671671))
				{
					return new KeyedProduct177(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2678663022u:
				if (className == StringTable.cpps(-1036760284))
				{
					return new KeyedProduct114(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2679686814u:
				if (className == StringTable.cpps(-1036657940))
				{
					return new KeyedProduct045(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2683585427u:
				if (className == StringTable.cpps(-1036654447))
				{
					return new KeyedProduct051(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2687402434u:
				if (className == StringTable.cpps(-1036766269))
				{
					// A successful match returns here, so the lookup never continues past this
					// case for the current call.
					return new KeyedProduct227(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2725776009u:
				if (className == StringTable.cpps(-1036762639))
				{
					return new KeyedProduct247(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2733085761u:
				if (className == StringTable.cpps(-1036761073))
				{
					return new KeyedProduct053(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2756086891u:
				if (className == StringTable.cpps(-1036678666))
				{
					return new KeyedProduct197(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2759912352u:
				if (className == StringTable.cpps(-1036652919))
				{
					return new KeyedProduct238(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2777748945u:
				if (className == StringTable.cpps(-1036760937))
				{
					return new KeyedProduct086(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2789833231u:
				// Trace: label 2789833231 plus the string for -1036678251 yields KeyedProduct272.
				if (className == StringTable.cpps(-1036678251))
				{
					return new KeyedProduct272(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2796410118u:
				if (className == StringTable.cpps(-1036659343))
				{
					return new KeyedProduct018(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2797886853u:
				if (className == StringTable.cpps(-1036658708))
				{
					return new KeyedProduct100(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2802900028u:
				if (className == StringTable.cpps(-1036705344))
				{
					return new KeyedProduct273(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2814634252u:
				if (className == StringTable.cpps(-1036657901))
				{
					return new KeyedProduct052(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2852774676u:
				if (className == StringTable.cpps(-1036660162))
				{
					return new KeyedProduct147(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2858775631u:
				if (className == StringTable.cpps(-1036682316))
				{
					// NamedStateAction is built with the same argument pair as the KeyedProduct
					// branches, so from the caller's side it is chosen exactly like them.
					return new NamedStateAction(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2860688845u:
				if (className == StringTable.cpps(-1036678434))
				{
					return new KeyedProduct136(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2876269101u:
				if (className == StringTable.cpps(-1036762255))
				{
					return new KeyedProduct271(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2876783500u:
				if (className == StringTable.cpps(-1036691076))
				{
					return new KeyedProduct186(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2908277915u:
				if (className == StringTable.cpps(-1036658696))
				{
					return new KeyedProduct132(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2922416369u:
				if (className == StringTable.cpps(-1036762160))
				{
					return new KeyedProduct286(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2930062261u:
				if (className == StringTable.cpps(-1036657822))
				{
					return new KeyedProduct043(joinedArgsTypes, joinedArgsSerialized);
				}
				// A name that hashes here but fails the check gets DefaultProduct. No other case
				// is consulted.
				break;
			case 2941675018u:
				if (className == StringTable.cpps(-1036761972))
				{
					return new KeyedProduct174(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2980770829u:
				if (className == StringTable.cpps(-1036690273))
				{
					return new KeyedProduct012(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 2985620881u:
				if (className == StringTable.cpps(-1036760375))
				{
					return new KeyedProduct133(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3017653616u:
				if (className == StringTable.cpps(-1036761926))
				{
					return new KeyedProduct180(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3027848916u:
				if (className == StringTable.cpps(-1036761297))
				{
					return new KeyedProduct191(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3046975111u:
				if (className == StringTable.cpps(-1036653795))
				{
					return new KeyedProduct063(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3052895671u:
				if (className == StringTable.cpps(-1036653429))
				{
					// Each branch builds exactly one type. A name that matches this case can only
					// ever produce KeyedProduct008.
					return new KeyedProduct008(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3093296413u:
				if (className == StringTable.cpps(-1036684066))
				{
					return new KeyedProduct079(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3114108242u:
				if (className == StringTable.cpps(-1036682536))
				{
					return new KeyedProduct115(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3119462523u:
				if (className == StringTable.cpps(-1036678560))
				{
					return new KeyedProduct142(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3133968552u:
				if (className == StringTable.cpps(-1036689768))
				{
					return new KeyedProduct168(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3159058002u:
				if (className == StringTable.cpps(-1036760168))
				{
					return new KeyedProduct119(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3174189745u:
				if (className == StringTable.cpps(-1036683664))
				{
					return new KeyedProduct201(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3208954952u:
				// Trace: 3208954952 and key -1036678602 lead to KeyedProduct209.
				if (className == StringTable.cpps(-1036678602))
				{
					return new KeyedProduct209(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3247228931u:
				if (className == StringTable.cpps(-1036689832))
				{
					return new KeyedProduct113(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3305035399u:
				if (className == StringTable.cpps(-1036762844))
				{
					return new KeyedProduct229(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3309482346u:
				if (className == StringTable.cpps(-1036689550))
				{
					return new KeyedProduct061(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3328355879u:
				if (className == StringTable.cpps(-1036690296))
				{
					return new KeyedProduct011(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3391345689u:
				if (className == StringTable.cpps(-1036691185))
				{
					return new KeyedProduct187(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3433336435u:
				if (className == StringTable.cpps(-1036683014))
				{
					return new KeyedProduct211(joinedArgsTypes, joinedArgsSerialized);
				}
				// Leaving through this break is the same as never matching a label: both end at
				// the fallback.
				break;
			case 3435279781u:
				if (className == StringTable.cpps(-1036761861))
				{
					return new KeyedProduct173(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3459197220u:
				if (className == StringTable.cpps(-1036762320))
				{
					return new KeyedProduct278(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3473090444u:
				if (className == StringTable.cpps(-1036657729))
				{
					return new KeyedProduct048(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3474881315u:
				if (className == StringTable.cpps(-1036682723))
				{
					return new KeyedProduct178(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3497308387u:
				if (className == StringTable.cpps(-1036683797))
				{
					return new KeyedProduct145(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3504398499u:
				if (className == StringTable.cpps(-1036657876))
				{
					return new KeyedProduct058(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3516728838u:
				if (className == StringTable.cpps(-1036658482))
				{
					// KeyedProduct004 gets its arguments in the same order as every other branch:
					// joinedArgsTypes first, then joinedArgsSerialized.
					return new KeyedProduct004(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3543982537u:
				if (className == StringTable.cpps(-1036681622))
				{
					return new KeyedProduct252(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3551435658u:
				if (className == StringTable.cpps(-1036761251))
				{
					return new KeyedProduct183(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3585981250u:
				if (className == StringTable.cpps(-1036689814))
				{
					return new KeyedProduct120(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3592775152u:
				if (className == StringTable.cpps(-1036759959))
				{
					return new KeyedProduct122(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3606555187u:
				if (className == StringTable.cpps(-1036761356))
				{
					return new KeyedProduct214(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3614522491u:
				if (className == StringTable.cpps(-1036689727))
				{
					return new KeyedProduct158(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3630296576u:
				if (className == StringTable.cpps(-1036761460))
				{
					// Result depends on the name alone. The two argument values never influence
					// which type is chosen, only what the chosen constructor receives.
					return new KeyedProduct215(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3643849909u:
				if (className == StringTable.cpps(-1036759655))
				{
					return new KeyedProduct125(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3649187291u:
				if (className == StringTable.cpps(-1036760148))
				{
					return new KeyedProduct121(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3659658663u:
				if (className == StringTable.cpps(-1036657753))
				{
					// NameLookup is another non-KeyedProduct result. It is reached through its own
					// label and table key, with the same two arguments as every other branch.
					return new NameLookup(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3669891332u:
				if (className == StringTable.cpps(-1036762808))
				{
					return new KeyedProduct220(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3677397239u:
				if (className == StringTable.cpps(-1036657776))
				{
					return new KeyedProduct040(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3707516755u:
				if (className == StringTable.cpps(-1036760493))
				{
					return new KeyedProduct124(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3708969055u:
				if (className == StringTable.cpps(-1036654122))
				{
					return new KeyedProduct099(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3748513642u:
				if (className == StringTable.cpps(-1036689433))
				{
					return new KeyedProduct091(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3762413813u:
				// Trace: 3762413813 compared against the entry for -1036656940; a match builds
				// KeyedProduct236.
				if (className == StringTable.cpps(-1036656940))
				{
					return new KeyedProduct236(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3769371381u:
				if (className == StringTable.cpps(-1036689918))
				{
					return new KeyedProduct155(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3785632623u:
				if (className == StringTable.cpps(-1036678581))
				{
					return new KeyedProduct017(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3815769476u:
				if (className == StringTable.cpps(-1036761830))
				{
					return new KeyedProduct144(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3820403181u:
				if (className == StringTable.cpps(-1036761491))
				{
					return new KeyedProduct205(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3847623424u:
				if (className == StringTable.cpps(-1036760923))
				{
					return new KeyedProduct087(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3855511152u:
				if (className == StringTable.cpps(-1036763107))
				{
					return new KeyedProduct259(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3857624035u:
				if (className == StringTable.cpps(-1036689569))
				{
					// The returned KeyedProduct056 is independent of earlier calls. Nothing here
					// mutates shared state before or after construction.
					return new KeyedProduct056(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3860607080u:
				if (className == StringTable.cpps(-1036657994))
				{
					return new KeyedProduct060(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3892907833u:
				if (className == StringTable.cpps(-1036761527))
				{
					return new KeyedProduct202(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3923808616u:
				if (className == StringTable.cpps(-1036677891))
				{
					return new KeyedProduct179(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3924485135u:
				if (className == StringTable.cpps(-1036658736))
				{
					return new KeyedProduct212(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3928017457u:
				if (className == StringTable.cpps(-1036658063))
				{
					return new KeyedProduct059(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3948737961u:
				if (className == StringTable.cpps(-1036762894))
				{
					return new KeyedProduct262(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3958883620u:
				if (className == StringTable.cpps(-1036760303))
				{
					// Both conditions had to hold before this line runs: symbol equals this label,
					// and className equals the table string.
					return new KeyedProduct110(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3959037154u:
				if (className == StringTable.cpps(-1036760462))
				{
					return new KeyedProduct128(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3961180909u:
				if (className == StringTable.cpps(-1036653391))
				{
					return new KeyedProduct010(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3963006193u:
				if (className == StringTable.cpps(-1036670343))
				{
					return new KeyedProduct208(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3966004175u:
				if (className == StringTable.cpps(-1036761651))
				{
					return new KeyedProduct148(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3969587278u:
				if (className == StringTable.cpps(-1036657963))
				{
					return new KeyedProduct041(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3975754638u:
				// Trace: symbol 3975754638 and key -1036691097 select KeyedProduct184.
				if (className == StringTable.cpps(-1036691097))
				{
					return new KeyedProduct184(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3983036563u:
				if (className == StringTable.cpps(-1036658537))
				{
					return new KeyedProduct028(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 3985917679u:
				if (className == StringTable.cpps(-1036652999))
				{
					return new KeyedProduct242(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4001223300u:
				if (className == StringTable.cpps(-1036689642))
				{
					return new KeyedProduct046(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4059566081u:
				if (className == StringTable.cpps(-1036760261))
				{
					return new KeyedProduct116(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4063324301u:
				if (className == StringTable.cpps(-1036658168))
				{
					return new KeyedProduct027(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4107331715u:
				if (className == StringTable.cpps(-1036679253))
				{
					return new KeyedProduct239(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4119229439u:
				if (className == StringTable.cpps(-1036760240))
				{
					return new KeyedProduct090(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4119427620u:
				if (className == StringTable.cpps(-1036685309))
				{
					return new KeyedProduct253(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4130385793u:
				if (className == StringTable.cpps(-1036690250))
				{
					// UrlValue is produced by the same pattern as the others. No parsing or
					// checking of joinedArgsTypes happens here, whatever the type name suggests.
					return new UrlValue(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4140728147u:
				if (className == StringTable.cpps(-1036660422))
				{
					return new KeyedProduct141(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4163858138u:
				if (className == StringTable.cpps(-1036684047))
				{
					return new KeyedProduct080(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4169882269u:
				if (className == StringTable.cpps(-1036656997))
				{
					return new KeyedProduct244(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4184975451u:
				if (className == StringTable.cpps(-1036671156))
				{
					// KeyedProduct281 is returned as soon as its check passes; later cases with
					// larger labels are never examined.
					return new KeyedProduct281(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4217129302u:
				if (className == StringTable.cpps(-1036762072))
				{
					return new KeyedProduct171(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4236521830u:
				if (className == StringTable.cpps(-1036659538))
				{
					return new KeyedProduct102(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4244048277u:
				if (className == StringTable.cpps(-1036698578))
				{
					return new KeyedProduct084(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4270534965u:
				if (className == StringTable.cpps(-1036760686))
				{
					return new KeyedProduct007(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4284084733u:
				if (className == StringTable.cpps(-1036762756))
				{
					return new KeyedProduct226(joinedArgsTypes, joinedArgsSerialized);
				}
				break;
			case 4284404126u:
				// Trace: the highest label, 4284404126, ends the ascending run. Paired with key
				// -1036689500, it yields KeyedProduct108.
				if (className == StringTable.cpps(-1036689500))
				{
					return new KeyedProduct108(joinedArgsTypes, joinedArgsSerialized);
				}
				// The last case ends like all the others: a failed check leaves the switch, and
				// the method continues to the fallback below.
				break;
		}
		// Reached by every name that no case accepted, whether its hash was never listed or its
		// hash matched but the string check failed. DefaultProduct is constructed with no
		// arguments, so joinedArgsTypes and joinedArgsSerialized are dropped on this path. The
		// return type alone does not show whether a match happened; only the object's runtime type
		// does.
		return new DefaultProduct();
	}
}
