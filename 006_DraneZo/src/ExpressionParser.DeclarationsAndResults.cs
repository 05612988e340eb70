/*
 * Turns a stream of lookahead-driven tokens into a syntax tree for a program made of statements,
 * function declarations, parameter lists and braced blocks. Each parse method records its first
 * token, builds a root node from the tokens it matches and the nodes its sub-parses return, then
 * records its last token and tags the finished node with that span. A ResolutionException inside a
 * method is reported and turned into an error node, and the partly filled result is still
 * returned. The methods share the pendingDeclarations list: ParseProgram and ParseBlock3 install
 * their own list, and ParseFunctionDeclaration puts each declaration at the front of whichever
 * list is current. The small holder classes pair a tree node with the semantic payload that a
 * caller reads after the parse.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

sealed partial class ExpressionParser : NodeBinding
{
  /// <summary>
  /// Parses a token of kind 62, an identifier, a parameter list and a block. The NamedNodeGroup
  /// gets its name, its parameter names and its body scope step by step while these parts are read.
  /// </summary>
  private ArgumentResult2 ParseFunctionDeclaration()
  {
    ExpressionParser.ArgumentResult2 result = new ExpressionParser.ArgumentResult2();
    result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode root = null;
    ArgumentListResult parameterList;
    NamedNodeGroup declaration;
    int index;
    IRankedItem nameToken = null;
    BlockNode block;
    IRankedItem keywordToken = null;
    parameterList = null;
    block = null;
    INode nameNode = null;
    INode keywordNode = null;
    declaration = new NamedNodeGroup();
    result.textSource = new VisitTarget();
    // The declaration is registered before anything is parsed, so it stays in the current list
    // even when the parse fails part way. AddFirst puts it ahead of statements already in the
    // list. If a block holds "a = 1;" and then a function f, its list ends up as f's group, then
    // a's item, then f's VisitTarget, which the block appends through the statement result.
    pendingDeclarations.AddFirst((ElementBase5)declaration);
    try
    {
      root = gwan.__nef1150d59ecea0ae25ab4adc();
      // The first token must be of kind 62 and the next of kind 69. Both are also appended to the
      // root as leaf nodes, so the tree keeps them in source order.
      keywordToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 62, DeclarationRule2);
      keywordNode = gwan.CreateNodeFromToken(keywordToken);
      gwan.AppendChild(root, keywordNode);
      nameToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 69, IdentifierRule);
      nameNode = gwan.CreateNodeFromToken(nameToken);
      gwan.AppendChild(root, nameNode);
      declaration.Name(nameToken.GetLabel());
      // Each sub-parse is preceded by an apgn call and followed by ParseDepthState.ghtp--. Any
      // sub-parse that is added needs the same pair around it so the two stay balanced.
      apgn(FunctionRule);
      parameterList = ParseParameterList();
      ParseDepthState.ghtp--;
      gwan.AppendChild(root, parameterList.GetFormat());
      // Copies the parameter labels into the declaration as strings, in source order. An empty
      // pair of parentheses leaves Items empty.
      for (index = 0; index < parameterList.pathSource.Count; index++)
      {
        declaration.Items().Add(parameterList.pathSource[index].ToString());
      }
      apgn(BlockRule);
      block = ParseBlock3();
      ParseDepthState.ghtp--;
      gwan.AppendChild(root, block.GetFormat());
      // The block's StatementList becomes the declaration's parent, so any declarations nested in
      // the body hang under this function.
      declaration.Parent(block.blockScope);
      // The end token is read only after the block has consumed its closing token. Together with
      // the start token taken on entry, it gives the node its full span.
      result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      result.SetFormat(gwan.UnwrapNode(root));
      gwan.SetAttribute(result.GetFormat(), (IRankedItem)(result.GetPrimaryValue()), (IRankedItem)(result.GetSecondaryValue()));
    }
    catch (ResolutionException ex)
    {
      __n818ded93a1d9589ccb44e978(ex);
      __n1633cf00fcca09e111911360(innerNode, ex);
      // The error node covers the start token up to the last token consumed. The result's
      // textSource is still the VisitTarget created above, and the declaration stays in
      // pendingDeclarations with whatever fields were set before the failure.
      result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)(result.GetPrimaryValue()), innerNode.__nac31369518414f91501dcc1c(-1), ex));
    }
    return result;
  }

  /// <summary>
  /// Same shape as ParseFunctionDeclaration, but the name is optional and nothing is added to
  /// pendingDeclarations. The collected title, parameter names and body scope go into labelSource,
  /// so a caller reads them from the result only.
  /// </summary>
  private GenericTypeResult ParseVariableDeclaration()
  {
    ExpressionParser.GenericTypeResult result = new ExpressionParser.GenericTypeResult();
    result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode root = null;
    ArgumentListResult parameterList;
    BlockNode block;
    int index;
    IRankedItem nameToken = null;
    IRankedItem keywordToken = null;
    parameterList = null;
    block = null;
    INode nameNode = null;
    INode keywordNode = null;
    result.labelSource = new SerializableHolder();
    try
    {
      root = gwan.__nef1150d59ecea0ae25ab4adc();
      keywordToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 62, TokenKind326);
      keywordNode = gwan.CreateNodeFromToken(keywordToken);
      gwan.AppendChild(root, keywordNode);
      int alternative = 2;
      // One token of lookahead picks the branch. If the token after the keyword is not of kind 69,
      // no name is matched and Title is never called, so "keyword ( ) { }" yields a holder with no
      // title.
      if (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 69)
      {
        alternative = 1;
      }
      if (alternative == 1)
      {
        nameToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 69, TokenKind327);
        nameNode = gwan.CreateNodeFromToken(nameToken);
        gwan.AppendChild(root, nameNode);
        result.labelSource.Title(nameToken.GetLabel());
      }
      apgn(ParameterRule);
      parameterList = ParseParameterList();
      ParseDepthState.ghtp--;
      gwan.AppendChild(root, parameterList.GetFormat());
      for (index = 0; index < parameterList.pathSource.Count; index++)
      {
        result.labelSource.Names().Add(parameterList.pathSource[index].ToString());
      }
      apgn(ReturnRule2);
      block = ParseBlock3();
      ParseDepthState.ghtp--;
      gwan.AppendChild(root, block.GetFormat());
      result.labelSource.Source(block.blockScope);
      result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      result.SetFormat(gwan.UnwrapNode(root));
      gwan.SetAttribute(result.GetFormat(), (IRankedItem)(result.GetPrimaryValue()), (IRankedItem)(result.GetSecondaryValue()));
    }
    catch (ResolutionException ex)
    {
      __n818ded93a1d9589ccb44e978(ex);
      __n1633cf00fcca09e111911360(innerNode, ex);
      result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)(result.GetPrimaryValue()), innerNode.__nac31369518414f91501dcc1c(-1), ex));
    }
    return result;
  }

  /// <summary>
  /// Matches an opening token of kind 91, then an optional comma-style list of kind-69 names
  /// separated by kind 28, then a closing token of kind 131. For "( a , b )" pathSource ends as
  /// ["a", "b"], and for "( )" it stays empty.
  /// </summary>
  private ArgumentListResult ParseParameterList()
  {
    ExpressionParser.ArgumentListResult result = new ExpressionParser.ArgumentListResult();
    result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode root = null;
    IRankedItem firstToken = null;
    IRankedItem separatorToken = null;
    IRankedItem openToken = null;
    IRankedItem nextToken = null;
    IRankedItem closeToken = null;
    INode firstNode = null;
    INode separatorNode = null;
    INode openNode = null;
    INode nextNode = null;
    INode closeNode = null;
    ObjectList parameters = new ObjectList();
    // The list is attached before the try, so callers can still read the names collected before a
    // failure.
    result.pathSource = parameters;
    try
    {
      root = gwan.__nef1150d59ecea0ae25ab4adc();
      openToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 91, gwon);
      openNode = gwan.CreateNodeFromToken(openToken);
      gwan.AppendChild(root, openNode);
      int alternative = 2;
      if (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 69)
      {
        alternative = 1;
      }
      if (alternative == 1)
      {
        firstToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 69, TokenKind331);
        firstNode = gwan.CreateNodeFromToken(firstToken);
        gwan.AppendChild(root, firstNode);
        // A null token adds a null entry rather than skipping it, so the list count still matches
        // the number of name positions.
        parameters.Add(firstToken != null ? firstToken.GetLabel() : null);
        // The loop goes on only while the next token is of kind 28. A separator must be followed
        // by a name, so a trailing separator before the closing token fails in the match on the
        // next name.
        while (true)
        {
          int repeat = 2;
          if (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 28)
          {
            repeat = 1;
          }
          if (repeat != 1)
          {
            break;
          }
          separatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 28, SeparatorRule);
          separatorNode = gwan.CreateNodeFromToken(separatorToken);
          gwan.AppendChild(root, separatorNode);
          nextToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 69, NameRule2);
          nextNode = gwan.CreateNodeFromToken(nextToken);
          gwan.AppendChild(root, nextNode);
          parameters.Add(nextToken != null ? nextToken.GetLabel() : null);
        }
      }
      closeToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 131, gwor);
      closeNode = gwan.CreateNodeFromToken(closeToken);
      gwan.AppendChild(root, closeNode);
      result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      result.SetFormat(gwan.UnwrapNode(root));
      gwan.SetAttribute(result.GetFormat(), (IRankedItem)(result.GetPrimaryValue()), (IRankedItem)(result.GetSecondaryValue()));
    }
    catch (ResolutionException ex)
    {
      __n818ded93a1d9589ccb44e978(ex);
      __n1633cf00fcca09e111911360(innerNode, ex);
      result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)(result.GetPrimaryValue()), innerNode.__nac31369518414f91501dcc1c(-1), ex));
    }
    return result;
  }

  /// <summary>
  /// Parses an opening token of kind 85, any number of statements, and a closing token of kind 125.
  /// It installs a fresh StatementList as the current declaration list for the duration of the
  /// block.
  /// </summary>
  private BlockNode ParseBlock3()
  {
    int lookahead;
    bool matches;
    ExpressionParser.BlockNode result = new ExpressionParser.BlockNode();
    result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode root = null;
    DeclarationNode statement = null;
    IRankedItem openToken = null;
    IRankedItem closeToken = null;
    INode openNode = null;
    INode closeNode = null;
    StatementList statements = new StatementList();
    // Saves the enclosing list before swapping. Nested function declarations then register in this
    // block's scope, not in the outer one.
    LinkedList<ElementBase5> previousDeclarations = pendingDeclarations;
    pendingDeclarations = statements.GetItems();
    result.blockScope = statements;
    try
    {
      root = gwan.__nef1150d59ecea0ae25ab4adc();
      openToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 85, gwos);
      openNode = gwan.CreateNodeFromToken(openToken);
      gwan.AppendChild(root, openNode);
      while (true)
      {
      // The start set below matches the one in ParseProgram, and the two sets must stay equal. Any
      // token outside the set ends the loop, and the closing token of kind 125 is then required.
      lookahead = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
      switch (lookahead)
      {
      
        case 5: case 15: case 30: case 33: case 36: case 38: case 41: case 54: case 59: case 62: 
      
        case 68: case 69: 
      
        case 73: case 77: case 81: 
      
        case 85: case 86: 
      
        case 91: 
      
        case 105: case 106: 
      
        case 108: case 112: 
      
        case 129: case 130: case 133: 
      
        case 145: case 146: case 149: 
      
        case 152: case 153: case 156: case 157: case 158: case 161: case 162: case 165: case 167:
        matches = true;
          break;
        default:
        matches = false;
          break;
       }
      if(!matches)
        break;
      
        apgn(gwot);
        statement = ParseStatement2();
        ParseDepthState.ghtp--;
        gwan.AppendChild(root, statement.GetFormat());
        // Each statement's payload is appended in source order, after any declarations that were
        // put at the front of the same list during that statement.
        statements.GetItems().AddLast(statement != null ? statement.textSource : null);
       }
      closeToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 125, CloseBlockRule);
      closeNode = gwan.CreateNodeFromToken(closeToken);
      gwan.AppendChild(root, closeNode);
      result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      result.SetFormat(gwan.UnwrapNode(root));
      gwan.SetAttribute(result.GetFormat(), (IRankedItem)(result.GetPrimaryValue()), (IRankedItem)(result.GetSecondaryValue()));
      // The outer scope list comes back here once the closing token has matched, or in the catch below.
      pendingDeclarations = previousDeclarations;
    }
    catch (ResolutionException ex)
    {
      // Restored before reporting, so the enclosing parse goes on with its own list even though
      // this block failed.
      pendingDeclarations = previousDeclarations;
      __n818ded93a1d9589ccb44e978(ex);
      __n1633cf00fcca09e111911360(innerNode, ex);
      result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)(result.GetPrimaryValue()), innerNode.__nac31369518414f91501dcc1c(-1), ex));
    }
    return result;
  }

  /// <summary>
  /// Entry point for a whole program. It installs the program's item list as the current
  /// declaration list and reads statements for as long as the lookahead is in the statement start
  /// set. It needs no closing token, and it does not check for end of input here.
  /// </summary>
  public ProgramNode ParseProgram()
  {
    int lookahead;
    bool matches;
    ExpressionParser.ProgramNode result = new ExpressionParser.ProgramNode();
    result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode root = null;
    DeclarationNode statement = null;
    VisitableNode6 items = new VisitableNode6();
    // This list is the outermost scope. Top-level function declarations are put at its front while
    // statements are appended at its end.
    pendingDeclarations = items.dojx();
    try
    {
      root = gwan.__nef1150d59ecea0ae25ab4adc();
      while (true)
      {
      lookahead = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
      switch (lookahead)
      {
      
        case 5: case 15: case 30: case 33: case 36: case 38: case 41: case 54: case 59: case 62: 
      
        case 68: case 69: 
      
        case 73: case 77: case 81: 
      
        case 85: case 86: 
      
        case 91: 
      
        case 105: case 106: 
      
        case 108: case 112: 
      
        case 129: case 130: case 133: 
      
        case 145: case 146: case 149: 
      
        case 152: case 153: case 156: case 157: case 158: case 161: case 162: case 165: case 167:
        matches = true;
          break;
        default:
        matches = false;
          break;
       }
      if(!matches)
        break;
      
        apgn(ProgramItemRule);
        statement = ParseStatement2();
        ParseDepthState.ghtp--;
        gwan.AppendChild(root, statement.GetFormat());
        items.dojx().AddLast(statement.textSource);
       }
      // programItems is set only on the success path, so after a ResolutionException the caller
      // finds it null while the error node is still set.
      result.programItems = items;
      result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      result.SetFormat(gwan.UnwrapNode(root));
      gwan.SetAttribute(result.GetFormat(), (IRankedItem)(result.GetPrimaryValue()), (IRankedItem)(result.GetSecondaryValue()));
    }
    catch (ResolutionException ex)
    {
      __n818ded93a1d9589ccb44e978(ex);
      __n1633cf00fcca09e111911360(innerNode, ex);
      result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)(result.GetPrimaryValue()), innerNode.__nac31369518414f91501dcc1c(-1), ex));
    }
    return result;
  }

  /// <summary>
  /// Parses one statement, either a function declaration or an assignment, and forwards the payload
  /// of the chosen sub-parse as its own textSource.
  /// </summary>
  private DeclarationNode ParseStatement2()
  {
    ExpressionParser.DeclarationNode result = new ExpressionParser.DeclarationNode();
    result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
    INode root = null;
    ArgumentResult2 functionDeclaration = null;
    OperandNode2 assignment = null;
    try
    {
      // The choice comes from Writer's table-driven scan, whose handler is installed in
      // InitializeParsers. Case 1 leads to a function declaration and case 2 to an assignment.
      switch (Writer.Scan(innerNode))
      {
      case 1:
        root = gwan.__nef1150d59ecea0ae25ab4adc();
        // The scan picked case 1, but the next token is checked again for kind 62. If it does not
        // match, a KeyValueNode is thrown with two decoded message strings.
        if ((innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) != 62))
        {
          throw new KeyValueNode((ICounterState)innerNode, StringDecoder2.GetString(1580835826), StringDecoder2.GetString(1580835000));
        }
        apgn(FunctionBodyRule);
        functionDeclaration = ParseFunctionDeclaration();
        ParseDepthState.ghtp--;
        gwan.AppendChild(root, functionDeclaration.GetFormat());
        // The statement takes over the sub-result's payload object itself. The block or program
        // loop then appends that same object to its list.
        result.textSource = functionDeclaration.textSource;
        break;
      case 2:
        root = gwan.__nef1150d59ecea0ae25ab4adc();
        apgn(DeclaratorRule);
        assignment = ParseAssignment();
        ParseDepthState.ghtp--;
        gwan.AppendChild(root, assignment.GetFormat());
        result.textSource = assignment.textSource;
        break;
      }
      result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
      result.SetFormat(gwan.UnwrapNode(root));
      gwan.SetAttribute(result.GetFormat(), (IRankedItem)(result.GetPrimaryValue()), (IRankedItem)(result.GetSecondaryValue()));
    }
    catch (ResolutionException ex)
    {
      __n818ded93a1d9589ccb44e978(ex);
      __n1633cf00fcca09e111911360(innerNode, ex);
      result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)(result.GetPrimaryValue()), innerNode.__nac31369518414f91501dcc1c(-1), ex));
    }
    return result;
  }

    /// <summary>
    /// Creates the three scanners bound to this parser and attaches their decision handlers. It
    /// must run before any parse method that calls Writer.Scan.
    /// </summary>
    private void InitializeParsers()
    {
        State = new ChoiceRule(this);
        Reader = new SelectRule(this);
        Writer = new ExtendedPageDescriptor(this);
        State.Handler = new TableDrivenScanner.TransitionAction(SelectAlternative);
        // Handles only state 0. It records a marker, advances one token, and looks at the token
        // that follows. Kind 62 gives 38, and any other token gives 2.
        Writer.Handler = new TableDrivenScanner.TransitionAction((TableDrivenScanner scanner, int state, ICounterState counter) =>
        {
            EvaluationHost input = (EvaluationHost)counter;
            var initialState = state;
            if (state == 0)
            {
                input.__ne0ac0facaf7ba6b9eff0ec27(1);
                int marker = input.GetTotal();
                ((ICounterState)input).Increment();
                {
                    state = -1;
                    if (input.__ne0ac0facaf7ba6b9eff0ec27(1) == 62)
                        state = 38;
                    else
                        state = 2;
                }

                // The marker taken before the Increment is passed back to Subtract once the peek
                // is done, so the decision depends on the second token ahead without keeping the
                // advance.
                input.Subtract(marker);
                if (state >= 0) return state;
            }

            // Any state other than 0 ends here. The error carries code 88, the source name and the
            // state the handler was entered with, and it is both reported to the scanner and
            // thrown.
            var error = new DescribedItem2(scanner.GetSourceName(), 88, initialState, (ICounterState)input);
            scanner.OnError(error);
            throw error;
        });
    }

    /// <summary>
    /// The decision handler for State. It resolves states 0 and 1 by peeking at the second token
    /// ahead in the same way as Writer's handler.
    /// </summary>
    protected internal int SelectAlternative(TableDrivenScanner scanner, int state, ICounterState counter)
    {
        EvaluationHost input = (EvaluationHost)counter;
        var initialState = state;
        if (state == 0)
        {
            input.__ne0ac0facaf7ba6b9eff0ec27(1);
            int marker = input.GetTotal();
            ((ICounterState)input).Increment();
            {
                state = -1;
                // In state 0, kind 85 at that position gives 38, and any other token gives 3.
                if (input.__ne0ac0facaf7ba6b9eff0ec27(1) == 85)
                    state = 38;
                else
                    state = 3;
            }

            input.Subtract(marker);
            if (state >= 0) return state;
        }

        if (state == 1)
        {
            input.__ne0ac0facaf7ba6b9eff0ec27(1);
            int marker = input.GetTotal();
            ((ICounterState)input).Increment();
            {
                state = -1;
                // In state 1, kind 62 gives 39, and any other token gives 3. State 0 always
                // returns before it reaches this check.
                if (input.__ne0ac0facaf7ba6b9eff0ec27(1) == 62)
                    state = 39;
                else
                    state = 3;
            }

            input.Subtract(marker);
            if (state >= 0) return state;
        }

        // Any state other than 0 or 1 is reported and thrown with code 57 and the entry state.
        var error = new DescribedItem2(scanner.GetSourceName(), 57, initialState, (ICounterState)input);
        scanner.OnError(error);
        throw error;
    }

/// <summary>
/// Like every holder class here, it stores the tree node in a private field behind the GetFormat
/// and SetFormat overrides, and exposes one public payload field for the caller.
/// </summary>
private sealed class AssignStatementNode : PairedEndpoints
{
  public ElementBase5 scope;
  private INode scopeValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return scopeValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    scopeValue = value;
  }
}

private sealed class ExpressionResult : PairedEndpoints
{
  public global::TypeNode target;
  private INode targetValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return targetValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    targetValue = value;
  }
}

private sealed class ArgumentNode : PairedEndpoints
{
  public global::TypeNode argument;
  private INode argumentValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return argumentValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    argumentValue = value;
  }
}

private sealed class MultiplicativeResult : PairedEndpoints
{
  public global::TypeNode returnTarget;
  private INode returnValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return returnValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    returnValue = value;
  }
}

private sealed class BitwiseAndNoInNode : PairedEndpoints
{
  public global::TypeNode valueTarget;
  private INode valueNodeValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return valueNodeValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    valueNodeValue = value;
  }
}

private sealed class ElementNode : PairedEndpoints
{
  public global::TypeNode elementTarget;
  private INode elementValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return elementValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    elementValue = value;
  }
}

/// <summary>
/// Configures a table-driven scanner with id 58 and fills its tables from the parser's shared
/// static arrays. All instances therefore read the same tables and should not change them.
/// </summary>
protected sealed class SelectRule : TableDrivenScanner
{
  public SelectRule(ConfigOwner parserOwner)
  {
    Context = parserOwner;
    ScannerId = 58;
    cfit = ExpressionParser.Classes;
    EndOfInputStates = ExpressionParser.Ranges;
    cfiv = ExpressionParser.Prefixes;
    RangeEnds = ExpressionParser.Suffixes;
    cfix = ExpressionParser.Flags;
    ActionCodes = ExpressionParser.Widths;
    cfiz = ExpressionParser.Matrix;
  }
}

/// <summary>
/// The result type of ParseBlock3. blockScope is assigned before the parse begins, so it is set
/// even when the result carries an error node.
/// </summary>
private sealed class BlockNode : PairedEndpoints
{
  /// <summary>
  /// The block's statement and declaration list. ParseFunctionDeclaration and
  /// ParseVariableDeclaration read it as the body scope.
  /// </summary>
  public StatementList blockScope;
  private INode blockValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return blockValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    blockValue = value;
  }
}

private sealed class TypeNode : PairedEndpoints
{
  public DateSource typeTarget;
  private INode typeValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return typeValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    typeValue = value;
  }
}

private sealed class FunctionResult : PairedEndpoints
{
  public ElementBase5 scopeItem;
  private INode scopeItemValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return scopeItemValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    scopeItemValue = value;
  }
}

private sealed class NamedNode : PairedEndpoints
{
  public global::TypeNode namedTarget;
  private INode namedValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return namedValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    namedValue = value;
  }
}

/// <summary>
/// The public result of ParseProgram. The tree comes from GetFormat, and the top-level items come
/// from programItems, which is null after a failed parse.
/// </summary>
public sealed class ProgramNode : PairedEndpoints
{
  public VisitableNode6 programItems;
  private INode programValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return programValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    programValue = value;
  }
}

private sealed class FieldNode : PairedEndpoints
{
  public ContainerNode4 fieldTarget;
  private INode fieldValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return fieldValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    fieldValue = value;
  }
}

private sealed class ItemNode : PairedEndpoints
{
  public ElementBase5 itemTarget;
  private INode itemValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return itemValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    itemValue = value;
  }
}

private sealed class OperandNode : PairedEndpoints
{
  public global::TypeNode operandTarget;
  private INode operandValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return operandValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    operandValue = value;
  }
}

private sealed class BitwiseAndNode : PairedEndpoints
{
  public global::TypeNode operatorTarget;
  private INode operatorValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return operatorValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    operatorValue = value;
  }
}

private sealed class ConditionNode : PairedEndpoints
{
  public QuadNode conditionTarget;
  private INode conditionValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return conditionValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    conditionValue = value;
  }
}

private sealed class LiteralResult : PairedEndpoints
{
  public global::TypeNode loopTarget;
  private INode loopValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return loopValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    loopValue = value;
  }
}

private sealed class JoinClauseNode : PairedEndpoints
{
  public ElementBase5 literalTarget;
  private INode literalValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return literalValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    literalValue = value;
  }
}

private sealed class ArgumentResult : PairedEndpoints
{
  public ElementBase5 identifierTarget;
  private INode identifierValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return identifierValue;
  }

  [SpecialName]
  public override void SetFormat(INode value)
  {
    identifierValue = value;
  }
}

private sealed partial class NameResult : PairedEndpoints
{
  /// <summary>
  /// Holds the payload string. GetFormat returns the stored node slot.
  /// </summary>
  public string text;
  private INode slotValue;

  [SpecialName]
  public override INode GetFormat()
  {
    return slotValue;
  }
}
}
