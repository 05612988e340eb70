/*
 * Declares the fields and constructor of a sealed partial class derived from ProxyNode. Most
 * members are static readonly: a public name array, twenty-four lookup arrays in three groups of
 * identical shape, and a long run of public TokenKind5 values. All instances share these, and they
 * cannot be reassigned once type initialization ends. Instance fields hold per-object working
 * state: a linked list of pending items, a byte buffer, three nested table objects, a string list
 * and two flags. The constructor builds the base part from layout and state, then calls
 * InitializeTables, so that method runs on a fully built base object.
 */
using System.Collections.Generic;
using System.Text;
using System.Globalization;
internal sealed partial class ExpressionParser2 : ProxyNode
{
	/// <summary>
	/// Public and shared by all instances. readonly fixes only the array reference after type
	/// initialization, not the elements it holds, so any code that changes an element changes it
	/// for every reader.
	/// </summary>
	public static readonly string[] KnownNames;

	/// <summary>
	/// Has no initializer, so it is null on a new object until some member assigns it. Code that
	/// adds to or walks this list must run after that assignment or check for null. LinkedList
	/// gives constant-time insertion and removal at either end or next to a known node.
	/// </summary>
	private LinkedList<ItemBase3> PendingDeclarations;

	/// <summary>
	/// Per-instance flag that starts false on every new object, since bool fields default to false
	/// and the constructor does not set it.
	/// </summary>
	private bool isAppending;

	/// <summary>
	/// Static but not readonly, so it can be reassigned after type initialization, and a new value
	/// is seen by all instances at once. It is null until something assigns it.
	/// </summary>
	private static NumberFormatInfo InvariantFormat;

	/// <summary>
	/// Like the field above, this Encoding is static and assignable, so all instances share one
	/// reference, and it stays null until assigned.
	/// </summary>
	private static Encoding byteEncoding;

	/// <summary>
	/// No initializer, so this list is null on a new object until assigned. Unlike extraNames
	/// below, code reading it cannot assume an empty collection.
	/// </summary>
	private List<string> entries;

	/// <summary>
	/// Field initializers run before the base constructor call, so every new object already has its
	/// own MemoryByteBuffer before ProxyNode's constructor and InitializeTables run. The declared
	/// type is the interface, so any ITreeNodeOps implementation can replace it later. The class is
	/// sealed, so protected here allows no wider access than private.
	/// </summary>
	protected ITreeNodeOps ActiveBuffer = new MemoryByteBuffer();

	/// <summary>
	/// Typed by a nested type of this class and left uninitialized, so it holds that type's default
	/// value until assigned. Context and ReduceTable below follow the same rule.
	/// </summary>
	protected ExpressionParser2.Column01 ActionTable;

	protected ExpressionParser2.Column02 Context;

	protected ExpressionParser2.DefaultTableConfig ReduceTable;

	/// <summary>
	/// Starts as a zero-length array rather than null, so a loop over it or a Length check works on
	/// a new object and simply finds no items.
	/// </summary>
	private string[] extraNames = new string[0];

	/// <summary>
	/// First of three groups with the same layout, each in the same order: a string array, two
	/// short arrays, two char arrays, two more short arrays and a jagged short array. The groups
	/// start here, at StringTable02 and at StringTable03, and corresponding positions in each group
	/// have matching element types.
	/// </summary>
	private static readonly string[] StringTable01;

	private static readonly short[] ShortTable01;

	private static readonly short[] ShortTable02;

	private static readonly char[] CharTable01;

	private static readonly char[] CharTable02;

	private static readonly short[] ShortTable03;

	private static readonly short[] ShortTable04;

	/// <summary>
	/// Jagged array: each entry is a separate short array, so rows may differ in length, and a row
	/// can be null unless it was assigned.
	/// </summary>
	private static readonly short[][] ShortTable05;

	/// <summary>
	/// Second group, declared in the same order and with the same types as the first.
	/// </summary>
	private static readonly string[] StringTable02;

	private static readonly short[] ShortTable06;

	private static readonly short[] ShortTable07;

	private static readonly char[] CharTable03;

	private static readonly char[] CharTable04;

	private static readonly short[] ShortTable08;

	private static readonly short[] ShortTable09;

	private static readonly short[][] ShortTable10;

	/// <summary>
	/// Third group, again matching the first two position by position.
	/// </summary>
	private static readonly string[] StringTable03;

	private static readonly short[] ShortTable11;

	private static readonly short[] ShortTable12;

	private static readonly char[] CharTable05;

	private static readonly char[] CharTable06;

	private static readonly short[] ShortTable13;

	private static readonly short[] ShortTable14;

	private static readonly short[][] ShortTable15;

	/// <summary>
	/// Start of the TokenKind5 run. The generic fields are numbered CodeDescriptor001 to
	/// CodeDescriptor340, and each descriptively named field takes the next free number in that
	/// sequence. For example, CastRule and BlockRule sit between 001 and 004, so they are numbers
	/// 002 and 003. Each field is public, shared by all instances and fixed after type
	/// initialization.
	/// </summary>
	public static readonly TokenKind5 CodeDescriptor001;

	public static readonly TokenKind5 CastRule;

	public static readonly TokenKind5 BlockRule;

	public static readonly TokenKind5 CodeDescriptor004;

	public static readonly TokenKind5 ArrayRule;

	public static readonly TokenKind5 CodeDescriptor006;

	public static readonly TokenKind5 CodeDescriptor007;

	public static readonly TokenKind5 CodeDescriptor008;

	public static readonly TokenKind5 CodeDescriptor009;

	public static readonly TokenKind5 CodeDescriptor010;

	public static readonly TokenKind5 CodeDescriptor011;

	public static readonly TokenKind5 CodeDescriptor012;

	public static readonly TokenKind5 CodeDescriptor013;

	public static readonly TokenKind5 BooleanLiteralToken;

	public static readonly TokenKind5 CodeDescriptor015;

	public static readonly TokenKind5 CodeDescriptor016;

	public static readonly TokenKind5 CharLiteralToken;

	public static readonly TokenKind5 CodeDescriptor018;

	public static readonly TokenKind5 CodeDescriptor019;

	public static readonly TokenKind5 CodeDescriptor020;

	public static readonly TokenKind5 CodeDescriptor021;

	public static readonly TokenKind5 CodeDescriptor022;

	public static readonly TokenKind5 CodeDescriptor023;

	public static readonly TokenKind5 CodeDescriptor024;

	public static readonly TokenKind5 CodeDescriptor025;

	public static readonly TokenKind5 CodeDescriptor026;

	public static readonly TokenKind5 CodeDescriptor027;

	public static readonly TokenKind5 CodeDescriptor028;

	public static readonly TokenKind5 CodeDescriptor029;

	public static readonly TokenKind5 CodeDescriptor030;

	public static readonly TokenKind5 BracketOpenToken;

	public static readonly TokenKind5 CodeDescriptor032;

	public static readonly TokenKind5 CodeDescriptor033;

	public static readonly TokenKind5 CodeDescriptor034;

	public static readonly TokenKind5 CodeDescriptor035;

	public static readonly TokenKind5 CodeDescriptor036;

	public static readonly TokenKind5 CodeDescriptor037;

	public static readonly TokenKind5 CodeDescriptor038;

	public static readonly TokenKind5 CodeDescriptor039;

	public static readonly TokenKind5 CodeDescriptor040;

	public static readonly TokenKind5 CodeDescriptor041;

	/// <summary>
	/// AccessorKindRule takes number 042 and AccessorKeywordRule below takes 049, so the run stays
	/// one field per number.
	/// </summary>
	public static readonly TokenKind5 AccessorKindRule;

	public static readonly TokenKind5 CodeDescriptor043;

	public static readonly TokenKind5 CodeDescriptor044;

	public static readonly TokenKind5 CodeDescriptor045;

	public static readonly TokenKind5 CodeDescriptor046;

	public static readonly TokenKind5 CodeDescriptor047;

	public static readonly TokenKind5 CodeDescriptor048;

	public static readonly TokenKind5 AccessorKeywordRule;

	public static readonly TokenKind5 CodeDescriptor050;

	public static readonly TokenKind5 CodeDescriptor051;

	public static readonly TokenKind5 CodeDescriptor052;

	public static readonly TokenKind5 ArraySuffixRule;

	public static readonly TokenKind5 CodeDescriptor054;

	public static readonly TokenKind5 CodeDescriptor055;

	public static readonly TokenKind5 CodeDescriptor056;

	public static readonly TokenKind5 CodeDescriptor057;

	public static readonly TokenKind5 CodeDescriptor058;

	public static readonly TokenKind5 CodeDescriptor059;

	public static readonly TokenKind5 CodeDescriptor060;

	public static readonly TokenKind5 CodeDescriptor061;

	public static readonly TokenKind5 CodeDescriptor062;

	/// <summary>
	/// Five named attribute fields in a row, from AttrOpenRule to AttrCloseRule, fill numbers 063
	/// to 067 before the generic names resume at 068.
	/// </summary>
	public static readonly TokenKind5 AttrOpenRule;

	public static readonly TokenKind5 AttrItemRule;

	public static readonly TokenKind5 AttrSeparatorRule;

	public static readonly TokenKind5 AttrNextRule;

	public static readonly TokenKind5 AttrCloseRule;

	public static readonly TokenKind5 CodeDescriptor068;

	public static readonly TokenKind5 CodeDescriptor069;

	public static readonly TokenKind5 CodeDescriptor070;

	public static readonly TokenKind5 CodeDescriptor071;

	public static readonly TokenKind5 CodeDescriptor072;

	public static readonly TokenKind5 CodeDescriptor073;

	public static readonly TokenKind5 CodeDescriptor074;

	public static readonly TokenKind5 CodeDescriptor075;

	public static readonly TokenKind5 CodeDescriptor076;

	public static readonly TokenKind5 CodeDescriptor077;

	public static readonly TokenKind5 CodeDescriptor078;

	public static readonly TokenKind5 CodeDescriptor079;

	public static readonly TokenKind5 CodeDescriptor080;

	public static readonly TokenKind5 CodeDescriptor081;

	public static readonly TokenKind5 CodeDescriptor082;

	public static readonly TokenKind5 CodeDescriptor083;

	public static readonly TokenKind5 CodeDescriptor084;

	public static readonly TokenKind5 CodeDescriptor085;

	public static readonly TokenKind5 CodeDescriptor086;

	public static readonly TokenKind5 CodeDescriptor087;

	public static readonly TokenKind5 CodeDescriptor088;

	public static readonly TokenKind5 CodeDescriptor089;

	public static readonly TokenKind5 CodeDescriptor090;

	public static readonly TokenKind5 CodeDescriptor091;

	public static readonly TokenKind5 CodeDescriptor092;

	public static readonly TokenKind5 CodeDescriptor093;

	public static readonly TokenKind5 CodeDescriptor094;

	public static readonly TokenKind5 CodeDescriptor095;

	public static readonly TokenKind5 CodeDescriptor096;

	public static readonly TokenKind5 CodeDescriptor097;

	public static readonly TokenKind5 CodeDescriptor098;

	public static readonly TokenKind5 CodeDescriptor099;

	public static readonly TokenKind5 CodeDescriptor100;

	public static readonly TokenKind5 CodeDescriptor101;

	public static readonly TokenKind5 CodeDescriptor102;

	public static readonly TokenKind5 CodeDescriptor103;

	public static readonly TokenKind5 CodeDescriptor104;

	public static readonly TokenKind5 CodeDescriptor105;

	public static readonly TokenKind5 CodeDescriptor106;

	public static readonly TokenKind5 CodeDescriptor107;

	public static readonly TokenKind5 CodeDescriptor108;

	public static readonly TokenKind5 CodeDescriptor109;

	public static readonly TokenKind5 CodeDescriptor110;

	public static readonly TokenKind5 CodeDescriptor111;

	public static readonly TokenKind5 CodeDescriptor112;

	public static readonly TokenKind5 CodeDescriptor113;

	public static readonly TokenKind5 CodeDescriptor114;

	public static readonly TokenKind5 CodeDescriptor115;

	public static readonly TokenKind5 CodeDescriptor116;

	public static readonly TokenKind5 CodeDescriptor117;

	public static readonly TokenKind5 CodeDescriptor118;

	public static readonly TokenKind5 CodeDescriptor119;

	public static readonly TokenKind5 CodeDescriptor120;

	public static readonly TokenKind5 CodeDescriptor121;

	public static readonly TokenKind5 CodeDescriptor122;

	public static readonly TokenKind5 CodeDescriptor123;

	public static readonly TokenKind5 CodeDescriptor124;

	public static readonly TokenKind5 CodeDescriptor125;

	public static readonly TokenKind5 CodeDescriptor126;

	public static readonly TokenKind5 CodeDescriptor127;

	public static readonly TokenKind5 CodeDescriptor128;

	public static readonly TokenKind5 CodeDescriptor129;

	public static readonly TokenKind5 CodeDescriptor130;

	public static readonly TokenKind5 CodeDescriptor131;

	public static readonly TokenKind5 CodeDescriptor132;

	/// <summary>
	/// For each of And, Xor and Or there is a triple of start, operator and right-side fields,
	/// followed by a NoIn twin triple. Here the And triples are fully named. The Xor and Or triples
	/// name only their start field and keep generic names for the other two, which are numbers 134
	/// to 151 in sequence.
	/// </summary>
	public static readonly TokenKind5 BitwiseAndStartSet;

	public static readonly TokenKind5 AndOperatorSet;

	public static readonly TokenKind5 AndRightSet;

	public static readonly TokenKind5 BitwiseAndNoInStartSet;

	public static readonly TokenKind5 AndNoInOperatorSet;

	public static readonly TokenKind5 AndNoInRightSet;

	public static readonly TokenKind5 BitwiseXorStartSet;

	public static readonly TokenKind5 CodeDescriptor140;

	public static readonly TokenKind5 CodeDescriptor141;

	public static readonly TokenKind5 BitwiseXorNoInStartSet;

	public static readonly TokenKind5 CodeDescriptor143;

	public static readonly TokenKind5 CodeDescriptor144;

	public static readonly TokenKind5 BitwiseOrStartSet;

	public static readonly TokenKind5 CodeDescriptor146;

	public static readonly TokenKind5 CodeDescriptor147;

	public static readonly TokenKind5 BitwiseOrNoInStartSet;

	public static readonly TokenKind5 CodeDescriptor149;

	public static readonly TokenKind5 CodeDescriptor150;

	public static readonly TokenKind5 CodeDescriptor151;

	public static readonly TokenKind5 CodeDescriptor152;

	public static readonly TokenKind5 CodeDescriptor153;

	public static readonly TokenKind5 CodeDescriptor154;

	public static readonly TokenKind5 CodeDescriptor155;

	public static readonly TokenKind5 CodeDescriptor156;

	public static readonly TokenKind5 CodeDescriptor157;

	public static readonly TokenKind5 CodeDescriptor158;

	public static readonly TokenKind5 CodeDescriptor159;

	public static readonly TokenKind5 CodeDescriptor160;

	public static readonly TokenKind5 CodeDescriptor161;

	public static readonly TokenKind5 CodeDescriptor162;

	public static readonly TokenKind5 CodeDescriptor163;

	public static readonly TokenKind5 CodeDescriptor164;

	public static readonly TokenKind5 CodeDescriptor165;

	public static readonly TokenKind5 CodeDescriptor166;

	public static readonly TokenKind5 CodeDescriptor167;

	public static readonly TokenKind5 CodeDescriptor168;

	public static readonly TokenKind5 CodeDescriptor169;

	public static readonly TokenKind5 CodeDescriptor170;

	public static readonly TokenKind5 CodeDescriptor171;

	public static readonly TokenKind5 CodeDescriptor172;

	public static readonly TokenKind5 CodeDescriptor173;

	public static readonly TokenKind5 CodeDescriptor174;

	public static readonly TokenKind5 CodeDescriptor175;

	public static readonly TokenKind5 CodeDescriptor176;

	public static readonly TokenKind5 CodeDescriptor177;

	public static readonly TokenKind5 CodeDescriptor178;

	public static readonly TokenKind5 CodeDescriptor179;

	public static readonly TokenKind5 CodeDescriptor180;

	public static readonly TokenKind5 CodeDescriptor181;

	public static readonly TokenKind5 CodeDescriptor182;

	public static readonly TokenKind5 CodeDescriptor183;

	public static readonly TokenKind5 CodeDescriptor184;

	public static readonly TokenKind5 CodeDescriptor185;

	public static readonly TokenKind5 CodeDescriptor186;

	public static readonly TokenKind5 CodeDescriptor187;

	public static readonly TokenKind5 CodeDescriptor188;

	public static readonly TokenKind5 CodeDescriptor189;

	public static readonly TokenKind5 CodeDescriptor190;

	public static readonly TokenKind5 CodeDescriptor191;

	public static readonly TokenKind5 CodeDescriptor192;

	public static readonly TokenKind5 CodeDescriptor193;

	public static readonly TokenKind5 CodeDescriptor194;

	public static readonly TokenKind5 CodeDescriptor195;

	public static readonly TokenKind5 CodeDescriptor196;

	public static readonly TokenKind5 CodeDescriptor197;

	public static readonly TokenKind5 CodeDescriptor198;

	public static readonly TokenKind5 CodeDescriptor199;

	public static readonly TokenKind5 CodeDescriptor200;

	public static readonly TokenKind5 CodeDescriptor201;

	public static readonly TokenKind5 CodeDescriptor202;

	public static readonly TokenKind5 CodeDescriptor203;

	public static readonly TokenKind5 CodeDescriptor204;

	public static readonly TokenKind5 CodeDescriptor205;

	public static readonly TokenKind5 CodeDescriptor206;

	public static readonly TokenKind5 CodeDescriptor207;

	public static readonly TokenKind5 CodeDescriptor208;

	public static readonly TokenKind5 CodeDescriptor209;

	public static readonly TokenKind5 CodeDescriptor210;

	public static readonly TokenKind5 CodeDescriptor211;

	public static readonly TokenKind5 CodeDescriptor212;

	public static readonly TokenKind5 CodeDescriptor213;

	public static readonly TokenKind5 CodeDescriptor214;

	public static readonly TokenKind5 CodeDescriptor215;

	public static readonly TokenKind5 CodeDescriptor216;

	public static readonly TokenKind5 CodeDescriptor217;

	public static readonly TokenKind5 CodeDescriptor218;

	public static readonly TokenKind5 CodeDescriptor219;

	public static readonly TokenKind5 CodeDescriptor220;

	public static readonly TokenKind5 CodeDescriptor221;

	public static readonly TokenKind5 CodeDescriptor222;

	public static readonly TokenKind5 CodeDescriptor223;

	public static readonly TokenKind5 CodeDescriptor224;

	public static readonly TokenKind5 CodeDescriptor225;

	public static readonly TokenKind5 CodeDescriptor226;

	public static readonly TokenKind5 CodeDescriptor227;

	public static readonly TokenKind5 CodeDescriptor228;

	public static readonly TokenKind5 CodeDescriptor229;

	public static readonly TokenKind5 CodeDescriptor230;

	public static readonly TokenKind5 CodeDescriptor231;

	public static readonly TokenKind5 CodeDescriptor232;

	public static readonly TokenKind5 CodeDescriptor233;

	public static readonly TokenKind5 CodeDescriptor234;

	public static readonly TokenKind5 CodeDescriptor235;

	public static readonly TokenKind5 CodeDescriptor236;

	public static readonly TokenKind5 CodeDescriptor237;

	public static readonly TokenKind5 CodeDescriptor238;

	public static readonly TokenKind5 CodeDescriptor239;

	public static readonly TokenKind5 CodeDescriptor240;

	public static readonly TokenKind5 CodeDescriptor241;

	public static readonly TokenKind5 CodeDescriptor242;

	public static readonly TokenKind5 CodeDescriptor243;

	public static readonly TokenKind5 CodeDescriptor244;

	public static readonly TokenKind5 CodeDescriptor245;

	public static readonly TokenKind5 CodeDescriptor246;

	public static readonly TokenKind5 CodeDescriptor247;

	public static readonly TokenKind5 CodeDescriptor248;

	public static readonly TokenKind5 CodeDescriptor249;

	public static readonly TokenKind5 CodeDescriptor250;

	public static readonly TokenKind5 CodeDescriptor251;

	public static readonly TokenKind5 CodeDescriptor252;

	public static readonly TokenKind5 CodeDescriptor253;

	public static readonly TokenKind5 CodeDescriptor254;

	public static readonly TokenKind5 CodeDescriptor255;

	public static readonly TokenKind5 CodeDescriptor256;

	public static readonly TokenKind5 CodeDescriptor257;

	public static readonly TokenKind5 CodeDescriptor258;

	public static readonly TokenKind5 CodeDescriptor259;

	public static readonly TokenKind5 CodeDescriptor260;

	public static readonly TokenKind5 CodeDescriptor261;

	public static readonly TokenKind5 CodeDescriptor262;

	public static readonly TokenKind5 CodeDescriptor263;

	public static readonly TokenKind5 CodeDescriptor264;

	public static readonly TokenKind5 CodeDescriptor265;

	public static readonly TokenKind5 CodeDescriptor266;

	public static readonly TokenKind5 CodeDescriptor267;

	public static readonly TokenKind5 CodeDescriptor268;

	public static readonly TokenKind5 CodeDescriptor269;

	public static readonly TokenKind5 CodeDescriptor270;

	public static readonly TokenKind5 CodeDescriptor271;

	public static readonly TokenKind5 CodeDescriptor272;

	public static readonly TokenKind5 CodeDescriptor273;

	public static readonly TokenKind5 CodeDescriptor274;

	public static readonly TokenKind5 CodeDescriptor275;

	public static readonly TokenKind5 CodeDescriptor276;

	public static readonly TokenKind5 CodeDescriptor277;

	public static readonly TokenKind5 CodeDescriptor278;

	public static readonly TokenKind5 CodeDescriptor279;

	public static readonly TokenKind5 CodeDescriptor280;

	public static readonly TokenKind5 CodeDescriptor281;

	public static readonly TokenKind5 CodeDescriptor282;

	public static readonly TokenKind5 CodeDescriptor283;

	/// <summary>
	/// BindingTerminal to BindingRightStart fill numbers 284 to 288, and the Arguments fields after
	/// them fill 289 to 296, so the generic run resumes at CodeDescriptor297.
	/// </summary>
	public static readonly TokenKind5 BindingTerminal;

	public static readonly TokenKind5 BindingSeparator;

	public static readonly TokenKind5 BindingLeftStart;

	public static readonly TokenKind5 BindingArrow;

	public static readonly TokenKind5 BindingRightStart;

	public static readonly TokenKind5 ArgumentsTerminal;

	public static readonly TokenKind5 ArgumentsSeparator;

	public static readonly TokenKind5 ArgumentsFirstStart;

	public static readonly TokenKind5 ArgumentsArrow;

	public static readonly TokenKind5 ArgumentsSecond;

	public static readonly TokenKind5 ArgumentsItemStart;

	public static readonly TokenKind5 ArgumentsItemNext;

	public static readonly TokenKind5 ArgumentsEnd;

	public static readonly TokenKind5 CodeDescriptor297;

	public static readonly TokenKind5 CodeDescriptor298;

	public static readonly TokenKind5 CodeDescriptor299;

	public static readonly TokenKind5 CodeDescriptor300;

	public static readonly TokenKind5 CodeDescriptor301;

	public static readonly TokenKind5 CodeDescriptor302;

	public static readonly TokenKind5 CodeDescriptor303;

	/// <summary>
	/// The three Annotation fields fill numbers 304 to 306.
	/// </summary>
	public static readonly TokenKind5 AnnotationTerminal;

	public static readonly TokenKind5 AnnotationSeparator;

	public static readonly TokenKind5 AnnotationStart;

	public static readonly TokenKind5 CodeDescriptor307;

	public static readonly TokenKind5 CodeDescriptor308;

	public static readonly TokenKind5 CodeDescriptor309;

	public static readonly TokenKind5 CodeDescriptor310;

	public static readonly TokenKind5 CodeDescriptor311;

	public static readonly TokenKind5 CodeDescriptor312;

	public static readonly TokenKind5 CodeDescriptor313;

	public static readonly TokenKind5 CodeDescriptor314;

	public static readonly TokenKind5 CodeDescriptor315;

	public static readonly TokenKind5 CodeDescriptor316;

	public static readonly TokenKind5 CodeDescriptor317;

	public static readonly TokenKind5 CodeDescriptor318;

	public static readonly TokenKind5 CodeDescriptor319;

	public static readonly TokenKind5 CodeDescriptor320;

	public static readonly TokenKind5 CodeDescriptor321;

	public static readonly TokenKind5 CodeDescriptor322;

	public static readonly TokenKind5 CodeDescriptor323;

	public static readonly TokenKind5 CodeDescriptor324;

	/// <summary>
	/// From here to the end of the run, named rule fields such as CloseRule, ChainRule,
	/// BodyStartRule, BodyEndRule, ClauseRule and CallRule fill the remaining numbers up to 340.
	/// CallRule is the last value in the sequence.
	/// </summary>
	public static readonly TokenKind5 CloseRule;

	public static readonly TokenKind5 CodeDescriptor326;

	public static readonly TokenKind5 CodeDescriptor327;

	public static readonly TokenKind5 ChainRule;

	public static readonly TokenKind5 CodeDescriptor329;

	public static readonly TokenKind5 CodeDescriptor330;

	public static readonly TokenKind5 CodeDescriptor331;

	public static readonly TokenKind5 CodeDescriptor332;

	public static readonly TokenKind5 CodeDescriptor333;

	public static readonly TokenKind5 CodeDescriptor334;

	public static readonly TokenKind5 BodyStartRule;

	public static readonly TokenKind5 CodeDescriptor336;

	public static readonly TokenKind5 BodyEndRule;

	public static readonly TokenKind5 ClauseRule;

	public static readonly TokenKind5 CodeDescriptor339;

	public static readonly TokenKind5 CallRule;

	/// <summary>
	/// Per-instance flag that starts false. The constructor does not set it, so it keeps that value
	/// until some other member assigns it.
	/// </summary>
	private bool isInitialized;

	/// <summary>
	/// Construction order: instance field initializers run first, giving ActiveBuffer its buffer
	/// and extraNames its empty array. Then ProxyNode's constructor receives layout and state
	/// unchanged, and only after it returns does the body below run. If the base constructor
	/// throws, InitializeTables is never reached.
	/// </summary>
	public ExpressionParser2(ITextLayout2 layout, ParserState state)
		: base(layout, state)
	{
		// Runs on every construction of this class. Any work it does is repeated per instance, and
		// a failure here leaves the object unconstructed because the exception propagates out of
		// the constructor.
		InitializeTables();
	}
}
