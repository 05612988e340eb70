internal sealed partial class GrammarParser2 : OperatorWrapper {


  /// <summary>
  /// Parses one operand followed by an optional single token from a fixed set. The node's start
  /// token is recorded before anything is consumed. Its stop token is read back with LookToken(-1)
  /// once parsing ends, and both are handed to fomh.Replace so the resolved tree is tied to the
  /// span it covers.
  /// </summary>
  private GrammarParser2.ColumnNode ParseQueryBody() {
    GrammarParser2.ColumnNode node = new GrammarParser2.ColumnNode();
    node.SetState(Inner.LookToken(1));
    int lookahead;
    object root = null;
    Token2 token = null;
    GrammarParser2.OperandNode operand = null;
    try {
      // Each rule builds its result under a fresh root from fomh. Child results and matched token
      // values are attached with Assign, and Resolve then turns root into the node's key.
      object created = fomh.Create();
      root = created;
      // PushFollow is paired with the FollowDepth decrement after the call, so the follow stack is
      // back at its entry depth once ParseOperand returns. A call that skipped the decrement would
      // leave a stale entry for later recovery.
      PushFollow(ford);
      operand = ParseOperand();
      ParseState.FollowDepth--;
      fomh.Assign(root, operand.GetKey());
      // Alternative 2 means the optional token is absent. For example, a next token of 14 falls in
      // the 13..14 range and selects alternative 1, while any token outside the listed values
      // leaves the operand to stand alone.
      int alternative = 2;
      lookahead = Inner.LookAhead(1);
      if (lookahead == 5 || (lookahead >= 13 && lookahead <= 14) || lookahead == 23 || lookahead == 33 || (lookahead >= 38 && lookahead <= 39) || (lookahead >= 41 && lookahead <= 42)) {
        alternative = 1;
      }
      if (alternative == 1) {
        token = Inner.LookToken(1);
        // The set is tested again on the same token before it is taken. A miss here throws
        // DiagnosticRecord, which the catch below reports and recovers from.
        if (Inner.LookAhead(1) == 5 || (Inner.LookAhead(1) >= 13 && Inner.LookAhead(1) <= 14 || (Inner.LookAhead(1) == 23 || Inner.LookAhead(1) == 33 || (Inner.LookAhead(1) >= 38 && Inner.LookAhead(1) <= 39 || Inner.LookAhead(1) >= 41 && Inner.LookAhead(1) <= 42)))) {
          Inner.Reset();
          fomh.Assign(root, fomh.GetValue(token));
          // Clearing ErrorRecovery once a token is taken normally marks the parser as back in step
          // with the input.
          ParseState.ErrorRecovery = false;
        } else {
          throw new DiagnosticRecord((GrammarRule)null, (IRowCounter)Inner);
        }
      }
      // LookToken(-1) is the last token taken by this rule, which makes it the end of the node's
      // span.
      node.SetOwner(Inner.LookToken(-1));
      node.SetKey(fomh.Resolve(root));
      fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
    } catch (ScriptException2 error) {
      ReportError(error);
      Recover(Inner, error);
      node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.LookToken(-1), error));
    }
    return node;
  }


  /// <summary>
  /// Chooses between a plain operand (alternative 1) and a subquery (alternative 2) by looking up
  /// to three tokens ahead. Only 24, 17, 36 and 37 may begin a select item; any other first token
  /// throws LocatedError at once.
  /// </summary>
  private GrammarParser2.ObjectSlot4 ParseSelectItem() {
    int alternative = 2;
    int second, third;
    GrammarParser2.ObjectSlot4 node = new GrammarParser2.ObjectSlot4();
    node.SetState(Inner.LookToken(1));
    object root = null;
    GrammarParser2.OperandNode operand = null;
    GrammarParser2.ObjectSlot9 subquery = null;
    try {
      int first = Inner.LookAhead(1);
      switch (first) {
        case 24:
          // With first token 24, a second token of -1 picks the operand form and 39 picks the
          // subquery form. A 15 defers the choice to the third token.
          second = Inner.LookAhead(2);
          if (second == -1) {
            alternative = 1;
          } else if (second == 15) {
            // After a 15 the same test repeats one token further on. The sequence 24 15 39 picks
            // alternative 2, which fits ParseSubquery: ParseOperand takes 24 and its optional 15,
            // then 39 is matched. Any third token other than -1 or 39 throws.
            third = Inner.LookAhead(3);
            if (third == -1) {
              alternative = 1;
            } else if (third == 39) {
              alternative = 2;
            } else {
              throw new LocatedError(string.Empty, 2, 5, (IRowCounter)Inner);
            }
          } else if (second == 39) {
            alternative = 2;
          } else {
            throw new LocatedError(string.Empty, 2, 1, (IRowCounter)Inner);
          }
          break;
        case 17:
          // For first token 17 the rules match the 24 case with the tests on 39 and 15 swapped in
          // order. Only the last argument of the thrown LocatedError differs.
          second = Inner.LookAhead(2);
          if (second == -1) {
            alternative = 1;
          } else if (second == 39) {
            alternative = 2;
          } else if (second == 15) {
            third = Inner.LookAhead(3);
            if (third == -1) {
              alternative = 1;
            } else if (third == 39) {
              alternative = 2;
            } else {
              throw new LocatedError(string.Empty, 2, 5, (IRowCounter)Inner);
            }
          } else {
            throw new LocatedError(string.Empty, 2, 4, (IRowCounter)Inner);
          }
          break;
        case 36:
          // For first token 36 the decision is the same as for 17, again with only the last
          // LocatedError argument changed.
          second = Inner.LookAhead(2);
          if (second == -1) {
            alternative = 1;
          } else if (second == 39) {
            alternative = 2;
          } else if (second == 15) {
            third = Inner.LookAhead(3);
            if (third == -1) {
              alternative = 1;
            } else if (third == 39) {
              alternative = 2;
            } else {
              throw new LocatedError(string.Empty, 2, 5, (IRowCounter)Inner);
            }
          } else {
            throw new LocatedError(string.Empty, 2, 2, (IRowCounter)Inner);
          }
          break;
        case 37:
          // For first token 37 the decision follows the same shape as 17 and 36.
          second = Inner.LookAhead(2);
          if (second == -1) {
            alternative = 1;
          } else if (second == 39) {
            alternative = 2;
          } else if (second == 15) {
            third = Inner.LookAhead(3);
            if (third == -1) {
              alternative = 1;
            } else if (third == 39) {
              alternative = 2;
            } else {
              throw new LocatedError(string.Empty, 2, 5, (IRowCounter)Inner);
            }
          } else {
            throw new LocatedError(string.Empty, 2, 3, (IRowCounter)Inner);
          }
          break;
        default:
          throw new LocatedError(string.Empty, 2, 0, (IRowCounter)Inner);
      }
      // Each branch pushes its own follow entry before calling its sub-rule, so recovery inside
      // that call uses the tokens that may follow it in this position.
      switch (alternative) {
        case 1:
          {
            root = fomh.Create();
            PushFollow(forf);
            operand = ParseOperand();
            ParseState.FollowDepth--;
            fomh.Assign(root, operand.GetKey());
            break;
          }
        case 2:
          {
            root = fomh.Create();
            PushFollow(forg);
            subquery = ParseSubquery();
            ParseState.FollowDepth--;
            fomh.Assign(root, subquery.GetKey());
            break;
          }
      }
      node.SetOwner(Inner.LookToken(-1));
      node.SetKey(fomh.Resolve(root));
      fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
    } catch (ScriptException2 error) {
      ReportError(error);
      Recover(Inner, error);
      node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.LookToken(-1), error));
    }
    return node;
  }


  /// <summary>
  /// Parses either an alias-form token (24, 36 or 37, through ParseAlias) or a bare token 17, then
  /// an optional token 15. The first-token sets here must stay in step with those ParseAlias and
  /// ParseSelectItem accept, or a token chosen here would be rejected further down.
  /// </summary>
  private GrammarParser2.OperandNode ParseOperand() {
    GrammarParser2.OperandNode node = new GrammarParser2.OperandNode();
    node.SetState(Inner.LookToken(1));
    object root = null;
    int alternative, lookahead;
    Token2 identifier = null;
    Token2 suffix = null;
    GrammarParser2.AliasNode alias = null;
    object identifierValue = null;
    object suffixValue = null;
    try {
      root = fomh.Create();
      alternative = 2;
      lookahead = Inner.LookAhead(1);
      // Precedence makes this read as 24, or 36 through 37. So a first token of 37 picks
      // alternative 1 and is passed to ParseAlias.
      if (lookahead == 24 || lookahead >= 36 && lookahead <= 37) {
        alternative = 1;
      } else if (lookahead == 17) {
        alternative = 2;
      } else {
        throw new LocatedError(string.Empty, 3, 0, (IRowCounter)Inner);
      }
      switch (alternative) {
        case 1:
          {
            PushFollow(forh);
            alias = ParseAlias();
            ParseState.FollowDepth--;
            fomh.Assign(root, alias.GetKey());
            break;
          }
        case 2:
          {
            // Match takes token 17, with fori giving the follow entry for recovery. Its value
            // becomes the operand's content.
            identifier = (Token2)Match(Inner, 17, fori);
            identifierValue = fomh.GetValue(identifier);
            fomh.Assign(root, identifierValue);
            break;
          }
      }
      int optional = 2;
      // A single following 15 is absorbed as a suffix; a second 15 would be left for the caller.
      // ParseSelectItem's three-token lookahead depends on this.
      if (Inner.LookAhead(1) == 15) {
        optional = 1;
      }
      if (optional == 1) {
        suffix = (Token2)Match(Inner, 15, AliasRule);
        suffixValue = fomh.GetValue(suffix);
        fomh.Assign(root, suffixValue);
      }
      node.SetOwner(Inner.LookToken(-1));
      node.SetKey(fomh.Resolve(root));
      fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
    } catch (ScriptException2 error) {
      ReportError(error);
      Recover(Inner, error);
      node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.LookToken(-1), error));
    }
    return node;
  }


  /// <summary>
  /// Accepts exactly one of the tokens 24, 36 or 37 and yields its value as the node's content. The
  /// initial value of alternative is always replaced by the switch or the throw.
  /// </summary>
  private GrammarParser2.AliasNode ParseAlias() {
    GrammarParser2.AliasNode node = new GrammarParser2.AliasNode();
    node.SetState(Inner.LookToken(1));
    object root = null;
    Token2 keyword = null;
    object keywordValue;
    int alternative;
    Token2 identifier = null;
    keywordValue = null;
    object identifierValue = null;
    try {
      alternative = 3;
      switch (Inner.LookAhead(1)) {
        case 24:
          {
            alternative = 1;
            break;
          }
        case 36:
          {
            alternative = 2;
            break;
          }
        case 37:
          {
            alternative = 3;
            break;
          }
        default:
          // Any token outside 24, 36 and 37 throws. ParseOperand only calls this rule after
          // checking the same set, so this path matters when the rule is entered from elsewhere.
          throw new LocatedError(string.Empty, 5, 0, (IRowCounter)Inner);
      }
      switch (alternative) {
        case 1:
          {
            root = fomh.Create();
            identifier = (Token2)Match(Inner, 24, fork);
            identifierValue = fomh.GetValue(identifier);
            fomh.Assign(root, identifierValue);
            break;
          }
        case 2:
          {
            root = fomh.Create();
            keyword = (Token2)Match(Inner, 36, forl);
            keywordValue = fomh.GetValue(keyword);
            fomh.Assign(root, keywordValue);
            // After a 36 is matched its token type is changed to 24, so anything that reads the
            // token later sees it as the same kind as case 1. The value was read before the
            // change.
            keyword.SetType(24);
            break;
          }
        case 3:
          {
            root = fomh.Create();
            keyword = (Token2)Match(Inner, 37, forn);
            keywordValue = fomh.GetValue(keyword);
            fomh.Assign(root, keywordValue);
            // The same retyping is applied to 37, so all three alternatives leave a token of type
            // 24.
            keyword.SetType(24);
            break;
          }
      }
      node.SetOwner(Inner.LookToken(-1));
      node.SetKey(fomh.Resolve(root));
      fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
    } catch (ScriptException2 error) {
      ReportError(error);
      Recover(Inner, error);
      node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.LookToken(-1), error));
    }
    return node;
  }


  /// <summary>
  /// Parses an operand that must be followed by token 39. Both the operand's key and the 39 token's
  /// value are attached to the same root in that order.
  /// </summary>
  private GrammarParser2.ObjectSlot9 ParseSubquery() {
    GrammarParser2.ObjectSlot9 node = new GrammarParser2.ObjectSlot9();
    node.SetState(Inner.LookToken(1));
    object root = null;
    Token2 closing = null;
    GrammarParser2.OperandNode operand = null;
    object closingValue = null;
    try {
      root = fomh.Create();
      PushFollow(foro);
      operand = ParseOperand();
      ParseState.FollowDepth--;
      fomh.Assign(root, operand.GetKey());
      // If 39 is absent, Match fails with a ScriptException2 that the catch below handles. The
      // operand already attached is then replaced by the error key from Transform.
      closing = (Token2)Match(Inner, 39, forp);
      closingValue = fomh.GetValue(closing);
      fomh.Assign(root, closingValue);
      node.SetOwner(Inner.LookToken(-1));
      node.SetKey(fomh.Resolve(root));
      fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
    } catch (ScriptException2 error) {
      ReportError(error);
      Recover(Inner, error);
      node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.LookToken(-1), error));
    }
    return node;
  }


  /// <summary>
  /// Same shape as ParseQueryBody: an operand, then at most one token from 9, 18 or 45. With 18
  /// next the token is attached after the operand; with any other token the operand stands alone.
  /// </summary>
  private GrammarParser2.ComparisonNode ParseComparison() {
    GrammarParser2.ComparisonNode node = new GrammarParser2.ComparisonNode();
    node.SetState(Inner.LookToken(1));
    object root = null;
    int lookahead;
    Token2 token = null;
    GrammarParser2.OperandNode operand = null;
    try {
      root = fomh.Create();
      PushFollow(forq);
      operand = ParseOperand();
      ParseState.FollowDepth--;
      fomh.Assign(root, operand.GetKey());
      int alternative = 2;
      lookahead = Inner.LookAhead(1);
      if (lookahead == 9 || lookahead == 18 || lookahead == 45) {
        alternative = 1;
      }
      if (alternative == 1) {
        token = Inner.LookToken(1);
        if (Inner.LookAhead(1) == 9 || Inner.LookAhead(1) == 18 || Inner.LookAhead(1) == 45) {
          Inner.Reset();
          fomh.Assign(root, fomh.GetValue(token));
          ParseState.ErrorRecovery = false;
        } else {
          throw new DiagnosticRecord((GrammarRule)null, (IRowCounter)Inner);
        }
      }
      node.SetOwner(Inner.LookToken(-1));
      node.SetKey(fomh.Resolve(root));
      fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
    } catch (ScriptException2 error) {
      ReportError(error);
      Recover(Inner, error);
      node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.LookToken(-1), error));
    }
    return node;
  }


  /// <summary>
  /// Parses an operand that must be followed by token 21 or 26. Unlike ParseComparison the trailing
  /// token is required, so any other next token throws DiagnosticRecord and ends in the error path.
  /// </summary>
  private GrammarParser2.KeyHolder ParseNullCheck() {
    GrammarParser2.KeyHolder node = new GrammarParser2.KeyHolder();
    node.SetState(Inner.LookToken(1));
    object root = null;
    Token2 token = null;
    GrammarParser2.OperandNode operand = null;
    try {
      root = fomh.Create();
      PushFollow(fors);
      operand = ParseOperand();
      ParseState.FollowDepth--;
      fomh.Assign(root, operand.GetKey());
      token = Inner.LookToken(1);
      if (Inner.LookAhead(1) == 21 || Inner.LookAhead(1) == 26) {
        Inner.Reset();
        fomh.Assign(root, fomh.GetValue(token));
        ParseState.ErrorRecovery = false;
      } else {
        throw new DiagnosticRecord((GrammarRule)null, (IRowCounter)Inner);
      }
      node.SetOwner(Inner.LookToken(-1));
      node.SetKey(fomh.Resolve(root));
      fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
    } catch (ScriptException2 error) {
      ReportError(error);
      Recover(Inner, error);
      node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.LookToken(-1), error));
    }
    return node;
  }


  /// <summary>
  /// Parses exactly one token, which must be 16 or 59. No operand comes first, and no token is
  /// taken when the check fails.
  /// </summary>
  private GrammarParser2.ObjectSlot46 ParseSortDirection() {
    GrammarParser2.ObjectSlot46 node = new GrammarParser2.ObjectSlot46();
    node.SetState(Inner.LookToken(1));
    object root = null;
    Token2 token = null;
    try {
      root = fomh.Create();
      token = Inner.LookToken(1);
      if (Inner.LookAhead(1) == 16 || Inner.LookAhead(1) == 59) {
        Inner.Reset();
        fomh.Assign(root, fomh.GetValue(token));
        ParseState.ErrorRecovery = false;
      } else {
        throw new DiagnosticRecord((GrammarRule)null, (IRowCounter)Inner);
      }
      node.SetOwner(Inner.LookToken(-1));
      node.SetKey(fomh.Resolve(root));
      fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
    } catch (ScriptException2 error) {
      ReportError(error);
      Recover(Inner, error);
      node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.LookToken(-1), error));
    }
    return node;
  }


  /// <summary>
  /// The alternative comes from fomi.Parse, which replaces the initial 3. Case 1 is one operand.
  /// Case 2 is operand, any number of 62, token 6, any number of 62, operand. Case 3 is operand,
  /// any number of 62, operand. For example, operand 62 6 operand runs case 2, with one pass of the
  /// first loop and none of the second.
  /// </summary>
  private GrammarParser2.InListNode ParseInList() {
    object root;
    GrammarParser2.InListNode node = new GrammarParser2.InListNode();
    node.SetState(Inner.LookToken(1));
    root = null;
    Token2 leadingSeparator = null;
    Token2 keyword = null;
    Token2 trailingSeparator = null;
    Token2 separator = null;
    GrammarParser2.OperandNode single = null;
    GrammarParser2.OperandNode left = null;
    GrammarParser2.OperandNode right = null;
    GrammarParser2.OperandNode first = null;
    GrammarParser2.OperandNode last = null;
    object leadingValue = null;
    object keywordValue = null;
    object trailingValue = null;
    object separatorValue = null;
    try {
      int alternative = 3;
      alternative = fomi.Parse(Inner);
      switch (alternative) {
        case 1:
          root = fomh.Create();
          PushFollow(forv);
          single = ParseOperand();
          ParseState.FollowDepth--;
          fomh.Assign(root, single.GetKey());
          break;
        case 2:
          root = fomh.Create();
          PushFollow(forw);
          left = ParseOperand();
          ParseState.FollowDepth--;
          fomh.Assign(root, left.GetKey());
          // Each pass takes one 62 and attaches its value. The loop ends at the first other token,
          // which may mean zero passes.
          while (true) {
            int more = 2;
            if (Inner.LookAhead(1) == 62) {
              more = 1;
            }
            if (more != 1) {
              break;
            }
            leadingSeparator = (Token2)Match(Inner, 62, forx);
            leadingValue = fomh.GetValue(leadingSeparator);
            fomh.Assign(root, leadingValue);
          }
          // Token 6 is required between the two operands in case 2. Without it Match throws and
          // the catch builds an error key.
          keyword = (Token2)Match(Inner, 6, fory);
          keywordValue = fomh.GetValue(keyword);
          fomh.Assign(root, keywordValue);
          while (true) {
            int more = 2;
            if (Inner.LookAhead(1) == 62) {
              more = 1;
            }
            if (more != 1) {
              break;
            }
            trailingSeparator = (Token2)Match(Inner, 62, forz);
            trailingValue = fomh.GetValue(trailingSeparator);
            fomh.Assign(root, trailingValue);
          }
          PushFollow(fosa);
          right = ParseOperand();
          ParseState.FollowDepth--;
          fomh.Assign(root, right.GetKey());
          break;
        case 3:
          root = fomh.Create();
          PushFollow(fosb);
          first = ParseOperand();
          ParseState.FollowDepth--;
          fomh.Assign(root, first.GetKey());
          // In case 3 the 62 loop may run zero times, so two operands side by side are also
          // accepted here.
          while (true) {
            int more = 2;
            if (Inner.LookAhead(1) == 62) {
              more = 1;
            }
            if (more != 1) {
              break;
            }
            separator = (Token2)Match(Inner, 62, fosc);
            separatorValue = fomh.GetValue(separator);
            fomh.Assign(root, separatorValue);
          }
          PushFollow(fosd);
          last = ParseOperand();
          ParseState.FollowDepth--;
          fomh.Assign(root, last.GetKey());
          break;
      }
      node.SetOwner(Inner.LookToken(-1));
      node.SetKey(fomh.Resolve(root));
      fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
    } catch (ScriptException2 error) {
      ReportError(error);
      Recover(Inner, error);
      node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.LookToken(-1), error));
    }
    return node;
  }


  /// <summary>
  /// Skips any number of leading 62 tokens, parses one join clause if an operand can start there
  /// (17, 24, 36 or 37), then skips trailing 62 tokens. The separators are gathered in their own
  /// collector. The join's key is gathered in joins and later becomes the node's content.
  /// </summary>
  private GrammarParser2.FromNode ParseFromClause() {
    GrammarParser2.FromNode node = new GrammarParser2.FromNode();
    node.SetState(Inner.LookToken(1));
    object root = null;
    Evaluator5 joins;
    int lookahead;
    Token2 leadingSeparator = null;
    Token2 trailingSeparator = null;
    GrammarParser2.JoinNode2 join = null;
    ListCollector separators = new ListCollector(fomh, StringDecoder2.GetString(1580397751));
    joins = new Evaluator5(fomh, StringDecoder2.GetString(1580398407));
    try {
      int more;
      while (true) {
        more = 2;
        if (Inner.LookAhead(1) == 62) {
          more = 1;
        }
        if (more != 1) {
          break;
        }
        leadingSeparator = (Token2)Match(Inner, 62, fose);
        separators.Add(leadingSeparator);
      }
      int alternative = 2;
      lookahead = Inner.LookAhead(1);
      // These are the first tokens ParseOperand accepts, and ParseJoinClause begins with an
      // operand. With any other token, such as a lone run of 62 tokens, no join is parsed.
      if (lookahead == 17 || lookahead == 24 || (lookahead >= 36 && lookahead <= 37)) {
        alternative = 1;
      }
      if (alternative == 1) {
        PushFollow(fosf);
        join = ParseJoinClause();
        ParseState.FollowDepth--;
        joins.Add(join.GetKey());
        while (true) {
          int again = 2;
          if (Inner.LookAhead(1) == 62) {
            again = 1;
          }
          if (again != 1) {
            break;
          }
          trailingSeparator = (Token2)Match(Inner, 62, fosg);
          separators.Add(trailingSeparator);
        }
      }
      node.SetKey(root);
      new Evaluator5(fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
      root = fomh.Create();
      // At most one join result is placed under the new root, and the check on HasNext covers the
      // case where no join clause was parsed.
      if (joins.HasNext()) {
        fomh.Assign(root, joins.Next());
      }
      joins.Reset();
      node.SetKey(root);
      node.SetKey(root);
      // The span end is read only after the trailing 62 tokens are taken, so those separators
      // count as part of this node's span.
      node.SetOwner(Inner.LookToken(-1));
      node.SetKey(fomh.Resolve(root));
      fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
    } catch (ScriptException2 error) {
      ReportError(error);
      Recover(Inner, error);
      node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.LookToken(-1), error));
    }
    return node;
  }


  /// <summary>
  /// Parses an operand followed by zero or more pairs of ParseSwitchChoice and operand, as long as
  /// ChunkDecoder.Parse returns 1. For input operand choice operand choice operand, operands holds
  /// three keys and choices two.
  /// </summary>
  private GrammarParser2.JoinNode2 ParseJoinClause() {
    GrammarParser2.JoinNode2 node = new GrammarParser2.JoinNode2();
    node.SetState(Inner.LookToken(1));
    object root = null;
    Evaluator5 operands;
    GrammarParser2.OperandNode first = null;
    GrammarParser2.AttributeNode choice = null;
    GrammarParser2.OperandNode next = null;
    operands = new Evaluator5(fomh, StringDecoder2.GetString(1580397708));
    Evaluator5 choices = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
    try {
      PushFollow(fosh);
      first = ParseOperand();
      ParseState.FollowDepth--;
      operands.Add(first.GetKey());
      while (true) {
        // The loop's continuation is decided by ChunkDecoder.Parse on the current input. Any
        // return other than 1 ends the repetition before another choice is read.
        if (ChunkDecoder.Parse(Inner) != 1) {
          break;
        }
        PushFollow(fosi);
        choice = ParseSwitchChoice();
        ParseState.FollowDepth--;
        choices.Add(choice.GetKey());
        // Each operand after a choice pushes Descriptor039 rather than fosh, so recovery inside it
        // uses that entry.
        PushFollow(Descriptor039);
        next = ParseOperand();
        ParseState.FollowDepth--;
        operands.Add(next.GetKey());
      }
      node.SetKey(root);
      new Evaluator5(fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
      root = fomh.Create();
      // Every collected operand key is attached to root in the order parsed. Reset is then called
      // on the collector.
      while (operands.HasNext()) {
        fomh.Assign(root, operands.Next());
      }
      operands.Reset();
      node.SetKey(root);
      node.SetKey(root);
      node.SetOwner(Inner.LookToken(-1));
      node.SetKey(fomh.Resolve(root));
      fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
    } catch (ScriptException2 error) {
      // Unlike the other rules, the error path does not call ReportError or Recover here. It
      // builds the key through ExecuteBatch, passing the error and the operands collected before
      // the failure.
      node.SetKey(ExecuteBatch(25, StringDecoder2.GetString(1580396248), error, operands));
    }
    return node;
  }
}
