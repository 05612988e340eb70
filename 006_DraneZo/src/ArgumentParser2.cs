/// <summary>
/// Parses one comma-separated item from a token stream into a predicate tree. ParseTokens walks the
/// top-level tokens and combines identifiers and parenthesised groups using two keyword operators,
/// while a third keyword is skipped. ParseCondition and ParseGroup build single conditions, and
/// ConvertToken turns the tokens inside a group into typed values. Malformed input replaces the
/// result with a fixed placeholder identifier and skips ahead to the next comma.
/// </summary>
internal sealed class ArgumentParser2
{
  public IStringProvider ParseTokens(TokenCursor a)
  {
    // Stays null when the item is empty or only whitespace, so the caller gets null back.
    PredicateNode result = null;
    Token3 token;
    while ((object) (token = a.Peek()) != (object) Token3.EndOfInput)
    {
      if (token.Kind == TokenKind6.Ident)
      {
        string word = token.GetBaseValue().ToText();
        // This keyword joins the following condition onto the one built so far via And; it needs
        // both sides, so a leading keyword or a missing operand falls back to the placeholder.
        if (word == StringDecoder2.GetString(1580571975))
        {
          a.ReadNonWhitespace();
          PredicateNode next = ParseCondition(a);
          if (next == null || result == null)
          {
            result = new PrefixedWrapper(new IdentifierExpression(StringDecoder2.GetString(1580467970)));
            // Stops on the comma without consuming it; the next loop pass sees the comma, consumes
            // it and ends the item.
            while ((object) (token = a.Peek()) != (object) Token3.EndOfInput && token.Kind != TokenKind6.Comma)
              a.Next();
            continue;
          }
          result = result.And(next);
          continue;
        }
        if (word == StringDecoder2.GetString(1580384140))
        {
          a.ReadNonWhitespace();
          continue;
        }
        // This keyword negates the condition after it, and the negation replaces any earlier
        // result instead of combining with it.
        if (word == StringDecoder2.GetString(1580571987))
        {
          a.ReadNonWhitespace();
          PredicateNode negated = ParseCondition(a);
          if (negated == null)
          {
            result = new PrefixedWrapper(new IdentifierExpression(StringDecoder2.GetString(1580467970)));
            while ((object) (token = a.Peek()) != (object) Token3.EndOfInput && token.Kind != TokenKind6.Comma)
              a.Next();
            continue;
          }
          result = negated.Negate();
          continue;
        }
        // A plain identifier replaces whatever result held before; for example two bare
        // identifiers in a row leave only the second.
        result = ParseCondition(a);
      }
      else if (token.Kind == TokenKind6.LeftParenthesis)
      {
        result = ParseGroup(a);
        if (result == null)
        {
          result = new PrefixedWrapper(new IdentifierExpression(StringDecoder2.GetString(1580467970)));
          while ((object) (token = a.Peek()) != (object) Token3.EndOfInput && token.Kind != TokenKind6.Comma)
            a.Next();
        }
      }
      else if (token.Kind == TokenKind6.Comma)
      {
        // Consuming the comma leaves the cursor at the start of the next item for the following
        // call.
        a.ReadNonWhitespace();
        break;
      }
      else if (token.Kind == TokenKind6.Whitespace)
      {
        a.ReadNonWhitespace();
      }
      else
      {
        // Any other token kind turns the whole item into the placeholder.
        result = new PrefixedWrapper(new IdentifierExpression(StringDecoder2.GetString(1580467970)));
        while ((object) (token = a.Peek()) != (object) Token3.EndOfInput && token.Kind != TokenKind6.Comma)
          a.Next();
      }
    }
    return result;
  }

  /// <summary>
  /// Returns an IdentifierExpression for an identifier and delegates groups to ParseGroup. For
  /// anything else it returns null without consuming the token, and callers treat that null as
  /// malformed input.
  /// </summary>
  private PredicateNode ParseCondition(TokenCursor a)
  {
    Token3 token = a.Peek();
    if (token.Kind == TokenKind6.Ident)
    {
      a.ReadNonWhitespace();
      return new IdentifierExpression(token.GetBaseValue().ToText());
    }
    if (token.Kind == TokenKind6.LeftParenthesis)
      return ParseGroup(a);
    return null;
  }

  private PredicateNode ParseGroup(TokenCursor a)
  {
    // The remaining reads use the group's own cursor rather than the outer one.
    TokenCursor group = a.ReadGroup();
    Token3 name = group.ReadNonWhitespace();
    if (name.Kind != TokenKind6.Ident)
      return null;
    if ((object) group.Peek() == (object) Token3.EndOfInput)
      return CssElementBase.Create(name.GetBaseValue().ToText());
    // After the name the next token must be a colon; otherwise the group is rejected with null.
    if (group.Peek().Kind != TokenKind6.Colon)
      return null;
    group.ReadNonWhitespace();
    CssValueList values = new CssValueList();
    Token3 item;
    // Each remaining non-whitespace token adds one value, so a name, a colon and two tokens give a
    // list of length 2.
    while ((object) (item = group.ReadNonWhitespace()) != (object) Token3.EndOfInput)
      values.AddItem(ConvertToken(item));
    // The value count picks the overload: none gives a bare name, one passes the single value, and
    // two or more pass the list.
    if (values.Length == 0)
      return CssElementBase.Create(name.GetBaseValue().ToText());
    if (values.Length == 1)
      return CssElementBase.Create(name.GetBaseValue().ToText(), values[0]);
    return CssElementBase.Create(name.GetBaseValue().ToText(), values);
  }

  /// <summary>
  /// Converts in two steps: the token kind picks a TokenSplitter factory, then the measurement's
  /// Int16 code picks the value type and its unit number. Unlisted kinds or codes return null.
  /// </summary>
  private CssValue3 ConvertToken(Token3 a)
  {
    IMeasurement measurement = null;
    switch (a.Kind)
    {
      case TokenKind6.String:
        measurement = TokenSplitter.CreateString(null, a.GetBaseValue().ToText());
        break;
      case TokenKind6.Delimiter:
        // Only a delimiter whose first byte is 47 yields a measurement; other delimiters return
        // null.
        if (a.GetFirstByte() == 47)
          measurement = TokenSplitter.CreateDelimited(null, 4, a.GetBaseValue().ToText());
        break;
      case TokenKind6.Number:
      case TokenKind6.Dimension:
        measurement = TokenSplitter.CreateNumber((IMeasurement) null, a);
        break;
      case TokenKind6.Ident:
        measurement = TokenSplitter.CreateIdent(null, a.GetBaseValue().ToText());
        break;
    }
    CssValue3 value = null;
    if (measurement != null)
    {
      switch (measurement.GetInt16())
      {
        case 35:
          value = ColorParser.ParseName(measurement.GetLabel());
          break;
        case 36:
          value = ColorParser.ParseCode(measurement.GetLabel());
          break;
        case 23:
          value = new CssLength3(measurement.GetSingle(), 2);
          break;
        case 15:
          value = new CssLength3(measurement.GetSingle(), 3);
          break;
        case 16:
          value = new CssLength3(measurement.GetSingle(), 4);
          break;
        case 17:
          value = new CssLength3(measurement.GetSingle(), 5);
          break;
        case 19:
          value = new CssLength3(measurement.GetSingle(), 6);
          break;
        case 20:
          value = new CssLength3(measurement.GetSingle(), 7);
          break;
        case 18:
          value = new CssLength3(measurement.GetSingle(), 8);
          break;
        case 21:
          value = new CssLength3(measurement.GetSingle(), 9);
          break;
        case 22:
          value = new CssLength3(measurement.GetSingle(), 10);
          break;
        case 14:
          value = new CssLength3(measurement.GetSingle(), 1);
          break;
        // Code 13 reads through GetInt32 instead of GetSingle but gets the same unit number 1 as
        // code 14.
        case 13:
          value = new CssLength3(measurement.GetInt32(), 1);
          break;
        case 28:
          value = new CssLength3(measurement.GetSingle(), 11);
          break;
        case 29:
          value = new CssLength3(measurement.GetSingle(), 13);
          break;
        case 30:
          value = new CssLength3(measurement.GetSingle(), 12);
          break;
        case 44:
          value = new NumericUnitValue(measurement.GetSingle(), 28);
          break;
        case 45:
          value = new NumericUnitValue(measurement.GetSingle(), 29);
          break;
        case 46:
          value = new NumericUnitValue(measurement.GetSingle(), 30);
          break;
        case 63:
          value = new NumericUnitValue(measurement.GetSingle(), 35);
          break;
        // Code 4 wraps the whole measurement in a CssDeclaration rather than reading a number from
        // it.
        case 4:
          value = new CssDeclaration(measurement);
          break;
        case 52:
          value = new CssLength3(measurement.GetSingle(), 31);
          break;
        case 53:
          value = new CssLength3(measurement.GetSingle(), 32);
          break;
        case 54:
          value = new CssLength3(measurement.GetSingle(), 33);
          break;
        case 55:
          value = new CssLength3(measurement.GetSingle(), 34);
          break;
        case 48:
          value = new CssLength3(measurement.GetSingle(), 19);
          break;
        case 42:
          value = new CssLength3(measurement.GetSingle(), 18);
          break;
      }
    }
    return value;
  }
}
