/*
 * Splits a character stream into tokens for the parser. NextToken asks NextTokenCore for each
 * token: it resets the per-token fields on bxbd, lets ExpectError pick one scanning rule from the
 * secondary prediction table, and builds the token in EmitToken. Each rule matches characters with
 * acpf, zah and zeg. It ends by setting bxbd.bdrh, the kind number EmitToken builds the token
 * with, and bxbd.bdrg. A shared LexerState tracks bracket, brace and parenthesis depth and open
 * quotes, and EmitToken attaches a copy of it to every token. Failures go through HandleError,
 * which uses modeStack to recover an unterminated quoted value or skip ahead, and otherwise defers
 * to the base class.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Holds per-instance scan state (LexerState, modeStack, a whitespace counter) and three prediction
/// tables. The tables read static arrays that the static constructor builds once. Each table needs
/// this instance as its recognizer, so every constructor calls InitTables.
/// </summary>
internal sealed class QueryLexer : lnj
{
	/// <summary>
	/// Counts tokens whose axwv() value is 106, the kind number SkipWhitespace assigns; NextToken
	/// increments it.
	/// </summary>
	private int whitespaceCount;
	/// <summary>
	/// Nesting and quote state updated by the punctuation, quote and recovery code. EmitToken
	/// stores a copy of it in each token, so later changes do not alter a token already emitted.
	/// </summary>
	private QueryLexer.LexerState state;
	/// <summary>
	/// Mode numbers pushed by a rule before a sub-match that may fail; HandleError pops the top
	/// entry to choose its recovery. ScanQuotedValue pushes 113 and pops it itself on success, so
	/// that mode is still on the stack only when the value failed partway.
	/// </summary>
	private Stack<int> modeStack;
	/// <summary>
	/// Chooses among the sixteen literal alternatives of ScanKeywordSymbol.
	/// </summary>
	private QueryLexer.PrimaryTable primaryTableHolder;
	/// <summary>
	/// Chooses whether ScanNumberPart reads plain digits or digits around code 46.
	/// </summary>
	private QueryLexer.TertiaryTable tertiaryTableHolder;
	/// <summary>
	/// Chooses which of the 65 rules ExpectError runs; InitTables gives it ReadCharClass as its
	/// dooz callback.
	/// </summary>
	private QueryLexer.SecondaryTable secondaryTableHolder;

	/// <summary>
	/// Despite the name, these entries, empty strings included, are passed to vxx.dopc to build
	/// primaryTransition.
	/// </summary>
	private static readonly string[] keywordNames;
	/// <summary>
	/// Fills the door slot of PrimaryTable, the slot the other two tables fill with their Eot
	/// arrays.
	/// </summary>
	private static readonly short[] keywordIndex;
	/// <summary>
	/// Primary arrays are decoded once from encoded constants, by vxx.esfn into short arrays and by
	/// vxx.esfo into char arrays, and every PrimaryTable instance shares them.
	/// </summary>
	private static readonly short[] primaryEof;
	private static readonly char[] primaryMin;
	private static readonly char[] primaryMax;
	private static readonly short[] primaryAccept;
	private static readonly short[] primarySpecial;
	private static readonly short[][] primaryTransition;
	/// <summary>
	/// Four entries passed to vxx.dopc for tertiaryTransition; the first two come from the same
	/// constant.
	/// </summary>
	private static readonly string[] tertiaryTransitionData;
	/// <summary>
	/// Tertiary arrays, decoded the same way and shared by every TertiaryTable.
	/// </summary>
	private static readonly short[] tertiaryEot;
	private static readonly short[] tertiaryEof;
	private static readonly char[] tertiaryMin;
	private static readonly char[] tertiaryMax;
	private static readonly short[] tertiaryAccept;
	private static readonly short[] tertiarySpecial;
	private static readonly short[][] tertiaryTransition;
	/// <summary>
	/// Despite the name, these are the rows vxx.dopc turns into secondaryTransition; repeated
	/// constants give repeated rows.
	/// </summary>
	private static readonly string[] operatorNames;
	/// <summary>
	/// Secondary arrays, decoded the same way and shared by every SecondaryTable.
	/// </summary>
	private static readonly short[] secondaryEot;
	private static readonly short[] secondaryEof;
	private static readonly char[] secondaryMin;
	private static readonly char[] secondaryMax;
	private static readonly short[] secondaryAccept;
	private static readonly short[] secondarySpecial;
	private static readonly short[][] secondaryTransition;

	/// <summary>
	/// Builds a lexer without passing any input to the base class; state, mode stack and tables are
	/// set up exactly as in the main constructor.
	/// </summary>
	public QueryLexer()
	{
		this.state = new QueryLexer.LexerState();
		this.modeStack = new Stack<int>();
		this.InitTables();
	}
	/// <summary>
	/// Delegates to the main constructor with a null second argument for the base class.
	/// </summary>
	public QueryLexer(dti input) : this(input, null)
	{
	}
	/// <summary>
	/// Passes input and the base state on, then creates fresh nesting state, an empty mode stack
	/// and per-instance tables bound to this lexer.
	/// </summary>
	public QueryLexer(dti input, fkj state) : base(input, state)
	{
		this.state = new QueryLexer.LexerState();
		this.modeStack = new Stack<int>();
		this.InitTables();
	}
	/// <summary>
	/// Runs once, before the class is first used, and fills every static table. The nested table
	/// constructors copy these fields by reference, so all of them must be assigned before any
	/// lexer exists; static construction guarantees that order.
	/// </summary>
	static QueryLexer()
	{
		QueryLexer.keywordNames = new string[]
		{
			Constants.auaj(-1308337147), Constants.auaj(-1308337140), Constants.auaj(-1308336919), Constants.auaj(-1308336944),
			Constants.auaj(-1308336953), Constants.auaj(-1308336946), Constants.auaj(-1308336971), Constants.auaj(-1308336964),
			Constants.auaj(-1308336989), Constants.auaj(-1308336982), Constants.auaj(-1308337007), Constants.auaj(-1308337000),
			Constants.auaj(-1308337009), Constants.auaj(-1308336266), Constants.auaj(-1308336259), Constants.auaj(-1308336302),
			Constants.auaj(-1308336295), Constants.auaj(-1308336320), Constants.auaj(-1308336329), "",
			Constants.auaj(-1308336322), Constants.auaj(-1308336347), Constants.auaj(-1308336340), Constants.auaj(-1308336383),
			Constants.auaj(-1308336376), Constants.auaj(-1308336129), Constants.auaj(-1308336154), "", "", "",
			Constants.auaj(-1308336147), Constants.auaj(-1308336190), Constants.auaj(-1308336183), Constants.auaj(-1308336208),
			"", "", "", Constants.auaj(-1308336235), Constants.auaj(-1308336228), Constants.auaj(-1308336253), "",
			Constants.auaj(-1308336246), "", "", Constants.auaj(-1308336527), Constants.auaj(-1308336520), Constants.auaj(-1308336529),
			"", "", Constants.auaj(-1308336554), Constants.auaj(-1308336547), Constants.auaj(-1308336572), Constants.auaj(-1308336565),
			"", "", Constants.auaj(-1308336590), "", ""
		};
		// The primary table has no separate Eot array; keywordIndex occupies that slot in
		// PrimaryTable.
		QueryLexer.keywordIndex = vxx.esfn(Constants.auaj(-1308336583));
		QueryLexer.primaryEof = vxx.esfn(Constants.auaj(-1308336626));
		QueryLexer.primaryMin = vxx.esfo(Constants.auaj(-1308336397));
		QueryLexer.primaryMax = vxx.esfo(Constants.auaj(-1308337830));
		QueryLexer.primaryAccept = vxx.esfn(Constants.auaj(-1308337759));
		QueryLexer.primarySpecial = vxx.esfn(Constants.auaj(-1308338102));
		// Reads keywordNames, so it must come after that array is assigned.
		QueryLexer.primaryTransition = vxx.dopc(QueryLexer.keywordNames);
		QueryLexer.tertiaryTransitionData = new string[]
		{
			Constants.auaj(-1308338117), Constants.auaj(-1308338117), "", ""
		};
		QueryLexer.tertiaryEot = vxx.esfn(Constants.auaj(-1308338136));
		QueryLexer.tertiaryEof = vxx.esfn(Constants.auaj(-1308338171));
		QueryLexer.tertiaryMin = vxx.esfo(Constants.auaj(-1308338166));
		QueryLexer.tertiaryMax = vxx.esfo(Constants.auaj(-1308337925));
		QueryLexer.tertiaryAccept = vxx.esfn(Constants.auaj(-1308337940));
		QueryLexer.tertiarySpecial = vxx.esfn(Constants.auaj(-1308337959));
		// Built from the four-entry array just above.
		QueryLexer.tertiaryTransition = vxx.dopc(QueryLexer.tertiaryTransitionData);
		QueryLexer.operatorNames = new string[]
		{
			Constants.auaj(-1308337974), Constants.auaj(-1308336554), Constants.auaj(-1308337241), Constants.auaj(-1308337241),
			Constants.auaj(-1308337572), Constants.auaj(-1308337415), Constants.auaj(-1308337415), Constants.auaj(-1308337506),
			Constants.auaj(-1308342985), Constants.auaj(-1308342985), Constants.auaj(-1308342836), Constants.auaj(-1308342836),
			Constants.auaj(-1308343183), Constants.auaj(-1308343058), Constants.auaj(-1308343058), Constants.auaj(-1308343165),
			Constants.auaj(-1308343165), Constants.auaj(-1308342472), Constants.auaj(-1308342307), Constants.auaj(-1308342662),
			Constants.auaj(-1308342745), Constants.auaj(-1308342560), Constants.auaj(-1308342615), Constants.auaj(-1308343978),
			Constants.auaj(-1308344053), Constants.auaj(-1308343816), Constants.auaj(-1308342836), Constants.auaj(-1308343915),
			"", "", "", "", "", "",
			Constants.auaj(-1308343908),
			"", "", "", "", "", "", "", "",
			Constants.auaj(-1308343927), Constants.auaj(-1308344208), "", Constants.auaj(-1308344217),
			Constants.auaj(-1308342836), Constants.auaj(-1308344300), Constants.auaj(-1308344293), "", "", "", "",
			Constants.auaj(-1308342836), Constants.auaj(-1308342836), Constants.auaj(-1308344318),
			Constants.auaj(-1308342836), Constants.auaj(-1308342836), Constants.auaj(-1308342836),
			Constants.auaj(-1308342836), Constants.auaj(-1308342836), Constants.auaj(-1308342836), "",
			Constants.auaj(-1308337241), Constants.auaj(-1308344133), Constants.auaj(-1308343472), Constants.auaj(-1308343335),
			Constants.auaj(-1308343714), Constants.auaj(-1308343597), Constants.auaj(-1308340884), Constants.auaj(-1308340763),
			Constants.auaj(-1308342836), Constants.auaj(-1308341130), Constants.auaj(-1308341130), Constants.auaj(-1308341205), "",
			Constants.auaj(-1308341052), Constants.auaj(-1308341052), Constants.auaj(-1308342836), Constants.auaj(-1308342836),
			Constants.auaj(-1308340375), "", Constants.auaj(-1308343978), Constants.auaj(-1308340442), Constants.auaj(-1308340442),
			Constants.auaj(-1308340245), Constants.auaj(-1308340270), Constants.auaj(-1308340270), Constants.auaj(-1308340617),
			Constants.auaj(-1308340716), "", Constants.auaj(-1308340511), Constants.auaj(-1308340514), Constants.auaj(-1308340539),
			Constants.auaj(-1308340598), Constants.auaj(-1308341903), Constants.auaj(-1308341896), Constants.auaj(-1308341905),
			Constants.auaj(-1308341930), Constants.auaj(-1308341923), Constants.auaj(-1308341948), Constants.auaj(-1308341941),
			Constants.auaj(-1308341966), Constants.auaj(-1308341959), Constants.auaj(-1308341959), Constants.auaj(-1308341986), "",
			Constants.auaj(-1308341797), Constants.auaj(-1308341797), Constants.auaj(-1308342160), Constants.auaj(-1308342160),
			Constants.auaj(-1308342251), Constants.auaj(-1308342251), Constants.auaj(-1308342070), "", "",
			Constants.auaj(-1308341405), "", Constants.auaj(-1308341472),
			Constants.auaj(-1308342745), Constants.auaj(-1308342745), Constants.auaj(-1308342745),
			Constants.auaj(-1308342745), Constants.auaj(-1308342745), Constants.auaj(-1308342745), "", "",
			Constants.auaj(-1308341327),
			Constants.auaj(-1308342560), Constants.auaj(-1308342560), Constants.auaj(-1308342560),
			Constants.auaj(-1308342560), Constants.auaj(-1308342560), Constants.auaj(-1308342560), "", "",
			Constants.auaj(-1308341694), "", Constants.auaj(-1308341694), "", Constants.auaj(-1308341745), "",
			Constants.auaj(-1308341580),
			"", "", "", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "", "", "",
			Constants.auaj(-1308314271), "", "", "",
			Constants.auaj(-1308342836), Constants.auaj(-1308314338), Constants.auaj(-1308314213), Constants.auaj(-1308314604),
			Constants.auaj(-1308314451), Constants.auaj(-1308342836), Constants.auaj(-1308313794), Constants.auaj(-1308313794),
			Constants.auaj(-1308313645), Constants.auaj(-1308313716), Constants.auaj(-1308313867), Constants.auaj(-1308313974),
			Constants.auaj(-1308315377), Constants.auaj(-1308315240), Constants.auaj(-1308315631), Constants.auaj(-1308342836),
			Constants.auaj(-1308315486), Constants.auaj(-1308342836), Constants.auaj(-1308342836), Constants.auaj(-1308315631),
			Constants.auaj(-1308315631), Constants.auaj(-1308314785), Constants.auaj(-1308314672), Constants.auaj(-1308314785),
			Constants.auaj(-1308314672), Constants.auaj(-1308315055), Constants.auaj(-1308315055), Constants.auaj(-1308314926),
			Constants.auaj(-1308314926), Constants.auaj(-1308312201), Constants.auaj(-1308341130), Constants.auaj(-1308312288),
			Constants.auaj(-1308312147), Constants.auaj(-1308312538), Constants.auaj(-1308340442), Constants.auaj(-1308340442),
			Constants.auaj(-1308312385), Constants.auaj(-1308311716), Constants.auaj(-1308311559), Constants.auaj(-1308311559),
			Constants.auaj(-1308311674), Constants.auaj(-1308311989), Constants.auaj(-1308312016), Constants.auaj(-1308312027),
			Constants.auaj(-1308312022), Constants.auaj(-1308312033), Constants.auaj(-1308312060), Constants.auaj(-1308312055),
			Constants.auaj(-1308311810), Constants.auaj(-1308311837), Constants.auaj(-1308311832), Constants.auaj(-1308311843),
			Constants.auaj(-1308311870), Constants.auaj(-1308311881), Constants.auaj(-1308311876), Constants.auaj(-1308311903),
			Constants.auaj(-1308311914), Constants.auaj(-1308311914), Constants.auaj(-1308311925), Constants.auaj(-1308341959),
			Constants.auaj(-1308313256), Constants.auaj(-1308313283), Constants.auaj(-1308313302), Constants.auaj(-1308313337),
			Constants.auaj(-1308313337), Constants.auaj(-1308313180), Constants.auaj(-1308313180), Constants.auaj(-1308313511),
			Constants.auaj(-1308313511), Constants.auaj(-1308313586), Constants.auaj(-1308313794), Constants.auaj(-1308313433),
			Constants.auaj(-1308312796), Constants.auaj(-1308312643), "", Constants.auaj(-1308313034),
			Constants.auaj(-1308341472), Constants.auaj(-1308342745), Constants.auaj(-1308312833),
			Constants.auaj(-1308342745), Constants.auaj(-1308342745), Constants.auaj(-1308342745),
			Constants.auaj(-1308342745), Constants.auaj(-1308342745), Constants.auaj(-1308342745),
			Constants.auaj(-1308312960), Constants.auaj(-1308342745), Constants.auaj(-1308318411), Constants.auaj(-1308341327),
			Constants.auaj(-1308342560), Constants.auaj(-1308318210),
			Constants.auaj(-1308342560), Constants.auaj(-1308342560), Constants.auaj(-1308342560),
			Constants.auaj(-1308342560), Constants.auaj(-1308342560), Constants.auaj(-1308342560),
			Constants.auaj(-1308318321), Constants.auaj(-1308342560), Constants.auaj(-1308318668), Constants.auaj(-1308318703),
			Constants.auaj(-1308318514), Constants.auaj(-1308317829), Constants.auaj(-1308317704), Constants.auaj(-1308318095),
			Constants.auaj(-1308318198), Constants.auaj(-1308342836), Constants.auaj(-1308318053), Constants.auaj(-1308342836),
			Constants.auaj(-1308342836), Constants.auaj(-1308318198), Constants.auaj(-1308318198),
			Constants.auaj(-1308319416), Constants.auaj(-1308319416), Constants.auaj(-1308319416), Constants.auaj(-1308319416),
			Constants.auaj(-1308313511), Constants.auaj(-1308313511), Constants.auaj(-1308319271), Constants.auaj(-1308319630),
			Constants.auaj(-1308312796), Constants.auaj(-1308312643), Constants.auaj(-1308319489), Constants.auaj(-1308318856),
			Constants.auaj(-1308318723), Constants.auaj(-1308319118), Constants.auaj(-1308319221),
			Constants.auaj(-1308319100), Constants.auaj(-1308319100), Constants.auaj(-1308319100),
			Constants.auaj(-1308316395), Constants.auaj(-1308316266), Constants.auaj(-1308316395), Constants.auaj(-1308316266),
			Constants.auaj(-1308316649), Constants.auaj(-1308316649), Constants.auaj(-1308342836), Constants.auaj(-1308337241),
			Constants.auaj(-1308316504), Constants.auaj(-1308337241), Constants.auaj(-1308337241), Constants.auaj(-1308344133),
			Constants.auaj(-1308315851), Constants.auaj(-1308344133), Constants.auaj(-1308344133), Constants.auaj(-1308337415),
			Constants.auaj(-1308315694), Constants.auaj(-1308337415), Constants.auaj(-1308337415), Constants.auaj(-1308342836),
			Constants.auaj(-1308342836), Constants.auaj(-1308316033), Constants.auaj(-1308314926), Constants.auaj(-1308316120),
			Constants.auaj(-1308316011), Constants.auaj(-1308317394), Constants.auaj(-1308317273), Constants.auaj(-1308317660),
			Constants.auaj(-1308317507), Constants.auaj(-1308316874), Constants.auaj(-1308316874), Constants.auaj(-1308316745),
			"", "", Constants.auaj(-1308316780), Constants.auaj(-1308316775), Constants.auaj(-1308316786),
			Constants.auaj(-1308317069), Constants.auaj(-1308317064), Constants.auaj(-1308317075), Constants.auaj(-1308317102),
			Constants.auaj(-1308317113), Constants.auaj(-1308317108), Constants.auaj(-1308317135), Constants.auaj(-1308317146),
			Constants.auaj(-1308317141), Constants.auaj(-1308317168), Constants.auaj(-1308317179), Constants.auaj(-1308317174),
			Constants.auaj(-1308316929), Constants.auaj(-1308316929), Constants.auaj(-1308316972), Constants.auaj(-1308317039),
			Constants.auaj(-1308322442), Constants.auaj(-1308322437), Constants.auaj(-1308322464), Constants.auaj(-1308322491),
			Constants.auaj(-1308322510), Constants.auaj(-1308322513), Constants.auaj(-1308322513), Constants.auaj(-1308322513),
			Constants.auaj(-1308322513), "", Constants.auaj(-1308322312), Constants.auaj(-1308322312),
			Constants.auaj(-1308322427), Constants.auaj(-1308313511), Constants.auaj(-1308322734), Constants.auaj(-1308322593),
			Constants.auaj(-1308321944), Constants.auaj(-1308321823), Constants.auaj(-1308322194), Constants.auaj(-1308322073),
			Constants.auaj(-1308323472), Constants.auaj(-1308323472), Constants.auaj(-1308323343), Constants.auaj(-1308342745),
			Constants.auaj(-1308342745), Constants.auaj(-1308323454), Constants.auaj(-1308342745), Constants.auaj(-1308342745),
			Constants.auaj(-1308323785), Constants.auaj(-1308342560), Constants.auaj(-1308342560), Constants.auaj(-1308323624),
			Constants.auaj(-1308342560), Constants.auaj(-1308342560), Constants.auaj(-1308323699), Constants.auaj(-1308322998),
			Constants.auaj(-1308322841), Constants.auaj(-1308322904), Constants.auaj(-1308323307), Constants.auaj(-1308323154),
			Constants.auaj(-1308320473), Constants.auaj(-1308320473), Constants.auaj(-1308320473),
			Constants.auaj(-1308320312), Constants.auaj(-1308320312), Constants.auaj(-1308320312), Constants.auaj(-1308320312),
			Constants.auaj(-1308342836), Constants.auaj(-1308342836), Constants.auaj(-1308320679), Constants.auaj(-1308342836),
			Constants.auaj(-1308342836), Constants.auaj(-1308320522), Constants.auaj(-1308322593), Constants.auaj(-1308321944),
			Constants.auaj(-1308319885), Constants.auaj(-1308322194), Constants.auaj(-1308322073), Constants.auaj(-1308319760),
			Constants.auaj(-1308320131), Constants.auaj(-1308320014), Constants.auaj(-1308321417), Constants.auaj(-1308321536),
			Constants.auaj(-1308321383), Constants.auaj(-1308321383), Constants.auaj(-1308321383),
			Constants.auaj(-1308321750), Constants.auaj(-1308321621), Constants.auaj(-1308321750), Constants.auaj(-1308321621),
			Constants.auaj(-1308320980), Constants.auaj(-1308320980), Constants.auaj(-1308337241), Constants.auaj(-1308344133),
			Constants.auaj(-1308337415), "", Constants.auaj(-1308342836), Constants.auaj(-1308320851),
			Constants.auaj(-1308321238), Constants.auaj(-1308321109), Constants.auaj(-1308326612), Constants.auaj(-1308326487),
			Constants.auaj(-1308326878), Constants.auaj(-1308326725), Constants.auaj(-1308326725), Constants.auaj(-1308326725),
			Constants.auaj(-1308326725), Constants.auaj(-1308326084), Constants.auaj(-1308325959), Constants.auaj(-1308326350),
			Constants.auaj(-1308326197), Constants.auaj(-1308326197), Constants.auaj(-1308341130), Constants.auaj(-1308327604),
			Constants.auaj(-1308341130), Constants.auaj(-1308341130), Constants.auaj(-1308327447), Constants.auaj(-1308327458),
			Constants.auaj(-1308327485), Constants.auaj(-1308327480), Constants.auaj(-1308327491), Constants.auaj(-1308327518),
			Constants.auaj(-1308327529), Constants.auaj(-1308327524), Constants.auaj(-1308327551), Constants.auaj(-1308327858),
			Constants.auaj(-1308327901), Constants.auaj(-1308327896), Constants.auaj(-1308327907), Constants.auaj(-1308327934),
			Constants.auaj(-1308327689), Constants.auaj(-1308327684), Constants.auaj(-1308327684), Constants.auaj(-1308327727),
			Constants.auaj(-1308316929), Constants.auaj(-1308327762), Constants.auaj(-1308327805), Constants.auaj(-1308327056),
			Constants.auaj(-1308327059), Constants.auaj(-1308327102), Constants.auaj(-1308327113), Constants.auaj(-1308327108),
			Constants.auaj(-1308327108), Constants.auaj(-1308326923), Constants.auaj(-1308326934), Constants.auaj(-1308326969),
			Constants.auaj(-1308326988), Constants.auaj(-1308326988), Constants.auaj(-1308326988), Constants.auaj(-1308326988),
			Constants.auaj(-1308341959), Constants.auaj(-1308327027), Constants.auaj(-1308341959), Constants.auaj(-1308341959),
			Constants.auaj(-1308311914), Constants.auaj(-1308311914), "", "",
			Constants.auaj(-1308327318), Constants.auaj(-1308327209), Constants.auaj(-1308324512), Constants.auaj(-1308324359),
			Constants.auaj(-1308324359), Constants.auaj(-1308324470), Constants.auaj(-1308324617), Constants.auaj(-1308324736),
			Constants.auaj(-1308324071), Constants.auaj(-1308324071), Constants.auaj(-1308313794), Constants.auaj(-1308323942),
			Constants.auaj(-1308313794), Constants.auaj(-1308313794), Constants.auaj(-1308324313), Constants.auaj(-1308342745),
			Constants.auaj(-1308324152), Constants.auaj(-1308342560), Constants.auaj(-1308325543), Constants.auaj(-1308325386),
			Constants.auaj(-1308325469), Constants.auaj(-1308325852), Constants.auaj(-1308325699),
			Constants.auaj(-1308325066), Constants.auaj(-1308325066), Constants.auaj(-1308325066),
			Constants.auaj(-1308324921), Constants.auaj(-1308324921), Constants.auaj(-1308324921), Constants.auaj(-1308324921),
			Constants.auaj(-1308342836), Constants.auaj(-1308325272), Constants.auaj(-1308327209), Constants.auaj(-1308324512),
			Constants.auaj(-1308325163), Constants.auaj(-1308324617), Constants.auaj(-1308324736), Constants.auaj(-1308297902),
			Constants.auaj(-1308297769), Constants.auaj(-1308298132), Constants.auaj(-1308298011),
			Constants.auaj(-1308297346), Constants.auaj(-1308297346), Constants.auaj(-1308297346),
			Constants.auaj(-1308297457), Constants.auaj(-1308297344), Constants.auaj(-1308297457), Constants.auaj(-1308297344),
			Constants.auaj(-1308297727), Constants.auaj(-1308297727), Constants.auaj(-1308297598), Constants.auaj(-1308298993),
			Constants.auaj(-1308298880), Constants.auaj(-1308299263), Constants.auaj(-1308299263), Constants.auaj(-1308299263),
			Constants.auaj(-1308299263), Constants.auaj(-1308299118), Constants.auaj(-1308298465), Constants.auaj(-1308298328),
			Constants.auaj(-1308298719), Constants.auaj(-1308298719), Constants.auaj(-1308298719), Constants.auaj(-1308298719),
			Constants.auaj(-1308314926), Constants.auaj(-1308298590), Constants.auaj(-1308314926), Constants.auaj(-1308314926),
			Constants.auaj(-1308295857), Constants.auaj(-1308295744), Constants.auaj(-1308296103), Constants.auaj(-1308295982),
			Constants.auaj(-1308295982), Constants.auaj(-1308341130), Constants.auaj(-1308295341), Constants.auaj(-1308295336),
			Constants.auaj(-1308295347), Constants.auaj(-1308295374), Constants.auaj(-1308295385), Constants.auaj(-1308295380),
			Constants.auaj(-1308327551), Constants.auaj(-1308295407), "", Constants.auaj(-1308295418),
			Constants.auaj(-1308295413), Constants.auaj(-1308295184), Constants.auaj(-1308295195), Constants.auaj(-1308295190),
			Constants.auaj(-1308295217), Constants.auaj(-1308295244), Constants.auaj(-1308295239), Constants.auaj(-1308295250),
			Constants.auaj(-1308295250), Constants.auaj(-1308295293), Constants.auaj(-1308295616), Constants.auaj(-1308295643),
			Constants.auaj(-1308295638), Constants.auaj(-1308295649), Constants.auaj(-1308295436), Constants.auaj(-1308295455),
			Constants.auaj(-1308295458), Constants.auaj(-1308295458), Constants.auaj(-1308295458), Constants.auaj(-1308295458),
			Constants.auaj(-1308295529), Constants.auaj(-1308295540), Constants.auaj(-1308296847), Constants.auaj(-1308327108),
			Constants.auaj(-1308327108), Constants.auaj(-1308311914), Constants.auaj(-1308296858), Constants.auaj(-1308311914),
			Constants.auaj(-1308311914), Constants.auaj(-1308296893), Constants.auaj(-1308296912), Constants.auaj(-1308296915),
			Constants.auaj(-1308296934), Constants.auaj(-1308296934), Constants.auaj(-1308296934), Constants.auaj(-1308296934),
			Constants.auaj(-1308311914), Constants.auaj(-1308311914), Constants.auaj(-1308341959), Constants.auaj(-1308296749),
			Constants.auaj(-1308297136), Constants.auaj(-1308296983), Constants.auaj(-1308296350), Constants.auaj(-1308296350),
			Constants.auaj(-1308313511), Constants.auaj(-1308296205), Constants.auaj(-1308313511), Constants.auaj(-1308313511),
			Constants.auaj(-1308296288), Constants.auaj(-1308296671), Constants.auaj(-1308296518), Constants.auaj(-1308302029),
			Constants.auaj(-1308302029), Constants.auaj(-1308313794), Constants.auaj(-1308301900), Constants.auaj(-1308302267),
			Constants.auaj(-1308302122), Constants.auaj(-1308302205), Constants.auaj(-1308301496), Constants.auaj(-1308301375),
			Constants.auaj(-1308301734), Constants.auaj(-1308301734), Constants.auaj(-1308301734),
			Constants.auaj(-1308301589), Constants.auaj(-1308301589), Constants.auaj(-1308301589), Constants.auaj(-1308301589),
			Constants.auaj(-1308302980), Constants.auaj(-1308297136), Constants.auaj(-1308296983), Constants.auaj(-1308302855),
			Constants.auaj(-1308296671), Constants.auaj(-1308296518), Constants.auaj(-1308303238), Constants.auaj(-1308303117),
			Constants.auaj(-1308303220), Constants.auaj(-1308303220), Constants.auaj(-1308303220), Constants.auaj(-1308303238),
			Constants.auaj(-1308303117), Constants.auaj(-1308302571), Constants.auaj(-1308302571), Constants.auaj(-1308302418),
			Constants.auaj(-1308302805), Constants.auaj(-1308302676),
			Constants.auaj(-1308299987), Constants.auaj(-1308299987), Constants.auaj(-1308299987), Constants.auaj(-1308299987),
			Constants.auaj(-1308342836), Constants.auaj(-1308299842), Constants.auaj(-1308342836), Constants.auaj(-1308342836),
			Constants.auaj(-1308300181), Constants.auaj(-1308300052), Constants.auaj(-1308299419),
			Constants.auaj(-1308299266), Constants.auaj(-1308299266), Constants.auaj(-1308299266), Constants.auaj(-1308299266),
			Constants.auaj(-1308314926), Constants.auaj(-1308299649), Constants.auaj(-1308299768), Constants.auaj(-1308299647),
			Constants.auaj(-1308299647), Constants.auaj(-1308301054), Constants.auaj(-1308300809), Constants.auaj(-1308300804),
			Constants.auaj(-1308300831), Constants.auaj(-1308300842), Constants.auaj(-1308300837), "",
			Constants.auaj(-1308327551), Constants.auaj(-1308300864), Constants.auaj(-1308300875), Constants.auaj(-1308300870),
			Constants.auaj(-1308300881), Constants.auaj(-1308300908), Constants.auaj(-1308300903), Constants.auaj(-1308300914),
			Constants.auaj(-1308301197), Constants.auaj(-1308301208), Constants.auaj(-1308301219), Constants.auaj(-1308301246),
			Constants.auaj(-1308301246), Constants.auaj(-1308301273), Constants.auaj(-1308295250), Constants.auaj(-1308301084),
			Constants.auaj(-1308301095), Constants.auaj(-1308301106), Constants.auaj(-1308301133), Constants.auaj(-1308301144),
			Constants.auaj(-1308301155), Constants.auaj(-1308301182), Constants.auaj(-1308301182), Constants.auaj(-1308300453),
			Constants.auaj(-1308300496), Constants.auaj(-1308300499),
			Constants.auaj(-1308300518), Constants.auaj(-1308300518), Constants.auaj(-1308300518), Constants.auaj(-1308300518),
			Constants.auaj(-1308316929), Constants.auaj(-1308300333), Constants.auaj(-1308316929), Constants.auaj(-1308316929),
			Constants.auaj(-1308327684), Constants.auaj(-1308327684), Constants.auaj(-1308300368), Constants.auaj(-1308300371),
			Constants.auaj(-1308300398), Constants.auaj(-1308327108), Constants.auaj(-1308327108), Constants.auaj(-1308311914),
			Constants.auaj(-1308300409), Constants.auaj(-1308300684),
			Constants.auaj(-1308300703), Constants.auaj(-1308300703), Constants.auaj(-1308300703), Constants.auaj(-1308300703),
			Constants.auaj(-1308311914), Constants.auaj(-1308311914), Constants.auaj(-1308300742), Constants.auaj(-1308300613),
			Constants.auaj(-1308306124), Constants.auaj(-1308305971), Constants.auaj(-1308305971), Constants.auaj(-1308313511),
			Constants.auaj(-1308306338), Constants.auaj(-1308306217), Constants.auaj(-1308305568), Constants.auaj(-1308305568),
			Constants.auaj(-1308305439), Constants.auaj(-1308305806), Constants.auaj(-1308305917), Constants.auaj(-1308305744),
			Constants.auaj(-1308307091), Constants.auaj(-1308307091),
			Constants.auaj(-1308306954), Constants.auaj(-1308306954), Constants.auaj(-1308306954),
			Constants.auaj(-1308307091), Constants.auaj(-1308307091), Constants.auaj(-1308307041), Constants.auaj(-1308300613),
			Constants.auaj(-1308306124), Constants.auaj(-1308306338), Constants.auaj(-1308306217), Constants.auaj(-1308307440),
			Constants.auaj(-1308307311), Constants.auaj(-1308306670),
			Constants.auaj(-1308306541), Constants.auaj(-1308306541), Constants.auaj(-1308306541), Constants.auaj(-1308306541),
			Constants.auaj(-1308342836), Constants.auaj(-1308306908), Constants.auaj(-1308306755),
			Constants.auaj(-1308304074), Constants.auaj(-1308304074), Constants.auaj(-1308304074), Constants.auaj(-1308304074),
			Constants.auaj(-1308303945), Constants.auaj(-1308303945), Constants.auaj(-1308304320), Constants.auaj(-1308304363),
			Constants.auaj(-1308304358), Constants.auaj(-1308304369), Constants.auaj(-1308304140), Constants.auaj(-1308304135),
			"", Constants.auaj(-1308304146), Constants.auaj(-1308304173), Constants.auaj(-1308304168),
			Constants.auaj(-1308304179), Constants.auaj(-1308304222), Constants.auaj(-1308304233), Constants.auaj(-1308304228),
			Constants.auaj(-1308304255), Constants.auaj(-1308303498), Constants.auaj(-1308303493), Constants.auaj(-1308303520),
			Constants.auaj(-1308303531), Constants.auaj(-1308303526), Constants.auaj(-1308303526), Constants.auaj(-1308303553),
			Constants.auaj(-1308301246), Constants.auaj(-1308303604), Constants.auaj(-1308303391), Constants.auaj(-1308303402),
			Constants.auaj(-1308303397), Constants.auaj(-1308303440), Constants.auaj(-1308303451), Constants.auaj(-1308303446),
			Constants.auaj(-1308303446), Constants.auaj(-1308303773), Constants.auaj(-1308303784), Constants.auaj(-1308303795),
			Constants.auaj(-1308301182), Constants.auaj(-1308301182), Constants.auaj(-1308327684), Constants.auaj(-1308303822),
			Constants.auaj(-1308327684), Constants.auaj(-1308327684), Constants.auaj(-1308303841), Constants.auaj(-1308303860),
			Constants.auaj(-1308303623),
			Constants.auaj(-1308303658), Constants.auaj(-1308303658), Constants.auaj(-1308303658), Constants.auaj(-1308303658),
			Constants.auaj(-1308327684), Constants.auaj(-1308327684), Constants.auaj(-1308316929), Constants.auaj(-1308303697),
			Constants.auaj(-1308303724), Constants.auaj(-1308327108), Constants.auaj(-1308327108),
			Constants.auaj(-1308303719), Constants.auaj(-1308303719), Constants.auaj(-1308303719), Constants.auaj(-1308303719),
			Constants.auaj(-1308311914), Constants.auaj(-1308311914), Constants.auaj(-1308305070), Constants.auaj(-1308304917),
			Constants.auaj(-1308305308), Constants.auaj(-1308305308), Constants.auaj(-1308305163), Constants.auaj(-1308305163),
			Constants.auaj(-1308305266), Constants.auaj(-1308304601), Constants.auaj(-1308304432), Constants.auaj(-1308304499),
			Constants.auaj(-1308305070), Constants.auaj(-1308304917), Constants.auaj(-1308304838), Constants.auaj(-1308304709),
			Constants.auaj(-1308310212), Constants.auaj(-1308310212), Constants.auaj(-1308310212), Constants.auaj(-1308310212),
			Constants.auaj(-1308310067), Constants.auaj(-1308310067), Constants.auaj(-1308310067), Constants.auaj(-1308310067),
			"", Constants.auaj(-1308310458), Constants.auaj(-1308310453), Constants.auaj(-1308310480),
			Constants.auaj(-1308310491), Constants.auaj(-1308310486), Constants.auaj(-1308310497), Constants.auaj(-1308310308),
			Constants.auaj(-1308310335), Constants.auaj(-1308310346), Constants.auaj(-1308310341), Constants.auaj(-1308310368),
			Constants.auaj(-1308327551), Constants.auaj(-1308310379), Constants.auaj(-1308310374), Constants.auaj(-1308310385),
			Constants.auaj(-1308309644), Constants.auaj(-1308309639), Constants.auaj(-1308327551), Constants.auaj(-1308309650),
			Constants.auaj(-1308309677), Constants.auaj(-1308309677), Constants.auaj(-1308309688), Constants.auaj(-1308309755),
			Constants.auaj(-1308309510), Constants.auaj(-1308309521), Constants.auaj(-1308309548), Constants.auaj(-1308309559),
			Constants.auaj(-1308309570), Constants.auaj(-1308309597), Constants.auaj(-1308309597), Constants.auaj(-1308309892),
			Constants.auaj(-1308309935), Constants.auaj(-1308309946), Constants.auaj(-1308303446), Constants.auaj(-1308303446),
			Constants.auaj(-1308295250), Constants.auaj(-1308309941), Constants.auaj(-1308295250), Constants.auaj(-1308295250),
			Constants.auaj(-1308309976), Constants.auaj(-1308310011), Constants.auaj(-1308310006), Constants.auaj(-1308301182),
			Constants.auaj(-1308301182), Constants.auaj(-1308327684), Constants.auaj(-1308309761), Constants.auaj(-1308309780),
			Constants.auaj(-1308309799), Constants.auaj(-1308309799), Constants.auaj(-1308309799), Constants.auaj(-1308309799),
			Constants.auaj(-1308327684), Constants.auaj(-1308327684), Constants.auaj(-1308327108), Constants.auaj(-1308327108),
			Constants.auaj(-1308309870), Constants.auaj(-1308309870), Constants.auaj(-1308311237), Constants.auaj(-1308311064),
			Constants.auaj(-1308311143), Constants.auaj(-1308311143), Constants.auaj(-1308311143), Constants.auaj(-1308311143),
			Constants.auaj(-1308311518), Constants.auaj(-1308327551), Constants.auaj(-1308311529), Constants.auaj(-1308311524),
			Constants.auaj(-1308311551), Constants.auaj(-1308311306), "", Constants.auaj(-1308311301),
			Constants.auaj(-1308311328), Constants.auaj(-1308311379), Constants.auaj(-1308311406), Constants.auaj(-1308311417),
			Constants.auaj(-1308311412), Constants.auaj(-1308310671), Constants.auaj(-1308327551), Constants.auaj(-1308310682),
			Constants.auaj(-1308310677), "", Constants.auaj(-1308327551), Constants.auaj(-1308327551),
			Constants.auaj(-1308327551), Constants.auaj(-1308310704), Constants.auaj(-1308310739), Constants.auaj(-1308310782),
			Constants.auaj(-1308310537), Constants.auaj(-1308310532), Constants.auaj(-1308310575), Constants.auaj(-1308310586),
			Constants.auaj(-1308310581), Constants.auaj(-1308310581), Constants.auaj(-1308310652), Constants.auaj(-1308310919),
			Constants.auaj(-1308310930), Constants.auaj(-1308310957), Constants.auaj(-1308310957), Constants.auaj(-1308301246),
			Constants.auaj(-1308310996), Constants.auaj(-1308301246), Constants.auaj(-1308301246), Constants.auaj(-1308311031),
			Constants.auaj(-1308311031), Constants.auaj(-1308310802), Constants.auaj(-1308310821), Constants.auaj(-1308310848),
			Constants.auaj(-1308303446), Constants.auaj(-1308303446), Constants.auaj(-1308295250), Constants.auaj(-1308310859),
			Constants.auaj(-1308310854), Constants.auaj(-1308301182), Constants.auaj(-1308301182),
			Constants.auaj(-1308310865), Constants.auaj(-1308310865), Constants.auaj(-1308310865), Constants.auaj(-1308310865),
			Constants.auaj(-1308327684), Constants.auaj(-1308327684), Constants.auaj(-1308308104), Constants.auaj(-1308308179),
			Constants.auaj(-1308308006), "", Constants.auaj(-1308308017), Constants.auaj(-1308308044),
			Constants.auaj(-1308308039), Constants.auaj(-1308308050), Constants.auaj(-1308327551), Constants.auaj(-1308308077),
			Constants.auaj(-1308308072), Constants.auaj(-1308308083), Constants.auaj(-1308308366), Constants.auaj(-1308308377),
			Constants.auaj(-1308308372), Constants.auaj(-1308308399), Constants.auaj(-1308308410), "", "",
			Constants.auaj(-1308308405), Constants.auaj(-1308308448), Constants.auaj(-1308308459), Constants.auaj(-1308308454),
			Constants.auaj(-1308308225), Constants.auaj(-1308308252), Constants.auaj(-1308308247), Constants.auaj(-1308308247),
			Constants.auaj(-1308308318), Constants.auaj(-1308308345), Constants.auaj(-1308308340), Constants.auaj(-1308307599),
			Constants.auaj(-1308307599), Constants.auaj(-1308303526), Constants.auaj(-1308307638), Constants.auaj(-1308303526),
			Constants.auaj(-1308303526), Constants.auaj(-1308307689), Constants.auaj(-1308307689), Constants.auaj(-1308307700),
			Constants.auaj(-1308307463), Constants.auaj(-1308307474), Constants.auaj(-1308307501), Constants.auaj(-1308307501),
			Constants.auaj(-1308307540), Constants.auaj(-1308307540), Constants.auaj(-1308301246), Constants.auaj(-1308307583),
			Constants.auaj(-1308307583), Constants.auaj(-1308307866), Constants.auaj(-1308307861), Constants.auaj(-1308303446),
			Constants.auaj(-1308303446), Constants.auaj(-1308301182), Constants.auaj(-1308301182), "",
			Constants.auaj(-1308307888), Constants.auaj(-1308307955), Constants.auaj(-1308307726), Constants.auaj(-1308307737),
			Constants.auaj(-1308307732), Constants.auaj(-1308307759), Constants.auaj(-1308307770), Constants.auaj(-1308307765),
			Constants.auaj(-1308307832), Constants.auaj(-1308309123), Constants.auaj(-1308327551), Constants.auaj(-1308327551),
			Constants.auaj(-1308309150), Constants.auaj(-1308309161), Constants.auaj(-1308309156), Constants.auaj(-1308309199),
			Constants.auaj(-1308309210), Constants.auaj(-1308309205), Constants.auaj(-1308309205), Constants.auaj(-1308309044),
			Constants.auaj(-1308309087), Constants.auaj(-1308309098), Constants.auaj(-1308309093), Constants.auaj(-1308309093),
			Constants.auaj(-1308309677), Constants.auaj(-1308309420), Constants.auaj(-1308309677), Constants.auaj(-1308309677),
			Constants.auaj(-1308309455), Constants.auaj(-1308309455), Constants.auaj(-1308309290), Constants.auaj(-1308309309),
			Constants.auaj(-1308309304), Constants.auaj(-1308309315), Constants.auaj(-1308309315), Constants.auaj(-1308303526),
			Constants.auaj(-1308309455), Constants.auaj(-1308309455), Constants.auaj(-1308308618), Constants.auaj(-1308308613),
			Constants.auaj(-1308308640), Constants.auaj(-1308308640), Constants.auaj(-1308308679), Constants.auaj(-1308308679),
			Constants.auaj(-1308308706), Constants.auaj(-1308308706), Constants.auaj(-1308309455), Constants.auaj(-1308309455),
			Constants.auaj(-1308303446), Constants.auaj(-1308303446), "", Constants.auaj(-1308308493),
			Constants.auaj(-1308308576), Constants.auaj(-1308308587), Constants.auaj(-1308308582), Constants.auaj(-1308327551),
			Constants.auaj(-1308308593), Constants.auaj(-1308308876), Constants.auaj(-1308308871), Constants.auaj(-1308308882),
			Constants.auaj(-1308308909), Constants.auaj(-1308327551), Constants.auaj(-1308327551), Constants.auaj(-1308308976),
			Constants.auaj(-1308308747), Constants.auaj(-1308308742), Constants.auaj(-1308309205), Constants.auaj(-1308309205),
			Constants.auaj(-1308327551), Constants.auaj(-1308308753), Constants.auaj(-1308327551), Constants.auaj(-1308327551),
			Constants.auaj(-1308308844), Constants.auaj(-1308308863), Constants.auaj(-1308281482), Constants.auaj(-1308281477),
			Constants.auaj(-1308281477), Constants.auaj(-1308309677), Constants.auaj(-1308281548), Constants.auaj(-1308281543),
			Constants.auaj(-1308281554), Constants.auaj(-1308281554), Constants.auaj(-1308281369), Constants.auaj(-1308281369),
			Constants.auaj(-1308303526), Constants.auaj(-1308303526), Constants.auaj(-1308309677), Constants.auaj(-1308309677),
			Constants.auaj(-1308309455), Constants.auaj(-1308309455), Constants.auaj(-1308281424), Constants.auaj(-1308327551),
			Constants.auaj(-1308281747), Constants.auaj(-1308281774), Constants.auaj(-1308281785), Constants.auaj(-1308281780),
			Constants.auaj(-1308281807), Constants.auaj(-1308327551), Constants.auaj(-1308281818), Constants.auaj(-1308281813),
			Constants.auaj(-1308281832), Constants.auaj(-1308281843), Constants.auaj(-1308309205), Constants.auaj(-1308309205),
			Constants.auaj(-1308327551), Constants.auaj(-1308281614), Constants.auaj(-1308281625), Constants.auaj(-1308281620),
			Constants.auaj(-1308281620), Constants.auaj(-1308281691), Constants.auaj(-1308281691), Constants.auaj(-1308280962),
			"", Constants.auaj(-1308281045), Constants.auaj(-1308327551), Constants.auaj(-1308281072),
			Constants.auaj(-1308281083), Constants.auaj(-1308281078), Constants.auaj(-1308280833), Constants.auaj(-1308280860),
			Constants.auaj(-1308280855), Constants.auaj(-1308309205), Constants.auaj(-1308309205), Constants.auaj(-1308280866),
			Constants.auaj(-1308280866), Constants.auaj(-1308280937), Constants.auaj(-1308281252), Constants.auaj(-1308327551),
			Constants.auaj(-1308281279), Constants.auaj(-1308281290), Constants.auaj(-1308281285), Constants.auaj(-1308309205),
			Constants.auaj(-1308309205), "", Constants.auaj(-1308281312), Constants.auaj(-1308327551),
			Constants.auaj(-1308281323), Constants.auaj(-1308281318), "", Constants.auaj(-1308327551),
			Constants.auaj(-1308281329), Constants.auaj(-1308281100), Constants.auaj(-1308327551), Constants.auaj(-1308281095),
			Constants.auaj(-1308327551)
		};
		QueryLexer.secondaryEot = vxx.esfn(Constants.auaj(-1308281106));
		QueryLexer.secondaryEof = vxx.esfn(Constants.auaj(-1308282001));
		QueryLexer.secondaryMin = vxx.esfo(Constants.auaj(-1308282028));
		QueryLexer.secondaryMax = vxx.esfo(Constants.auaj(-1308279176));
		QueryLexer.secondaryAccept = vxx.esfn(Constants.auaj(-1308280207));
		QueryLexer.secondarySpecial = vxx.esfn(Constants.auaj(-1308285654));
		// Assigned last; SecondaryTable instances copy this reference as their transition rows.
		QueryLexer.secondaryTransition = vxx.dopc(QueryLexer.operatorNames);
	}

	/// <summary>
	/// After the base call, installs a new LexerState, which drops all brace, bracket, parenthesis
	/// and quote tracking. modeStack and whitespaceCount are left as they are.
	/// </summary>
	public override void __n1b896c7ee6b49be8ae78a9a6()
	{
		base.__n1b896c7ee6b49be8ae78a9a6();
		this.state = new QueryLexer.LexerState();
	}

	/// <summary>
	/// Public entry for one token; wraps NextTokenCore with three extra steps. It counts tokens
	/// with axwv() value 106. At end of input it returns state.dzml() instead when state.zer() is
	/// false. When the token's bngg() value is negative, it discards that token and calls itself
	/// for the next, so a run of such tokens is skipped in one call.
	/// </summary>
	public override eam NextToken()
	{
		eam token = NextTokenCore();
		if (token.axwv() == 106)
			whitespaceCount++;
		// Only at end of input, signalled by prp.cqed: if zer() on the current state is false, the
		// object from dzml() is handed out in place of the end token.
		if (token == prp.cqed && !state.zer())
			return state.dzml();
		// Each token with a negative bngg() adds one level of recursion before a token is
		// returned.
		if (((hwt)token).bngg() < 0)
			token = NextToken();
		return token;
	}

	/// <summary>
	/// Builds the token from what NextTokenCore and the rule left on bxbd: kind bdrh, bdrg, start
	/// offset bdrd and end caox() - 1. The span is inclusive, matching HandleError's
	/// single-character token, which runs from bdrd to bdrd. Example: start 10 with caox() at 13
	/// gives a span of 10 to 12.
	/// </summary>
	public override eam EmitToken()
	{
		tul token = new tul(caow, bxbd.bdrh, bxbd.bdrg, bxbd.bdrd, caox() - 1);
		token.axww(bxbd.bdre);
		token.axwv(bxbd.bdri);
		token.axwx(bxbd.bdrf);
		// A copy rather than the live object, so depth and quote changes made by later rules do
		// not show up in this token.
		token.dgjo(new QueryLexer.LexerState(state));
		zah(token);
		return token;
	}

	/// <summary>
	/// The body is empty, so this override does nothing with the text.
	/// </summary>
	public override void OnStringToken(string text)
	{
	}

	/// <summary>
	/// Recovery dispatcher; with nothing on modeStack the base class handles the error. Otherwise
	/// it pops the top mode, so each failure uses up exactly one mode. Modes 19 and 55 skip ahead
	/// with RecoverUntil. Mode 113 turns an unterminated quoted value into a token in bxbd.bdrc,
	/// which NextTokenCore completes and emits. Any other mode goes to the base.
	/// </summary>
	public override void HandleError(bhs error)
	{
		if (modeStack.Count == 0)
		{
			base.HandleError(error);
			return;
		}
		switch (modeStack.Pop())
		{
			case 19:
			case 55:
				// Stop codes 125 and 59 are the values CloseBrace and ScanSemicolon pass to zah.
				// RecoverUntil ends on one of them only when state.zer() is also true.
				RecoverUntil(rlx.cxlm(125, 59));
				return;
			// Mode 113 comes from ScanQuotedValue. ConsumeAny fails only when acpf(1) is -1, so
			// the two later branches run only at end of input.
			case 113:
				// Input remains: skip one character and emit a kind 65 token, the kind ScanEof
				// uses, with fixed text. Both quote flags are cleared first so the attached state
				// shows no open quote.
				if (ConsumeAny())
				{
					state.inDoubleQuote = false;
					state.inSingleQuote = false;
					bxbd.bdrc = new tul(65, state);
					bxbd.bdrc.axwv(Constants.auaj(-1308285689));
					return;
				}
				// End of input inside braces: emit only the first character of the failed value as
				// a kind 13 token, the kind ScanQuotedName uses. acph then moves the input to just
				// after that character, so the rest is lexed again as ordinary tokens. Example: a
				// value starting at offset 40 yields a token for offset 40 alone, and lexing
				// resumes at 41.
				if (state.braceDepth != 0)
				{
					state.inDoubleQuote = false;
					state.inSingleQuote = false;
					bxbd.bdrc = new tul(13, state, bxbd.bdrd, bxbd.bdrd);
					bxbd.bdrc.axwv(caow.awtf(bxbd.bdrd, bxbd.bdrd));
					((aeq)caow).acph(bxbd.bdrd + 1);
					return;
				}
				// End of input outside braces: the open quote picks the closing character, double
				// when inDoubleQuote is set and single otherwise. It must be read before the flags
				// are cleared on the next lines.
				char quote = state.inDoubleQuote ? '"' : '\'';
				state.inDoubleQuote = false;
				state.inSingleQuote = false;
				// All text consumed from bdrd to caox() - 1 becomes a kind 113 token with that
				// quote appended. A value opened with a double quote and cut off by the end of
				// input therefore ends with a double quote in its text.
				bxbd.bdrc = new tul(113, state, bxbd.bdrd, caox() - 1);
				bxbd.bdrc.axwv(caow.awtf(bxbd.bdrd, caox() - 1) + quote);
				return;
			default:
				base.HandleError(error);
				return;
		}
	}

	/// <summary>
	/// Produces one token per pass of the loop. Each pass clears the per-token fields, records the
	/// start offset and the awtg and awtf values, returns prp.cqed at end of input and runs
	/// ExpectError. A rule that left no token gets one from EmitToken; the prp.cqef marker restarts
	/// the loop. On a bhs failure the error goes to zaf, lut errors to HandleError, and any
	/// recovery token is emitted; without one the loop retries from the current position.
	/// </summary>
	private eam NextTokenCore()
	{
		while (true)
		{
			// Must be cleared every pass: a null bdrc after ExpectError is how the method knows to
			// call EmitToken, and a non-null one after a failure means HandleError produced a
			// recovery token.
			bxbd.bdrc = null;
			// Only bdrg is reset here. bdrh is left to the chosen rule, and every rule ExpectError
			// dispatches to assigns it after its sub-rules have run.
			bxbd.bdrg = 0;
			// Start offset of the coming token; EmitToken and the recovery branches of HandleError
			// measure spans and text from it.
			bxbd.bdrd = ((aeq)caow).acpg();
			bxbd.bdrf = caow.awtg();
			bxbd.bdre = caow.awtf();
			bxbd.bdri = null;
			// A value of -1 from acpf(1) marks end of input; this is checked before ExpectError so
			// no rule runs on an empty remainder.
			if (((aeq)caow).acpf(1) == -1)
				return prp.cqed;
			try
			{
				// Runs the one rule chosen by the secondary table; on failure the rule throws out
				// of this call.
				ExpectError();
				if (bxbd.bdrc == null)
					EmitToken();
				else if (bxbd.bdrc == prp.cqef)
					continue;
				// The token set by EmitToken, or by the rule itself, is returned.
				return bxbd.bdrc;
			}
			catch (bhs error)
			{
				// zaf receives every bhs failure, whatever its subtype, before any recovery is
				// tried.
				zaf(error);
				// Only lut failures reach HandleError here; rules that throw spg have already
				// called HandleError before throwing.
				if (error is lut)
					HandleError(error);
				// HandleError left a recovery token: its remaining fields are filled in from the
				// values saved at the start of this pass, and it is emitted and returned.
				if (bxbd.bdrc != null)
				{
					bxbd.bdrc.axwy(0);
					((hwt)bxbd.bdrc).bngg(caow);
					bxbd.bdrc.axww(bxbd.bdre);
					bxbd.bdrc.axwx(bxbd.bdrf);
					zah(bxbd.bdrc);
					return bxbd.bdrc;
				}
			}
		}
	}

	/// <summary>
	/// Skips input until the character just passed is in stopSet while state.zer() is true. Quote
	/// flags and brace and parenthesis depth are updated for each character so zer() sees them. The
	/// test is at the bottom of the loop, so at least one character is consumed unless input has
	/// already ended. At -1 it returns without consuming.
	/// </summary>
	private void RecoverUntil(rlx stopSet)
	{
		int c;
		do
		{
			c = ((aeq)caow).acpf(1);
			// A quote toggles only when the other kind is not open, so an apostrophe inside double
			// quotes is treated as ordinary text.
			if (c == '\'' && !state.inDoubleQuote)
				state.inSingleQuote = !state.inSingleQuote;
			else if (c == '"' && !state.inSingleQuote)
				state.inDoubleQuote = !state.inDoubleQuote;
			else if (c == '(')
				state.parenDepth++;
			else if (c == ')' && state.parenDepth > 0)
				state.parenDepth--;
			else if (c == '{')
				state.braceDepth++;
			else if (c == '}' && state.braceDepth > 0)
				state.braceDepth--;
			else if (c == '\n')
			{
				// A line break closes whichever quote is open, checking double first, so an
				// unterminated quote does not stay open past the end of its line.
				if (state.inDoubleQuote)
					state.inDoubleQuote = false;
				else if (state.inSingleQuote)
					state.inSingleQuote = false;
			}
			else if (c == -1)
				return;
			((aeq)caow).acpf();
		}
		while (!state.zer() || !stopSet.cxln(c));
	}

	/// <summary>
	/// Consumes one character if any remains and reports whether it did; false means end of input.
	/// </summary>
	private bool ConsumeAny()
	{
		if (((aeq)caow).acpf(1) == -1)
			return false;
		((aeq)caow).acpf();
		return true;
	}

	/// <summary>
	/// Returns a fixed name read from the constant table.
	/// </summary>
	public override string GetDialectName()
	{
		return Constants.auaj(-1308285454);
	}

	/// <summary>
	/// Matches code 124 and sets kind 131.
	/// </summary>
	public void ScanStartToken()
	{
		zah(124);
		bxbd.bdrh = 131;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Matches the letters T then O through their ScanKeyword helpers, which accept either case or
	/// an escaped form; sets kind 119.
	/// </summary>
	public void ScanTokenBodyAlt()
	{
		ScanKeywordT();
		ScanKeywordO();
		bxbd.bdrh = 119;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Matches F, R, O, M through the letter helpers, then sets kind 45.
	/// </summary>
	public void ScanTokenBody()
	{
		ScanKeywordF();
		ScanKeywordR();
		ScanKeywordO();
		ScanKeywordM();
		bxbd.bdrh = 45;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Despite its name, matches an identifier: an optional leading '-' then ScanIdentifierTail.
	/// Example: '-abc' and 'x1' pass, but '5' fails in ScanNameStart. Sets kind 53;
	/// ScanKeywordOpen, ScanKeywordClose and ScanFunctionCall reuse it for their name part.
	/// </summary>
	public void ScanNumericLiteral()
	{
		if (((aeq)caow).acpf(1) == '-')
			((aeq)caow).acpf();
		ScanIdentifierTail();
		bxbd.bdrh = 53;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Matches '-' (via ScanMinus), one or more ASCII letters, another '-', then any whitespace.
	/// Example: '-ab- ' consumes all five characters. ScanMinus and SkipWhitespace set their own
	/// kinds along the way; the final assignment of 126 overrides them.
	/// </summary>
	public void ScanIdentifier()
	{
		ScanMinus();
		int count = 0;
		for (int c = ((aeq)caow).acpf(1); c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z'; c = ((aeq)caow).acpf(1))
		{
			((aeq)caow).acpf();
			count++;
		}
		// At least one letter is required; otherwise evd with 2 is thrown.
		if (count < 1)
			throw new evd(2, (aeq)caow);
		ScanMinus();
		// The loop is entered only on a whitespace character, and SkipWhitespace then eats the
		// whole run. This pattern therefore never triggers SkipWhitespace's empty-run error.
		for (int c = ((aeq)caow).acpf(1); c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32; c = ((aeq)caow).acpf(1))
			SkipWhitespace();
		bxbd.bdrh = 126;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Matches a literal, optional whitespace, a quoted string, optional whitespace and code 59 via
	/// ScanSemicolon, then sets kind 19.
	/// </summary>
	public void ScanBlockComment()
	{
		zeg(Constants.auaj(-1308285467));
		for (int c = ((aeq)caow).acpf(1); c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32; c = ((aeq)caow).acpf(1))
			SkipWhitespace();
		ScanStringLiteral();
		for (int c = ((aeq)caow).acpf(1); c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32; c = ((aeq)caow).acpf(1))
			SkipWhitespace();
		ScanSemicolon();
		bxbd.bdrh = 19;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Requires '@', then uses up to three characters of lookahead to pick one of four literals:
	/// 'k' in second place, or '-' followed by 'w', 'm' or 'o'. Any other shape throws lut with
	/// decision 6 and alternative 0, 1 or 3, marking which check failed. Sets kind 66.
	/// </summary>
	public void ScanKeyframesRule()
	{
		if (((aeq)caow).acpf(1) != '@')
			throw new lut("", 6, 0, (aeq)caow);
		int second = ((aeq)caow).acpf(2);
		if (second == 'k')
		{
			zeg(Constants.auaj(-1308285482));
		}
		else if (second == '-')
		{
			int third = ((aeq)caow).acpf(3);
			if (third == 'w')
				zeg(Constants.auaj(-1308285499));
			else if (third == 'm')
				zeg(Constants.auaj(-1308285508));
			else if (third == 'o')
				zeg(Constants.auaj(-1308285546));
			else
				throw new lut("", 6, 3, (aeq)caow);
		}
		else
		{
			throw new lut("", 6, 1, (aeq)caow);
		}
		bxbd.bdrh = 66;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Matches one literal through zeg and sets kind 75. ScanDotOperator, ScanKeywordPlus,
	/// ScanPipeOperator, ScanTildeOperator, ScanAtOperator and the two slash operators share this
	/// one-literal shape.
	/// </summary>
	public void ScanAssignOperator()
	{
		zeg(Constants.auaj(-1308285566));
		bxbd.bdrh = 75;
		bxbd.bdrg = 0;
	}

	public void ScanDotOperator()
	{
		zeg(Constants.auaj(-1308285835));
		bxbd.bdrh = 55;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Matches N, O, T in either case, then any whitespace, and sets kind 85. Unlike the
	/// ScanKeyword letter helpers, escaped letters are not accepted. A mismatch builds an spg,
	/// reports it to HandleError and throws it.
	/// </summary>
	public void ScanKeywordNot()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'N' || c == 'n') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		c = ((aeq)caow).acpf(1);
		if (c == 'O' || c == 'o') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		c = ((aeq)caow).acpf(1);
		if (c == 'T' || c == 't') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		for (c = ((aeq)caow).acpf(1); c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32; c = ((aeq)caow).acpf(1))
			SkipWhitespace();
		bxbd.bdrh = 85;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Same shape as ScanKeywordNot for A, N, D; sets kind 6.
	/// </summary>
	public void ScanKeywordAnd()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'A' || c == 'a') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		c = ((aeq)caow).acpf(1);
		if (c == 'N' || c == 'n') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		c = ((aeq)caow).acpf(1);
		if (c == 'D' || c == 'd') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		for (c = ((aeq)caow).acpf(1); c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32; c = ((aeq)caow).acpf(1))
			SkipWhitespace();
		bxbd.bdrh = 6;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Same shape for O, N, L, Y; sets kind 90.
	/// </summary>
	public void ScanKeywordOnly()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'O' || c == 'o') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		c = ((aeq)caow).acpf(1);
		if (c == 'N' || c == 'n') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		c = ((aeq)caow).acpf(1);
		if (c == 'L' || c == 'l') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		c = ((aeq)caow).acpf(1);
		if (c == 'Y' || c == 'y') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		for (c = ((aeq)caow).acpf(1); c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32; c = ((aeq)caow).acpf(1))
			SkipWhitespace();
		bxbd.bdrh = 90;
		bxbd.bdrg = 0;
	}

	public void ScanKeywordPlus()
	{
		zeg(Constants.auaj(-1308332996));
		bxbd.bdrh = 92;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// The primary table predicts which of sixteen literals follows. Any other result matches
	/// nothing here, yet kind 74 is still set.
	/// </summary>
	public void ScanKeywordSymbol()
	{
		switch (primaryTableHolder.dopc((aeq)caow))
		{
			case 1: zeg(Constants.auaj(-1308329835)); break;
			case 2: zeg(Constants.auaj(-1308329842)); break;
			case 3: zeg(Constants.auaj(-1308329090)); break;
			case 4: zeg(Constants.auaj(-1308329108)); break;
			case 5: zeg(Constants.auaj(-1308329125)); break;
			case 6: zeg(Constants.auaj(-1308329165)); break;
			case 7: zeg(Constants.auaj(-1308329175)); break;
			case 8: zeg(Constants.auaj(-1308329210)); break;
			case 9: zeg(Constants.auaj(-1308328975)); break;
			case 10: zeg(Constants.auaj(-1308328979)); break;
			case 11: zeg(Constants.auaj(-1308329022)); break;
			case 12: zeg(Constants.auaj(-1308329038)); break;
			case 13: zeg(Constants.auaj(-1308329041)); break;
			case 14: zeg(Constants.auaj(-1308329060)); break;
			case 15: zeg(Constants.auaj(-1308329077)); break;
			case 16: zeg(Constants.auaj(-1308329369)); break;
		}
		bxbd.bdrh = 74;
		bxbd.bdrg = 0;
	}

	public void ScanPipeOperator()
	{
		zeg(Constants.auaj(-1308285849));
		bxbd.bdrh = 127;
		bxbd.bdrg = 0;
	}

	public void ScanTildeOperator()
	{
		zeg(Constants.auaj(-1308285865));
		bxbd.bdrh = 44;
		bxbd.bdrg = 0;
	}

	public void ScanAtOperator()
	{
		zeg(Constants.auaj(-1308332694));
		bxbd.bdrh = 27;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Matches code 64, the value ScanKeyframesRule requires as '@'. It is followed by the nine
	/// letters N A M E S P A C E, each through its letter helper so escapes are allowed; sets kind
	/// 82.
	/// </summary>
	public void ScanKeywordBlock()
	{
		zah(64);
		ScanKeywordN();
		ScanKeywordA();
		ScanKeywordM();
		ScanKeywordE();
		ScanKeywordS();
		ScanKeywordP();
		ScanKeywordA();
		ScanKeywordC();
		ScanKeywordE();
		bxbd.bdrh = 82;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Code 64 followed by an identifier from ScanNumericLiteral; kind 10.
	/// </summary>
	public void ScanKeywordOpen()
	{
		zah(64);
		ScanNumericLiteral();
		bxbd.bdrh = 10;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Code 46 followed by an identifier from ScanNumericLiteral; kind 22.
	/// </summary>
	public void ScanKeywordClose()
	{
		zah(46);
		ScanNumericLiteral();
		bxbd.bdrh = 22;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Wraps ScanStringLiteral in mode 113 so a failure inside it reaches HandleError's
	/// quoted-value recovery. On success it pops the mode and clears both quote flags, which
	/// ScanStringLiteral leaves toggled. On failure the exception skips this pop, and HandleError
	/// pops the mode instead.
	/// </summary>
	public void ScanQuotedValue()
	{
		modeStack.Push(113);
		ScanStringLiteral();
		bxbd.bdrh = 113;
		bxbd.bdrg = 0;
		modeStack.Pop();
		state.inSingleQuote = false;
		state.inDoubleQuote = false;
	}

	/// <summary>
	/// Code 35 (via ScanHashOperator) followed by one or more name characters; kind 50.
	/// </summary>
	public void ScanColonOperator()
	{
		ScanHashOperator();
		ScanIdentifierParts();
		bxbd.bdrh = 50;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Matches an optional '-', optional digits and a required 'n' or 'N'. If whitespace or a sign
	/// follows, it needs optional whitespace, a sign, optional whitespace and digits. Example: '-2n
	/// + 3' takes every character; '3n' stops after 'n'. 'n x' fails at 'x' because a sign is
	/// required once whitespace follows. Sets kind 58.
	/// </summary>
	public void ScanExponent()
	{
		if (((aeq)caow).acpf(1) == '-')
			((aeq)caow).acpf();
		int c = ((aeq)caow).acpf(1);
		if (c >= '0' && c <= '9')
			ScanDigits();
		c = ((aeq)caow).acpf(1);
		if (c == 'N' || c == 'n') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		c = ((aeq)caow).acpf(1);
		if (c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32 || c == '+' || c == '-')
		{
			for (c = ((aeq)caow).acpf(1); c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32; c = ((aeq)caow).acpf(1))
				SkipWhitespace();
			c = ((aeq)caow).acpf(1);
			if (c == '+' || c == '-') ((aeq)caow).acpf();
			else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
			for (c = ((aeq)caow).acpf(1); c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32; c = ((aeq)caow).acpf(1))
				SkipWhitespace();
			ScanDigits();
		}
		bxbd.bdrh = 58;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Optional '+' or '-', then a number from ScanNumberPart; sets kind 87.
	/// </summary>
	public void ScanPlusMinusNumber()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == '+' || c == '-')
			((aeq)caow).acpf();
		ScanNumberPart();
		bxbd.bdrh = 87;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Like ScanPlusMinusNumber, then code 37, the value ScanPercent matches; sets kind 95.
	/// </summary>
	public void ScanPlusMinusDigits()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == '+' || c == '-')
			((aeq)caow).acpf();
		ScanNumberPart();
		zah(37);
		bxbd.bdrh = 95;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Signed number followed by an identifier. Example: '-1.5abc' takes '-', then '1.5' through
	/// ScanNumberPart, then 'abc'. Sets kind 33.
	/// </summary>
	public void ScanPlusMinusFraction()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == '+' || c == '-')
			((aeq)caow).acpf();
		ScanNumberPart();
		ScanIdentifierTail();
		bxbd.bdrh = 33;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Matches the letters U, R, L, code 40 and optional whitespace. Then comes either a quoted
	/// string or a run of unquoted characters, optional whitespace and code 41. Sets kind 122.
	/// </summary>
	public void ScanSubstitution()
	{
		ScanKeywordU();
		ScanKeywordR();
		ScanKeywordL();
		zah(40);
		RequireWhitespace();
		int c = ((aeq)caow).acpf(1);
		// Quotes are tested first. The wider fallback test admits code 41 while ScanUrlChars stops
		// at it, so code 40 directly followed by code 41 passes with an empty body.
		if (c == '"' || c == '\'')
			ScanStringLiteral();
		else if (c >= 9 && c <= 10 || c >= 12 && c <= 13 || c >= 32 && c <= 33 || c >= 35 && c <= 38 || c >= 41 && c <= 126 || c >= 128 && c <= 55295 || c >= 57344 && c <= 65533)
			ScanUrlChars();
		else
			throw new lut("", 19, 0, (aeq)caow);
		// RequireWhitespace accepts zero characters, so whitespace on either side of the body is
		// optional.
		RequireWhitespace();
		zah(41);
		bxbd.bdrh = 122;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Matches a literal, then four characters that are hex digits or '?', then optionally exactly
	/// two more. An optional '-' and a range end follow, with the same four-or-six rule but no '?'.
	/// Example: '00A?' takes four and '01F60?' takes six. Five such characters fail, because a
	/// fifth one demands a sixth. Sets kind 121.
	/// </summary>
	public void ScanHexEscape()
	{
		zeg(Constants.auaj(-1308285882));
		int c;
		for (int i = 0; i < 4; i++)
		{
			c = ((aeq)caow).acpf(1);
			if (c >= '0' && c <= '9' || c == '?' || c >= 'A' && c <= 'F' || c >= 'a' && c <= 'f') ((aeq)caow).acpf();
			else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		}
		c = ((aeq)caow).acpf(1);
		if (c >= '0' && c <= '9' || c == '?' || c >= 'A' && c <= 'F' || c >= 'a' && c <= 'f')
		{
			((aeq)caow).acpf();
			c = ((aeq)caow).acpf(1);
			if (c >= '0' && c <= '9' || c == '?' || c >= 'A' && c <= 'F' || c >= 'a' && c <= 'f') ((aeq)caow).acpf();
			else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		}
		// The range part is entered only when '-' comes next; otherwise the rule ends after the
		// first value.
		if (((aeq)caow).acpf(1) == '-')
		{
			zah(45);
			for (int i = 0; i < 4; i++)
			{
				c = ((aeq)caow).acpf(1);
				if (c >= '0' && c <= '9' || c >= 'A' && c <= 'F' || c >= 'a' && c <= 'f') ((aeq)caow).acpf();
				else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
			}
			c = ((aeq)caow).acpf(1);
			if (c >= '0' && c <= '9' || c >= 'A' && c <= 'F' || c >= 'a' && c <= 'f')
			{
				((aeq)caow).acpf();
				c = ((aeq)caow).acpf(1);
				if (c >= '0' && c <= '9' || c >= 'A' && c <= 'F' || c >= 'a' && c <= 'f') ((aeq)caow).acpf();
				else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
			}
		}
		bxbd.bdrh = 121;
		bxbd.bdrg = 0;
	}

	public void ScanSlashOperator()
	{
		zeg(Constants.auaj(-1308285875));
		bxbd.bdrh = 17;
		bxbd.bdrg = 0;
	}

	public void ScanBackslashOperator()
	{
		zeg(Constants.auaj(-1308285902));
		bxbd.bdrh = 16;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Punctuation rules from here through ScanLess each match a single code with zah and set their
	/// own kind, without touching LexerState.
	/// </summary>
	public void ScanSemicolon()
	{
		zah(59);
		bxbd.bdrh = 108;
		bxbd.bdrg = 0;
	}

	public void ScanColon()
	{
		zah(58);
		bxbd.bdrh = 23;
		bxbd.bdrg = 0;
	}

	public void ScanComma()
	{
		zah(44);
		bxbd.bdrh = 24;
		bxbd.bdrg = 0;
	}

	public void ScanQuestion()
	{
		zah(63);
		bxbd.bdrh = 99;
		bxbd.bdrg = 0;
	}

	public void ScanPercent()
	{
		zah(37);
		bxbd.bdrh = 94;
		bxbd.bdrg = 0;
	}

	public void ScanEquals()
	{
		zah(61);
		bxbd.bdrh = 37;
		bxbd.bdrg = 0;
	}

	public void ScanSlash()
	{
		zah(47);
		bxbd.bdrh = 111;
		bxbd.bdrg = 0;
	}

	public void ScanGreater()
	{
		zah(62);
		bxbd.bdrh = 48;
		bxbd.bdrg = 0;
	}

	public void ScanLess()
	{
		zah(60);
		bxbd.bdrh = 70;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Matches code 123 and raises braceDepth; ScanQuotedName and HandleError branch on this depth
	/// being non-zero.
	/// </summary>
	public void OpenBrace()
	{
		zah(123);
		state.braceDepth++;
		bxbd.bdrh = 69;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Matches code 125. braceDepth never drops below zero here: a brace closed at depth zero sets
	/// braceClosed instead, and any close at positive depth clears it.
	/// </summary>
	public void CloseBrace()
	{
		zah(125);
		if (state.braceDepth > 0)
		{
			state.braceDepth--;
			state.braceClosed = false;
		}
		else
		{
			state.braceClosed = true;
		}
		bxbd.bdrh = 103;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Toggles rather than sets inSingleQuote, so the opening and closing quotes of a string cancel
	/// out; ScanStringLiteral relies on this pairing.
	/// </summary>
	public void ScanSingleQuote()
	{
		zah(39);
		state.inSingleQuote = !state.inSingleQuote;
		bxbd.bdrh = 7;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Same toggling for double quotes.
	/// </summary>
	public void ScanDoubleQuote()
	{
		zah(34);
		state.inDoubleQuote = !state.inDoubleQuote;
		bxbd.bdrh = 100;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Raises parenDepth; CloseParen lowers it, but never below zero.
	/// </summary>
	public void OpenParen()
	{
		zah(40);
		state.parenDepth++;
		bxbd.bdrh = 72;
		bxbd.bdrg = 0;
	}

	public void CloseParen()
	{
		zah(41);
		if (state.parenDepth > 0)
			state.parenDepth--;
		bxbd.bdrh = 104;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Raises bracketDepth; CloseBracket lowers it, but never below zero.
	/// </summary>
	public void OpenBracket()
	{
		zah(91);
		state.bracketDepth++;
		bxbd.bdrh = 68;
		bxbd.bdrg = 0;
	}

	public void CloseBracket()
	{
		zah(93);
		if (state.bracketDepth > 0)
			state.bracketDepth--;
		bxbd.bdrh = 102;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// ScanBang, ScanTilde, ScanMinus, ScanPlus and ScanStar each match one code. ScanMinus is also
	/// called inside ScanIdentifier, whose final kind replaces its 77.
	/// </summary>
	public void ScanBang()
	{
		zah(33);
		bxbd.bdrh = 40;
		bxbd.bdrg = 0;
	}

	public void ScanTilde()
	{
		zah(126);
		bxbd.bdrh = 118;
		bxbd.bdrg = 0;
	}

	public void ScanMinus()
	{
		zah(45);
		bxbd.bdrh = 77;
		bxbd.bdrg = 0;
	}

	public void ScanPlus()
	{
		zah(43);
		bxbd.bdrh = 96;
		bxbd.bdrg = 0;
	}

	public void ScanStar()
	{
		zah(42);
		bxbd.bdrh = 8;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Consumes one or more characters with codes 9, 10, 12, 13 or 32 and sets kind 106, the value
	/// NextToken counts in whitespaceCount. An empty run throws evd with 23.
	/// </summary>
	public void SkipWhitespace()
	{
		int count = 0;
		for (int c = ((aeq)caow).acpf(1); c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32; c = ((aeq)caow).acpf(1))
		{
			((aeq)caow).acpf();
			count++;
		}
		if (count < 1)
			throw new evd(23, (aeq)caow);
		bxbd.bdrh = 106;
		bxbd.bdrg = 0;
	}

	public void ScanBlockCommentBody()
	{
		zeg(Constants.auaj(-1308285896));
		while (true)
		{
			int c = ((aeq)caow).acpf(1);
			bool more;
			if (c == '*')
			{
				int next = ((aeq)caow).acpf(2);
				// A '*' continues the loop only when the next character is real input and not '/'.
				// The 0 to 65535 test excludes -1, the end-of-input value.
				more = next != '/' && next >= 0 && next <= 65535;
			}
			else
			{
				more = c >= 0 && c <= 65535;
			}
			if (!more)
				break;
			__nf3c77f4c56c2eff14ab27915();
		}
		zeg(Constants.auaj(-1308285905));
		bxbd.bdrh = 25;
		bxbd.bdrg = 99;
	}

	/// <summary>
	/// Matches an opening literal, every character up to a line feed or carriage return, then
	/// exactly one of those. For a carriage return plus line feed only the carriage return is
	/// taken; the line feed is lexed later as whitespace. Ending the input without a line break
	/// fails with spg. Kind 110, bdrg 99.
	/// </summary>
	public void ScanLineCommentBody()
	{
		zeg(Constants.auaj(-1308285930));
		for (int c = ((aeq)caow).acpf(1); c != '\n' && c != '\r' && c >= 0 && c <= 65535; c = ((aeq)caow).acpf(1))
			__nf3c77f4c56c2eff14ab27915();
		int end = ((aeq)caow).acpf(1);
		if (end == '\n' || end == '\r') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
		bxbd.bdrh = 110;
		bxbd.bdrg = 99;
	}

	/// <summary>
	/// This rule and those down to ScanAmpersand each match one literal through zeg and set their
	/// own kind.
	/// </summary>
	public void ScanDollar()
	{
		zeg(Constants.auaj(-1308285923));
		bxbd.bdrh = 42;
		bxbd.bdrg = 0;
	}

	public void ScanAt()
	{
		zeg(Constants.auaj(-1308285941));
		bxbd.bdrh = 71;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// An identifier followed by code 40. Unlike OpenParen, parenDepth is not raised here. Kind 46.
	/// </summary>
	public void ScanFunctionCall()
	{
		ScanNumericLiteral();
		zah(40);
		bxbd.bdrh = 46;
		bxbd.bdrg = 0;
	}

	public void ScanHash()
	{
		zeg(Constants.auaj(-1308285724));
		bxbd.bdrh = 57;
		bxbd.bdrg = 0;
	}

	public void ScanCaret()
	{
		zeg(Constants.auaj(-1308285717));
		bxbd.bdrh = 30;
		bxbd.bdrg = 0;
	}

	public void ScanBacktick()
	{
		zeg(Constants.auaj(-1308285742));
		bxbd.bdrh = 112;
		bxbd.bdrg = 0;
	}

	public void ScanPipe()
	{
		zeg(Constants.auaj(-1308285735));
		bxbd.bdrh = 36;
		bxbd.bdrg = 0;
	}

	public void ScanAmpersand()
	{
		zeg(Constants.auaj(-1308285760));
		bxbd.bdrh = 26;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// Consumes any single character through __nf3c77f4c56c2eff14ab27915 and sets kind 65, the kind
	/// HandleError uses when it skips one character of an unterminated quoted value.
	/// </summary>
	public void ScanEof()
	{
		__nf3c77f4c56c2eff14ab27915();
		bxbd.bdrh = 65;
		bxbd.bdrg = 0;
	}

	/// <summary>
	/// One name-start character, then any number of name characters. Example: '_a1-b' takes '_' as
	/// the start and 'a1-b' as the tail. Digits and '-' may follow but cannot begin.
	/// </summary>
	public void ScanIdentifierTail()
	{
		ScanNameStart();
		for (int c = ((aeq)caow).acpf(1); c == '-' || c >= '0' && c <= '9' || c >= 'A' && c <= 'Z' || c == '\\' || c == '_' || c >= 'a' && c <= 'z' || c >= 128 && c <= 55295 || c >= 57344 && c <= 65533; c = ((aeq)caow).acpf(1))
			ScanNameChar();
	}

	/// <summary>
	/// Accepts the same characters as ScanIdentifierTail's tail loop, with no separate start rule.
	/// At least one is required (evd with 27 otherwise), so '9a' passes here though
	/// ScanIdentifierTail would reject it.
	/// </summary>
	public void ScanIdentifierParts()
	{
		int count = 0;
		for (int c = ((aeq)caow).acpf(1); c == '-' || c >= '0' && c <= '9' || c >= 'A' && c <= 'Z' || c == '\\' || c == '_' || c >= 'a' && c <= 'z' || c >= 128 && c <= 55295 || c >= 57344 && c <= 65533; c = ((aeq)caow).acpf(1))
		{
			ScanNameChar();
			count++;
		}
		if (count < 1)
			throw new evd(27, (aeq)caow);
	}

	/// <summary>
	/// Chooses by lookahead. Letters and '_' go to zah with a code or range, and non-ASCII
	/// characters outside the surrogate block to ScanNonAsciiChar. A backslash goes to
	/// ScanEscapeSequence. Anything else, including digits and '-', throws lut with decision 28.
	/// </summary>
	public void ScanNameStart()
	{
		int c = ((aeq)caow).acpf(1);
		if (c >= 'a' && c <= 'z')
			zah(97, 122);
		else if (c >= 'A' && c <= 'Z')
			zah(65, 90);
		else if (c == '_')
			zah(95);
		else if (c >= 128 && c <= 55295 || c >= 57344 && c <= 65533)
			ScanNonAsciiChar();
		else if (c == '\\')
			ScanEscapeSequence();
		else
			throw new lut("", 28, 0, (aeq)caow);
	}

	/// <summary>
	/// Consumes one character in 128 to 55295 or 57344 to 65533, which leaves out the surrogate
	/// block and the two highest values.
	/// </summary>
	public void ScanNonAsciiChar()
	{
		int c = ((aeq)caow).acpf(1);
		if (c >= 128 && c <= 55295 || c >= 57344 && c <= 65533) ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
	}

	/// <summary>
	/// Consumes one hex digit of either case, otherwise spg through HandleError.
	/// </summary>
	public void ScanHexDigit()
	{
		int c = ((aeq)caow).acpf(1);
		if (c >= '0' && c <= '9' || c >= 'A' && c <= 'F' || c >= 'a' && c <= 'f') ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
	}

	/// <summary>
	/// After the backslash, a hex digit starts a run of one to six hex digits, optionally ended by
	/// one line ending or one space, consumed as part of the escape. Other printable or non-ASCII
	/// characters are taken literally; the two character sets never overlap. Control characters
	/// throw lut with decision 35. Example: backslash, '4', '1', space consumes four characters.
	/// </summary>
	public void ScanEscapeSequence()
	{
		zah(92);
		int c = ((aeq)caow).acpf(1);
		if (c >= '0' && c <= '9' || c >= 'A' && c <= 'F' || c >= 'a' && c <= 'f')
		{
			ScanHexDigit();
			// At most five more, six hex digits in total; a seventh digit is left for whatever
			// matches next.
			for (int i = 0; i < 5; i++)
			{
				c = ((aeq)caow).acpf(1);
				if (!(c >= '0' && c <= '9' || c >= 'A' && c <= 'F' || c >= 'a' && c <= 'f'))
					break;
				ScanHexDigit();
			}
			c = ((aeq)caow).acpf(1);
			if (c == '\n' || c == '\f' || c == '\r')
				ScanLineEnding();
			else if (c == ' ')
				zah(32);
		}
		else if (c >= 32 && c <= 47 || c >= 58 && c <= 64 || c >= 71 && c <= 96 || c >= 103 && c <= 126 || c >= 128 && c <= 55295 || c >= 57344 && c <= 65533)
		{
			((aeq)caow).acpf();
		}
		else
		{
			throw new lut("", 35, 0, (aeq)caow);
		}
	}

	/// <summary>
	/// Like ScanNameStart, but digits and '-' are accepted too; anything else throws lut with
	/// decision 36.
	/// </summary>
	public void ScanNameChar()
	{
		int c = ((aeq)caow).acpf(1);
		if (c >= 'a' && c <= 'z')
			zah(97, 122);
		else if (c >= 'A' && c <= 'Z')
			zah(65, 90);
		else if (c >= '0' && c <= '9')
			zah(48, 57);
		else if (c == '-')
			zah(45);
		else if (c == '_')
			zah(95);
		else if (c >= 128 && c <= 55295 || c >= 57344 && c <= 65533)
			ScanNonAsciiChar();
		else if (c == '\\')
			ScanEscapeSequence();
		else
			throw new lut("", 36, 0, (aeq)caow);
	}

	/// <summary>
	/// One or more ASCII digits, otherwise evd with 37.
	/// </summary>
	public void ScanDigits()
	{
		int count = 0;
		for (int c = ((aeq)caow).acpf(1); c >= '0' && c <= '9'; c = ((aeq)caow).acpf(1))
		{
			((aeq)caow).acpf();
			count++;
		}
		if (count < 1)
			throw new evd(37, (aeq)caow);
	}

	/// <summary>
	/// The tertiary table predicts the shape. Alternative 1 is one or more digits (evd 38 if none).
	/// Alternative 2 is optional digits, code 46, then one or more digits (evd 40 if none); '.5'
	/// and '12.50' fit it. In alternative 2 the counter counts only the digits after code 46. Any
	/// other result consumes nothing.
	/// </summary>
	public void ScanNumberPart()
	{
		int count = 0;
		switch (tertiaryTableHolder.dopc((aeq)caow))
		{
			case 1:
				for (int c = ((aeq)caow).acpf(1); c >= '0' && c <= '9'; c = ((aeq)caow).acpf(1))
				{
					((aeq)caow).acpf();
					count++;
				}
				if (count < 1)
					throw new evd(38, (aeq)caow);
				break;
			case 2:
				for (int c = ((aeq)caow).acpf(1); c >= '0' && c <= '9'; c = ((aeq)caow).acpf(1))
					((aeq)caow).acpf();
				zah(46);
				for (int c = ((aeq)caow).acpf(1); c >= '0' && c <= '9'; c = ((aeq)caow).acpf(1))
				{
					((aeq)caow).acpf();
					count++;
				}
				if (count < 1)
					throw new evd(40, (aeq)caow);
				break;
		}
	}

	/// <summary>
	/// Matches a string opened by either quote kind. Inside, ScanStringChar takes ordinary
	/// characters, and the other quote kind goes through its own quote rule, which toggles that
	/// flag. The loop stops at anything else, and a matching closing quote is then required.
	/// Example: a double-quoted 'it's' passes, leaving inSingleQuote set; callers clear both flags.
	/// A line break before the closing quote fails.
	/// </summary>
	public void ScanStringLiteral()
	{
		int first = ((aeq)caow).acpf(1);
		if (first == '"')
		{
			ScanDoubleQuote();
			while (true)
			{
				int c = ((aeq)caow).acpf(1);
				// The accepted codes skip 34 and 39, the two quote characters, and everything
				// below 32 except 9, so line breaks end the loop.
				if (c == 9 || c >= 32 && c <= 33 || c >= 35 && c <= 38 || c >= 40 && c <= 126 || c >= 128 && c <= 55295 || c >= 57344 && c <= 65533)
					ScanStringChar();
				else if (c == '\'')
					ScanSingleQuote();
				else
					break;
			}
			ScanDoubleQuote();
		}
		else if (first == '\'')
		{
			ScanSingleQuote();
			while (true)
			{
				int c = ((aeq)caow).acpf(1);
				if (c == 9 || c >= 32 && c <= 33 || c >= 35 && c <= 38 || c >= 40 && c <= 126 || c >= 128 && c <= 55295 || c >= 57344 && c <= 65533)
					ScanStringChar();
				else if (c == '"')
					ScanDoubleQuote();
				else
					break;
			}
			ScanSingleQuote();
		}
		else
		{
			// The first character must be a quote; otherwise lut with decision 44.
			throw new lut("", 44, 0, (aeq)caow);
		}
	}

	/// <summary>
	/// Like ScanStringLiteral but needs no closing quote; sets kind 13. Inside braces it cuts the
	/// token at the first ';' in the consumed text, or else the first '}', moving the input back to
	/// that character so it is lexed again. Example: starting at offset 100 with ';' at index 4 of
	/// the text, acph(104) is called. Both quote flags are cleared at the end.
	/// </summary>
	public void ScanQuotedName()
	{
		int first = ((aeq)caow).acpf(1);
		if (first == '"')
		{
			ScanDoubleQuote();
			while (true)
			{
				int c = ((aeq)caow).acpf(1);
				if (c == 9 || c >= 32 && c <= 33 || c >= 35 && c <= 38 || c >= 40 && c <= 126 || c >= 128 && c <= 55295 || c >= 57344 && c <= 65533)
					ScanStringChar();
				else if (c == '\'')
					ScanSingleQuote();
				else
					break;
			}
		}
		else if (first == '\'')
		{
			ScanSingleQuote();
			while (true)
			{
				int c = ((aeq)caow).acpf(1);
				if (c == 9 || c >= 32 && c <= 33 || c >= 35 && c <= 38 || c >= 40 && c <= 126 || c >= 128 && c <= 55295 || c >= 57344 && c <= 65533)
					ScanStringChar();
				else if (c == '"')
					ScanDoubleQuote();
				else
					break;
			}
		}
		else
		{
			throw new lut("", 47, 0, (aeq)caow);
		}
		bxbd.bdrh = 13;
		bxbd.bdrg = 0;
		if (state.braceDepth != 0)
		{
			string text = caow.awtf(bxbd.bdrd, caox() - 1);
			int stop = text.IndexOf(';');
			if (stop == -1)
				stop = text.IndexOf('}');
			if (stop != -1)
				((aeq)caow).acph(bxbd.bdrd + stop);
		}
		state.inSingleQuote = false;
		state.inDoubleQuote = false;
	}

	/// <summary>
	/// A backslash before a line ending is kept as a continuation: the backslash plus that line
	/// ending. Any other backslash goes to ScanEscapedChar. Space and both parentheses are matched
	/// directly and other allowed characters go through ScanEscapedChar. Quotes and control
	/// characters other than tab throw lut with decision 48.
	/// </summary>
	public void ScanStringChar()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == '\\')
		{
			int next = ((aeq)caow).acpf(2);
			if (next == '\n' || next == '\f' || next == '\r')
			{
				zah(92);
				ScanLineEnding();
			}
			else
			{
				ScanEscapedChar();
			}
		}
		else if (c == 9 || c == 33 || c >= 35 && c <= 38 || c >= 42 && c <= 91 || c >= 93 && c <= 126 || c >= 128 && c <= 55295 || c >= 57344 && c <= 65533)
			ScanEscapedChar();
		else if (c == ' ')
			zah(32);
		else if (c == '(')
			zah(40);
		else if (c == ')')
			zah(41);
		else
			throw new lut("", 48, 0, (aeq)caow);
	}

	/// <summary>
	/// Zero or more unquoted characters. It stops at space, quotes, parentheses, control characters
	/// other than tab, and end of input, leaving them for the caller.
	/// </summary>
	public void ScanUrlChars()
	{
		for (int c = ((aeq)caow).acpf(1); c == 9 || c == 33 || c >= 35 && c <= 38 || c >= 42 && c <= 126 || c >= 128 && c <= 55295 || c >= 57344 && c <= 65533; c = ((aeq)caow).acpf(1))
			ScanEscapedChar();
	}

	/// <summary>
	/// A backslash followed by a printable or non-ASCII character starts a full escape. A backslash
	/// before anything else, such as a line break or end of input, is consumed alone. Non-ASCII
	/// goes to ScanNonAsciiChar and listed ASCII is consumed directly; the rest throws lut with
	/// decision 50.
	/// </summary>
	public void ScanEscapedChar()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == '\\')
		{
			int next = ((aeq)caow).acpf(2);
			if (next >= 32 && next <= 126 || next >= 128 && next <= 55295 || next >= 57344 && next <= 65533)
				ScanEscapeSequence();
			else
				((aeq)caow).acpf();
		}
		else if (c >= 128 && c <= 55295 || c >= 57344 && c <= 65533)
		{
			ScanNonAsciiChar();
		}
		else if (c == 9 || c == 33 || c >= 35 && c <= 38 || c >= 42 && c <= 91 || c >= 93 && c <= 126)
		{
			((aeq)caow).acpf();
		}
		else
		{
			throw new lut("", 50, 0, (aeq)caow);
		}
	}

	/// <summary>
	/// Consumes one line ending, treating a carriage return followed by a line feed as one unit.
	/// Example: that pair takes two characters, while a lone carriage return takes one. Anything
	/// else throws lut with decision 51.
	/// </summary>
	public void ScanLineEnding()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == '\n')
		{
			zah(10);
		}
		else if (c == '\r')
		{
			if (((aeq)caow).acpf(2) == '\n')
			{
				zah(13);
				zah(10);
			}
			else
			{
				zah(13);
			}
		}
		else if (c == '\f')
		{
			zah(12);
		}
		else
		{
			throw new lut("", 51, 0, (aeq)caow);
		}
	}

	/// <summary>
	/// Despite the name, accepts zero or more whitespace characters and never fails.
	/// </summary>
	public void RequireWhitespace()
	{
		for (int c = ((aeq)caow).acpf(1); c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32; c = ((aeq)caow).acpf(1))
			((aeq)caow).acpf();
	}

	/// <summary>
	/// Exactly one whitespace character, otherwise spg through HandleError.
	/// </summary>
	public void RequireOneWhitespace()
	{
		int c = ((aeq)caow).acpf(1);
		if (c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32) ((aeq)caow).acpf();
		else { spg error = new spg((rlx)null, (aeq)caow); HandleError(error); throw error; }
	}

	public void ScanKeywordA()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'a') zah(97);
		else if (c == 'A') zah(65);
		else if (c == '\\')
		{
			zah(92);
			// The i < 4 bound caps the zero run; a fifth '0' is left for the digit check, which
			// then fails.
			for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
				zah(48);
			c = ((aeq)caow).acpf(1);
			if (c == '4') zeg(Constants.auaj(-1308285769));
			else if (c == '6') zeg(Constants.auaj(-1308285762));
			else throw new lut("", 57, 0, (aeq)caow);
			c = ((aeq)caow).acpf(1);
			if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
			else if (c == ' ') zah(32);
		}
		else throw new lut("", 59, 0, (aeq)caow);
	}

	public void ScanKeywordB()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'b') zah(98);
		else if (c == 'B') zah(66);
		else if (c == '\\')
		{
			zah(92);
			for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
				zah(48);
			c = ((aeq)caow).acpf(1);
			if (c == '4') zeg(Constants.auaj(-1308285787));
			else if (c == '6') zeg(Constants.auaj(-1308285780));
			else throw new lut("", 64, 0, (aeq)caow);
			c = ((aeq)caow).acpf(1);
			if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
			else if (c == ' ') zah(32);
		}
		else throw new lut("", 66, 0, (aeq)caow);
	}

	public void ScanKeywordC()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'c') zah(99);
		else if (c == 'C') zah(67);
		else if (c == '\\')
		{
			zah(92);
			for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
				zah(48);
			c = ((aeq)caow).acpf(1);
			if (c == '4') zeg(Constants.auaj(-1308285805));
			else if (c == '6') zeg(Constants.auaj(-1308285798));
			else throw new lut("", 71, 0, (aeq)caow);
			c = ((aeq)caow).acpf(1);
			if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
			else if (c == ' ') zah(32);
		}
		else throw new lut("", 73, 0, (aeq)caow);
	}

	public void ScanKeywordD()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'd') zah(100);
		else if (c == 'D') zah(68);
		else if (c == '\\')
		{
			zah(92);
			for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
				zah(48);
			c = ((aeq)caow).acpf(1);
			if (c == '4') zeg(Constants.auaj(-1308285823));
			else if (c == '6') zeg(Constants.auaj(-1308285816));
			else throw new lut("", 78, 0, (aeq)caow);
			c = ((aeq)caow).acpf(1);
			if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
			else if (c == ' ') zah(32);
		}
		else throw new lut("", 80, 0, (aeq)caow);
	}

	public void ScanKeywordE()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'e') zah(101);
		else if (c == 'E') zah(69);
		else if (c == '\\')
		{
			zah(92);
			for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
				zah(48);
			c = ((aeq)caow).acpf(1);
			if (c == '4') zeg(Constants.auaj(-1308285057));
			else if (c == '6') zeg(Constants.auaj(-1308285082));
			else throw new lut("", 85, 0, (aeq)caow);
			c = ((aeq)caow).acpf(1);
			if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
			else if (c == ' ') zah(32);
		}
		else throw new lut("", 87, 0, (aeq)caow);
	}

	public void ScanKeywordF()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'f') zah(102);
		else if (c == 'F') zah(70);
		else if (c == '\\')
		{
			zah(92);
			for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
				zah(48);
			c = ((aeq)caow).acpf(1);
			if (c == '4') zeg(Constants.auaj(-1308285075));
			else if (c == '6') zeg(Constants.auaj(-1308285100));
			else throw new lut("", 92, 0, (aeq)caow);
			c = ((aeq)caow).acpf(1);
			if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
			else if (c == ' ') zah(32);
		}
		else throw new lut("", 94, 0, (aeq)caow);
	}

	public void ScanKeywordG()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'g') zah(103);
		else if (c == 'G') zah(71);
		else if (c == '\\')
		{
			zah(92);
			for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
				zah(48);
			c = ((aeq)caow).acpf(1);
			if (c == '4') zeg(Constants.auaj(-1308285093));
			else if (c == '6') zeg(Constants.auaj(-1308285118));
			else throw new lut("", 99, 0, (aeq)caow);
			c = ((aeq)caow).acpf(1);
			if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
			else if (c == ' ') zah(32);
		}
		else throw new lut("", 101, 0, (aeq)caow);
	}

	public void ScanKeywordH()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'h') zah(104);
		else if (c == 'H') zah(72);
		else if (c == '\\')
		{
			zah(92);
			for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
				zah(48);
			c = ((aeq)caow).acpf(1);
			if (c == '4') zeg(Constants.auaj(-1308285111));
			else if (c == '6') zeg(Constants.auaj(-1308285136));
			else throw new lut("", 106, 0, (aeq)caow);
			c = ((aeq)caow).acpf(1);
			if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
			else if (c == ' ') zah(32);
		}
		else throw new lut("", 108, 0, (aeq)caow);
	}

	public void ScanKeywordI()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'i') zah(105);
		else if (c == 'I') zah(73);
		else if (c == '\\')
		{
			zah(92);
			for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
				zah(48);
			c = ((aeq)caow).acpf(1);
			if (c == '4') zeg(Constants.auaj(-1308285145));
			else if (c == '6') zeg(Constants.auaj(-1308285138));
			else throw new lut("", 113, 0, (aeq)caow);
			c = ((aeq)caow).acpf(1);
			if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
			else if (c == ' ') zah(32);
		}
		else throw new lut("", 115, 0, (aeq)caow);
	}

	/// <summary>
	/// Like ScanKeywordA, with one more accepted form: a backslash directly followed by 'l' or 'L'
	/// counts as an escaped letter. The digit path runs only when the character after the backslash
	/// is '0', '4' or '6'. Anything else throws lut with alternative 3.
	/// </summary>
	public void ScanKeywordL()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'l') zah(108);
		else if (c == 'L') zah(76);
		else if (c == '\\')
		{
			int next = ((aeq)caow).acpf(2);
			if (next == 'L' || next == 'l')
			{
				zah(92);
				((aeq)caow).acpf();
			}
			else if (next == '0' || next == '4' || next == '6')
			{
				zah(92);
				for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
					zah(48);
				c = ((aeq)caow).acpf(1);
				if (c == '4') zeg(Constants.auaj(-1308285163));
				else if (c == '6') zeg(Constants.auaj(-1308285156));
				else throw new lut("", 120, 0, (aeq)caow);
				c = ((aeq)caow).acpf(1);
				if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
				else if (c == ' ') zah(32);
			}
			else throw new lut("", 122, 3, (aeq)caow);
		}
		else throw new lut("", 122, 0, (aeq)caow);
	}

	/// <summary>
	/// Like ScanKeywordL for M, except the escaped form checks two characters. After the zeros, a
	/// '4' or '6' must be followed by 'd' or 'D', and the pair picks one of four literals. A wrong
	/// second character throws lut with alternative 1 after '4' or 2 after '6'. ScanKeywordN and
	/// ScanKeywordO follow this pattern with 'e'/'E' and 'f'/'F'.
	/// </summary>
	public void ScanKeywordM()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'm') zah(109);
		else if (c == 'M') zah(77);
		else if (c == '\\')
		{
			int next = ((aeq)caow).acpf(2);
			if (next == 'M' || next == 'm')
			{
				zah(92);
				((aeq)caow).acpf();
			}
			else if (next == '0' || next == '4' || next == '6')
			{
				zah(92);
				for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
					zah(48);
				c = ((aeq)caow).acpf(1);
				// Read before any literal is matched, so next is the character right after the
				// digit.
				next = ((aeq)caow).acpf(2);
				if (c == '4')
				{
					if (next == 'd') zeg(Constants.auaj(-1308285181));
					else if (next == 'D') zeg(Constants.auaj(-1308284943));
					else throw new lut("", 127, 1, (aeq)caow);
				}
				else if (c == '6')
				{
					if (next == 'd') zeg(Constants.auaj(-1308285174));
					else if (next == 'D') zeg(Constants.auaj(-1308284936));
					else throw new lut("", 127, 2, (aeq)caow);
				}
				else throw new lut("", 127, 0, (aeq)caow);
				c = ((aeq)caow).acpf(1);
				if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
				else if (c == ' ') zah(32);
			}
			else throw new lut("", 129, 3, (aeq)caow);
		}
		else throw new lut("", 129, 0, (aeq)caow);
	}

	public void ScanKeywordN()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'n') zah(110);
		else if (c == 'N') zah(78);
		else if (c == '\\')
		{
			int next = ((aeq)caow).acpf(2);
			if (next == 'N' || next == 'n')
			{
				zah(92);
				((aeq)caow).acpf();
			}
			else if (next == '0' || next == '4' || next == '6')
			{
				zah(92);
				for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
					zah(48);
				c = ((aeq)caow).acpf(1);
				next = ((aeq)caow).acpf(2);
				if (c == '4')
				{
					if (next == 'e') zeg(Constants.auaj(-1308284945));
					else if (next == 'E') zeg(Constants.auaj(-1308284963));
					else throw new lut("", 134, 1, (aeq)caow);
				}
				else if (c == '6')
				{
					if (next == 'e') zeg(Constants.auaj(-1308284970));
					else if (next == 'E') zeg(Constants.auaj(-1308284988));
					else throw new lut("", 134, 2, (aeq)caow);
				}
				else throw new lut("", 134, 0, (aeq)caow);
				c = ((aeq)caow).acpf(1);
				if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
				else if (c == ' ') zah(32);
			}
			else throw new lut("", 136, 3, (aeq)caow);
		}
		else throw new lut("", 136, 0, (aeq)caow);
	}

	public void ScanKeywordO()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'o') zah(111);
		else if (c == 'O') zah(79);
		else if (c == '\\')
		{
			int next = ((aeq)caow).acpf(2);
			if (next == 'O' || next == 'o')
			{
				zah(92);
				((aeq)caow).acpf();
			}
			else if (next == '0' || next == '4' || next == '6')
			{
				zah(92);
				for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
					zah(48);
				c = ((aeq)caow).acpf(1);
				next = ((aeq)caow).acpf(2);
				if (c == '4')
				{
					if (next == 'f') zeg(Constants.auaj(-1308284981));
					else if (next == 'F') zeg(Constants.auaj(-1308284999));
					else throw new lut("", 141, 1, (aeq)caow);
				}
				else if (c == '6')
				{
					if (next == 'f') zeg(Constants.auaj(-1308285006));
					else if (next == 'F') zeg(Constants.auaj(-1308285024));
					else throw new lut("", 141, 2, (aeq)caow);
				}
				else throw new lut("", 141, 0, (aeq)caow);
				c = ((aeq)caow).acpf(1);
				if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
				else if (c == ' ') zah(32);
			}
			else throw new lut("", 143, 3, (aeq)caow);
		}
		else throw new lut("", 143, 0, (aeq)caow);
	}

	/// <summary>
	/// Like ScanKeywordL, but the escape digit must be '5' or '7' instead of '4' or '6'.
	/// ScanKeywordR, S, T, U and Y share this form.
	/// </summary>
	public void ScanKeywordP()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'p') zah(112);
		else if (c == 'P') zah(80);
		else if (c == '\\')
		{
			int next = ((aeq)caow).acpf(2);
			if (next == 'P' || next == 'p')
			{
				zah(92);
				((aeq)caow).acpf();
			}
			else if (next == '0' || next == '5' || next == '7')
			{
				zah(92);
				for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
					zah(48);
				c = ((aeq)caow).acpf(1);
				if (c == '5') zeg(Constants.auaj(-1308285033));
				else if (c == '7') zeg(Constants.auaj(-1308285026));
				else throw new lut("", 148, 0, (aeq)caow);
				c = ((aeq)caow).acpf(1);
				if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
				else if (c == ' ') zah(32);
			}
			else throw new lut("", 150, 3, (aeq)caow);
		}
		else throw new lut("", 150, 0, (aeq)caow);
	}

	public void ScanKeywordR()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'r') zah(114);
		else if (c == 'R') zah(82);
		else if (c == '\\')
		{
			int next = ((aeq)caow).acpf(2);
			if (next == 'R' || next == 'r')
			{
				zah(92);
				((aeq)caow).acpf();
			}
			else if (next == '0' || next == '5' || next == '7')
			{
				zah(92);
				for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
					zah(48);
				c = ((aeq)caow).acpf(1);
				if (c == '5') zeg(Constants.auaj(-1308285051));
				else if (c == '7') zeg(Constants.auaj(-1308285044));
				else throw new lut("", 155, 0, (aeq)caow);
				c = ((aeq)caow).acpf(1);
				if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
				else if (c == ' ') zah(32);
			}
			else throw new lut("", 157, 3, (aeq)caow);
		}
		else throw new lut("", 157, 0, (aeq)caow);
	}

	public void ScanKeywordS()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 's') zah(115);
		else if (c == 'S') zah(83);
		else if (c == '\\')
		{
			int next = ((aeq)caow).acpf(2);
			if (next == 'S' || next == 's')
			{
				zah(92);
				((aeq)caow).acpf();
			}
			else if (next == '0' || next == '5' || next == '7')
			{
				zah(92);
				for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
					zah(48);
				c = ((aeq)caow).acpf(1);
				if (c == '5') zeg(Constants.auaj(-1308285325));
				else if (c == '7') zeg(Constants.auaj(-1308285318));
				else throw new lut("", 162, 0, (aeq)caow);
				c = ((aeq)caow).acpf(1);
				if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
				else if (c == ' ') zah(32);
			}
			else throw new lut("", 164, 3, (aeq)caow);
		}
		else throw new lut("", 164, 0, (aeq)caow);
	}

	public void ScanKeywordT()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 't') zah(116);
		else if (c == 'T') zah(84);
		else if (c == '\\')
		{
			int next = ((aeq)caow).acpf(2);
			if (next == 'T' || next == 't')
			{
				zah(92);
				((aeq)caow).acpf();
			}
			else if (next == '0' || next == '5' || next == '7')
			{
				zah(92);
				for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
					zah(48);
				c = ((aeq)caow).acpf(1);
				if (c == '5') zeg(Constants.auaj(-1308285343));
				else if (c == '7') zeg(Constants.auaj(-1308285336));
				else throw new lut("", 169, 0, (aeq)caow);
				c = ((aeq)caow).acpf(1);
				if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
				else if (c == ' ') zah(32);
			}
			else throw new lut("", 171, 3, (aeq)caow);
		}
		else throw new lut("", 171, 0, (aeq)caow);
	}

	public void ScanKeywordU()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'u') zah(117);
		else if (c == 'U') zah(85);
		else if (c == '\\')
		{
			int next = ((aeq)caow).acpf(2);
			if (next == 'U' || next == 'u')
			{
				zah(92);
				((aeq)caow).acpf();
			}
			else if (next == '0' || next == '5' || next == '7')
			{
				zah(92);
				for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
					zah(48);
				c = ((aeq)caow).acpf(1);
				if (c == '5') zeg(Constants.auaj(-1308285345));
				else if (c == '7') zeg(Constants.auaj(-1308285370));
				else throw new lut("", 176, 0, (aeq)caow);
				c = ((aeq)caow).acpf(1);
				if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
				else if (c == ' ') zah(32);
			}
			else throw new lut("", 178, 3, (aeq)caow);
		}
		else throw new lut("", 178, 0, (aeq)caow);
	}

	public void ScanKeywordY()
	{
		int c = ((aeq)caow).acpf(1);
		if (c == 'y') zah(121);
		else if (c == 'Y') zah(89);
		else if (c == '\\')
		{
			int next = ((aeq)caow).acpf(2);
			if (next == 'Y' || next == 'y')
			{
				zah(92);
				((aeq)caow).acpf();
			}
			else if (next == '0' || next == '5' || next == '7')
			{
				zah(92);
				for (int i = 0; i < 4 && ((aeq)caow).acpf(1) == '0'; i++)
					zah(48);
				c = ((aeq)caow).acpf(1);
				if (c == '5') zeg(Constants.auaj(-1308285363));
				else if (c == '7') zeg(Constants.auaj(-1308285388));
				else throw new lut("", 183, 0, (aeq)caow);
				c = ((aeq)caow).acpf(1);
				if (c == '\n' || c == '\f' || c == '\r') ScanLineEnding();
				else if (c == ' ') zah(32);
			}
			else throw new lut("", 185, 3, (aeq)caow);
		}
		else throw new lut("", 185, 0, (aeq)caow);
	}

	/// <summary>
	/// Matches code 35 without setting a kind, so ScanColonOperator can use it without its own kind
	/// being replaced.
	/// </summary>
	public void ScanHashOperator()
	{
		zah(35);
	}

	/// <summary>
	/// Matches code 94 without setting a kind.
	/// </summary>
	public void ScanCaretOperator()
	{
		zah(94);
	}

	/// <summary>
	/// Despite its name, this is the rule dispatcher: the secondary table predicts an alternative
	/// from the lookahead and the matching rule runs. A result outside 1 to 65 runs nothing, which
	/// leaves bxbd.bdrc null, so NextTokenCore still calls EmitToken.
	/// </summary>
	public override void ExpectError()
	{
		switch (secondaryTableHolder.dopc((aeq)caow))
		{
			case 1: ScanStartToken(); return;
			case 2: ScanTokenBodyAlt(); return;
			case 3: ScanTokenBody(); return;
			case 4: ScanNumericLiteral(); return;
			case 5: ScanIdentifier(); return;
			case 6: ScanBlockComment(); return;
			case 7: ScanKeyframesRule(); return;
			case 8: ScanAssignOperator(); return;
			case 9: ScanDotOperator(); return;
			case 10: ScanKeywordNot(); return;
			case 11: ScanKeywordAnd(); return;
			case 12: ScanKeywordOnly(); return;
			case 13: ScanKeywordPlus(); return;
			case 14: ScanKeywordSymbol(); return;
			case 15: ScanPipeOperator(); return;
			case 16: ScanTildeOperator(); return;
			case 17: ScanAtOperator(); return;
			case 18: ScanKeywordBlock(); return;
			case 19: ScanKeywordOpen(); return;
			case 20: ScanKeywordClose(); return;
			case 21: ScanQuotedValue(); return;
			case 22: ScanColonOperator(); return;
			case 23: ScanExponent(); return;
			case 24: ScanPlusMinusNumber(); return;
			case 25: ScanPlusMinusDigits(); return;
			case 26: ScanPlusMinusFraction(); return;
			case 27: ScanSubstitution(); return;
			case 28: ScanHexEscape(); return;
			case 29: ScanSlashOperator(); return;
			case 30: ScanBackslashOperator(); return;
			case 31: ScanSemicolon(); return;
			case 32: ScanColon(); return;
			case 33: ScanComma(); return;
			case 34: ScanQuestion(); return;
			case 35: ScanPercent(); return;
			case 36: ScanEquals(); return;
			case 37: ScanSlash(); return;
			case 38: ScanGreater(); return;
			case 39: ScanLess(); return;
			case 40: OpenBrace(); return;
			case 41: CloseBrace(); return;
			case 42: ScanSingleQuote(); return;
			case 43: ScanDoubleQuote(); return;
			case 44: OpenParen(); return;
			case 45: CloseParen(); return;
			case 46: OpenBracket(); return;
			case 47: CloseBracket(); return;
			case 48: ScanBang(); return;
			case 49: ScanTilde(); return;
			case 50: ScanMinus(); return;
			case 51: ScanPlus(); return;
			case 52: ScanStar(); return;
			case 53: SkipWhitespace(); return;
			case 54: ScanBlockCommentBody(); return;
			case 55: ScanLineCommentBody(); return;
			case 56: ScanDollar(); return;
			case 57: ScanAt(); return;
			case 58: ScanFunctionCall(); return;
			case 59: ScanHash(); return;
			case 60: ScanCaret(); return;
			case 61: ScanBacktick(); return;
			case 62: ScanPipe(); return;
			case 63: ScanAmpersand(); return;
			case 64: ScanEof(); return;
			case 65: ScanQuotedName(); return;
			default: return;
		}
	}

	/// <summary>
	/// Creates the three table objects bound to this lexer and installs ReadCharClass as the dooz
	/// callback; only the secondary table gets one.
	/// </summary>
	private void InitTables()
	{
		primaryTableHolder = new QueryLexer.PrimaryTable(this);
		tertiaryTableHolder = new QueryLexer.TertiaryTable(this);
		secondaryTableHolder = new QueryLexer.SecondaryTable(this);
		secondaryTableHolder.dooz = new vxx.vxy(ReadCharClass);
	}

	/// <summary>
	/// Callback for the secondary table; only state 0 is handled, mapping the lookahead character
	/// to one of 50 classes. The grouped letter ranges leave out A, F, N, O, T, U and a, e, f, l,
	/// n, o, t, u, which have classes of their own. Example: 'x' gives 47, 'B' 26, '7' 23. End of
	/// input (-1), or any other state, throws lut with decision 186 after passing it to table.dopd.
	/// </summary>
	protected internal int ReadCharClass(vxx table, int s, aeq input)
	{
		// Kept because s is overwritten below and the error must report the state the callback was
		// entered with.
		int originalState = s;
		if (s == 0)
		{
			int c = input.acpf(1);
			s = -1;
			if (c == '|') s = 1;
			else if (c == 't') s = 2;
			else if (c == 'T') s = 3;
			else if (c == '\\') s = 4;
			else if (c == 'f') s = 5;
			else if (c == 'F') s = 6;
			else if (c == '-') s = 7;
			else if (c == 'n') s = 8;
			else if (c == 'N') s = 9;
			else if (c == '_') s = 10;
			else if (c >= 128 && c <= 55295 || c >= 57344 && c <= 65533) s = 11;
			else if (c == '@') s = 12;
			else if (c == 'a') s = 13;
			else if (c == 'A') s = 14;
			else if (c == 'o') s = 15;
			else if (c == 'O') s = 16;
			else if (c == 'u') s = 17;
			else if (c == 'U') s = 18;
			else if (c == '.') s = 19;
			else if (c == '"') s = 20;
			else if (c == '\'') s = 21;
			else if (c == '#') s = 22;
			else if (c >= '0' && c <= '9') s = 23;
			else if (c == '+') s = 24;
			else if (c == 'e') s = 25;
			else if (c >= 'B' && c <= 'E' || c >= 'G' && c <= 'M' || c >= 'P' && c <= 'S' || c >= 'V' && c <= 'Z') s = 26;
			else if (c == '<') s = 27;
			else if (c == ';') s = 28;
			else if (c == ':') s = 29;
			else if (c == ',') s = 30;
			else if (c == '?') s = 31;
			else if (c == '%') s = 32;
			else if (c == '=') s = 33;
			else if (c == '/') s = 34;
			else if (c == '>') s = 35;
			else if (c == '{') s = 36;
			else if (c == '}') s = 37;
			else if (c == '(') s = 38;
			else if (c == ')') s = 39;
			else if (c == '[') s = 40;
			else if (c == ']') s = 41;
			else if (c == '!') s = 42;
			else if (c == '~') s = 43;
			else if (c == '*') s = 44;
			else if (c >= 9 && c <= 10 || c >= 12 && c <= 13 || c == 32) s = 45;
			else if (c == 'l') s = 46;
			else if (c >= 'b' && c <= 'd' || c >= 'g' && c <= 'k' || c == 'm' || c >= 'p' && c <= 's' || c >= 'v' && c <= 'z') s = 47;
			else if (c == '^') s = 48;
			else if (c == '$') s = 49;
			else if (c >= 0 && c <= 8 || c == 11 || c >= 14 && c <= 31 || c == '&' || c == '`' || c == 127 || c >= 55296 && c <= 57343 || c >= 65534 && c <= 65535) s = 50;
			if (s >= 0)
				return s;
		}
		// 186 matches the dooy value SecondaryTable is given.
		lut error = new lut(table.dopd(), 186, originalState, input);
		table.dopd(error);
		throw error;
	}

	/// <summary>
	/// Binds this lexer and the shared primary arrays to the vxx fields; dooy is 10 here.
	/// </summary>
	protected sealed class PrimaryTable : vxx
	{
		public PrimaryTable(kmc recognizer)
		{
			dopa = recognizer;
			dooy = 10;
			door = QueryLexer.keywordIndex;
			doos = QueryLexer.primaryEof;
			doot = QueryLexer.primaryMin;
			doou = QueryLexer.primaryMax;
			doov = QueryLexer.primaryAccept;
			doow = QueryLexer.primarySpecial;
			doox = QueryLexer.primaryTransition;
		}
	}

	/// <summary>
	/// Same binding for the secondary arrays, with dooy 186, the number ReadCharClass also uses in
	/// its error.
	/// </summary>
	protected sealed class SecondaryTable : vxx
	{
		public SecondaryTable(kmc recognizer)
		{
			dopa = recognizer;
			dooy = 186;
			door = QueryLexer.secondaryEot;
			doos = QueryLexer.secondaryEof;
			doot = QueryLexer.secondaryMin;
			doou = QueryLexer.secondaryMax;
			doov = QueryLexer.secondaryAccept;
			doow = QueryLexer.secondarySpecial;
			doox = QueryLexer.secondaryTransition;
		}
	}

	/// <summary>
	/// Same binding for the tertiary arrays, with dooy 41; ScanNumberPart is its only user here.
	/// </summary>
	protected sealed class TertiaryTable : vxx
	{
		public TertiaryTable(kmc recognizer)
		{
			dopa = recognizer;
			dooy = 41;
			door = QueryLexer.tertiaryEot;
			doos = QueryLexer.tertiaryEof;
			doot = QueryLexer.tertiaryMin;
			doou = QueryLexer.tertiaryMax;
			doov = QueryLexer.tertiaryAccept;
			doow = QueryLexer.tertiarySpecial;
			doox = QueryLexer.tertiaryTransition;
		}
	}

	public sealed partial class LexerState
	{
		/// <summary>
		/// Raised by OpenBracket and lowered by CloseBracket, never below zero in this class.
		/// </summary>
		public int bracketDepth;
		/// <summary>
		/// Raised by OpenBrace and RecoverUntil, lowered by CloseBrace and RecoverUntil, never
		/// below zero in this class; ScanQuotedName and HandleError branch on it being non-zero.
		/// </summary>
		public int braceDepth;
		/// <summary>
		/// Raised by OpenParen and RecoverUntil, lowered by CloseParen and RecoverUntil, never
		/// below zero in this class.
		/// </summary>
		public int parenDepth;
		/// <summary>
		/// Toggled by the quote rules and RecoverUntil; cleared by ScanQuotedValue, ScanQuotedName,
		/// HandleError and a line break during recovery.
		/// </summary>
		public bool inDoubleQuote;
		public bool inSingleQuote;
		/// <summary>
		/// Set by CloseBrace when a closing brace arrives at depth zero, cleared by the next close
		/// at positive depth.
		/// </summary>
		public bool braceClosed;

		public LexerState()
		{
			bracketDepth = 0;
			braceDepth = 0;
			parenDepth = 0;
			inDoubleQuote = false;
			inSingleQuote = false;
			braceClosed = false;
		}

		/// <summary>
		/// Copies every field; EmitToken uses this so each token keeps its own snapshot.
		/// </summary>
		public LexerState(QueryLexer.LexerState other)
		{
			bracketDepth = other.bracketDepth;
			braceDepth = other.braceDepth;
			parenDepth = other.parenDepth;
			inDoubleQuote = other.inDoubleQuote;
			inSingleQuote = other.inSingleQuote;
			braceClosed = other.braceClosed;
		}

		/// <summary>
		/// Equal only when all six fields match; null or any other type compares unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			QueryLexer.LexerState other = obj as QueryLexer.LexerState;
			if (other == null)
				return false;
			return braceDepth == other.braceDepth && parenDepth == other.parenDepth && inDoubleQuote == other.inDoubleQuote && bracketDepth == other.bracketDepth && braceClosed == other.braceClosed && inSingleQuote == other.inSingleQuote;
		}

		/// <summary>
		/// The text shows braceDepth, parenDepth and the two quote flags with fixed separators;
		/// bracketDepth and braceClosed are not included.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder(Constants.auaj(-1308337089));
			builder.Append(braceDepth).Append(Constants.auaj(-1308337114)).Append(parenDepth).Append(Constants.auaj(-1308337109)).Append(inSingleQuote ? Constants.auaj(-1308340006) : Constants.auaj(-1308350243)).Append(Constants.auaj(-1308337136)).Append(inDoubleQuote ? Constants.auaj(-1308340006) : Constants.auaj(-1308350243));
			return builder.ToString();
		}
	}
}
