/*
 * Decides whether a '[' may follow. It reads name characters from a reader over the style sheet.
 * The bracket is allowed only if their escaped length is at most 3, the next character is '[', and
 * the last scope was not built by ResultFactory2.
 */
using System;
using System.Linq;

internal sealed class BracketRuleValidator : ParseRuleBase
{
	public override bool IsBracketAllowed(IDocumentContext2 context)
	{
		bool flag;
		// The using block disposes the reader on every return path.
		using (CharReader reader = context.GetStyleSheet().CreateReader(false))
		{
			OwnerRef owner = reader.GetOwner();
			CharSpan2 span = TextScanner2.ReadWhile(reader, new Func<char, bool>(CharClassifier.IsNameChar));
			// A name whose escaped length is 4 or more rules the bracket out before the next
			// character is even checked.
			if (Escaper.GetLength(owner.GetText(span)) > 3)
			{
				flag = false;
			}
			else if (reader.PeekChar() != '[')
			{
				flag = false;
			}
			else
			{
				ParseScope scope = context.GetNodes().LastOrDefault<ParseScope>();
				if (scope != null && scope.GetFactory() is ResultFactory2)
				{
					flag = false;
				}
				else
				{
					flag = true;
				}
			}
		}
		return flag;
	}

	private ParseResult Consume(CharReader reader, int count)
	{
		reader.Advance(count);
		return ParseResult.Matched;
	}
}
