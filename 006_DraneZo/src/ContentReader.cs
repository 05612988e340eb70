/*
 * Turns CSS-like input into rule nodes or selector lists. Text sources are tokenized by a
 * CssTokenizer built from the context's resolver, schema and options. The token cursor is disposed
 * before the tokenizer, while the token overloads skip tokenizing and use a cursor the caller
 * owns. ProcessSource and ProcessTokens share ReadRules, which hands each parsed rule to a
 * callback. ParseSource and ParseValues delegate to the SelectorParser, which uses the same
 * resolver.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ContentReader
{
	private readonly ReferenceResolver resolver;

	private readonly SelectorParser selectorParser;

	public ContentReader(ReferenceResolver referenceResolver)
	{
		resolver = referenceResolver;
		selectorParser = new SelectorParser(referenceResolver);
	}

	public void ProcessSource(RowCursor source, XPathContext context, Action<ModeAwareNode> callback)
	{
		TokenCursor tokens = null;
		using (CssTokenizer tokenizer = new CssTokenizer(source, context.GetResolver(), context.GetSchema(), context.GetOptions()))
		{
			tokens = tokenizer.Tokenize();
			try
			{
				ProcessSource(tokens, context, callback);
			}
			finally
			{
				tokens?.Dispose();
			}
		}
	}

	private void ProcessSource(TokenCursor tokens, XPathContext context, Action<ModeAwareNode> callback)
	{
		// Source input counts as top level, where CDO and CDC tokens are skipped; ProcessTokens
		// passes false, so those tokens start a rule instead.
		ReadRules(tokens, context, true, callback);
	}

	public void ProcessTokens(TokenCursor tokens, XPathContext context, Action<ModeAwareNode> callback)
	{
		ReadRules(tokens, context, false, callback);
	}

	public ElementList2 ParseSource(RowCursor source, XPathContext context)
	{
		TokenCursor tokens = null;
		ElementList2 result = null;
		using (CssTokenizer tokenizer = new CssTokenizer(source, context.GetResolver(), context.GetSchema(), context.GetOptions()))
		{
			tokens = tokenizer.Tokenize();
			try
			{
				result = selectorParser.ParseSelectorList(tokens, context);
			}
			finally
			{
				tokens?.Dispose();
			}
		}
		return result;
	}

	public ElementList2 ParseSource(TokenCursor tokens, XPathContext context)
	{
		return selectorParser.ParseSelectorList(tokens, context);
	}

	public ElementList2 ParseValues(RowCursor source, XPathContext context)
	{
		TokenCursor tokens = null;
		ElementList2 result = null;
		using (CssTokenizer tokenizer = new CssTokenizer(source, context.GetResolver(), context.GetSchema(), context.GetOptions()))
		{
			tokens = tokenizer.Tokenize();
			try
			{
				result = selectorParser.ParseComplexSelector(tokens, context);
			}
			finally
			{
				tokens?.Dispose();
			}
		}
		return result;
	}

	public ElementList2 ParseValues(TokenCursor tokens, XPathContext context)
	{
		return selectorParser.ParseComplexSelector(tokens, context);
	}

	/// <summary>
	/// Loops until EOF and skips whitespace. A failed parse is dropped without calling the
	/// callback, and each success is passed on as soon as it is read.
	/// </summary>
	private void ReadRules(TokenCursor tokens, XPathContext context, bool topLevel, Action<ModeAwareNode> callback)
	{
		while (true)
		{
			switch (tokens.Next().ctoo)
			{
			case TokenKind6.EOF:
				return;
			case TokenKind6.Whitespace:
				continue;
			case TokenKind6.AtKeyword:
			{
				// Step back so the at-rule parser sees the keyword token itself.
				tokens.Retreat();
				Result2<ContextPair> atRule = cqkv(tokens, context);
				if (atRule.IsSuccess())
				{
					callback((ModeAwareNode)atRule.GetValue());
				}
				continue;
			}
			case TokenKind6.CDO:
			case TokenKind6.CDC:
				if (topLevel)
				{
					continue;
				}
				break;
			}
			// Any other token, and CDO or CDC below top level, is put back and read as the start
			// of an ordinary rule.
			tokens.Retreat();
			Result2<ContextPair> rule = cqku(tokens, context);
			if (rule.IsSuccess())
			{
				callback((ModeAwareNode)rule.GetValue());
			}
		}
	}

	private ContextPair CreateEmptyRule(TokenCursor tokens, TokenCursor end, XPathContext context)
	{
		return ContextPair.Create(selectorParser.ParseSelectorList(tokens, context), new ElementList7(new List<CacheKey2>()));
	}

	public Result2<CssStyleValue[]> ParseRules(NullableText name, NullableText value, bool important)
	{
		return ProfileLoader.ApplyTransform(name, value, important, resolver);
	}
}
