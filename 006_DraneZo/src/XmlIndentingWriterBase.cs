using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Specialized writer to produce well-formatted Javascript code.
/// </summary>
internal abstract class XmlIndentingWriterBase : TokenWriter
{
    /// <summary>
    /// Indent unit, written once per indent level.
    /// </summary>
    private readonly string indent;
    /// <summary>
    /// Never clamped at zero. Every IncreaseIndent after an opening bracket must be matched by a
    /// DecreaseIndent before the closing one, or every later line shifts.
    /// </summary>
    private int indentLevel;
    private bool expandArrays;
    private bool expandObjects;
    /// <summary>
    /// Compared with array lengths and array item indexes, not with a nesting depth.
    /// </summary>
    private int maxDepth;
    /// <summary>
    /// Compared with object-expression property counts and property indexes, in the same way
    /// maxDepth is used for arrays.
    /// </summary>
    private int maxArrayDepth;

    /// <summary>
    /// Initializes a new instance of the writer.
    /// </summary>
    /// <param name="writer">The text writer.</param>
    /// <param name="writerOptions">The writer options.</param>
    public XmlIndentingWriterBase(TextWriter writer, ufn writerOptions)
        : base(writer, writerOptions)
    {
        // The indent option must pass StringChecks.gnvh, or construction fails with
        // ArgumentException.
        if (!StringChecks.gnvh(writerOptions.fixr()))
        {
            throw new ArgumentException(StringTable2.GetString2(2121155126), StringTable2.GetString2(2121155072));
        }

        // Store the indent string.
        this.indent = writerOptions.fixr() ?? StringTable2.GetString2(2122282543);

        // Prepare some settings.
        this.SetExpandArrays(writerOptions.fixt());
        this.SetExpandObjects(writerOptions.fixv());
        // A negative option means no limit. For example, -1 becomes int.MaxValue, so every array
        // stays on one line.
        this.SetMaxDepth(writerOptions.fixx() >= 0 ? writerOptions.fixx() : int.MaxValue);
        this.SetMaxArrayDepth(writerOptions.fixz() >= 0 ? writerOptions.fixz() : int.MaxValue);
    }

    /// <summary>
    /// Gets the first boolean setting of the writer options.
    /// </summary>
    /// <returns>True or False.</returns>
    protected bool ShouldExpandArrays()
    {
        return this.expandArrays;
    }

    /// <summary>
    /// Sets the first boolean setting of the writer options.
    /// </summary>
    /// <param name="expandArrays">True or False.</param>
    private void SetExpandArrays(bool expandArrays)
    {
        this.expandArrays = expandArrays;
    }

    /// <summary>
    /// Gets the second boolean setting of the writer options.
    /// </summary>
    /// <returns>True or False.</returns>
    protected bool ShouldExpandObjects()
    {
        return this.expandObjects;
    }

    /// <summary>
    /// Sets the second boolean setting of the writer options.
    /// </summary>
    /// <param name="expandObjects">True or False.</param>
    private void SetExpandObjects(bool expandObjects)
    {
        this.expandObjects = expandObjects;
    }

    /// <summary>
    /// Gets the max array length to keep on the same line.
    /// </summary>
    /// <returns>The length or MaxValue for all.</returns>
    protected int GetMaxDepth()
    {
        return this.maxDepth;
    }

    /// <summary>
    /// Sets the max array length to keep on the same line.
    /// </summary>
    /// <param name="maxDepth">The length or MaxValue for all.</param>
    private void SetMaxDepth(int maxDepth)
    {
        this.maxDepth = maxDepth;
    }

    /// <summary>
    /// Gets the max object expression properties to keep on the same line.
    /// </summary>
    /// <returns>The length or MaxValue for all.</returns>
    protected int GetMaxArrayDepth()
    {
        return this.maxArrayDepth;
    }

    /// <summary>
    /// Sets the max object expression properties to keep on the same line.
    /// </summary>
    /// <param name="maxArrayDepth">The length or MaxValue for all.</param>
    private void SetMaxArrayDepth(int maxArrayDepth)
    {
        this.maxArrayDepth = maxArrayDepth;
    }

    /// <summary>
    /// Increases the indent.
    /// </summary>
    protected void IncreaseIndent()
    {
        this.indentLevel++;
    }

    /// <summary>
    /// Decreases the indent.
    /// </summary>
    protected void DecreaseIndent()
    {
        this.indentLevel--;
    }

    /// <summary>
    /// Writes the current indent to the TextWriter.
    /// </summary>
    protected void WriteIndent()
    {
        // Writes the unit indentLevel times; for example, level 2 with a tab unit gives two tabs.
        // A level of zero or below writes nothing.
        for (int indent = this.indentLevel; indent > 0; indent--)
        {
            this.WriteRaw(this.indent);
        }
    }

    /// <summary>
    /// Starts a new line and writes the current indent.
    /// </summary>
    protected override void OnNewLine()
    {
        // The line break comes first so that the indent starts the next line, not the current one.
        this.WriteNewLine();
        this.WriteIndent();
    }

    /// <summary>
    /// Writes a string to the TextWriter.
    /// </summary>
    /// <param name="writer">The text writer.</param>
    /// <param name="token">The token just read.</param>
    /// <param name="context">The write context.</param>
    protected override void WriteTokenPrefix(TextWriter writer, string token, WriteContext context)
    {
        // The separator is skipped when whitespace was already written, so a token never gets two
        // separators.
        if ((this.GetState() & WriterState.WhitespaceWritten) != WriterState.WhitespaceWritten)
        {
            this.WriteSeparator();
        }

        // Call base method.
        base.WriteTokenPrefix(writer, token, context);
    }

    /// <summary>
    /// Writes a chunk of string.
    /// </summary>
    /// <param name="writer">The writer.</param>
    /// <param name="chunk">The string.</param>
    /// <param name="full">When false, the current indent is written first.</param>
    protected override void WriteItem(TextWriter writer, string chunk, bool full)
    {
        if (!full)
        {
            // Same repetition as WriteIndent, but written straight to the given writer instead of
            // through WriteRaw.
            for (int indent = this.indentLevel; indent > 0; indent--)
            {
                writer.Write(this.indent);
            }
        }

        // Call base method.
        base.WriteItem(writer, chunk, full);
    }

    /// <summary>
    /// Writes many strings without adding whitespaces between them.
    /// </summary>
    /// <param name="writer">The text writer.</param>
    /// <param name="token">The strings to write.</param>
    /// <param name="context">The write context.</param>
    protected override void WriteDelimitedItems(TextWriter writer, IEnumerable<string> token, WriteContext context)
    {
        // Same guard as WriteTokenPrefix; only one separator goes before the whole group.
        if ((this.GetState() & WriterState.WhitespaceWritten) != WriterState.WhitespaceWritten)
        {
            this.WriteSeparator();
        }

        // Call base method.
        base.WriteDelimitedItems(writer, token, context);
    }

    /// <summary>
    /// Writes the separator that precedes an identifier.
    /// </summary>
    /// <param name="token">The token received from the JS lexer.</param>
    /// <param name="tokenFlags">The token flags received from the JS lexer.</param>
    /// <param name="info">The token information.</param>
    protected virtual void HandleIdentifier(string token, TokenFlags tokenFlags, ref TokenInfo info)
    {
        // An import/export token or context gets the plain separator; everywhere else the value
        // separator is used.
        if (FlagHelper.fefw(tokenFlags, TokenFlags.ImportOrExportToken) || FlagHelper.fefw(this.GetFlags(), TokenFlags.ImportOrExportContext))
        {
            this.WriteSeparator();
        }
        else
        {
            this.WriteValueSeparator();
        }
    }

    /// <summary>
    /// Raises events before an identifier is written.
    /// </summary>
    /// <param name="token">The token received from the JS lexer.</param>
    /// <param name="tokenFlags">The token flags received from the JS lexer.</param>
    /// <param name="info">The token information.</param>
    protected override void OnBeforeIdentifier(string token, TokenFlags tokenFlags, ref TokenInfo info)
    {
        // Only the WhitespaceToken state lets HandleIdentifier choose the separator kind. In any
        // other state a plain separator is written unless whitespace already was.
        if (this.GetState() == WriterState.WhitespaceToken)
        {
            this.HandleIdentifier(token, tokenFlags, ref info);
        }
        else
        {
            if ((this.GetState() & WriterState.WhitespaceWritten) != WriterState.WhitespaceWritten)
            {
                this.WriteSeparator();
            }
        }
    }

    /// <summary>
    /// Writes the separator that precedes a keyword.
    /// </summary>
    /// <param name="token">The token received from the JS lexer.</param>
    /// <param name="tokenFlags">The token flags received from the JS lexer.</param>
    /// <param name="info">The token information.</param>
    protected virtual void HandleKeyword(string token, TokenFlags tokenFlags, ref TokenInfo info)
    {
        // An opening object starts a new indented line instead of a separator. This test comes
        // before the import/export test, so it wins when both flags are set.
        if (FlagHelper.fefw(tokenFlags, TokenFlags.ObjectOpen))
        {
            this.OnNewLine();
        }
        else if (FlagHelper.fefw(tokenFlags, TokenFlags.ImportOrExportToken) || FlagHelper.fefw(this.GetFlags(), TokenFlags.ImportOrExportContext))
        {
            this.WriteSeparator();
        }
        else
        {
            this.WriteKeywordSeparator();
        }
    }

    /// <summary>
    /// Raises events before a keyword is written.
    /// </summary>
    /// <param name="token">The token received from the JS lexer.</param>
    /// <param name="tokenFlags">The token flags received from the JS lexer.</param>
    /// <param name="info">The token information.</param>
    protected override void OnBeforeKeyword(string token, TokenFlags tokenFlags, ref TokenInfo info)
    {
        if (this.GetState() == WriterState.WhitespaceToken)
        {
            this.HandleKeyword(token, tokenFlags, ref info);
        }
        else
        {
            if ((this.GetState() & WriterState.WhitespaceWritten) != WriterState.WhitespaceWritten)
            {
                this.WriteSeparator();
            }
        }
    }

    /// <summary>
    /// Writes the separator that precedes a literal.
    /// </summary>
    /// <param name="token">The token received from the JS lexer.</param>
    /// <param name="literalType">The literal type received from the JS lexer.</param>
    /// <param name="tokenFlags">The token flags received from the JS lexer.</param>
    /// <param name="info">The token information.</param>
    protected virtual void HandleLiteral(string token, TokenType2 literalType, TokenFlags tokenFlags, ref TokenInfo info)
    {
        // Import/export context takes priority over the separator chosen by literal type.
        if (FlagHelper.fefw(tokenFlags, TokenFlags.ImportOrExportToken) || FlagHelper.fefw(this.GetFlags(), TokenFlags.ImportOrExportContext))
        {
            this.WriteSeparator();
            return;
        }

        this.WriteSeparatorBefore(literalType);
    }

    /// <summary>
    /// Raises events before a literal is written.
    /// </summary>
    /// <param name="token">The token received from the JS lexer.</param>
    /// <param name="literalType">The literal type received from the JS lexer.</param>
    /// <param name="tokenFlags">The token flags received from the JS lexer.</param>
    /// <param name="info">The token information.</param>
    protected override void OnBeforeLiteral(string token, TokenType2 literalType, TokenFlags tokenFlags, ref TokenInfo info)
    {
        if (this.GetState() == WriterState.WhitespaceToken)
        {
            this.HandleLiteral(token, literalType, tokenFlags, ref info);
        }
        else
        {
            if ((this.GetState() & WriterState.WhitespaceWritten) != WriterState.WhitespaceWritten)
            {
                this.WriteSeparator();
            }
        }
    }

    /// <summary>
    /// Writes the separator that precedes a punctuator.
    /// </summary>
    /// <param name="token">The token received from the JS lexer.</param>
    /// <param name="tokenFlags">The token flags received from the JS lexer.</param>
    /// <param name="info">The token information.</param>
    protected virtual void HandlePunctuator(string token, TokenFlags tokenFlags, ref TokenInfo info)
    {
        // Outside import/export syntax nothing is written, so punctuators attach directly to the
        // previous token.
        if (FlagHelper.fefw(tokenFlags, TokenFlags.ImportOrExportToken) || FlagHelper.fefw(this.GetFlags(), TokenFlags.ImportOrExportContext))
        {
            this.WriteSeparator();
        }
    }

    /// <summary>
    /// Raises events before a punctuator is written.
    /// </summary>
    /// <param name="token">The token received from the JS lexer.</param>
    /// <param name="tokenFlags">The token flags received from the JS lexer.</param>
    /// <param name="info">The token information.</param>
    protected override void OnBeforePunctuator(string token, TokenFlags tokenFlags, ref TokenInfo info)
    {
        if (this.GetState() == WriterState.WhitespaceToken)
        {
            this.HandlePunctuator(token, tokenFlags, ref info);
        }
        else
        {
            if ((this.GetState() & WriterState.WhitespaceWritten) != WriterState.WhitespaceWritten)
            {
                this.WriteSeparator();
            }
        }
    }

    /// <summary>
    /// Writes an opening bracket and indents when the content does not stay on one line.
    /// </summary>
    /// <param name="length">The length of the brackets.</param>
    /// <param name="info">The token information.</param>
    public override void WriteOpeningOperator(int length, ref TokenInfo info)
    {
        // The base writes the bracket first; the line break and indent follow, so the bracket ends
        // the current line.
        base.WriteOpeningOperator(length, ref info);
        if (!this.IsArrayInline(length, ref info))
        {
            this.WriteNewLine();
            this.IncreaseIndent();
        }
    }

    /// <summary>
    /// Unindents before a closing bracket when the content does not stay on one line.
    /// </summary>
    /// <param name="length">The length of the brackets.</param>
    /// <param name="info">The token information.</param>
    public override void __ncba0595b94a268f5ebba6c03(int length, ref TokenInfo info)
    {
        // Uses the same test, with the same length, as the opening bracket, so the indent raised
        // there is lowered here. The unindent comes before WriteIndent so the closing bracket
        // lines up with the line that opened it.
        if (!this.IsArrayInline(length, ref info))
        {
            this.DecreaseIndent();
            this.WriteIndent();
        }

        base.__ncba0595b94a268f5ebba6c03(length, ref info);
    }

    /// <summary>
    /// Checks whether the bracket content stays on one line.
    /// </summary>
    /// <param name="length">The length of the brackets.</param>
    /// <param name="info">The token information.</param>
    protected virtual bool IsArrayInline(int length, ref TokenInfo info)
    {
        // Only array expressions can break. For example, with a limit of 3, two items stay inline
        // and three or more break. Any other bracket is always inline.
        if (info.GetSecondaryType().__n731c5122cc5a9406caf57605() == NodeKind3.ArrayExpression)
        {
            return length < this.GetMaxDepth();
        }

        return true;
    }

    /// <summary>
    /// Writes an opening curly bracket and indents when the content does not stay on one line.
    /// </summary>
    /// <param name="length">The length of the brackets.</param>
    /// <param name="info">The token information.</param>
    public override void WriteAssignmentOperator(int length, ref TokenInfo info)
    {
        // Same order as for array brackets: the brace is written, then the line break and indent.
        base.WriteAssignmentOperator(length, ref info);
        if (!this.IsObjectInline(length, ref info))
        {
            this.WriteNewLine();
            this.IncreaseIndent();
        }
    }

    /// <summary>
    /// Unindents before a closing curly bracket when the content does not stay on one line.
    /// </summary>
    /// <param name="length">The length of the brackets.</param>
    /// <param name="info">The token information.</param>
    public override void WriteQuestionOperator(int length, ref TokenInfo info)
    {
        if (!this.IsObjectInline(length, ref info))
        {
            this.DecreaseIndent();
            this.WriteIndent();
        }

        base.WriteQuestionOperator(length, ref info);
    }

    /// <summary>
    /// Checks whether the curly bracket content stays on one line.
    /// </summary>
    /// <param name="length">The length of the brackets.</param>
    /// <param name="info">The token information.</param>
    protected virtual bool IsObjectInline(int length, ref TokenInfo info)
    {
        // Only object expressions are tested against the property limit; any other brace is always
        // inline.
        if (info.GetSecondaryType().__n731c5122cc5a9406caf57605() == NodeKind3.ObjectExpression)
        {
            return length < this.GetMaxArrayDepth();
        }

        return true;
    }

    /// <summary>
    /// Writes an opening parenthesis and indents when the content does not stay on one line.
    /// </summary>
    /// <param name="length">The length of the parentheses.</param>
    /// <param name="info">The token information.</param>
    public override void WriteCompoundOperator(int length, ref TokenInfo info)
    {
        base.WriteCompoundOperator(length, ref info);
        if (!this.IsParenthesesInline(length, ref info))
        {
            this.WriteNewLine();
            this.IncreaseIndent();
        }
    }

    /// <summary>
    /// Unindents before a closing parenthesis when the content does not stay on one line.
    /// </summary>
    /// <param name="length">The length of the parentheses.</param>
    /// <param name="info">The token information.</param>
    public override void WriteRestOperator(int length, ref TokenInfo info)
    {
        if (!this.IsParenthesesInline(length, ref info))
        {
            this.DecreaseIndent();
            this.WriteIndent();
        }

        base.WriteRestOperator(length, ref info);
    }

    /// <summary>
    /// Returns true only when the list is empty and the second boolean option is set. In every
    /// other case parentheses break and indent.
    /// </summary>
    protected virtual bool IsParenthesesInline(int length, ref TokenInfo info)
    {
        return length == 0 && this.ShouldExpandObjects();
    }

    /// <summary>
    /// Adds the given node to the token values.
    /// </summary>
    /// <param name="statement">The node to add.</param>
    /// <param name="info">The token information.</param>
    protected void AddToken(AstNode statement, ref TokenInfo info)
    {
        // Pushes statement onto info.values; GetCurrentToken reads it back through btap.
        info.values.btaq(statement);
    }

    /// <summary>
    /// Returns the node linked with the given token, throwing an exception if there is none.
    /// </summary>
    /// <param name="info">The token information.</param>
    /// <returns>The node.</returns>
    protected AstNode GetCurrentToken(TokenInfo info)
    {
        object current = info.values.btap();
        // A null from btap means no node was linked; this is reported as
        // InvalidOperationException.
        if (current == null)
        {
            throw new InvalidOperationException();
        }

        return (AstNode)current;
    }

    /// <summary>
    /// Checks whether the subsequent statements are expected and need to be removed from the token stack.
    /// </summary>
    /// <param name="statement">The current statement.</param>
    /// <param name="modifiers">The modifier flags.</param>
    /// <param name="info">The token information.</param>
    /// <returns>True if the subsequent statements must be unlinked, false otherwise.</returns>
    protected virtual bool ShouldUnlinkStatement(AstNode statement, ModifierFlags modifiers, ref TokenInfo info)
    {
        // Kinds that are not listed fall through to false.
        switch (statement.__n731c5122cc5a9406caf57605())
        {
            /**
             * List of statements that do not introduce subsequent statements.
             */
            case NodeKind3.BreakStatement:
            case NodeKind3.ContinueStatement:
            case NodeKind3.DebuggerStatement:
            case NodeKind3.EmptyStatement:
            case NodeKind3.ExpressionStatement:
            case NodeKind3.ReturnStatement:
            case NodeKind3.ThrowStatement:
                // Simple statements follow the first boolean option, as function and variable
                // declarations do below.
                return this.ShouldExpandArrays();

            /**
             * List of statements that introduce subsequent statements.
             */
            case NodeKind3.DoWhileStatement:
            case NodeKind3.ForStatement:
            case NodeKind3.ForInStatement:
            case NodeKind3.ForOfStatement:
            case NodeKind3.LabeledStatement:
            case NodeKind3.SwitchStatement:
            case NodeKind3.TryStatement:
            case NodeKind3.WhileStatement:
            case NodeKind3.WithStatement:
            case NodeKind3.BlockStatement:
                // Compound statements never unlink.
                return false;

            /**
             * Special statements which require some extra work.
             */
            case NodeKind3.IfStatement:
                return this.CheckIfStatementBranch(ref info);

            case NodeKind3.FunctionDeclaration:
            case NodeKind3.VariableDeclaration:
                return this.ShouldExpandArrays();

            /**
             * Extra statements which must not be managed by this method.
             */
            case NodeKind3.ClassDeclaration:
            case NodeKind3.ImportDeclaration:
            case NodeKind3.ExportNamedDeclaration:
            case NodeKind3.ExportAllDeclaration:
            case NodeKind3.ExportDefaultDeclaration:
                // Class, import and export declarations are rejected with ArgumentException and
                // must be handled before this method is called.
                throw new ArgumentException(string.Format(StringTable2.GetString2(2121155083), statement.__n731c5122cc5a9406caf57605()), StringTable2.GetString2(2121155137));
        }

        return false;
    }

    /// <summary>
    /// Checks whether the current token belongs to an if statement with the expected name.
    /// </summary>
    /// <param name="info">The token information.</param>
    /// <returns>True or False.</returns>
    private bool CheckIfStatementBranch(ref TokenInfo info)
    {
        // Requires both conditions: the secondary type is ogw and the name equals the fixed
        // string.
        if (info.GetSecondaryType() is ogw && info.GetName() == StringTable2.GetString2(2121737366))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks whether the subsequent statements are expected and need to be removed from the token stack.
    /// </summary>
    /// <param name="statement">The current statement.</param>
    /// <param name="modifiers">The modifier flags.</param>
    /// <param name="info">The token information.</param>
    /// <returns>True if the subsequent statements must be unlinked, false otherwise.</returns>
    protected virtual bool ShouldUnlinkSubsequent(AstNode statement, ModifierFlags modifiers, ref TokenInfo info)
    {
        switch (statement.__n731c5122cc5a9406caf57605())
        {
            // Only a do-while unlinks the statements that follow it.
            case NodeKind3.DoWhileStatement:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Writes the indent before an array item that does not stay on the same line.
    /// </summary>
    /// <param name="length">The length of the list.</param>
    /// <param name="tokenIndex">The index of the item in the list.</param>
    /// <param name="level">The trailing kind.</param>
    /// <param name="info">The token information.</param>
    public override void WriteOptionalSuffix(int length, int tokenIndex, TrailingKind level, ref TokenInfo info)
    {
        // maxDepth is used here as an index threshold. For example, with a limit of 3, items at
        // index 3 and later are indented and followed by a new line; earlier items are not.
        if (info.GetSecondaryType().__n731c5122cc5a9406caf57605() == NodeKind3.ArrayExpression && tokenIndex >= this.GetMaxDepth())
        {
            this.WriteIndent();
        }

        base.WriteOptionalSuffix(length, tokenIndex, level, ref info);
    }

    /// <summary>
    /// Starts a new line after an array item that does not stay on the same line.
    /// </summary>
    /// <param name="length">The length of the list.</param>
    /// <param name="tokenIndex">The index of the item in the list.</param>
    /// <param name="level">The trailing kind.</param>
    /// <param name="info">The token information.</param>
    public override void WriteSeparatedSuffix(int length, int tokenIndex, TrailingKind level, ref TokenInfo info)
    {
        // The new line comes after the base suffix and pairs with the indent written in
        // WriteOptionalSuffix.
        base.WriteSeparatedSuffix(length, tokenIndex, level, ref info);
        if (info.GetSecondaryType().__n731c5122cc5a9406caf57605() == NodeKind3.ArrayExpression)
        {
            if (tokenIndex >= this.GetMaxDepth())
            {
                this.WriteNewLine();
            }
        }
    }

    /// <summary>
    /// Writes the indent before a class member or an object property that does not stay on the same line.
    /// </summary>
    /// <typeparam name="T">The type of the token.</typeparam>
    /// <param name="length">This denotes the length of the token.</param>
    /// <param name="tokenIndex">Returns the index of the Token in the TokenList.</param>
    /// <param name="tokenValue">The value hold by the token.</param>
    /// <param name="otherToken">The potential other token.</param>
    /// <param name="info">The token information.</param>
    public override void VisitTypedRange<T>(int length, int tokenIndex, string tokenValue, object otherToken, ref TokenInfo info)
    {
        // Indents every member of type edy and every class body member. Object properties are
        // indented only from index maxArrayDepth on.
        if (typeof(T) == typeof(edy) || info.GetSecondaryType().__n731c5122cc5a9406caf57605() == NodeKind3.ClassBody || (info.GetSecondaryType().__n731c5122cc5a9406caf57605() == NodeKind3.ObjectExpression && tokenIndex >= this.GetMaxArrayDepth()))
        {
            this.WriteIndent();
        }
    }

    /// <summary>
    /// Starts a new line after a class member or an object property that does not stay on the same line.
    /// </summary>
    /// <typeparam name="T">The type of the token.</typeparam>
    /// <param name="length">This denotes the length of the token.</param>
    /// <param name="tokenIndex">Returns the index of the Token in the TokenList.</param>
    /// <param name="tokenValue">The value hold by the token.</param>
    /// <param name="otherToken">The potential other token.</param>
    /// <param name="info">The token information.</param>
    public override void WriteTypedSeparator<T>(int length, int tokenIndex, string tokenValue, object otherToken, ref TokenInfo info)
    {
        base.WriteTypedSeparator<T>(length, tokenIndex, tokenValue, otherToken, ref info);
        // Class body members and long object properties get a bare line break. Other ask members
        // get OnNewLine, which also writes the indent.
        if (info.GetSecondaryType().__n731c5122cc5a9406caf57605() == NodeKind3.ClassBody || (info.GetSecondaryType().__n731c5122cc5a9406caf57605() == NodeKind3.ObjectExpression && tokenIndex >= this.GetMaxArrayDepth()))
        {
            this.WriteNewLine();
        }
        else if (typeof(T) == typeof(ask))
        {
            this.OnNewLine();
        }
    }

    /// <summary>
    /// This will raise when we finish processing all tokens.
    /// </summary>
    public override void MarkEnd()
    {
        // A class that is still open gets a final line break before the base finishes.
        if (FlagHelper.fefw(this.GetState(), WriterState.ClassOpen))
        {
            this.WriteNewLine();
        }

        // Call base method.
        base.MarkEnd();
    }
}
