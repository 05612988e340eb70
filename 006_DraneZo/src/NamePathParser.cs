/*
 * Parses a keyword's space-separated name path and registers one translated node per part in the
 * owner's cqmk collection. BuildNodes reads the raw text and splits it into tokens, and the number
 * of tokens decides which node types get which token. TranslateName maps each token to its final
 * name.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Security;

internal sealed class NamePathParser : KeywordParserBase
{
	protected override string GetKeyword()
	{
		return StringTable5.Lookup(-844737089);
	}

	public override void OnEnter(ActionBase3 action)
	{
	}

	/// <summary>
	/// ancr defaults to ancp, and it changes only when the path has exactly one token; counts of
	/// zero and five or more register nothing.
	/// </summary>
	public override void BuildNodes()
	{
		ancr = ancp;
		char[] separator = new char[1] { ' ' };
		// When the raw text matches the looked-up sentinel string, it is replaced by the keyword
		// attribute's text from the loaded document.
		if (ancq.Equals(StringTable5.Lookup(-844740205)))
		{
			ancq = DocumentLoader2.GetAttributeText(anco.bnfe, GetKeyword());
		}
		// Non-blank tokens are pushed in order, so Peek returns the last token and each Pop moves
		// one token back toward the first.
		Stack stack = new Stack();
		string[] array = StreamCopier.bepo(ancq, separator);
		foreach (string text in array)
		{
			if (text.Trim().Length > 0)
			{
				stack.Push(text);
			}
		}
		if (stack.Count == 1)
		{
			// The untrimmed text, not the trimmed token, is translated here, so spaces around the
			// single name stay in it.
			ancr = TranslateName(ancq);
			return;
		}
		// Two tokens, e.g. "a b": the 44 and 48 nodes get b, and the 59 node and descriptor get a.
		if (stack.Count == 2)
		{
			FactoryProduct44 product44 = new FactoryProduct44(stack.Peek() as string, anco);
			product44.ancr = TranslateName(stack.Peek() as string);
			anco.cqmk.Add(StringTable5.Lookup(-844704080), product44);
			FactoryProduct48 product48 = new FactoryProduct48(stack.Peek() as string, anco);
			product48.ancr = TranslateName(stack.Peek() as string);
			anco.cqmk.Add(StringTable5.Lookup(-844703928), product48);
			stack.Pop();
			FactoryProduct59 product59 = new FactoryProduct59(stack.Peek() as string, anco);
			product59.ancr = TranslateName(stack.Peek() as string);
			anco.cqmk.Add(StringTable5.Lookup(-844703994), product59);
			OperatorDescriptor descriptor = new OperatorDescriptor(stack.Peek() as string, anco);
			descriptor.ancr = TranslateName(stack.Peek() as string);
			anco.cqmk.Add(StringTable5.Lookup(-844704127), descriptor);
		}
		else
		{
			// Three tokens, e.g. "a b c": the descriptor gets c, the 44 and 48 nodes get b, and
			// the 59 node gets a (handled below the four-token branch).
			if (stack.Count != 3)
			{
				// Four tokens, e.g. "a b c d": the 44 node gets d, the descriptor c, the 48 node b
				// and the 59 node a.
				if (stack.Count == 4)
				{
					FactoryProduct44 product44 = new FactoryProduct44(stack.Peek() as string, anco);
					product44.ancr = TranslateName(stack.Peek() as string);
					anco.cqmk.Add(StringTable5.Lookup(-844704080), product44);
					stack.Pop();
					OperatorDescriptor descriptor = new OperatorDescriptor(stack.Peek() as string, anco);
					descriptor.ancr = TranslateName(stack.Peek() as string);
					anco.cqmk.Add(StringTable5.Lookup(-844704127), descriptor);
					stack.Pop();
					FactoryProduct48 product48 = new FactoryProduct48(stack.Peek() as string, anco);
					product48.ancr = TranslateName(stack.Peek() as string);
					anco.cqmk.Add(StringTable5.Lookup(-844703928), product48);
					stack.Pop();
					FactoryProduct59 product59 = new FactoryProduct59(stack.Peek() as string, anco);
					product59.ancr = TranslateName(stack.Peek() as string);
					anco.cqmk.Add(StringTable5.Lookup(-844703994), product59);
				}
				return;
			}
			OperatorDescriptor operatorDescriptor = new OperatorDescriptor(stack.Peek() as string, anco);
			operatorDescriptor.ancr = TranslateName(stack.Peek() as string);
			anco.cqmk.Add(StringTable5.Lookup(-844704127), operatorDescriptor);
			stack.Pop();
			FactoryProduct44 factoryProduct44 = new FactoryProduct44(stack.Peek() as string, anco);
			factoryProduct44.ancr = TranslateName(stack.Peek() as string);
			anco.cqmk.Add(StringTable5.Lookup(-844704080), factoryProduct44);
			FactoryProduct48 factoryProduct48 = new FactoryProduct48(stack.Peek() as string, anco);
			factoryProduct48.ancr = TranslateName(stack.Peek() as string);
			anco.cqmk.Add(StringTable5.Lookup(-844703928), factoryProduct48);
			stack.Pop();
			FactoryProduct59 factoryProduct59 = new FactoryProduct59(stack.Peek() as string, anco);
			factoryProduct59.ancr = TranslateName(stack.Peek() as string);
			anco.cqmk.Add(StringTable5.Lookup(-844703994), factoryProduct59);
		}
	}

	/// <summary>
	/// Three fixed names map straight to fixed replacements; any other name is formatted together
	/// with the keyword, and the equality checks are case-sensitive.
	/// </summary>
	private static string TranslateName(string name)
	{
		if (name.Equals(StringTable5.Lookup(-844700471)))
		{
			return StringTable5.Lookup(-844736497);
		}
		if (name.Equals(StringTable5.Lookup(-844700450)))
		{
			return StringTable5.Lookup(-844700427);
		}
		if (name.Equals(StringTable5.Lookup(-844700447)))
		{
			return StringTable5.Lookup(-844700364);
		}
		return Convert.ToString(Formatter.cung(StringTable5.Lookup(-844737089), name).ToString());
	}
}
