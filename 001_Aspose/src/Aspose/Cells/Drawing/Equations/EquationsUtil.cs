/*
 * Converts between the equation model's enum values and their short markup strings, and between
 * math symbols and LaTeX command text, using switch-based mapping methods and static lookup
 * tables. Each parse method sends an unrecognized or null string to a fixed default value, and
 * each writer method turns an unexpected enum value into a default string or null, so none of
 * these switches throws. SymbolConvertLaTex and LaTexConvertSymbol hold the same symbol pairs in
 * opposite directions and serve SymbolToLaTex and LaTexToSymbol. NaryRecords and FuncRecords feed
 * CheckContent, which sorts a LaTeX token into an n-ary operator, a function name or plain text.
 * All tables are static Hashtables, built once before the class is first used and shared by every
 * caller, and keyed either by char or by string, so a lookup must use the same key type.
 */
using System;
using System.Runtime.InteropServices;
 
namespace Aspose.Cells.Drawing.Equations
{
    /// <summary>
    /// Stateless helper class: every member is static and internal, and the only shared data are
    /// the lookup tables, so a change to a table entry affects every caller at once.
    /// </summary>
    internal class EquationsUtil
    {
        /// <summary>
        /// Maps a single symbol character to its LaTeX command. The keys are boxed chars, and a
        /// Hashtable compares keys with Equals, so looking up a string such as "α" finds nothing;
        /// SymbolToLaTex passes the first char instead. The collection initializer calls
        /// Hashtable.Add, which throws on a duplicate key, so adding a character that is already
        /// listed makes the static initializer fail and the whole class unusable. The '⋂' entry
        /// builds its value by concatenation, which yields the same "\bigcap" text as a verbatim
        /// literal would.
        /// </summary>
        internal static System.Collections.Hashtable SymbolConvertLaTex = new System.Collections.Hashtable() { 
        { '∀', @"\forall" }, { '∁', @"\complement" },{ '∃', @"\exists" },{ '∅', @"\varnothing" },{ '∆', @"\triangle" },
        { '∇', @"\triangledown" },{ '∈', @"\in" },{ '∏', @"\prod" },{ '∐', @"\coprod" },{ '∑',  @"\sum" },{ '∧',  @"\wedge" },
        {  '∨' ,  @"\vee" }, { '∩' , @"\cap" }, { '∪' , @"\cup" }, { '∫' , @"\int"  }, { '∬' , @"\iint"  },{ '∭' , @"\iiint" },
        { '∮', @"\oint" },{ '∯', @"\oiint" },{ '∰', @"\oiiint" },{ '∱', @"\unicode{x2231}" },{ '∲', @"\unicode{x2232}" },
        { '∳', @"\unicode{x2233}" }, { '⋀', @"\bigwedge" }, { '⋁', @"\bigvee" }, { '⋂','\\' +@"bigcap" },{ '⋃' , @"\bigcup" },
        {'⨁' , @"\oplus" }, { '⨂' , @"\otimes" }, { '⨀' , @"\odot" },{ '⨄' , @"\uplus" }, { '⟨' , @"\langle" }, { '⟩', @"\rangle" }, { '⌊', @"\lfloor" }, { '⌋', @"\rfloor" },
        { '⌈', @"\lceil" }, { '⌉', @"\rceil" }, { '|', @"\vert" }, { '‖',@"\Vert" },{ '⟦', @"\llbracket" },{ '⟧', @"\rrbracket" },
        { '#', @"\#" }, { '}', @"\}" }, { '{', @"\{" }, { '%', @"\%" }, { '&', @"\&" }, { '_', @"\_" }, { '\\', @"\backslash" },
        { '̇', @"\dot" },{ '̈', @"\ddot" },{ '⃛', @"\dddot" },{ '̂', @"\widehat" },{ '̌', @"\widecheck" },{ '́', @"\acute" },
        { '̀', @"\grave" },{ '̆', @"\breve" },{ '̃', @"\tilde" },{ '̅', @"\bar" },{ '̿', @"\bar{\bar" },{ '⏞', @"\overbrace" },
        { '⏟', @"\underbrace" },{ '⃖', @"\overleftarrow" },{ '⃗', @"\overrightarrow" },{ '⃡', @"\overleftrightarrow" },{ '⃐', @"\overleftharpoon" },
        { '⃑', @"\overrightharpoon" },{ '←', @"\leftarrow" },{ '→', @"\rightarrow" },{ '⇐', @"\Leftarrow" },{ '⇒', @"\Rightarrow" },
        { '↔', @"\leftrightarrow" },{ '⇔', @"\Leftrightarrow" },{ '∞', @"\infty " },
        { 'α',@"\alpha" },{ 'β',@"\beta" },{ 'γ',@"\gamma" },{ 'δ',@"\delta" },{ 'ϵ',@"\epsilon" },{ 'ζ',@"\zeta" },{ 'η',@"\eta" },{ 'θ',@"\theta" },
        {'ι',@"\iota" },{ 'κ',@"\kappa" },{ 'λ',@"\lambda" },{ 'μ',@"\mu" },{ 'ν',@"\nu" },{ 'ξ',@"\xi" },{ 'π',@"\pi" },{ 'ρ',@"\rho" },{ 'σ',@"\sigma" },
        { 'τ',@"\tau" },{ 'υ',@"\upsilon" },{ 'ϕ',@"\phi" },{ 'χ',@"\chi" },{ 'ψ',@"\psi" },{ 'ω',@"\omega" },{ 'ϝ',@"\digamma" }
        };
        /// <summary>
        /// Holds the reverse pairs of SymbolConvertLaTex, keyed by the exact command string with a
        /// char value. Keys are matched as whole strings, including the trailing space in "\infty
        /// ", so "\infty" without the space is not found. LaTexToSymbol reads it. When a symbol is
        /// added to one direction, the matching pair belongs in the other, or a round trip through
        /// SymbolToLaTex and LaTexToSymbol will not return the original character.
        /// </summary>
        internal static System.Collections.Hashtable LaTexConvertSymbol = new System.Collections.Hashtable() { 
        { @"\forall", '∀'}, { @"\complement", '∁' },{ @"\exists",'∃' },{ @"\varnothing", '∅' },{ @"\triangle", '∆'},
        { @"\triangledown", '∇'  },{ @"\in", '∈' },{ @"\prod", '∏' },{ @"\coprod", '∐' },{ @"\sum",  '∑' },{ @"\wedge",  '∧' },
        {  @"\vee" ,  '∨' }, { @"\cap" , '∩'  }, { @"\cup" , '∪'  }, { @"\int"  , '∫'  }, { @"\iint"  ,'∬'  },{ @"\iiint" ,'∭' },
        { @"\oint", '∮'  },{ @"\oiint", '∯'  },{ @"\oiiint", '∰' },{ @"\unicode{x2231}", '∱'  },{ @"\unicode{x2232}", '∲' },
        { @"\unicode{x2233}" , '∳'}, { @"\bigwedge" , '⋀'}, { @"\bigvee" , '⋁'}, { @"\bigcap", '⋂'  },{ @"\bigcup" , '⋃' },
        {@"\oplus" , '⨁' }, { @"\otimes" , '⨂'}, { @"\odot" , '⨀' },{ @"\uplus" , '⨄'  }, { @"\langle" , '⟨' }, { @"\rangle", '⟩'  }, { @"\lfloor" , '⌊'  }, { @"\rfloor", '⌋'  },
        { @"\lceil", '⌈'  }, { @"\rceil" , '⌉' }, { @"\vert" , '|' }, { @"\Vert" , '‖' },{ @"\llbracket" , '⟦' },{ @"\rrbracket" , '⟧'  },
        { @"\#" , '#'  }, { @"\}", '}'  }, { @"\{", '{'  }, { @"\%" , '%' }, { @"\&" , '&' }, { @"\_" , '_' }, { @"\backslash", '\\'},
        { @"\dot" , '̇' },{ @"\ddot", '̈' },{ @"\dddot", '⃛' },{ @"\widehat", '̂'},{ @"\widecheck" , '̌' },{ @"\acute" , '́'},
        { @"\grave" , '̀' },{ @"\breve" , '̆' },{ @"\tilde" , '̃'},{ @"\bar" , '̅'},{ @"\bar{\bar" , '̿' },{ @"\overbrace" , '⏞' },
        { @"\underbrace" , '⏟' },{ @"\overleftarrow" , '⃖'},{ @"\overrightarrow" , '⃗'},{ @"\overleftrightarrow" , '⃡'},{ @"\overleftharpoon" ,'⃐'},
        { @"\overrightharpoon" , '⃑'},{ @"\leftarrow" , '←'},{ @"\rightarrow" , '→'},{ @"\Leftarrow" , '⇐'},{ @"\Rightarrow" , '⇒'},
        { @"\leftrightarrow" , '↔'},{ @"\Leftrightarrow" , '⇔'},{ @"\infty " , '∞'},
        { @"\alpha" , 'α'},{ @"\beta" , 'β'},{ @"\gamma", 'γ' },{ @"\delta" , 'δ'},{ @"\epsilon" , 'ϵ'},{ @"\zeta", 'ζ' },{ @"\eta", 'η' },{ @"\theta", 'θ' },
        { @"\iota", 'ι' },{ @"\kappa", 'κ' },{ @"\lambda", 'λ' },{ @"\mu", 'μ' },{ @"\nu", 'ν' },{ @"\xi", 'ξ' },{ @"\pi", 'π' },{ @"\rho", 'ρ' },{ @"\sigma", 'σ' },
        { @"\tau", 'τ' },{ @"\upsilon", 'υ' },{ @"\phi", 'ϕ' },{ @"\chi", 'χ' },{ @"\psi", 'ψ' },{ @"\omega", 'ω' },{ @"\digamma" , 'ϝ' }
        };
        /// <summary>
        /// Maps a symbol character to the text written for it in MathML output. Most entries map a
        /// character to itself, but some substitute: the minus sign '−' and the combining overline
        /// become "-", the combining double overline becomes "=", and the combining arrows and
        /// harpoons become their spacing forms such as "→". As with the LaTeX table, keys are
        /// chars, and a duplicate key makes the static initializer throw.
        /// </summary>
        internal static System.Collections.Hashtable SymbolConvertMathML = new System.Collections.Hashtable() { 
        { '-', @"-" },{ '±', @"±" },{ '<', @"<" },{ '=', @"=" },{ '>', @">" },{ '×', @"×" },{ '÷', @"÷" },{ 'ı', @"ı" },{ 'ȷ', @"ȷ" },
        { 'Δ', @"Δ" },{ '′', @"′" },{ '″', @"″" },{ '‴', @"‴" },{ '∀', @"∀" },{ '∁', @"∁" },{ '∂', @"∂" },{ '∃', @"∃" },{ '∄', @"∄" },
        { '∅', @"∅" },{ '∆', @"∆" },{ '∇', @"∇" },{ '∈', @"∈" },{ '∉', @"∉" },{ '∊', @"∊" },{ '∋', @"∋" },{ '∌', @"∌" },{ '∍', @"∍" },
        { '∎', @"∎" },{ '∏', @"∏" },{ '∐', @"∐" },{ '∑', @"∑" },{ '−', @"-" },{ '∝', @"∝" },{ '∧', @"∧" },{ '∨', @"∨" },{ '∩', @"∩" },
        { '∪', @"∪" },{ '∫', @"∫" },{ '∬', @"∬" },{ '∭', @"∭" },{ '⨌', @"⨌" },{ '∮', @"∮" },{ '∯', @"∯" },{ '∰', @"∰" },{ '∱', @"∱" },
        { '∲', @"∲" },{ '∳', @"∳" },{ '≈', @"≈" },{ '≠', @"≠" },{ '≤', @"≤" },{ '≥', @"≥" },{ '⋀', @"⋀" },{ '⋁', @"⋁" },{ '⋂', @"⋂" },
        { '⋃', @"⋃" },{ '⨁', @"⨁" },{ '⨂', @"⨂" },{ '⨀', @"⨀" },{ '⨄', @"⨄" },{ '⟨', @"⟨" },{ '⟩', @"⟩" },{ '⌊', @"⌊" },{ '⌋', @"⌋" },
        {'⌈', @"⌈"},{'⌉', @"⌉"},{ '|', @"|" },{ '‖', @"‖" },{'⟦', @"⟦"},{ '⟧', @"⟧" },{ '#', @"#" },{ '}', @"}" },{ '{', @"{" },{ '%', @"%" },
        { '&', @"&" },{ '_', @"_" },{ '\\', @"\" },{ '̇', @"̇" },{ '̈', @"̈" },{ '⃛', @"⃛" },{ '̂', @"̂" },{ '̌', @"̌" },{ '́', @"́" },{ '̀', @"̀" },{ '̆', @"̆" },
        { '̃', @"̃" },{ '̅', @"-" },{ '̿', @"=" },{ '⏞', @"⏞" },{ '⏟', @"⏟" },{ '⃖', @"←" },{ '⃗', @"→" },{ '⃡', @"↔" },{ '⃐', @"↼" },{ '⃑', @"⇀" },
        { '←', @"←" },{ '→', @"→" },{ '⇐', @"⇐" },{ '⇒', @"⇒" },{ '↔', @"↔" },{ '⇔', @"⇔" },{ '↦', @"↦" },{ '↼', @"↼" },{ '⇀', @"⇀" },
        { '∞', @"∞"},{ '…', @"…"},{ '⋮', @"⋮"},{ '⋯', @"⋯"},{ '⋰', @"⋰"},{ '⋱', @"⋱"},{ '⋅', @"⋅"},{ '⨯', @"⨯"},{ '∘', @"∘"},{ '°', @"°"},
        { '∠', @"∠"},{ '∡', @"∡"},{ '∟', @"∟"},{ '⦜', @"⦜"},{ '⊿', @"⊿"},{ '○', @"○"},{ '△', @"△"},{ '□', @"□"},{ '▱', @"▱"},{ '∥', @"∥"},{ '∦', @"∦"},
        { '⊥', @"⊥"},{ '≅', @"≅"},{ '¬', @"¬"},{ '⊻', @"⊻"},{ '◻', @"◻"},{ '◊', @"◊"},{ '⊢', @"⊢"},{ '⊨', @"⊨"},{ '∴', @"∴"},{ '⊆', @"⊆"},{ '⊈', @"⊈"},
        { '⊂', @"⊂"},{ '⊄', @"⊄"},{ '⊇', @"⊇"},{ '⊉', @"⊉"},{ '⊃', @"⊃"},{ '⊅', @"⊅"},{ '∖', @"∖"},{ 'α', @"α"},{ 'β', @"β"},{ 'γ', @"γ"},{ 'δ', @"δ"},
        { 'ϵ', @"ϵ"},{ 'ζ', @"ζ"},{ 'η', @"η"},{ 'θ', @"θ"},{ 'ι', @"ι"},{ 'κ', @"κ"},{ 'λ', @"λ"},{ 'μ', @"μ"},{ 'ν', @"ν"},{ 'ξ', @"ξ"},{ 'π', @"π"},
        { 'ρ', @"ρ"},{ 'σ', @"σ"},{ 'τ', @"τ"},{ 'υ', @"υ"},{ 'ϕ', @"ϕ"},{ 'χ', @"χ"},{ 'ψ', @"ψ"},{ 'ω', @"ω"},{ 'ϝ', @"ϝ" }
        }; 
        /// <summary>
        /// Subset of the LaTeX commands that CheckContent treats as n-ary operators, each mapped to
        /// its symbol char. It also lists \wedge, \vee, \cap and \cup, so those tokens are
        /// classified as n-ary even though they also have entries in the plain symbol table.
        /// </summary>
        internal static System.Collections.Hashtable NaryRecords = new System.Collections.Hashtable() { 
        { @"\prod", '∏' },{ @"\coprod", '∐' },{ @"\sum",  '∑' },{ @"\wedge",  '∧' },
        {  @"\vee" ,  '∨' }, { @"\cap" , '∩'  }, { @"\cup" , '∪'  }, { @"\int"  , '∫'  }, { @"\iint"  ,'∬'  },{ @"\iiint" ,'∭' },
        { @"\oint", '∮'  },{ @"\oiint", '∯'  },{ @"\oiiint", '∰' },{ @"\unicode{x2231}", '∱'  },{ @"\unicode{x2232}", '∲' },
        { @"\unicode{x2233}" , '∳'}, { @"\bigwedge" , '⋀'}, { @"\bigvee" , '⋁'}, { @"\bigcap", '⋂'  },{ @"\bigcup" , '⋃' }
        }; 
        /// <summary>
        /// Maps LaTeX function commands to the plain function name that CheckContent stores as
        /// content. Keys are matched exactly as written, so the entries that begin with
        /// "\operatorname{" and stop before a closing brace only match a token cut at that same
        /// point.
        /// </summary>
        internal static System.Collections.Hashtable FuncRecords = new System.Collections.Hashtable() { 
        { @"\sin", "sin" },{ @"\tan", "tan" },{ @"\sec", "sec" },{ @"\cos", "cos" },{ @"\cot", "cot" },{ @"\csc", "csc" },
        { @"\arcsin", "arcsin" },{ @"\arccos", "arccos" },{ @"\arctan", "arctan" },{ @"\arccot", "arccot" },{ @"\arcsec", "arcsec" },{ @"\arccsc", "arccsc" },
        { @"\operatorname{arccot", "arccot" },{ @"\operatorname{arcsec", "arcsec" },{ @"\operatorname{arccsc", "arccsc" },{ @"\sinh", "sinh" },{ @"\cosh", "cosh" },
        { @"\tanh", "tanh" },{ @"\coth", "coth" },{ @"\operatorname{sech", "sech" },{ @"\operatorname{csch", "csch" },{ @"\operatorname{sh" , "sh"},
        { @"\operatorname{ch" , "ch"},{ @"\operatorname{th" , "th"},{ @"\operatorname{coth" , "coth"},{ @"\operatorname{sgn" , "sgn"}
        };
        /// <summary>
        /// Reads an on/off attribute: only "on", in any letter case, gives true. String.Compare
        /// with ignoreCase true returns nonzero for null, "off", "1" or any other text, so all of
        /// those give false.
        /// </summary>
        internal static bool GetOnOffValue(string val)
        {
            return (String.Compare(val, "on", true) == 0);
        }
        /// <summary>
        /// Writes a bool as "1" or "0"; OnOffToString is the variant for attributes stored as "on"
        /// or "off".
        /// </summary>
        internal static string CvbToString(bool val)
        {
            return val ? "1" : "0";
        }
        internal static string OnOffToString(bool val)
        {
            return val ? "on" : "off";
        }
        /// <summary>
        /// Parses a horizontal justification string. The switch is case-sensitive, so "Center" or
        /// null fall to the default branch and give CenterGroup, the same value "centerGroup" maps
        /// to.
        /// </summary>
        internal static EquationHorizontalJustificationType StringToHorizontalJustificationType(string s)
        {
            switch (s)
            {
                case "center":
                    return EquationHorizontalJustificationType.Center;
                case "centerGroup":
                    return EquationHorizontalJustificationType.CenterGroup;
                case "left":
                    return EquationHorizontalJustificationType.Left;
                case "right":
                    return EquationHorizontalJustificationType.Right;
                // Unknown text becomes CenterGroup, which HorizontalJustificationTypeToString
                // writes back as "centerGroup", so a round trip replaces an unrecognized value
                // rather than keeping it.
                default:
                    return EquationHorizontalJustificationType.CenterGroup;
            }
        }
        /// <summary>
        /// Inverse of StringToHorizontalJustificationType; the four named values round-trip
        /// exactly, and any other enum value is written as "centerGroup".
        /// </summary>
        internal static string HorizontalJustificationTypeToString(EquationHorizontalJustificationType JsType)
        {
            switch (JsType)
            {
                case EquationHorizontalJustificationType.Center:
                    return "center";
                case EquationHorizontalJustificationType.CenterGroup:
                    return "centerGroup";
                case EquationHorizontalJustificationType.Left:
                    return "left";
                case EquationHorizontalJustificationType.Right:
                    return "right";
                default:
                    return "centerGroup";
            }
        }
        /// <summary>
        /// Parses vertical justification; only "top" and "bot" are recognized, matched
        /// case-sensitively, and everything else, including null, becomes Top.
        /// </summary>
        internal static EquationVerticalJustificationType StringToVerticalJustificationType(string s)
        {
            switch (s)
            {
                case "top":
                    return EquationVerticalJustificationType.Top;
                // The bottom value is spelled "bot", not "bottom"; TopBottom parsing below uses
                // the same spelling.
                case "bot":
                    return EquationVerticalJustificationType.Bottom;
                default:
                    return EquationVerticalJustificationType.Top;
            }
        }
        /// <summary>
        /// Writes vertical justification; Top and Bottom round-trip with
        /// StringToVerticalJustificationType.
        /// </summary>
        internal static string VerticalJustificationTypeToString(EquationVerticalJustificationType val)
        {
            switch (val)
            {
                case EquationVerticalJustificationType.Top:
                    return "top";
                case EquationVerticalJustificationType.Bottom:
                    return "bot";
                // Any other enum value is written as "center", a string
                // StringToVerticalJustificationType has no case for, so reading it back gives Top.
                default:
                    return "center";
            }
        }
        /// <summary>
        /// Maps an equation element's tag name to the node type used to build the equation tree.
        /// Matching is exact and case-sensitive, so a name that still carries a namespace prefix,
        /// or differs in case, is not matched.
        /// </summary>
        internal static EquationNodeType GetMathNodeType(string s)
        {
            // Several tags name parts of a larger construct rather than a whole equation: "e" is a
            // base, "sup" and "sub" are script parts, "num" and "den" are fraction parts, "deg" is
            // a radical degree and "fName" is a function name; "lim" here is the limit argument,
            // while "limLow" and "limUpp" are the lower and upper limit constructs.
            switch (s)
            {
                case "oMathPara":
                    return EquationNodeType.EquationParagraph;
                case "oMath":
                    return EquationNodeType.MathematicalEquation;
                case "sSup":
                    return EquationNodeType.SuperscriptEquation;
                case "e":
                    return EquationNodeType.Base;
                case "sup":
                    return EquationNodeType.Superscript;
                case "f":
                    return EquationNodeType.FractionEquation;
                case "den":
                    return EquationNodeType.Denominator;
                case "num":
                    return EquationNodeType.Numerator;
                case "func":
                    return EquationNodeType.FunctionEquation;
                case "fName":
                    return EquationNodeType.FunctionName;
                case "d":
                    return EquationNodeType.DelimiterEquation;
                case "nary":
                    return EquationNodeType.NaryEquation;
                case "sub":
                    return EquationNodeType.Subscript;
                case "rad":
                    return EquationNodeType.RadicalEquation;
                case "sPre":
                    return EquationNodeType.PreSubSupEquation;
                case "sSub":
                    return EquationNodeType.SubscriptEquation;
                case "deg":
                    return EquationNodeType.Degree;
                case "acc":
                    return EquationNodeType.AccentEquation;
                case "bar":
                    return EquationNodeType.BarEquation;
                case "box":
                    return EquationNodeType.BoxEquation;
                case "sSubSup":
                    return EquationNodeType.SubSupEquation;
                case "borderBox":
                    return EquationNodeType.BorderBoxEquation;
                case "groupChr":
                    return EquationNodeType.GroupCharacterEquation;
                case "m":
                    return EquationNodeType.MatrixEquation;
                case "mr":
                    return EquationNodeType.MatrixRow;
                case "limLow":
                    return EquationNodeType.LowerLimit;
                case "limUpp":
                    return EquationNodeType.UpperLimit;
                case "lim":
                    return EquationNodeType.Limit;
                case "eqArr":
                    return EquationNodeType.ArrayEquation;
                // Any tag not listed, including null, gives UnKnow, which leaves callers to decide
                // whether to skip or keep that element.
                default:
                    return EquationNodeType.UnKnow;
            }
        }
        /// <summary>
        /// Parses a fraction type from its short form: "bar", "lin", "noBar" or "skw". Anything
        /// else, including null, gives Bar, so a fraction with an unreadable type is still drawn
        /// with a bar.
        /// </summary>
        internal static EquationFractionType StringToFractionType(string s)
        {
            switch (s)
            {
                case "bar":
                    return EquationFractionType.Bar;
                case "lin":
                    return EquationFractionType.Linear;
                case "noBar":
                    return EquationFractionType.NoBar;
                case "skw":
                    return EquationFractionType.Skewed;
                // Default matches the "bar" case, so unknown input and "bar" cannot be told apart
                // afterwards.
                default:
                    return EquationFractionType.Bar;
            }
        }
        /// <summary>
        /// Inverse of StringToFractionType; the four named values round-trip, and any other value
        /// is written as "bar".
        /// </summary>
        internal static string FractionTypeToString(EquationFractionType ft)
        {
            switch (ft)
            {
                case EquationFractionType.Bar:
                    return "bar";
                case EquationFractionType.Linear:
                    return "lin";
                case EquationFractionType.NoBar:
                    return "noBar";
                case EquationFractionType.Skewed:
                    return "skw";
                default:
                    return "bar";
            }
        }
        /// <summary>
        /// Parses a delimiter shape; only "centered" and "match" are recognized, and all else gives
        /// Centered.
        /// </summary>
        internal static EquationDelimiterShapeType StringToDelimiterShapeType(string s)
        {
            switch (s)
            {
                case "centered":
                    return EquationDelimiterShapeType.Centered;
                case "match":
                    return EquationDelimiterShapeType.Match;
                // Centered is both a named case and the fallback, so FractionTypeToString-style
                // round trips turn unknown input into "centered".
                default:
                    return EquationDelimiterShapeType.Centered;
            }
        }
        /// <summary>
        /// Inverse of StringToDelimiterShapeType; unexpected enum values are written as "centered".
        /// </summary>
        internal static string DelimiterShapeTypeToString(EquationDelimiterShapeType d)
        {
            switch (d)
            {
                case EquationDelimiterShapeType.Centered:
                    return "centered";
                case EquationDelimiterShapeType.Match:
                    return "match";
                default:
                    return "centered";
            }
        }
        /// <summary>
        /// Parses where an operator's limits sit: "subSup" places them as scripts, "undOvr" above
        /// and below. Anything else gives UndOvr.
        /// </summary>
        internal static EquationLimitLocationType StringToLimitLocationType(string s)
        {
            switch (s)
            {
                case "subSup":
                    return EquationLimitLocationType.SubSup;
                case "undOvr":
                    return EquationLimitLocationType.UndOvr;
                // The fallback is UndOvr, not SubSup, so a missing or unreadable value puts limits
                // above and below.
                default:
                    return EquationLimitLocationType.UndOvr;
            }
        }
        /// <summary>
        /// Inverse of StringToLimitLocationType; any other enum value is written as "undOvr".
        /// </summary>
        internal static string LimitLocationTypeToString(EquationLimitLocationType d)
        {
            switch (d)
            {
                case EquationLimitLocationType.SubSup:
                    return "subSup";
                case EquationLimitLocationType.UndOvr:
                    return "undOvr";
                default:
                    return "undOvr";
            }
        }
        /// <summary>
        /// Parses a top/bottom position for a character such as a group character; "top" and "bot"
        /// are recognized, and all else, including null, gives Top.
        /// </summary>
        internal static EquationCharacterPositionType StringToTopBottom(string s)
        {
            switch (s)
            {
                case "top":
                    return EquationCharacterPositionType.Top;
                case "bot":
                    return EquationCharacterPositionType.Bottom;
                default:
                    return EquationCharacterPositionType.Top;
            }
        }
        /// <summary>
        /// Inverse of StringToTopBottom; Top and Bottom round-trip, other values are written as
        /// "top".
        /// </summary>
        internal static string TopBottomToString(EquationCharacterPositionType val)
        {
            switch (val)
            {
                case EquationCharacterPositionType.Top:
                    return "top";
                case EquationCharacterPositionType.Bottom:
                    return "bot";
                default:
                    return "top";
            }
        }
        /// <summary>
        /// Returns the one-character symbol for an operator type. It covers the same operators,
        /// with the same characters, as StringToMathOptType, so these values round-trip; for
        /// example NarySummation gives "∑" and "∑" gives NarySummation back.
        /// </summary>
        internal static string MathOptTypeToString(EquationMathematicalOperatorType val)
        {
            switch (val)
            {
                case EquationMathematicalOperatorType.ForAll:
                    return "∀";
                case EquationMathematicalOperatorType.Complement:
                    return "∁";
                case EquationMathematicalOperatorType.PartialDifferential:
                    return "∂";
                case EquationMathematicalOperatorType.Exists:
                    return "∃";
                case EquationMathematicalOperatorType.NotExists:
                    return "∄";
                case EquationMathematicalOperatorType.EmptySet:
                    return "∅";
                case EquationMathematicalOperatorType.Increment:
                    return "∆";
                case EquationMathematicalOperatorType.Nabla:
                    return "∇";
                case EquationMathematicalOperatorType.ElementOf:
                    return "∈";
                case EquationMathematicalOperatorType.NotAnElementOf:
                    return "∉";
                case EquationMathematicalOperatorType.SmallElementOf:
                    return "∊";
                case EquationMathematicalOperatorType.Contain:
                    return "∋";
                case EquationMathematicalOperatorType.NotContain:
                    return "∌";
                case EquationMathematicalOperatorType.SmallContain:
                    return "∍";
                case EquationMathematicalOperatorType.EndOfProof:
                    return "∎";
                case EquationMathematicalOperatorType.NaryProduct:
                    return "∏";
                case EquationMathematicalOperatorType.NaryCoproduct:
                    return "∐";
                case EquationMathematicalOperatorType.NarySummation:
                    return "∑";
                case EquationMathematicalOperatorType.LogicalAnd:
                    return "∧";
                case EquationMathematicalOperatorType.LogicalOr:
                    return "∨";
                case EquationMathematicalOperatorType.Intersection:
                    return "∩";
                case EquationMathematicalOperatorType.Union:
                    return "∪";
                case EquationMathematicalOperatorType.Integral:
                    return "∫";
                case EquationMathematicalOperatorType.DoubleIntegral:
                    return "∬";
                case EquationMathematicalOperatorType.TripleIntegral:
                    return "∭";
                case EquationMathematicalOperatorType.ContourIntegral:
                    return "∮";
                case EquationMathematicalOperatorType.SurfaceIntegral:
                    return "∯";
                case EquationMathematicalOperatorType.VolumeIntegral:
                    return "∰";
                case EquationMathematicalOperatorType.Clockwise:
                    return "∱";
                case EquationMathematicalOperatorType.ClockwiseContourIntegral:
                    return "∲";
                case EquationMathematicalOperatorType.AnticlockwiseContourIntegral:
                    return "∳";
                case EquationMathematicalOperatorType.NaryLogicalAnd:
                    return "⋀";
                case EquationMathematicalOperatorType.NaryLogicalOr:
                    return "⋁";
                case EquationMathematicalOperatorType.NaryIntersection:
                    return "⋂";
                case EquationMathematicalOperatorType.NaryUnion:
                    return "⋃";
                // Operator types without a symbol give null, so callers must check for null before
                // writing or concatenating the result.
                default:
                    return null;
            }
        }
        /// <summary>
        /// Matches the whole string, so "∑" gives NarySummation but "∑x" or a space-padded "∑ " do
        /// not match.
        /// </summary>
        internal static EquationMathematicalOperatorType StringToMathOptType(string val)
        {
            switch (val)
            {
                case "∀":
                    return EquationMathematicalOperatorType.ForAll;
                case "∁":
                    return EquationMathematicalOperatorType.Complement;
                case "∂":
                    return EquationMathematicalOperatorType.PartialDifferential;
                case "∃":
                    return EquationMathematicalOperatorType.Exists;
                case "∄":
                    return EquationMathematicalOperatorType.NotExists;
                case "∅":
                    return EquationMathematicalOperatorType.EmptySet;
                case "∆":
                    return EquationMathematicalOperatorType.Increment;
                case "∇":
                    return EquationMathematicalOperatorType.Nabla;
                case "∈":
                    return EquationMathematicalOperatorType.ElementOf;
                case "∉":
                    return EquationMathematicalOperatorType.NotAnElementOf;
                case "∊":
                    return EquationMathematicalOperatorType.SmallElementOf;
                case "∋":
                    return EquationMathematicalOperatorType.Contain;
                case "∌":
                    return EquationMathematicalOperatorType.NotContain;
                case "∍":
                    return EquationMathematicalOperatorType.SmallContain;
                case "∎":
                    return EquationMathematicalOperatorType.EndOfProof;
                case "∏":
                    return EquationMathematicalOperatorType.NaryProduct;
                case "∐":
                    return EquationMathematicalOperatorType.NaryCoproduct;
                case "∑":
                    return EquationMathematicalOperatorType.NarySummation;
                case "∧":
                    return EquationMathematicalOperatorType.LogicalAnd;
                case "∨":
                    return EquationMathematicalOperatorType.LogicalOr;
                case "∩":
                    return EquationMathematicalOperatorType.Intersection;
                case "∪":
                    return EquationMathematicalOperatorType.Union;
                case "∫":
                    return EquationMathematicalOperatorType.Integral;
                case "∬":
                    return EquationMathematicalOperatorType.DoubleIntegral;
                case "∭":
                    return EquationMathematicalOperatorType.TripleIntegral;
                case "∮":
                    return EquationMathematicalOperatorType.ContourIntegral;
                case "∯":
                    return EquationMathematicalOperatorType.SurfaceIntegral;
                case "∰":
                    return EquationMathematicalOperatorType.VolumeIntegral;
                case "∱":
                    return EquationMathematicalOperatorType.Clockwise;
                case "∲":
                    return EquationMathematicalOperatorType.ClockwiseContourIntegral;
                case "∳":
                    return EquationMathematicalOperatorType.AnticlockwiseContourIntegral;
                case "⋀":
                    return EquationMathematicalOperatorType.NaryLogicalAnd;
                case "⋁":
                    return EquationMathematicalOperatorType.NaryLogicalOr;
                case "⋂":
                    return EquationMathematicalOperatorType.NaryIntersection;
                case "⋃":
                    return EquationMathematicalOperatorType.NaryUnion;
                // Unlisted text, null and the empty string all give Unknown rather than throwing.
                default:
                    return EquationMathematicalOperatorType.Unknown;
            }
        }
        /// <summary>
        /// Converts symbol text to its LaTeX command by looking up only the first character. For
        /// example "α" gives "\alpha", and "αβ" also gives just "\alpha" because the rest of the
        /// string is dropped; "x" has no entry and is returned unchanged.
        /// </summary>
        internal static string SymbolToLaTex(string val)
        {
            // Guard needed because val[0] would throw on an empty string; null and "" are returned
            // as they came in.
            if (val == null || val == "")
            {
                return val;
            }
            else
            {
                // The lookup key is a char, matching the char keys of SymbolConvertLaTex; a
                // missing key yields null, and "as string" also yields null for a non-string
                // value.
                string content = SymbolConvertLaTex[val[0]] as string;
                // No mapping means the input passes through unchanged rather than being replaced
                // by an empty command.
                if (content == null || content == "")
                {
                    return val;
                }
                else
                {
                    return content;
                }
            }
        }
        /// <summary>
        /// Converts a whole LaTeX command string back to its symbol. For example "\sum" gives "∑",
        /// while "\foo" or "\infty" without its trailing space have no entry and are returned
        /// unchanged.
        /// </summary>
        internal static string LaTexToSymbol(string val)
        {
            if (val == null || val == "")
            {
                return val;
            }
            else
            {
                // Appending "" turns the boxed char into a one-character string; for a missing key
                // it turns null into "", so content is never null here and the empty check below
                // is what detects a miss.
                string content = LaTexConvertSymbol[val]+"";
                // A miss returns the original command text, so unknown commands survive the
                // conversion instead of being lost.
                if (content == null || content == "")
                {
                    return val;
                }
                else
                {
                    return content;
                }
            }
        }
        /// <summary>
        /// True only when the whole string is one of the nine integral symbols, from "∫" through
        /// the contour forms "∱", "∲" and "∳". Summation and product symbols, null, or an integral
        /// followed by other text such as "∫x" give false.
        /// </summary>
        internal static bool IsIntegral(string val)
        {
            bool result = false;
            // The switch has no default, so result keeps its initial false for every unlisted
            // value.
            switch (val)
            {
                case "∫":
                case "∬":
                case "∭":
                case "∮":
                case "∯":
                case "∰":
                case "∱":
                case "∲":
                case "∳":               
                    result = true;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Returns the character for an accent or arrow type. Most results are combining marks that
        /// attach to the preceding base character; the last six are ordinary spacing arrows. The
        /// same values appear in StringToCombiningCharType, so each one round-trips.
        /// </summary>
        internal static string CombiningCharTypeToString(EquationCombiningCharacterType val)
        {
            switch (val)
            {
                case EquationCombiningCharacterType.DotAbove:
                    return "̇";
                case EquationCombiningCharacterType.Diaeresis:
                    return "̈";
                case EquationCombiningCharacterType.ThreeDotsAbove:
                    return "⃛";
                case EquationCombiningCharacterType.CircumflexAccent:
                    return "̂";
                case EquationCombiningCharacterType.Caron:
                    return "̌";
                case EquationCombiningCharacterType.AcuteAccent:
                    return "́";
                case EquationCombiningCharacterType.GraveAccent:
                    return "̀";
                case EquationCombiningCharacterType.Breve:
                    return "̆";
                case EquationCombiningCharacterType.Tilde:
                    return "̃";
                case EquationCombiningCharacterType.Overline:
                    return "̅";
                case EquationCombiningCharacterType.DoubleOverline:
                    return "̿";
                case EquationCombiningCharacterType.TopCurlyBracket:
                    return "⏞";
                case EquationCombiningCharacterType.BottomCurlyBracket:
                    return "⏟";
                case EquationCombiningCharacterType.LeftArrowAbove:
                    return "⃖";
                case EquationCombiningCharacterType.RightArrowAbove:
                    return "⃗";
                case EquationCombiningCharacterType.LeftRightArrowAbove:
                    return "⃡";
                case EquationCombiningCharacterType.LeftHarpoonAbove:
                    return "⃐";
                case EquationCombiningCharacterType.RightHarpoonAbove:
                    return "⃑";
                case EquationCombiningCharacterType.LeftwardsArrow:
                    return "←";
                case EquationCombiningCharacterType.RightwardsArrow:
                    return "→";
                case EquationCombiningCharacterType.LeftRightArrow:
                    return "↔";
                case EquationCombiningCharacterType.LeftwardsDoubleArrow:
                    return "⇐";
                case EquationCombiningCharacterType.RightwardsDoubleArrow:
                    return "⇒";
                case EquationCombiningCharacterType.LeftRightDoubleArrow:
                    return "⇔";
                // Unmapped types give null, so a caller that writes the result must handle a
                // missing character.
                default:
                    return null;
            }
        }
        /// <summary>
        /// Matches the whole string against single characters; a base letter followed by a
        /// combining mark, such as "a" plus a dot above, does not match and gives Unknown.
        /// </summary>
        internal static EquationCombiningCharacterType StringToCombiningCharType(string val)
        {
            switch (val)
            {
                case "̇":
                    return EquationCombiningCharacterType.DotAbove;
                case "̈":
                    return EquationCombiningCharacterType.Diaeresis;
                case "⃛":
                    return EquationCombiningCharacterType.ThreeDotsAbove;
                case "̂":
                    return EquationCombiningCharacterType.CircumflexAccent;
                case "̌":
                    return EquationCombiningCharacterType.Caron;
                case "́":
                    return EquationCombiningCharacterType.AcuteAccent;
                case "̀":
                    return EquationCombiningCharacterType.GraveAccent;
                case "̆":
                    return EquationCombiningCharacterType.Breve;
                case "̃":
                    return EquationCombiningCharacterType.Tilde;
                case "̅":
                    return EquationCombiningCharacterType.Overline;
                case "̿":
                    return EquationCombiningCharacterType.DoubleOverline;
                case "⏞":
                    return EquationCombiningCharacterType.TopCurlyBracket;
                case "⏟":
                    return EquationCombiningCharacterType.BottomCurlyBracket;
                case "⃖":
                    return EquationCombiningCharacterType.LeftArrowAbove;
                case "⃗":
                    return EquationCombiningCharacterType.RightArrowAbove;
                case "⃡":
                    return EquationCombiningCharacterType.LeftRightArrowAbove;
                case "⃐":
                    return EquationCombiningCharacterType.LeftHarpoonAbove;
                case "⃑":
                    return EquationCombiningCharacterType.RightHarpoonAbove;
                case "←":
                    return EquationCombiningCharacterType.LeftwardsArrow;
                case "→":
                    return EquationCombiningCharacterType.RightwardsArrow;
                case "↔":
                    return EquationCombiningCharacterType.LeftRightArrow;
                case "⇐":
                    return EquationCombiningCharacterType.LeftwardsDoubleArrow;
                case "⇒":
                    return EquationCombiningCharacterType.RightwardsDoubleArrow;
                case "⇔":
                    return EquationCombiningCharacterType.LeftRightDoubleArrow;
                // Unlisted characters, null and the empty string all give Unknown.
                default:
                    return EquationCombiningCharacterType.Unknown;
            }
        }
        /// <summary>
        /// Classifies one LaTeX token and returns its content with a node type. An n-ary match is
        /// checked first, so a command present in both tables would be treated as n-ary. For
        /// example "\sum" gives content "∑" with NaryEquation, "\sin" gives "sin" with
        /// FunctionEquation, and "x" gives "x" with the NodeType left as the new ParsingRecord set
        /// it. A null val throws, because a Hashtable indexer rejects a null key.
        /// </summary>
        internal static ParsingRecord CheckContent(string val)
        {
            // A fresh record per call, so results from earlier tokens are never carried over.
            ParsingRecord result = new ParsingRecord();
            string res = "";
            // Reads the table twice, once to test and once to take the value; a miss returns null,
            // so the test cannot confuse a missing entry with a stored one.
            if (NaryRecords[val] != null)
            {
                res += NaryRecords[val];
                result.NodeType = EquationNodeType.NaryEquation;
            }
            else if (FuncRecords[val] != null)
            {
                // Appending the function name to the empty res stores it as a string; the n-ary
                // branch does the same to turn its char into a one-character string.
                res += FuncRecords[val];
                result.NodeType = EquationNodeType.FunctionEquation;
            }
            else
            {
                // Tokens found in neither table are kept as given, which is how plain variables
                // and numbers pass through.
                res = val;
            }                
            // Content is set on every path; only the two table branches also set NodeType.
            result.Content = res;
            return result;
        }
    }
}
