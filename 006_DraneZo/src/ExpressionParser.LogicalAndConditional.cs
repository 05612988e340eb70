internal sealed partial class ExpressionParser : NodeBinding
{
  /// <summary>
  /// Parses a left-associative chain of ParseBitwiseOr operands separated by token type 84 and
  /// returns a ColorSpaceValueCell. Its ColorSpace holds the folded value tree, and its format
  /// holds the tree built through gwan. With a single operand, ColorSpace is that operand's
  /// IndexBase unchanged and no PairNode is created.
  /// </summary>
  private ColorSpaceValueCell ParseAndLevel()
  {
    ColorSpaceValueCell expr = new ColorSpaceValueCell();
    // The first lookahead token is stored before anything is consumed. Together with the last
    // consumed token stored at the end, it marks the span passed to SetAttribute or, on failure,
    // to CreateNodeFromParts.
    expr.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode bookmark = null;
    BitwiseOrNode leftTree, rightTree;
    IRankedItem expX = null;
    leftTree = null;
    rightTree = null;
    INode nodeMarker = null;
    try
    {
      // The bookmark opened here collects the children appended below. Later it may be replaced by
      // the value returned from combining an operator node with it, and the final bookmark is what
      // UnwrapNode turns into the result's format.
      bookmark = gwan.__nef1150d59ecea0ae25ab4adc();
      // Each sub-rule call in this file is preceded by an apgn call with a rule-specific follow
      // set and followed by a ParseDepthState.ghtp decrement. Any sub-rule call added here should
      // keep the same bracketing.
      apgn(TokenKind151);
      leftTree = ParseBitwiseOr();
      ParseDepthState.ghtp--;
      gwan.AppendChild(bookmark, leftTree.GetFormat());
      // The first operand's value becomes the running result. Each later operand wraps it rather
      // than replacing it.
      expr.ColorSpace = leftTree.IndexBase;
      // The loop repeats only while the next token type is 84. For any other token it stops
      // without consuming anything, so the caller sees that token next.
      while (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 84)
      {
        // The separator is matched with its own follow set, and the matched token becomes a tree
        // node.
        expX = (IRankedItem)__n26480125a8969983427dba08(innerNode, 84, TokenAndSeparator);
        nodeMarker = gwan.CreateNodeFromToken(expX);
        // From here on, children are appended to the value returned for the separator node and the
        // previous bookmark, not to the original bookmark.
        bookmark = gwan.__n2ab7e272dc05015599cbdde7(nodeMarker, bookmark);
        apgn(TokenAndOperand);
        rightTree = ParseBitwiseOr();
        ParseDepthState.ghtp--;
        gwan.AppendChild(bookmark, rightTree.GetFormat());
        // Folding to the left makes the chain left-associative. For operands a, b, c this builds
        // PairNode(And, PairNode(And, a, b), c).
        expr.ColorSpace = new PairNode(BinaryOperator.And, expr.ColorSpace, rightTree.IndexBase);
      }
      // The last consumed token closes the span, so this must run after the loop has finished
      // consuming.
      expr.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      expr.SetFormat(gwan.UnwrapNode(bookmark));
      // The finished format node is stamped with the span between the first lookahead token and
      // the last consumed token.
      gwan.SetAttribute(expr.GetFormat(), (IRankedItem)expr.GetPrimaryValue(), (IRankedItem)expr.GetSecondaryValue());
    }
    catch (ResolutionException nre)
    {
      // A ResolutionException is handled here and not rethrown. The two handler calls run first,
      // then a format node is built from the start token, the current last token and the
      // exception. Value fields keep whatever was assigned before the failure.
      __n818ded93a1d9589ccb44e978(nre);
      __n1633cf00fcca09e111911360(innerNode, nre);
      expr.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)expr.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), nre));
    }
    return expr;
  }
  /// <summary>
  /// Same shape as ParseAndLevel but over ParseBitwiseOrNoIn operands, with the value kept in
  /// nameSource. Operands separated by token type 84 fold left into PairNode(And, ...) trees, so a
  /// chain of three operands gives PairNode(And, PairNode(And, a, b), c).
  /// </summary>
  private PriorityBlockSlot ParseComparisonLevel()
  {
    PriorityBlockSlot expr = new PriorityBlockSlot();
    expr.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode bookmark = null;
    BitwiseOrNoInNode leftTree, rightTree;
    IRankedItem expX = null;
    leftTree = null;
    rightTree = null;
    INode nodeMarker = null;
    try
    {
      bookmark = gwan.__nef1150d59ecea0ae25ab4adc();
      apgn(TokenComparisonStart);
      leftTree = ParseBitwiseOrNoIn();
      ParseDepthState.ghtp--;
      gwan.AppendChild(bookmark, leftTree.GetFormat());
      expr.nameSource = leftTree.nameSource;
      // The separator token type matches ParseAndLevel, but this rule consumes only what
      // ParseBitwiseOrNoIn accepts as operands.
      while (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 84)
      {
        expX = (IRankedItem)__n26480125a8969983427dba08(innerNode, 84, TokenComparisonSeparator);
        nodeMarker = gwan.CreateNodeFromToken(expX);
        bookmark = gwan.__n2ab7e272dc05015599cbdde7(nodeMarker, bookmark);
        apgn(TokenComparisonOperand);
        rightTree = ParseBitwiseOrNoIn();
        ParseDepthState.ghtp--;
        gwan.AppendChild(bookmark, rightTree.GetFormat());
        // The accumulated nameSource becomes the left child, which keeps the chain
        // left-associative.
        expr.nameSource = new PairNode(BinaryOperator.And, expr.nameSource, rightTree.nameSource);
      }
      expr.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      expr.SetFormat(gwan.UnwrapNode(bookmark));
      gwan.SetAttribute(expr.GetFormat(), (IRankedItem)expr.GetPrimaryValue(), (IRankedItem)expr.GetSecondaryValue());
    }
    catch (ResolutionException nre)
    {
      __n818ded93a1d9589ccb44e978(nre);
      __n1633cf00fcca09e111911360(innerNode, nre);
      expr.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)expr.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), nre));
    }
    return expr;
  }
  /// <summary>
  /// Parses ParseAndLevel operands separated by token type 90, folding them left into PairNode(Or,
  /// ...) trees stored in Reference. Because each operand is a whole ParseAndLevel result, the And
  /// chains group tighter than this chain.
  /// </summary>
  private ReferenceValueCell ParseOrLevel()
  {
    ReferenceValueCell expr = new ReferenceValueCell();
    expr.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode bookmark = null;
    ColorSpaceValueCell leftTree, rightTree;
    IRankedItem expX = null;
    leftTree = null;
    rightTree = null;
    INode nodeMarker = null;
    try
    {
      bookmark = gwan.__nef1150d59ecea0ae25ab4adc();
      apgn(TokenKind157);
      leftTree = ParseAndLevel();
      ParseDepthState.ghtp--;
      gwan.AppendChild(bookmark, leftTree.GetFormat());
      expr.Reference = leftTree.ColorSpace;
      // Only token type 90 continues the chain. Token type 84 has already been consumed inside the
      // ParseAndLevel calls.
      while (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 90)
      {
        expX = (IRankedItem)__n26480125a8969983427dba08(innerNode, 90, TokenKind158);
        nodeMarker = gwan.CreateNodeFromToken(expX);
        bookmark = gwan.__n2ab7e272dc05015599cbdde7(nodeMarker, bookmark);
        apgn(TokenKind159);
        rightTree = ParseAndLevel();
        ParseDepthState.ghtp--;
        gwan.AppendChild(bookmark, rightTree.GetFormat());
        // For operands p, q, r this builds PairNode(Or, PairNode(Or, p, q), r), where each operand
        // may itself be an And tree.
        expr.Reference = new PairNode(BinaryOperator.Or, expr.Reference, rightTree.ColorSpace);
      }
      expr.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      expr.SetFormat(gwan.UnwrapNode(bookmark));
      gwan.SetAttribute(expr.GetFormat(), (IRankedItem)expr.GetPrimaryValue(), (IRankedItem)expr.GetSecondaryValue());
    }
    catch (ResolutionException nre)
    {
      __n818ded93a1d9589ccb44e978(nre);
      __n1633cf00fcca09e111911360(innerNode, nre);
      expr.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)expr.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), nre));
    }
    return expr;
  }
  /// <summary>
  /// Counterpart of ParseOrLevel built on ParseComparisonLevel. Operands separated by token type 90
  /// fold left into PairNode(Or, ...) trees held in nameSource.
  /// </summary>
  private KeySlot ParseOrComparisonLevel()
  {
    KeySlot expr = new KeySlot();
    expr.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode bookmark = null;
    PriorityBlockSlot leftTree, rightTree;
    IRankedItem expX = null;
    leftTree = null;
    rightTree = null;
    INode nodeMarker = null;
    try
    {
      bookmark = gwan.__nef1150d59ecea0ae25ab4adc();
      apgn(TokenKind160);
      leftTree = ParseComparisonLevel();
      ParseDepthState.ghtp--;
      gwan.AppendChild(bookmark, leftTree.GetFormat());
      expr.nameSource = leftTree.nameSource;
      while (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 90)
      {
        expX = (IRankedItem)__n26480125a8969983427dba08(innerNode, 90, TokenKind161);
        nodeMarker = gwan.CreateNodeFromToken(expX);
        bookmark = gwan.__n2ab7e272dc05015599cbdde7(nodeMarker, bookmark);
        apgn(TokenKind162);
        rightTree = ParseComparisonLevel();
        ParseDepthState.ghtp--;
        gwan.AppendChild(bookmark, rightTree.GetFormat());
        // Left fold, so a chain of three operands gives PairNode(Or, PairNode(Or, x, y), z).
        expr.nameSource = new PairNode(BinaryOperator.Or, expr.nameSource, rightTree.nameSource);
      }
      expr.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      expr.SetFormat(gwan.UnwrapNode(bookmark));
      gwan.SetAttribute(expr.GetFormat(), (IRankedItem)expr.GetPrimaryValue(), (IRankedItem)expr.GetSecondaryValue());
    }
    catch (ResolutionException nre)
    {
      __n818ded93a1d9589ccb44e978(nre);
      __n1633cf00fcca09e111911360(innerNode, nre);
      expr.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)expr.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), nre));
    }
    return expr;
  }
  /// <summary>
  /// Parses a ParseOrLevel condition, optionally followed by token type 124, a ParseOperandList
  /// branch, token type 27 and a second ParseOperandList branch. Without token type 124, the
  /// result's argument is just the condition's Reference.
  /// </summary>
  private ArgumentNode ParseConditional()
  {
    ArgumentNode expr = new ArgumentNode();
    expr.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode bookmark = null;
    ReferenceValueCell conditionTree;
    ExpressionResult thenTree, elseTree;
    IRankedItem expX = null;
    conditionTree = null;
    thenTree = null;
    elseTree = null;
    INode nodeMarker = null;
    try
    {
      bookmark = gwan.__nef1150d59ecea0ae25ab4adc();
      apgn(gwic);
      conditionTree = ParseOrLevel();
      ParseDepthState.ghtp--;
      gwan.AppendChild(bookmark, conditionTree.GetFormat());
      // The condition is stored first, so the value is correct even when the optional part is
      // absent.
      expr.argument = conditionTree.Reference;
      // This is a single check, not a loop. Further nesting comes from the branches, because
      // ParseOperandList calls back into ParseConditional.
      if (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 124)
      {
        expX = (IRankedItem)__n26480125a8969983427dba08(innerNode, 124, gwid);
        nodeMarker = gwan.CreateNodeFromToken(expX);
        bookmark = gwan.__n2ab7e272dc05015599cbdde7(nodeMarker, bookmark);
        apgn(gwie);
        // Both branches are full ParseOperandList results. The second branch can therefore contain
        // another conditional, so c1 ? a : c2 ? b : d nests the second conditional inside the else
        // branch.
        thenTree = ParseOperandList();
        ParseDepthState.ghtp--;
        gwan.AppendChild(bookmark, thenTree.GetFormat());
        // The separator between branches must be token type 27. Its matched token is not turned
        // into a node here, so only the two branch formats are appended.
        __n26480125a8969983427dba08(innerNode, 27, TokenColon);
        apgn(gwig);
        elseTree = ParseOperandList();
        ParseDepthState.ghtp--;
        gwan.AppendChild(bookmark, elseTree.GetFormat());
        // Triple receives the condition, then-branch and else-branch values in that order,
        // replacing the plain condition value.
        expr.argument = new Triple(conditionTree.Reference, thenTree.target, elseTree.target);
      }
      expr.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      expr.SetFormat(gwan.UnwrapNode(bookmark));
      gwan.SetAttribute(expr.GetFormat(), (IRankedItem)expr.GetPrimaryValue(), (IRankedItem)expr.GetSecondaryValue());
    }
    catch (ResolutionException nre)
    {
      __n818ded93a1d9589ccb44e978(nre);
      __n1633cf00fcca09e111911360(innerNode, nre);
      expr.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)expr.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), nre));
    }
    return expr;
  }
  /// <summary>
  /// Same structure as ParseConditional, but the condition comes from ParseOrComparisonLevel, the
  /// branches come from ParseListOperands, and the value is held in nameSource.
  /// </summary>
  private BorderSlot ParseConditionalChain()
  {
    BorderSlot expr = new BorderSlot();
    expr.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode bookmark = null;
    KeySlot conditionTree;
    OffsetSlot thenTree, elseTree;
    IRankedItem expX = null;
    conditionTree = null;
    thenTree = null;
    elseTree = null;
    INode nodeMarker = null;
    try
    {
      bookmark = gwan.__nef1150d59ecea0ae25ab4adc();
      apgn(TokenChainStart);
      conditionTree = ParseOrComparisonLevel();
      ParseDepthState.ghtp--;
      gwan.AppendChild(bookmark, conditionTree.GetFormat());
      expr.nameSource = conditionTree.nameSource;
      // Without token type 124, nameSource stays the condition's value and the rule ends.
      if (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 124)
      {
        expX = (IRankedItem)__n26480125a8969983427dba08(innerNode, 124, TokenChainQuestion);
        nodeMarker = gwan.CreateNodeFromToken(expX);
        bookmark = gwan.__n2ab7e272dc05015599cbdde7(nodeMarker, bookmark);
        apgn(TokenChainThen);
        // Branches recurse through ParseListOperands back into this rule, so a conditional nested
        // in the else branch is parsed there.
        thenTree = ParseListOperands();
        ParseDepthState.ghtp--;
        gwan.AppendChild(bookmark, thenTree.GetFormat());
        __n26480125a8969983427dba08(innerNode, 27, TokenChainColon);
        apgn(gwil);
        elseTree = ParseListOperands();
        ParseDepthState.ghtp--;
        gwan.AppendChild(bookmark, elseTree.GetFormat());
        // Built only after both branches parse, as Triple(condition, then, else).
        expr.nameSource = new Triple(conditionTree.nameSource, thenTree.nameSource, elseTree.nameSource);
      }
      expr.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      expr.SetFormat(gwan.UnwrapNode(bookmark));
      gwan.SetAttribute(expr.GetFormat(), (IRankedItem)expr.GetPrimaryValue(), (IRankedItem)expr.GetSecondaryValue());
    }
    catch (ResolutionException nre)
    {
      __n818ded93a1d9589ccb44e978(nre);
      __n1633cf00fcca09e111911360(innerNode, nre);
      expr.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)expr.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), nre));
    }
    return expr;
  }
  /// <summary>
  /// Parses a ParseConditional operand, then optionally an operator from a fixed set of twelve
  /// token types followed by another ParseOperandList. The right side recurses, so a op b op c
  /// becomes a BinaryNode whose right child is the BinaryNode for b op c (right-associative).
  /// </summary>
  private ExpressionResult ParseOperandList()
  {
    ExpressionResult expr = new ExpressionResult();
    expr.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode bookmark = null;
    ArgumentNode leftTree = null;
    FooterSlot operatorTree = null;
    BinaryNode binary;
    ExpressionResult rightTree = null;
    // Single-slot argument array reused by both IsCachedCondition calls on the left operand's
    // value.
    object[] predicateArgs = new object[1];
    binary = new BinaryNode();
    try
    {
      bookmark = gwan.__nef1150d59ecea0ae25ab4adc();
      apgn(TokenKind173);
      leftTree = ParseConditional();
      ParseDepthState.ghtp--;
      gwan.AppendChild(bookmark, leftTree.GetFormat());
      // The left child is set before the operator is known. It only matters when alt becomes 1,
      // because otherwise target stays the plain conditional value.
      binary.SetLeft(leftTree.argument);
      expr.target = leftTree.argument;
      // alt starts at 2, meaning no operator follows. It becomes 1 only when the next token type
      // is in the set and the predicate also holds.
      int alt = 2;
      switch (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1))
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
          // A second-token lookahead is requested here and its result discarded. The decision
          // rests on the first token's type and the predicate.
          innerNode.__ne0ac0facaf7ba6b9eff0ec27(2);
          // Even with a matching token type, the operator branch is taken only if
          // IsCachedCondition accepts the left operand's value.
          if (IsCachedCondition(leftTree.argument, predicateArgs))
            alt = 1;
          break;
      }
      if (alt == 1)
      {
        // The predicate is checked again just before committing. If it rejects the value, a
        // KeyValueNode is thrown with the two strings returned by StringDecoder2.
        if (!IsCachedCondition(leftTree.argument, predicateArgs))
          throw new KeyValueNode((ICounterState)innerNode, StringDecoder2.GetString(1580834835), StringDecoder2.GetString(1580834868));
        apgn(gwin);
        operatorTree = ParseOperand();
        ParseDepthState.ghtp--;
        bookmark = gwan.__n2ab7e272dc05015599cbdde7(operatorTree.GetFormat(), bookmark);
        // The operator kind comes from ParseOperatorKind, applied to what
        // innerNode.__nd63bbd1f6e1d057accd59089 returns for the operator's first and last tokens.
        // It passes null if operatorTree is null.
        binary.SetKind(ParseOperatorKind(operatorTree != null ? innerNode.__nd63bbd1f6e1d057accd59089((IRankedItem)operatorTree.GetPrimaryValue(), (IRankedItem)operatorTree.GetSecondaryValue()) : null));
        apgn(gwio);
        // The recursive call makes the right operand absorb any further operators, giving
        // right-associative grouping.
        rightTree = ParseOperandList();
        ParseDepthState.ghtp--;
        gwan.AppendChild(bookmark, rightTree.GetFormat());
        binary.SetRight(rightTree.target);
        // Only here is target replaced by the BinaryNode. The node then holds left, kind and
        // right.
        expr.target = binary;
      }
      expr.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      expr.SetFormat(gwan.UnwrapNode(bookmark));
      gwan.SetAttribute(expr.GetFormat(), (IRankedItem)expr.GetPrimaryValue(), (IRankedItem)expr.GetSecondaryValue());
    }
    catch (ResolutionException nre)
    {
      __n818ded93a1d9589ccb44e978(nre);
      __n1633cf00fcca09e111911360(innerNode, nre);
      expr.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)expr.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), nre));
    }
    return expr;
  }
  /// <summary>
  /// Accepts exactly one token whose type is in the same twelve-type set used by ParseOperandList
  /// and ParseListOperands, and returns it wrapped as a single-child format. Any other token type
  /// throws a DiagnosticMessage, which is not caught as a ResolutionException by this method's
  /// handler unless it derives from one.
  /// </summary>
  private FooterSlot ParseOperand()
  {
    FooterSlot expr = new FooterSlot();
    expr.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode bookmark = null;
    IRankedItem operatorToken = null;
    try
    {
      bookmark = gwan.__nef1150d59ecea0ae25ab4adc();
      // The token is captured before innerNode.Clear() runs, so the node appended later is built
      // from this exact token.
      operatorToken = innerNode.__nac31369518414f91501dcc1c(1);
      switch (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1))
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
          break;
        default:
          // The empty set argument and innerNode are the only data passed. The failing token type
          // itself is not recorded in this call.
          throw new DiagnosticMessage((BitSet)null, (ICounterState)innerNode);
      }
      // Clear is called only after the token type has been accepted.
      innerNode.Clear();
      gwan.AppendChild(bookmark, gwan.CreateNodeFromToken(operatorToken));
      // ghtq is reset after every successfully accepted operator token.
      ParseDepthState.ghtq = false;
      expr.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      expr.SetFormat(gwan.UnwrapNode(bookmark));
      gwan.SetAttribute(expr.GetFormat(), (IRankedItem)expr.GetPrimaryValue(), (IRankedItem)expr.GetSecondaryValue());
    }
    catch (ResolutionException nre)
    {
      __n818ded93a1d9589ccb44e978(nre);
      __n1633cf00fcca09e111911360(innerNode, nre);
      expr.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)expr.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), nre));
    }
    return expr;
  }
  /// <summary>
  /// Counterpart of ParseOperandList over ParseConditionalChain operands, storing the value in
  /// nameSource. It takes the same twelve operator token types and the same predicate gate, and
  /// recurses on the right, so grouping is right-associative.
  /// </summary>
  private OffsetSlot ParseListOperands()
  {
    OffsetSlot expr = new OffsetSlot();
    expr.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode bookmark = null;
    BorderSlot leftTree = null;
    FooterSlot operatorTree = null;
    BinaryNode binary;
    OffsetSlot rightTree = null;
    object[] predicateArgs = new object[1];
    binary = new BinaryNode();
    try
    {
      bookmark = gwan.__nef1150d59ecea0ae25ab4adc();
      apgn(TokenKind177);
      leftTree = ParseConditionalChain();
      ParseDepthState.ghtp--;
      gwan.AppendChild(bookmark, leftTree.GetFormat());
      // nameSource and the binary's left child receive the same value. If leftTree were null, both
      // would be null.
      binary.SetLeft(expr.nameSource = leftTree != null ? leftTree.nameSource : null);
      int alt = 2;
      switch (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1))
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
          innerNode.__ne0ac0facaf7ba6b9eff0ec27(2);
          // The predicate is applied to the left operand's nameSource. A false result leaves alt
          // at 2, so no operator is consumed.
          if (IsCachedCondition(leftTree.nameSource, predicateArgs))
            alt = 1;
          break;
      }
      if (alt == 1)
      {
        if (!IsCachedCondition(leftTree.nameSource, predicateArgs))
          throw new KeyValueNode((ICounterState)innerNode, StringDecoder2.GetString(1580835045), StringDecoder2.GetString(1580834868));
        apgn(TokenKind178);
        operatorTree = ParseOperand();
        ParseDepthState.ghtp--;
        bookmark = gwan.__n2ab7e272dc05015599cbdde7(operatorTree.GetFormat(), bookmark);
        binary.SetKind(ParseOperatorKind(operatorTree != null ? innerNode.__nd63bbd1f6e1d057accd59089((IRankedItem)operatorTree.GetPrimaryValue(), (IRankedItem)operatorTree.GetSecondaryValue()) : null));
        apgn(gwis);
        // Recursion on the right turns a op b op c into Binary(a, op, Binary(b, op, c)).
        rightTree = ParseListOperands();
        ParseDepthState.ghtp--;
        gwan.AppendChild(bookmark, rightTree.GetFormat());
        binary.SetRight(rightTree.nameSource);
        expr.nameSource = binary;
      }
      expr.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      expr.SetFormat(gwan.UnwrapNode(bookmark));
      gwan.SetAttribute(expr.GetFormat(), (IRankedItem)expr.GetPrimaryValue(), (IRankedItem)expr.GetSecondaryValue());
    }
    catch (ResolutionException nre)
    {
      __n818ded93a1d9589ccb44e978(nre);
      __n1633cf00fcca09e111911360(innerNode, nre);
      expr.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)expr.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), nre));
    }
    return expr;
  }
  /// <summary>
  /// Parses one or more ParseOperandList items separated by token type 28. A single item leaves
  /// nameSource as that item's value. Two or more produce an ElementList5 holding all items in
  /// order, so a, b, c gives a list of three.
  /// </summary>
  private ExpressionNode ParseExpressionList()
  {
    ExpressionNode expr = new ExpressionNode();
    expr.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode bookmark = null;
    ElementList5 list;
    ExpressionResult leftTree, rightTree;
    IRankedItem expX = null;
    leftTree = null;
    rightTree = null;
    INode nodeMarker = null;
    // The list is created up front but becomes the result only when the first separator is seen.
    list = new ElementList5();
    try
    {
      bookmark = gwan.__nef1150d59ecea0ae25ab4adc();
      apgn(gwit);
      leftTree = ParseOperandList();
      ParseDepthState.ghtp--;
      gwan.AppendChild(bookmark, leftTree.GetFormat());
      expr.nameSource = leftTree.target;
      while (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 28)
      {
        expX = (IRankedItem)__n26480125a8969983427dba08(innerNode, 28, TokenExpressionListComma);
        nodeMarker = gwan.CreateNodeFromToken(expX);
        // Separator nodes are appended alongside item formats on the same bookmark, not combined
        // with it.
        gwan.AppendChild(bookmark, nodeMarker);
        // On the first separator the single item already parsed moves into the list, and the list
        // replaces it as nameSource. Later separators skip this step because the count is then
        // non-zero.
        if (list.GetElements().Count == 0)
        {
          list.GetElements().Add((ElementBase5)expr.nameSource);
          expr.nameSource = list;
        }
        apgn(TokenExpressionListItem);
        rightTree = ParseOperandList();
        ParseDepthState.ghtp--;
        gwan.AppendChild(bookmark, rightTree.GetFormat());
        // Each item value is cast to ElementBase5. A value of another type makes the cast throw
        // InvalidCastException, which the ResolutionException handler does not catch.
        list.GetElements().Add((ElementBase5)rightTree.target);
      }
      expr.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      expr.SetFormat(gwan.UnwrapNode(bookmark));
      gwan.SetAttribute(expr.GetFormat(), (IRankedItem)expr.GetPrimaryValue(), (IRankedItem)expr.GetSecondaryValue());
    }
    catch (ResolutionException nre)
    {
      __n818ded93a1d9589ccb44e978(nre);
      __n1633cf00fcca09e111911360(innerNode, nre);
      expr.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)expr.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), nre));
    }
    return expr;
  }
  /// <summary>
  /// Same list-building scheme as ParseExpressionList, but items come from ParseListOperands. A
  /// single item stays unwrapped, and two or more are gathered into an ElementList5.
  /// </summary>
  private ItemNode2 ParseListExpression()
  {
    ItemNode2 expr = new ItemNode2();
    expr.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode bookmark = null;
    ElementList5 list;
    OffsetSlot leftTree, rightTree;
    IRankedItem expX = null;
    leftTree = null;
    rightTree = null;
    INode nodeMarker = null;
    list = new ElementList5();
    try
    {
      bookmark = gwan.__nef1150d59ecea0ae25ab4adc();
      apgn(TokenKind183);
      leftTree = ParseListOperands();
      ParseDepthState.ghtp--;
      gwan.AppendChild(bookmark, leftTree.GetFormat());
      expr.nameSource = leftTree.nameSource;
      while (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 28)
      {
        expX = (IRankedItem)__n26480125a8969983427dba08(innerNode, 28, TokenKind184);
        nodeMarker = gwan.CreateNodeFromToken(expX);
        gwan.AppendChild(bookmark, nodeMarker);
        // The first item moves into the list only once, when the first separator token type 28 is
        // consumed.
        if (list.GetElements().Count == 0)
        {
          list.GetElements().Add((ElementBase5)expr.nameSource);
          expr.nameSource = list;
        }
        apgn(TokenKind185);
        rightTree = ParseListOperands();
        ParseDepthState.ghtp--;
        gwan.AppendChild(bookmark, rightTree.GetFormat());
        list.GetElements().Add((ElementBase5)rightTree.nameSource);
      }
      expr.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      expr.SetFormat(gwan.UnwrapNode(bookmark));
      gwan.SetAttribute(expr.GetFormat(), (IRankedItem)expr.GetPrimaryValue(), (IRankedItem)expr.GetSecondaryValue());
    }
    catch (ResolutionException nre)
    {
      __n818ded93a1d9589ccb44e978(nre);
      __n1633cf00fcca09e111911360(innerNode, nre);
      expr.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)expr.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), nre));
    }
    return expr;
  }
  /// <summary>
  /// Matches one token whose type is 133, -1, 125, 47 or 99, each with its own follow set, and
  /// turns it into a single child node. Any other type throws DescribedItem2 before a bookmark is
  /// opened.
  /// </summary>
  private ArrayResult ParsePrimary3()
  {
    INode bookmark;
    ArrayResult expr = new ArrayResult();
    expr.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    bookmark = null;
    int tokenType;
    BitSet followSet;
    IRankedItem expX = null;
    INode nodeMarker = null;
    // The count is captured before FindPreviousSeparator and before matching, so the token type
    // 125 case can return to it.
    int marker = innerNode.GetCount();
    // Runs before the try block, so anything it throws is not handled by the ResolutionException
    // handler below.
    FindPreviousSeparator(expr);
    try
    {
      // The switch only picks the expected type and follow set. The actual match happens in the
      // single call after it.
      switch (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1))
      {
        case 133:
          tokenType = 133;
          followSet = TokenKind186;
          break;
        case -1:
          tokenType = -1;
          followSet = TokenKind187;
          break;
        case 125:
          tokenType = 125;
          followSet = TokenKind188;
          break;
        case 47:
          tokenType = 47;
          followSet = TokenKind189;
          break;
        case 99:
          tokenType = 99;
          followSet = TokenKind190;
          break;
        default:
          // Error value 56 is passed with an empty message and innerNode.
          throw new DescribedItem2(string.Empty, 56, 0, (ICounterState)innerNode);
      }
      bookmark = gwan.__nef1150d59ecea0ae25ab4adc();
      expX = (IRankedItem)__n26480125a8969983427dba08(innerNode, tokenType, followSet);
      nodeMarker = gwan.CreateNodeFromToken(expX);
      gwan.AppendChild(bookmark, nodeMarker);
      // Only for token type 125, innerNode's count is set back to the value captured at entry
      // after the token has been matched and its node appended.
      if (tokenType == 125)
        ((ICounterState)innerNode).SetCount(marker);
      expr.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      expr.SetFormat(gwan.UnwrapNode(bookmark));
      gwan.SetAttribute(expr.GetFormat(), (IRankedItem)expr.GetPrimaryValue(), (IRankedItem)expr.GetSecondaryValue());
    }
    catch (ResolutionException nre)
    {
      __n818ded93a1d9589ccb44e978(nre);
      __n1633cf00fcca09e111911360(innerNode, nre);
      expr.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)expr.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), nre));
    }
    return expr;
  }
}
