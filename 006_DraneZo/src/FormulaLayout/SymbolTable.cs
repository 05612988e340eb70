/*
 * Maps LaTeX symbol commands to Unicode text and lays each one out as one glyph box. The static
 * table of SymbolEntry rows is the only data. FindSymbol searches it by command, in exact or
 * longest-prefix mode, and FindSymbolByValue searches it by rendered text. Matches answers with an
 * exact lookup. Render looks the command up again, builds the glyph through CreateSymbolBoxes,
 * moves the x position and stores the index of the command's last character in int_0. None of the
 * nine operator names in BigOperatorHandler's table appear in this table.
 */
using ns0;
using ns10;
using System;
using System.Collections;
namespace FormulaLayout
{
	internal sealed partial class SymbolTable : DecoratorCommandBase
	{
		public sealed partial class SymbolEntry
		{
			/// <summary>
			/// Holds one table row: the command with its backslash, the text it renders as, and a
			/// flag that is true for text-mode commands such as \aa or \textdollar. The values are
			/// stored exactly as given, with no check for null or empty strings.
			/// </summary>
			public SymbolEntry(string latex, string unicode, bool isTextMode)
			{
				this.string_0 = latex;
				this.string_1 = unicode;
				this.bool_0 = isTextMode;
			}
			/// <summary>
			/// Returns the command including its leading backslash. FindSymbol compares against
			/// this value, and Render uses its length to move the index.
			/// </summary>
			public string Latex()
			{
				return this.string_0;
			}
			/// <summary>
			/// The rendered text is usually one character but not always, since \SS gives the two
			/// letters SS. Several commands also share one character, for example \le and \leq both
			/// give ≤.
			/// </summary>
			public string Unicode()
			{
				return this.string_1;
			}
			/// <summary>
			/// This is true for the accented and special letters such as \ss or \AE and for the
			/// \text... commands, and false for math symbols, Greek letters and relations.
			/// </summary>
			public bool IsTextMode()
			{
				return this.bool_0;
			}
		}
		/// <summary>
		/// Always reports the handler as active; nothing in this class turns it off.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public override bool IsActive()
		{
			return true;
		}
		/// <summary>
		/// Scans the table in array order and returns the first entry that matches, taking the
		/// longest matching command in prefix mode, or null when none does. The command is
		/// trimmed first, so surrounding spaces never stop a match.
		/// </summary>
		public static SymbolTable.SymbolEntry FindSymbol(string command, bool exact)
		{
			// String.Trim removes leading and trailing white space, including tabs and line
			// breaks. It also strips the space that belongs to the control-space command "\ ".
			string text = command.Trim();
			// This restores that one case. A command such as "\ " trims to a lone backslash, and
			// since the untrimmed text still contains backslash-space, text becomes "\ " and
			// matches the first table row, which renders a space. A lone "\" with no space after
			// it matches nothing in either mode, because every table command is at least two
			// characters long.
			if (text == "\\" && command.Contains("\\ "))
			{
				text = "\\ ";
			}
			// In prefix mode the longest matching command wins, so "\\leq" returns the ≤ entry
			// for "\\leq" instead of stopping early at "\\le". When a name appears twice, only
			// the first entry can ever be returned.
			SymbolTable.SymbolEntry best = null;
			// The whole table is scanned on every prefix-mode call. Exact mode stops at the first
			// equal row.
			foreach (SymbolTable.SymbolEntry current in SymbolTable.class147_0)
			{
				if (exact)
				{
					// Equality is ordinal and case-sensitive, so \Delta and \delta, \L and \l, or
					// \Re and \re are told apart, and "\alph" or "\alphas" find nothing in this
					// mode.
					if (text.Equals(current.Latex()))
					{
						return current;
					}
				}
				else
				{
					// A row is taken when the text begins with its command and that command is
					// strictly longer than the best so far. For "\inftyx" the rows \i, \in and
					// \infty all match, and \infty, with six characters, is kept. For "\negx" the
					// rows \ne and \neg match and \neg wins.
					if (text.StartsWith(current.Latex()) && (best == null || current.Latex().Length > best.Latex().Length))
					{
						best = current;
					}
				}
			}
			// This is null when nothing matched, in either mode.
			return best;
		}
		/// <summary>
		/// Searches by rendered text with an exact, ordinal comparison. "≤" yields \leq rather than
		/// \le or \leqslant, "†" yields \dag rather than \dagger or \textdagger, and "$" yields \$
		/// rather than \textdollar. Two-character text such as "SS" is matched whole. Value must
		/// not be null, since Equals is called on it.
		/// </summary>
		public static SymbolTable.SymbolEntry FindSymbolByValue(string value)
		{
			foreach (SymbolTable.SymbolEntry current in SymbolTable.class147_0)
			{
				if (value.Equals(current.Unicode()))
				{
					return current;
				}
			}
			return null;
		}
		/// <summary>
		/// Uses the trimmed exact lookup, so "\alpha " matches but "\alphabet" does not. A prefix
		/// match is never enough here.
		/// </summary>
		public override bool Matches(string command)
		{
			return SymbolTable.FindSymbol(command, true) != null;
		}
		public override IList Render(string command, ParseContext context, BoxFactory.Position position, int index)
		{
			// Index points at the command's backslash inside the larger string, and the name is
			// read from there.
			string text = command.Substring(index);
			string name = LatexTextUtils.smethod_8(text);
			// The entry must be found here, since its Latex value is read on the next line. So the
			// name read at index has to equal a table command exactly, the same test Matches
			// applies.
			SymbolTable.SymbolEntry entry = SymbolTable.FindSymbol(name, true);
			// Index moves to the command's last character, not past it. For "a\pi b" at index 1,
			// \pi has length 3, so index becomes 3, the i.
			index += entry.Latex().Length - 1;
			IList result = this.CreateSymbolBoxes(entry, position.float_0, position.float_1, context);
			// The new x is the value BoxMeasure.smethod_14 returns for the symbol's boxes with
			// const_3, the same measure BigOperatorHandler uses for its right edge.
			position.float_0 = BoxMeasure.smethod_14(result, BoxMeasure.Alignment.const_3);
			this.int_0 = index;
			return result;
		}
		/// <summary>
		/// Builds one glyph from the entry's text at (x, y), using the font name from
		/// class125_0.method_0, style fontStyle_1 and the context's vmethod_3 value as size. It
		/// wraps the glyph in a box and returns the list BoxMeasure.smethod_31 makes from it.
		/// </summary>
		private IList CreateSymbolBoxes(SymbolTable.SymbolEntry entry, float x, float y, ParseContext context)
		{
			// Only \cdots is moved, by a quarter of the size, for example by 4 units at size 16.
			// \cdot, \ldots, \vdots and \ddots keep y unchanged.
			if ("\\cdots".Equals(entry.Latex()))
			{
				y += context.vmethod_3() / 4f;
			}
			// The entry's text is drawn as given in one call, so \SS puts both letters into the
			// same glyph element.
			FormulaElement glyph = this.interface1_0.imethod_7(entry.Unicode(), this.class125_0.method_2(), x, y, this.class125_0.method_0(), FontSettings.fontStyle_1, context.vmethod_3(), GlyphKinds.AlignmentMode.const_1);
			FormulaElement box = ns10.BoxFactory.smethod_2(glyph);
			IList result = BoxMeasure.smethod_31(box);
			return result;
		}
		/// <summary>
		/// Rows come in runs: math symbols and arrows, then text-mode letters such as \aa, then
		/// escapes such as \$ and \{, Greek letters, the \text... commands, other symbols, big
		/// operators, delimiters and further relations. Many commands share one glyph, such as \to
		/// and \rightarrow, \gets and \leftarrow, \ne and \neq, or \i and \imath. Each alias is
		/// still found by its own name in exact mode.
		/// </summary>
		static SymbolTable()
		{
			// Table order is part of the lookup rules: the first match wins in both FindSymbol and
			// FindSymbolByValue. A name listed a second time is never returned by FindSymbol,
			// since the earlier entry of the same length is kept. Placing a new entry before an existing one with the
			// same character changes what the reverse lookup returns.
			SymbolTable.class147_0 = new SymbolTable.SymbolEntry[]
			{
				new SymbolTable.SymbolEntry("\\ ", " ", false),
				new SymbolTable.SymbolEntry("\\partial", "∂", false),
				new SymbolTable.SymbolEntry("\\leq", "≤", false),
				new SymbolTable.SymbolEntry("\\geq", "≥", false),
				new SymbolTable.SymbolEntry("\\le", "≤", false),
				new SymbolTable.SymbolEntry("\\ge", "≥", false),
				new SymbolTable.SymbolEntry("\\cdots", "⋯", false),
				new SymbolTable.SymbolEntry("\\ldots", "…", false),
				new SymbolTable.SymbolEntry("\\dots", "…", false),
				new SymbolTable.SymbolEntry("\\backslash", "∖", false),
				new SymbolTable.SymbolEntry("\\dag", "†", false),
				new SymbolTable.SymbolEntry("\\lq", "ʻ", true),
				new SymbolTable.SymbolEntry("\\rq", "ʼ", true),
				new SymbolTable.SymbolEntry("\\pm", "±", false),
				new SymbolTable.SymbolEntry("\\cdot", "·", false),
				new SymbolTable.SymbolEntry("\\times", "×", false),
				new SymbolTable.SymbolEntry("\\cup", "∪", false),
				new SymbolTable.SymbolEntry("\\sqcup", "⊔", false),
				new SymbolTable.SymbolEntry("\\vee", "∨", false),
				new SymbolTable.SymbolEntry("\\lor", "∨", false),
				new SymbolTable.SymbolEntry("\\oplus", "⊕", false),
				new SymbolTable.SymbolEntry("\\odot", "⊙", false),
				new SymbolTable.SymbolEntry("\\otimes", "⊗", false),
				new SymbolTable.SymbolEntry("\\bigtriangleup", "△", false),
				new SymbolTable.SymbolEntry("\\lhd", "⊲", false),
				new SymbolTable.SymbolEntry("\\unlhd", "⊴", false),
				new SymbolTable.SymbolEntry("\\mp", "∓", false),
				new SymbolTable.SymbolEntry("\\div", "÷", false),
				new SymbolTable.SymbolEntry("\\setminus", "∖", false),
				new SymbolTable.SymbolEntry("\\cap", "∩", false),
				new SymbolTable.SymbolEntry("\\sqcap", "⊓", false),
				new SymbolTable.SymbolEntry("\\wedge", "∧", false),
				new SymbolTable.SymbolEntry("\\land", "∧", false),
				new SymbolTable.SymbolEntry("\\ominus", "⊖", false),
				new SymbolTable.SymbolEntry("\\oslash", "⊘", false),
				new SymbolTable.SymbolEntry("\\bigcirc", "○", false),
				new SymbolTable.SymbolEntry("\\bigtriangledown", "▽", false),
				new SymbolTable.SymbolEntry("\\rhd", "⊳", false),
				new SymbolTable.SymbolEntry("\\unrhd", "⊵", false),
				new SymbolTable.SymbolEntry("\\triangleleft", "◁", false),
				new SymbolTable.SymbolEntry("\\triangleright", "▷", false),
				new SymbolTable.SymbolEntry("\\star", "⋆", false),
				new SymbolTable.SymbolEntry("\\ast", "∗", false),
				new SymbolTable.SymbolEntry("\\circ", "∘", false),
				new SymbolTable.SymbolEntry("\\bullet", "∙", false),
				new SymbolTable.SymbolEntry("\\diamond", "⋄", false),
				new SymbolTable.SymbolEntry("\\uplus", "⊎", false),
				new SymbolTable.SymbolEntry("\\amalg", "∐", false),
				new SymbolTable.SymbolEntry("\\dagger", "†", false),
				new SymbolTable.SymbolEntry("\\ddagger", "‡", false),
				new SymbolTable.SymbolEntry("\\wr", "≀", false),
				new SymbolTable.SymbolEntry("\\ll", "≪", false),
				new SymbolTable.SymbolEntry("\\preceq", "≼", false),
				new SymbolTable.SymbolEntry("\\prec", "≺", false),
				new SymbolTable.SymbolEntry("\\subseteq", "⊆", false),
				new SymbolTable.SymbolEntry("\\subset", "⊂", false),
				new SymbolTable.SymbolEntry("\\sqsubseteq", "⊑", false),
				new SymbolTable.SymbolEntry("\\sqsubset", "⊏", false),
				new SymbolTable.SymbolEntry("\\in", "∈", false),
				new SymbolTable.SymbolEntry("\\vdash", "⊢", false),
				new SymbolTable.SymbolEntry("\\mid", "∣", false),
				new SymbolTable.SymbolEntry("\\smile", "⌣", false),
				new SymbolTable.SymbolEntry("\\gg", "≫", false),
				new SymbolTable.SymbolEntry("\\succeq", "≽", false),
				new SymbolTable.SymbolEntry("\\succ", "≻", false),
				new SymbolTable.SymbolEntry("\\sqsupseteq", "⊒", false),
				new SymbolTable.SymbolEntry("\\sqsupset", "⊐", false),
				new SymbolTable.SymbolEntry("\\supseteq", "⊇", false),
				new SymbolTable.SymbolEntry("\\supset", "⊃", false),
				new SymbolTable.SymbolEntry("\\owns", "∋", false),
				new SymbolTable.SymbolEntry("\\ni", "∋", false),
				new SymbolTable.SymbolEntry("\\dashv", "⊣", false),
				new SymbolTable.SymbolEntry("\\parallel", "∥", false),
				new SymbolTable.SymbolEntry("\\frown", "⌢", false),
				new SymbolTable.SymbolEntry("\\notin", "∉", false),
				new SymbolTable.SymbolEntry("\\equiv", "≡", false),
				new SymbolTable.SymbolEntry("\\doteq", "≐", false),
				new SymbolTable.SymbolEntry("\\simeq", "≃", false),
				new SymbolTable.SymbolEntry("\\sim", "∼", false),
				new SymbolTable.SymbolEntry("\\approx", "≈", false),
				new SymbolTable.SymbolEntry("\\cong", "≅", false),
				new SymbolTable.SymbolEntry("\\Join", "⨝", false),
				new SymbolTable.SymbolEntry("\\bowtie", "⋈", false),
				new SymbolTable.SymbolEntry("\\propto", "∝", false),
				new SymbolTable.SymbolEntry("\\models", "⊨", false),
				new SymbolTable.SymbolEntry("\\perp", "⊥", false),
				new SymbolTable.SymbolEntry("\\asymp", "≍", false),
				new SymbolTable.SymbolEntry("\\ne", "≠", false),
				new SymbolTable.SymbolEntry("\\neq", "≠", false),
				new SymbolTable.SymbolEntry("\\leftarrow", "←", false),
				new SymbolTable.SymbolEntry("\\gets", "←", false),
				new SymbolTable.SymbolEntry("\\rightarrow", "→", false),
				new SymbolTable.SymbolEntry("\\to", "→", false),
				new SymbolTable.SymbolEntry("\\leftrightarrow", "↔", false),
				new SymbolTable.SymbolEntry("\\Leftarrow", "⇐", false),
				new SymbolTable.SymbolEntry("\\Rightarrow", "⇒", false),
				new SymbolTable.SymbolEntry("\\Leftrightarrow", "⇔", false),
				new SymbolTable.SymbolEntry("\\mapsto", "↦", false),
				new SymbolTable.SymbolEntry("\\hookleftarrow", "↩", false),
				new SymbolTable.SymbolEntry("\\leftharpoonup", "↼", false),
				new SymbolTable.SymbolEntry("\\leftharpoondown", "↽", false),
				new SymbolTable.SymbolEntry("\\hookrightarrow", "↪", false),
				new SymbolTable.SymbolEntry("\\rightharpoonup", "⇀", false),
				new SymbolTable.SymbolEntry("\\rightharpoondown", "⇁", false),
				new SymbolTable.SymbolEntry("\\longleftarrow", "⟵", false),
				new SymbolTable.SymbolEntry("\\longrightarrow", "⟶", false),
				new SymbolTable.SymbolEntry("\\longleftrightarrow", "⟷", false),
				new SymbolTable.SymbolEntry("\\Longleftarrow", "⟸", false),
				new SymbolTable.SymbolEntry("\\Longrightarrow", "⟹", false),
				new SymbolTable.SymbolEntry("\\Longleftrightarrow", "⟺", false),
				new SymbolTable.SymbolEntry("\\longmapsto", "⟼", false),
				new SymbolTable.SymbolEntry("\\uparrow", "↑", false),
				new SymbolTable.SymbolEntry("\\downarrow", "↓", false),
				new SymbolTable.SymbolEntry("\\updownarrow", "↕", false),
				new SymbolTable.SymbolEntry("\\Uparrow", "⇑", false),
				new SymbolTable.SymbolEntry("\\Downarrow", "⇓", false),
				new SymbolTable.SymbolEntry("\\Updownarrow", "⇕", false),
				new SymbolTable.SymbolEntry("\\nearrow", "↗", false),
				new SymbolTable.SymbolEntry("\\searrow", "↘", false),
				new SymbolTable.SymbolEntry("\\swarrow", "↙", false),
				new SymbolTable.SymbolEntry("\\nwarrow", "↖", false),
				new SymbolTable.SymbolEntry("\\leadsto", "↝", false),
				new SymbolTable.SymbolEntry("\\DH", "Đ", true),
				new SymbolTable.SymbolEntry("\\aa", "å", true),
				new SymbolTable.SymbolEntry("\\L", "Ł", true),
				new SymbolTable.SymbolEntry("\\oe", "œ", true),
				new SymbolTable.SymbolEntry("\\o", "ø", true),
				new SymbolTable.SymbolEntry("\\ss", "ß", true),
				new SymbolTable.SymbolEntry("\\dh", "ð", true),
				new SymbolTable.SymbolEntry("\\AA", "Å", true),
				new SymbolTable.SymbolEntry("\\l", "ł", true),
				new SymbolTable.SymbolEntry("\\OE", "Œ", true),
				new SymbolTable.SymbolEntry("\\O", "Ø", true),
				new SymbolTable.SymbolEntry("\\SS", "SS", true),
				new SymbolTable.SymbolEntry("\\DJ", "Đ", true),
				new SymbolTable.SymbolEntry("\\NG", "Ŋ", true),
				new SymbolTable.SymbolEntry("\\TH", "Þ", true),
				new SymbolTable.SymbolEntry("\\AE", "Æ", true),
				new SymbolTable.SymbolEntry("\\dj", "đ", true),
				new SymbolTable.SymbolEntry("\\ng", "ŋ", true),
				new SymbolTable.SymbolEntry("\\th", "þ", true),
				new SymbolTable.SymbolEntry("\\ae", "æ", true),
				new SymbolTable.SymbolEntry("\\pounds", "£", false),
				new SymbolTable.SymbolEntry("\\copyright", "©", false),
				new SymbolTable.SymbolEntry("\\P", "¶", false),
				new SymbolTable.SymbolEntry("\\S", "§", false),
				new SymbolTable.SymbolEntry("\\$", "$", false),
				new SymbolTable.SymbolEntry("\\_", "_", false),
				new SymbolTable.SymbolEntry("\\{", "{", false),
				new SymbolTable.SymbolEntry("\\}", "}", false),
				new SymbolTable.SymbolEntry("\\alpha", "α", false),
				new SymbolTable.SymbolEntry("\\beta", "β", false),
				new SymbolTable.SymbolEntry("\\gamma", "γ", false),
				new SymbolTable.SymbolEntry("\\delta", "δ", false),
				new SymbolTable.SymbolEntry("\\epsilon", "∊", false),
				new SymbolTable.SymbolEntry("\\varepsilon", "ε", false),
				new SymbolTable.SymbolEntry("\\zeta", "ζ", false),
				new SymbolTable.SymbolEntry("\\eta", "η", false),
				new SymbolTable.SymbolEntry("\\theta", "θ", false),
				new SymbolTable.SymbolEntry("\\vartheta", "ϑ", false),
				new SymbolTable.SymbolEntry("\\iota", "ι", false),
				new SymbolTable.SymbolEntry("\\kappa", "κ", false),
				new SymbolTable.SymbolEntry("\\lambda", "λ", false),
				new SymbolTable.SymbolEntry("\\mu", "μ", false),
				new SymbolTable.SymbolEntry("\\nu", "ν", false),
				new SymbolTable.SymbolEntry("\\o", "ο", false),
				new SymbolTable.SymbolEntry("\\xi", "ξ", false),
				new SymbolTable.SymbolEntry("\\pi", "π", false),
				new SymbolTable.SymbolEntry("\\varpi", "ϖ", false),
				new SymbolTable.SymbolEntry("\\rho", "ρ", false),
				new SymbolTable.SymbolEntry("\\varrho", "ϱ", false),
				new SymbolTable.SymbolEntry("\\sigma", "σ", false),
				new SymbolTable.SymbolEntry("\\varsigma", "ς", false),
				new SymbolTable.SymbolEntry("\\tau", "τ", false),
				new SymbolTable.SymbolEntry("\\upsilon", "υ", false),
				new SymbolTable.SymbolEntry("\\phi", "ϕ", false),
				new SymbolTable.SymbolEntry("\\varphi", "φ", false),
				new SymbolTable.SymbolEntry("\\chi", "χ", false),
				new SymbolTable.SymbolEntry("\\psi", "ψ", false),
				new SymbolTable.SymbolEntry("\\omega", "ω", false),
				new SymbolTable.SymbolEntry("\\Gamma", "Γ", false),
				new SymbolTable.SymbolEntry("\\Delta", "Δ", false),
				new SymbolTable.SymbolEntry("\\Theta", "Θ", false),
				new SymbolTable.SymbolEntry("\\Lambda", "Λ", false),
				new SymbolTable.SymbolEntry("\\Xi", "Ξ", false),
				new SymbolTable.SymbolEntry("\\Pi", "Π", false),
				new SymbolTable.SymbolEntry("\\Sigma", "Σ", false),
				new SymbolTable.SymbolEntry("\\Upsilon", "Υ", false),
				new SymbolTable.SymbolEntry("\\Phi", "Φ", false),
				new SymbolTable.SymbolEntry("\\Psi", "Ψ", false),
				new SymbolTable.SymbolEntry("\\Omega", "Ω", false),
				new SymbolTable.SymbolEntry("\\textasciicircum", "⌃", true),
				new SymbolTable.SymbolEntry("\\textless", "<", true),
				new SymbolTable.SymbolEntry("\\textasciitilde", "~", true),
				new SymbolTable.SymbolEntry("\\textordfeminine", "ª", true),
				new SymbolTable.SymbolEntry("\\textasteriskcentered", "⁎", true),
				new SymbolTable.SymbolEntry("\\textordmasculine", "º", true),
				new SymbolTable.SymbolEntry("\\textbackslash", "∖", true),
				new SymbolTable.SymbolEntry("\\textparagraph", "¶", true),
				new SymbolTable.SymbolEntry("\\textbar", "|", true),
				new SymbolTable.SymbolEntry("\\textperiodcentered", ".", true),
				new SymbolTable.SymbolEntry("\\textbraceleft", "{", true),
				new SymbolTable.SymbolEntry("\\textquestiondown", "¿", true),
				new SymbolTable.SymbolEntry("\\textbraceright", "}", true),
				new SymbolTable.SymbolEntry("\\textquotedblleft", "“", true),
				new SymbolTable.SymbolEntry("\\textbullet", "•", true),
				new SymbolTable.SymbolEntry("\\textquotedblright", "”", true),
				new SymbolTable.SymbolEntry("\\textcopyright", "©", true),
				new SymbolTable.SymbolEntry("\\textquoteleft", "‘", true),
				new SymbolTable.SymbolEntry("\\textdaggerdbl", "‡", true),
				new SymbolTable.SymbolEntry("\\textdagger", "†", true),
				new SymbolTable.SymbolEntry("\\textquoteright", "’", true),
				new SymbolTable.SymbolEntry("\\textregistered", "®", true),
				new SymbolTable.SymbolEntry("\\textdollar", "$", true),
				new SymbolTable.SymbolEntry("\\textsection", "§", true),
				new SymbolTable.SymbolEntry("\\textellipsis", "…", true),
				new SymbolTable.SymbolEntry("\\textsterling", "£", true),
				new SymbolTable.SymbolEntry("\\textemdash", "—", true),
				new SymbolTable.SymbolEntry("\\texttrademark", "™", true),
				new SymbolTable.SymbolEntry("\\textunderscore", "_", true),
				new SymbolTable.SymbolEntry("\\textendash", "–", true),
				new SymbolTable.SymbolEntry("\\textvisiblespace", "␣", true),
				new SymbolTable.SymbolEntry("\\textexclamdown", "¡", true),
				new SymbolTable.SymbolEntry("\\textgreater", ">", true),
				new SymbolTable.SymbolEntry("\\guillemotleft", "«", true),
				new SymbolTable.SymbolEntry("\\guillemotright", "»", true),
				new SymbolTable.SymbolEntry("\\guilsinglleft", "‹", true),
				new SymbolTable.SymbolEntry("\\guilsinglright", "›", true),
				new SymbolTable.SymbolEntry("\\quotesinglbase", "‚", true),
				new SymbolTable.SymbolEntry("\\quotedblbase", "„", true),
				new SymbolTable.SymbolEntry("\\textquotedbl", "\"", true),
				new SymbolTable.SymbolEntry("\\colon", ":", false),
				new SymbolTable.SymbolEntry("\\ldotp", ".", false),
				new SymbolTable.SymbolEntry("\\cdotp", "·", false),
				new SymbolTable.SymbolEntry("\\rightleftharpoons", "⇌", false),
				new SymbolTable.SymbolEntry("\\vdots", "⋮", false),
				new SymbolTable.SymbolEntry("\\ddots", "⋱", false),
				new SymbolTable.SymbolEntry("\\aleph", "א", false),
				new SymbolTable.SymbolEntry("\\prime", "′", false),
				new SymbolTable.SymbolEntry("\\forall", "∀", false),
				new SymbolTable.SymbolEntry("\\infty", "∞", false),
				new SymbolTable.SymbolEntry("\\Box", "☐", false),
				new SymbolTable.SymbolEntry("\\hbar", "ℏ", false),
				new SymbolTable.SymbolEntry("\\emptyset", "∅", false),
				new SymbolTable.SymbolEntry("\\exists", "∃", false),
				new SymbolTable.SymbolEntry("\\Diamond", "◇", false),
				new SymbolTable.SymbolEntry("\\imath", "ı", false),
				new SymbolTable.SymbolEntry("\\nabla", "∇", false),
				new SymbolTable.SymbolEntry("\\neg", "¬", false),
				new SymbolTable.SymbolEntry("\\jmath", "ȷ", false),
				new SymbolTable.SymbolEntry("\\surd", "√", false),
				new SymbolTable.SymbolEntry("\\flat", "♭", false),
				new SymbolTable.SymbolEntry("\\triangle", "△", false),
				new SymbolTable.SymbolEntry("\\ell", "ℓ", false),
				new SymbolTable.SymbolEntry("\\top", "⊤", false),
				new SymbolTable.SymbolEntry("\\natural", "♮", false),
				new SymbolTable.SymbolEntry("\\clubsuit", "♣", false),
				new SymbolTable.SymbolEntry("\\wp", "℘", false),
				new SymbolTable.SymbolEntry("\\bot", "⊥", false),
				new SymbolTable.SymbolEntry("\\sharp", "♯", false),
				new SymbolTable.SymbolEntry("\\diamondsuit", "♢", false),
				new SymbolTable.SymbolEntry("\\Re", "ℜ", false),
				new SymbolTable.SymbolEntry("\\heartsuit", "♡", false),
				new SymbolTable.SymbolEntry("\\Im", "ℑ", false),
				new SymbolTable.SymbolEntry("\\angle", "∠", false),
				new SymbolTable.SymbolEntry("\\spadesuit", "♠", false),
				new SymbolTable.SymbolEntry("\\mho", "℧", false),
				new SymbolTable.SymbolEntry("\\bigcap", "⋂", false),
				new SymbolTable.SymbolEntry("\\bigodot", "⊙", false),
				new SymbolTable.SymbolEntry("\\bigcup", "⋃", false),
				new SymbolTable.SymbolEntry("\\bigotimes", "⊗", false),
				new SymbolTable.SymbolEntry("\\coprod", "∐", false),
				new SymbolTable.SymbolEntry("\\bigsqcup", "⊔", false),
				new SymbolTable.SymbolEntry("\\bigoplus", "⊕", false),
				new SymbolTable.SymbolEntry("\\bigvee", "⋁", false),
				new SymbolTable.SymbolEntry("\\biguplus", "⊎", false),
				new SymbolTable.SymbolEntry("\\bigwedge", "⋀", false),
				new SymbolTable.SymbolEntry("\\lceil", "⌈", false),
				new SymbolTable.SymbolEntry("\\rceil", "⌉", false),
				new SymbolTable.SymbolEntry("\\lfloor", "⌊", false),
				new SymbolTable.SymbolEntry("\\rfloor", "⌋", false),
				new SymbolTable.SymbolEntry("\\langle", "〈", false),
				new SymbolTable.SymbolEntry("\\rangle", "〉", false),
				new SymbolTable.SymbolEntry("\\rmoustache", "⌍", false),
				new SymbolTable.SymbolEntry("\\lmoustache", "⎰", false),
				new SymbolTable.SymbolEntry("\\rgroup", "⎠", false),
				new SymbolTable.SymbolEntry("\\lgroup", "⎝", false),
				new SymbolTable.SymbolEntry("\\arrowvert", "|", false),
				new SymbolTable.SymbolEntry("\\Arrowvert", "∥", false),
				new SymbolTable.SymbolEntry("\\bracevert", "|", false),
				new SymbolTable.SymbolEntry("\\leqq", "≦", false),
				new SymbolTable.SymbolEntry("\\leqslant", "≤", false),
				new SymbolTable.SymbolEntry("\\eqslantless", "⪕", false),
				new SymbolTable.SymbolEntry("\\lesssim", "≲", false),
				new SymbolTable.SymbolEntry("\\lessapprox", "⪅", false),
				new SymbolTable.SymbolEntry("\\approxeq", "≊", false),
				new SymbolTable.SymbolEntry("\\lessdot", "⋖", false),
				new SymbolTable.SymbolEntry("\\lll", "⋘", false),
				new SymbolTable.SymbolEntry("\\lessgtr", "≶", false),
				new SymbolTable.SymbolEntry("\\lesseqgtr", "⋚", false),
				new SymbolTable.SymbolEntry("\\lesseqqgtr", "⪋", false),
				new SymbolTable.SymbolEntry("\\doteqdot", "≑", false),
				new SymbolTable.SymbolEntry("\\risingdotseq", "≓", false),
				new SymbolTable.SymbolEntry("\\fallingdotseq", "≒", false),
				new SymbolTable.SymbolEntry("\\backsim", "∽", false),
				new SymbolTable.SymbolEntry("\\backsimeq", "⋍", false),
				new SymbolTable.SymbolEntry("\\subseteqq", "⫅", false),
				new SymbolTable.SymbolEntry("\\Subset", "⋐", false),
				new SymbolTable.SymbolEntry("\\sqsubset", "⊏", false),
				new SymbolTable.SymbolEntry("\\preccurlyeq", "≼", false),
				new SymbolTable.SymbolEntry("\\curlyeqprec", "⋞", false),
				new SymbolTable.SymbolEntry("\\precsim", "≾", false),
				new SymbolTable.SymbolEntry("\\precapprox", "⪷", false),
				new SymbolTable.SymbolEntry("\\vartriangleleft", "⊲", false),
				new SymbolTable.SymbolEntry("\\trianglelefteq", "⊴", false),
				new SymbolTable.SymbolEntry("\\vDash", "⊨", false),
				new SymbolTable.SymbolEntry("\\Vvdash", "⊪", false),
				new SymbolTable.SymbolEntry("\\smallsmile", "⌣", false),
				new SymbolTable.SymbolEntry("\\smallfrown", "⌢", false),
				new SymbolTable.SymbolEntry("\\bumpeq", "≏", false),
				new SymbolTable.SymbolEntry("\\Bumpeq", "≎", false),
				new SymbolTable.SymbolEntry("\\geqq", "≧", false),
				new SymbolTable.SymbolEntry("\\geqslant", "⩾", false),
				new SymbolTable.SymbolEntry("\\eqslantgtr", "⪖", false),
				new SymbolTable.SymbolEntry("\\gtrsim", "≳", false),
				new SymbolTable.SymbolEntry("\\gtrapprox", "⪆", false),
				new SymbolTable.SymbolEntry("\\gtrdot", "⋗", false),
				new SymbolTable.SymbolEntry("\\ggg", "⋙", false),
				new SymbolTable.SymbolEntry("\\gtrless", "≷", false),
				new SymbolTable.SymbolEntry("\\gtreqless", "⋛", false),
				new SymbolTable.SymbolEntry("\\gtreqqless", "⪌", false),
				new SymbolTable.SymbolEntry("\\eqcirc", "≖", false),
				new SymbolTable.SymbolEntry("\\circeq", "≗", false),
				new SymbolTable.SymbolEntry("\\triangleq", "≜", false),
				new SymbolTable.SymbolEntry("\\thicksim", "∼", false),
				new SymbolTable.SymbolEntry("\\thickapprox", "≈", false),
				new SymbolTable.SymbolEntry("\\supseteqq", "⫆", false),
				new SymbolTable.SymbolEntry("\\Supset", "⋑", false),
				new SymbolTable.SymbolEntry("\\sqsupset", "⊐", false),
				new SymbolTable.SymbolEntry("\\succcurlyeq", "≽", false),
				new SymbolTable.SymbolEntry("\\curlyeqsucc", "⋟", false),
				new SymbolTable.SymbolEntry("\\succsim", "≿", false),
				new SymbolTable.SymbolEntry("\\succapprox", "⪸", false),
				new SymbolTable.SymbolEntry("\\vartriangleright", "⊳", false),
				new SymbolTable.SymbolEntry("\\trianglerighteq", "⊵", false),
				new SymbolTable.SymbolEntry("\\Vdash", "⊩", false),
				new SymbolTable.SymbolEntry("\\shortmid", "∣", false),
				new SymbolTable.SymbolEntry("\\shortparallel", "∥", false),
				new SymbolTable.SymbolEntry("\\between", "≬", false),
				new SymbolTable.SymbolEntry("\\pitchfork", "⋔", false),
				new SymbolTable.SymbolEntry("\\varpropto", "∝", false),
				new SymbolTable.SymbolEntry("\\blacktriangleleft", "◂", false),
				new SymbolTable.SymbolEntry("\\therefore", "∴", false),
				new SymbolTable.SymbolEntry("\\backepsilon", "∍", false),
				new SymbolTable.SymbolEntry("\\blacktriangleright", "▸", false),
				new SymbolTable.SymbolEntry("\\because", "∵", false),
				new SymbolTable.SymbolEntry("\\apprle", "≲", false),
				new SymbolTable.SymbolEntry("\\ocircle", "○", false),
				new SymbolTable.SymbolEntry("\\ocircle", "◯", false),
				new SymbolTable.SymbolEntry("\\LHD", "◄", false),
				new SymbolTable.SymbolEntry("\\RHD", "►", false),
				new SymbolTable.SymbolEntry("\\invneg", "⌐", false),
				new SymbolTable.SymbolEntry("\\wasypropto", "∝", false),
				new SymbolTable.SymbolEntry("\\apprge", "≳", false),
				new SymbolTable.SymbolEntry("\\i", "ı", false),
				new SymbolTable.SymbolEntry("\\j", "ȷ", false)
			};
		}
	}
}
