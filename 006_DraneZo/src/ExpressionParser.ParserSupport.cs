/*
 * Parser support members: lookahead tests memoised in a one-slot cache, literal unescaping, path
 * splitting, operator-text mapping, error collection with optional source excerpts, and three rule
 * methods. ParseBlock, ParseMemberDeclaration and ParseExpressionTerm each read the kind of the
 * next item from innerNode and pick an alternative with a switch. They build a subtree through the
 * builder held in gwan and record the first and last items of the match on their result. A
 * delegated sub-rule sits between an apgn call and a decrement of ParseDepthState.LastIndex. Each
 * rule catches ResolutionException and returns an error node instead of failing.
 */
using System;
using System.Collections.Generic; 
using System.Text; 
using System.Globalization;

internal sealed partial class ExpressionParser : NodeBinding
{
    /// <summary>
    /// Returns the builder in gwan, which every parse rule below uses to create, join, unwrap and
    /// tag nodes; the rules call it directly, so one must be set before parsing.
    /// </summary>
    public IExpressionTree GetBuilder()
    {
        return gwan;
    }

    public void SetBuilder(IExpressionTree builder)
    {
        gwan = builder;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override string[] GetExtensions() { return gwam; }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override string GetName3(){ return StringDecoder2.GetString(1580880688); }

    /// <summary>
    /// Slot 0 of the caller's cache array holds the answer. Once it is non-null, it is returned
    /// without looking at node or the input again, so the same array gives the same answer even
    /// after the input has moved.
    /// </summary>
    private bool IsCachedCondition(global::TypeNode node, object[] cache)
    {
        if (cache[0] != null) return Convert.ToBoolean(cache[0]);

        bool result;
        // True only when node passes IsTypeNode and the next item's kind is one of these twelve;
        // every one of them is also a kind that ParseBlock sends to ParseBinary.
        if (IsTypeNode(node)) switch (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1))
            {
                case 6:
                case 8:
                case 11:
                case 40:
                case 96:
                case 98:
                case 114:
                case 135:
                case 138:
                case 140:
                case 147:
                case 169:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
        else result = false;

        // Stored boxed in slot 0, so later calls read it back through Convert.ToBoolean.
        cache[0] = result;
        return result;
    }

    /// <summary>
    /// A null node counts as a match, as do the three listed types; any other node makes both
    /// cached tests false without reading the lookahead.
    /// </summary>
    private static bool IsTypeNode(global::TypeNode node)
    {
        if (node == null) return true;
        if (node is NamedItem4 || node is AcceptVisitorNode)
            return true;
        return node is PairNode2;
    }

    /// <summary>
    /// Same caching pattern as IsCachedCondition, but the next item must be exactly kind 76, one of
    /// the kinds ParseMemberDeclaration hands to ParseExpressionTerm.
    /// </summary>
    private bool IsMemberTokenCached(global::TypeNode node, object[] cache)
    {
        if (cache[0] != null) return Convert.ToBoolean(cache[0]);

        bool result = IsTypeNode(node) && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 76;
        cache[0] = result;
        return result;
    }

    /// <summary>
    /// When the next item's weight is one of the five listed, nothing changes. Otherwise the items
    /// before it are visited backwards, from its priority minus one down to position 1, until the
    /// first match.
    /// </summary>
    private void FindPreviousSeparator(PairedEndpoints endpoints)
    {
        IRankedItem token = innerNode.__nac31369518414f91501dcc1c(1);
        int kind = token.GetWeight();
        switch (kind)
        {
            case 133:
            case -1:
            case 125:
            case 47:
            case 99:
                return;
            default:
                // Position 0 is never visited, and the walk also ends early at the first item
                // whose __naba307f845bc05605f79a7c2() is 0.
                for (int position = token.GetPriority() - 1; position > 0; --position)
                {
                    token = innerNode.__n262aba43d16d80bf256e52cd(position);
                    if (token.__naba307f845bc05605f79a7c2() == 0) return;
                    // Because && binds tighter than ||, weight 47 matches whatever its label,
                    // while weight 99 matches only when the label ends with one of the two decoded
                    // suffixes.
                    if (token.GetWeight() == 47 || token.GetWeight() == 99 && (token.GetLabel().EndsWith(StringDecoder2.GetString(1580706482)) || token.GetLabel().EndsWith(StringDecoder2.GetString(1580706464))))
                    {
                        // The matched item's order is set to 0 and its priority is passed to
                        // innerNode.Subtract before the null check, so a null endpoints still gets
                        // both changes and only misses the primary value.
                        token.SetOrder(0);
                        innerNode.Subtract(token.GetPriority()); 
                        if (endpoints == null) return; 
                        endpoints.SetPrimaryValue(token);
                        return; 
                    }
                }

                return;
        }
    }

    private string GetParentPath(string path)
    {
        // Drops the first character and everything from the last '/' on: "/a/b/c" gives "a/b". A
        // '/' must exist at index 1 or later, otherwise the range end falls before its start and
        // the slice throws.
        string parent = path[1..path.LastIndexOf('/')];
        return parent; 
    }

    private string GetLastSegment(string path) 
    {
        // A trailing '/' gives an empty string. With no '/' at all, LastIndexOf is -1, so the
        // slice starts at 0 and "name" gives "name". An empty path throws on this index.
        if (path[path.Length - 1] == '/') return string.Empty;

        string segment = path[(path.LastIndexOf('/') + 1)..];
        return segment; 
    }

    /// <summary>
    /// Expects the literal with both enclosing quote characters: the scan starts at index 1 and the
    /// final copy leaves out the last character. Text between escapes is copied in runs, and each
    /// escape moves index past itself. Example: for quote, a, backslash, t, b, quote, the backslash
    /// is found at 2, "a" is copied, 't' adds a tab and index becomes 4, then the last run copies
    /// "b", giving a, tab, b.
    /// </summary>
    private string UnescapeLiteral(string literal) 
    {
        var builder = new StringBuilder(literal.Length); 
        int start = 1, index;
        while ((index = literal.IndexOf('\\', start)) != -1)
        {
            builder.Append(literal, start, index - start);
            switch (literal[index + 1])
            {
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    // A digit escape takes one to three characters after the backslash, the later
                    // ones only while they are digits 0 to 7 before the closing quote, and reads
                    // them as base 8. A leading 8 or 9 makes Convert throw.
                    int digits = 1;
                    while (digits < 3 && index + 1 + digits < literal.Length - 1 && literal[index + 1 + digits] >= '0' && literal[index + 1 + digits] <= '7') digits++;
                    // The digits stay bounded by the closing quote, so a trailing escape never
                    // swallows it.
                    string octal = literal.Substring(index + 1, digits);
                    // Convert.ToByte rejects values above 255, so three digits such as 777 (511)
                    // throw OverflowException. The byte is turned into a char through gwar.
                    char octalChar = gwar.GetChars(new byte[] { Convert.ToByte(octal, 8) })[0];
                    builder.Append(octalChar);
                    // Skips the backslash and the digits, so the next scan resumes just after
                    // the escape.
                    index += 1 + digits;
                    break;
                case 'x':
                    // Exactly two characters after 'x' are read as hex, and index moves 4, past
                    // the backslash, the x and both digits.
                    string hex = literal.Substring(index + 2, 2);
                    char hexChar = gwar.GetChars(new byte[] { Convert.ToByte(hex, 16) })[0];
                    builder.Append(hexChar);
                    index += 4;
                    break;
                case 'u':
                    // Exactly four hex digits follow 'u'; index moves 6, past the backslash, the u
                    // and the digits.
                    char unicodeChar = Convert.ToChar(int.Parse(literal.Substring(index + 2, 4), NumberStyles.AllowHexSpecifier));
                    builder.Append(unicodeChar);
                    index += 6;
                    break;
                case 'b':
                    builder.Append('\b');
                    index += 2;
                    break;
                case 'f':
                    builder.Append('\f');
                    index += 2;
                    break;
                case 'n':
                    builder.Append('\n');
                    index += 2;
                    break;
                case 'r':
                    builder.Append('\r');
                    index += 2;
                    break;
                case 't':
                    builder.Append('\t');
                    index += 2;
                    break;
                case 'v':
                    builder.Append('\v');
                    index += 2;
                    break;
                case '\\':
                    builder.Append('\\');
                    index += 2;
                    break;
                // A backslash before a line break appends nothing, so the break disappears from
                // the result.
                case '\n':
                    index += 2;
                    break;
                case '\r':
                    // For a CR LF pair, all three characters are skipped; a lone CR skips two.
                    index += literal[index + 2] == '\n' ? 3 : 2;
                    break;
                case '"':
                    builder.Append('"');
                    index += 2;
                    break;
                case '\'':
                    builder.Append('\'');
                    index += 2;
                    break;
                default:
                    // Any other escaped character is kept without its backslash, so \q gives q.
                    builder.Append(literal[index + 1]); 
                    index += 2;
                    break;
            }
            start = index;
        }
        // start is still 1 only when there was no escape. The whole inner span is then taken
        // directly.
        if (start == 1) return literal[1..^1];
        builder.Append(literal, start, literal.Length - start - 1);
        return builder.ToString();
    }

    /// <summary>
    /// gwas holds the collected error messages; it stays null until ReportError first runs, unless
    /// SetMessages supplies a list.
    /// </summary>
    public List<string> GetMessages()
    {
        return gwas;
    }

    public void SetMessages(List<string> messages)
    {
        gwas = messages; 
    }

    public override void ReportError(string[] tokenNames, ResolutionException exception)
    {
        // The base report runs first. The message and header each come from a helper and are
        // joined by a decoded separator, message first, into one list entry.
        base.ReportError(tokenNames, exception);
        // The list is created on the first error, so GetMessages can return null before any error.
        if (GetMessages() == null)
            SetMessages(new List<string>());
        string header = __n395db0b1206516475b12e0c0(exception);
        string message = __ncefda334cc4e17422a4df010(exception, tokenNames);
        this.GetMessages().Add(message + StringDecoder2.GetString(1580706712) + header);
    }

    public bool IsShowingSourceLines()
    {
        // hasLoaded is the flag GetSourceSpan reads to decide whether to copy source text.
        return hasLoaded; 
    }

    public void SetShowSourceLines(bool value)
    {
        hasLoaded = value; 
    }

    private Range2 GetSourceSpan(TextSpan2 start, TextSpan2 end)
    {
        // GetRank is used as a 1-based line number into gwat and GetDepth as a column. When source
        // lines are off, the span carries a fixed decoded text instead of an excerpt.
        if (!this.IsShowingSourceLines()) return new Range2(start.GetRank(), start.GetDepth(), end.GetRank(), end.GetDepth(), StringDecoder2.GetString(1580835288)); 

        try
        {
            var text = new StringBuilder();
            for (int line = start.GetRank() - 1; line <= end.GetRank() - 1; line++)
            {
                // The first line starts at start's column and the last stops at end's column,
                // lines between are copied whole, and each gets Environment.NewLine. Example:
                // start (5,2) and end (5,7) copy 5 characters from index 2 of gwat[4]. Start (2,3)
                // and end (3,1) copy gwat[1] from column 3 to its end, then the first character of
                // gwat[2].
                int from = line == start.GetRank() - 1 ? start.GetDepth() : 0;
                int to = line == end.GetRank() - 1 ? end.GetDepth() : gwat[line].Length;
                int count = to - from; 
                text.Append(gwat[line], from, count).Append(Environment.NewLine); 
            }
            return new Range2(start.GetRank(), start.GetDepth(), end.GetRank(), end.GetDepth(), text.ToString());
        }
        catch
        {
            // Any exception while copying, such as a line index outside gwat or a column past a
            // line's end, falls back to the same fixed text as the disabled case.
            return new Range2(start.GetRank(), start.GetDepth(), end.GetRank(), end.GetDepth(), StringDecoder2.GetString(1580835288));
        }
    }

    public OperatorKind ParseOperatorKind(string text) 
    {
        // Compares text against twelve decoded operator spellings in turn and returns the first
        // match.
        if (text == StringDecoder2.GetString(1580636868))
            return OperatorKind.Assign; 
        if (text == StringDecoder2.GetString(1580880850)) 
            return OperatorKind.AddAssign; 
        if (text == StringDecoder2.GetString(1580880561)) 
            return OperatorKind.SubtractAssign; 
        if (text == StringDecoder2.GetString(1580383301)) 
            return OperatorKind.MultiplyAssign; 
        if (text == StringDecoder2.GetString(1580880597)) 
            return OperatorKind.ModuloAssign; 
        if (text == StringDecoder2.GetString(1580880869)) 
            return OperatorKind.AndAssign; 
        if (text == StringDecoder2.GetString(1580383648)) 
            return OperatorKind.OrAssign; 
        if (text == StringDecoder2.GetString(1580383675)) 
            return OperatorKind.XorAssign; 
        if (text == StringDecoder2.GetString(1580880814)) 
            return OperatorKind.DivideAssign; 
        if (text == StringDecoder2.GetString(1580880542)) 
            return OperatorKind.LeftShiftAssign; 
        if (text == StringDecoder2.GetString(1580880528)) 
            return OperatorKind.RightShiftAssign; 
        if (text == StringDecoder2.GetString(1580880572)) 
            return OperatorKind.UnsignedRightShiftAssign; 

        // Text matching none, null included, throws NotSupportedException whose message is a
        // decoded prefix followed by the text.
        throw new NotSupportedException(StringDecoder2.GetString(1580835320) + text); 
    }

    /// <summary>
    /// These three notifications are overridden with empty bodies, so this parser ignores them.
    /// </summary>
    public override void OnBeginItem(string name) { }

    public override void OnAttribute(string name, int index, object value) { }

    public override void OnValue(string name, int index, object value) { }

    /// <summary>
    /// The first case group is exactly the union of the kinds ParseMemberDeclaration accepts. The
    /// second goes to ParseBinary and the third to ParseNumber. Kinds 69 and 145 are single items.
    /// </summary>
    private ExpressionParser.BlockNode2 ParseBlock()
    {
        var result = new ExpressionParser.BlockNode2();
        // The next item is recorded as the start of the match before anything is consumed. After
        // the switch, the last consumed item, at offset -1, becomes the end.
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        try
        {
            switch (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1))
            {
                case 4:
                case 14:
                case 15:
                case 19:
                case 21:
                case 22:
                case 24:
                case 26:
                case 29:
                case 30:
                case 32:
                case 37:
                case 38:
                case 41:
                case 43:
                case 45:
                case 46:
                case 51:
                case 53:
                case 54:
                case 56:
                case 57:
                case 58:
                case 59:
                case 62:
                case 63:
                case 73:
                case 74:
                case 75:
                case 76:
                case 78:
                case 79:
                case 80:
                case 89:
                case 101:
                case 105:
                case 108:
                case 115:
                case 120:
                case 121:
                case 123:
                case 130:
                case 136:
                case 144:
                case 148:
                case 149:
                case 150:
                case 152:
                case 153:
                case 154:
                case 155:
                case 156:
                case 157:
                case 158:
                case 161:
                case 162:
                case 163:
                case 165:
                case 167:
                    root = gwan.__nef1150d59ecea0ae25ab4adc();
                    apgn(StatementRule);
                    ExpressionParser.EmptySlot declaration = ParseMemberDeclaration();
                    // This decrement follows each sub-rule that was entered after apgn; it runs
                    // only when the sub-rule returns normally.
                    ParseDepthState.LastIndex -= 1;
                    gwan.AppendChild(root, declaration.GetFormat());
                    break;
                case 69:
                    root = gwan.__nef1150d59ecea0ae25ab4adc();
                    // Matched as one item through __n26480125a8969983427dba08 with the expected
                    // kind and rule, then wrapped in a node directly with no sub-rule.
                    IRankedItem matchedToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 69, ExpressionRule);
                    INode tokenNode = gwan.CreateNodeFromToken(matchedToken);
                    gwan.AppendChild(root, tokenNode);
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                case 11:
                case 27:
                case 28:
                case 33:
                case 39:
                case 40:
                case 42:
                case 48:
                case 64:
                case 65:
                case 77:
                case 81:
                case 84:
                case 85:
                case 86:
                case 90:
                case 91:
                case 93:
                case 94:
                case 95:
                case 96:
                case 97:
                case 98:
                case 104:
                case 106:
                case 107:
                case 113:
                case 114:
                case 124:
                case 125:
                case 126:
                case 131:
                case 132:
                case 133:
                case 134:
                case 135:
                case 137:
                case 138:
                case 139:
                case 140:
                case 146:
                case 147:
                case 168:
                case 169:
                    root = gwan.__nef1150d59ecea0ae25ab4adc();
                    apgn(DeclarationRule);
                    ExpressionParser.BinaryResult binary = ParseBinary();
                    ParseDepthState.LastIndex -= 1;
                    gwan.AppendChild(root, binary.GetFormat());
                    break;
                case 36:
                case 68:
                case 112:
                    root = gwan.__nef1150d59ecea0ae25ab4adc();
                    apgn(DirectiveRule);
                    ExpressionParser.InitializerNode initializer = ParseNumber();
                    ParseDepthState.LastIndex -= 1;
                    gwan.AppendChild(root, initializer.GetFormat());
                    break;
                case 145:
                    root = gwan.__nef1150d59ecea0ae25ab4adc();
                    IRankedItem terminatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 145, TerminatorRule);
                    INode terminatorNode = gwan.CreateNodeFromToken(terminatorToken);
                    gwan.AppendChild(root, terminatorNode);
                    break;
                default:
                    // Any other kind throws DescribedItem2 built from innerNode.
                    throw new DescribedItem2(string.Empty, 1, 0, innerNode);
            }

            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            // UnwrapNode(root) becomes the result's node, and SetAttribute tags it with the first
            // and last items of the match.
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException error)
        {
            // The error goes to two handlers, the second also given innerNode. The result then
            // gets an error node built from innerNode, the start item, the current last item and
            // the error, so the caller still receives a result. Other exception types are not
            // caught here.
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }

        return result;
    }

    /// <summary>
    /// Same shape as ParseBlock with four groups: 25 kinds go to ParseExpressionTerm, 31 to
    /// ParseUnary, kind 108 is matched as one item, and 54 or 156 go to ParseBoolean. The default
    /// throws DescribedItem2 with 2 where ParseBlock passes 1.
    /// </summary>
    private ExpressionParser.EmptySlot ParseMemberDeclaration()
    {
        var result = new ExpressionParser.EmptySlot();
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        try
        {
            switch (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1))
            {
                case 15:
                case 21:
                case 22:
                case 30:
                case 37:
                case 38:
                case 41:
                case 45:
                case 57:
                case 59:
                case 62:
                case 73:
                case 76:
                case 78:
                case 105:
                case 130:
                case 149:
                case 152:
                case 153:
                case 157:
                case 158:
                case 161:
                case 162:
                case 165:
                case 167:
                    root = gwan.__nef1150d59ecea0ae25ab4adc();
                    apgn(ArgumentRule);
                    ExpressionParser.ArgumentNode2 argument = ParseExpressionTerm();
                    ParseDepthState.LastIndex -= 1;
                    gwan.AppendChild(root, argument.GetFormat());
                    break;
                case 4:
                case 14:
                case 19:
                case 24:
                case 26:
                case 29:
                case 32:
                case 43:
                case 46:
                case 51:
                case 53:
                case 56:
                case 58:
                case 63:
                case 74:
                case 75:
                case 79:
                case 80:
                case 89:
                case 101:
                case 115:
                case 120:
                case 121:
                case 123:
                case 136:
                case 144:
                case 148:
                case 150:
                case 154:
                case 155:
                case 163:
                    root = gwan.__nef1150d59ecea0ae25ab4adc();
                    apgn(IndexRule);
                    ExpressionParser.LockSlot unary = ParseUnary();
                    ParseDepthState.LastIndex -= 1;
                    gwan.AppendChild(root, unary.GetFormat());
                    break;
                case 108:
                    root = gwan.__nef1150d59ecea0ae25ab4adc();
                    IRankedItem callToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 108, CallRule);
                    INode callNode = gwan.CreateNodeFromToken(callToken);
                    gwan.AppendChild(root, callNode);
                    break;
                case 54:
                case 156:
                    root = gwan.__nef1150d59ecea0ae25ab4adc();
                    apgn(MemberAccessRule);
                    ExpressionParser.BooleanResult boolean = ParseBoolean();
                    ParseDepthState.LastIndex -= 1;
                    gwan.AppendChild(root, boolean.GetFormat());
                    break;
                default:
                    throw new DescribedItem2(string.Empty, 2, 0, innerNode);
            }

            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException error)
        {
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }

        return result;
    }

    /// <summary>
    /// Accepts exactly the 25 kinds that ParseMemberDeclaration sends here, so the default, which
    /// throws DiagnosticMessage, is reached only when the rule is called with another kind. The
    /// root is created before the switch, unlike in the two rules above.
    /// </summary>
    private ExpressionParser.ArgumentNode2 ParseExpressionTerm()
    {
        var result = new ExpressionParser.ArgumentNode2();
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        IRankedItem token = null;
        try
        {
            root = gwan.__nef1150d59ecea0ae25ab4adc();
            // The next item is read before innerNode.Clear runs, and that item becomes root's
            // single child.
            token = innerNode.__nac31369518414f91501dcc1c(1);
            switch (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1))
            {
                case 15:
                case 21:
                case 22:
                case 30:
                case 37:
                case 38:
                case 41:
                case 45:
                case 57:
                case 59:
                case 62:
                case 73:
                case 76:
                case 78:
                case 105:
                case 130:
                case 149:
                case 152:
                case 153:
                case 157:
                case 158:
                case 161:
                case 162:
                case 165:
                case 167:
                    innerNode.Clear();
                    gwan.AppendChild(root, gwan.CreateNodeFromToken(token));
                    // Runs only after the item has been added, so an error in the steps above
                    // leaves ParseDepthState.IsInline unchanged.
                    ParseDepthState.IsInline = false;
                    break;
                default:
                    throw new DiagnosticMessage(null, innerNode);
            }

            // As in the other rules, the end item, unwrapped node and SetAttribute tagging follow
            // the switch.
            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException error)
        {
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }

        return result;
    }
}
