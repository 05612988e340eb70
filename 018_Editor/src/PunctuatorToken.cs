/*
 * Token for a single CSS punctuation character, holding its text span and kind. The constructor
 * admits only the nine punctuator kinds and a span whose Count is one. ToChar and ToString map the
 * kind back to its character.
 */
using System;
using System.ComponentModel;

internal sealed class PunctuatorToken : Token {

    private readonly TextSpan span;

    private readonly CssTokenKind tokenKind;

    public PunctuatorToken
           (
           TextSpan ancestor, 
           CssTokenKind tokenKind
           ) {

      // The kind is checked before the span, so an invalid kind throws
      // InvalidEnumArgumentException even when the span is null.
      if (IsPunctuator(tokenKind))
      {
        this.tokenKind = tokenKind;
      }
      else {
        throw new InvalidEnumArgumentException(StringResolver.GetString(-1069073420), (int) tokenKind, tokenKind.GetType());
      }

      if (ancestor == null)
        throw new ArgumentNullException(StringResolver.GetString(-1069124764));

      // The span must cover exactly one item, matching the single character that the kind stands
      // for.
      if (ancestor.Count() != 1)
        throw new ArgumentException(StringResolver.GetString(-1069125618), StringResolver.GetString(-1069124751));

      this.span = ancestor;
    }

    public TextSpan Span {
      get {
        return this.span;
      }
    }

    public CssTokenKind Kind {
      get {
        return this.tokenKind;
      }
    }

    private static bool IsPunctuator(CssTokenKind kind)
    {
      // This list must stay in step with the cases in ToChar; a kind added here without a matching
      // ToChar case would throw from ToChar.
      switch (kind)
      {
        case CssTokenKind.ColonToken:
        case CssTokenKind.SemicolonToken:
        case CssTokenKind.CommaToken:
        case CssTokenKind.OpeningRoundBracketToken:
        case CssTokenKind.ClosingRoundBracketToken:
        case CssTokenKind.OpeningSquareBracketToken:
        case CssTokenKind.ClosingSquareBracketToken:
        case CssTokenKind.OpeningCurlyBracketToken:
        case CssTokenKind.ClosingCurlyBracketToken:
          return true;
        default:
          return false;
      }
    }

    public char ToChar()
    {
      switch (this.tokenKind)
      {
        case CssTokenKind.ColonToken:
          return ':';
        case CssTokenKind.SemicolonToken:
          return ';';
        case CssTokenKind.CommaToken:
          return ',';
        case CssTokenKind.OpeningRoundBracketToken:
          return '(';
        case CssTokenKind.ClosingRoundBracketToken:
          return ')';
        case CssTokenKind.OpeningSquareBracketToken:
          return '[';
        case CssTokenKind.ClosingSquareBracketToken:
          return ']';
        case CssTokenKind.OpeningCurlyBracketToken:
          return '{';
        case CssTokenKind.ClosingCurlyBracketToken:
          return '}';
        default:
          throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069124850), (object) this.tokenKind));
      }
    }

    public override string ToString()
    {
      return this.ToChar().ToString();
    }
}
