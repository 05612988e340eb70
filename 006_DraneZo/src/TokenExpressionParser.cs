/*
 * Parses one comma-separated entry of a filter list from a token stream into a filter tree. Parse
 * walks the tokens and combines operands with And or Not through keyword identifiers. It hands
 * identifiers and parenthesis groups to ParseOperand and ParseBlock, and ParseBlock builds a
 * filter from a name with optional colon and arguments, each converted by ParseArgument. Malformed
 * input is replaced by one fixed negated identifier filter and skipped up to the next comma.
 */
#nullable disable

internal sealed class TokenExpressionParser
{
  public INamedFilter Parse(TokenStream parser)
  {
    FilterBase filter = (FilterBase) null;
    CssToken token;
    // The loop stops at end of input, or after consuming a comma, so the next Parse call starts
    // with the following entry. Null is returned when the entry held only whitespace or no filter
    // was built.
    while ((object) (token = parser.Peek()) != (object) CssToken.EndOfInput)
    {
      if (token.Kind == TokenKind6.Ident)
      {
        // An identifier that is none of the three keywords goes to ParseOperand and replaces the
        // current filter instead of extending it.
        string name = token.GetData().GetText();
        if (name == StringTable5.Lookup(-844875982))
        {
          parser.Next();
          FilterBase operand = this.ParseOperand(parser);
          // This keyword needs both a filter built earlier and an operand after it; otherwise the
          // entry becomes the fallback filter.
          if (operand == null || filter == null)
          {
            filter = new NegatedFilter(new IdentifierFilter(StringTable5.Lookup(-844785155)));
            // Skips tokens up to the comma but not past it, and the loop then consumes the comma
            // before stopping.
            while ((object) (token = parser.Peek()) != (object) CssToken.EndOfInput && token.Kind != TokenKind6.Comma)
              parser.Skip();
          }
          else
            filter = filter.And(operand);
        }
        else if (name == StringTable5.Lookup(-844951091))
        {
          // This keyword is consumed and has no other effect.
          parser.Next();
        }
        else if (name == StringTable5.Lookup(-844875826))
        {
          // Negation replaces any filter built so far with the negated operand; it does not
          // combine with it.
          parser.Next();
          FilterBase operand = this.ParseOperand(parser);
          if (operand == null)
          {
            filter = new NegatedFilter(new IdentifierFilter(StringTable5.Lookup(-844785155)));
            while ((object) (token = parser.Peek()) != (object) CssToken.EndOfInput && token.Kind != TokenKind6.Comma)
              parser.Skip();
          }
          else
            filter = operand.Not();
        }
        else
          filter = this.ParseOperand(parser);
      }
      else if (token.Kind == TokenKind6.LeftParenthesis)
      {
        filter = this.ParseBlock(parser);
        if (filter == null)
        {
          filter = new NegatedFilter(new IdentifierFilter(StringTable5.Lookup(-844785155)));
          while ((object) (token = parser.Peek()) != (object) CssToken.EndOfInput && token.Kind != TokenKind6.Comma)
            parser.Skip();
        }
      }
      else if (token.Kind == TokenKind6.Comma)
      {
        parser.Next();
        break;
      }
      else if (token.Kind == TokenKind6.Whitespace)
      {
        parser.Next();
      }
      else
      {
        // Any token kind not handled above turns the whole entry into the fallback filter.
        filter = new NegatedFilter(new IdentifierFilter(StringTable5.Lookup(-844785155)));
        while ((object) (token = parser.Peek()) != (object) CssToken.EndOfInput && token.Kind != TokenKind6.Comma)
          parser.Skip();
      }
    }
    return filter;
  }

  private FilterBase ParseOperand(TokenStream parser)
  {
    // When the token is neither an identifier nor a left parenthesis, returns null without
    // consuming anything, so the caller can fall back.
    CssToken token = parser.Peek();
    if (token.Kind == TokenKind6.Ident)
    {
      parser.Next();
      return new IdentifierFilter(token.GetData().GetText());
    }
    return token.Kind == TokenKind6.LeftParenthesis ? this.ParseBlock(parser) : (FilterBase) null;
  }

  private FilterBase ParseBlock(TokenStream parser)
  {
    // The block is read as its own stream, so the tokens below never move the outer parser.
    TokenStream block = parser.ReadBlock();
    CssToken nameToken = block.Next();
    if (nameToken.Kind != TokenKind6.Ident)
      return (FilterBase) null;
    // A block holding only a name creates a filter without arguments. A name followed by anything
    // other than a colon yields null.
    if ((object) block.Peek() == (object) CssToken.EndOfInput)
      return FilterBase2.Create(nameToken.GetData().GetText());
    if (block.Peek().Kind != TokenKind6.Colon)
      return (FilterBase) null;
    block.Next();
    ValueList arguments = new ValueList();
    CssToken argument;
    // Every token after the colon goes to ParseArgument, and its result, null included, is handed
    // to ValueList.Add.
    while ((object) (argument = block.Next()) != (object) CssToken.EndOfInput)
      arguments.Add(this.ParseArgument(argument));
    if (arguments.Length == 0)
      return FilterBase2.Create(nameToken.GetData().GetText());
    // One argument is passed on by itself, and two or more are passed as the whole list. For
    // example, name, colon, identifier, string gives a two-entry list.
    return arguments.Length == 1 ? FilterBase2.Create(nameToken.GetData().GetText(), arguments[0]) : FilterBase2.Create(nameToken.GetData().GetText(), (CssValue) arguments);
  }

  private CssValue ParseArgument(CssToken token)
  {
    Token4 expression = (Token4) null;
    switch (token.Kind)
    {
      case TokenKind6.String:
        expression = ExpressionParser3.CreateString(null, token.GetData().GetText());
        break;
      case TokenKind6.Ident:
        expression = ExpressionParser3.CreateIdent(null, token.GetData().GetText());
        break;
      case TokenKind6.LiteralString:
      case TokenKind6.HexadecimalString:
        expression = ExpressionParser3.CreateLiteral((Token4) null, token);
        break;
      case TokenKind6.Delimiter:
        // Other delimiters leave the expression null, so the argument value is null.
        if (token.GetDelimiter() == 47)
          expression = ExpressionParser3.CreateDelimited(null, (short) 4, token.GetData().GetText());
        break;
    }
    CssValue value = (CssValue) null;
    if (expression != null)
    {
      // Each expression kind picks a value type and a unit code. The kinds listed first, and any
      // kind not listed, give null.
      switch (expression.GetKind())
      {
        case 5:
        case 6:
        case 7:
        case 8:
        case 9:
        case 10:
        case 11:
        case 12:
        case 24:
        case 25:
        case 26:
        case 27:
        case 31:
        case 32:
        case 33:
        case 34:
        case 43:
        case 47:
        case 49:
        case 50:
        case 51:
          break;
        case 35:
          value = CssTextValue.CreateWide(expression.GetCssText());
          break;
        case 36:
          value = CssTextValue.Create(expression.GetCssText());
          break;
        case 23:
          value = new LengthValue3(expression.GetNumber(), 2);
          break;
        case 15:
          value = new LengthValue3(expression.GetNumber(), 3);
          break;
        case 16:
          value = new LengthValue3(expression.GetNumber(), 4);
          break;
        case 17:
          value = new LengthValue3(expression.GetNumber(), 5);
          break;
        case 19:
          value = new LengthValue3(expression.GetNumber(), 6);
          break;
        case 20:
          value = new LengthValue3(expression.GetNumber(), 7);
          break;
        case 18:
          value = new LengthValue3(expression.GetNumber(), 8);
          break;
        case 21:
          value = new LengthValue3(expression.GetNumber(), 9);
          break;
        case 22:
          value = new LengthValue3(expression.GetNumber(), 10);
          break;
        case 14:
          value = new LengthValue3(expression.GetNumber(), 1);
          break;
        case 13:
          // Kind 13 reads the integer form but shares unit code 1 with kind 14, which reads the
          // number form.
          value = new LengthValue3(expression.GetInteger(), 1);
          break;
        case 28:
          value = new LengthValue3(expression.GetNumber(), 11);
          break;
        case 29:
          value = new LengthValue3(expression.GetNumber(), 13);
          break;
        case 30:
          value = new LengthValue3(expression.GetNumber(), 12);
          break;
        case 44:
          value = new UnitValue(expression.GetNumber(), 28);
          break;
        case 45:
          value = new UnitValue(expression.GetNumber(), 29);
          break;
        case 46:
          value = new UnitValue(expression.GetNumber(), 30);
          break;
        case 63:
          value = new UnitValue(expression.GetNumber(), 35);
          break;
        case 4:
          // Kind 4 keeps the whole expression wrapped instead of converting it.
          value = new TokenValue(expression);
          break;
        case 52:
          value = new LengthValue3(expression.GetNumber(), 31);
          break;
        case 53:
          value = new LengthValue3(expression.GetNumber(), 32);
          break;
        case 54:
          value = new LengthValue3(expression.GetNumber(), 33);
          break;
        case 55:
          value = new LengthValue3(expression.GetNumber(), 34);
          break;
        case 48:
          value = new LengthValue3(expression.GetNumber(), 19);
          break;
        case 42:
          value = new LengthValue3(expression.GetNumber(), 18);
          break;
      }
    }
    return value;
  }
}
