/*
 * Recursive-descent rules that parse single-token statements and type specifiers, literals,
 * primaries and bracketed argument lists. Each rule saves the first lookahead token, chooses an
 * alternative from the next token's kind (sometimes two kinds) and matches tokens or calls
 * sub-rules. Each matched piece is added as a child of a root created through ActiveBuffer, and
 * the rule ends by recording the last consumed token as the node's boundary. Every sub-rule call
 * is wrapped by PushFollowSet and a decrement of NestingTracker.FollowIndex. Literal values flow
 * upward through the result objects: ParseBooleanLiteral and ParseNumericLiteral feed
 * ParseLiteral, which in turn feeds ParsePrimary.
 */
using System;
using System.Globalization;

#pragma warning disable

internal sealed partial class ExpressionParser2 : ProxyNode
{
	/// <summary>
	/// Accepts exactly one token whose kind is in a fixed set and returns it as a one-child node;
	/// any other kind throws before anything is consumed.
	/// </summary>
	private ExpressionParser2.Cell53 ParseStatement2()
	{
		ExpressionParser2.Cell53 result = new ExpressionParser2.Cell53();
		// The first lookahead token is saved before the try, so the error path can still build an
		// error node that starts at it.
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings token = null;
		try
		{
			root = ActiveBuffer.CreateEmpty();
			token = Input.ReadToken(1);
			int kind = Input.ReadInt(1);
			// Membership test over single kinds and closed ranges; for example kind 75 passes
			// through the 74..75 range, while kind 76 matches nothing and leads to the throw.
			bool matches = kind == 4 || kind == 14 || kind == 19 || kind == 24 || kind == 26 || kind == 29 || kind == 32
				|| kind == 43 || kind == 46 || kind == 51 || kind == 53 || kind == 56 || kind == 58 || kind == 63
				|| (kind >= 74 && kind <= 75) || (kind >= 79 && kind <= 80) || kind == 89 || kind == 101 || kind == 115
				|| (kind >= 120 && kind <= 121) || kind == 123 || kind == 136 || kind == 144 || kind == 148 || kind == 150
				|| (kind >= 154 && kind <= 155) || kind == 163;
			if (!matches)
			{
				throw new ExpressionWrapper(null, Input);
			}
			Input.Clear();
			ActiveBuffer.AddChild(root, ActiveBuffer.Create(token));
			// Reaching this point means the token was accepted, so the tracker's failure flag is
			// cleared before the node is finished.
			NestingTracker.Failed = false;
			// After the token is taken, ReadToken(-1) yields the last consumed token, which
			// becomes the end boundary passed to SetTokenBoundaries.
			result.set_Second(Input.ReadToken(-1));
			result.SetValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			// Recovery order matters: the error is reported, the input is resynchronized, and then
			// an error node is built spanning from the saved first token to whatever was last
			// consumed.
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Same single-token shape as ParseStatement2 but with a different accepted set; for example
	/// kind 95 is accepted through the 93..98 range.
	/// </summary>
	private ExpressionParser2.Cell37 ParseTypeSpecifier()
	{
		ExpressionParser2.Cell37 result = new ExpressionParser2.Cell37();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings token = null;
		try
		{
			root = ActiveBuffer.CreateEmpty();
			token = Input.ReadToken(1);
			int kind = Input.ReadInt(1);
			bool matches = (kind >= 5 && kind <= 8) || kind == 11 || (kind >= 27 && kind <= 28) || kind == 33
				|| (kind >= 39 && kind <= 40) || kind == 42 || kind == 48 || (kind >= 64 && kind <= 65) || kind == 77 || kind == 81
				|| (kind >= 84 && kind <= 86) || (kind >= 90 && kind <= 91) || (kind >= 93 && kind <= 98) || kind == 104
				|| (kind >= 106 && kind <= 107) || (kind >= 113 && kind <= 114) || (kind >= 124 && kind <= 126)
				|| (kind >= 131 && kind <= 135) || (kind >= 137 && kind <= 140) || (kind >= 146 && kind <= 147)
				|| (kind >= 168 && kind <= 169);
			if (!matches)
			{
				throw new ExpressionWrapper(null, Input);
			}
			Input.Clear();
			ActiveBuffer.AddChild(root, ActiveBuffer.Create(token));
			NestingTracker.Failed = false;
			result.set_Second(Input.ReadToken(-1));
			result.SetValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses one literal and also produces its semantic value in Host. The first switch only
	/// selects an alternative, and an unknown kind throws a DiagnosticMessage with code 3, so the
	/// initial alt value is always overwritten before use.
	/// </summary>
	private ExpressionParser2.FourthSlot ParseLiteral()
	{
		ExpressionParser2.FourthSlot result = new ExpressionParser2.FourthSlot();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		try
		{
			int alt = 5;
			int kind = Input.ReadInt(1);
			switch (kind)
			{
			case 108:
				alt = 1;
				break;
			case 54:
			case 156:
				alt = 2;
				break;
			case 36:
			case 68:
			case 112:
				alt = 3;
				break;
			case 145:
				alt = 4;
				break;
			case 129:
				alt = 5;
				break;
			default:
				throw new DiagnosticMessage(string.Empty, 3, 0, Input);
			}
			switch (alt)
			{
			case 1:
			{
				root = ActiveBuffer.CreateEmpty();
				// Kind 108 becomes a DeclarationNode named by the token text.
				ILayoutSettings token = (ILayoutSettings)Match(Input, 108, CodeDescriptor013);
				Checkpoint src = ActiveBuffer.Create(token);
				ActiveBuffer.AddChild(root, src);
				result.Host = new DeclarationNode(token.GetFamilyName());
				break;
			}
			case 2:
			{
				root = ActiveBuffer.CreateEmpty();
				// Each PushFollowSet is paired with the FollowIndex decrement directly after the
				// call. Sub-rules catch their own ParseException and return an error node, so the
				// decrement still runs when they fail.
				PushFollowSet(BooleanLiteralToken);
				ExpressionParser2.BooleanResult booleanResult = ParseBooleanLiteral();
				NestingTracker.FollowIndex--;
				ActiveBuffer.AddChild(root, booleanResult.GetValue());
				// The boolean is taken from Link09 even when the sub-rule failed; in that case
				// Link09 keeps whatever value it had before the parse.
				result.Host = new TypedValue2(booleanResult.Link09, TypeCode.Boolean);
				break;
			}
			case 3:
			{
				root = ActiveBuffer.CreateEmpty();
				PushFollowSet(CodeDescriptor015);
				ExpressionParser2.Cell43 numberResult = ParseNumericLiteral();
				NestingTracker.FollowIndex--;
				ActiveBuffer.AddChild(root, numberResult.GetValue());
				// All three numeric token kinds are tagged TypeCode.Double, including the octal
				// and hexadecimal forms that ParseNumericLiteral converts through Int64.
				result.Host = new TypedValue2(numberResult.Link43, TypeCode.Double);
				break;
			}
			case 4:
			{
				root = ActiveBuffer.CreateEmpty();
				ILayoutSettings token = (ILayoutSettings)Match(Input, 145, CodeDescriptor016);
				Checkpoint src = ActiveBuffer.Create(token);
				ActiveBuffer.AddChild(root, src);
				// Kind 145 is stored as a String value after UnescapeLiteral processes the raw
				// token text.
				result.Host = new TypedValue2(UnescapeLiteral(token.GetFamilyName()), TypeCode.String);
				break;
			}
			case 5:
			{
				root = ActiveBuffer.CreateEmpty();
				ILayoutSettings token = (ILayoutSettings)Match(Input, 129, CharLiteralToken);
				Checkpoint src = ActiveBuffer.Create(token);
				ActiveBuffer.AddChild(root, src);
				// Kind 129 splits the same token text twice, into a directory part and a file-name
				// part, to build a RangeExpression.
				result.Host = new RangeExpression(GetDirectoryFromPath(token.GetFamilyName()), GetFileNameFromPath(token.GetFamilyName()));
				break;
			}
			}
			result.set_Second(Input.ReadToken(-1));
			result.SetSlotValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetSlotValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSlotValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Maps kind 156 to true and kind 54 to false in Link09; any other kind throws a
	/// DiagnosticMessage with code 4.
	/// </summary>
	private ExpressionParser2.BooleanResult ParseBooleanLiteral()
	{
		ExpressionParser2.BooleanResult result = new ExpressionParser2.BooleanResult();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		try
		{
			int alt = 2;
			int kind = Input.ReadInt(1);
			if (kind == 156)
			{
				alt = 1;
			}
			else if (kind == 54)
			{
				alt = 2;
			}
			else
			{
				throw new DiagnosticMessage(string.Empty, 4, 0, Input);
			}
			switch (alt)
			{
			case 1:
			{
				root = ActiveBuffer.CreateEmpty();
				ILayoutSettings token = (ILayoutSettings)Match(Input, 156, CodeDescriptor018);
				Checkpoint src = ActiveBuffer.Create(token);
				ActiveBuffer.AddChild(root, src);
				result.Link09 = true;
				break;
			}
			case 2:
			{
				root = ActiveBuffer.CreateEmpty();
				ILayoutSettings token = (ILayoutSettings)Match(Input, 54, CodeDescriptor019);
				Checkpoint src = ActiveBuffer.Create(token);
				ActiveBuffer.AddChild(root, src);
				result.Link09 = false;
				break;
			}
			}
			result.set_Second(Input.ReadToken(-1));
			result.SetValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Converts the numeric token text into Link43. Kind 36 goes through double.Parse, kind 112 is
	/// read as base 8 and kind 68 as base 16; any other kind throws a DiagnosticMessage with code
	/// 5.
	/// </summary>
	private ExpressionParser2.Cell43 ParseNumericLiteral()
	{
		ExpressionParser2.Cell43 result = new ExpressionParser2.Cell43();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		try
		{
			int alt = 3;
			int kind = Input.ReadInt(1);
			switch (kind)
			{
			case 36:
				alt = 1;
				break;
			case 112:
				alt = 2;
				break;
			case 68:
				alt = 3;
				break;
			default:
				throw new DiagnosticMessage(string.Empty, 5, 0, Input);
			}
			switch (alt)
			{
			case 1:
			{
				root = ActiveBuffer.CreateEmpty();
				ILayoutSettings token = (ILayoutSettings)Match(Input, 36, CodeDescriptor020);
				Checkpoint src = ActiveBuffer.Create(token);
				ActiveBuffer.AddChild(root, src);
				// NumberStyles.Float with the invariant format accepts a sign, a decimal point and
				// an exponent but no group separators, so "1.5e3" gives 1500.
				result.Link43 = double.Parse(token.GetFamilyName(), NumberStyles.Float, InvariantFormat);
				break;
			}
			case 2:
			{
				root = ActiveBuffer.CreateEmpty();
				ILayoutSettings token = (ILayoutSettings)Match(Input, 112, CodeDescriptor021);
				Checkpoint src = ActiveBuffer.Create(token);
				ActiveBuffer.AddChild(root, src);
				// Base-8 conversion: the text "17" gives 15. A FormatException or
				// OverflowException from Convert is not a ParseException, so it passes out of this
				// method uncaught.
				result.Link43 = Convert.ToInt64(token.GetFamilyName(), 8);
				break;
			}
			case 3:
			{
				root = ActiveBuffer.CreateEmpty();
				ILayoutSettings token = (ILayoutSettings)Match(Input, 68, bvia);
				Checkpoint src = ActiveBuffer.Create(token);
				ActiveBuffer.AddChild(root, src);
				// Base-16 conversion: "1F" gives 31, and Convert also accepts a leading "0x".
				// Values are limited to the Int64 range before being stored.
				result.Link43 = Convert.ToInt64(token.GetFamilyName(), 16);
				break;
			}
			}
			result.set_Second(Input.ReadToken(-1));
			result.SetValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Dispatches on one token kind. Kinds 152 and 69 become DeclarationNodes. The eight literal
	/// kinds go to ParseLiteral, 86 goes to ParseArgumentList, 85 goes to ParseMemberGroup, and 91
	/// opens a bracketed expression list. Any other kind throws with code 6.
	/// </summary>
	private ExpressionParser2.ModifierSetNode ParsePrimary()
	{
		ExpressionParser2.ModifierSetNode result = new ExpressionParser2.ModifierSetNode();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		try
		{
			int alt = 6;
			int kind = Input.ReadInt(1);
			switch (kind)
			{
			case 152:
				alt = 1;
				break;
			case 69:
				alt = 2;
				break;
			// These eight kinds are exactly the ones ParseLiteral's switch accepts, so both sets
			// must change together; otherwise ParseLiteral would throw on a kind this switch let
			// through.
			case 36:
			case 54:
			case 68:
			case 108:
			case 112:
			case 129:
			case 145:
			case 156:
				alt = 3;
				break;
			// Kind 86 is also the opening token that ParseArgumentList matches first, so this
			// dispatch and that rule must agree.
			case 86:
				alt = 4;
				break;
			case 85:
				alt = 5;
				break;
			case 91:
				alt = 6;
				break;
			default:
				throw new DiagnosticMessage(string.Empty, 6, 0, Input);
			}
			switch (alt)
			{
			case 1:
			{
				root = ActiveBuffer.CreateEmpty();
				ILayoutSettings token = (ILayoutSettings)Match(Input, 152, bvib);
				Checkpoint src = ActiveBuffer.Create(token);
				ActiveBuffer.AddChild(root, src);
				result.Symbol = new DeclarationNode(token.GetFamilyName());
				break;
			}
			case 2:
			{
				root = ActiveBuffer.CreateEmpty();
				ILayoutSettings token = (ILayoutSettings)Match(Input, 69, bvic);
				Checkpoint src = ActiveBuffer.Create(token);
				ActiveBuffer.AddChild(root, src);
				result.Symbol = new DeclarationNode(token.GetFamilyName());
				break;
			}
			case 3:
			{
				root = ActiveBuffer.CreateEmpty();
				PushFollowSet(bvid);
				ExpressionParser2.FourthSlot literal = ParseLiteral();
				NestingTracker.FollowIndex--;
				ActiveBuffer.AddChild(root, literal.GetSlotValue());
				result.Symbol = literal.Host;
				break;
			}
			case 4:
			{
				root = ActiveBuffer.CreateEmpty();
				PushFollowSet(bvie);
				ExpressionParser2.ArgumentListResult arguments = ParseArgumentList();
				NestingTracker.FollowIndex--;
				ActiveBuffer.AddChild(root, arguments.GetValue());
				result.Symbol = arguments.Modifier;
				break;
			}
			case 5:
			{
				root = ActiveBuffer.CreateEmpty();
				PushFollowSet(bvif);
				ExpressionParser2.Cell17 memberGroup = ParseMemberGroup();
				NestingTracker.FollowIndex--;
				ActiveBuffer.AddChild(root, memberGroup.GetValue());
				result.Symbol = memberGroup.Link17;
				break;
			}
			case 6:
			{
				root = ActiveBuffer.CreateEmpty();
				ILayoutSettings openToken = (ILayoutSettings)Match(Input, 91, bvig);
				Checkpoint src = ActiveBuffer.Create(openToken);
				ActiveBuffer.AddChild(root, src);
				PushFollowSet(CodeDescriptor029);
				ExpressionParser2.ValueResult valueResult = ParseExpressionList();
				NestingTracker.FollowIndex--;
				ActiveBuffer.AddChild(root, valueResult.GetValue());
				// The list must be closed by kind 131. A different token makes Match fail, and the
				// whole primary becomes an error node through the catch below.
				ILayoutSettings closeToken = (ILayoutSettings)Match(Input, 131, CodeDescriptor030);
				Checkpoint src2 = ActiveBuffer.Create(closeToken);
				ActiveBuffer.AddChild(root, src2);
				result.Symbol = valueResult.Link02;
				// isAppending is parser-wide state, and each bracketed primary overwrites it. It
				// is true only when the inner expression's value is a TypeReference.
				this.isAppending = (valueResult.Link02 is TypeReference);
				break;
			}
			}
			result.set_Second(Input.ReadToken(-1));
			result.SetSyntax(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.Syntax(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSyntax(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses an opening kind 86, zero or more values separated by kind 28, and a closing kind 126.
	/// Each non-null value is collected into an ArgumentList2.
	/// </summary>
	private ExpressionParser2.ArgumentListResult ParseArgumentList()
	{
		ExpressionParser2.ArgumentListResult result = new ExpressionParser2.ArgumentListResult();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		// The list is created before the try, so callers receive a non-null Modifier, possibly
		// partly filled, even when parsing fails.
		result.Modifier = new ArgumentList2();
		try
		{
			root = ActiveBuffer.CreateEmpty();
			ILayoutSettings openToken = (ILayoutSettings)Match(Input, 86, BracketOpenToken);
			Checkpoint src = ActiveBuffer.Create(openToken);
			ActiveBuffer.AddChild(root, src);
			// alt stays 2, meaning an empty list, unless the next kind can start a value.
			int alt = 2;
			int kind = Input.ReadInt(1);
			switch (kind)
			{
			case 5:
			case 28:
			case 33:
			case 36:
			case 38:
			case 54:
			case 62:
			case 68:
			case 69:
			case 77:
			case 81:
			case 85:
			case 86:
			case 91:
			case 105:
			case 106:
			case 108:
			case 112:
			case 129:
			case 145:
			case 146:
			case 152:
			case 156:
			case 158:
			case 162:
				alt = 1;
				break;
			// Kind 126 is ambiguous because it also closes the list, so a second token decides.
			// For 86 126 126 or 86 126 28, a value is parsed first; for 86 126 followed by
			// anything else, the list is empty and the 126 is matched as the close.
			case 126:
				int secondKind = Input.ReadInt(2);
				if (secondKind == 28 || secondKind == 126)
				{
					alt = 1;
				}
				break;
			}
			if (alt == 1)
			{
				PushFollowSet(CodeDescriptor032);
				ExpressionParser2.Cell26 firstValue = ParseValue();
				NestingTracker.FollowIndex--;
				ActiveBuffer.AddChild(root, firstValue.GetValue());
				// Values whose semantic result is null still add their syntax child, but they are
				// left out of the item list, so the item count can be lower than the number of
				// values parsed.
				if (firstValue.Link26 != null)
				{
					result.Modifier.GetItems().Add(firstValue.Link26);
				}
				// Loops while the next kind is 28. Once a separator is consumed, a value is always
				// parsed, so a separator directly before the close is handled by ParseValue's own
				// error path.
				while (true)
				{
					int next = 2;
					int nextKind = Input.ReadInt(1);
					if (nextKind == 28)
					{
						next = 1;
					}
					if (next != 1)
					{
						break;
					}
					ILayoutSettings separator = (ILayoutSettings)Match(Input, 28, bvil);
					Checkpoint src2 = ActiveBuffer.Create(separator);
					ActiveBuffer.AddChild(root, src2);
					PushFollowSet(bvim);
					ExpressionParser2.Cell26 nextValue = ParseValue();
					NestingTracker.FollowIndex--;
					ActiveBuffer.AddChild(root, nextValue.GetValue());
					if (nextValue.Link26 != null)
					{
						result.Modifier.GetItems().Add(nextValue.Link26);
					}
				}
			}
			// This close is matched on both paths, after the last value or right after the opening
			// token when the list is empty.
			ILayoutSettings closeToken = (ILayoutSettings)Match(Input, 126, bvin);
			Checkpoint src3 = ActiveBuffer.Create(closeToken);
			ActiveBuffer.AddChild(root, src3);
			result.set_Second(Input.ReadToken(-1));
			result.SetValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}
}
