/*
 * A literal syntax node that holds a token kind, a parsed value and the raw source text. Its typed
 * accessors return the value only when the kind matches.
 */
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

internal class Directive : ListBackedPropertyHost
{
	private TokenKind4 kind;

	private object literalValue;

	private string text;

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal TokenKind4 Kind()
	{
		return kind;
	}

	private void SetKind(TokenKind4 tokenKind)
	{
		kind = tokenKind;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal object Value()
	{
		return literalValue;
	}

	private void SetValue(object value)
	{
		literalValue = value;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal string Text()
	{
		return text;
	}

	private void SetText(string rawText)
	{
		text = rawText;
	}

	internal Directive(TokenKind4 type, object value, string raw)
		: base(NodeKind5.Literal)
	{
		SetKind(type);
		SetValue(value);
		SetText(raw);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal string AsString()
	{
		// Each As accessor checks the kind before casting, so a mismatched kind gives null instead
		// of a failed cast.
		if (Kind() != TokenKind4.StringLiteral)
		{
			return null;
		}
		return (string)Value();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal bool? AsBoolean()
	{
		if (Kind() == TokenKind4.BooleanLiteral)
		{
			// Uses reference comparison against StringHelper.TrueLiteral, so only that shared
			// instance reads as true; any other object gives false.
			return Value() == StringHelper.TrueLiteral;
		}
		return null;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal double? AsNumber()
	{
		if (Kind() != TokenKind4.NumericLiteral)
		{
			return null;
		}
		return (double)Value();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal Regex AsRegex()
	{
		if (Kind() != TokenKind4.RegularExpression)
		{
			return null;
		}
		return (Regex)Value();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal BigInteger AsBigInteger()
	{
		// A non-BigInt kind returns a zero BigInteger because the struct cannot be null, so
		// callers cannot tell it apart from a literal zero.
		if (Kind() != TokenKind4.BigIntLiteral)
		{
			return new BigInteger();
		}
		return (BigInteger)Value();
	}

	protected internal sealed override object Accept(NodeVisitor visitor)
	{
		return visitor.VisitDirective(this);
	}

	/// <summary>
	/// Evaluating a directive produces no element and always yields null.
	/// </summary>
	internal sealed override ElementBase Evaluate(ref ExpressionContext.NodeEnumerator enumerator)
	{
		return null;
	}
}
