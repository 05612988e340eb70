/// <summary>
/// Turns a binary formula token stream into a tree of FormulaNode2 objects by reading it as postfix
/// code. ParseFormula walks the bytes token by token. Operand tokens become nodes that are pushed
/// onto an ArrayList stack. Operator, function and some attribute tokens pop their operands from
/// that stack and push one parent node in their place. Function tokens go through
/// ParseFixedFunction or ParseVariableFunction to CreateFunctionNode or CreateExternalFunctionNode,
/// and branching attribute tokens recurse into ParseFormula for each branch body. Array constants
/// are read by ReadArrayConstant from a data area after the tokens, while NeedsExternalLookup and
/// ResolveRelativeReferences carry per-parse flags between the caller and these methods.
/// </summary>
internal sealed class FormulaParser2 {
    [FieldFlag]
    private Aspose.Cells.WorksheetCollection worksheets;
    /// <summary>
    /// ParseFormula clears this flag at the start of every call, including the recursive calls it
    /// makes for branch bodies and array-formula redirects. It is set only by function index 255 in
    /// ParseVariableFunction, and only when FunctionDescriptor.bheg reports true for the referenced
    /// name. Once true, later names in the same call leave it true.
    /// </summary>
    internal bool NeedsExternalLookup;
    /// <summary>
    /// The caller sets this before parsing. When it is true and a cell is given, ParseFormula
    /// rewrites the row and column inside tokens 58, 90 and 122 relative to that cell instead of
    /// copying them unchanged.
    /// </summary>
    internal bool ResolveRelativeReferences;
    /// <summary>
    /// Keeps the collection that is handed to every node this parser creates, and that function
    /// index 255 uses to look up names and sheets.
    /// </summary>
    internal FormulaParser2(Aspose.Cells.WorksheetCollection worksheets) {
        this.worksheets = worksheets;
    }
    /// <summary>
    /// Returns the root node of the parsed formula, or null for an unknown token code, a redirect
    /// that finds no array formula, or an operator that finds too few operands. There are three
    /// input modes. When data is null, the bytes come from cell.cbkt(). When offset is -1, data
    /// itself is used. In both of these cases a 4-byte length prefix limits the token range. For
    /// any other offset, the tokens run from offset to the end of data.
    /// </summary>
    internal FormulaNode2 ParseFormula(Aspose.Cells.Cell cell, byte[] data, int offset) {
        FormulaNode2 node;
        int pos;
        System.Collections.ArrayList stack;
        byte[] bytes = data;
        pos = offset;
        // Reset here so the flag only reflects names met during this call.
        NeedsExternalLookup = false;
        FormulaNode2 operand;
        int end = 0;
        Aspose.Cells.Cell targetCell;
        int length;
        int extraPos = 0;
        // For a length-prefixed buffer, tokens occupy bytes 4 to 4+length. The array-constant data
        // area starts four bytes after that. For example, length 20 gives end 24 and extraPos 28.
        if (bytes == null) {
            bytes = cell.cbkt();
            length = System.BitConverter.ToInt32(bytes, 0);
            pos = 4;
            end = pos + length;
            extraPos = end + 4;
        } else if (pos == -1) {
            length = System.BitConverter.ToInt32(bytes, 0);
            pos = 4;
            end = pos + length;
            extraPos = end + 4;
        } else {
            // In whole-array mode, extraPos equals the array length, so nothing is left over for
            // an array-constant data area.
            int total = bytes.Length;
            length = total;
            end = total;
            extraPos = total;
        }
        // This is the operand stack shared with every helper called below. Helpers pop from its
        // top and push their results back onto it.
        stack = new System.Collections.ArrayList();
        node = null;
        // The loop stops at end. Most cases also return early once pos reaches the physical end of
        // bytes, which only happens when the token range runs to the end of the array, as it does
        // in whole-array mode.
        while (pos < end) {
            int tokenSize;
            byte[] columnBytes;
            // The first byte of each token selects its kind and length. Several groups list three
            // codes that differ by 32; the codes in each such group are handled identically.
            switch (bytes[pos]) {
            case 1:
                // A 4-byte row at pos+1 and a value decoded by BitWriter2.bvao at pos+5 locate
                // another cell. This token ends parsing straight away with one of two results.
                int row = System.BitConverter.ToInt32(bytes, pos + 1);
                int column = BitWriter2.bvao(bytes, pos + 5);
                targetCell = cell;
                // If the coordinates point at the current cell, it is used directly instead of
                // being looked up again.
                if (cell.Row == row && cell.Column == column) {
                    targetCell = cell;
                } else {
                    targetCell = cell.cbjv.Rows.chom.vyf(row, column);
                }
                // When the target cell holds an array formula, that formula's own length-prefixed
                // bytes are parsed in -1 mode and their tree is returned in place of this stream.
                if (targetCell != null && targetCell.cbkc() && targetCell.cbkd().IsArrayFormula()) {
                    return ParseFormula(cell, ((ArrayFormula)(object)targetCell.cbkd()).GetData(), -1);
                }
                // A target that is missing or is not an array formula yields no tree.
                return null;
            case 3:
                // One-byte binary operator. It takes the two top stack entries as children and
                // then pushes itself in their place, so the stack shrinks by one.
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301418063));
                node.alru(new byte[1]);
                node.alsa()[0] = 3;
                // This call needs at least two nodes on the stack; it does not check for them
                // itself.
                AttachBinaryOperands(node, stack);
                pos++;
                // Both branches push the node unless the stream has ended. The empty-stack check
                // changes nothing about the outcome.
                if (stack.Count == 0) {
                    // When this operator is the last token of the array, the operator node itself
                    // is the root and is returned without being pushed.
                    if (pos >= bytes.Length) {
                        return node;
                    }
                    stack.Add(node);
                } else {
                    stack.Add(node);
                }
                break;
            case 4:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301378435));
                node.alru(new byte[1]);
                node.alsa()[0] = 4;
                AttachBinaryOperands(node, stack);
                pos++;
                if (stack.Count == 0) {
                    if (pos >= bytes.Length) {
                        return node;
                    }
                    stack.Add(node);
                } else {
                    stack.Add(node);
                }
                break;
            case 5:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301358173));
                node.alru(new byte[1]);
                node.alsa()[0] = 5;
                AttachBinaryOperands(node, stack);
                pos++;
                if (stack.Count == 0) {
                    if (pos >= bytes.Length) {
                        return node;
                    }
                    stack.Add(node);
                } else {
                    stack.Add(node);
                }
                break;
            case 6:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301357307));
                node.alru(new byte[1]);
                node.alsa()[0] = 6;
                AttachBinaryOperands(node, stack);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 7:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301419994));
                node.alru(new byte[1]);
                node.alsa()[0] = 7;
                AttachBinaryOperands(node, stack);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 8:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301358165));
                node.alru(new byte[1]);
                node.alsa()[0] = 8;
                AttachBinaryOperands(node, stack);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 9:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301382652));
                node.alru(new byte[1]);
                node.alsa()[0] = 9;
                // Same shape as the other binary operators. AttachBinaryOperands sets the operator
                // kind again as well.
                node.alru(TokenKind.Operator);
                AttachBinaryOperands(node, stack);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 10:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301450335));
                node.alru(new byte[1]);
                node.alsa()[0] = 10;
                AttachBinaryOperands(node, stack);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 11:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301352423));
                node.alru(new byte[1]);
                node.alsa()[0] = 11;
                AttachBinaryOperands(node, stack);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 12:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301450344));
                node.alru(new byte[1]);
                node.alsa()[0] = 12;
                AttachBinaryOperands(node, stack);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 13:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301382549));
                node.alru(new byte[1]);
                node.alsa()[0] = 13;
                AttachBinaryOperands(node, stack);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 14:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301452268));
                node.alru(new byte[1]);
                node.alsa()[0] = 14;
                AttachBinaryOperands(node, stack);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 15:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301352415));
                node.alru(new byte[1]);
                node.alsa()[0] = 15;
                AttachBinaryOperands(node, stack);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 16:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301353964));
                node.alru(new byte[1]);
                node.alsa()[0] = 16;
                AttachBinaryOperands(node, stack);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 17:
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301351153));
                node.alru(new byte[1]);
                node.alsa()[0] = 17;
                AttachBinaryOperands(node, stack);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 18:
                // A one-byte token that creates no node and leaves the stack untouched. If it is
                // the final token, the last node built before it is returned.
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                break;
            case 19:
                // Unary tokens 19, 20 and 21 need one operand. With an empty stack the whole parse
                // returns null.
                if (stack.Count < 1) {
                    return null;
                }
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301378435));
                node.alru(new byte[1]);
                node.alsa()[0] = 19;
                node.alru(TokenKind.Operator);
                // The top entry becomes the only child. The new node replaces it in the same slot,
                // so the stack depth stays the same.
                operand = (FormulaNode2)stack[stack.Count - 1];
                operand.alrw(node);
                node.alru(new System.Collections.ArrayList());
                node.alry().Add(operand);
                stack[stack.Count - 1] = node;
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                break;
            case 20:
                if (stack.Count < 1) {
                    return null;
                }
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301423968));
                node.alru(new byte[1]);
                node.alsa()[0] = 20;
                node.alru(TokenKind.Operator);
                operand = (FormulaNode2)stack[stack.Count - 1];
                operand.alrw(node);
                node.alru(new System.Collections.ArrayList());
                node.alry().Add(operand);
                stack[stack.Count - 1] = node;
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                break;
            case 21:
                if (stack.Count < 1) {
                    return null;
                }
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301452728));
                node.alru(new byte[1]);
                node.alsa()[0] = 21;
                node.alru(TokenKind.Operator);
                operand = (FormulaNode2)stack[stack.Count - 1];
                operand.alrw(node);
                node.alru(new System.Collections.ArrayList());
                node.alry().Add(operand);
                stack[stack.Count - 1] = node;
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                break;
            case 22:
                // A one-byte placeholder operand with the MissingArgument kind and no children. It
                // is pushed like any other operand.
                node = new FormulaNode2(worksheets);
                node.alru(new byte[1]);
                node.alsa()[0] = 22;
                node.alru(TokenKind.MissingArgument);
                pos++;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 23:
                node = new FormulaNode2(worksheets);
                // The token length is a 3-byte header plus two bytes per unit counted by the
                // ushort at pos+1. For example, a count of 5 gives 5*2+3 = 13 bytes copied.
                tokenSize = System.BitConverter.ToUInt16(bytes, pos + 1) * 2 + 3;
                node.alru(new byte[tokenSize]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, tokenSize);
                pos += tokenSize;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 24:
                // The subtype byte at pos+1 decides the length. Subtype 25 is a 14-byte token and
                // subtype 29 is a 6-byte token. Both are kept as operand nodes.
                if (bytes[pos + 1] == 25) {
                    node = new FormulaNode2(worksheets);
                    node.alru(new byte[14]);
                    System.Array.Copy(bytes, pos, node.alsa(), 0, 14);
                    if (pos >= bytes.Length) {
                        return node;
                    }
                    stack.Add(node);
                    pos += 14;
                } else if (bytes[pos + 1] == 29) {
                    node = new FormulaNode2(worksheets);
                    node.alru(new byte[6]);
                    System.Array.Copy(bytes, pos, node.alsa(), 0, 6);
                    if (pos >= bytes.Length) {
                        return node;
                    }
                    stack.Add(node);
                    pos += 6;
                } else {
                    // Any other subtype skips only the code byte and produces no node.
                    pos++;
                }
                break;
            case 25:
                // Attribute subtypes 0 to 2 are stepped over as 4-byte tokens without calling
                // ParseAttributeToken.
                if (bytes[pos + 1] <= 2) {
                    pos += 4;
                } else {
                    // ParseAttributeToken moves pos itself through the ref parameter. It may also
                    // pop the top of the stack and make that entry a child of the returned node.
                    node = ParseAttributeToken(bytes, ref pos, stack, cell);
                    if (node == null) {
                        // A null result means an attribute with no node of its own, so nothing is
                        // pushed.
                        if (pos >= bytes.Length) {
                            return node;
                        }
                    } else {
                        if (pos >= bytes.Length) {
                            // The marker text that attribute subtype 64 sets stands for no value
                            // of its own. At the end of the stream the current stack top is
                            // returned instead of the marker.
                            if (node.alrv() == StringTable.xjd(-301352415)) {
                                return (FormulaNode2)stack[stack.Count - 1];
                            }
                            return node;
                        }
                        // Marker nodes are never pushed, so they do not count as operands for
                        // later tokens.
                        if (!(node.alrv() == StringTable.xjd(-301352415))) {
                            stack.Add(node);
                        }
                    }
                }
                break;
            case 28:
                // Tokens 28 and 29 are copied as 2-byte operands.
                node = new FormulaNode2(worksheets);
                node.alru(new byte[2]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 2);
                pos += 2;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 29:
                node = new FormulaNode2(worksheets);
                node.alru(new byte[2]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 2);
                pos += 2;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 30:
                // 3-byte operand token.
                node = new FormulaNode2(worksheets);
                node.alru(new byte[3]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 3);
                pos += 3;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 31:
                // 9-byte operand token.
                node = new FormulaNode2(worksheets);
                node.alru(new byte[9]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 9);
                pos += 9;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 32:
            case 64:
            case 96:
                // Array-constant token. All three variants are stored as a single byte 96, so the
                // original variant code is not kept in the node.
                node = new FormulaNode2(worksheets);
                node.alrw(StringTable.xjd(-301464405));
                node.alru(new byte[1]);
                node.alsa()[0] = 96;
                // The values come from the data area, not from the token. extraPos advances past
                // them, so several array tokens in one formula read consecutive blocks of that
                // area in the order the tokens appear.
                ReadArrayConstant(node, bytes, pos, ref extraPos);
                // The token occupies 15 bytes of the stream even though only one byte is kept.
                pos += 15;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 33:
            case 65:
            case 97:
                // ParseFixedFunction has already popped the arguments and pushed the function
                // node, so this case does not push it again.
                node = ParseFixedFunction(bytes, pos, stack, cell);
                // The node's bytes are replaced by the 3-byte token, and the first byte is
                // normalized to 33 for all three variants.
                node.alru(new byte[3]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 3);
                node.alsa()[0] = 33;
                pos += 3;
                if (pos >= bytes.Length) {
                    return node;
                }
                break;
            case 34:
            case 66:
            case 98:
                // Null comes back when the stack holds fewer entries than the argument count
                // stored in the token. The whole parse then fails.
                node = ParseVariableFunction(bytes, pos, stack, cell);
                if (node == null) {
                    return null;
                }
                // As with fixed functions, the node is already on the stack. Its 4 stored bytes
                // are normalized so they start with 33+1 = 34.
                node.alru(new byte[4]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 4);
                node.alsa()[0] = 34;
                pos += 4;
                if (pos >= bytes.Length) {
                    return node;
                }
                break;
            case 35:
            case 67:
            case 99:
                // 5-byte operand. Function index 255 in ParseVariableFunction treats a first
                // argument with this code as a name index.
                node = new FormulaNode2(worksheets);
                node.alru(new byte[5]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 5);
                pos += 5;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 36:
            case 44:
            case 68:
            case 76:
            case 100:
            case 108:
                // 7-byte operand tokens, in six variants.
                node = new FormulaNode2(worksheets);
                node.alru(new byte[7]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 7);
                pos += 7;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 37:
            case 45:
            case 69:
            case 77:
            case 101:
            case 109:
                // 13-byte operand tokens, in six variants.
                node = new FormulaNode2(worksheets);
                node.alru(new byte[13]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 13);
                pos += 13;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 38:
            case 70:
            case 102:
                // Tokens 38 to 40 and their variants are skipped over 7 bytes and produce no node,
                // so the stack is unchanged.
                pos += 7;
                break;
            case 39:
            case 71:
            case 103:
                pos += 7;
                break;
            case 40:
            case 72:
            case 104:
                pos += 7;
                break;
            case 41:
            case 73:
            case 105:
                // 3-byte tokens that are skipped without creating a node.
                pos += 3;
                break;
            case 57:
            case 89:
            case 121:
                // 7-byte operand token.
                node = new FormulaNode2(worksheets);
                node.alru(new byte[7]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 7);
                pos += 7;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 42:
            case 74:
            case 106:
                node = new FormulaNode2(worksheets);
                node.alru(new byte[7]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 7);
                pos += 7;
                // These are pushed with no end-of-array check. If this is the last token, the loop
                // condition ends parsing and the node is returned at the bottom.
                stack.Add(node);
                break;
            case 43:
            case 75:
            case 107:
                node = new FormulaNode2(worksheets);
                node.alru(new byte[13]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 13);
                pos += 13;
                stack.Add(node);
                break;
            case 58:
            case 90:
            case 122:
                // 9-byte operand whose position fields can be made relative to the current cell.
                node = new FormulaNode2(worksheets);
                node.alru(new byte[9]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 9);
                if (ResolveRelativeReferences && cell != null) {
                    // A 4-byte row at offset 3 and a column at offset 7 are recomputed from the
                    // token values, the cell's row and column, and the flag byte at offset 8.
                    int newRow = BitWriter2.bvao(node.alsa(), 3, cell.Row, node.alsa()[8]);
                    int newColumn = BitWriter2.bvap(node.alsa(), 7, cell.Column, node.alsa()[8]);
                    System.Array.Copy(System.BitConverter.GetBytes(newRow), 0, node.alsa(), 3, 4);
                    columnBytes = System.BitConverter.GetBytes(newColumn);
                    // Only the low six bits of the new column's high byte are kept; the top two
                    // bits come from the flag byte. For example, a high byte of 0x05 and a flag of
                    // 0xC0 give 0xC5.
                    columnBytes[1] = (byte)(columnBytes[1] & 63 | node.alsa()[8] & 192);
                    System.Array.Copy(columnBytes, 0, node.alsa(), 7, 2);
                }
                pos += 9;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 59:
            case 91:
            case 123:
                // 15-byte operand token.
                node = new FormulaNode2(worksheets);
                node.alru(new byte[15]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 15);
                pos += 15;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 60:
            case 92:
            case 124:
                // 9-byte operand token copied without adjustment.
                node = new FormulaNode2(worksheets);
                node.alru(new byte[9]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 9);
                pos += 9;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            case 61:
            case 93:
            case 125:
                // 15-byte operand token.
                node = new FormulaNode2(worksheets);
                node.alru(new byte[15]);
                System.Array.Copy(bytes, pos, node.alsa(), 0, 15);
                pos += 15;
                if (pos >= bytes.Length) {
                    return node;
                }
                stack.Add(node);
                break;
            default:
                // Any code not listed makes the whole formula unparsable, and null is returned.
                return null;
            }
        }
        // Reached when the loop hits end. The result is the last node built, or null when no token
        // built one, for example with a length prefix of zero.
        return node;
    }
    /// <summary>
    /// Handles attribute tokens whose subtype byte sits at pos+1. pos is moved past the token
    /// through the ref parameter. A null result tells ParseFormula that there is nothing to push.
    /// Subtypes 4 and 16 consume the top stack entry and return a function node built around it.
    /// </summary>
    private FormulaNode2 ParseAttributeToken(byte[] data, ref int pos, System.Collections.ArrayList stack, Aspose.Cells.Cell cell) {
        FormulaNode2 node = new FormulaNode2(worksheets);
        byte attrType = data[pos + 1];
        FormulaNode2 operand;
        System.Collections.ArrayList children;
        switch (attrType) {
        // Subtypes 1 and 8 and unknown subtypes are plain 4-byte tokens with no node.
        case 1:
            pos = pos + 4;
            return null;
        case 2:
            if (stack == null || stack.Count == 0) {
                return null;
            }
            pos = pos + 4;
            return null;
        // Subtype 4 is a branching construct. The top stack entry becomes the first child, and
        // every branch body that follows in the stream becomes a further child.
        case 4:
            // The stack must not be empty here; unlike subtype 16, there is no guard.
            operand = (FormulaNode2)stack[stack.Count - 1];
            operand.alrw(node);
            children = new System.Collections.ArrayList();
            children.Add(operand);
            node.alru(children);
            stack.RemoveAt(stack.Count - 1);
            node.alru(TokenKind.Function);
            node.alrw(StringTable.xjd(-301449656));
            // A ushort count at pos+2 is followed by count+1 ushort offsets. Each offset is
            // measured from pos+4.
            int count = System.BitConverter.ToUInt16(data, pos + 2);
            int[] offsets = new int[count + 1];
            int index, offsetPos;
            for (index = 0; index <= count; index++) {
                offsetPos = pos + 4 + 2 * index;
                offsets[index] = System.BitConverter.ToUInt16(data, offsetPos);
            }
            int k, start, length;
            byte[] part;
            FormulaNode2 child;
            // count branches are parsed here, using count+1 offsets.
            for (k = 0; k < count; k++) {
                start = offsets[k];
                // Each span runs to the next offset and loses its last four bytes. For example,
                // offsets 6, 20 and 34 give two branches of 10 bytes each, starting at pos+10 and
                // pos+24.
                length = offsets[k + 1] - start - 4;
                part = new byte[length];
                System.Array.Copy(data, pos + 4 + start, part, 0, length);
                // Each branch is parsed separately in whole-array mode and becomes one child, in
                // offset order. A branch that fails to parse gives a null child, which the next
                // line then uses.
                child = ParseFormula(cell, part, 0);
                node.alry().Add(child);
                child.alrw(node);
            }
            // pos skips the whole construct. With a last offset of 34 it moves forward by 42
            // bytes, past all branch bodies.
            int lastOffset = System.BitConverter.ToUInt16(data, pos + 4 + 2 * count);
            pos = pos + (lastOffset + 8);
            return node;
        case 8:
            pos = pos + 4;
            return null;
        // Subtype 16 wraps the top stack entry as the single child of a function node. It returns
        // null without consuming the token when the stack is empty.
        case 16:
            if (stack == null || stack.Count == 0) {
                return null;
            }
            operand = (FormulaNode2)stack[stack.Count - 1];
            operand.alrw(node);
            children = new System.Collections.ArrayList();
            children.Add(operand);
            node.alru(children);
            stack.RemoveAt(stack.Count - 1);
            node.alru(TokenKind.Function);
            node.alrw(StringTable.xjd(-301464414));
            pos = pos + 4;
            return node;
        // Subtype 64 returns a childless node carrying the marker text that ParseFormula checks,
        // so the node is never pushed.
        case 64:
            node.alrw(StringTable.xjd(-301352415));
            pos = pos + 4;
            return node;
        default:
            pos = pos + 4;
            return null;
        }
    }
    /// <summary>
    /// Builds a function node for an external name whose reference token sits just below its
    /// arguments on the stack. Only the top argCount-1 entries become children, in stack order. The
    /// pop loop then removes argCount entries, which takes the arguments and the name token
    /// together. For example, with [x, nameToken, a, b] and argCount 3, the children are [a, b] and
    /// the stack becomes [x, node].
    /// </summary>
    private FormulaNode2 CreateExternalFunctionNode(string name, int argCount, System.Collections.ArrayList stack, Aspose.Cells.Cell cell) {
        FormulaNode2 node = new FormulaNode2(worksheets);
        node.alru(TokenKind.Function);
        node.alrw(name);
        int k, j;
        System.Collections.ArrayList children = new System.Collections.ArrayList();
        // k counts down, so children are read from the deepest argument to the top and keep their
        // left-to-right order.
        for (k = argCount - 1; k > 0; k--) {
            FormulaNode2 arg = (FormulaNode2)stack[stack.Count - k];
            arg.alrw(node);
            children.Add(arg);
        }
        node.alru(children);
        for (j = 0; j < argCount; j++) {
            stack.RemoveAt(stack.Count - 1);
        }
        // The new node is pushed here, and the callers return it without pushing again.
        stack.Add(node);
        return node;
    }
    /// <summary>
    /// Builds a function node from the top argCount stack entries and pushes it in their place. For
    /// example, with [a, b, c] and argCount 2, the children are [b, c] and the stack becomes [a,
    /// node]. With argCount 0 it simply pushes a childless node. The stack must hold at least
    /// argCount entries.
    /// </summary>
    private FormulaNode2 CreateFunctionNode(string name, int argCount, System.Collections.ArrayList stack, Aspose.Cells.Cell cell) {
        FormulaNode2 node = new FormulaNode2(worksheets);
        node.alru(TokenKind.Function);
        node.alrw(name);
        int k, j;
        System.Collections.ArrayList children = new System.Collections.ArrayList();
        // Indexing from Count-argCount upward keeps the argument order the stream pushed them in,
        // with the first argument first.
        for (k = argCount; k > 0; k--) {
            FormulaNode2 arg = (FormulaNode2)stack[stack.Count - k];
            arg.alrw(node);
            children.Add(arg);
        }
        node.alru(children);
        // The pops happen only after all children are collected, because the indexes above depend
        // on Count staying fixed.
        for (j = 0; j < argCount; j++) {
            stack.RemoveAt(stack.Count - 1);
        }
        stack.Add(node);
        return node;
    }
    /// <summary>
    /// Handles fixed-arity function tokens. A ushort index at pos+1 selects a name and an argument
    /// count, and the result is built with CreateFunctionNode, which pops the arguments and pushes
    /// the node. pos is not changed here; ParseFormula advances it.
    /// </summary>
    private FormulaNode2 ParseFixedFunction(byte[] data, int pos, System.Collections.ArrayList stack, Aspose.Cells.Cell cell) {
        ushort functionIndex = System.BitConverter.ToUInt16(data, pos + 1);
        // The listed indexes carry their own names and argument counts. Any other index falls
        // through to the descriptor lookup.
        switch (functionIndex) {
        case 2:
            return CreateFunctionNode(StringTable.xjd(-301464424), 1, stack, cell);
        case 3:
            return CreateFunctionNode(StringTable.xjd(-301464427), 1, stack, cell);
        case 10:
            return CreateFunctionNode(StringTable.xjd(-301464441), 0, stack, cell);
        case 15:
            return CreateFunctionNode(StringTable.xjd(-301464322), 1, stack, cell);
        case 16:
            return CreateFunctionNode(StringTable.xjd(-301464332), 1, stack, cell);
        case 17:
            return CreateFunctionNode(StringTable.xjd(-301464350), 1, stack, cell);
        case 18:
            return CreateFunctionNode(StringTable.xjd(-301464360), 1, stack, cell);
        case 19:
            return CreateFunctionNode(StringTable.xjd(-301464363), 0, stack, cell);
        case 20:
            return CreateFunctionNode(StringTable.xjd(-301464372), 1, stack, cell);
        case 21:
            return CreateFunctionNode(StringTable.xjd(-301464519), 1, stack, cell);
        case 22:
            return CreateFunctionNode(StringTable.xjd(-301464521), 1, stack, cell);
        case 23:
            return CreateFunctionNode(StringTable.xjd(-301464530), 1, stack, cell);
        case 24:
            return CreateFunctionNode(StringTable.xjd(-301464550), 1, stack, cell);
        case 25:
            return CreateFunctionNode(StringTable.xjd(-301464560), 1, stack, cell);
        case 26:
            return CreateFunctionNode(StringTable.xjd(-301464562), 1, stack, cell);
        case 27:
            return CreateFunctionNode(StringTable.xjd(-301464453), 2, stack, cell);
        case 30:
            return CreateFunctionNode(StringTable.xjd(-301464457), 2, stack, cell);
        case 31:
            return CreateFunctionNode(StringTable.xjd(-301464468), 3, stack, cell);
        case 32:
            return CreateFunctionNode(StringTable.xjd(-301464486), 1, stack, cell);
        case 33:
            return CreateFunctionNode(StringTable.xjd(-301464496), 1, stack, cell);
        case 38:
            return CreateFunctionNode(StringTable.xjd(-301464500), 1, stack, cell);
        case 39:
            return CreateFunctionNode(StringTable.xjd(-301464134), 2, stack, cell);
        case 48:
            return CreateFunctionNode(StringTable.xjd(-301464144), 2, stack, cell);
        case 65:
            return CreateFunctionNode(StringTable.xjd(-301464147), 3, stack, cell);
        case 63:
            return CreateFunctionNode(StringTable.xjd(-301464166), 0, stack, cell);
        case 66:
            return CreateFunctionNode(StringTable.xjd(-301464169), 3, stack, cell);
        case 67:
            return CreateFunctionNode(StringTable.xjd(-301464180), 1, stack, cell);
        case 68:
            return CreateFunctionNode(StringTable.xjd(-301464070), 1, stack, cell);
        case 69:
            return CreateFunctionNode(StringTable.xjd(-301464074), 1, stack, cell);
        case 71:
            return CreateFunctionNode(StringTable.xjd(-301464093), 1, stack, cell);
        case 72:
            return CreateFunctionNode(StringTable.xjd(-301464104), 1, stack, cell);
        case 73:
            return CreateFunctionNode(StringTable.xjd(-301464117), 1, stack, cell);
        case 74:
            return CreateFunctionNode(StringTable.xjd(-301464122), 0, stack, cell);
        case 76:
            return CreateFunctionNode(StringTable.xjd(-301464260), 1, stack, cell);
        case 77:
            return CreateFunctionNode(StringTable.xjd(-301464279), 1, stack, cell);
        case 83:
            return CreateFunctionNode(StringTable.xjd(-301464293), 1, stack, cell);
        case 86:
            return CreateFunctionNode(StringTable.xjd(-301453292), 1, stack, cell);
        case 97:
            return CreateFunctionNode(StringTable.xjd(-301464309), 2, stack, cell);
        case 98:
            return CreateFunctionNode(StringTable.xjd(-301464313), 1, stack, cell);
        case 99:
            return CreateFunctionNode(StringTable.xjd(-301464196), 1, stack, cell);
        case 105:
            return CreateFunctionNode(StringTable.xjd(-301464215), 1, stack, cell);
        case 111:
            return CreateFunctionNode(StringTable.xjd(-301464219), 1, stack, cell);
        case 113:
            return CreateFunctionNode(StringTable.xjd(-301464238), 1, stack, cell);
        case 117:
            return CreateFunctionNode(StringTable.xjd(-301464242), 2, stack, cell);
        case 118:
            return CreateFunctionNode(StringTable.xjd(-301458758), 1, stack, cell);
        case 119:
            return CreateFunctionNode(StringTable.xjd(-301458761), 4, stack, cell);
        case 126:
            return CreateFunctionNode(StringTable.xjd(-301458783), 1, stack, cell);
        case 127:
            return CreateFunctionNode(StringTable.xjd(-301458787), 1, stack, cell);
        case 128:
            return CreateFunctionNode(StringTable.xjd(-301458808), 1, stack, cell);
        case 129:
            return CreateFunctionNode(StringTable.xjd(-301458695), 1, stack, cell);
        case 140:
            return CreateFunctionNode(StringTable.xjd(-301458709), 1, stack, cell);
        case 141:
            return CreateFunctionNode(StringTable.xjd(-301458725), 1, stack, cell);
        case 142:
            return CreateFunctionNode(StringTable.xjd(-301458741), 3, stack, cell);
        case 143:
            return CreateFunctionNode(StringTable.xjd(-301458751), 4, stack, cell);
        case 212:
            return CreateFunctionNode(StringTable.xjd(-301458897), 2, stack, cell);
        case 213:
            return CreateFunctionNode(StringTable.xjd(-301458919), 2, stack, cell);
        case 221:
            return CreateFunctionNode(StringTable.xjd(-301458935), 0, stack, cell);
        case 229:
            return CreateFunctionNode(StringTable.xjd(-301458939), 1, stack, cell);
        case 230:
            return CreateFunctionNode(StringTable.xjd(-301458830), 1, stack, cell);
        case 231:
            return CreateFunctionNode(StringTable.xjd(-301458833), 1, stack, cell);
        case 232:
            return CreateFunctionNode(StringTable.xjd(-301458844), 1, stack, cell);
        case 233:
            return CreateFunctionNode(StringTable.xjd(-301458864), 1, stack, cell);
        case 234:
            return CreateFunctionNode(StringTable.xjd(-301458868), 1, stack, cell);
        case 252:
            return CreateFunctionNode(StringTable.xjd(-301458504), 2, stack, cell);
        case 273:
            return CreateFunctionNode(StringTable.xjd(-301458520), 4, stack, cell);
        case 288:
            return CreateFunctionNode(StringTable.xjd(-301458536), 2, stack, cell);
        case 274:
            return CreateFunctionNode(StringTable.xjd(-301458550), 2, stack, cell);
        case 275:
            return CreateFunctionNode(StringTable.xjd(-301458556), 2, stack, cell);
        case 279:
            return CreateFunctionNode(StringTable.xjd(-301458441), 1, stack, cell);
        case 280:
            return CreateFunctionNode(StringTable.xjd(-301458452), 3, stack, cell);
        case 281:
            return CreateFunctionNode(StringTable.xjd(-301458468), 3, stack, cell);
        case 282:
            return CreateFunctionNode(StringTable.xjd(-301458488), 3, stack, cell);
        case 285:
            return CreateFunctionNode(StringTable.xjd(-301458491), 2, stack, cell);
        case 286:
            return CreateFunctionNode(StringTable.xjd(-301458639), 4, stack, cell);
        case 287:
            return CreateFunctionNode(StringTable.xjd(-301458655), 3, stack, cell);
        case 293:
            return CreateFunctionNode(StringTable.xjd(-301458670), 4, stack, cell);
        case 294:
            return CreateFunctionNode(StringTable.xjd(-301458685), 1, stack, cell);
        case 295:
            return CreateFunctionNode(StringTable.xjd(-301458573), 3, stack, cell);
        case 296:
            return CreateFunctionNode(StringTable.xjd(-301458579), 1, stack, cell);
        case 300:
            return CreateFunctionNode(StringTable.xjd(-301458594), 3, stack, cell);
        case 301:
            return CreateFunctionNode(StringTable.xjd(-301458616), 3, stack, cell);
        case 307:
            return CreateFunctionNode(StringTable.xjd(-301458620), 2, stack, cell);
        case 309:
            return CreateFunctionNode(StringTable.xjd(-301459273), 3, stack, cell);
        case 312:
            return CreateFunctionNode(StringTable.xjd(-301459296), 2, stack, cell);
        case 313:
            return CreateFunctionNode(StringTable.xjd(-301459310), 2, stack, cell);
        case 325:
            return CreateFunctionNode(StringTable.xjd(-301459320), 2, stack, cell);
        case 326:
            return CreateFunctionNode(StringTable.xjd(-301459324), 2, stack, cell);
        case 328:
            return CreateFunctionNode(StringTable.xjd(-301459216), 2, stack, cell);
        case 332:
            return CreateFunctionNode(StringTable.xjd(-301459225), 2, stack, cell);
        case 337:
            return CreateFunctionNode(StringTable.xjd(-301459236), 2, stack, cell);
        case 342:
            return CreateFunctionNode(StringTable.xjd(-301459256), 1, stack, cell);
        case 343:
            return CreateFunctionNode(StringTable.xjd(-301459398), 1, stack, cell);
        case 346:
            return CreateFunctionNode(StringTable.xjd(-301459404), 2, stack, cell);
        case 347:
            return CreateFunctionNode(StringTable.xjd(-301459418), 1, stack, cell);
        case 351:
            return CreateFunctionNode(StringTable.xjd(-301463734), 3, stack, cell);
        default:
            // Unlisted indexes take both the name (bhdl) and the argument count (bhdn) from the
            // FunctionDescriptor entry for that index.
            FunctionDescriptor descriptor = FunctionDescriptor.bheg(functionIndex);
            if (descriptor != null) {
                return CreateFunctionNode(descriptor.bhdl, (int)descriptor.bhdn, stack, cell);
            }
            // An index without a descriptor stops parsing with a formula exception whose message
            // ends in the index number.
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.Formula, StringTable.xjd(-301459435) + functionIndex.ToString());
        }
    }
    /// <summary>
    /// Handles variable-arity function tokens. The argument count is the byte at pos+1 and the
    /// function index is the ushort at pos+2. The count comes from the token for every index,
    /// including those resolved through descriptors. Most indexes map to a name and go to
    /// CreateFunctionNode; index 255 resolves a user or external name from its first argument.
    /// </summary>
    private FormulaNode2 ParseVariableFunction(byte[] data, int pos, System.Collections.ArrayList stack, Aspose.Cells.Cell cell) {
        byte argCount = data[pos + 1];
        // A count of zero needs no operands, so only a nonzero count is checked against the stack
        // depth. Too few entries returns null.
        if (argCount != 0) {
            if (stack == null || stack.Count < argCount) {
                return null;
            }
        }
        ushort functionIndex = System.BitConverter.ToUInt16(data, pos + 2);
        byte[] tokenBytes;
        int index;
        SheetList sheets;
        FormulaNode2 rowNode, columnNode;
        Aspose.Cells.Name name;
        FunctionDescriptor descriptor;
        switch (functionIndex) {
        case 1:
            return CreateFunctionNode(StringTable.xjd(-301449647), argCount, stack, cell);
        case 5:
            return CreateFunctionNode(StringTable.xjd(-301459372), argCount, stack, cell);
        case 6:
            return CreateFunctionNode(StringTable.xjd(-301459386), argCount, stack, cell);
        case 7:
            return CreateFunctionNode(StringTable.xjd(-301459012), argCount, stack, cell);
        case 8:
            // Index 8 also records the current cell's row on the node, when a cell is given.
            rowNode = CreateFunctionNode(StringTable.xjd(-301453073), argCount, stack, cell);
            if (cell != null) {
                rowNode.alru(cell.Row);
            }
            return rowNode;
        case 9:
            // Index 9 records the current cell's column in the same way.
            columnNode = CreateFunctionNode(StringTable.xjd(-301459030), argCount, stack, cell);
            if (cell != null) {
                columnNode.alru(cell.Column);
            }
            return columnNode;
        case 11:
            return CreateFunctionNode(StringTable.xjd(-301459035), argCount, stack, cell);
        case 12:
            return CreateFunctionNode(StringTable.xjd(-301459053), argCount, stack, cell);
        case 14:
            return CreateFunctionNode(StringTable.xjd(-301459057), argCount, stack, cell);
        case 28:
            return CreateFunctionNode(StringTable.xjd(-301458949), argCount, stack, cell);
        case 29:
            return CreateFunctionNode(StringTable.xjd(-301449627), argCount, stack, cell);
        case 0:
            return CreateFunctionNode(StringTable.xjd(-301458954), argCount, stack, cell);
        case 169:
            return CreateFunctionNode(StringTable.xjd(-301458974), argCount, stack, cell);
        case 4:
            return CreateFunctionNode(StringTable.xjd(-301464414), argCount, stack, cell);
        case 36:
            return CreateFunctionNode(StringTable.xjd(-301458979), argCount, stack, cell);
        case 37:
            return CreateFunctionNode(StringTable.xjd(-301458997), argCount, stack, cell);
        case 49:
            return CreateFunctionNode(StringTable.xjd(-301459006), argCount, stack, cell);
        case 50:
            return CreateFunctionNode(StringTable.xjd(-301459139), argCount, stack, cell);
        case 51:
            return CreateFunctionNode(StringTable.xjd(-301459159), argCount, stack, cell);
        case 52:
            return CreateFunctionNode(StringTable.xjd(-301459164), argCount, stack, cell);
        case 56:
            return CreateFunctionNode(StringTable.xjd(-301459177), argCount, stack, cell);
        case 57:
            return CreateFunctionNode(StringTable.xjd(-301459186), argCount, stack, cell);
        case 58:
            return CreateFunctionNode(StringTable.xjd(-301459195), argCount, stack, cell);
        case 59:
            return CreateFunctionNode(StringTable.xjd(-301459086), argCount, stack, cell);
        case 60:
            return CreateFunctionNode(StringTable.xjd(-301459096), argCount, stack, cell);
        case 62:
            return CreateFunctionNode(StringTable.xjd(-301459099), argCount, stack, cell);
        case 64:
            return CreateFunctionNode(StringTable.xjd(-301459117), argCount, stack, cell);
        case 70:
            return CreateFunctionNode(StringTable.xjd(-301459121), argCount, stack, cell);
        case 78:
            return CreateFunctionNode(StringTable.xjd(-301457735), argCount, stack, cell);
        case 82:
            return CreateFunctionNode(StringTable.xjd(-301457740), argCount, stack, cell);
        case 100:
            return CreateFunctionNode(StringTable.xjd(-301449656), argCount, stack, cell);
        case 101:
            return CreateFunctionNode(StringTable.xjd(-301457753), argCount, stack, cell);
        case 102:
            return CreateFunctionNode(StringTable.xjd(-301457775), argCount, stack, cell);
        case 115:
            return CreateFunctionNode(StringTable.xjd(-301457789), argCount, stack, cell);
        case 116:
            return CreateFunctionNode(StringTable.xjd(-301457672), argCount, stack, cell);
        case 120:
            return CreateFunctionNode(StringTable.xjd(-301457676), argCount, stack, cell);
        case 124:
            return CreateFunctionNode(StringTable.xjd(-301457701), argCount, stack, cell);
        case 125:
            return CreateFunctionNode(StringTable.xjd(-301457712), argCount, stack, cell);
        case 144:
            return CreateFunctionNode(StringTable.xjd(-301457715), argCount, stack, cell);
        case 148:
            return CreateFunctionNode(StringTable.xjd(-301457861), argCount, stack, cell);
        case 167:
            return CreateFunctionNode(StringTable.xjd(-301457868), argCount, stack, cell);
        case 168:
            return CreateFunctionNode(StringTable.xjd(-301457887), argCount, stack, cell);
        case 183:
            return CreateFunctionNode(StringTable.xjd(-301406662), argCount, stack, cell);
        case 193:
            return CreateFunctionNode(StringTable.xjd(-301457890), argCount, stack, cell);
        case 197:
            return CreateFunctionNode(StringTable.xjd(-301457911), argCount, stack, cell);
        // Indexes 13 and 204 produce the same name.
        case 13:
        case 204:
            return CreateFunctionNode(StringTable.xjd(-301457915), argCount, stack, cell);
        case 216:
            return CreateFunctionNode(StringTable.xjd(-301457808), argCount, stack, cell);
        case 219:
            return CreateFunctionNode(StringTable.xjd(-301453083), argCount, stack, cell);
        case 220:
            return CreateFunctionNode(StringTable.xjd(-301457811), argCount, stack, cell);
        case 227:
            return CreateFunctionNode(StringTable.xjd(-301457825), argCount, stack, cell);
        case 228:
            return CreateFunctionNode(StringTable.xjd(-301457846), argCount, stack, cell);
        // Index 255: the deepest of the argCount entries is the token naming the function, and the
        // rest are its real arguments.
        case 255:
            tokenBytes = ((FormulaNode2)stack[stack.Count - argCount]).alsa();
            // With code 35, 67 or 99, bytes 1-2 of the token hold a 1-based index into
            // worksheets.cjcq.
            if (tokenBytes[0] == 35 || tokenBytes[0] == 67 || tokenBytes[0] == 99) {
                // The name token is dropped before the node is built, so only the remaining
                // argCount-1 entries are taken as arguments.
                stack.RemoveAt(stack.Count - argCount);
                index = System.BitConverter.ToUInt16(tokenBytes, 1) - 1;
                name = worksheets.cjcq[index];
                // Lookup by name text can only raise the flag. A false result never clears an
                // earlier true.
                if (!NeedsExternalLookup) {
                    NeedsExternalLookup = FunctionDescriptor.bheg(name.Text);
                }
                return CreateFunctionNode(name.Text, argCount - 1, stack, cell);
            }
            // Any other token code is read as a sheet reference in bytes 1-2 and a 1-based record
            // index in bytes 3-4.
            ushort externSheet = System.BitConverter.ToUInt16(tokenBytes, 1);
            index = System.BitConverter.ToUInt16(tokenBytes, 3);
            // The sheet reference is mapped through worksheets.cjev().amyn to a position in the
            // list from worksheets.cjez().
            int sheetIndex = worksheets.cjev().amyn(externSheet);
            sheets = worksheets.cjez();
            if (sheets != null && sheets.Count != 0) {
                // The record at index-1 in that sheet's list is expected to be a
                // CellFormulaRecord. Its upper-cased text becomes the function name.
                CellFormulaRecord record = (CellFormulaRecord)sheets[sheetIndex].awky()[index - 1];
                // The full argCount is passed so that CreateExternalFunctionNode pops the name
                // token together with the arguments.
                return CreateExternalFunctionNode(record.GetText().ToUpper(), argCount, stack, cell);
            }
            // Without any sheets the name cannot be resolved, and the parse fails with null.
            return null;
        case 270:
            return CreateFunctionNode(StringTable.xjd(-301457479), argCount, stack, cell);
        case 272:
            return CreateFunctionNode(StringTable.xjd(-301457494), argCount, stack, cell);
        case 319:
            return CreateFunctionNode(StringTable.xjd(-301457500), argCount, stack, cell);
        case 336:
            return CreateFunctionNode(StringTable.xjd(-301457514), argCount, stack, cell);
        case 344:
            return CreateFunctionNode(StringTable.xjd(-301457532), argCount, stack, cell);
        case 345:
            return CreateFunctionNode(StringTable.xjd(-301457419), argCount, stack, cell);
        case 359:
            return CreateFunctionNode(StringTable.xjd(-301457439), argCount, stack, cell);
        case 361:
            return CreateFunctionNode(StringTable.xjd(-301457455), argCount, stack, cell);
        case 362:
            return CreateFunctionNode(StringTable.xjd(-301457470), argCount, stack, cell);
        case 363:
            return CreateFunctionNode(StringTable.xjd(-301457601), argCount, stack, cell);
        case 364:
            return CreateFunctionNode(StringTable.xjd(-301457612), argCount, stack, cell);
        default:
            // As with fixed functions, unlisted indexes use the descriptor's name, but here the
            // argument count still comes from the token.
            descriptor = FunctionDescriptor.bheg(functionIndex);
            if (descriptor != null) {
                return CreateFunctionNode(descriptor.bhdl, argCount, stack, cell);
            }
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.Formula, StringTable.xjd(-301459435) + functionIndex.ToString());
        }
    }
    /// <summary>
    /// Makes the second-from-top stack entry the left child and the top entry the right child of
    /// node, then removes both. The caller pushes node afterwards. The stack must hold at least two
    /// entries.
    /// </summary>
    private void AttachBinaryOperands(FormulaNode2 node, System.Collections.ArrayList stack) {
        node.alru(TokenKind.Operator);
        System.Collections.ArrayList children = new System.Collections.ArrayList();
        // The entry pushed earlier is the left operand, so the order of the children matches the
        // order in the formula.
        FormulaNode2 operand = (FormulaNode2)stack[stack.Count - 2];
        operand.alrw(node);
        children.Add(operand);
        operand = (FormulaNode2)stack[stack.Count - 1];
        operand.alrw(node);
        children.Add(operand);
        // Removing the top twice after reading both keeps the indexes above valid.
        stack.RemoveAt(stack.Count - 1);
        stack.RemoveAt(stack.Count - 1);
        node.alru(children);
    }
    /// <summary>
    /// Reads one array constant from the data area starting at dataPos and advances dataPos past
    /// it. The layout is a 4-byte column count, a 4-byte row count, then the entries row by row.
    /// The values are stored as an object[rows][columns] that becomes the node's only child entry.
    /// The pos parameter is not used for reading.
    /// </summary>
    private void ReadArrayConstant(FormulaNode2 node, byte[] data, int pos, ref int dataPos) {
        int row, column;
        object[][] values;
        int length;
        int columns = System.BitConverter.ToInt32(data, dataPos);
        int rows = System.BitConverter.ToInt32(data, dataPos + 4);
        long remaining = (long)data.Length - dataPos - 8;
        // Each entry takes at least two bytes, the boolean form being the smallest. The size is
        // therefore rejected up front when the counts are negative or cannot fit in what is left
        // of the array. For example, 3 rows of 4 columns need at least 24 bytes after the 8-byte
        // header. A column count of 0 still counts as 1 per row.
        if (columns < 0 || rows < 0 || (long)rows * System.Math.Max(columns, 1) * 2 > remaining) {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.Formula, "Invalid array constant size.");
        }
        node.alru(new System.Collections.ArrayList());
        values = new object[rows][];
        // The jagged array is added as the single child entry before being filled, so the node
        // holds the same array that is filled below.
        node.alry().Add(values);
        dataPos = dataPos + 8;
        for (row = 0; row < rows; row++) {
            values[row] = new object[columns];
            for (column = 0; column < columns; column++) {
                // Each entry starts with a type byte. Its value chooses how many further bytes
                // belong to the entry.
                switch (data[dataPos]) {
                // Type 0 is an 8-byte double after the type byte, 9 bytes in all.
                case 0:
                    dataPos = dataPos + 1;
                    values[row][column] = System.BitConverter.ToDouble(data, dataPos);
                    dataPos = dataPos + 8;
                    continue;
                // Type 1 is a ushort character count followed by UTF-16 text. For example, a count
                // of 3 takes 1+2+6 = 9 bytes.
                case 1:
                    dataPos = dataPos + 1;
                    length = System.BitConverter.ToUInt16(data, dataPos);
                    if (length != 0) {
                        string text = System.Text.Encoding.Unicode.GetString(data, dataPos + 2, length * 2);
                        dataPos = dataPos + (2 + length * 2);
                        values[row][column] = text;
                        continue;
                    }
                    // A count of zero stores an empty string and takes 3 bytes in all.
                    values[row][column] = string.Empty;
                    dataPos = dataPos + 2;
                    continue;
                // Type 2 is one value byte, read as true only when it equals 1. The entry takes 2
                // bytes.
                case 2:
                    values[row][column] = data[dataPos + 1] == 1;
                    dataPos = dataPos + 2;
                    continue;
                // Type 4 converts the byte after the type byte through AlignmentCode.leq and takes
                // 5 bytes in all.
                case 4:
                    values[row][column] = AlignmentCode.leq(data[dataPos + 1]);
                    dataPos = dataPos + 5;
                    continue;
                }
                // Any other type byte leaves the entry null and skips 9 bytes, the same width as a
                // numeric entry.
                dataPos = dataPos + 9;
            }
        }
    }
}
