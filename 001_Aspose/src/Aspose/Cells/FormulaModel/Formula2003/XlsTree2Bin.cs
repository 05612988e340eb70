/*
 * Turns a parsed formula tree into the byte tokens of the binary XLS formula format, one node at a
 * time. CreateToken is called for each node with the reference mode its parent expects. It stores
 * the node's bytes in FormulaTree.Token and returns the reference modes the node's children should
 * be built with. Operands go through CreateOperandToken, which routes to encoders for strings,
 * numbers, DDE links, pivot fields, table columns, cells, 2D and 3D areas, unions and names.
 * Functions go through fixed-argument, variable-argument, SUM, add-in and named-function encoders.
 * Array constants and table-column extras are queued in m_Arrays with their running size in
 * m_ArrayLength, and sheet, name and supbook lookups can add entries to the shared
 * WorksheetCollection.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;

using Aspose.Cells;
using Aspose.Cells.Tables;
using Aspose.Cells.Pivot;

using Aspose.Cells.FormulaModel;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel.Formula2003
{
    /// <summary>
    /// Represents the optimized expression(formula) tree of Xls format workbook
    /// </summary>
    class XlsTree2Bin : AbstractFormulaTree2Bin
    {
        /// <summary>
        /// Hands the workbook's sheet collection to the base class. Every sheet, defined-name,
        /// supbook and extern-sheet lookup below goes through that shared sheets object, and some
        /// of those lookups add entries to it.
        /// </summary>
        internal XlsTree2Bin(WorksheetCollection sheets
            )
            : base(sheets)
        {
            
        }

        /// <summary>
        /// Fixed to false for this encoder, so code that tests IsXlsx through the base type sees
        /// this encoder's output as the binary XLS variant.
        /// </summary>
        internal override bool IsXlsx
        {
            get { return false; }
        }



        /// <summary>
        /// Builds the token for one node and returns the reference modes for its operands. Add-in
        /// calls, array constants and null nodes are handled first. Operand nodes then become
        /// literals or references. Every other node is matched by exact text against the operator
        /// list and then a fixed list of built-in function names; each function first checks that
        /// its argument count is allowed. Names not on the list reach the default case, which
        /// resolves them through the function table or as operands. A disallowed argument count
        /// throws CellsException with the shared errMsg text.
        /// </summary>
        internal override RefMode[] CreateToken(FormulaTree formulaTree, RefMode expectRefMode, FormulaOType formulaType)
        {
			
            // Default result for branches that only set a token. Most operator cases and the
            // reference-producing branches also hand back FunctionInfo.R.
            RefMode[] retRefMode = FunctionInfo.R;
            
            if (formulaTree.Type == NodeType.AddInFunction)
            {
                // A null Children list counts as zero arguments, so an add-in called with no
                // arguments still gets a token.
                int count = formulaTree.Children == null ? 0 : formulaTree.Children.Count;
                // At most 254 arguments are accepted because the count byte written below holds
                // count + 1; 254 gives 255, the largest value a byte can hold.
                if (count > 254) throw new CellsException(ExceptionType.Formula, errMsg);
                formulaTree.Token = new byte[4];
                // The tag byte follows the mode pattern used throughout this encoder: 0x62 for
                // Array, 0x22 for Reference and 0x42 for Value. The same triple appears in
                // CreateVarFunc and CreateFunction.
                switch (expectRefMode)
                {
                    case RefMode.Array:
                        formulaTree.Token[0] = 0x62;
                        break;
                    case RefMode.Reference:
                        formulaTree.Token[0] = 0x22;
                        break;
                    case RefMode.Value:
                        formulaTree.Token[0] = 0x42;
                        break;
                }
                // Stores one more than the visible argument count. For example, an add-in called
                // with two arguments gets 3 here.
                formulaTree.Token[1] = (byte)(count + 1);
                // Bytes 2 and 3 form the function index 0x00FF in little-endian order, since byte
                // 3 stays zero. CreateFunction treats the same 0xFF index from the function table
                // as the add-in case.
                formulaTree.Token[2] = 0xff;
                return FunctionInfo.R;
            }
            else if (formulaTree.Type == NodeType.Array)
            {
                
                // An array node keeps its content in its first child. A missing or empty child
                // list makes the formula invalid.
                if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                object o = formulaTree.Children[0];
                // A null first child still produces an array token. The data queued for it is a
                // bare 3-byte header of zeros, which reads as one column and one row with no
                // element data after it.
                if (o == null)
                {
                    // The 8-byte token carries only the tag in byte 0; the remaining bytes stay
                    // zero. The actual values go into the separate block queued in m_Arrays.
                    formulaTree.Token = new byte[8];
                    formulaTree.Token[0] = 0x60;
                    // m_ArrayLength is the running total of bytes added to m_Arrays. Every place
                    // that adds a block also adds its length, and the two must stay in step.
                    m_ArrayLength += 3;
                    m_Arrays.Add(new byte[3]);
                }
                else if (o is FormulaTree[][])
                {
                    
                    // The first child is a jagged grid of element nodes. The header written below
                    // takes its inner length from the first inner array only.
                    FormulaTree[][] arrayTree = (FormulaTree[][])o;
                    formulaTree.Token = new byte[8];
                    // Only an explicit Value expectation selects tag 0x40. Reference and Array
                    // both get 0x60.
                    switch (expectRefMode)
                    {
                        case RefMode.Value:
                            formulaTree.Token[0] = 0x40;
                            break;
                        default:
                            formulaTree.Token[0] = 0x60;
                            break;
                    }
                    // Each element is encoded on its own by CreateArrayChild before the combined
                    // block is allocated, because element sizes differ. Numbers, booleans, errors
                    // and empty elements take 9 bytes; a string takes 4 + 2 × its length.
                    ArrayList arrs = new ArrayList();
                    // Starts at 3 to reserve the header: one byte for the inner length minus one
                    // and two bytes for the outer length minus one.
                    int arrLength = 3;
                    for (int i = 0; i < arrayTree.Length; i++)
                    {
                        for (int j = 0; j < arrayTree[i].Length; j++)
                        {
                            FormulaTree tree = arrayTree[i][j];
                            // CreateArrayChild writes into each element node's Token, which is
                            // then collected in order and added to the block size.
                            CreateArrayChild(tree);
                            arrs.Add(tree.Token);
                            arrLength += tree.Token.Length;
                        }
                    }
                    
                    // The block is allocated only after every element's size is known, so it is
                    // exactly the header plus all element tokens.
                    byte[] arrayBytes = new byte[arrLength];
                    
                    // The block is queued before it is filled. Because the queued entry is this
                    // same array object, the writes below still land in it.
                    m_Arrays.Add(arrayBytes);
                    m_ArrayLength += arrLength;

                    // Header example: an outer array of 2 with inner arrays of 3 gives byte 0 = 2,
                    // then bytes 1–2 hold 1 as a little-endian ushort. The six element tokens
                    // follow from offset 3, in outer-then-inner order.
                    arrayBytes[0] = (byte)(arrayTree[0].Length - 1);
                    Array.Copy(BitConverter.GetBytes((ushort)(arrayTree.Length - 1)), 0, arrayBytes, 1, 2);
                    
                    // Copies the element tokens back to back after the 3-byte header, in the same
                    // order they were encoded.
                    int pos = 3;
                    for (int i = 0; i < arrs.Count; i++)
                    {
                        byte[] temp = (byte[])arrs[i];
                        Array.Copy(temp, 0, arrayBytes, pos, temp.Length);
                        pos += temp.Length;
                    }
                }
                // Array constants return FunctionInfo.A instead of the default R.
                return FunctionInfo.A;
            }
            string node = formulaTree.Node;
            // A node with no text becomes the single byte 0x16 and returns R. This check has to
            // run before the operand path, because CreateOperandToken indexes into the text.
            if (node == null)
            {
                formulaTree.Token = new byte[1];
                formulaTree.Token[0] = 0x16;
                return FunctionInfo.R;
            }
            // Operand nodes are literals or references. Strings, errors and parentheses return
            // early with their own modes; every other operand path ends by returning
            // FunctionInfo.R.
            if (formulaTree.Type == NodeType.Operand)
            {
                switch (node)
                {
                    // Both empty text and a pair of quotes become an empty string token: tag 0x17
                    // followed by a zero length byte and a zero flag byte, 17 00 00.
                    // CreateOperandToken builds the same token for "".
                    case "":
                    case "\"\"":
                        formulaTree.Token = new byte[3];
                        formulaTree.Token[0] = 0x17;
                        return FunctionInfo.V;
                        //ERrors
                    case "#NULL!":
                        // Error literals share tag 0x1c and differ only in the code byte.
                        // CreateArrayChild uses the same code values inside array constants, and
                        // ParseRefCell returns 1c 17, the #REF! pair, for a lone '!'.
                        formulaTree.Token = new byte[2];
                        formulaTree.Token[0] = 0x1c;
                        formulaTree.Token[1] = 0x00;
                        return FunctionInfo.V;
                    case "#DIV/0!":
                        formulaTree.Token = new byte[2];
                        formulaTree.Token[0] = 0x1c;
                        formulaTree.Token[1] = 0x07;
                        return FunctionInfo.V;
                    case "#VALUE!":
                        formulaTree.Token = new byte[2];
                        formulaTree.Token[0] = 0x1c;
                        formulaTree.Token[1] = 0x0f;
                        return FunctionInfo.V;
                    case "#REF!":
                        formulaTree.Token = new byte[2];
                        formulaTree.Token[0] = 0x1c;
                        formulaTree.Token[1] = 0x17;
                        return FunctionInfo.V;
                    case "#NAME?":
                        formulaTree.Token = new byte[2];
                        formulaTree.Token[0] = 0x1c;
                        formulaTree.Token[1] = 0x1d;
                        return FunctionInfo.V;
                    case "#NUM!":
                        formulaTree.Token = new byte[2];
                        formulaTree.Token[0] = 0x1c;
                        formulaTree.Token[1] = 0x24;
                        return FunctionInfo.V;
                    case "#N/A":
                        formulaTree.Token = new byte[2];
                        formulaTree.Token[0] = 0x1c;
                        formulaTree.Token[1] = 0x2a;
                        return FunctionInfo.V;
                    // Boolean literals share tag 0x1d with the value in the second byte: 0 for
                    // FALSE, 1 for TRUE. Unlike strings and errors they break out of the switch
                    // and return R.
                    case "FALSE":
                        formulaTree.Token = new byte[2];
                        formulaTree.Token[0] = 0x1d;
                        break;
                    case "TRUE":
                        formulaTree.Token = new byte[2];
                        formulaTree.Token[0] = 0x1d;
                        formulaTree.Token[1] = 0x01;
                        break;

                    // An operand written as "()" becomes the single byte 0x15 and passes the
                    // parent's expected mode straight through as the child mode.
                    case "()":
                        formulaTree.Token = new byte[1];
                        formulaTree.Token[0] = 0x15;
                        return new RefMode[] { expectRefMode };
                    default:
                        // Mixed-case spellings such as True or false are caught here, because the
                        // case labels above match only exact text.
                        if (PalString.EqualsIgnoreCase(node, "true"))
                        {
                            formulaTree.Token = new byte[2];
                            formulaTree.Token[0] = 0x1d;
                            formulaTree.Token[1] = 0x01;
                        }
                        else if (PalString.EqualsIgnoreCase(node, "false"))
                        {
                            formulaTree.Token = new byte[2];
                            formulaTree.Token[0] = 0x1d;
                        }
                        else
                            CreateOperandToken(formulaTree, expectRefMode);
                        break;

                }
                return FunctionInfo.R;
            }
            // Non-operand nodes: operators first, then built-in functions matched by exact name.
            // The match is on the text alone, so a node whose text equals a listed name is encoded
            // here whatever its Type.
            switch (node)
            {
                // The space operator needs exactly two operands and returns R, so both sides are
                // built as references.
                case " ":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x0f;
                    retRefMode = FunctionInfo.R;
                    break;

                // '+' with one child is unary (0x12) and with two is binary (0x03). Zero children
                // or more than two throw. Arithmetic works on values, so V is returned for the
                // operands.
                case "+":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0 || formulaTree.Children.Count > 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    formulaTree.Token = new byte[1];
                    if (formulaTree.Children.Count == 1)
                        formulaTree.Token[0] = 0x12;
                    if (formulaTree.Children.Count == 2)
                        formulaTree.Token[0] = 0x03;
                    retRefMode = FunctionInfo.V;
                    break;
                // Minus uses the same unary and binary split as '+', with 0x13 for one child and
                // 0x04 for two.
                case "-":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0 || formulaTree.Children.Count > 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    formulaTree.Token = new byte[1];
                    if (formulaTree.Children.Count == 1)
                        formulaTree.Token[0] = 0x13;
                    if (formulaTree.Children.Count == 2)
                        formulaTree.Token[0] = 0x04;
                    retRefMode = FunctionInfo.V;
                    break;
                // Multiplication, division, power and concatenation all demand exactly two
                // children and ask for values.
                case "*":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x05;
                    retRefMode = FunctionInfo.V;
                    break;
                case "/":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x06;
                    retRefMode = FunctionInfo.V;
                    break;
                case "^":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x07;
                    retRefMode = FunctionInfo.V;
                    break;
                // Concatenation '&' is a one-byte binary operator; like the arithmetic operators
                // it requests its operands as values.
                case "&":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x08;
                    retRefMode = FunctionInfo.V;
                    break;
                // The comma is encoded as one byte without an arity check and keeps reference mode
                // for its operands, so union members stay references.
                case ",":
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x10;
                    retRefMode = FunctionInfo.R;
                    break;
                // The range operator ':' needs two children and returns R so both sides are built
                // as references. ParseCellArea, Create2DArea and Create3DArea write this same 0x11
                // byte when they join separately encoded endpoints.
                case ":":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x11;
                    retRefMode = FunctionInfo.R;
                    break;
                // Percent is a one-byte postfix operator; no child count is checked here.
                case "%":
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x14;
                    retRefMode = FunctionInfo.V;
                    break;
                // Parentheses as a non-operand node forward the parent's expected mode to the
                // enclosed expression, just like the operand form above.
                case "()":
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x15;
                    retRefMode = new RefMode[] { expectRefMode };
                    break;
                // Comparison operators are single bytes from 0x09 to 0x0e. None of them checks its
                // arity, and all of them request values from their operands.
                case "<":
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x09;
                    retRefMode = FunctionInfo.V;
                    break;
                case "=":
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x0b;
                    retRefMode = FunctionInfo.V;
                    break;
                case "<=":
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x0a;
                    retRefMode = FunctionInfo.V;
                    break;
                case ">=":
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x0c;
                    retRefMode = FunctionInfo.V;
                    break;
                case ">":
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x0d;
                    retRefMode = FunctionInfo.V;
                    break;
                case "<>":
                    formulaTree.Token = new byte[1];
                    formulaTree.Token[0] = 0x0e;
                    retRefMode = FunctionInfo.V;
                    break;

                // From here each built-in function checks its argument count and is encoded with
                // its fixed function index. Functions with a set count use CreateFixFunc, a 3-byte
                // token with no count byte. Functions with optional or repeated arguments use
                // CreateVarFunc, a 4-byte token that carries the count.
                case "ABS":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x18, expectRefMode, formulaType);
                    break;
                case "ACOS":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x63, expectRefMode, formulaType);
                    break;
                case "ACOSH":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xe9, expectRefMode, formulaType);
                    break;
                // ADDRESS goes to the variable-argument encoder without any count check, so any
                // number of children, including none, reaches CreateVarFunc.
                case "ADDRESS":
                    retRefMode = CreateVarFunc(formulaTree, 0xdb, expectRefMode, formulaType);
                    break;
                case "ASC":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xd6, expectRefMode, formulaType);
                    break;
                case "ASIN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x62, expectRefMode, formulaType);
                    break;
                case "ASINH":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xe8, expectRefMode, formulaType);
                    break;
                // AND accepts any positive number of arguments. CreateVarFunc stores the count in
                // a single byte.
                case "AND":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x24, expectRefMode, formulaType);
                    break;
                // ARCTAN takes one argument and uses index 0x12 like ATAN below, but it goes
                // through the variable-argument path, so its token carries a count byte of 1.
                case "ARCTAN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x12, expectRefMode, formulaType);
                    break;
                case "ATAN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x12, expectRefMode, formulaType);
                    break;
                case "ATAN2":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x61, expectRefMode, formulaType);
                    break;
                case "ATANH":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xea, expectRefMode, formulaType);
                    break;
                // Aggregates such as AVEDEV, AVERAGE and AVERAGEA require at least one argument
                // and keep the count in the token.
                case "AVEDEV":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x10d, expectRefMode, formulaType);
                    break;
                case "AVERAGE":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x05, expectRefMode, formulaType);
                    break;
                case "AVERAGEA":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x169, expectRefMode, formulaType);
                    break;
                // BETADIST and BETAINV allow three to five arguments; two or six throw before
                // anything is encoded.
                case "BETADIST":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 3 || formulaTree.Children.Count > 5) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x10e, expectRefMode, formulaType);
                    break;
                case "BETAINV":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 3 || formulaTree.Children.Count > 5) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x110, expectRefMode, formulaType);
                    break;
                // BINOMDIST has exactly four arguments, so the fixed form without a count byte is
                // enough.
                case "BINOMDIST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x111, expectRefMode, formulaType);
                    break;
                // CELL takes one or two arguments and therefore uses the variable form, so the
                // token records which count was used.
                case "CELL":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 1 && formulaTree.Children.Count != 2)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x7d, expectRefMode, formulaType);
                    break;
                // CEILING has a set count of two and uses the fixed form; its index 0x120 needs
                // both bytes of the index field.
                case "CEILING":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x120, expectRefMode, formulaType);
                    break;
                case "CHAR":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x6f, expectRefMode, formulaType);
                    break;
                case "CHIDIST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x112, expectRefMode, formulaType);
                    break;
                case "CHIINV":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x113, expectRefMode, formulaType);
                    break;
                case "CHITEST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x132, expectRefMode, formulaType);
                    break;
                // CHOOSE needs an index plus at least one choice, so one child or none throws.
                case "CHOOSE":
                    if (formulaTree.Children == null || formulaTree.Children.Count <= 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x64, expectRefMode, formulaType);
                    break;
                case "CLEAN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xa2, expectRefMode, formulaType);
                    break;
                case "CODE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x79, expectRefMode, formulaType);
                    break;
                // COLUMN allows zero or one argument and, unlike most cases, accepts a null
                // Children list. CreateVarFunc then leaves the count byte at 0.
                case "COLUMN":
                    if (formulaTree.Children != null && formulaTree.Children.Count > 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x09, expectRefMode, formulaType);
                    break;
                case "COLUMNS":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x4d, expectRefMode, formulaType);
                    break;
                case "COMBIN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x114, expectRefMode, formulaType);
                    break;
                // CONCATENATE is given its index in decimal (336, i.e. 0x150) and accepts one or
                // more arguments.
                case "CONCATENATE":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 336, expectRefMode, formulaType);
                    break;
                case "CONFIDENCE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x115, expectRefMode, formulaType);
                    break;
                case "CORREL":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x133, expectRefMode, formulaType);
                    break;
                case "COS":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x10, expectRefMode, formulaType);
                    break;
                case "COSH":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xe6, expectRefMode, formulaType);
                    break;
                // COUNT has function index 0, so its token's index bytes are both zero, as in 42
                // 02 00 00 for two arguments in Value mode.
                case "COUNT":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x00, expectRefMode, formulaType);
                    break;
                case "COUNTA":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xa9, expectRefMode, formulaType);
                    break;
                case "COUNTBLANK":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x15b, expectRefMode, formulaType);
                    break;
                // COUNTIF has exactly two arguments and is encoded in the fixed form.
                case "COUNTIF":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x15a, expectRefMode, formulaType);
                    break;
                case "COVAR":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x134, expectRefMode, formulaType);
                    break;
                case "CRITBINOM":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x116, expectRefMode, formulaType);
                    break;
                // DATE takes exactly year, month and day as three arguments; the fixed token
                // relies on that count.
                case "DATE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x41, expectRefMode, formulaType);
                    break;
                case "DATEDIF":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x15f, expectRefMode, formulaType);
                    break;
                case "DATESTRING":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x160, expectRefMode, formulaType);
                    break;
                case "DATEVALUE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x8c, expectRefMode, formulaType);
                    break;
                case "DAVERAGE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x2a, expectRefMode, formulaType);
                    break;
                // DAYS360 accepts two or three arguments and uses the variable form so the
                // optional third is recorded.
                case "DAYS360":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 2 && formulaTree.Children.Count != 3)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xdc, expectRefMode, formulaType);
                    break;
                case "DCOUNT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x28, expectRefMode, formulaType);
                    break;
                case "DCOUNTA":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xc7, expectRefMode, formulaType);
                    break;
                case "DAY":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x43, expectRefMode, formulaType);
                    break;
                // DB and DDB take four or five arguments.
                case "DB":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 4 && formulaTree.Children.Count != 5)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xf7, expectRefMode, formulaType);
                    break;
                case "DDB":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 4 && formulaTree.Children.Count != 5)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x90, expectRefMode, formulaType);
                    break;
                case "DGET":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xeb, expectRefMode, formulaType);
                    break;
                case "DEGREES":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x157, expectRefMode, formulaType);
                    break;
                // DEVSQ only rejects a null child list. An empty list passes the check and is
                // written with count 0; GEOMEAN, HARMEAN, KURT, MODE and SKEW are checked the same
                // way.
                case "DEVSQ":
                    if (formulaTree.Children == null) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x13e, expectRefMode, formulaType);
                    break;
                case "DMAX":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x2c, expectRefMode, formulaType);
                    break;
                case "DMIN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x2b, expectRefMode, formulaType);
                    break;
                // DOLLAR takes one or two arguments; its index is written in upper-case hex but
                // follows the same little-endian layout.
                case "DOLLAR":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 1 && formulaTree.Children.Count != 2)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xCC, expectRefMode, formulaType);
                    break;
                case "DPRODUCT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xBD, expectRefMode, formulaType);
                    break;
                case "DSTDEV":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x2d, expectRefMode, formulaType);
                    break;
                case "DSTDEVP":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xc3, expectRefMode, formulaType);
                    break;
                case "DSUM":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x29, expectRefMode, formulaType);
                    break;
                case "DVAR":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x2f, expectRefMode, formulaType);
                    break;
                case "DVARP":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xc4, expectRefMode, formulaType);
                    break;
                // ERROR.TYPE has exactly one argument.
                case "ERROR.TYPE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x105, expectRefMode, formulaType);
                    break;
                case "EVEN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x117, expectRefMode, formulaType);
                    break;
                case "EXACT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x75, expectRefMode, formulaType);
                    break;
                case "EXP":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x15, expectRefMode, formulaType);
                    break;
                case "EXPONDIST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x118, expectRefMode, formulaType);
                    break;
                case "FACT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xB8, expectRefMode, formulaType);
                    break;
                // FALSE as a function call must have no arguments. Only a null or empty child list
                // is encoded; anything else throws. NOW, TODAY and TRUE use the same pattern.
                case "FALSE":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0)
                        retRefMode = CreateFixFunc(formulaTree, 0x23, expectRefMode, formulaType);
                    else
                        throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    break;
                case "FDIST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x119, expectRefMode, formulaType);
                    break;
                case "FINV":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x11a, expectRefMode, formulaType);
                    break;
                // FIND and its byte variant FINDB accept two or three arguments.
                case "FIND":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 2 && formulaTree.Children.Count != 3)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x7c, expectRefMode, formulaType);
                    break;
                case "FINDB":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 2 && formulaTree.Children.Count != 3)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xcd, expectRefMode, formulaType);
                    break;
                // FIXED accepts one to three arguments.
                case "FIXED":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 1 || formulaTree.Children.Count > 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x0e, expectRefMode, formulaType);
                    break;
                case "FLOOR":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x11d, expectRefMode, formulaType);
                    break;
                case "FORECAST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x135, expectRefMode, formulaType);
                    break;
                case "FREQUENCY":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xfc, expectRefMode, formulaType);
                    break;
                case "FTEST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x136, expectRefMode, formulaType);
                    break;
                // FV, like NPER and PMT, accepts three to five arguments.
                case "FV":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 3 || formulaTree.Children.Count > 5) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x39, expectRefMode, formulaType);
                    break;
                case "GAMMADIST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x11e, expectRefMode, formulaType);
                    break;
                case "GAMMAINV":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x11f, expectRefMode, formulaType);
                    break;
                case "GAMMALN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x10f, expectRefMode, formulaType);
                    break;
                case "GEOMEAN":
                    if (formulaTree.Children == null) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x13f, expectRefMode, formulaType);
                    break;
                // GETPIVOTDATA needs at least two arguments and has no upper bound here other than
                // the count byte.
                case "GETPIVOTDATA":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x166, expectRefMode, formulaType);
                    break;
                case "HARMEAN":
                    if (formulaTree.Children == null) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x140, expectRefMode, formulaType);
                    break;
                // HLOOKUP and VLOOKUP take three or four arguments.
                case "HLOOKUP":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 3 || formulaTree.Children.Count > 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x65, expectRefMode, formulaType);
                    break;
                case "HOUR":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x47, expectRefMode, formulaType);
                    break;
                // HYPERLINK takes one or two arguments.
                case "HYPERLINK":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 2 && formulaTree.Children.Count != 1)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x167, expectRefMode, formulaType);
                    break;
                case "HYPGEOMVERT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x121, expectRefMode, formulaType);
                    break;
                // IF accepts two or three arguments. Example: IF(A1,1,2) expected as a value
                // becomes 42 03 01 00, that is the tag, count 3, then index 0x0001 in
                // little-endian order.
                case "IF":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 2 && formulaTree.Children.Count != 3)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x01, expectRefMode, formulaType);
                    break;
                // INDEX takes two to four arguments. After its token is written, the modes for its
                // children may be replaced depending on the first argument.
                case "INDEX":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 2 || formulaTree.Children.Count > 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x1d, expectRefMode, formulaType);
                    // The count check above guarantees at least two children, so reading the first
                    // one is safe.
                    FormulaTree subTree6 = (FormulaTree)formulaTree.Children[0];
                    // If INDEX's first argument is an arithmetic operator node (+, -, * or /), the
                    // children are built with FunctionInfo.AV instead of the modes from the
                    // function table.
                    if (subTree6.Type == NodeType.Operator)
                    {
                        switch (subTree6.Node)
                        {
                            case "+":
                            case "-":
                            case "*":
                            case "/":
                                retRefMode = FunctionInfo.AV;
                                break;
                        }
                    }
                    break;
                    


                // INDIRECT takes one or two arguments and also sets the shared isVolatile flag.
                case "INDIRECT":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 1 && formulaTree.Children.Count != 2)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x94, expectRefMode, formulaType);
                    // The flag is raised after the token is built, so a count error above throws
                    // before the flag changes.
                    this.isVolatile = true;
                    break;
                case "INFO":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xf4, expectRefMode, formulaType);
                    break;
                case "INT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x19, expectRefMode, formulaType);
                    break;
                case "INTERCEPT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x137, expectRefMode, formulaType);
                    break;
                // IPMT and PPMT accept four to six arguments.
                case "IPMT":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 4 || formulaTree.Children.Count > 6) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xa7, expectRefMode, formulaType);
                    break;
                // IRR takes one or two arguments.
                case "IRR":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 1 && formulaTree.Children.Count != 2)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x3e, expectRefMode, formulaType);
                    break;
                case "ISBLANK":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x81, expectRefMode, formulaType);
                    break;
                case "ISERR":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x7e, expectRefMode, formulaType);
                    break;
                case "ISLOGICAL":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xc6, expectRefMode, formulaType);
                    break;
                case "ISERROR":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x03, expectRefMode, formulaType);
                    break;
                case "ISNA":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x02, expectRefMode, formulaType);
                    break;
                case "ISNONTEXT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xbe, expectRefMode, formulaType);
                    break;
                case "ISNUMBER":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x80, expectRefMode, formulaType);
                    break;
                case "ISPMT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x15e, expectRefMode, formulaType);
                    break;
                case "ISREF":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x69, expectRefMode, formulaType);
                    break;
                case "ISTEXT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x7f, expectRefMode, formulaType);
                    break;
                // KURT only rejects a null child list, so an empty argument list is written with
                // count 0.
                case "KURT":
                    if (formulaTree.Children == null) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x142, expectRefMode, formulaType);
                    break;
                case "LARGE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x145, expectRefMode, formulaType);
                    break;
                case "LEFT":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 1 && formulaTree.Children.Count != 2)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x73, expectRefMode, formulaType);
                    break;
                case "LEFTB":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 1 && formulaTree.Children.Count != 2)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xd0, expectRefMode, formulaType);
                    break;
                case "LEN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x20, expectRefMode, formulaType);
                    break;
                case "LENB":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xd3, expectRefMode, formulaType);
                    break;
                // LINEST takes one to four arguments; zero throws.
                case "LINEST":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0 || formulaTree.Children.Count > 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x31, expectRefMode, formulaType);
                    break;
                // LN is passed to CreateFixFunc without any count check. N and NA below are
                // treated the same way.
                case "LN":
                    retRefMode = CreateFixFunc(formulaTree, 0x16, expectRefMode, formulaType);
                    break;
                // LOG takes one or two arguments and uses the variable form; LOG10 below has a set
                // count of one.
                case "LOG":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 1 || formulaTree.Children.Count > 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x6D, expectRefMode, formulaType);
                    break;
                case "LOG10":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x17, expectRefMode, formulaType);
                    break;
                case "LOGNORMDIST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x122, expectRefMode, formulaType);
                    break;
                case "LOGINV":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x123, expectRefMode, formulaType);
                    break;
                // LOGEST accepts one to four arguments; the bounds are written in the reverse
                // order of LINEST's check.
                case "LOGEST":
                    if (formulaTree.Children == null || formulaTree.Children.Count > 4 || formulaTree.Children.Count < 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x33, expectRefMode, formulaType);
                    break;
                case "NEGBINOMDIST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x124, expectRefMode, formulaType);
                    break;
                // In C# && binds tighter than ||, so this reads as: null, or a count that is
                // neither 2 nor 3. MATCH, RANK, SEARCHB and WEEKDAY rely on the same precedence.
                case "LOOKUP":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2 && formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x1c, expectRefMode, formulaType);
                    break;
                case "LOWER":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x70, expectRefMode, formulaType);
                    break;
                case "MATCH":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2 && formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x40, expectRefMode, formulaType);
                    break;
                // MAX, MAXA, MIN, MINA and MEDIAN all require at least one argument.
                case "MAX":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x07, expectRefMode, formulaType);
                    break;
                case "MAXA":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x16a, expectRefMode, formulaType);
                    break;
                case "MEDIAN":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xe3, expectRefMode, formulaType);
                    break;
                // MDETERM and MINVERSE have a set count of one but go through CreateVarFunc, so
                // their tokens carry a count byte of 1.
                case "MDETERM":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xa3, expectRefMode, formulaType);
                    break;
                case "MINVERSE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xa4, expectRefMode, formulaType);
                    break;
                // MID and MIDB have a set count of three and use the fixed form.
                case "MID":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x1f, expectRefMode, formulaType);
                    break;
                case "MIDB":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xd2, expectRefMode, formulaType);
                    break;
                case "MIN":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x06, expectRefMode, formulaType);
                    break;
                case "MINA":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x16b, expectRefMode, formulaType);
                    break;
                case "MINUTE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x48, expectRefMode, formulaType);
                    break;
                case "MIRR":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x3d, expectRefMode, formulaType);
                    break;
                case "MMULT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xa5, expectRefMode, formulaType);
                    break;
                case "MOD":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x27, expectRefMode, formulaType);
                    break;
                case "MODE":
                    if (formulaTree.Children == null) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x14a, expectRefMode, formulaType);
                    break;
                case "MONTH":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x44, expectRefMode, formulaType);
                    break;
                // N and NA skip the count check and go straight to the fixed encoder.
                case "N":
                    retRefMode = CreateFixFunc(formulaTree, 0x83, expectRefMode, formulaType);
                    break;
                case "NA":
                    retRefMode = CreateFixFunc(formulaTree, 0x0a, expectRefMode, formulaType);
                    break;
                case "NORMDIST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x125, expectRefMode, formulaType);
                    break;
                case "NORMSDIST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x126, expectRefMode, formulaType);
                    break;
                case "NORMINV":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x127, expectRefMode, formulaType);
                    break;
                case "NORMSINV":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x128, expectRefMode, formulaType);
                    break;
                case "NOT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x26, expectRefMode, formulaType);
                    break;
                // NOW must be called with no arguments.
                case "NOW":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0)
                        retRefMode = CreateFixFunc(formulaTree, 0x4a, expectRefMode, formulaType);
                    else
                        throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    break;
                case "NUMBERSTRING":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x161, expectRefMode, formulaType);
                    break;
                case "NPER":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 3 || formulaTree.Children.Count > 5) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x3a, expectRefMode, formulaType);
                    break;
                // NPV needs a rate and at least one value, so fewer than two arguments throw.
                case "NPV":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x0b, expectRefMode, formulaType);
                    break;
                case "ODD":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x12a, expectRefMode, formulaType);
                    break;
                // OFFSET accepts three to five arguments.
                case "OFFSET":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 3 || formulaTree.Children.Count > 5) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x4e, expectRefMode, formulaType);
                    break;
                // OR accepts one or more arguments, like AND.
                case "OR":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x25, expectRefMode, formulaType);
                    break;
                case "PEARSON":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x138, expectRefMode, formulaType);
                    break;
                case "PERCENTILE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x148, expectRefMode, formulaType);
                    break;
                // PERCENTRANK takes two or three arguments.
                case "PERCENTRANK":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 2 || formulaTree.Children.Count > 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x149, expectRefMode, formulaType);
                    break;
                case "PERMUT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x12b, expectRefMode, formulaType);
                    break;
                case "PHONETIC":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x168, expectRefMode, formulaType);
                    break;
                // PI accepts a null or an empty child list; any argument throws. RAND below uses
                // the same test.
                case "PI":
                    if (formulaTree.Children != null && formulaTree.Children.Count != 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x13, expectRefMode, formulaType);
                    break;
                case "PMT":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 3 || formulaTree.Children.Count > 5) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x3b, expectRefMode, formulaType);
                    break;
                case "POISSON":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x12c, expectRefMode, formulaType);
                    break;
                case "POWER":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x151, expectRefMode, formulaType);
                    break;
                case "PPMT":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 4 || formulaTree.Children.Count > 6) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xa8, expectRefMode, formulaType);
                    break;
                // PROB takes three or four arguments.
                case "PROB":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 3 || formulaTree.Children.Count > 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x13D, expectRefMode, formulaType);
                    break;
                // PRODUCT needs at least one argument.
                case "PRODUCT":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xB7, expectRefMode, formulaType);
                    break;
                case "PROPER":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x72, expectRefMode, formulaType);
                    break;
                // PV accepts exactly three, four or five arguments, the same range FV expresses
                // with < and >.
                case "PV":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 3 && formulaTree.Children.Count != 4 && formulaTree.Children.Count != 5)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x38, expectRefMode, formulaType);
                    break;
                case "QUARTILE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x147, expectRefMode, formulaType);
                    break;
                case "RADIANS":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x156, expectRefMode, formulaType);
                    break;
                case "RAND":
                    if (formulaTree.Children != null && formulaTree.Children.Count != 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x3f, expectRefMode, formulaType);
                    break;
                case "RANK":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2 && formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xd8, expectRefMode, formulaType);
                    break;
                // RATE accepts three to six arguments.
                case "RATE":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 3 || formulaTree.Children.Count > 6) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x3c, expectRefMode, formulaType);
                    break;
                // REPLACE and REPLACEB have a set count of four.
                case "REPLACE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x77, expectRefMode, formulaType);
                    break;
                case "REPLACEB":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xCF, expectRefMode, formulaType);
                    break;
                case "REPT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x1e, expectRefMode, formulaType);
                    break;
                // RIGHT and RIGHTB take one or two arguments, like LEFT and LEFTB.
                case "RIGHT":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 1 && formulaTree.Children.Count != 2)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x74, expectRefMode, formulaType);
                    break;
                case "RIGHTB":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 1 && formulaTree.Children.Count != 2)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xd1, expectRefMode, formulaType);
                    break;
                // ROMAN takes one or two arguments.
                case "ROMAN":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 1 && formulaTree.Children.Count != 2)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x162, expectRefMode, formulaType);
                    break;
                // ROUND must have a child list, but its digits argument may be missing. The same
                // pattern applies to ROUNDDOWN and ROUNDUP below.
                case "ROUND":
                    if (formulaTree.Children == null) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    // With only one child, an operand node "0" is appended, so ROUND(x) is encoded
                    // as ROUND(x,0). This changes the tree itself, not only the token.
                    if (formulaTree.Children.Count == 1)
                    {
                        // The new node is a plain operand. When its turn comes it goes through the
                        // operand path and, being the whole number 0, becomes the 3-byte integer
                        // token 1E 00 00.
                        FormulaTree t = new FormulaTree();
                        t.Node = "0";
                        t.Type = NodeType.Operand;

                        formulaTree.AddChild(t);
                    }
                    // The count is checked again after the fill-in, so zero or three children
                    // still throw.
                    if (formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x1b, expectRefMode, formulaType);
                    break;
                case "ROUNDDOWN":
                    if (formulaTree.Children == null) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    if (formulaTree.Children.Count == 1)
                    {
                        FormulaTree t = new FormulaTree();
                        t.Node = "0";
                        t.Type = NodeType.Operand;

                        formulaTree.AddChild(t);
                    }
                    if (formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xd5, expectRefMode, formulaType);
                    break;
                case "ROUNDUP":
                    if (formulaTree.Children == null) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    if (formulaTree.Children.Count == 1)
                    {
                        FormulaTree t = new FormulaTree();
                        t.Node = "0";
                        t.Type = NodeType.Operand;

                        formulaTree.AddChild(t);
                    }
                    if (formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xd4, expectRefMode, formulaType);
                    break;
                // ROW mirrors COLUMN: a null list or zero or one argument is accepted.
                case "ROW":
                    if (formulaTree.Children != null && formulaTree.Children.Count > 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x08, expectRefMode, formulaType);
                    break;
                case "ROWS":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x4c, expectRefMode, formulaType);
                    break;
                case "RSQ":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x139, expectRefMode, formulaType);
                    break;
                // SEARCH takes two or three arguments, with explicit parentheses around the count
                // test.
                case "SEARCH":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 2 && formulaTree.Children.Count != 3)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x52, expectRefMode, formulaType);
                    break;
                case "SEARCHB":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2 && formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xce, expectRefMode, formulaType);
                    break;
                case "SECOND":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x49, expectRefMode, formulaType);
                    break;
                case "SIGN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x1a, expectRefMode, formulaType);
                    break;
                case "SIN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x0f, expectRefMode, formulaType);
                    break;
                case "SINH":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xe5, expectRefMode, formulaType);
                    break;
                // SKEW only rejects a null child list.
                case "SKEW":
                    if (formulaTree.Children == null) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x143, expectRefMode, formulaType);
                    break;
                case "SLN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x8e, expectRefMode, formulaType);
                    break;
                case "SMALL":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x146, expectRefMode, formulaType);
                    break;
                case "SQRT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x14, expectRefMode, formulaType);
                    break;
                case "STANDARDIZE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x129, expectRefMode, formulaType);
                    break;
                case "STDEV":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x0c, expectRefMode, formulaType);
                    break;
                case "STDEVA":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x16e, expectRefMode, formulaType);
                    break;
                case "STDEVP":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xc1, expectRefMode, formulaType);
                    break;
                case "STDEVPA":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x16c, expectRefMode, formulaType);
                    break;
                case "STEYX":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x13a, expectRefMode, formulaType);
                    break;
                case "SUBSTITUTE":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 3 && formulaTree.Children.Count != 4)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x78, expectRefMode, formulaType);
                    break;
                // SUBTOTAL needs a function number plus at least one reference.
                case "SUBTOTAL":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x158, expectRefMode, formulaType);
                    break;
                // SUM is encoded by CreateSUMFunc instead of the generic path. That encoder takes
                // no formulaType and always returns R for the arguments.
                case "SUM":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateSUMFunc(formulaTree, expectRefMode);
                    break;
                // SUMPRODUCT requires at least one argument and uses the generic variable form.
                case "SUMPRODUCT":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xE4, expectRefMode, formulaType);
                    break;
                // SUMIF takes two or three arguments.
                case "SUMIF":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 2 && formulaTree.Children.Count != 3)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x159, expectRefMode, formulaType);
                    break;
                // SUMSQ accepts a null list and up to thirty arguments; only more than thirty
                // throws.
                case "SUMSQ":
                    if (formulaTree.Children != null && formulaTree.Children.Count > 30) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x141, expectRefMode, formulaType);
                    break;
                case "SUMX2MY2":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x130, expectRefMode, formulaType);
                    break;
                case "SUMX2PY2":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x131, expectRefMode, formulaType);
                    break;
                case "SUMXMY2":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x12f, expectRefMode, formulaType);
                    break;
                // SYD has a set count of four.
                case "SYD":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x8f, expectRefMode, formulaType);
                    break;
                case "T":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x82, expectRefMode, formulaType);
                    break;
                case "TAN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x11, expectRefMode, formulaType);
                    break;
                case "TANH":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xe7, expectRefMode, formulaType);
                    break;
                case "TDIST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x12d, expectRefMode, formulaType);
                    break;
                case "TEXT":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x30, expectRefMode, formulaType);
                    break;
                case "TIME":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x42, expectRefMode, formulaType);
                    break;
                case "TIMEVALUE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x8d, expectRefMode, formulaType);
                    break;
                case "TINV":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x14c, expectRefMode, formulaType);
                    break;
                // TODAY must be called with no arguments.
                case "TODAY":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0)
                        retRefMode = CreateFixFunc(formulaTree, 0xdd, expectRefMode, formulaType);
                    else
                        throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    break;
                // TRANSPOSE takes exactly one argument.
                case "TRANSPOSE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x53, expectRefMode, formulaType);
                    break;
                // TREND accepts one to four arguments.
                case "TREND":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 1 || formulaTree.Children.Count > 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x32, expectRefMode, formulaType);
                    break;
                case "TRIM":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x76, expectRefMode, formulaType);
                    break;
                case "TRIMMEAN":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x14b, expectRefMode, formulaType);
                    break;
                // TRUE as a function call, like FALSE, must have no arguments.
                case "TRUE":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0)
                        retRefMode = CreateFixFunc(formulaTree, 0x22, expectRefMode, formulaType);
                    else
                        throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    break;
                // TRUNC takes one or two arguments.
                case "TRUNC":
                    if (formulaTree.Children == null || (formulaTree.Children.Count != 1 && formulaTree.Children.Count != 2)) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xc5, expectRefMode, formulaType);
                    break;
                case "TTEST":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x13c, expectRefMode, formulaType);
                    break;
                case "TYPE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x56, expectRefMode, formulaType);
                    break;
                case "UPPER":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x71, expectRefMode, formulaType);
                    break;
                case "VALUE":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x21, expectRefMode, formulaType);
                    break;
                case "VAR":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x2E, expectRefMode, formulaType);
                    break;
                case "VARA":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x16F, expectRefMode, formulaType);
                    break;
                case "VARP":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xC2, expectRefMode, formulaType);
                    break;
                case "VARPA":
                    if (formulaTree.Children == null || formulaTree.Children.Count == 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x16D, expectRefMode, formulaType);
                    break;
                // VDB only requires at least one argument here, checked as <= 0.
                case "VDB":
                    if (formulaTree.Children == null || formulaTree.Children.Count <= 0) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0xde, expectRefMode, formulaType);
                    break;
                // VLOOKUP takes three or four arguments.
                case "VLOOKUP":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 3 || formulaTree.Children.Count > 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x66, expectRefMode, formulaType);
                    break;
                case "WEEKDAY":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1 && formulaTree.Children.Count != 2) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x46, expectRefMode, formulaType);
                    break;
                // WEIBULL has a set count of four but is written in the variable form, so its
                // token includes the count 4.
                case "WEIBULL":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 4) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x12e, expectRefMode, formulaType);
                    break;
                case "WIDECHAR":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0xd7, expectRefMode, formulaType);
                    break;
                case "YEAR":
                    if (formulaTree.Children == null || formulaTree.Children.Count != 1) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateFixFunc(formulaTree, 0x45, expectRefMode, formulaType);
                    break;
                // ZTEST takes two or three arguments.
                case "ZTEST":
                    if (formulaTree.Children == null || formulaTree.Children.Count < 2 || formulaTree.Children.Count > 3) throw new CellsException(ExceptionType.Formula, AbstractFormulaTree2Bin.errMsg);
                    retRefMode = CreateVarFunc(formulaTree, 0x144, expectRefMode, formulaType);
                    break;
                default:
                    
                    // Names that are not listed above: function and add-in nodes go through
                    // CreateFunction, which consults the function table and falls back to add-in
                    // or defined-name tokens. Any other node type is encoded as an operand and
                    // asks for values.
                    if (formulaTree.Type == NodeType.Function || formulaTree.Type == NodeType.AddInFunction)
                    {
                        retRefMode = CreateFunction(formulaTree, expectRefMode, formulaType);
                    }
                    else
                    {
                        CreateOperandToken(formulaTree, expectRefMode);
                        retRefMode = FunctionInfo.V;
                    }
                    break;

            }
            return retRefMode;
        }

        /// <summary>
        /// Create tokens for values in arrays
        /// </summary>
        private void CreateArrayChild(FormulaTree formulaTree)
        {
            // Array elements use their own layout, unlike formula operands: a type byte followed
            // by 8 payload bytes for non-strings, so every non-string element is exactly 9 bytes.
            // Strings carry a 4-byte header and UTF-16 text.
            string formulaText = formulaTree.Node;
            // Null or empty text gives nine zero bytes, an element whose type byte is 0.
            if (formulaText == null || formulaText.Length == 0)
            {
                formulaTree.Token = new byte[9];
            }
            else
            {
                // Quoted text is unwrapped before anything else. An element written as "" becomes
                // a 4-byte empty-string entry: type 2, length 0, flag 0.
                if (formulaText[0] == '\"')
                {
                    formulaText = formulaText.Substring(1, formulaText.Length - 2);
                    if (formulaText.Length == 0)
                    {
                        formulaTree.Token = new byte[4];
                        formulaTree.Token[0] = 0x02;
                        return;
                    }
                }
                else
                {
                    // Unquoted text is tried as an error literal, then as a number, then as a
                    // boolean. Anything left falls through and is stored as a string, just like
                    // quoted text.
                    if (EnumHelper.IsBuiltInError(formulaText))
                    {
                        // Errors use type 0x10 with the same code values as the error operand
                        // tokens in CreateToken. If EnumHelper accepts text that no case here
                        // lists, the code byte stays 0.
                        formulaTree.Token = new byte[9];
                        formulaTree.Token[0] = 0x10;
                        switch (formulaText)
                        {
                            //ERrors
                            case "#DIV/0!":
                                formulaTree.Token[1] = 0x07;
                                break;
                            case "#NULL!":
                                formulaTree.Token[1] = 0x00;
                                break;
                            case "#N/A":
                                formulaTree.Token[1] = 0x2a;
                                break;
                            case "#NAME?":
                                formulaTree.Token[1] = 0x1d;
                                break;
                            case "#NUM!":
                                formulaTree.Token[1] = 0x24;
                                break;
                            case "#REF!":
                                formulaTree.Token[1] = 0x17;
                                break;
                            case "#VALUE!":
                                formulaTree.Token[1] = 0x0f;
                                break;
                        }
                        return;
                    }
                    // Numbers are parsed with the invariant culture, so 1.5 is read the same
                    // whatever the machine's locale. The 8-byte double follows the type byte 0x01.
                    if (NumberHelper.IsInvariantCultureNumber(formulaText))
                    {
                        double d = double.Parse(formulaText, CultureInfo.InvariantCulture);
                        formulaTree.Token = new byte[9];
                        formulaTree.Token[0] = 0x01;
                        Array.Copy(BitConverter.GetBytes(d), 0, formulaTree.Token, 1, 8);
                        return;
                    }
                    else if (formulaText.ToUpper().Equals("TRUE"))
                    {
                        // Booleans are matched after upper-casing, use type 0x04, and store 1 for
                        // TRUE or 0 for FALSE in the second byte.
                        formulaTree.Token = new byte[9];
                        formulaTree.Token[0] = 0x04;
                        formulaTree.Token[1] = 0x01;
                        return;
                    }
                    else if (formulaText.ToUpper().Equals("FALSE"))
                    {
                        formulaTree.Token = new byte[9];
                        formulaTree.Token[0] = 0x04;
                        return;
                    }
                }
                // Strings are stored as UTF-16: type 2, two length bytes counting characters, a
                // flag byte of 1, then two bytes per character. Example: ab gives the 8 bytes 02
                // 02 00 01 61 00 62 00.
                formulaTree.Token = new byte[4 + formulaText.Length * 2];
                formulaTree.Token[0] = 0x02;
                Array.Copy(BitConverter.GetBytes(formulaText.Length), 0, formulaTree.Token, 1, 2);
                formulaTree.Token[3] = 0x01;
                Array.Copy(Encoding.Unicode.GetBytes(formulaText), 0, formulaTree.Token, 4, formulaText.Length * 2);

            }
        }


        /// <summary>
        /// Encodes an operand node as a string, number, DDE link, pivot field, table column, cell,
        /// area or comma-separated union. The route is chosen from the text: surrounding quotes, a
        /// numeric value, a comma, a '|', a bracketed [..] form and the position of ':' and '!' all
        /// decide the encoder. The node's Node text may be rewritten in place, for unescaped
        /// strings and union members, so it should not be reused as the original source afterwards.
        /// </summary>
        private void CreateOperandToken(FormulaTree formulaTree, RefMode refMode)
        {
            int i;
            // Needs a non-empty Node, since Node[0] is read here; CreateToken catches the empty
            // text before calling.
            if (formulaTree.Node[0] == '"' && formulaTree.Node[formulaTree.Node.Length - 1] == '"')
            {
                // More than 255 characters between the quotes is rejected because the length goes
                // in one byte. The check runs before doubled quotes are collapsed, so each escaped
                // quote counts as two characters here.
                if ((formulaTree.Node.Length - 2) > 255) throw new CellsException(ExceptionType.Formula, errMsg);
                if (formulaTree.Node == "\"\"")
                {
                    formulaTree.Token = new byte[3];
                    formulaTree.Token[0] = 0x17;
                    return;
                }
                // Strips the outer quotes and collapses each doubled quote, so "a""b" becomes a"b.
                // The node's text is replaced with this unescaped value.
                formulaTree.Node = formulaTree.Node.Substring(1, formulaTree.Node.Length - 2);
                formulaTree.Node = formulaTree.Node.Replace("\"\"", "\"");
                // If BiffStringHelper's byte form has one byte per character, the compact form is
                // kept with flag byte 0. Otherwise the text is re-encoded as UTF-16 and flag byte
                // 2 is set to 1. The length byte always counts characters, not bytes.
                byte[] temp = BiffStringHelper.GetStringData(formulaTree.Node);
                if (temp.Length == formulaTree.Node.Length) formulaTree.Token = new byte[temp.Length + 3];
                else
                {
                    temp = Encoding.Unicode.GetBytes(formulaTree.Node);
                    formulaTree.Token = new byte[temp.Length + 3];
                    formulaTree.Token[2] = 0x01;
                }
                formulaTree.Token[1] = (byte)(formulaTree.Node.Length);
                Array.Copy(temp, 0, formulaTree.Token, 3, temp.Length);
                formulaTree.Token[0] = 0x17;
            }
            else
            {
                // Unquoted text is first tried as an invariant-culture number before it is treated
                // as a reference.
                bool flag = NumberHelper.IsInvariantCultureNumber(formulaTree.Node);

                if (flag)
                {
                    double d = double.Parse(formulaTree.Node, CultureInfo.InvariantCulture);
                    // Only whole numbers from 0 to 65535 get the short integer form. Negatives,
                    // fractions and larger values are written as an 8-byte double. Examples: 7
                    // gives 1E 07 00; 2.5, -1 and 70000 give 1F followed by the double.
                    if (d < 0 || d > ushort.MaxValue || (d - (ushort)d) > double.Epsilon)
                    {
                        formulaTree.Token = new byte[9];
                        formulaTree.Token[0] = 0x1F;
                        Array.Copy(BitConverter.GetBytes(d), 0, formulaTree.Token, 1, 8);
                    }
                    else
                    {
                        ushort data = (ushort)d;
                        formulaTree.Token = new byte[3];
                        formulaTree.Token[0] = 0x1E;
                        Array.Copy(BitConverter.GetBytes(data), 0, formulaTree.Token, 1, 2);
                    }
                }
                else
                {
                    
                    // Without a comma the text is one reference-like item. With a comma it may be
                    // a union, which the else branch handles.
                    if( formulaTree.Node.IndexOf(',') == -1)
                    {
                        // DDE-style text is registered through SupbookCollection.AddDDE. The two
                        // indexes it returns are stored as ushorts at bytes 1–2 and 3–4 of a
                        // 7-byte token whose tag follows refMode.
                        if (IsDDE(formulaTree.Node))
                        {
                            int[] iarr = SupbookCollection.AddDDE(sheets, formulaTree.Node);
                            formulaTree.Token = new byte[7];
                            switch (refMode)
                            {
                                case RefMode.Reference:
                                    formulaTree.Token[0] = 0x39;
                                    break;
                                case RefMode.Value:
                                    formulaTree.Token[0] = 0x59;
                                    break;
                                case RefMode.Array:
                                    formulaTree.Token[0] = 0x79;
                                    break;
                            }
                            Array.Copy(BitConverter.GetBytes((ushort)iarr[0]), 0, formulaTree.Token, 1, 2);
                            Array.Copy(BitConverter.GetBytes((ushort)iarr[1]), 0, formulaTree.Token, 3, 2);
                            return;
                        }
                        // While a pivot object is set on the sheets, every comma-free, non-DDE
                        // operand is resolved against it instead of as a cell. When resolution
                        // fails a PivotTable exception is thrown, so ordinary references cannot be
                        // used in that context.
                        if (sheets.CurrentPivotCacheObject != null)
                        {
                            byte[] x = null;
                            if(sheets.CurrentPivotCacheObject is Aspose.Cells.Pivot.PivotCache)
                            {
                                // For a pivot cache the text is matched to a calculated-field
                                // entry. The result r is written as a 4-byte int after the two
                                // leading bytes, giving a 6-byte token.
                                Aspose.Cells.Pivot.PivotCache cache = (Aspose.Cells.Pivot.PivotCache)sheets.CurrentPivotCacheObject;
                                int r = -1;
                                r = cache.ParseCalculatedField(formulaTree.Node);
                                if (r != -1)
                                {
                                    x = new byte[6];
                                    x[0] = 0x18;
                                    x[1] = 0x1d;
                                    Array.Copy(BitConverter.GetBytes(r), 0, x, 2, 4);
                                    formulaTree.Token = x;
                                }
                                else
                                {
                                    throw new CellsException(ExceptionType.PivotTable, "References,names,and arrays are not supported in the PivotTable formulas.");
                                }
                            } 
                            else if(sheets.CurrentPivotCacheObject is Aspose.Cells.Pivot.PivotCalculatedItem)
                            {
                                // For a calculated item the text is matched with ParseSxName and
                                // the same 6-byte layout is used; -1 means the name belongs to
                                // another field and throws.
                                Aspose.Cells.Pivot.PivotCalculatedItem calculatedItem = (Aspose.Cells.Pivot.PivotCalculatedItem)sheets.CurrentPivotCacheObject;
                                int r = -1;
                                r = calculatedItem.ParseSxName(formulaTree.Node);
                                if (r != -1)
                                {
                                    x = new byte[6];
                                    x[0] = 0x18;
                                    x[1] = 0x1d;
                                    Array.Copy(BitConverter.GetBytes(r), 0, x, 2, 4);
                                    formulaTree.Token = x;
                                }
                                else
                                {
                                    throw new CellsException(ExceptionType.PivotTable, "Pivot table can only refer to items in the same field as calculated item");
                                }
                            }
                            // If the pivot object is of neither type, the method returns without
                            // setting a token.
                            return;
                        }
                        else if (IsTableColumn(formulaTree.Node))
                        {
                            // Bracketed text such as [Sales] is a table column. TableFormulaHelper
                            // fills the 14-byte token in place, may return extra bytes that are
                            // queued with the array data, and reports an unknown table through
                            // isInvalidTable.
                            formulaTree.Token = new byte[14];
                            bool isInvalidTable;
                            byte[] specialFlag = TableFormulaHelper.ParseTableColumn(formulaTree.Token, sheets, m_SheetIndex, m_StartRow, m_StartColumn, formulaTree.Node, refMode, out isInvalidTable);
                            if (specialFlag != null)
                            {
                                // Extra table bytes follow the same rule as array constants:
                                // appended to m_Arrays with their length added to m_ArrayLength.
                                m_ArrayLength += specialFlag.Length;
                                m_Arrays.Add(specialFlag);
                            }
                            if (isInvalidTable)
                                ContainsInvalidTable = true;
                            return;
                        }
                        else
                        {
                            // CheckCell decides between a single cell and an area by scanning from
                            // the end. For example, Sheet1!A1 is a cell and A1:B2 is an area.
                            bool isCell = CheckCell(formulaTree.Node);
                            if (!isCell)
                                formulaTree.Token = ParseCellArea(formulaTree, refMode);
                            else
                                formulaTree.Token = ParseRefCell(formulaTree, formulaTree.Node, refMode);

                            return;
                        }
                    }
                    else
                    {
                        // The text is split into union members. A null result or a single member
                        // is handled like the comma-free path, except that table columns are tried
                        // only when no pivot object is active.
                        string[] areas = FormulaHelper.SplitNonContiguousData(formulaTree.Node);
                        if (areas == null || areas.Length == 1)
                        {
                            if (IsDDE(formulaTree.Node))
                            {
                                int[] iarr = SupbookCollection.AddDDE(sheets, formulaTree.Node);
                                formulaTree.Token = new byte[7];
                                switch (refMode)
                                {
                                    case RefMode.Reference:
                                        formulaTree.Token[0] = 0x39;
                                        break;
                                    case RefMode.Value:
                                        formulaTree.Token[0] = 0x59;
                                        break;
                                    case RefMode.Array:
                                        formulaTree.Token[0] = 0x79;
                                        break;
                                }
                                Array.Copy(BitConverter.GetBytes((ushort)iarr[0]), 0, formulaTree.Token, 1, 2);
                                Array.Copy(BitConverter.GetBytes((ushort)iarr[1]), 0, formulaTree.Token, 3, 2);
                                return;
                            }
                            else if (sheets.CurrentPivotCacheObject == null && IsTableColumn(formulaTree.Node))
                            {
                                // Same table-column handling as the comma-free path, including the
                                // queued extra bytes and the invalid-table flag.
                                formulaTree.Token = new byte[14];
                                bool isInvalidTable;
                                byte[] specialFlag = TableFormulaHelper.ParseTableColumn(formulaTree.Token, sheets, m_SheetIndex, m_StartRow, m_StartColumn, formulaTree.Node, refMode, out isInvalidTable);
                                if (specialFlag != null)
                                {
                                    m_ArrayLength += specialFlag.Length;
                                    m_Arrays.Add(specialFlag);
                                }
                                if (isInvalidTable)
                                    ContainsInvalidTable = true;
                                return;
                            }
                            else
                            {
                                bool isCell = CheckCell(formulaTree.Node);
                                if (!isCell)
                                    formulaTree.Token = ParseCellArea(formulaTree, refMode);
                                else
                                    formulaTree.Token = ParseRefCell(formulaTree, formulaTree.Node, refMode);
                                return;
                            }

                        }
                        // Each member is encoded as a cell or an area into this same node, whose
                        // Node and Token are overwritten in turn.
                        ArrayList dataArr = new ArrayList();
                        // The length starts at 2 and each member adds its size plus one. Together
                        // that covers the 3-byte header and one 0x10 separator after every member
                        // but the first. Example: A1 (5 bytes) and B2:C3 (9 bytes) give 2 + 6 + 10
                        // = 18 bytes, with 15 in the length field.
                        int length = 2;
                        for (i = 0; i < areas.Length; i++)
                        {
                            formulaTree.Node = areas[i];
                            formulaTree.Token = null;
                            bool isCell = CheckCell(formulaTree.Node);
                            if (!isCell)
                                formulaTree.Token = ParseCellArea(formulaTree, refMode);
                            else
                                formulaTree.Token = ParseRefCell(formulaTree, formulaTree.Node, refMode);

                            // A member whose token comes back null (ParseCellArea can return null)
                            // is left out of both the list and the length.
                            if (formulaTree.Token != null)
                            {
                                dataArr.Add(formulaTree.Token);
                                length += formulaTree.Token.Length + 1;
                            }
                        }
                        formulaTree.Token = new byte[length];
                        formulaTree.Token[0] = 0x29;
                        // Bytes 1–2 hold the size of everything after the 3-byte header, hence
                        // length - 3.
                        Array.Copy(BitConverter.GetBytes((ushort)(length - 3)), 0, formulaTree.Token, 1, 2);
                        int pos = 3;
                        for (i = 0; i < dataArr.Count; i++)
                        {
                            byte[] data = (byte[])dataArr[i];
                            Array.Copy(data, 0, formulaTree.Token, pos, data.Length);
                            pos += data.Length;
                            // The separator follows each member from the second on, so the stream
                            // reads first, second, 0x10, third, 0x10: operands before the operator
                            // joining them.
                            if (i > 0)
                            {
                                formulaTree.Token[pos] = 0x10;
                                pos++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Encodes a single cell reference, local or sheet-qualified. Text that is not a cell
        /// becomes a name. Any exception thrown along the way, such as a failed int.Parse inside
        /// CellNameToIndex, also ends in CreateName.
        /// </summary>
        internal byte[] ParseRefCell(FormulaTree formulaTree, string cellNode, RefMode refMode)
        {
            int supbookIndex = 0;
            if (sheets != null && sheets.SupbookList != null && sheets.SupbookList.Count != 0)
            {
                supbookIndex = sheets.InternalSupbook;
            }
            int rowIndex = 0;
            int colIndex = 0;
            byte[] arr;
            bool isColumnAbsolute = false;
            bool isRowAbsolute = false;
            try
            {
                int index = cellNode.LastIndexOf('!');
                // A lone '!' yields the same two bytes as the #REF! error literal.
                if (index == 0 && cellNode.Length == 1)
                {
                    return new byte[2] { 0x1c, 0x17 };
                }
                // When the last '!' is the final character, as in Sheet1!#REF!, the first '!' is
                // used instead, so the sheet part is Sheet1 and the cell part is #REF!.
                if (index == cellNode.Length - 1)
                {
                    index = cellNode.IndexOf('!');
                }
                // Unqualified references become the 5-byte 2D form (tag, row, column, flags)
                // unless Force3D asks for a sheet-qualified token.
                if (index == -1 && !Force3D)
                {
                    bool isRowOnlyLocal = false;
                    bool isColOnly = false;
                    cellNode = cellNode.ToUpper();
                    // Text that is not a valid cell, for example a name like TOTAL, is encoded as
                    // a name instead.
                    if (!CellNameToIndex(cellNode, out rowIndex, out colIndex, false, ref isRowAbsolute, ref isColumnAbsolute, ref isRowOnlyLocal, ref isColOnly))
                    {
                        return CreateName(formulaTree, cellNode, refMode);
                    }

                    arr = new byte[5];
                    // With IsReference, relative parts are stored as offsets from m_StartRow and
                    // m_StartColumn. A negative offset wraps: start row 10 and row 3 give 65535 -
                    // 10 + 3 + 1 = 65529, which is -7 as a 16-bit value.
                    if (IsReference && !isRowAbsolute)
                    {
                        if (rowIndex >= this.m_StartRow)
                        {
                            Array.Copy(BitConverter.GetBytes((ushort)((rowIndex) - this.m_StartRow)), 0, arr, 1, 2);
                        }
                        else
                        {
                            Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (rowIndex) + 1)), 0, arr, 1, 2);
                        }
                    }
                    else
                    {
                        // Absolute rows, and every row when IsReference is off, are stored as the
                        // plain zero-based index in two bytes.
                        Array.Copy(BitConverter.GetBytes(rowIndex), 0, arr, 1, 2);
                    }
                    if (IsReference && !isColumnAbsolute)
                    {
                        if (colIndex >= this.m_StartColumn)
                        {
                            arr[3] = (byte)(colIndex - this.m_StartColumn);
                        }
                        else
                        {
                            // Columns wrap in 8 bits the same way: start column 5 and column 2
                            // give 255 - 5 + 2 + 1 = 253, which is -3 as a byte.
                            arr[3] = (byte)(255 - (this.m_StartColumn) + (colIndex) + 1);
                        }
                    }
                    else
                    {
                        arr[3] = (byte)colIndex;
                    }
                    // Flag byte: 0x80 marks a relative row and 0x40 a relative column, so $A1 sets
                    // only 0x80 and A1 sets 0xC0.
                    if (!(isRowAbsolute))
                    {
                        arr[4] |= 0x80;
                    }
                    if (!(isColumnAbsolute))
                    {
                        arr[4] |= 0x40;
                    }
                    // The offset-style tags 0x2c, 0x4c and 0x6c are used only when offsets were
                    // actually written, that is IsReference with at least one relative part. A
                    // fully absolute cell keeps the normal tags even when IsReference is on.
                    if (IsReference && (!(isRowAbsolute) || !(isColumnAbsolute)))
                    {
                        switch (refMode)
                        {
                            case RefMode.Reference:
                                arr[0] = 0x2c;
                                break;
                            case RefMode.Value:
                                arr[0] = 0x4c;
                                break;
                            case RefMode.Array:
                                arr[0] = 0x6c;
                                break;
                        }
                    }
                    else
                    {
                        switch (refMode)
                        {
                            case RefMode.Reference:
                                arr[0] = 0x24;
                                break;
                            case RefMode.Value:
                                arr[0] = 0x44;
                                break;
                            case RefMode.Array:
                                arr[0] = 0x64;
                                break;
                        }
                    }
                    return arr;
                }
                string sheetName = null;
                int supIndex = -1;
                string cellName = null;
                int refIndex = -1;
                int refIndex1, refsheetIndex;
                // For sheet-qualified text, quotes around the sheet name are removed.
                // FormulaHelper.ParseSheetName returns, in order, the extern-sheet index, the
                // supbook index and two sheet indexes.
                if (index != -1)
                {
                    sheetName = cellNode.Substring(0, index);

                    sheetName = RegularSheetName(sheetName);

                    cellName = cellNode.Substring(index + 1).ToUpper();

                    int[] indexs = FormulaHelper.ParseSheetName(sheets, sheetName, false, -1);
                    refIndex = indexs[0];
                    supIndex = indexs[1];
                    refIndex1 = indexs[2];
                    refsheetIndex = indexs[3];
                }
                else
                {
                    // Force3D without a sheet prefix targets the current sheet in the internal
                    // supbook and looks up its extern-sheet entry.
                    supIndex = sheets.InternalSupbook;
                    refIndex1 = refsheetIndex = m_SheetIndex;
                    refIndex = sheets.ExternSheets.FindIndex(supIndex, refIndex1, refsheetIndex, false);
                    cellName = cellNode;
                }
                // An unknown sheet makes the whole text a name rather than an error.
                if (refIndex == -1)
                {
                    return CreateName(formulaTree, cellNode, refMode);
                }
                bool isColumnOnly = false, isRowOnly = false;
                if (!CellNameToIndex(cellName, out rowIndex, out colIndex, false, ref isRowAbsolute, ref isColumnAbsolute, ref isRowOnly, ref isColumnOnly))
                {
                    // A cell part of #REF! keeps the sheet but writes a 7-byte token with tag
                    // 0x3C, 0x5C or 0x7C, the extern index, and zeroed address bytes.
                    if (cellName == "#REF!")
                    {
                        arr = new byte[7];
                        switch (refMode)
                        {
                            case RefMode.Reference:
                                arr[0] = 0x3C;
                                break;
                            case RefMode.Value:
                                arr[0] = 0x5C;
                                break;
                            case RefMode.Array:
                                arr[0] = 0x7C;
                                break;
                        }
                        Array.Copy(BitConverter.GetBytes((ushort)refIndex), 0, arr, 1, 2);
                        return arr;
                    }
                    // Other non-cell text after a sheet prefix, such as Sheet1!MyName, becomes a
                    // sheet-level or external name through CreateExternNameFunction.
                    return CreateExternNameFunction(sheets, supIndex, refIndex, refIndex1, cellName, formulaTree.Type, refMode);
                }
                arr = new byte[7];
                // Force3D treats both parts as absolute, so no offsets or relative flags are
                // written for this token.
                if (Force3D)
                {
                    isRowAbsolute = isColumnAbsolute = true;
                }
                // The address starts at byte 3, after the tag and the two-byte extern-sheet index
                // written below.
                FillCellAddress(arr, 3, rowIndex, colIndex, isRowAbsolute, isColumnAbsolute);
                switch (refMode)
                {
                    case RefMode.Reference:
                        arr[0] = 0x3A;
                        break;
                    case RefMode.Value:
                        arr[0] = 0x5A;
                        break;
                    case RefMode.Array:
                        arr[0] = 0x7A;
                        break;
                }
                Array.Copy(BitConverter.GetBytes((ushort)refIndex), 0, arr, 1, 2);
                return arr;
            }
            catch (Exception)
            {
                return CreateName(formulaTree, cellNode, refMode);
            }
        }

        /// <summary>
        /// Writes a 4-byte cell address at offset: the row in two bytes, the column in one, then a
        /// flag byte with 0x40 for a relative column and 0x80 for a relative row. When IsReference
        /// is set, relative parts use the same wrap-around offsets as ParseRefCell. Flags are OR-ed
        /// in, so the flag byte must start at zero.
        /// </summary>
        internal void FillCellAddress(byte[] data, int offset, int row, int column, bool isRowAbsolute, bool isColumnAbsolute)
        {
            if (IsReference && !isRowAbsolute)
            {
                if (row >= this.m_StartRow)
                {
                    Array.Copy(BitConverter.GetBytes((ushort)((row) - this.m_StartRow)), 0, data, offset, 2);
                }
                else
                {
                    Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (row) + 1)), 0, data, offset, 2);
                }
            }
            else
            {
                // BitConverter.GetBytes of an int gives four bytes; only the first two are copied,
                // which on a little-endian machine are the low 16 bits of the row.
                Array.Copy(BitConverter.GetBytes(row), 0, data, offset, 2);
            }
            if (IsReference && !isColumnAbsolute)
            {
                if (column >= this.m_StartColumn)
                {
                    data[offset + 2] = (byte)(column - this.m_StartColumn);
                }
                else
                {
                    data[offset + 2] = (byte)(255 - (this.m_StartColumn) + (column) + 1);
                }
            }
            else
            {
                data[offset + 2] = (byte)column;
            }
            if (!isColumnAbsolute)
            {
                data[offset + 3] |= 0x40;
            }
            if (!isRowAbsolute)
            {
                data[offset + 3] |= 0x80;
            }
        }

        #region Helper functions
        /// <summary>
        /// Parse node which printed like: A4:Z5 or A2:A5,A8:A9 or sheet1!a1:Z5 or sheet1:sheet3!A5
        /// </summary>
        private byte[] ParseCellArea(FormulaTree formulaTree, RefMode refMode)
        {
            // Without a colon the text is a single reference after all and goes to ParseRefCell.
            int index = formulaTree.Node.IndexOf(':');
            if (index == -1) return ParseRefCell(formulaTree, formulaTree.Node, refMode);
            int index1 = formulaTree.Node.LastIndexOf(':');
            // If the first ':' is followed by a backslash, the last ':' is used as the split point
            // instead.
            if (index != formulaTree.Node.Length - 1 && formulaTree.Node[index + 1] == '\\')
            {
                index = index1;
            }
            int i = formulaTree.Node.LastIndexOf('!');

            // With one split point, the part before it may carry a sheet. For example,
            // Sheet1!A1:B2 goes to the sheet-prefixed Create3DArea with '!' at position 6, while
            // A1:B2 goes to Create2DArea.
            if (index == index1)
            {
                string s1 = formulaTree.Node.Substring(0, index);
                string s2 = formulaTree.Node.Substring(index + 1).TrimEnd();
                if (s1 == null || s2 == null) return null;
                i = s1.LastIndexOf('!');
                if (i == -1) return Create2DArea(formulaTree, s1, s2, refMode);
                else return Create3DArea(formulaTree, s1, s2, i, refMode);
            }
            else
            {
                // Several colons and no '!': a chain such as A1:B2:C3 is split and encoded in
                // pairs. Pairs become 2D areas, a leftover piece becomes a single cell, and every
                // item after the first is followed by 0x11, the ':' operator byte. A1:B2:C3 gives
                // the 9-byte area, the 5-byte cell and one 0x11, 15 bytes in all.
                if (i == -1)
                {
                    string[] isArea = formulaTree.Node.Split(':');
                    ArrayList areaArr = new ArrayList();
                    int areaLength = 0;
                    for (int j = 0; j < isArea.Length; j += 2)
                    {
                        byte[] data = null;
                        if (j + 1 >= isArea.Length)
                        {
                            data = ParseRefCell(formulaTree, isArea[j], refMode);
                        }
                        else
                        {
                            data = Create2DArea(formulaTree, isArea[j], isArea[j + 1], refMode);
                        }
                        areaArr.Add(data);
                        areaLength += data.Length;
                        if (j != 0)
                        {
                            areaLength++;
                        }
                    }
                    byte[] arr = new byte[areaLength];
                    int pos = 0;
                    for (int j = 0; j < areaArr.Count; j++)
                    {
                        byte[] data = (byte[])areaArr[j];
                        Array.Copy(data, 0, arr, pos, data.Length);
                        pos += data.Length;
                        if (j != 0)
                        {
                            arr[pos++] = 0x11;
                        }
                    }

                    return arr;
                }
                else
                {
                    // Several colons with a '!': a sheet range like Sheet1:Sheet3!A1:B2. It is
                    // split at the first colon, the last '!' and the last colon into Sheet1,
                    // Sheet3, A1 and B2.
                    string sheetName0 = formulaTree.Node.Substring(0, index);
                    string sheetName1 = formulaTree.Node.Substring(index + 1, i - index - 1);
                    string cellName0 = formulaTree.Node.Substring(i + 1, index1 - i - 1);
                    string cellName1 = formulaTree.Node.Substring(index1 + 1);
                    return Create3DArea(formulaTree, sheetName0, sheetName1, cellName0, cellName1, refMode);
                }
            }
        }

        /// <summary>
        /// Create a two-dimension area.
        /// </summary>
        internal byte[] Create2DArea(FormulaTree formulaTree, string firstCell, string secondCell, RefMode refMode)
        {
            // 9-byte layout: tag, first row (2), last row (2), first column (1), its flags (1),
            // last column (1), its flags (1).
            byte[] arr = new byte[9];
            bool isFirstColumnAbsolute = false;
            bool isFirstRowAbsolute = false;
            bool isFirstColumnOnly = false;
            bool isFirstRowOnly = false;
            int firstRowIndex, firstColIndex;

            bool isSecondColumnAbsolute = false;
            bool isSecondRowAbsolute = false;
            bool isSecondColumnOnly = false;
            bool isSecondRowOnly = false;
            try
            {
                int secondRowIndex, secondColIndex;
                // isInArea is true, so whole-row and whole-column endpoints such as 3 or B are
                // accepted here.
                bool firstcellsNodes = CellNameToIndex(firstCell, out firstRowIndex, out firstColIndex, true, ref isFirstRowAbsolute,
                     ref isFirstColumnAbsolute, ref isFirstRowOnly, ref isFirstColumnOnly);
                bool secondcellsNodes = CellNameToIndex(secondCell, out secondRowIndex, out secondColIndex, true, ref isSecondRowAbsolute, ref isSecondColumnAbsolute,
                     ref isSecondRowOnly, ref isSecondColumnOnly);

                // If either endpoint is not a cell, or the two are of different kinds (e.g. A1:3
                // or A1:Name), each endpoint is encoded on its own and joined with 0x11, the ':'
                // operator byte. Value mode is promoted to Reference so the operator receives
                // references; Array is kept.
                if (firstcellsNodes == false || secondcellsNodes == false || isFirstRowOnly != isSecondRowOnly ||
                    isFirstColumnOnly != isSecondColumnOnly)
                {
                    if (!(refMode == RefMode.Array))
                    {
                        refMode = RefMode.Reference;
                    }
                    // The node's text is overwritten with each endpoint before encoding, so
                    // ParseRefCell and any name fallback see the endpoint alone.
                    formulaTree.Node = firstCell;
                    formulaTree.Token = null;

                    byte[] dataFirst = ParseRefCell(formulaTree, formulaTree.Node, refMode);
                    formulaTree.Node = secondCell;
                    formulaTree.Token = null;
                    byte[] dataSecond = ParseRefCell(formulaTree, formulaTree.Node, refMode);
                    arr = new byte[dataFirst.Length + dataSecond.Length + 1];

                    Array.Copy(dataFirst, 0, arr, 0, dataFirst.Length);
                    Array.Copy(dataSecond, 0, arr, dataFirst.Length, dataSecond.Length);
                    arr[arr.Length - 1] = 0x11;
                    return arr;
                }


                // Force3D turns every part absolute, so the area stores plain indexes and no
                // relative flags.
                if (Force3D) isFirstColumnAbsolute = isFirstRowAbsolute = isSecondColumnAbsolute = isSecondRowAbsolute = true;

                // A row-only start (e.g. 3:5) leaves the first column at 0 and sets the last
                // column byte to 0xff, spanning every column.
                if (isFirstRowOnly)
                {
                    if (IsReference && !isFirstRowAbsolute)
                    {
                        if (firstRowIndex >= this.m_StartRow)
                        {
                            Array.Copy(BitConverter.GetBytes((ushort)((firstRowIndex) - this.m_StartRow)), 0, arr, 1, 2);
                        }
                        else
                        {
                            Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (firstRowIndex) + 1)), 0, arr, 1, 2);
                        }
                    }
                    else
                        Array.Copy(BitConverter.GetBytes(firstRowIndex), 0, arr, 1, 2);
                    arr[7] = 0xff;
                    if (!(isFirstRowAbsolute)) arr[6] |= 0x80;
                }
                else if (isFirstColumnOnly)
                {
                    // A column-only start (e.g. B:D) leaves the first row at 0 and sets the last
                    // row to 0xffff, spanning every row.
                    arr[3] = 0xff;
                    arr[4] = 0xff;
                    if (IsReference && !isFirstColumnAbsolute)
                    {
                        if (firstColIndex >= this.m_StartColumn)
                        {
                            arr[5] = (byte)(firstColIndex - this.m_StartColumn);
                        }
                        else
                        {
                            arr[5] = (byte)(255 - (this.m_StartColumn) + (firstColIndex) + 1);
                        }
                    }
                    else
                        arr[5] = (byte)firstColIndex;
                    if (!(isFirstColumnAbsolute)) arr[6] |= 0x40;
                }
                else
                {
                    // An ordinary first corner writes both its row and its column, each with its
                    // own relative flag in byte 6.
                    if (IsReference && !isFirstRowAbsolute)
                    {
                        if (firstRowIndex >= this.m_StartRow)
                        {
                            Array.Copy(BitConverter.GetBytes((ushort)((firstRowIndex) - this.m_StartRow)), 0, arr, 1, 2);
                        }
                        else
                        {
                            Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (firstRowIndex) + 1)), 0, arr, 1, 2);
                        }
                    }
                    else
                        Array.Copy(BitConverter.GetBytes(firstRowIndex), 0, arr, 1, 2);
                    if (IsReference && !isFirstColumnAbsolute)
                    {
                        if (firstColIndex >= this.m_StartColumn)
                        {
                            arr[5] = (byte)(firstColIndex - this.m_StartColumn);
                        }
                        else
                        {
                            arr[5] = (byte)(255 - (this.m_StartColumn) + (firstColIndex) + 1);
                        }
                    }
                    else
                        arr[5] = (byte)firstColIndex;
                    if (!(isFirstRowAbsolute)) arr[6] |= 0x80;
                    if (!(isFirstColumnAbsolute)) arr[6] |= 0x40;
                }
                // The second corner fills the last-row and last-column slots in the same three
                // ways, with its flags in byte 8.
                if (isSecondRowOnly)
                {
                    if (IsReference && !isSecondRowAbsolute)
                    {
                        if (secondRowIndex >= this.m_StartRow)
                        {
                            Array.Copy(BitConverter.GetBytes((ushort)((secondRowIndex) - this.m_StartRow)), 0, arr, 3, 2);
                        }
                        else
                        {
                            Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (secondRowIndex) + 1)), 0, arr, 3, 2);
                        }
                    }
                    else
                        Array.Copy(BitConverter.GetBytes(secondRowIndex), 0, arr, 3, 2);
                    if (!(isSecondRowAbsolute)) arr[8] |= 0x80;
                }
                else if (isSecondColumnOnly)
                {
                    if (IsReference && !isSecondColumnAbsolute)
                    {
                        if (secondColIndex >= this.m_StartColumn)
                        {
                            arr[7] = (byte)(secondColIndex - this.m_StartColumn);
                        }
                        else
                        {
                            arr[7] = (byte)(255 - (this.m_StartColumn) + (secondColIndex) + 1);
                        }
                    }
                    else
                        arr[7] = (byte)secondColIndex;
                    if (!(isSecondColumnAbsolute)) arr[8] |= 0x40;
                }
                else
                {
                    if (IsReference && !isSecondRowAbsolute)
                    {
                        if (secondRowIndex >= this.m_StartRow)
                        {
                            Array.Copy(BitConverter.GetBytes((ushort)((secondRowIndex) - this.m_StartRow)), 0, arr, 3, 2);
                        }
                        else
                        {
                            Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (secondRowIndex) + 1)), 0, arr, 3, 2);
                        }
                    }
                    else
                        Array.Copy(BitConverter.GetBytes(secondRowIndex), 0, arr, 3, 2);
                    if (IsReference && !isSecondColumnAbsolute)
                    {
                        if (secondColIndex >= this.m_StartColumn)
                        {
                            arr[7] = (byte)(secondColIndex - this.m_StartColumn);
                        }
                        else
                        {
                            arr[7] = (byte)(255 - (this.m_StartColumn) + (secondColIndex) + 1);
                        }
                    }
                    else
                        arr[7] = (byte)secondColIndex;
                    if (!(isSecondRowAbsolute)) arr[8] |= 0x80;
                    if (!(isSecondColumnAbsolute)) arr[8] |= 0x40;
                }
            }
            catch (Exception)
            {
                // Any parsing or conversion failure above surfaces as the shared formula error.
                throw new CellsException(ExceptionType.Formula, errMsg);
            }
            // Force3D widens the token to 11 bytes. A two-byte extern-sheet index for the current
            // sheet is inserted after the tag, and the address bytes shift right by two.
            if (Force3D)
            {
                byte[] temp = new byte[arr.Length + 2];
                // The extern-sheet entry is looked up here, not added.
                int externIndex = sheets.ExternSheets.FindIndex(sheets.InternalSupbook, m_SheetIndex, m_SheetIndex, false);
                Array.Copy(BitConverter.GetBytes(externIndex), 0, temp, 1, 2);
                Array.Copy(arr, 1, temp, 3, arr.Length - 1);
                arr = temp;
                switch (refMode)
                {
                    case RefMode.Reference:
                        arr[0] = 0x3b;
                        break;
                    case RefMode.Value:
                        arr[0] = 0x5b;
                        break;
                    case RefMode.Array:
                        arr[0] = 0x7b;
                        break;
                }
                return arr;
            }
            else
            {
                // The offset tags are chosen whenever IsReference is set; unlike ParseRefCell,
                // this does not depend on whether any part is relative.
                if (IsReference)
                {
                    switch (refMode)
                    {
                        case RefMode.Reference:
                            arr[0] = 0x2d;
                            break;
                        case RefMode.Value:
                            arr[0] = 0x4d;
                            break;
                        case RefMode.Array:
                            arr[0] = 0x6d;
                            break;
                    }
                }
                else
                {
                    switch (refMode)
                    {
                        case RefMode.Reference:
                            arr[0] = 0x25;
                            break;
                        case RefMode.Value:
                            arr[0] = 0x45;
                            break;
                        case RefMode.Array:
                            arr[0] = 0x65;
                            break;
                    }
                }
                return arr;
            }
        }

        /// <summary>
        /// Parse cell name into row and column indexes
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="row">Row index</param>
        /// <param name="column">Column index</param>
        private void GetRowColumn(string cellName, out int row, out int column, bool isFirst)
        {
            // Letters first: a trailing digit means a full cell name; otherwise it is a whole
            // column, with row 0 for the first corner and 65535 for the second. Digits first: a
            // whole row, made zero-based, with column 0 or 255. Example: 5 as the second corner
            // gives row 4 and column 255.
            if (cellName[0] >= 'A' && cellName[0] <= 'Z')
            {
                if (cellName[cellName.Length - 1] >= '0' && cellName[cellName.Length - 1] <= '9')
                {
                    CellsHelper.CellNameToIndex(cellName, out row, out column);
                }
                else
                {
                    column = CellsHelper.ColumnNameToIndex(cellName);
                    if (isFirst) row = 0;
                    else row = 65535;

                }
            }
            else
            {
                row = int.Parse(cellName);
                row = row - 1;
                if (isFirst) column = 0;
                else column = 255;
            }

        }

        private string RegularSheetName(string sheetName0)
        {
            // Removes surrounding single quotes and collapses doubled quotes, so 'It''s' becomes
            // It's. Unquoted names pass through unchanged.
            string sheetName = sheetName0;
            if (sheetName[0] == '\'' && sheetName[sheetName.Length - 1] == '\'')
            {
                sheetName = sheetName.Substring(1, sheetName.Length - 2);
                sheetName = sheetName.Replace("''", "'");
            }
            return sheetName;
        }

        /// <summary>
        /// create a three-dimension area
        /// </summary>
        private byte[] Create3DArea(FormulaTree formulaTree, string firstSheet, string secondSheet, string firstCell, string secondCell, RefMode refMode)
        {
            // Uses the position of the first internal supbook; it stays 0 when there is no supbook
            // list.
            int supIndex = 0;
            if (sheets.SupbookList != null && sheets.SupbookList.Count != 0)
            {
                for (int i = 0; i < sheets.SupbookList.Count; i++)
                {
                    SupbookData supbook = sheets.SupbookList[i];
                    if (supbook.IsInternal)
                    {
                        supIndex = i;
                        break;
                    }
                }
            }
            try
            {
                // Sheet names are compared upper-cased after quotes are removed, so 'sheet1' and
                // Sheet1 match the same sheet.
                string sheetName = firstSheet;
                sheetName = RegularSheetName(sheetName).ToUpper();
                bool isExist = false;
                int i;


                int indexFirst = 0, indexLast = 0;
                for (i = 0; i < sheets.Count; i++)
                {
                    if (sheets[i].Name.ToUpper() == sheetName)
                    {
                        isExist = true;
                        indexFirst = i;
                        break;
                    }
                }
                // The first sheet must exist in this workbook.
                if (!isExist) throw new CellsException(ExceptionType.Formula, String.Concat("Invalid formula:", formulaTree.Node));
                sheetName = secondSheet;
                sheetName = RegularSheetName(sheetName).ToUpper();
                isExist = false;
                for (i = 0; i < sheets.Count; i++)
                {
                    if (sheets[i].Name.ToUpper() == sheetName)
                    {
                        indexLast = i;
                        isExist = true;
                        break;
                    }
                }
                // The last sheet must exist and must not come before the first, so Sheet3:Sheet1
                // is rejected.
                if (!isExist || indexLast < indexFirst) throw new CellsException(ExceptionType.Formula, String.Concat("Invalid formula : ", CellsHelper.CellIndexToName(this.StartRow, this.StartColumn)));
                // An existing extern-sheet entry for the sheet span is reused; otherwise a new one
                // is added to the workbook's shared list.
                int externRefIndex = sheets.ExternSheets.FindIndex(supIndex, indexFirst, indexLast, false);
                if (externRefIndex == -1)
                {
                    externRefIndex = sheets.ExternSheets.AddREF((ushort)supIndex, (ushort)indexFirst, (ushort)indexLast);
                }
                // 11-byte layout: tag, extern index (2), first row (2), last row (2), first
                // column, its flags, last column, its flags.
                byte[] arr = new byte[11];
                Array.Copy(BitConverter.GetBytes((ushort)externRefIndex), 0, arr, 1, 2);
                bool isColumnAbsolute = false;
                bool isRowAbsolute = false;
                bool isColumnOnly = false;
                bool isRowOnly = false;
                try
                {
                    int rowIndex;
                    int colIndex;
                    CellNameToIndex(firstCell, out rowIndex, out colIndex, true, ref isRowAbsolute, ref isColumnAbsolute, ref isRowOnly, ref isColumnOnly);
                    if (Force3D) { isRowAbsolute = isColumnAbsolute = true; }
                    // Whole-row, whole-column and ordinary first corners are written the same way
                    // as in Create2DArea, shifted two bytes right.
                    if (isRowOnly)
                    {
                        if (IsReference && !isRowAbsolute)
                        {
                            if (rowIndex >= this.m_StartRow)
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)((rowIndex) - this.m_StartRow)), 0, arr, 3, 2);
                            }
                            else
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (rowIndex) + 1)), 0, arr, 3, 2);
                            }
                        }
                        else
                            Array.Copy(BitConverter.GetBytes(rowIndex), 0, arr, 3, 2);
                        arr[9] = 0xff;
                        if (!(isRowAbsolute)) arr[8] |= 0x80;
                    }
                    else if (isColumnOnly)
                    {
                        arr[5] = 0xff;
                        arr[6] = 0xff;
                        if (IsReference && !isColumnAbsolute)
                        {
                            if (colIndex >= this.m_StartColumn)
                            {
                                arr[7] = (byte)(colIndex - this.m_StartColumn);
                            }
                            else
                            {
                                arr[7] = (byte)(255 - (this.m_StartColumn) + (colIndex) + 1);
                            }
                        }
                        else
                            arr[7] = (byte)colIndex;
                        if (!(isColumnAbsolute)) arr[8] |= 0x40;
                    }
                    else
                    {
                        if (IsReference && !isRowAbsolute)
                        {
                            if (rowIndex >= this.m_StartRow)
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)((rowIndex) - this.m_StartRow)), 0, arr, 3, 2);
                            }
                            else
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (rowIndex) + 1)), 0, arr, 3, 2);
                            }
                        }
                        else
                            Array.Copy(BitConverter.GetBytes(rowIndex), 0, arr, 3, 2);
                        if (IsReference && !isColumnAbsolute)
                        {
                            if (colIndex >= this.m_StartColumn)
                            {
                                arr[7] = (byte)(colIndex - this.m_StartColumn);
                            }
                            else
                            {
                                arr[7] = (byte)(255 - (this.m_StartColumn) + (colIndex) + 1);
                            }
                        }
                        else
                            arr[7] = (byte)colIndex;
                        if (!(isRowAbsolute)) arr[8] |= 0x80;
                        if (!(isColumnAbsolute)) arr[8] |= 0x40;
                    }
                    // The first corner's kind is saved because the flags are reset before the
                    // second corner is parsed. Mixed kinds such as A1:3 then throw.
                    bool beforeIsRowOnly = isRowOnly;
                    bool beforeIsColumnOnly = isColumnOnly;
                    isColumnAbsolute = false;
                    isRowAbsolute = false;
                    isColumnOnly = false;
                    isRowOnly = false;
                    CellNameToIndex(secondCell, out rowIndex, out colIndex, true, ref isRowAbsolute, ref isColumnAbsolute, ref isRowOnly, ref isColumnOnly);
                    if (Force3D) { isRowAbsolute = isColumnAbsolute = true; }
                    if (beforeIsRowOnly != isRowOnly || beforeIsColumnOnly != isColumnOnly) throw new CellsException(ExceptionType.Formula, "Invalid formula.");
                    if (isRowOnly)
                    {
                        if (IsReference && !isRowAbsolute)
                        {
                            if (rowIndex >= this.m_StartRow)
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)((rowIndex) - this.m_StartRow)), 0, arr, 5, 2);
                            }
                            else
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (rowIndex) + 1)), 0, arr, 5, 2);
                            }
                        }
                        else
                            Array.Copy(BitConverter.GetBytes(rowIndex), 0, arr, 5, 2);
                        if (!(isRowAbsolute)) arr[10] |= 0x80;
                    }
                    else if (isColumnOnly)
                    {
                        if (IsReference && !isColumnAbsolute)
                        {
                            if (colIndex >= this.m_StartColumn)
                            {
                                arr[9] = (byte)(colIndex - this.m_StartColumn);
                            }
                            else
                            {
                                arr[9] = (byte)(255 - (this.m_StartColumn) + (colIndex) + 1);
                            }
                        }
                        else
                            arr[9] = (byte)colIndex;
                        if (!(isColumnAbsolute)) arr[10] |= 0x40;
                    }
                    else
                    {
                        if (IsReference && !isRowAbsolute)
                        {
                            if (rowIndex >= this.m_StartRow)
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)((rowIndex) - this.m_StartRow)), 0, arr, 5, 2);
                            }
                            else
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (rowIndex) + 1)), 0, arr, 5, 2);
                            }
                        }
                        else
                            Array.Copy(BitConverter.GetBytes(rowIndex), 0, arr, 5, 2);
                        if (IsReference && !isColumnAbsolute)
                        {
                            if (colIndex >= this.m_StartColumn)
                            {
                                arr[9] = (byte)(colIndex - this.m_StartColumn);
                            }
                            else
                            {
                                arr[9] = (byte)(255 - (this.m_StartColumn) + (colIndex) + 1);
                            }
                        }
                        else
                            arr[9] = (byte)colIndex;
                        if (!(isRowAbsolute)) arr[10] |= 0x80;
                        if (!(isColumnAbsolute)) arr[10] |= 0x40;
                    }


                }
                catch (Exception)
                {
                    throw new CellsException(ExceptionType.Formula, errMsg);
                }
                // The tag is set to 0x3B here without consulting refMode.
                arr[0] = 0x3B;
                return arr;
            }
            catch (Exception)
            {
                // Both the inner parsing errors and the sheet checks above, including their own
                // messages, are replaced here, so callers see only errMsg.
                throw new CellsException(ExceptionType.Formula, errMsg);
            }
        }

        /// <summary>
        /// Create a three-dimension area whose sheet name is the part of the first cell before the exclamation mark.
        /// </summary>
        private byte[] Create3DArea(FormulaTree formulaTree, string firstCell, string secondCell, int excalmPos, RefMode refMode)
        {
            // If the second corner also names a sheet, as in Sheet1!A1:Sheet2!B2, the two cells
            // are encoded as separate references and joined with 0x11, both in Reference mode.
            if (secondCell.IndexOf('!') != -1)
            {
                byte[] dataFirst = ParseRefCell(formulaTree, firstCell, RefMode.Reference);
                byte[] dataSecond = ParseRefCell(formulaTree, secondCell, RefMode.Reference);
                byte[] result = new byte[dataFirst.Length + dataSecond.Length + 1];
                Array.Copy(dataFirst, result, dataFirst.Length);
                Array.Copy(dataSecond, 0, result, dataFirst.Length, dataSecond.Length);
                result[result.Length - 1] = 0x11;
                return result;
            }
            // Looks up the internal supbook the same way as the sheet-range overload; it is used
            // only when the sheet is not found.
            int supIndex = 0;
            if (sheets.SupbookList != null && sheets.SupbookList.Count != 0)
            {
                for (int i = 0; i < sheets.SupbookList.Count; i++)
                {
                    SupbookData supbook = sheets.SupbookList[i];
                    if (supbook.IsInternal)
                    {
                        supIndex = i;
                        break;
                    }
                }
            }
            try
            {
                // excalmPos splits the first cell into its sheet and cell parts; the sheet part is
                // unquoted before lookup.
                string sheetName = firstCell.Substring(0, excalmPos);
                sheetName = RegularSheetName(sheetName);
                int[] indexs = FormulaHelper.ParseSheetName(sheets, sheetName, false, -1);
                int externRefIndex = indexs[0];
                // An unknown sheet falls back to ExternSheets.FindIndex with the internal supbook
                // and -1.
                if (externRefIndex == -1)
                {
                    externRefIndex = sheets.ExternSheets.FindIndex(supIndex, -1);
                }
                // Same 11-byte layout as the sheet-range overload: tag, extern index, two rows,
                // then each column with its flag byte.
                byte[] arr = new byte[11];
                Array.Copy(BitConverter.GetBytes((ushort)externRefIndex), 0, arr, 1, 2);
                // From here firstCell holds only the cell part, e.g. A1 from Sheet1!A1.
                firstCell = firstCell.Substring(excalmPos + 1);
                bool isRowAbsolute = false;
                bool isColumnAbsolute = false;
                bool isRowOnly = false;
                bool isColumnOnly = false;
                try
                {
                    int rowIndex;
                    int colIndex;
                    CellNameToIndex(firstCell, out rowIndex, out colIndex, true, ref isRowAbsolute, ref isColumnAbsolute, ref isRowOnly, ref isColumnOnly);
                    if (Force3D) { isRowAbsolute = isColumnAbsolute = true; }
                    if (isRowOnly)
                    {
                        if (IsReference && !isRowAbsolute)
                        {
                            if (rowIndex >= this.m_StartRow)
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)((rowIndex) - this.m_StartRow)), 0, arr, 3, 2);
                            }
                            else
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (rowIndex) + 1)), 0, arr, 3, 2);
                            }
                        }
                        else
                            Array.Copy(BitConverter.GetBytes(rowIndex), 0, arr, 3, 2);
                        arr[9] = 0xff;
                        if (!(isRowAbsolute)) arr[8] |= 0x80;
                    }
                    else if (isColumnOnly)
                    {
                        arr[5] = 0xff;
                        arr[6] = 0xff;
                        if (IsReference && !isColumnAbsolute)
                        {
                            if (colIndex >= this.m_StartColumn)
                            {
                                arr[7] = (byte)(colIndex - this.m_StartColumn);
                            }
                            else
                            {
                                arr[7] = (byte)(255 - (this.m_StartColumn) + (colIndex) + 1);
                            }
                        }
                        else
                            arr[7] = (byte)colIndex;
                        if (!(isColumnAbsolute)) arr[8] |= 0x40;
                    }
                    else
                    {
                        if (IsReference && !isRowAbsolute)
                        {
                            if (rowIndex >= this.m_StartRow)
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)((rowIndex) - this.m_StartRow)), 0, arr, 3, 2);
                            }
                            else
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (rowIndex) + 1)), 0, arr, 3, 2);
                            }
                        }
                        else
                            Array.Copy(BitConverter.GetBytes(rowIndex), 0, arr, 3, 2);
                        if (IsReference && !isColumnAbsolute)
                        {
                            if (colIndex >= this.m_StartColumn)
                            {
                                arr[7] = (byte)(colIndex - this.m_StartColumn);
                            }
                            else
                            {
                                arr[7] = (byte)(255 - (this.m_StartColumn) + (colIndex) + 1);
                            }
                        }
                        else
                            arr[7] = (byte)colIndex;
                        if (!(isRowAbsolute)) arr[8] |= 0x80;
                        if (!(isColumnAbsolute)) arr[8] |= 0x40;
                    }
                    bool beforeIsRowOnly = isRowOnly;
                    bool beforeIsColumnOnly = isColumnOnly;
                    isRowAbsolute = false;
                    isColumnAbsolute = false;
                    isRowOnly = false;
                    isColumnOnly = false;
                    CellNameToIndex(secondCell, out rowIndex, out colIndex, true, ref isRowAbsolute, ref isColumnAbsolute, ref isRowOnly, ref isColumnOnly);
                    if (Force3D) { isRowAbsolute = isColumnAbsolute = true; }
                    // As in the other overload, a first and a second corner of different kinds
                    // throw.
                    if (beforeIsRowOnly != isRowOnly || beforeIsColumnOnly != isColumnOnly) throw new CellsException(ExceptionType.Formula, "Invalid formula.");
                    if (isRowOnly)
                    {
                        if (IsReference && !isRowAbsolute)
                        {
                            if (rowIndex >= this.m_StartRow)
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)((rowIndex) - this.m_StartRow)), 0, arr, 5, 2);
                            }
                            else
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (rowIndex) + 1)), 0, arr, 5, 2);
                            }
                        }
                        else
                            Array.Copy(BitConverter.GetBytes(rowIndex), 0, arr, 5, 2);
                        if (!(isRowAbsolute)) arr[10] |= 0x80;
                    }
                    else if (isColumnOnly)
                    {
                        if (IsReference && !isColumnAbsolute)
                        {
                            if (colIndex >= this.m_StartColumn)
                            {
                                arr[9] = (byte)(colIndex - this.m_StartColumn);
                            }
                            else
                            {
                                arr[9] = (byte)(255 - (this.m_StartColumn) + (colIndex) + 1);
                            }
                        }
                        else
                            arr[9] = (byte)colIndex;
                        if (!(isColumnAbsolute)) arr[10] |= 0x40;
                    }
                    else
                    {
                        if (IsReference && !isRowAbsolute)
                        {
                            if (rowIndex >= this.m_StartRow)
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)((rowIndex) - this.m_StartRow)), 0, arr, 5, 2);
                            }
                            else
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)(65535 - (this.m_StartRow) + (rowIndex) + 1)), 0, arr, 5, 2);
                            }
                        }
                        else
                            Array.Copy(BitConverter.GetBytes(rowIndex), 0, arr, 5, 2);
                        if (IsReference && !isColumnAbsolute)
                        {
                            if (colIndex >= this.m_StartColumn)
                            {
                                arr[9] = (byte)(colIndex - this.m_StartColumn);
                            }
                            else
                            {
                                arr[9] = (byte)(255 - (this.m_StartColumn) + (colIndex) + 1);
                            }
                        }
                        else
                            arr[9] = (byte)colIndex;
                        if (!(isRowAbsolute)) arr[10] |= 0x80;
                        if (!(isColumnAbsolute)) arr[10] |= 0x40;
                    }
                }
                catch (Exception)
                {
                    throw new CellsException(ExceptionType.Formula, errMsg);
                }
                // Unlike the sheet-range overload, this tag follows refMode.
                switch (refMode)
                {
                    case RefMode.Reference:
                        arr[0] = 0x3B;
                        break;
                    case RefMode.Value:
                        arr[0] = 0x5B;
                        break;
                    case RefMode.Array:
                        arr[0] = 0x7B;
                        break;
                }
                return arr;
            }
            catch (Exception)
            {
                throw new CellsException(ExceptionType.Formula, errMsg);
            }
        }

        /// <summary>
        /// SUM has its own encoder. With arguments it writes a variable-argument token with index 4
        /// and the argument count, using the Array tag only for Array mode and the Value tag
        /// otherwise. Example: SUM(A1:B2,C1) gives 42 02 04 00.
        /// </summary>
        private RefMode[] CreateSUMFunc(FormulaTree formulaTree, RefMode refMode)
        {
            // With no children the token is 19 10 followed by two zero bytes instead.
            if (formulaTree.Children == null || formulaTree.Children.Count == 0)
            {
                formulaTree.Token = new byte[4];
                formulaTree.Token[0] = 0x19;
                formulaTree.Token[1] = 0x10;
            }
            else
            {
                // More than 255 arguments cannot fit in the count byte and are rejected.
                if (formulaTree.Children.Count > 255) throw new CellsException(ExceptionType.Formula, errMsg);
                formulaTree.Token = new byte[4];
                switch (refMode)
                {
                    case RefMode.Array:
                        formulaTree.Token[0] = 0x62;
                        break;
                    default:
                        formulaTree.Token[0] = 0x42;
                        break;
                }
                formulaTree.Token[1] = (byte)formulaTree.Children.Count;
                formulaTree.Token[2] = 0x04;
            }
            // Returns FunctionInfo.R for the arguments in both branches.
            return FunctionInfo.R;
        }

        #region CreateVarFunc

        /// <summary>
        /// 4-byte token: a tag chosen from refMode, the argument count, and the two-byte function
        /// index. The modes for the children come from
        /// FormulaHelper.GetBuiltInFunctionParamsRefMode, which also receives the tree.
        /// </summary>
        private RefMode[] CreateVarFunc(FormulaTree formulaTree, ushort funcIndex, RefMode refMode, FormulaOType formulaType)
        {
            formulaTree.Token = new byte[4];
            switch (refMode)
            {
                case RefMode.Array:
                    formulaTree.Token[0] = 0x62;
                    break;
                case RefMode.Reference:
                    formulaTree.Token[0] = 0x22;
                    break;
                case RefMode.Value:
                    formulaTree.Token[0] = 0x42;
                    break;
            }
            // With no children the count byte stays 0.
            if (formulaTree.Children != null && formulaTree.Children.Count != 0)
            {
                // The count is cast to a byte; the checks in CreateToken bound it for most
                // functions.
                formulaTree.Token[1] = (byte)(formulaTree.Children.Count);

            }
            // The index is little-endian, so 0x159 becomes 59 01.
            Array.Copy(BitConverter.GetBytes(funcIndex), 0, formulaTree.Token, 2, 2);
            return FormulaHelper.GetBuiltInFunctionParamsRefMode(funcIndex, formulaType, formulaTree);
        }

        #endregion

        #region CreateFixFunc

        /// <summary>
        /// 3-byte token: a tag and the two-byte function index. There is no count byte, because
        /// each function routed here takes a set number of arguments.
        /// </summary>
        private RefMode[] CreateFixFunc(FormulaTree formulaTree, ushort funcIndex, RefMode refMode, FormulaOType formulaType)
        {
            formulaTree.Token = new byte[3];
            // With IsReference the reference tag 0x21 is used whatever mode the parent expects.
            if (IsReference) formulaTree.Token[0] = 0x21;
            else
            {
                switch (refMode)
                {
                    case RefMode.Reference:
                        formulaTree.Token[0] = 0x21;
                        break;
                    case RefMode.Value:
                        // A function that returns an array and sits inside another expression gets
                        // the array tag even when a value is expected. At the root (no Parent) the
                        // value tag is kept, so ABS(x) at the root in Value mode gives 41 18 00.
                        if (FormulaHelper.GetBuiltInFunctionRetRefMode(funcIndex, formulaType) == RefMode.Array && formulaTree.Parent != null)
                        {
                            formulaTree.Token[0] = 0x61;
                        }
                        else
                            formulaTree.Token[0] = 0x41;
                        break;
                    case RefMode.Array:
                        formulaTree.Token[0] = 0x61;
                        break;
                }
            }
            Array.Copy(BitConverter.GetBytes(funcIndex), 0, formulaTree.Token, 1, 2);
            return FormulaHelper.GetBuiltInFunctionParamsRefMode(funcIndex, formulaType, formulaTree);
        }

        #endregion

        /// <summary>
        /// Looks the add-in up through sheets.FindAddinFunction and emits a 7-byte name token: tag,
        /// extern-sheet index, then the name index plus one, since the stored reference is 1-based.
        /// </summary>
        private void CreateAddInFunction(FormulaTree formulaTree, string function, RefMode refMode)
        {
            int[] externRefNameIndex = sheets.FindAddinFunction(function, true);
            int extSheetIndex = externRefNameIndex[0];
            int refIndex = externRefNameIndex[1];
            byte[] arr = new byte[7];
            Array.Copy(BitConverter.GetBytes((ushort)extSheetIndex), 0, arr, 1, 2);
            Array.Copy(BitConverter.GetBytes((ushort)(refIndex + 1)), 0, arr, 3, 2);
            switch (refMode)
            {
                case RefMode.Reference:
                    arr[0] = 0x39;
                    break;
                case RefMode.Value:
                    arr[0] = 0x59;
                    break;
                case RefMode.Array:
                    arr[0] = 0x79;
                    break;
            }
            // The node is retyped as NameFunction.
            formulaTree.Type = NodeType.NameFunction;
            formulaTree.Token = arr;
        }

        /// <summary>
        /// Function-table lookup for this format. Entries 480 to 484 are not emitted as built-ins:
        /// the lookup result is dropped and oNode is set to the _xlfn.-prefixed name, so
        /// CreateFunction encodes them through CreateNamedFunction as names.
        /// </summary>
        internal override FunctionInfo GetFunction(FormulaTree formulaTree, string node, FormulaOType formulaType)
        {
            FunctionInfo functionInfo = FunctionInfo.GetFunction(node, formulaType);
            if (functionInfo != null)
            {
                switch (functionInfo.Index)
                {
                    case 480:
                        functionInfo = null;
                        formulaTree.oNode = "_xlfn.IFERROR";
                        break;
                    case 481:
                        functionInfo = null;
                        formulaTree.oNode = "_xlfn.COUNTIFS";
                        break;
                    case 482:
                        functionInfo = null;
                        formulaTree.oNode = "_xlfn.SUMIFS";
                        break;
                    case 483:
                        functionInfo = null;
                        formulaTree.oNode = "_xlfn.AVERAGEIF";
                        break;
                    case 484:
                        functionInfo = null;
                        formulaTree.oNode = "_xlfn.AVERAGEIFS";
                        break;
                }
            }
            return functionInfo;
        }

        /// <summary>
        /// Encodes a function that CreateToken did not handle by name.
        /// </summary>
        private RefMode[] CreateFunction(FormulaTree formulaTree, RefMode expectRefMode, FormulaOType formulaType)
        {

            string nodeText = formulaTree.Node;
            bool is_xll = false;
            // A leading _XLFN. is dropped before the lookup. A leading _XLL. is dropped and
            // remembered, so that an unknown name is treated as an add-in. The test matches the
            // upper-case prefix only.
            if (nodeText.StartsWith("_XLFN.")) { nodeText = nodeText.Substring("_XLFN.".Length); }
            else if (nodeText.StartsWith("_XLL.")) { nodeText = nodeText.Substring("_XLL.".Length); is_xll = true; }
           

            FunctionInfo functionInfo = GetFunction(formulaTree, nodeText, formulaType);
            // Unknown or redirected functions become name-function tokens: an add-in for _XLL.,
            // otherwise a defined or add-in name through CreateNamedFunction, using the text in
            // oNode.
            if (functionInfo == null)
            {
                if (is_xll)
                {
                    formulaTree.Type = NodeType.NameFunction;
                    formulaTree.oNode = formulaTree.oNode.Substring("_XLL.".Length);
                    CreateAddInFunction(formulaTree, formulaTree.oNode, expectRefMode);
                    return FunctionInfo.R;
                }
                else
                {
                    formulaTree.Type = NodeType.NameFunction;
                    formulaTree.Token = CreateNamedFunction(formulaTree, formulaTree.oNode, expectRefMode);
                    return FunctionInfo.R;
                }
            }

            // Index 0xFF in the table marks an add-in entry, which is encoded like the _XLL. case.
            if (functionInfo.Index == 0xFF)
            {
                formulaTree.Type = NodeType.NameFunction;
                CreateAddInFunction(formulaTree, formulaTree.oNode, expectRefMode);
            }
            else
            {
                // Functions whose minimum and maximum parameter counts differ get the 4-byte
                // variable form with a count; the others get the 3-byte fixed form. The tags
                // follow the same rules as CreateVarFunc and CreateFixFunc.
                if (functionInfo.MinParam != functionInfo.MaxParam)
                {
                    formulaTree.Token = new byte[4];
                    switch (expectRefMode)
                    {
                        case RefMode.Array:
                            formulaTree.Token[0] = 0x62;
                            break;
                        case RefMode.Reference:
                            formulaTree.Token[0] = 0x22;
                            break;
                        case RefMode.Value:
                            formulaTree.Token[0] = 0x42;
                            break;
                    }
                    if (formulaTree.Children != null && formulaTree.Children.Count != 0)
                    {
                        formulaTree.Token[1] = (byte)(formulaTree.Children.Count);
                    }
                    Array.Copy(BitConverter.GetBytes(functionInfo.Index), 0, formulaTree.Token, 2, 2);
                }
                else
                {
                    formulaTree.Token = new byte[3];
                    if (IsReference) formulaTree.Token[0] = 0x21;
                    else
                    {
                        switch (expectRefMode)
                        {
                            case RefMode.Reference:
                                formulaTree.Token[0] = 0x21;
                                break;
                            case RefMode.Value:
                                if (functionInfo.Ret == RefMode.Array && formulaTree.Parent != null)
                                {
                                    formulaTree.Token[0] = 0x61;
                                }
                                else
                                    formulaTree.Token[0] = 0x41;
                                break;
                            case RefMode.Array:
                                formulaTree.Token[0] = 0x61;
                                break;
                        }
                    }
                    Array.Copy(BitConverter.GetBytes(functionInfo.Index), 0, formulaTree.Token, 1, 2);

                }
            }
            // Returns the table's parameter modes for the children, including for the 0xFF add-in
            // case.
            return functionInfo.Params;
        }


        /// <summary>
        /// Encodes a non-cell operand as a name. Function nodes are retyped as NameFunction and
        /// skip the table check; other nodes are first tried as structured table references.
        /// ParseNameInFormula returns an extern-sheet index and a name index. A valid extern index
        /// gives a 7-byte token; otherwise a 5-byte local-name token is written. Both store the
        /// name index plus one.
        /// </summary>
        private byte[] CreateName(FormulaTree formulaTree, string nodeText, RefMode refMode)
        {
            int supbookIndex = sheets.InternalSupbook;
            try
            {
                byte[] arr;
                if (formulaTree.Type == NodeType.Function)
                {
                    formulaTree.Type = NodeType.NameFunction;
                }
                else
                {
                    // A table reference that TableFormulaHelper recognises returns its own bytes
                    // and bypasses the defined-name lookup.
                    arr = TableFormulaHelper.ParseTable(sheets, nodeText, refMode);
                    if (arr != null)
                    {
                        return arr;
                    }
                }
                // The third argument tells the name parser whether the name is being called as a
                // function, which follows the retyping above.
                int[] temp = sheets.m_Names.ParseNameInFormula(m_SheetIndex, nodeText, formulaTree.Type == NodeType.NameFunction, true);
                int extrenSheetIndex = temp[0];
                int nameIndex = temp[1];
                if (extrenSheetIndex != -1)
                {
                    arr = new byte[7];
                    Array.Copy(BitConverter.GetBytes((ushort)extrenSheetIndex), 0, arr, 1, 2);
                    Array.Copy(BitConverter.GetBytes((ushort)(nameIndex + 1)), 0, arr, 3, 2);
                    switch (refMode)
                    {
                        case RefMode.Reference:
                            arr[0] = 0x39;
                            break;
                        case RefMode.Value:
                            arr[0] = 0x59;
                            break;
                        case RefMode.Array:
                            arr[0] = 0x79;
                            break;
                    }
                }
                else
                {
                    // In the 5-byte form bytes 3–4 stay zero.
                    arr = new byte[5];
                    Array.Copy(BitConverter.GetBytes((ushort)(nameIndex + 1)), 0, arr, 1, 2);
                    switch (refMode)
                    {
                        case RefMode.Reference:
                            arr[0] = 0x23;
                            break;
                        case RefMode.Value:
                            arr[0] = 0x43;
                            break;
                        case RefMode.Array:
                            arr[0] = 0x63;
                            break;
                    }
                }
                return arr;
            }
            catch (Exception)
            {
                // Lookup failures are reported with the shared formula error.
                throw new CellsException(ExceptionType.Formula, errMsg);
            }
        }

        /// <summary>
        /// Like CreateName, but for names that are called: an add-in match is tried before defined
        /// names, and the node is retyped as NameFunction first.
        /// </summary>
        private byte[] CreateNamedFunction(FormulaTree formulaTree, string nodeText, RefMode refMode)
        {
            formulaTree.Type = NodeType.NameFunction;
            int supbookIndex = sheets.InternalSupbook;
            try
            {
                byte[] arr;
                // A null result means no add-in matched; the text is then looked up as a defined
                // name used as a function.
                int[] temp = sheets.FindAddinFunction(nodeText, false);
                if (temp == null)
                {
                    temp = sheets.m_Names.ParseNameInFormula(m_SheetIndex, nodeText, true, true);
                }
                int extrenSheetIndex = temp[0];
                int nameIndex = temp[1];
                if (extrenSheetIndex != -1)
                {
                    arr = new byte[7];
                    Array.Copy(BitConverter.GetBytes((ushort)extrenSheetIndex), 0, arr, 1, 2);
                    Array.Copy(BitConverter.GetBytes((ushort)(nameIndex + 1)), 0, arr, 3, 2);
                    switch (refMode)
                    {
                        case RefMode.Reference:
                            arr[0] = 0x39;
                            break;
                        case RefMode.Value:
                            arr[0] = 0x59;
                            break;
                        case RefMode.Array:
                            arr[0] = 0x79;
                            break;
                    }
                }
                else
                {
                    arr = new byte[5];
                    Array.Copy(BitConverter.GetBytes((ushort)(nameIndex + 1)), 0, arr, 1, 2);
                    switch (refMode)
                    {
                        case RefMode.Reference:
                            arr[0] = 0x23;
                            break;
                        case RefMode.Value:
                            // The type was set to NameFunction at the top, so Value mode always
                            // takes this branch and writes the reference tag 0x23.
                            if (formulaTree.Type == NodeType.NameFunction)
                            {
                                arr[0] = 0x23;
                            }
                            else
                            {
                                arr[0] = 0x43;
                            }
                            break;
                        case RefMode.Array:
                            arr[0] = 0x63;
                            break;
                    }

                }
                return arr;
            }
            catch (Exception)
            {
                throw new CellsException(ExceptionType.Formula, errMsg);
            }
        }

        /// <summary>
        /// True for text enclosed in square brackets, such as [Sales]. An empty string is false.
        /// </summary>
        private bool IsTableColumn(string formula)
        {
            if (formula.Length > 0 && formula[0] == '[' && formula[formula.Length - 1] == ']')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the text contains '|' and does not start with a quote, so a quoted sheet name
        /// that holds '|' is not treated as a link.
        /// </summary>
        private bool IsDDE(string formula)
        {
            if (formula.Length > 0)
            {
                if (formula[0] != '\'' && formula.IndexOf('|') != -1) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Scans from the end. A ':' seen before any '!' means an area (false); a '!' seen first,
        /// or neither character, means a single cell (true). Examples: A1:B2 and Sheet1!A1:B2 give
        /// false; 'a:b'!C1 gives true.
        /// </summary>
        private bool CheckCell(string formula)
        {
            for (int i = formula.Length - 1; i >= 0; i--)
            {
                switch (formula[i])
                {
                    case ':':
                        return false;
                    case '!':
                        return true;
                    default:
                        continue;
                }
            }
            return true;
        }


        /// <summary>
        /// Static encoder for a name qualified by a sheet or a workbook. For the internal supbook
        /// the name is added as a sheet-local name. For an external supbook it is matched
        /// case-insensitively in that book's extern-name list and appended when absent. The 7-byte
        /// token holds refIndex and the 1-based name index.
        /// </summary>
        internal static byte[] CreateExternNameFunction(WorksheetCollection sheets, int supbookIndex, int refIndex, int sheetIndex, string nameText, NodeType type, RefMode refMode)
        {
            int supbookInternalIndex = sheets.InternalSupbook;
            byte[] arr = null;

            int nameIndex = -1;

            if (supbookIndex == supbookInternalIndex)
            {
                nameIndex = sheets.m_Names.AddParsedLocal(sheetIndex, nameText);
            }
            else
            {
                // When the text starts with a quote and is longer than two characters, its first
                // and last characters are removed.
                if (nameText.Length > 2 && nameText[0] == '\'') { nameText = nameText.Substring(1, nameText.Length - 2); }
                nameText = nameText.ToUpper();
                SupbookData supbook = sheets.SupbookList[supbookIndex];
                if (supbook.ExternNameList.Count > 0)
                {
                    // The loop has no break, so when several entries match, the last one's index
                    // is used.
                    for (int i = 0; i < supbook.ExternNameList.Count; i++)
                    {
                        ExternName name = (ExternName)supbook.ExternNameList[i];
                        if (name.Name.ToUpper() == nameText)
                        {
                            nameIndex = i;
                        }
                    }
                }
                // New names are stored upper-cased; ExternNameList.Add returns the new entry's
                // index.
                if (nameIndex == -1)
                {
                    ExternName n = new ExternName(supbook);
                    n.Name = nameText;
                    nameIndex = supbook.ExternNameList.Add(n);
                }
            }
            // The tag triple 0x39, 0x59, 0x79 matches the one used by CreateName and
            // CreateAddInFunction for names that carry an extern-sheet index.
            arr = new byte[7];
            switch (refMode)
            {
                case RefMode.Reference:
                    arr[0] = 0x39;
                    break;
                case RefMode.Value:
                    arr[0] = 0x59;
                    break;
                case RefMode.Array:
                    arr[0] = 0x79;
                    break;
            }
            Array.Copy(BitConverter.GetBytes((ushort)refIndex), 0, arr, 1, 2);
            Array.Copy(BitConverter.GetBytes((ushort)(nameIndex + 1)), 0, arr, 3, 2);
            return arr;
        }

        #region GetExternReference
        /// <summary>
        /// Finds or creates the supbook for an external workbook and returns [supbook index,
        /// extern-sheet index]. The file name is first encoded with SupbookData.EncodeURL so it is
        /// compared in the same form as stored supbooks.
        /// </summary>
        private static int[] GetExternReference(WorksheetCollection sheets, string externFileName, string externSheetName, bool isAbsolutePath)
        {
            int index = 0;
            int refIndex = 0;
            SupbookCollection supbooks = sheets.SupbookList;

            externFileName = SupbookData.EncodeURL(externFileName, EncodedFlag.None);
            bool isExist = false;
            SupbookData supbook;
            if (supbooks != null)
            {
                // A file name that is a number is taken directly as a supbook index, so 2 selects
                // SupbookList[2]. If that supbook's URL does not match, the sheet index falls back
                // to 0.
                if (NumberHelper.IsInvariantCultureNumber(externFileName))
                {
                    index = int.Parse(externFileName);
                    int sheetindex = 0;
                    supbook = supbooks[index];
                    int[] s = CheckExternSupbook(sheets, supbook, supbook.EncodedURL, externSheetName, index);
                    sheetindex = s != null ? s[0] : 0;

                    refIndex = sheets.ExternSheets.FindIndex(index, sheetindex);
                    return new int[] { index, refIndex };
                }
                // Only external supbooks are compared, and the first one whose URL matches ends
                // the search.
                for (int i = 0; i < supbooks.Count; i++)
                {
                    supbook = supbooks[i];

                    if (supbook.IsExternalRef)
                    {
                        int sheetIndex = 0;
                        int[] s = CheckExternSupbook(sheets, supbook, externFileName, externSheetName, i);
                        isExist = s != null;
                        if (isExist)
                        {
                            sheetIndex = s[0];
                            index = i;
                            refIndex = sheets.ExternSheets.FindIndex(i, sheetIndex);
                            break;
                        }
                    }
                }
            }
            // With no match a new external supbook is appended. Without a sheet name it gets a
            // one-entry sheet list and an extern entry with both sheet indexes 0xfffe; with a
            // sheet name, that sheet becomes entry 0.
            if (!isExist)
            {
                supbook = new SupbookData();
                supbook.Type = SupbookType.External;
                supbook.EncodedURL = externFileName;
                // index equals the new supbook's position because the count is read just before
                // Add.
                index = sheets.SupbookList.Count;
                sheets.SupbookList.Add(supbook);
                if (externSheetName == null || externSheetName == "")
                {
                    supbook.SheetNamesList = new string[1] { "Sheet1" };
                    refIndex = sheets.ExternSheets.AddREF((ushort)(sheets.SupbookList.Count - 1), 0xfffe, 0xfffe);
                }

                else
                {
                    supbook.SheetNamesList = new string[1] { externSheetName };
                    refIndex = sheets.ExternSheets.AddREF((ushort)(sheets.SupbookList.Count - 1), 0x0, 0x0);
                }
            }
            return new int[2] { index, refIndex };
        }

        #endregion

        #region CheckExternSupbook
        /// <summary>
        /// Returns null when the supbook's URL differs, compared case-insensitively. Otherwise it
        /// returns a one-element array with the sheet index to use, adding sheet and extern-sheet
        /// entries when they are missing.
        /// </summary>
        private static int[] CheckExternSupbook(WorksheetCollection sheets, SupbookData supBook, string ecodedExternFileName,
            string externSheetName, int supbookIndex)
        {
            int sheetNameIndex = -1;
            if (string.Compare(supBook.EncodedURL, ecodedExternFileName, true) == 0)
            {
                bool namesheetExist = false;

                // With no sheet name, it makes sure an extern entry with 0xfffe as both sheet
                // indexes exists and returns 0xfffe.
                if (externSheetName == null || externSheetName == "")
                {
                    int nameIndex = sheets.ExternSheets.FindIndex((ushort)supbookIndex, 0xfffe);
                    if (nameIndex == -1)
                    {
                        sheets.ExternSheets.AddREF((ushort)supbookIndex, 0xfffe, 0xfffe);
                    }
                    sheetNameIndex = 0xfffe;
                }
                else
                {
                    // The sheet lookup is case-insensitive. A new sheet is appended to the supbook
                    // and gets its own extern entry spanning only itself.
                    externSheetName = externSheetName.ToUpper();
                    for (int j = 0; j < supBook.SheetNamesList.Length; j++)
                    {
                        if (supBook.SheetNamesList[j].ToUpper() == externSheetName.ToUpper())
                        {
                            sheetNameIndex = j;
                            namesheetExist = true;
                            break;
                        }
                    }
                    if (!namesheetExist)
                    {
                        supBook.AddSheet(externSheetName);
                        sheetNameIndex = supBook.SheetNamesList.Length - 1;
                        sheets.ExternSheets.AddREF((ushort)supbookIndex, (ushort)sheetNameIndex, (ushort)sheetNameIndex);
                    }
                }
                return new int[] { sheetNameIndex };
            }
            return null;
        }

        #endregion

        #region CellNameToIndex

        /// <summary>
        /// Delegates to the base parser, passing 1048575 and 16383 as the row and column limits.
        /// </summary>
        internal override int[] CellNameToIndex(string cellName, bool isInArea)
        {
            return AbstractFormulaTree2Bin.CellNameToIndex(cellName, isInArea, 1048575, 16383);
        }

        /// <summary>
        /// Parses a cell name into a zero-based row and column and reports $ markers and whole-row
        /// or whole-column forms through the ref flags. The flags are only ever set here, never
        /// cleared, so callers reset them between calls. Whole rows or columns (3, $3, B, $B)
        /// return isInArea, so they succeed only when an area is being built. Columns above 255 and
        /// rows below zero fail, so the usable columns end at IV.
        /// </summary>
        internal static bool CellNameToIndex(string cellName, out int row, out int column, bool isInArea, ref bool isRowAbsolute, ref bool isColumnAbsolute, ref bool isRowOnly, ref bool isColumnOnly)
        {
            row = 0;
            column = 0;
            // Empty text fails, with row and column left at 0.
            if (cellName == "") return false;
            int pos = 0;
            // A leading $ marks an absolute column, or an absolute row when a digit follows, as in
            // $3, which gives row 2 as a whole row.
            if (cellName[0] == '$')
            {
                //e.g. $1:$2
                if (char.IsDigit(cellName, 1))
                {
                    isRowAbsolute = true;
                    isRowOnly = true;
                    row = int.Parse(cellName.Substring(1)) - 1;
                    return isInArea;
                }

                isColumnAbsolute = true;
                // The search for the first digit starts at index 2, because index 1 is already
                // known not to be a digit.
                for (int i = 2; i < cellName.Length; i++)
                {
                    if (char.IsDigit(cellName, i))
                    {
                        pos = i;
                        break;
                    }
                }
                // $ followed by letters only is a whole column such as $AB. A bare $ or more than
                // three letters after the $ fails.
                if (pos == 0)
                {
                    //just $A
                    if (cellName.Length > 4 || cellName.Length == 1) return false;
                    isColumnOnly = true;
                    column = CellsHelper.ColumnNameToIndex(cellName.Substring(1));
                    return isInArea;
                }
                string col;
                // A $ just before the digits also makes the row absolute, so $A$1 gives column
                // text A and row 0, both absolute.
                if (cellName[pos - 1] == '$')
                {
                    col = cellName.Substring(1, pos - 2);
                    isRowAbsolute = true;
                }
                else col = cellName.Substring(1, pos - 1);
                row = int.Parse(cellName.Substring(pos)) - 1;
                if (row < 0) return false;
                column = CellsHelper.ColumnNameToIndex(col);
                // Columns past 255, such as IW, fail, so the text can be treated as a name.
                if (column > 255)
                {
                    return false;
                }
                return true;

            }
            // Digits first: a whole row, so 12 gives row 11.
            if (char.IsDigit(cellName, 0))
            {
                isRowOnly = true;
                row = int.Parse(cellName) - 1;
                return isInArea;
            }
            for (int i = 1; i < cellName.Length; i++)
            {
                if (char.IsDigit(cellName, i))
                {
                    pos = i;
                    break;
                }
            }
            // Letters only: a whole column of up to three letters, so AB gives column 27.
            if (pos == 0)
            {
                //just A
                if (cellName.Length > 3 || cellName.Length == 0) return false;
                isColumnOnly = true;
                column = CellsHelper.ColumnNameToIndex(cellName);
                return isInArea;
            }
            string name;
            // B$7 gives name B and row 6, with the row absolute.
            if (cellName[pos - 1] == '$')
            {
                name = cellName.Substring(0, pos - 1);
                isRowAbsolute = true;
            }
            else name = cellName.Substring(0, pos);
            // More than three letters, a non-digit after the first digit (e.g. A1B), or row 0
            // (e.g. A0, which gives -1) all fail, so the caller can fall back to treating the text
            // as a name.
            if (name.Length > 3) return false;
            string temp = cellName.Substring(pos);
            for (int i = 0; i < temp.Length; i++)
            {
                if (!char.IsDigit(temp, i)) { return false; }
            }
            row = int.Parse(cellName.Substring(pos)) - 1;
            if (row < 0) return false;
            column = CellsHelper.ColumnNameToIndex(name);
            if (column > 255) { return false; }

            return true;
        }

        #endregion

        #endregion


    }


}
