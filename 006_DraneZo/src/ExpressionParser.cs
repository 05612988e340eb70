/*
 * Declares a sealed partial parser class, derived from NodeBinding, that holds a large set of
 * static lookup tables and BitSet constants next to a small amount of per-instance state. Every
 * table and BitSet field is static readonly, so it can be assigned only during type initialization
 * and is then shared by all parser instances. Constructing a parser runs the instance field
 * initializers, then the NodeBinding constructor with the host and parse state, and then
 * InitializeParsers. The per-instance state is the tree adapter, a parts array, a
 * pending-declaration list, a name list and two flags, and two static fields for number format and
 * text encoding are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
internal sealed partial class ExpressionParser : NodeBinding
{
    /// <summary>
    /// Static readonly fixes only the array reference: a static initializer or static constructor
    /// can assign it once, and after that every parser instance reads the same array. Its elements
    /// are still writable, so a write through any instance would be seen by all of them.
    /// </summary>
    private static readonly string[] Keywords;
    /// <summary>
    /// Short elements hold values only from -32768 to 32767, and C# widens them to int in
    /// arithmetic, so a sum or product of two entries must be cast back before it is stored in a
    /// short.
    /// </summary>
    private static readonly short[] Transitions;
    private static readonly short[] Actions;
    private static readonly char[] Delimiters;
    private static readonly char[] Separators;
    private static readonly short[] Checks;
    private static readonly short[] Offsets;
    /// <summary>
    /// A jagged table, where each row is its own array and may differ in length from the others. An
    /// index must be checked against the Length of the row it addresses, because indexing past that
    /// row throws IndexOutOfRangeException even when other rows are longer.
    /// </summary>
    private static readonly short[][] Rows;
    private static readonly string[] Mnemonics;
    private static readonly short[] Classes;
    private static readonly short[] Ranges;
    private static readonly char[] Prefixes;
    private static readonly char[] Suffixes;
    private static readonly short[] Flags;
    private static readonly short[] Widths;
    /// <summary>
    /// Like Rows, a jagged short table, so the bounds rule for each row applies here as well.
    /// </summary>
    private static readonly short[][] Matrix;
    private static readonly string[] Symbols;
    private static readonly short[] Indices;
    private static readonly short[] Steps;
    private static readonly char[] Openers;
    private static readonly char[] Closers;
    private static readonly short[] Weights;
    private static readonly short[] Limits;
    /// <summary>
    /// Like Rows and Matrix, a jagged short table with its own length for each row.
    /// </summary>
    private static readonly short[][] Grid;
    /// <summary>
    /// Public static readonly: any code can read these sets, but only type initialization can
    /// replace a reference. Readonly fixes the reference and not the BitSet's contents, and all
    /// instances share each set.
    /// </summary>
    public static readonly BitSet StatementRule;
    public static readonly BitSet ExpressionRule;
    public static readonly BitSet DeclarationRule;
    public static readonly BitSet DirectiveRule;
    public static readonly BitSet TerminatorRule;
    public static readonly BitSet ArgumentRule;
    public static readonly BitSet IndexRule;
    public static readonly BitSet CallRule;
    public static readonly BitSet MemberAccessRule;
    public static readonly BitSet TokenKind010;
    public static readonly BitSet TokenKind011;
    public static readonly BitSet TokenKind012;
    public static readonly BitSet IdentifierKind;
    public static readonly BitSet BooleanKind;
    public static readonly BitSet NumberKind;
    public static readonly BitSet StringKind;
    public static readonly BitSet NameKind;
    public static readonly BitSet TokenKind018;
    public static readonly BitSet FalseKind;
    public static readonly BitSet DecimalKind;
    public static readonly BitSet OctalKind;
    public static readonly BitSet HexKind;
    public static readonly BitSet ThisKind;
    public static readonly BitSet OpenParenKind;
    public static readonly BitSet LiteralRuleKind;
    public static readonly BitSet ListRuleKind;
    public static readonly BitSet ChainRuleKind;
    public static readonly BitSet OpenBracketKind;
    public static readonly BitSet ArgumentRuleKind;
    public static readonly BitSet CloseKind;
    public static readonly BitSet ListStartKind;
    public static readonly BitSet ItemRuleKind;
    public static readonly BitSet CommaKind;
    public static readonly BitSet CommaItemRuleKind;
    public static readonly BitSet TokenKind035;
    public static readonly BitSet TokenKind036;
    public static readonly BitSet AccessorStartToken;
    public static readonly BitSet NameRule;
    public static readonly BitSet SeparatorToken;
    public static readonly BitSet ItemRule;
    public static readonly BitSet BlockEndToken;
    public static readonly BitSet AccessorRule;
    public static readonly BitSet ModifierRule;
    public static readonly BitSet ArgumentListRule;
    public static readonly BitSet ReturnRule;
    public static readonly BitSet ParameterNameRule;
    public static readonly BitSet ColonToken;
    public static readonly BitSet DefaultValueRule;
    public static readonly BitSet AccessorKeywordToken;
    public static readonly BitSet IdentifierToken;
    public static readonly BitSet StringLiteralToken;
    public static readonly BitSet QualifiedNameRule;
    public static readonly BitSet SimpleTypeRule;
    public static readonly BitSet GenericTypeRule;
    public static readonly BitSet MemberAccessRule2;
    public static readonly BitSet DotToken;
    public static readonly BitSet MemberSuffixRule;
    public static readonly BitSet OpenBracketToken;
    public static readonly BitSet TokenKind059;
    public static readonly BitSet TokenKind060;
    public static readonly BitSet TokenKind061;
    public static readonly BitSet CloseAngleToken;
    public static readonly BitSet OpenBlockToken;
    public static readonly BitSet ObjectItemRule;
    public static readonly BitSet ObjectSeparatorToken;
    public static readonly BitSet ObjectValueRule;
    public static readonly BitSet ObjectEndToken;
    public static readonly BitSet TokenKind068;
    public static readonly BitSet ChainLeadingSegmentRule;
    public static readonly BitSet TokenKind070;
    public static readonly BitSet ChainDotToken;
    public static readonly BitSet ChainBracketRule;
    public static readonly BitSet ChainCloseToken;
    public static readonly BitSet TokenKind074;
    public static readonly BitSet TokenKind075;
    public static readonly BitSet TokenKind076;
    public static readonly BitSet QualifierPrefixRule;
    public static readonly BitSet NegateOperatorToken;
    public static readonly BitSet PlusOperatorToken;
    public static readonly BitSet TokenKind080;
    public static readonly BitSet PrefixSequenceOperatorRule;
    public static readonly BitSet PrefixSequenceRestRule;
    public static readonly BitSet OperandParenRule;
    public static readonly BitSet OperandIndexRule;
    public static readonly BitSet OperandLiteralRule;
    public static readonly BitSet OperandNameRule;
    public static readonly BitSet OperandCallRule;
    public static readonly BitSet OperandCastRule;
    public static readonly BitSet OperandUnaryRule;
    public static readonly BitSet OperandNewRule;
    public static readonly BitSet OperandThisRule;
    /// <summary>
    /// Declared in the same way as the sets above, and also fixed for the lifetime of the type once
    /// initialized.
    /// </summary>
    public static readonly BitSet MultiplicativeStartRule;
    public static readonly BitSet TimesOperatorToken;
    public static readonly BitSet DivOperatorToken;
    public static readonly BitSet ModuloOperatorToken;
    public static readonly BitSet MultiplicativeOperandRule;
    public static readonly BitSet AdditiveStartRule;
    public static readonly BitSet PlusToken;
    public static readonly BitSet MinusToken;
    public static readonly BitSet AdditiveOperandRule;
    public static readonly BitSet ShiftStartRule;
    public static readonly BitSet LeftShiftToken;
    public static readonly BitSet RightShiftToken;
    public static readonly BitSet TokenKind104;
    public static readonly BitSet ShiftOperandRule;
    public static readonly BitSet RelationalStartRule;
    public static readonly BitSet LessThanRule;
    public static readonly BitSet GreaterThanRule;
    public static readonly BitSet LessOrEqualRule;
    public static readonly BitSet GreaterOrEqualRule;
    public static readonly BitSet InstanceOfRule;
    public static readonly BitSet InRule;
    public static readonly BitSet RelationalOperandRule;
    public static readonly BitSet RelationalNoInStartRule;
    public static readonly BitSet LessThanNoInRule;
    public static readonly BitSet GreaterThanNoInRule;
    public static readonly BitSet LessOrEqualNoInRule;
    public static readonly BitSet GreaterOrEqualNoInRule;
    public static readonly BitSet InstanceOfNoInRule;
    public static readonly BitSet RelationalNoInOperandRule;
    public static readonly BitSet EqualityStartRule;
    public static readonly BitSet EqualRule;
    public static readonly BitSet NotEqualRule;
    public static readonly BitSet SameRule;
    public static readonly BitSet NotSameRule;
    public static readonly BitSet EqualityOperandRule;
    public static readonly BitSet EqualityNoInStartRule;
    public static readonly BitSet EqualNoInRule;
    public static readonly BitSet NotEqualNoInRule;
    public static readonly BitSet SameNoInRule;
    public static readonly BitSet NotSameNoInRule;
    public static readonly BitSet EqualityNoInOperandRule;
    public static readonly BitSet BitwiseAndStartRule;
    public static readonly BitSet BitwiseAndRule;
    public static readonly BitSet BitwiseAndOperandRule;
    public static readonly BitSet BitwiseAndNoInStartRule;
    public static readonly BitSet BitwiseAndNoInRule;
    public static readonly BitSet BitwiseAndNoInOperandRule;
    public static readonly BitSet TokenKind139;
    public static readonly BitSet BitwiseXorRule;
    public static readonly BitSet BitwiseXorOperandRule;
    public static readonly BitSet BitwiseXorNoInStartRule;
    public static readonly BitSet BitwiseXorNoInRule;
    public static readonly BitSet BitwiseXorNoInOperandRule;
    public static readonly BitSet BitwiseOrStartRule;
    public static readonly BitSet BitwiseOrRule;
    public static readonly BitSet BitwiseOrOperandRule;
    public static readonly BitSet BitwiseOrNoInStartRule;
    public static readonly BitSet BitwiseOrNoInRule;
    public static readonly BitSet BitwiseOrNoInOperandRule;
    public static readonly BitSet TokenKind151;
    public static readonly BitSet TokenAndSeparator;
    public static readonly BitSet TokenAndOperand;
    public static readonly BitSet TokenComparisonStart;
    public static readonly BitSet TokenComparisonSeparator;
    public static readonly BitSet TokenComparisonOperand;
    public static readonly BitSet TokenKind157;
    public static readonly BitSet TokenKind158;
    public static readonly BitSet TokenKind159;
    public static readonly BitSet TokenKind160;
    public static readonly BitSet TokenKind161;
    public static readonly BitSet TokenKind162;
    public static readonly BitSet TokenKind163;
    public static readonly BitSet TokenKind164;
    public static readonly BitSet TokenKind165;
    public static readonly BitSet TokenColon;
    public static readonly BitSet TokenKind167;
    public static readonly BitSet TokenChainStart;
    public static readonly BitSet TokenChainQuestion;
    public static readonly BitSet TokenChainThen;
    public static readonly BitSet TokenChainColon;
    public static readonly BitSet TokenKind172;
    public static readonly BitSet TokenKind173;
    public static readonly BitSet TokenKind174;
    public static readonly BitSet TokenKind175;
    public static readonly BitSet TokenKind176;
    public static readonly BitSet TokenKind177;
    public static readonly BitSet TokenKind178;
    public static readonly BitSet TokenKind179;
    public static readonly BitSet TokenKind180;
    public static readonly BitSet TokenExpressionListComma;
    public static readonly BitSet TokenExpressionListItem;
    public static readonly BitSet TokenKind183;
    public static readonly BitSet TokenKind184;
    public static readonly BitSet TokenKind185;
    public static readonly BitSet TokenKind186;
    public static readonly BitSet TokenKind187;
    public static readonly BitSet TokenKind188;
    public static readonly BitSet TokenKind189;
    public static readonly BitSet TokenKind190;
    public static readonly BitSet AssignToken;
    public static readonly BitSet CloseAngleToken2;
    public static readonly BitSet SemicolonToken;
    public static readonly BitSet TokenKind194;
    public static readonly BitSet DoKeywordToken;
    public static readonly BitSet TokenKind196;
    public static readonly BitSet ForKeywordToken;
    public static readonly BitSet ReturnKeywordToken;
    public static readonly BitSet IfKeywordToken;
    public static readonly BitSet ElseKeywordToken;
    public static readonly BitSet SwitchKeywordToken;
    public static readonly BitSet CaseKeywordToken;
    public static readonly BitSet TokenKind203;
    public static readonly BitSet ThrowKeywordToken;
    public static readonly BitSet TokenKind205;
    public static readonly BitSet LockKeywordToken;
    public static readonly BitSet OpenParenToken;
    public static readonly BitSet StatementStartToken;
    public static readonly BitSet CloseBraceToken;
    public static readonly BitSet OpenBracketToken2;
    public static readonly BitSet TokenKind211;
    public static readonly BitSet CommaToken;
    public static readonly BitSet ListItemToken;
    public static readonly BitSet EndListToken;
    public static readonly BitSet IdentifierToken2;
    public static readonly BitSet ColonToken2;
    public static readonly BitSet DeclaratorStartToken;
    public static readonly BitSet ParameterIdentifierToken;
    public static readonly BitSet ParameterColonToken;
    public static readonly BitSet ParameterStartToken;
    public static readonly BitSet BreakKeywordToken;
    public static readonly BitSet CaseLabelToken;
    public static readonly BitSet CaseEndToken;
    public static readonly BitSet OpenSquareToken;
    public static readonly BitSet CloseSquareToken;
    public static readonly BitSet TokenKind226;
    public static readonly BitSet OpenChevronToken;
    public static readonly BitSet TokenKind228;
    public static readonly BitSet OpenBlockToken2;
    public static readonly BitSet BlockStartToken;
    public static readonly BitSet ReturnValueToken;
    public static readonly BitSet ThrowValueToken;
    public static readonly BitSet LabelToken;
    public static readonly BitSet TokenExpectation01;
    public static readonly BitSet TokenExpectation02;
    public static readonly BitSet TokenExpectation03;
    public static readonly BitSet TokenExpectation04;
    public static readonly BitSet TokenExpectation05;
    public static readonly BitSet TokenExpectation06;
    public static readonly BitSet TokenExpectation07;
    public static readonly BitSet TokenExpectation08;
    public static readonly BitSet TokenExpectation09;
    public static readonly BitSet TokenExpectation10;
    public static readonly BitSet TokenExpectation11;
    public static readonly BitSet TokenExpectation12;
    public static readonly BitSet TokenExpectation13;
    public static readonly BitSet TokenExpectation14;
    public static readonly BitSet TokenExpectation15;
    public static readonly BitSet TokenExpectation16;
    public static readonly BitSet TokenExpectation17;
    public static readonly BitSet TokenExpectation18;
    public static readonly BitSet TokenExpectation19;
    public static readonly BitSet TokenExpectation20;
    public static readonly BitSet TokenExpectation21;
    public static readonly BitSet TokenExpectation22;
    public static readonly BitSet TokenExpectation23;
    public static readonly BitSet TokenExpectation24;
    public static readonly BitSet TokenExpectation25;
    public static readonly BitSet TokenExpectation26;
    public static readonly BitSet TokenExpectation27;
    public static readonly BitSet TokenExpectation28;
    public static readonly BitSet TokenExpectation29;
    public static readonly BitSet TokenExpectation30;
    public static readonly BitSet TokenExpectation31;
    public static readonly BitSet TokenExpectation32;
    public static readonly BitSet TokenExpectation33;
    public static readonly BitSet TokenExpectation34;
    public static readonly BitSet TokenExpectation35;
    public static readonly BitSet TokenExpectation36;
    public static readonly BitSet TokenExpectation37;
    public static readonly BitSet TokenExpectation38;
    public static readonly BitSet TokenExpectation39;
    public static readonly BitSet TokenExpectation40;
    public static readonly BitSet TokenExpectation41;
    /// <summary>
    /// Another run of public static readonly sets with the same sharing rule: one BitSet object per
    /// field for the whole program, whatever the number of parsers.
    /// </summary>
    public static readonly BitSet ExpectUseKeyword;
    public static readonly BitSet ExpectUseName;
    public static readonly BitSet ExpectUseEnd;
    public static readonly BitSet ExpectShowKeyword;
    public static readonly BitSet ExpectShowName;
    public static readonly BitSet ExpectShowEnd;
    public static readonly BitSet ExpectSetKeyword;
    public static readonly BitSet ExpectSetTarget;
    public static readonly BitSet ExpectSetEnd;
    public static readonly BitSet ExpectAssignKeyword;
    public static readonly BitSet ExpectAssignEquals;
    public static readonly BitSet ExpectAssignValue;
    public static readonly BitSet ExpectAssignSeparator;
    public static readonly BitSet ExpectAssignTail;
    public static readonly BitSet ExpectSelectKeyword;
    public static readonly BitSet ExpectSelectEquals;
    public static readonly BitSet ExpectSelectItem;
    public static readonly BitSet ExpectSelectFrom;
    public static readonly BitSet ExpectSelectComma;
    public static readonly BitSet ExpectSelectAlias;
    public static readonly BitSet ExpectSelectTail;
    public static readonly BitSet ExpectSelectEnd;
    public static readonly BitSet ExpectOrderKeyword;
    public static readonly BitSet ExpectOrderItem;
    public static readonly BitSet ExpectOrderDirection;
    public static readonly BitSet ExpectOrderEnd;
    public static readonly BitSet ExpectGroupKeyword;
    public static readonly BitSet ExpectGroupBy;
    public static readonly BitSet ExpectGroupItem;
    public static readonly BitSet ExpectTableKeyword;
    public static readonly BitSet ExpectTableAlias;
    public static readonly BitSet ExpectTableEnd;
    public static readonly BitSet ExpectJoinKeyword;
    public static readonly BitSet ExpectJoinOn;
    public static readonly BitSet ExpectJoinEnd;
    public static readonly BitSet ExpectFromKeyword;
    public static readonly BitSet ExpectFromItem;
    public static readonly BitSet ExpectFromJoin;
    public static readonly BitSet ExpectFromWhere;
    public static readonly BitSet ExpectFromTable;
    public static readonly BitSet ExpectWhereKeyword;
    public static readonly BitSet ExpectWhereEquals;
    public static readonly BitSet ExpectWhereValue;
    public static readonly BitSet ExpectWhereEnd;
    public static readonly BitSet ExpectWhereCondition;
    public static readonly BitSet ExpectLimitKeyword;
    public static readonly BitSet ExpectLimitValue;
    /// <summary>
    /// The last run of BitSet constants, again assignable only during type initialization and
    /// shared by every instance.
    /// </summary>
    public static readonly BitSet DeclarationRule2;
    public static readonly BitSet IdentifierRule;
    public static readonly BitSet FunctionRule;
    public static readonly BitSet BlockRule;
    public static readonly BitSet TokenKind326;
    public static readonly BitSet TokenKind327;
    public static readonly BitSet ParameterRule;
    public static readonly BitSet ReturnRule2;
    public static readonly BitSet TokenKind330;
    public static readonly BitSet TokenKind331;
    public static readonly BitSet SeparatorRule;
    public static readonly BitSet NameRule2;
    public static readonly BitSet TokenKind334;
    public static readonly BitSet TokenKind335;
    public static readonly BitSet TokenKind336;
    public static readonly BitSet CloseBlockRule;
    public static readonly BitSet ProgramItemRule;
    public static readonly BitSet FunctionBodyRule;
    public static readonly BitSet DeclaratorRule;
    /// <summary>
    /// Has no initializer, so it is null until some code of this class assigns it, and any member
    /// access before then throws NullReferenceException. Since the class is sealed, protected gives
    /// no wider access than private here.
    /// </summary>
    protected ExpressionParser.ChoiceRule State;
    /// <summary>
    /// Starts null for the same reason as State, and the same null rule applies to it.
    /// </summary>
    protected ExpressionParser.SelectRule Reader;
    /// <summary>
    /// Starts null for the same reason as State, and the same null rule applies to it.
    /// </summary>
    protected ExpressionParser.ExtendedPageDescriptor Writer;
    /// <summary>
    /// In C#, the instance field initializers below (tree, parts, isParsing) run before the
    /// NodeBinding constructor is invoked, and the static tables have been initialized before the
    /// first instance is created. So both are already in place while the base constructor runs and
    /// when InitializeParsers is called.
    /// </summary>
    public ExpressionParser(EvaluationHost host, ParseState3 parseState) 
        : base(host, parseState)
    {
        // Runs only after base(host, parseState) has returned, so the NodeBinding part of the
        // object has been built first. C# cannot run body code before the base call, so this step
        // cannot move ahead of it.
        InitializeParsers();
    }
    /// <summary>
    /// Although it is declared among the instance members, this field is static, so one array
    /// serves every parser, and only type initialization can assign it.
    /// </summary>
    public static readonly string[] TokenNames;

    /// <summary>
    /// Built anew for each instance by the field initializer, before the base constructor runs. The
    /// field is typed as the interface and is not readonly, so code in this class can later swap in
    /// any other IExpressionTree implementation.
    /// </summary>
    protected IExpressionTree tree = new TreeAdapter();

    /// <summary>
    /// Starts as an empty array rather than null, so Length reads 0 and a foreach loop does nothing
    /// before any real value is assigned.
    /// </summary>
    private string[] parts = new string[0];
    /// <summary>
    /// Has no initializer, so the list is null until it is created, and calls such as AddLast or
    /// Count on it fail before then.
    /// </summary>
    private System.Collections.Generic.LinkedList<ElementBase5> pendingDeclarations;

    /// <summary>
    /// The explicit false is the same as the default value for a bool field.
    /// </summary>
    private bool isParsing = false;
    
    /// <summary>
    /// Static, so one value is shared by all parser instances and threads. It is null until
    /// assigned, and a null NumberFormatInfo passed to a .NET parse or format overload means the
    /// current culture is used.
    /// </summary>
    private static System.Globalization.NumberFormatInfo numberFormat = null;
	
	/// <summary>
	/// Static and shared like numberFormat, and null until assigned, so any use of it before
	/// assignment throws NullReferenceException.
	/// </summary>
	private static System.Text.Encoding encoding;

	/// <summary>
	/// Null until assigned, because unlike parts it has no initializer.
	/// </summary>
	private System.Collections.Generic.List<string> names;
	/// <summary>
	/// A bool field that defaults to false until code of this class sets it.
	/// </summary>
	private bool hasLoaded;
}
