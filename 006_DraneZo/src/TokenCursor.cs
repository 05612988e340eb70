/*
 * Walks a token list with a position that sits just before the next token to read, so Next and
 * Peek look at position + 1 and return Token3.ctoi once past the bound. A cursor covers either the
 * whole list, starting at -1, or a slice from Slice. ReadGroup combines Next, SkipNested and Slice
 * to return a sub-cursor over the tokens inside a bracket or function group, skipping nested
 * groups whole.
 */
using System;
using System.Collections.Generic;

internal sealed class TokenCursor : IDisposable
{
	private readonly RowCursor owner;

	private readonly IList<Token3> tokens;

	private readonly int start;

	private readonly int count;

	private int position;

	private readonly int end;

	private TokenCursor(IList<Token3> list)
	{
		tokens = list;
		start = -1;
		count = list.Count;
		end = count;
		position = start;
	}

	private TokenCursor(IList<Token3> list, RowCursor source)
		: this(list)
	{
		owner = source;
	}

	private TokenCursor(IList<Token3> list, int start, int length)
	{
		tokens = list;
		this.start = start;
		count = length;
		// A slice's position starts on the opening token itself, so reads cover start + 1 through
		// start + length: start 4 with length 3 reads 5, 6 and 7.
		end = start + (length + 1);
		position = start;
	}

	private TokenCursor(IList<Token3> list, int start, int length, RowCursor parentList)
		: this(list, start, length)
	{
		owner = parentList;
	}

	public static TokenCursor Create(IList<Token3> list)
	{
		return new TokenCursor(list);
	}

	public static TokenCursor Create(IList<Token3> list, RowCursor parentList)
	{
		return new TokenCursor(list);
	}

	internal int GetPosition()
	{
		return position;
	}

	internal int GetCount()
	{
		return count;
	}

	public void Advance()
	{
		position++;
	}

	public void Advance(int n)
	{
		position += n;
	}

	public void Retreat()
	{
		position--;
	}

	public Token3 Next()
	{
		int num = position + 1;
		if (num >= end)
		{
			return Token3.ctoi;
		}
		Token3 token = tokens[num];
		position = num;
		return token;
	}

	public Token3 Peek()
	{
		int num = position + 1;
		if (num >= end)
		{
			return Token3.ctoi;
		}
		return tokens[num];
	}

	public Token3 Peek(int offset)
	{
		// The offset is added directly, so Peek(1) equals Peek() and Peek(0) returns the current
		// token.
		int num = position + offset;
		if (num >= end)
		{
			return Token3.ctoi;
		}
		return tokens[num];
	}

	public TokenCursor Slice(int start, int length)
	{
		if (start + length < end)
		{
			return new TokenCursor(tokens, start, length);
		}
		throw new ArgumentOutOfRangeException();
	}

	public void MoveToEnd()
	{
		position = end - 1;
	}

	public bool IsAtEnd()
	{
		return position + 1 >= end;
	}

	public void SkipNested()
	{
		Token3 token = Next();
		switch (token.ctoo)
		{
		case TokenKind6.LeftParenthesis:
		case TokenKind6.Function:
			ReadGroup(token.ctoo, TokenKind6.RightParenthesis);
			break;
		case TokenKind6.LeftSquareBracket:
			ReadGroup(token.ctoo, TokenKind6.RightSquareBracket);
			break;
		case TokenKind6.LeftCurlyBracket:
			ReadGroup(token.ctoo, TokenKind6.RightCurlyBracket);
			break;
		}
	}

	public TokenCursor ReadGroup()
	{
		Token3 token = Next();
		switch (token.ctoo)
		{
		case TokenKind6.LeftParenthesis:
		case TokenKind6.Function:
			return ReadGroup(token.ctoo, TokenKind6.RightParenthesis);
		case TokenKind6.LeftSquareBracket:
			return ReadGroup(token.ctoo, TokenKind6.RightSquareBracket);
		case TokenKind6.LeftCurlyBracket:
			return ReadGroup(token.ctoo, TokenKind6.RightCurlyBracket);
		default:
			throw new InvalidOperationException();
		}
	}

	/// <summary>
	/// Begins with position on the opening token. Nested openers step back one so that SkipNested
	/// re-reads them and jumps over their whole group.
	/// </summary>
	public TokenCursor ReadGroup(TokenKind6 openToken, TokenKind6 closeToken)
	{
		int num = position;
		while (true)
		{
			Token3 token = Next();
			if (token.ctoo == closeToken)
			{
				// Position is on the close token here: an opener at 2 and a close at 6 give
				// Slice(2, 3), which reads 3, 4 and 5.
				return Slice(num, position - num - 1);
			}
			if (token == Token3.ctoi)
			{
				// With no close token, Next leaves position on the last token, so the slice runs
				// to the end.
				return Slice(num, position - num);
			}
			switch (token.ctoo)
			{
			case TokenKind6.LeftParenthesis:
			case TokenKind6.LeftSquareBracket:
			case TokenKind6.LeftCurlyBracket:
			case TokenKind6.Function:
				position--;
				SkipNested();
				break;
			}
		}
	}

	public Token3 ReadNonWhitespace()
	{
		Token3 result = Next();
		SkipWhitespace();
		return result;
	}

	public void SkipWhitespace()
	{
		while (Peek().ctoo == TokenKind6.Whitespace)
		{
			Advance();
		}
	}

	protected void Dispose20(bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose20(true);
		GC.SuppressFinalize(this);
	}
}
