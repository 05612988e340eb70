/// <summary>
/// Helpers that move a TextCursor over markup text and return IndexRange spans or NodeChain nodes.
/// ParseNode skips leading spaces with ReadName, then picks the angle-bracket or parenthesis parser
/// by the next character. Both parsers slice the matched content and run
/// MarkdownParser.ParseInlines into the new node. A '\0' from PeekChar ends every scan, and a
/// failed scan leaves the cursor where it stopped.
/// </summary>
internal static class MarkupScanner
{
  /// <summary>
  /// Returns the span up to the next ']' without consuming it. A '[', the end of text or a blank
  /// line (two breaks with only spaces or tabs between) gives an empty range at start. For "ab]"
  /// the result is (start, 2), with the cursor on ']'.
  /// </summary>
  public static IndexRange ReadBracketedToken(TextCursor cursor)
  {
    int start = cursor.GetPosition();
    bool afterLineBreak = false;
    char current;
    while ((current = cursor.PeekChar()) != '\0')
    {
      switch (current)
      {
        case ']':
          return new IndexRange(start, cursor.GetPosition() - start);
        case '[':
          return IndexRange.Empty(start);
        case '\r':
          if (afterLineBreak)
            return IndexRange.Empty(start);
          // Stepping over '\r' here and '\n' at the loop end counts "\r\n" as a single break.
          if (cursor.PeekChar(1) == '\n')
            cursor.Advance();
          afterLineBreak = true;
          break;
        case '\n':
          if (afterLineBreak)
            return IndexRange.Empty(start);
          afterLineBreak = true;
          break;
        // This Advance and the one at the loop end skip the escaped character, so "\]" does not
        // end the token.
        case '\\':
          afterLineBreak = false;
          cursor.Advance();
          break;
        case '\t':
        case '\u000B':
        case ' ':
          break;
        default:
          afterLineBreak = false;
          break;
      }
      cursor.Advance();
    }
    return IndexRange.Empty(start);
  }

  public static NodeChain ParseNode(TextCursor cursor, ObjectFactory9 factory, object context)
  {
    IndexRange leading = ReadName(cursor);
    char current = cursor.PeekChar();
    // A line break right after the leading spaces means no destination follows, so the result is
    // null.
    if (CharClass.IsWhitespace(current))
      return null;
    NodeChain node = current == '<' ? ParseAngleDestination(cursor, factory, context) : ParseParenDestination(cursor, factory, context);
    if (node != null && !leading.IsEmpty())
      node.LeadingItems().Add(factory.CreateTriviaFor(cursor.GetSource(), leading));
    return node;
  }

  /// <summary>
  /// Consumes whitespace up to and including one line break (\n, \r\n or \r) and stops before any
  /// other character. For "  \r\nX" the span length is 4 and the cursor rests on X.
  /// </summary>
  public static IndexRange ReadLineTerminatedText(TextCursor cursor)
  {
    int start = cursor.GetPosition();
    while (true)
    {
      char current = cursor.PeekChar();
      if (current == '\0')
        break;
      if (current == '\n')
      {
        cursor.Advance();
        break;
      }
      if (current == '\r')
      {
        if (cursor.PeekChar(1) == '\n')
          cursor.Advance();
        cursor.Advance();
        break;
      }
      if (!CharClass.IsWhitespace(current))
        break;
      cursor.Advance();
    }
    return new IndexRange(start, cursor.GetPosition() - start);
  }

  public static IndexRange ReadName(TextCursor cursor)
  {
    int start = cursor.GetPosition();
    while (true)
    {
      char current = cursor.PeekChar();
      if (current == '\0' || current == '\n' || current == '\r' || !CharClass.IsWhitespace(current))
        break;
      cursor.Advance();
    }
    return new IndexRange(start, cursor.GetPosition() - start);
  }

  private static NodeChain ParseAngleDestination(TextCursor cursor, ObjectFactory9 factory, object context)
  {
    TextBuffer source = cursor.GetSource();
    IndexRange opening = ReaderExtensions.ReadOne(cursor);
    int start = cursor.GetPosition();
    bool closed = false;
    bool stop = false;
    char current;
    while ((current = cursor.PeekChar()) != '\0')
    {
      switch (current)
      {
        case '\n':
        case '\r':
          return null;
        case '\\':
          // The escaped character is skipped only when another character follows it, so "\>" does
          // not close the destination.
          if (cursor.PeekChar(2) != '\0')
            cursor.Advance();
          break;
        case '>':
          closed = true;
          stop = true;
          break;
        case '<':
          stop = true;
          break;
      }
      if (stop)
        break;
      cursor.Advance();
    }
    // A '<' or the end of text before any '>' leaves closed false, so the result is null.
    if (!closed)
      return null;
    IndexRange content = new IndexRange(start, cursor.GetPosition() - start);
    if (cursor.PeekChar() != '>')
      return null;
    IndexRange closing = ReaderExtensions.ReadOne(cursor);
    NodeChain node = factory.CreateExdFromPair(factory.CreateQjd(source, opening), factory.CreateQjd(source, closing));
    TextBuffer text = source.Slice(content);
    // The context is tried as IDocumentModel2 first, then as ParseContext2. Any other context
    // returns the node without inline children.
    IDocumentModel2 document = context as IDocumentModel2;
    if (document != null)
    {
      MarkdownParser.ParseInlines(document, MarkdownParser.InlineParsers, text, node);
      return node;
    }
    ParseContext2 parseContext = context as ParseContext2;
    if (parseContext != null)
      MarkdownParser.ParseInlines(parseContext, MarkdownParser.InlineParsers, text, node);
    return node;
  }

  /// <summary>
  /// Scans until a control character, a space, a tab, or a ')' that closes more parentheses than
  /// were opened, and leaves that ')' unconsumed. For "a(b)c)" the depth goes 1, 0, -1 and the
  /// content is "a(b)c". An unclosed '(' gives null; stopping at a space with balanced parentheses
  /// still returns a node.
  /// </summary>
  private static NodeChain ParseParenDestination(TextCursor cursor, ObjectFactory9 factory, object context)
  {
    TextBuffer source = cursor.GetSource();
    int start = cursor.GetPosition();
    int depth = 0;
    bool closed = false;
    char current;
    while ((current = cursor.PeekChar()) != '\0')
    {
      if (CharClass.IsControl(current) || current == ' ' || current == '\t')
        break;
      if (current == '(')
      {
        depth++;
      }
      else if (current == ')')
      {
        depth--;
        if (depth == -1)
          closed = true;
      }
      else if (current == '\\' && cursor.PeekChar(2) != '\0')
      {
        cursor.Advance();
      }
      if (closed)
        break;
      cursor.Advance();
    }
    if (depth > 0)
      return null;
    IndexRange content = new IndexRange(start, cursor.GetPosition() - start);
    if (content.IsEmpty())
      return factory.CreateExd();
    NodeChain node = factory.CreateExd();
    TextBuffer text = source.Slice(content);
    IDocumentModel2 document = context as IDocumentModel2;
    if (document != null)
    {
      MarkdownParser.ParseInlines(document, MarkdownParser.InlineParsers, text, node);
      return node;
    }
    ParseContext2 parseContext = context as ParseContext2;
    if (parseContext != null)
      MarkdownParser.ParseInlines(parseContext, MarkdownParser.InlineParsers, text, node);
    return node;
  }
}
