internal sealed partial class GrammarParser2 : OperatorWrapper
{
	/// <summary>
	/// Being public and static, this one array is shared by every instance and by any code that can
	/// see this internal class. Readonly fixes only the reference, so a write to one of its
	/// elements would be seen by all parsers at once.
	/// </summary>
	public static readonly string[] TokenNames;

	/// <summary>
	/// This field and the twelve after it give each parser instance its own collaborators, and each
	/// of the thirteen has a different type. None has an initializer, so each holds null until code
	/// assigns it. Because the class is sealed, protected gives no access beyond this class's own
	/// code.
	/// </summary>
	protected CodeProfile10 profile10;
	/// <summary>
	/// Unlike its neighbours, this field is not named after its type (CodeProfile14) and is written
	/// in PascalCase. Searches for its uses must go by the name ChunkDecoder.
	/// </summary>
	protected CodeProfile14 ChunkDecoder;
	protected ClauseTester clauseTester;
	protected ArgumentRule argumentRule;
	protected BlockRule blockRule;
	protected CodeProfile32 profile32;
	protected ChoiceSelector choiceSelector;
	protected CodeProfile44 profile44;
	protected ClauseRule clauseRule;
	protected CodeProfile61 profile61;
	protected CodeProfile63 profile63;
	protected CodeProfile65 profile65;
	protected CodeProfile71 profile71;

	/// <summary>
	/// Group A is the first of thirteen table groups, A through M, which share one eight-field
	/// layout: a string array, two short arrays, two char arrays, two more short arrays and a
	/// jagged short array. Being static readonly, each field can be assigned only during type
	/// initialization, so all GrammarParser2 instances read the same arrays.
	/// </summary>
	private static readonly string[] StringTableA;
	/// <summary>
	/// A short element holds only values from -32768 to 32767. A number such as 40000 cannot be
	/// stored in this array or in any other short table here without changing the element type.
	/// </summary>
	private static readonly short[] ShortTableA1;
	private static readonly short[] ShortTableA2;
	/// <summary>
	/// A char element is an unsigned 16-bit value from 0 to 65535. Its range differs from the
	/// neighbouring short arrays even though both use two bytes: 40000 fits in a char but not in a
	/// short.
	/// </summary>
	private static readonly char[] CharTableA1;
	private static readonly char[] CharTableA2;
	private static readonly short[] ShortTableA3;
	private static readonly short[] ShortTableA4;
	/// <summary>
	/// Each row of a jagged array is a separate short[], so rows can differ in length. Code that
	/// indexes a row has to respect that row's own Length rather than another row's.
	/// </summary>
	private static readonly short[][] JaggedShortTableA;

	/// <summary>
	/// Group B repeats group A's layout field for field. The letter picks the group and the
	/// trailing digit picks the position within it, so ShortTableB3 holds the same place in B as
	/// ShortTableA3 holds in A.
	/// </summary>
	private static readonly string[] StringTableB;
	private static readonly short[] ShortTableB1;
	private static readonly short[] ShortTableB2;
	private static readonly char[] CharTableB1;
	private static readonly char[] CharTableB2;
	private static readonly short[] ShortTableB3;
	private static readonly short[] ShortTableB4;
	/// <summary>
	/// As with every group, readonly here fixes the outer array and its row references only after
	/// type initialization. The short values inside the rows stay writable.
	/// </summary>
	private static readonly short[][] JaggedShortTableB;

	private static readonly string[] StringTableC;
	private static readonly short[] ShortTableC1;
	private static readonly short[] ShortTableC2;
	private static readonly char[] CharTableC1;
	private static readonly char[] CharTableC2;
	private static readonly short[] ShortTableC3;
	private static readonly short[] ShortTableC4;
	private static readonly short[][] JaggedShortTableC;

	private static readonly string[] StringTableD;
	private static readonly short[] ShortTableD1;
	private static readonly short[] ShortTableD2;
	private static readonly char[] CharTableD1;
	private static readonly char[] CharTableD2;
	private static readonly short[] ShortTableD3;
	private static readonly short[] ShortTableD4;
	private static readonly short[][] JaggedShortTableD;

	private static readonly string[] StringTableE;
	private static readonly short[] ShortTableE1;
	private static readonly short[] ShortTableE2;
	private static readonly char[] CharTableE1;
	private static readonly char[] CharTableE2;
	private static readonly short[] ShortTableE3;
	private static readonly short[] ShortTableE4;
	private static readonly short[][] JaggedShortTableE;

	private static readonly string[] StringTableF;
	private static readonly short[] ShortTableF1;
	private static readonly short[] ShortTableF2;
	private static readonly char[] CharTableF1;
	private static readonly char[] CharTableF2;
	private static readonly short[] ShortTableF3;
	private static readonly short[] ShortTableF4;
	private static readonly short[][] JaggedShortTableF;

	private static readonly string[] StringTableG;
	private static readonly short[] ShortTableG1;
	private static readonly short[] ShortTableG2;
	private static readonly char[] CharTableG1;
	private static readonly char[] CharTableG2;
	private static readonly short[] ShortTableG3;
	private static readonly short[] ShortTableG4;
	private static readonly short[][] JaggedShortTableG;

	private static readonly string[] StringTableH;
	private static readonly short[] ShortTableH1;
	private static readonly short[] ShortTableH2;
	private static readonly char[] CharTableH1;
	private static readonly char[] CharTableH2;
	private static readonly short[] ShortTableH3;
	private static readonly short[] ShortTableH4;
	private static readonly short[][] JaggedShortTableH;

	private static readonly string[] StringTableI;
	private static readonly short[] ShortTableI1;
	private static readonly short[] ShortTableI2;
	private static readonly char[] CharTableI1;
	private static readonly char[] CharTableI2;
	private static readonly short[] ShortTableI3;
	private static readonly short[] ShortTableI4;
	private static readonly short[][] JaggedShortTableI;

	private static readonly string[] StringTableJ;
	private static readonly short[] ShortTableJ1;
	private static readonly short[] ShortTableJ2;
	private static readonly char[] CharTableJ1;
	private static readonly char[] CharTableJ2;
	private static readonly short[] ShortTableJ3;
	private static readonly short[] ShortTableJ4;
	private static readonly short[][] JaggedShortTableJ;

	private static readonly string[] StringTableK;
	private static readonly short[] ShortTableK1;
	private static readonly short[] ShortTableK2;
	private static readonly char[] CharTableK1;
	private static readonly char[] CharTableK2;
	private static readonly short[] ShortTableK3;
	private static readonly short[] ShortTableK4;
	private static readonly short[][] JaggedShortTableK;

	private static readonly string[] StringTableL;
	private static readonly short[] ShortTableL1;
	private static readonly short[] ShortTableL2;
	private static readonly char[] CharTableL1;
	private static readonly char[] CharTableL2;
	private static readonly short[] ShortTableL3;
	private static readonly short[] ShortTableL4;
	private static readonly short[][] JaggedShortTableL;

	/// <summary>
	/// Group M is the thirteenth and last group and keeps the same eight-field layout, ending with
	/// JaggedShortTableM.
	/// </summary>
	private static readonly string[] StringTableM;
	private static readonly short[] ShortTableM1;
	private static readonly short[] ShortTableM2;
	private static readonly char[] CharTableM1;
	private static readonly char[] CharTableM2;
	private static readonly short[] ShortTableM3;
	private static readonly short[] ShortTableM4;
	private static readonly short[][] JaggedShortTableM;

	/// <summary>
	/// Two hundred public static readonly GrammarRule fields run from here to Descriptor200, one
	/// per numbered slot. Twelve slots carry a name instead of a number: 014, 109, 133, 154, 176,
	/// 187 and 191 through 196. Each reference is fixed once type initialization finishes and is
	/// shared by every parser instance.
	/// </summary>
	public static readonly GrammarRule Descriptor001;
	public static readonly GrammarRule Descriptor002;
	public static readonly GrammarRule Descriptor003;
	public static readonly GrammarRule Descriptor004;
	public static readonly GrammarRule Descriptor005;
	public static readonly GrammarRule Descriptor006;
	public static readonly GrammarRule Descriptor007;
	public static readonly GrammarRule Descriptor008;
	public static readonly GrammarRule Descriptor009;
	public static readonly GrammarRule Descriptor010;
	public static readonly GrammarRule Descriptor011;
	public static readonly GrammarRule Descriptor012;
	public static readonly GrammarRule Descriptor013;
	/// <summary>
	/// AliasRule occupies slot 014 of the numbered run, between Descriptor013 and Descriptor015.
	/// </summary>
	public static readonly GrammarRule AliasRule;
	public static readonly GrammarRule Descriptor015;
	public static readonly GrammarRule Descriptor016;
	public static readonly GrammarRule Descriptor017;
	public static readonly GrammarRule Descriptor018;
	public static readonly GrammarRule Descriptor019;
	public static readonly GrammarRule Descriptor020;
	public static readonly GrammarRule Descriptor021;
	public static readonly GrammarRule Descriptor022;
	public static readonly GrammarRule Descriptor023;
	public static readonly GrammarRule Descriptor024;
	public static readonly GrammarRule Descriptor025;
	public static readonly GrammarRule Descriptor026;
	public static readonly GrammarRule Descriptor027;
	public static readonly GrammarRule Descriptor028;
	public static readonly GrammarRule Descriptor029;
	public static readonly GrammarRule Descriptor030;
	public static readonly GrammarRule Descriptor031;
	public static readonly GrammarRule Descriptor032;
	public static readonly GrammarRule Descriptor033;
	public static readonly GrammarRule Descriptor034;
	public static readonly GrammarRule Descriptor035;
	public static readonly GrammarRule Descriptor036;
	public static readonly GrammarRule Descriptor037;
	public static readonly GrammarRule Descriptor038;
	public static readonly GrammarRule Descriptor039;
	public static readonly GrammarRule Descriptor040;
	public static readonly GrammarRule Descriptor041;
	public static readonly GrammarRule Descriptor042;
	public static readonly GrammarRule Descriptor043;
	public static readonly GrammarRule Descriptor044;
	public static readonly GrammarRule Descriptor045;
	public static readonly GrammarRule Descriptor046;
	public static readonly GrammarRule Descriptor047;
	public static readonly GrammarRule Descriptor048;
	public static readonly GrammarRule Descriptor049;
	public static readonly GrammarRule Descriptor050;
	public static readonly GrammarRule Descriptor051;
	public static readonly GrammarRule Descriptor052;
	public static readonly GrammarRule Descriptor053;
	public static readonly GrammarRule Descriptor054;
	public static readonly GrammarRule Descriptor055;
	public static readonly GrammarRule Descriptor056;
	public static readonly GrammarRule Descriptor057;
	public static readonly GrammarRule Descriptor058;
	public static readonly GrammarRule Descriptor059;
	public static readonly GrammarRule Descriptor060;
	public static readonly GrammarRule Descriptor061;
	public static readonly GrammarRule Descriptor062;
	public static readonly GrammarRule Descriptor063;
	public static readonly GrammarRule Descriptor064;
	public static readonly GrammarRule Descriptor065;
	public static readonly GrammarRule Descriptor066;
	public static readonly GrammarRule Descriptor067;
	public static readonly GrammarRule Descriptor068;
	public static readonly GrammarRule Descriptor069;
	public static readonly GrammarRule Descriptor070;
	public static readonly GrammarRule Descriptor071;
	public static readonly GrammarRule Descriptor072;
	public static readonly GrammarRule Descriptor073;
	public static readonly GrammarRule Descriptor074;
	public static readonly GrammarRule Descriptor075;
	public static readonly GrammarRule Descriptor076;
	public static readonly GrammarRule Descriptor077;
	public static readonly GrammarRule Descriptor078;
	public static readonly GrammarRule Descriptor079;
	public static readonly GrammarRule Descriptor080;
	public static readonly GrammarRule Descriptor081;
	public static readonly GrammarRule Descriptor082;
	public static readonly GrammarRule Descriptor083;
	public static readonly GrammarRule Descriptor084;
	public static readonly GrammarRule Descriptor085;
	public static readonly GrammarRule Descriptor086;
	public static readonly GrammarRule Descriptor087;
	public static readonly GrammarRule Descriptor088;
	public static readonly GrammarRule Descriptor089;
	public static readonly GrammarRule Descriptor090;
	public static readonly GrammarRule Descriptor091;
	public static readonly GrammarRule Descriptor092;
	public static readonly GrammarRule Descriptor093;
	public static readonly GrammarRule Descriptor094;
	public static readonly GrammarRule Descriptor095;
	public static readonly GrammarRule Descriptor096;
	public static readonly GrammarRule Descriptor097;
	public static readonly GrammarRule Descriptor098;
	public static readonly GrammarRule Descriptor099;
	public static readonly GrammarRule Descriptor100;
	public static readonly GrammarRule Descriptor101;
	public static readonly GrammarRule Descriptor102;
	public static readonly GrammarRule Descriptor103;
	public static readonly GrammarRule Descriptor104;
	public static readonly GrammarRule Descriptor105;
	public static readonly GrammarRule Descriptor106;
	public static readonly GrammarRule Descriptor107;
	public static readonly GrammarRule Descriptor108;
	/// <summary>
	/// ContainerHead occupies slot 109, between Descriptor108 and Descriptor110.
	/// </summary>
	public static readonly GrammarRule ContainerHead;
	public static readonly GrammarRule Descriptor110;
	public static readonly GrammarRule Descriptor111;
	public static readonly GrammarRule Descriptor112;
	public static readonly GrammarRule Descriptor113;
	public static readonly GrammarRule Descriptor114;
	public static readonly GrammarRule Descriptor115;
	public static readonly GrammarRule Descriptor116;
	public static readonly GrammarRule Descriptor117;
	public static readonly GrammarRule Descriptor118;
	public static readonly GrammarRule Descriptor119;
	public static readonly GrammarRule Descriptor120;
	public static readonly GrammarRule Descriptor121;
	public static readonly GrammarRule Descriptor122;
	public static readonly GrammarRule Descriptor123;
	public static readonly GrammarRule Descriptor124;
	public static readonly GrammarRule Descriptor125;
	public static readonly GrammarRule Descriptor126;
	public static readonly GrammarRule Descriptor127;
	public static readonly GrammarRule Descriptor128;
	public static readonly GrammarRule Descriptor129;
	public static readonly GrammarRule Descriptor130;
	public static readonly GrammarRule Descriptor131;
	public static readonly GrammarRule Descriptor132;
	/// <summary>
	/// DeclarationArgs occupies slot 133, between Descriptor132 and Descriptor134.
	/// </summary>
	public static readonly GrammarRule DeclarationArgs;
	public static readonly GrammarRule Descriptor134;
	public static readonly GrammarRule Descriptor135;
	public static readonly GrammarRule Descriptor136;
	public static readonly GrammarRule Descriptor137;
	public static readonly GrammarRule Descriptor138;
	public static readonly GrammarRule Descriptor139;
	public static readonly GrammarRule Descriptor140;
	public static readonly GrammarRule Descriptor141;
	public static readonly GrammarRule Descriptor142;
	public static readonly GrammarRule Descriptor143;
	public static readonly GrammarRule Descriptor144;
	public static readonly GrammarRule Descriptor145;
	public static readonly GrammarRule Descriptor146;
	public static readonly GrammarRule Descriptor147;
	public static readonly GrammarRule Descriptor148;
	public static readonly GrammarRule Descriptor149;
	public static readonly GrammarRule Descriptor150;
	public static readonly GrammarRule Descriptor151;
	public static readonly GrammarRule Descriptor152;
	public static readonly GrammarRule Descriptor153;
	/// <summary>
	/// AltCloseSet occupies slot 154, between Descriptor153 and Descriptor155.
	/// </summary>
	public static readonly GrammarRule AltCloseSet;
	public static readonly GrammarRule Descriptor155;
	public static readonly GrammarRule Descriptor156;
	public static readonly GrammarRule Descriptor157;
	public static readonly GrammarRule Descriptor158;
	public static readonly GrammarRule Descriptor159;
	public static readonly GrammarRule Descriptor160;
	public static readonly GrammarRule Descriptor161;
	public static readonly GrammarRule Descriptor162;
	public static readonly GrammarRule Descriptor163;
	public static readonly GrammarRule Descriptor164;
	public static readonly GrammarRule Descriptor165;
	public static readonly GrammarRule Descriptor166;
	public static readonly GrammarRule Descriptor167;
	public static readonly GrammarRule Descriptor168;
	public static readonly GrammarRule Descriptor169;
	public static readonly GrammarRule Descriptor170;
	public static readonly GrammarRule Descriptor171;
	public static readonly GrammarRule Descriptor172;
	public static readonly GrammarRule Descriptor173;
	public static readonly GrammarRule Descriptor174;
	public static readonly GrammarRule Descriptor175;
	/// <summary>
	/// ArgumentOpenTag occupies slot 176, between Descriptor175 and Descriptor177.
	/// </summary>
	public static readonly GrammarRule ArgumentOpenTag;
	public static readonly GrammarRule Descriptor177;
	public static readonly GrammarRule Descriptor178;
	public static readonly GrammarRule Descriptor179;
	public static readonly GrammarRule Descriptor180;
	public static readonly GrammarRule Descriptor181;
	public static readonly GrammarRule Descriptor182;
	public static readonly GrammarRule Descriptor183;
	public static readonly GrammarRule Descriptor184;
	public static readonly GrammarRule Descriptor185;
	public static readonly GrammarRule Descriptor186;
	/// <summary>
	/// BlockOpenTag occupies slot 187. Three numbered slots, 188 to 190, follow before the next
	/// named ones.
	/// </summary>
	public static readonly GrammarRule BlockOpenTag;
	public static readonly GrammarRule Descriptor188;
	public static readonly GrammarRule Descriptor189;
	public static readonly GrammarRule Descriptor190;
	/// <summary>
	/// BlockThirdTag begins the only run of consecutive named slots. The six fields from here to
	/// BlockTailSeparatorTag fill slots 191 through 196 in order.
	/// </summary>
	public static readonly GrammarRule BlockThirdTag;
	public static readonly GrammarRule BlockFourthSeparatorTag;
	public static readonly GrammarRule BlockTagOpen;
	public static readonly GrammarRule BlockTagSeparatorTag;
	public static readonly GrammarRule BlockTagClose;
	public static readonly GrammarRule BlockTailSeparatorTag;
	/// <summary>
	/// Numbering resumes here at 197 and runs unbroken to Descriptor200, the last rule field.
	/// </summary>
	public static readonly GrammarRule Descriptor197;
	public static readonly GrammarRule Descriptor198;
	public static readonly GrammarRule Descriptor199;
	public static readonly GrammarRule Descriptor200;

	/// <summary>
	/// In C# instance field initializers run before the base constructor call. objectStore
	/// therefore already holds a fresh DefaultBuilder while OperatorWrapper's constructor and later
	/// InitializeRules execute. Each parser gets its own builder, not a shared one. Since the field
	/// is not readonly, code in this class can later replace it with another IObjectStore.
	/// </summary>
	protected IObjectStore objectStore = new DefaultBuilder();

	/// <summary>
	/// Construction follows a fixed order: field initializers first (objectStore), then the
	/// OperatorWrapper constructor receiving input and state unchanged, then the body. Whatever the
	/// base stores from these arguments is in place before InitializeRules starts.
	/// </summary>
	public GrammarParser2(IMatrixView input, ParserState3 state) : base(input, state)
	{
		// InitializeRules runs once for every new instance, and only after the base constructor
		// has returned. By the time it reads any static table or GrammarRule field, the language
		// guarantees type initialization has already run, so it sees the shared values and not
		// defaults.
		InitializeRules();
	}
}
