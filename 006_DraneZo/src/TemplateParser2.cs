/*
 * Turns a template string into a sequence of stack operations and runs them. Tokenize normalizes
 * and splits the text. It gathers each brace-delimited group, nested ones included, into a single
 * PayloadNode holding a TextTemplate. Recognized keywords become operation or node objects, and
 * any other token becomes a RawTextNode. Evaluate applies the nodes in order to an OperandStack
 * and returns its evvf result. Parse and ParseInto differ only in whether a fresh stack or the
 * caller's stack is used.
 */
using System.Collections.Generic;

internal sealed class TemplateParser2
{
	private static readonly char[] Separators;

	public static VariantValue[] Parse(string a)
	{
		string input = a;
		VariantValue[] result = Evaluate(Tokenize(input), new OperandStack());
		return result;
	}

	/// <summary>
	/// The result reflects the caller's stack, so values already on it take part in evaluation.
	/// </summary>
	public static VariantValue[] ParseInto(string a, OperandStack b)
	{
		string input = a;
		VariantValue[] result = Evaluate(Tokenize(input), b);
		return result;
	}

	public static IVisitor5[] Tokenize(string a)
	{
		List<IVisitor5> list = new List<IVisitor5>();
		// depth counts open braces in the current group; text accumulates that group until depth
		// returns to 0.
		int depth = 0;
		string text = string.Empty;
		a = a.Replace(StringTable5.Lookup(-844751289), StringTable5.Lookup(-844119052)).Replace(StringTable5.Lookup(-844751017), StringTable5.Lookup(-844948024));
		a = a.Trim();
		// Trim removes every leading and trailing brace, so "{ 1 2 }" becomes " 1 2 " and its
		// contents are tokenized one by one instead of as a single group.
		string[] array = a.Trim(new char[2]
		{
			'{',
			'}'
		}).Split(Separators);
		foreach (string token in array)
		{
			// Adjacent separators yield empty tokens, and these are skipped.
			if (token == string.Empty)
			{
				continue;
			}
			// A token starting with '{' opens a level, and nested openings are joined with a
			// looked-up separator. A token that also ends with '}' closes that level at once, so
			// "{x}" alone yields one PayloadNode.
			if (token[0] == '{')
			{
				depth++;
				if (depth > 1)
				{
					text += StringTable5.Lookup(-844756260);
				}
				text += token;
				if (token[token.Length - 1] == '}')
				{
					depth--;
					if (depth == 0)
					{
						list.Add(new PayloadNode(new TextTemplate(text)));
						text = string.Empty;
					}
				}
				continue;
			}
			// Inside a group every token is appended, and only a trailing '}' lowers depth. For
			// example, "{x" then "y}" close the group and emit "{x" + separator + "y}".
			if (depth != 0)
			{
				text = text + StringTable5.Lookup(-844756260) + token;
				if (token[token.Length - 1] == '}')
				{
					depth--;
					if (depth == 0)
					{
						list.Add(new PayloadNode(new TextTemplate(text)));
						text = string.Empty;
					}
				}
				continue;
			}
			// A bare closing brace outside any group is ignored.
			if (token == "}")
			{
				continue;
			}
			IVisitor5 node;
			// Matching is exact string equality against looked-up keywords, and the first match
			// wins. Unmatched tokens become RawTextNode carrying the token text.
			if (token == StringTable5.Lookup(-844875976)) node = new AddOperation();
			else if (token == StringTable5.Lookup(-844929791)) node = new BoldNode();
			else if (token == StringTable5.Lookup(-844875982)) node = new RuleNode2();
			else if (token == StringTable5.Lookup(-844714816)) node = new LineBreakNode2();
			else if (token == StringTable5.Lookup(-844672532)) node = new TextNode();
			else if (token == StringTable5.Lookup(-844726782)) node = new SpaceNode();
			else if (token == StringTable5.Lookup(-844875786)) node = new UnderlineNode();
			else if (token == StringTable5.Lookup(-845012026)) node = new IndentNode();
			else if (token == StringTable5.Lookup(-844875808)) node = new ListNode4();
			else if (token == StringTable5.Lookup(-844670488)) node = new CosineOperation();
			else if (token == StringTable5.Lookup(-844661523)) node = new TableNode();
			else if (token == StringTable5.Lookup(-845028036)) node = new ExpOperator();
			else if (token == StringTable5.Lookup(-844779475)) node = new PopInstruction();
			else if (token == StringTable5.Lookup(-844875780)) node = new FormNode();
			else if (token == StringTable5.Lookup(-845030269)) node = new ItemNode();
			else if (token == StringTable5.Lookup(-845030237)) node = new StackPassThrough();
			else if (token == StringTable5.Lookup(-844990745)) node = new SuperscriptNode();
			else if (token == StringTable5.Lookup(-844875826)) node = new TitleNode();
			else if (token == StringTable5.Lookup(-845026218)) node = new DivideOperator();
			else if (token == StringTable5.Lookup(-844875874)) node = new SquareRootOperation();
			else if (token == StringTable5.Lookup(-845034548)) node = new ArcTangentOperator();
			else if (token == StringTable5.Lookup(-844711448)) node = new TrueLiteralNode();
			else if (token == StringTable5.Lookup(-844875869)) node = new MediaNode();
			else if (token == StringTable5.Lookup(-844991044)) node = new MarkerNode();
			else if (token == StringTable5.Lookup(-844875864)) node = new FootnoteNode2();
			else if (token == StringTable5.Lookup(-845029361)) node = new CodeNode();
			else if (token == StringTable5.Lookup(-844990739)) node = new RoundOperation();
			else if (token == StringTable5.Lookup(-844729282)) node = new ToggleNode();
			else if (token == StringTable5.Lookup(-844751518)) node = new StackRotation();
			else if (token == StringTable5.Lookup(-844230768)) node = new TruncateOperator();
			else if (token == StringTable5.Lookup(-845032357)) node = new SectionNode();
			else if (token == StringTable5.Lookup(-844686984)) node = new EmphasisNode();
			else if (token == StringTable5.Lookup(-844687074)) node = new ClassNode();
			else if (token == StringTable5.Lookup(-845025443)) node = new SpanNode();
			else if (token == StringTable5.Lookup(-844875902)) node = new CellNode2();
			else if (token == StringTable5.Lookup(-844686838)) node = new LinkNode();
			else if (token == StringTable5.Lookup(-845144784)) node = new FontNode();
			else if (token == StringTable5.Lookup(-845028891)) node = new GreaterOrEqualOperator();
			else if (token == StringTable5.Lookup(-844686635)) node = new SubscriptNode();
			else if (token == StringTable5.Lookup(-845026294)) node = new HtmlNode();
			else if (token == StringTable5.Lookup(-845032276)) node = new CeilingOperation();
			else if (token == StringTable5.Lookup(-844875925)) node = new ConditionalJump();
			else node = new RawTextNode(token);
			list.Add(node);
		}
		// Text of a group still open at the end of input is never added, because a node is only
		// emitted when depth returns to 0.
		return list.ToArray();
	}

	/// <summary>
	/// Runs the nodes in array order against b, skipping null entries, and returns whatever
	/// b.evvf() yields afterwards.
	/// </summary>
	public static VariantValue[] Evaluate(IVisitor5[] a, OperandStack b)
	{
		for (int i = 0; i < a.Length; i++)
		{
			IVisitor5 node = a[i];
			if (node != null)
			{
				node.Accept(b);
			}
		}
		return b.evvf();
	}
}
