/*
 * Builds a FormulaTree from a cell's binary formula tokens, which are in postfix order.
 * ParseStaticFormula reads one token at a time and uses treeList as an operand stack. Operand
 * tokens become leaf nodes holding their raw bytes. Operators pop their operands through
 * AddOperatorChildren or the unary cases. Function tokens go through ParseFixFunction or
 * ParseVarFunction, whose GetFuncTree and GetAddInFuncTree pop the arguments and push the function
 * node. Attribute tokens go to ParseAttr, which parses each CHOOSE branch with a recursive
 * ParseStaticFormula call, and constant arrays are read by AddArrayChildren from a data block
 * after the tokens through a shared position.
 */
using System;
using System.Collections;
using System.Text;

namespace Aspose.Cells.FormulaModel.Formula2007
{
	/// <summary>
	/// Holds no state between calls except the two public flags: ContainsCubeFunction is written
	/// during a parse, and IsNameInCal is read during a parse and must be set by the caller
	/// beforehand.
	/// </summary>
	internal class XlsxBin2Tree
	{
		/// <summary>
		/// Passed to every FormulaTree this class creates, and used by ParseVarFunction to resolve
		/// workbook names and extern supbooks for user-defined function calls.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private WorksheetCollection sheets;

		/// <summary>
		/// Reset to false at the start of every ParseStaticFormula call and set by ParseVarFunction
		/// when a workbook-name function is a cube function. The CHOOSE branch parsing in ParseAttr
		/// saves and restores it, so a true value found before a nested parse is not lost.
		/// </summary>
		internal bool ContainsCubeFunction = false;

		/// <summary>
		/// When true and a cell is given, tokens of the 0x3a/0x5a/0x7a family get their row and
		/// column rewritten against the cell's position as they are copied. Nothing in this class
		/// changes it.
		/// </summary>
		internal bool IsNameInCal = false;

		internal XlsxBin2Tree(WorksheetCollection sheets)
		{
			this.sheets = sheets;
		}

		/// <summary>
		/// Selects one of three input layouts: a null data0 reads cell.BinaryFormula with a length
		/// prefix, pos0 == -1 reads data0 with the same prefix, and any other pos0 treats all of
		/// data0 as tokens starting at pos0. Returns the root node, or null on an unknown token, a
		/// stack too short for a unary operator or variable function, or a shared-formula reference
		/// that cannot be resolved.
		/// </summary>
		internal FormulaTree ParseStaticFormula(Cell cell, byte[] data0, int pos0)
		{
			byte[] data = data0;
			int pos = pos0;
			// default, will only be changed when a cube function is used
			ContainsCubeFunction = false;
			int totalLength;
			int tEndPos = 0;
			int arrayPos = 0;
			// Prefixed layout: the first 4 bytes are the Int32 token length, the tokens start at
			// offset 4, and the constant-array block starts 4 bytes after the tokens end. For
			// example, a length of 10 gives tokens at 4..13, tEndPos 14 and arrayPos 18.
			if (data == null)
			{
				data = cell.BinaryFormula;
				totalLength = BitConverter.ToInt32(data, 0);
				pos = 4;
				tEndPos = pos + totalLength;
				arrayPos = tEndPos + 4;
			}
			else if (pos == -1)
			{
				// The same prefixed layout as above, applied to a caller-supplied array. The
				// shared-formula case below re-enters here with the header cell's ExpFormula.
				totalLength = BitConverter.ToInt32(data, 0);
				pos = 4;
				tEndPos = pos + totalLength;
				arrayPos = tEndPos + 4;
			}
			else
			{
				// Unprefixed layout used for CHOOSE branches: the array holds only tokens, so
				// tEndPos is its length and arrayPos starts past the end.
				totalLength = data.Length;
				tEndPos = totalLength;
				arrayPos = totalLength;
			}

			// Operand stack: the last element is the top, and operators and functions replace
			// their operands with one node.
			ArrayList treeList = new ArrayList();

            // Always the last node built. It is what the method returns at the end of the stream,
            // or early when a token reaches the end of data.
            FormulaTree resultNotation = null;
			
			// The loop ends at tEndPos. Many cases also return as soon as pos reaches data.Length;
			// in that case the node just built is returned without being pushed.
			while (pos < tEndPos)
			{
				// The high bits of many opcodes only pick a value class, so families such as
				// 0x24/0x44/0x64 share one case.
				switch (data[pos])
				{
					// A shared-formula pointer: a 4-byte row and a column give the cell holding
					// the shared expression. The whole parse restarts on that expression with this
					// cell as context, and any tokens already on the stack are dropped.
					case 0x1:
						int row = System.BitConverter.ToInt32(data, pos + 1);
						int col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
						// When the pointer names this very cell, no lookup is needed. Otherwise
						// the cell is fetched from the cell's collection, which may yield null.
						Cell reCell = cell;
						if (cell.Row == row && cell.Column == col)
						{
							reCell = cell;
						}
						else
						{
							reCell = cell.InCells.Rows.CellsAccessor.GetCell(row, col);
						}

						// Only a formula cell flagged as the expression header carries ExpFormula.
						// Any other target ends the parse with null.
						if (reCell != null && reCell.InternalCheckIsFormula && reCell.FormulaCell.IsExpFormulaHeader)
						{
							return ParseStaticFormula(
								cell,
								((FormulaCellExp)reCell.FormulaCell).ExpFormula,
								-1);
						}
						else
						{
							return null;
						}

					// Binary operator: AddOperatorChildren pops the top two nodes, making the
					// earlier-pushed one the left child, and the new node is pushed. For example,
					// the tokens for A, B, 0x03 leave the stack as [+ (A, B)].
					case 0x3:
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Node = "+";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x03;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
                        // For +, - and *, the early return happens only when the stack is empty
                        // after popping. Otherwise the node is pushed and the loop condition ends
                        // the parse.
                        if (treeList.Count == 0)
                        {
                            if (pos >= data.Length)
                                return resultNotation;
                        }
                        treeList.Add(resultNotation);
						break;

					case 0x4:
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Node = "-";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x04;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;

						if (treeList.Count == 0)
                        {
							if (pos >= data.Length)
								return resultNotation;
						}
                        treeList.Add(resultNotation);
                        break; 
					case 0x5:
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Node = "*";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x05;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;

						if (treeList.Count == 0)
                        {
							if (pos >= data.Length)
								return resultNotation;
						}
                        treeList.Add(resultNotation);
                        break;
					case 0x6:
                        resultNotation = new FormulaTree(this.sheets);
                        resultNotation.Node = "/";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x06;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
						// From / onward, the operator cases return the new node as soon as pos
						// reaches data.Length, without pushing it.
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;
					case 0x7:
                        resultNotation = new FormulaTree(this.sheets);
                        resultNotation.Node = "^";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x07;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;
					case 0x8:
                        resultNotation = new FormulaTree(this.sheets);
                        resultNotation.Node = "&";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x08;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;
					case 0x9:
                        resultNotation = new FormulaTree(this.sheets);
                        resultNotation.Node = "<";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x09;

						// AddOperatorChildren sets this same type again.
						resultNotation.Type = NodeType.Operator;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;
					case 0x0a:
                        resultNotation = new FormulaTree(this.sheets);
                        resultNotation.Node = "<=";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x0a;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;
					case 0x0b:
                        resultNotation = new FormulaTree(this.sheets);
                        resultNotation.Node = "=";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x0b;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;
					case 0x0c:
                        resultNotation = new FormulaTree(this.sheets);
                        resultNotation.Node = ">=";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x0c;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;
					case 0x0d:
                        resultNotation = new FormulaTree(this.sheets);
                        resultNotation.Node = ">";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x0d;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;
					case 0x0e:
                        resultNotation = new FormulaTree(this.sheets);
                        resultNotation.Node = "<>";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x0e;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;
					case 0x0f:
                        resultNotation = new FormulaTree(this.sheets);
                        // A single space is the Excel intersection operator, a comma is union and
                        // a colon is range. All three are built like the arithmetic operators.
                        resultNotation.Node = " ";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x0f;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;
					case 0x10:
                        resultNotation = new FormulaTree(this.sheets);
                        resultNotation.Node = ",";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x10;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;
					case 0x11:
                        resultNotation = new FormulaTree(this.sheets);
                        resultNotation.Node = ":";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x11;
						this.AddOperatorChildren(resultNotation, treeList);

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;
					// Consumed without creating a node or changing the stack. If it ends the data,
					// the previous node is returned.
					case 0x12:
						pos++;
						if (pos >= data.Length)
							return resultNotation;
						break;
					// Unary operators replace the top of the stack with a node that wraps it. For
					// example, A then 0x14 gives "%" with the single child A. An empty stack
					// aborts the parse with null.
					case 0x13:
						if (treeList.Count < 1)
							return null;
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Node = "-";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x13;
						resultNotation.Type = NodeType.Operator;

						FormulaTree left = (FormulaTree)treeList[
							treeList.Count - 1];
						left.Parent = resultNotation;
						resultNotation.Children = new ArrayList();
						resultNotation.Children.Add(left);
						treeList[treeList.Count - 1] = resultNotation;

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						break;
					case 0x14:
						if (treeList.Count < 1)
							return null;
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Node = "%";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x14;
						resultNotation.Type = NodeType.Operator;

						left = (FormulaTree)treeList[
							treeList.Count - 1];
						left.Parent = resultNotation;
						resultNotation.Children = new ArrayList();
						resultNotation.Children.Add(left);
						treeList[treeList.Count - 1] = resultNotation;

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						break;
					
					case 0x15:
						if (treeList.Count < 1)
							return null;
						resultNotation = new FormulaTree(this.sheets);
						// "()" records parentheses around the top node, so they survive the round
						// trip.
						resultNotation.Node = "()";
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x15;
						resultNotation.Type = NodeType.Operator;

						left = (FormulaTree)treeList[
							treeList.Count - 1];
						left.Parent = resultNotation;
						resultNotation.Children = new ArrayList();
						resultNotation.Children.Add(left);
						treeList[treeList.Count - 1] = resultNotation;

						pos++;
						if (pos >= data.Length)
							return resultNotation;
						break;
					// A one-byte operand with no payload and no Node text. It is pushed as a leaf.
					case 0x16:
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Token = new byte[1];
						resultNotation.Token[0] = 0x16;
						resultNotation.Type = NodeType.Operand;
						pos++;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;

					// String-style token: a 2-byte character count follows the opcode, then UTF-16
					// text. The size is opcode 1 + count 2 + count*2, so a count of 5 gives 13
					// bytes, all copied raw into Token.
					case 0x17:
						resultNotation = new FormulaTree(this.sheets);
						int len = BitConverter.ToUInt16(data, pos + 1) * 2 + 3;
						resultNotation.Token = new byte[len];
						System.Array.Copy(data, pos, resultNotation.Token, 0, len);
						pos += len;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						treeList.Add(resultNotation);
						break;
					// The byte after 0x18 picks the size: 0x19 gives a 14-byte token and 0x1d a
					// 6-byte token. Any other value skips just the 0x18 byte and leaves the next
					// byte to be read as its own opcode.
					case 0x18:
						if (data[pos + 1] == 0x19)
						{
							resultNotation = new FormulaTree(this.sheets);
							resultNotation.Token = new byte[14];
							System.Array.Copy(data, pos, resultNotation.Token, 0, 14);

							if (pos >= data.Length)
							{
								return resultNotation;
							}
							treeList.Add(resultNotation);
							pos += 14;
						}
						else if (data[pos + 1] == 0x1d)
						{
							resultNotation = new FormulaTree(this.sheets);
							resultNotation.Token = new byte[6];
							System.Array.Copy(data, pos, resultNotation.Token, 0, 6);

							if (pos >= data.Length)
							{
								return resultNotation;
							}
							treeList.Add(resultNotation);
							pos += 6;
						}
						else
						{
							pos ++;
						}
						break;

					// Attribute tokens whose sub-type byte is 0, 1 or 2 are skipped as 4 bytes
					// here. Other sub-types go to ParseAttr, which advances pos by itself.
					case 0x19:
						if (data[pos + 1] <= 2)
						{
							pos += 4;
						}
						else
						{
							resultNotation = this.ParseAttr(data, ref pos, treeList, cell);
                            // A null result means the attribute was only skipped, so nothing is
                            // pushed.
                            if (resultNotation == null)
                            {
                                if (pos >= data.Length)
                                    return resultNotation;
                            }
                            else
                            {
                                if (pos >= data.Length)
                                {
                                    // The space-marker node is never pushed. When it ends the
                                    // data, the top of the stack is the result instead.
                                    if (resultNotation.Node == " ")
                                        return (FormulaTree)treeList[treeList.Count - 1];
                                    return resultNotation;
                                }
                                if (resultNotation.Node == " ")
                                    break;
                                treeList.Add(resultNotation);
                            }
						}
						break;

					// Fixed-size operand tokens: opcode plus payload are copied raw, 2 bytes for
					// 0x1c and 0x1d, 3 for 0x1e and 9 for 0x1f.
					case 0x1c:
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Token = new byte[2];
						System.Array.Copy(data, pos, resultNotation.Token, 0, 2);
						pos += 2;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						treeList.Add(resultNotation);
						break;
					case 0x1d:
                        resultNotation = new FormulaTree(this.sheets);
						resultNotation.Token = new byte[2];
						System.Array.Copy(data, pos, resultNotation.Token, 0, 2);
						pos += 2;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						treeList.Add(resultNotation);
						break;
					case 0x1e:
                        resultNotation = new FormulaTree(this.sheets);
						resultNotation.Token = new byte[3];
						System.Array.Copy(data, pos, resultNotation.Token, 0, 3);
						pos += 3;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						treeList.Add(resultNotation);
						break;
					case 0x1f:
                        resultNotation = new FormulaTree(this.sheets);
						resultNotation.Token = new byte[9];
						System.Array.Copy(data, pos, resultNotation.Token, 0, 9);
						pos += 9;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						treeList.Add(resultNotation);
						break;

                    // Constant array: all three class variants are stored as 0x60. The elements
                    // are read from the block at arrayPos, which AddArrayChildren advances, so a
                    // second array constant reads the data after the first. The token itself takes
                    // 15 bytes in the stream.
                    case 0x20:
					case 0x40:
					case 0x60:
                        resultNotation = new FormulaTree(this.sheets);
                        resultNotation.Node = "{}";
                        resultNotation.Token = new byte[1];
                        resultNotation.Token[0] = 0x60;
						this.AddArrayChildren(resultNotation, data, pos, ref arrayPos);
						pos += 15;
						if (pos >= data.Length)
							return resultNotation;
						treeList.Add(resultNotation);
						break;

                    // Fixed-argument function: ParseFixFunction already pops the arguments and
                    // pushes the function node, so nothing is added here. Token keeps the opcode,
                    // normalized to 0x21, and the 2-byte function id.
                    case 0x21:
					case 0x41:
					case 0x61:
						int oldCount = treeList.Count;
                        resultNotation = ParseFixFunction(data, pos, treeList, cell);
						resultNotation.Token = new byte[3];
						System.Array.Copy(data, pos, resultNotation.Token, 0, 3);
						resultNotation.Token[0] = 0x21;

						pos += 3;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						break;

                    // Variable-argument function: the argument count byte and 2-byte id follow the
                    // opcode. A null result means the stack held fewer operands than the count, or
                    // an extern function could not be resolved. Token is normalized to 0x22.
                    case 0x22:
					case 0x42:
					case 0x62:
						oldCount = treeList.Count;
						resultNotation = ParseVarFunction(data, pos, treeList, cell);
						if (resultNotation == null)
							return null;
						resultNotation.Token = new byte[4];
						System.Array.Copy(data, pos, resultNotation.Token, 0, 4);
						resultNotation.Token[0] = 0x22;

						pos += 4;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						break;
                    // Name token, 5 bytes. When it is the first argument of function id 255,
                    // ParseVarFunction reads bytes 1-2 of this Token as a 1-based workbook name
                    // index.
                    case 0x23:
					case 0x43:
					case 0x63:
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Token = new byte[5];
						System.Array.Copy(data, pos, resultNotation.Token, 0, 5);
						pos += 5;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						treeList.Add(resultNotation);
						break;
                    // 7-byte reference-style tokens, pushed with their raw bytes for later
                    // evaluation.
                    case 0x24:
                    case 0x2c:
					case 0x44:
                    case 0x4c:
                    case 0x64:
                    case 0x6c:
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Token = new byte[7];
						System.Array.Copy(data, pos, resultNotation.Token, 0, 7);
						pos += 7;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						treeList.Add(resultNotation);
						break;
                    // 13-byte area-style tokens, pushed raw.
                    case 0x25:
					case 0x2d:
					case 0x45:
					case 0x4d:
                    case 0x65:
					case 0x6d:
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Token = new byte[13];
						System.Array.Copy(data, pos, resultNotation.Token, 0, 13);
						pos += 13;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						treeList.Add(resultNotation);
						break;
                    // These opcode families are skipped by size alone, 7, 7, 7 and 3 bytes, and
                    // add nothing to the stack.
                    case 0x26:
 					case 0x46:
					case 0x66:
						pos += 7;
						break;
                    case 0x27:
 					case 0x47:
					case 0x67:
						pos += 7;
						break;
                    case 0x28:
					case 0x48:
                    case 0x68:
						pos += 7;
						break;
                    case 0x29:
 					case 0x49:
					case 0x69:
						pos += 3;
						break;

                    // 7-byte token. As the first argument of function id 255 it is read as an
                    // extern function: bytes 1-2 give the extern sheet index and bytes 3-4 the
                    // 1-based extern name index.
                    case 0x39:
 					case 0x59:
			        case 0x79:
			        resultNotation = new FormulaTree(this.sheets);
			        resultNotation.Token = new byte[7];
				    System.Array.Copy(data, pos, resultNotation.Token, 0, 7);
				    pos += 7;
					if (pos >= data.Length)
					{
						return resultNotation;
					}
				    treeList.Add(resultNotation);
			        break;
			        
                    // These two families are pushed without the end-of-data check. If one is last,
                    // the loop ends and returns the same node.
                    case 0x2a:
                    case 0x4a:
			        case 0x6a:
			        resultNotation = new FormulaTree(this.sheets);
			        resultNotation.Token = new byte[7];
				    System.Array.Copy(data, pos, resultNotation.Token, 0, 7);
				    pos += 7;
				    treeList.Add(resultNotation);
			        break;
			        
                    case 0x2b:
                    case 0x4b:
			        case 0x6b:
					resultNotation = new FormulaTree(this.sheets);
			        resultNotation.Token = new byte[13];
				    System.Array.Copy(data, pos, resultNotation.Token, 0, 13);
				    pos += 13;
				    treeList.Add(resultNotation);
			        break;
					
                    // 9-byte token: bytes 3-6 hold the row, bytes 7-8 the column, and the top two
                    // bits of byte 8 are flags that GetRefRow and GetRefColumn take as their last
                    // argument.
                    case 0x3a:
					case 0x5a:
					case 0x7a:
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Token = new byte[9];
						System.Array.Copy(data, pos, resultNotation.Token, 0, 9);

                        //#13424 if the formula is from name, modify the R1C1 to coordinate instead of shifted cell location.
                        if (this.IsNameInCal && cell != null)
                        {
                            //modify the reference row to be new location instead of shifted cell location
                            int referenceRow = XlsxFormulaHelper2007.GetRefRow(resultNotation.Token, 3, cell.Row, resultNotation.Token[8]);
                            int referenceColumn = XlsxFormulaHelper2007.GetRefColumn(resultNotation.Token, 7, cell.Column, resultNotation.Token[8]);
                            // The 4-byte row goes back at offset 3 in little-endian order, the
                            // order BitConverter uses here.
                            Array.Copy(BitConverter.GetBytes(referenceRow), 0, resultNotation.Token, 3, 4);
                            byte[] cols = BitConverter.GetBytes(referenceColumn);
                            // Keeps the low 6 bits of the computed column's high byte and restores
                            // the two flag bits from the token. For example, column 5 with
                            // original byte 8 = 0xC0 gives bytes 05 C0.
                            cols[1] = (byte)((cols[1] & 0x3F) | (resultNotation.Token[8] & 0xC0));
                            Array.Copy(cols, 0, resultNotation.Token, 7, 2);
                        }

						pos += 9;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						treeList.Add(resultNotation);
				    break;

                    // Remaining operand families are copied raw: 15 bytes for 0x3b, 9 for 0x3c and
                    // 15 for 0x3d.
                    case 0x3b:
                    case 0x5b:
				    case 0x7b:
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Token = new byte[15];
						System.Array.Copy(data, pos, resultNotation.Token, 0, 15);
						pos += 15;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						treeList.Add(resultNotation);
				    break;
			        
                    case 0x3c:
                    case 0x5c:
			        case 0x7c:
						resultNotation = new FormulaTree(this.sheets);
						resultNotation.Token = new byte[9];
						System.Array.Copy(data, pos, resultNotation.Token, 0, 9);
						pos += 9;
						if (pos >= data.Length)
						{
							return resultNotation;
						}
						treeList.Add(resultNotation);
				    break;

                    case 0x3d:
                    case 0x5d:
				    case 0x7d:
					resultNotation = new FormulaTree(this.sheets);
					resultNotation.Token = new byte[15];
					System.Array.Copy(data, pos, resultNotation.Token, 0, 15);
					pos += 15;
					if (pos >= data.Length)
					{
						return resultNotation;
					}
					treeList.Add(resultNotation);
					break;

					// An opcode not listed above aborts the whole parse with null, even if part of
					// the tree is built.
					default:
					return null;
				}
			}
			// The loop reached tEndPos: the result is the last node built, or null when there were
			// no tokens.
			return resultNotation;
		}

		/// <summary>
		/// Reads the attribute sub-type at pos+1 and advances pos by reference past everything the
		/// attribute covers. It returns a node only for CHOOSE, one-argument SUM and the space
		/// marker; other sub-types return null after skipping.
		/// </summary>
		private FormulaTree ParseAttr(byte[] data, ref int pos, ArrayList treeList, Cell cell)
		{
			FormulaTree resultNotation = new FormulaTree(this.sheets);

			switch (data[pos + 1])
			{
				case 0x01:
					pos += 4;
					return null;
				case 0x02:
					if (treeList == null || treeList.Count == 0)
						return null;
					pos += 4;
					return null;
				case 0x04:
				{
					// The CHOOSE index expression is already on top of the stack. It becomes the
					// first child and is removed from the stack, and the returned node is pushed
					// by the caller in its place.
					FormulaTree left = (FormulaTree)treeList[
						treeList.Count - 1];
					left.Parent = resultNotation;
					ArrayList children = new ArrayList();
					children.Add(left);
					resultNotation.Children=children;
					treeList.RemoveAt(treeList.Count - 1);
					resultNotation.Type = NodeType.Function;
					resultNotation.Node = "CHOOSE";

					// The jump table starts at pos + 4 and holds offsetCount + 1 UInt16 offsets. Each
					// choice spans the bytes between two consecutive offsets, minus a trailing
					// 4-byte token. For example, offsets 8 and 20 give a choice of 20 - 8 - 4 = 8
					// bytes.
					ushort offsetCount = BitConverter.ToUInt16(data,pos+2);
					int[] arrayOffset = new int[offsetCount+1];
					for(int i = 0; i <= offsetCount; i++)
					{
						int temp = pos + 4 + 2 * i;
						arrayOffset[i] = BitConverter.ToUInt16(data,temp);
					}
					for(int i = 0; i < offsetCount; i++)
					{
						int iStart = arrayOffset[i];
						int iEnd = arrayOffset[i + 1];
						int length = iEnd - iStart - 4;
						byte[] tBytes = new byte[length];
						System.Array.Copy(data,pos + 4 + iStart,tBytes,0,length);
						// Each choice is parsed as its own stream from offset 0. The recursive
						// call resets ContainsCubeFunction, so a value already set is kept here.
						bool containsCube = ContainsCubeFunction;
						FormulaTree tree = ParseStaticFormula(cell, tBytes, 0);
						ContainsCubeFunction = ContainsCubeFunction || containsCube;
						resultNotation.Children.Add(tree);
						tree.Parent = resultNotation;
					}
					// The last UInt16 offset is the length to skip past the whole CHOOSE
					// body, plus 8 bytes for this token and that length field.
					int iTotalLength = BitConverter.ToUInt16(data,pos+4+2*offsetCount);
					pos = pos + iTotalLength + 8;

					return resultNotation;
				}
				// Skipped as 4 bytes with no node.
				case 0x08:
					pos += 4;
					return null;
				case 0x10:
				{
					// With an empty stack this returns null without moving pos.
					if (treeList == null || treeList.Count == 0)
						return null;
					// One-argument SUM: the top of the stack is wrapped in a SUM node and removed,
					// and the caller pushes the node.
					FormulaTree left = (FormulaTree)treeList[
						treeList.Count - 1];
					left.Parent = resultNotation;
					ArrayList children = new ArrayList();
					children.Add(left);
					resultNotation.Children=children;
					treeList.RemoveAt(treeList.Count - 1);
					resultNotation.Type = NodeType.Function;
					resultNotation.Node = "SUM";
					pos += 4;
					return resultNotation;
				}
				// Returns a marker node with Node " ". ParseStaticFormula never pushes it and
				// treats it as "use the current top of the stack".
				case 0x40:
					resultNotation.Node = " ";
					pos += 4;
					return resultNotation;
			}

			// Any other sub-type is skipped as a 4-byte attribute.
			pos += 4;

			return null;
		}

		/// <summary>
		/// Builds an add-in function node. Of the top paramCount stack entries, the deepest is the
		/// function-name token: it is popped but not kept as a child. For example, paramCount 3
		/// with stack [.., N, a, b] gives children a, b and leaves [.., node].
		/// </summary>
		private FormulaTree GetAddInFuncTree( string functionName, int paramCount, ArrayList treeList, Cell cell )
		{
			FormulaTree resultNotation = new  FormulaTree(this.sheets);
			resultNotation.Type = NodeType.Function;
			resultNotation.Node = functionName;

			ArrayList children = new ArrayList();

			// The loop starts at paramCount-1, which skips the name token at depth paramCount.
			for (int i = paramCount-1; i > 0; i--)
			{
				FormulaTree tmpTree = (FormulaTree)treeList[treeList.Count - i];
				tmpTree.Parent = resultNotation;
				children.Add(tmpTree);
			}

			resultNotation.Children = children;

			for (int i = 0; i < paramCount; i++) treeList.RemoveAt(treeList.Count - 1);
			treeList.Add(resultNotation);

			return resultNotation;
		}

		/// <summary>
		/// Takes the top paramCount nodes as children in stream order, pops them, and pushes the
		/// function node. For example, paramCount 2 with stack [x, y] gives children x then y. With
		/// paramCount 0 nothing is popped and the node has an empty child list. The stack must hold
		/// at least paramCount entries.
		/// </summary>
		private FormulaTree GetFuncTree( string functionName, int paramCount, ArrayList treeList, Cell cell )
		{
			FormulaTree resultNotation = new  FormulaTree(this.sheets);
			resultNotation.Type  = NodeType.Function;
			resultNotation.Node = functionName;

			ArrayList children = new ArrayList();

			// i counts down from paramCount, so the earliest-pushed argument is added first.
			for (int i = paramCount; i > 0; i--)
			{
				FormulaTree tmpTree = (FormulaTree)treeList[treeList.Count - i];
				tmpTree.Parent = resultNotation;
				children.Add(tmpTree);
			}

			resultNotation.Children = children;

			// Removal happens after the children are collected, because the collecting loop
			// indexes from the current stack end.
			for (int i = 0; i < paramCount; i++) treeList.RemoveAt(treeList.Count - 1);
			treeList.Add(resultNotation);

			return resultNotation;
		}

		/// <summary>
		/// The function id is the 2 bytes after the opcode. Listed ids get their fixed argument
		/// count, and the returned node is already on the stack through GetFuncTree.
		/// </summary>
		private FormulaTree ParseFixFunction(byte[] data, int pos, ArrayList treeList, Cell cell)
		{
			FormulaTree resultNotation = new  FormulaTree(this.sheets);

			ushort funcID = BitConverter.ToUInt16(data, pos + 1);
			
			switch( funcID )
			{
				case 2:			// ISNA
					return GetFuncTree("ISNA", 1, treeList, cell);
				case 3:			// ISERROR
					return GetFuncTree("ISERROR", 1, treeList, cell);
				case 10:			// NA
					return GetFuncTree("NA", 0, treeList, cell);
				case 15:			// SIN
					return GetFuncTree("SIN", 1, treeList, cell);
				case 16:			// COS
					return GetFuncTree("COS", 1, treeList, cell);
				case 17:			// TAN
					return GetFuncTree("TAN", 1, treeList, cell);
				case 18:			// ATAN
					return GetFuncTree("ATAN", 1, treeList, cell);
				case 19:			// PI
					return GetFuncTree("PI", 0, treeList, cell);
				case 20:			// SQRT
					return GetFuncTree("SQRT", 1, treeList, cell);
				case 21:			// EXP
					return GetFuncTree("EXP", 1, treeList, cell);
				case 22:			// LN
					return GetFuncTree("LN", 1, treeList, cell);
				case 23:			// LOG10
					return GetFuncTree("LOG10", 1, treeList, cell);
				case 24:			// ABS
					return GetFuncTree("ABS", 1, treeList, cell);
				case 25:			// INT
					return GetFuncTree("INT", 1, treeList, cell);
				case 26:			// SIGN
					return GetFuncTree("SIGN", 1, treeList, cell);
				case 27:			// ROUND
					return GetFuncTree("ROUND", 2, treeList, cell);
				case 30:			// REPT
					return GetFuncTree("REPT", 2, treeList, cell);
				case 31:			// MID
					return GetFuncTree("MID", 3, treeList, cell);
				case 32:			// LEN
					return GetFuncTree("LEN", 1, treeList, cell);
				case 33:			// VALUE
					return GetFuncTree("VALUE", 1, treeList, cell);
				case 38:			// NOT
					return GetFuncTree("NOT", 1, treeList, cell);
				case 39:			// MOD
					return GetFuncTree("MOD", 2, treeList, cell);
				case 48:			// TEXT
					return GetFuncTree("TEXT", 2, treeList, cell);
				case 65:			// DATE
					return GetFuncTree("DATE", 3, treeList, cell);
				case 63:			// RAND
					return GetFuncTree("RAND", 0, treeList, cell);
				case 66:			// TIME
					return GetFuncTree("TIME", 3, treeList, cell);
				case 67:			// DAY
					return GetFuncTree("DAY", 1, treeList, cell);
				case 68:			// MONTH
					return GetFuncTree("MONTH", 1, treeList, cell);
				case 69:			// YEAR
					return GetFuncTree("YEAR", 1, treeList, cell);
				case 71:			// HOUR
					return GetFuncTree("HOUR", 1, treeList, cell);
				case 72:			// MINUTE
					return GetFuncTree("MINUTE", 1, treeList, cell);
				case 73:			// SECOND
					return GetFuncTree("SECOND", 1, treeList, cell);
				case 74:			// NOW
					return GetFuncTree("NOW", 0, treeList, cell);
				case 76:			// ROWS
					return GetFuncTree("ROWS", 1, treeList, cell);
				case 77:  // Columns
					return GetFuncTree("COLUMNS", 1, treeList, cell);
				case 83:			// TRANSPOSE
					return GetFuncTree("TRANSPOSE", 1, treeList, cell);
				case 86:			// TYPE
					return GetFuncTree("TYPE", 1, treeList, cell);
				case 97:			// ATAN2
					return GetFuncTree("ATAN2", 2, treeList, cell);
				case 98:			// ASIN
					return GetFuncTree("ASIN", 1, treeList, cell);
				case 99:			// ACOS
					return GetFuncTree("ACOS", 1, treeList, cell);
				case 105:			// ISREF
					return GetFuncTree("ISREF", 1, treeList, cell);
				case 111:			// CHAR
					return GetFuncTree("CHAR", 1, treeList, cell);
				case 113:			// UPPER
					return GetFuncTree("UPPER", 1, treeList, cell);
				case 117:			// EXACT
					return GetFuncTree("EXACT", 2, treeList, cell);
				case 118:			// TRIM
					return GetFuncTree("TRIM", 1, treeList, cell);
				case 119:			// REPLACE
					return GetFuncTree("REPLACE", 4, treeList, cell);
				case 126:			// ISERR
					return GetFuncTree("ISERR", 1, treeList, cell);
				case 127:			// ISTEXT
					return GetFuncTree("ISTEXT", 1, treeList, cell);
				case 128:			// ISNUMBER
					return GetFuncTree("ISNUMBER", 1, treeList, cell);
				case 129:			// ISBLANK
					return GetFuncTree("ISBLANK", 1, treeList, cell);
				case 140:			// DATEVALUE
					return GetFuncTree("DATEVALUE", 1, treeList, cell);
				case 141:			// TIMEVALUE
					return GetFuncTree("TIMEVALUE", 1, treeList, cell);
				case 142:			// SLN
					return GetFuncTree("SLN", 3, treeList, cell);
				case 143:			// SYD
					return GetFuncTree("SYD", 4, treeList, cell);
				case 212:			// ROUNDUP
					return GetFuncTree("ROUNDUP", 2, treeList, cell);
				case 213:			// ROUNDDOWN
					return GetFuncTree("ROUNDDOWN", 2, treeList, cell);
				case 221:			// TODAY
					return GetFuncTree("TODAY", 0, treeList, cell);
				case 229:			// SINH
					return GetFuncTree("SINH", 1, treeList, cell);
				case 230:			// COSH
					return GetFuncTree("COSH", 1, treeList, cell);
				case 231:			// TANH
					return GetFuncTree("TANH", 1, treeList, cell);
				case 232:			// ASINH
					return GetFuncTree("ASINH", 1, treeList, cell);
				case 233:			// ACOSH
					return GetFuncTree("ACOSH", 1, treeList, cell);
				case 234:			// ATANH
					return GetFuncTree("ATANH", 1, treeList, cell);
				case 252:			// FREQUENCY
					return GetFuncTree("FREQUENCY", 2, treeList, cell);
				case 273:			// BINOMDIST
					return GetFuncTree("BINOMDIST", 4, treeList, cell);
				case 288:			// CEILING
					return GetFuncTree("CEILING", 2, treeList, cell);
				case 274:			// CHIDIST
					return GetFuncTree("CHIDIST", 2, treeList, cell);
				case 275:			// CHIINV
					return GetFuncTree("CHIINV", 2, treeList, cell);
				case 279:			// EVEN
					return GetFuncTree("EVEN", 1, treeList, cell);
				case 280:			// EXPONDIST
					return GetFuncTree("EXPONDIST", 3, treeList, cell);
				case 281:			// FDIST
					return GetFuncTree("FDIST", 3, treeList, cell);
				case 282:			// FINV
					return GetFuncTree("FINV", 3, treeList, cell);
				case 285:			// FLOOR
					return GetFuncTree("FLOOR", 2, treeList, cell);
				case 286:			// GAMMADIST
					return GetFuncTree("GAMMADIST", 4, treeList, cell);
				case 287:			// GAMMAINV
					return GetFuncTree("GAMMAINV", 3, treeList, cell);
				case 293:			// NORMDIST
					return GetFuncTree("NORMDIST", 4, treeList, cell);
				case 294:			// NORMSDIST
					return GetFuncTree("NORMSDIST", 1, treeList, cell);
				case 295:			// NORMINV
					return GetFuncTree("NORMINV", 3, treeList, cell);
				case 296:			// NORMSINV
					return GetFuncTree("NORMSINV", 1, treeList, cell);
				case 300:			// POISSON
					return GetFuncTree("POISSON", 3, treeList, cell);
				case 301:			// TDIST
					return GetFuncTree("TDIST", 3, treeList, cell);
				case 307:			// CORREL
					return GetFuncTree("CORREL", 2, treeList, cell);
				case 309:			// FORECAST
					return GetFuncTree("FORECAST", 3, treeList, cell);
				case 312:			// PEARSON
					return GetFuncTree("PEARSON", 2, treeList, cell);
				case 313:			// RSQ
					return GetFuncTree("RSQ", 2, treeList, cell);
				case 325:			// LARGE
					return GetFuncTree("LARGE", 2, treeList, cell);
				case 326:			// SMALL
					return GetFuncTree("SMALL", 2, treeList, cell);
				case 328:			// PERCENTILE
					return GetFuncTree("PERCENTILE", 2, treeList, cell);
				case 332:			// TINV
					return GetFuncTree("TINV", 2, treeList, cell);
				case 337:			// POWER
					return GetFuncTree("POWER", 2, treeList, cell);
				case 342:			// RADIANS
					return GetFuncTree("RADIANS", 1, treeList, cell);
				case 343:			// DEGREES
					return GetFuncTree("DEGREES", 1, treeList, cell);
				case 346:			// COUNTIF
					return GetFuncTree("COUNTIF", 2, treeList, cell);
				case 347:			// COUNTBLANK
					return GetFuncTree("COUNTBLANK", 1, treeList, cell);
				case 351:			// DATEDIF
					return GetFuncTree("DATEDIF", 3, treeList, cell);
				// Ids not listed are looked up in FunctionInfo, with MaxParam used as the argument
				// count. An unknown id throws CellsException instead of returning null.
				default:
					FunctionInfo finfo = FunctionInfo.GetFunction(funcID);
					if (finfo!=null)
						return GetFuncTree(finfo.Name, finfo.MaxParam, treeList, cell);
					else
						throw new CellsException(
							ExceptionType.Formula,
							"Unsupported function in formula calculation engine - code " + funcID.ToString()
							);
			}
		}

		/// <summary>
		/// The argument count byte is at pos+1 and the function id at pos+2. It returns null when
		/// the stack holds fewer entries than the count. Otherwise the node built by GetFuncTree or
		/// GetAddInFuncTree is already pushed.
		/// </summary>
		private FormulaTree ParseVarFunction(byte[] data, int pos, ArrayList treeList, Cell cell)
		{
			FormulaTree resultNotation = new  FormulaTree(this.sheets);

			byte paramCount = data[pos + 1];
			// A zero count needs no stack check.
			if (paramCount == 0)
			{}
			else
			{
				if (treeList == null || treeList.Count < paramCount)
					return null;
			}

			ushort funcID = BitConverter.ToUInt16(data, pos + 2);
			
			switch( funcID )
			{
				case 1:
					return GetFuncTree("IF", paramCount, treeList, cell);			// IF
				case 5:				// AVERAGE
					return GetFuncTree("AVERAGE", paramCount, treeList, cell);
				case 6:				// MIN
					return GetFuncTree("MIN", paramCount, treeList, cell);
				case 7:				// MAX
					return GetFuncTree("MAX", paramCount, treeList, cell);
				case 8:				// ROW
				{
					// ROW keeps the formula cell's row in RC. RC is left unset when no cell is
					// given.
					FormulaTree tempRowTree = GetFuncTree("ROW", paramCount, treeList, cell);
					if (cell != null)
					{
						tempRowTree.RC = cell.Row;
					}
					return tempRowTree;
				}
				case 9:  // Column
				{
					// Like ROW, COLUMN keeps the formula cell's column in RC when a cell is
					// present.
					FormulaTree tempColTree = GetFuncTree("COLUMN", paramCount, treeList, cell);
					if (cell != null)
					{
						tempColTree.RC = cell.Column;
					}
					return tempColTree;
				}

				case 11:			// NPV
					return GetFuncTree("NPV", paramCount, treeList, cell);
				case 12:			// STDEV
					return GetFuncTree("STDEV", paramCount, treeList, cell);
				case 14:			// FIXED
					return GetFuncTree("FIXED", paramCount, treeList, cell);
				case 28:			// LOOKUP
					return GetFuncTree("LOOKUP", paramCount, treeList, cell);
				case 29:			// INDEX
					return GetFuncTree("INDEX", paramCount, treeList, cell);
				case 0:			// COUNT
					return GetFuncTree("COUNT", paramCount, treeList, cell);
				case 169:			// COUNTA
					return GetFuncTree("COUNTA", paramCount, treeList, cell);
				case 4:			// SUM
					return GetFuncTree("SUM", paramCount, treeList, cell);
				case 36:			// AND
					return GetFuncTree("AND", paramCount, treeList, cell);
				case 37:			// OR
					return GetFuncTree("OR", paramCount, treeList, cell);
				case 49:			// LINEST
					return GetFuncTree("LINEST", paramCount, treeList, cell);
				case 50:			// TREND
					return GetFuncTree("TREND", paramCount, treeList, cell);
				case 51:			// LOGEST
					return GetFuncTree("LOGEST", paramCount, treeList, cell);
				case 52:			// GROWTH
					return GetFuncTree("GROWTH", paramCount, treeList, cell);
				case 56:			// PV
					return GetFuncTree("PV", paramCount, treeList, cell);
				case 57:			// FV
					return GetFuncTree("FV", paramCount, treeList, cell);
				case 58:			// NPER
					return GetFuncTree("NPER", paramCount, treeList, cell);
				case 59:			// PMT
					return GetFuncTree("PMT", paramCount, treeList, cell);
				case 60:			// RATE
					return GetFuncTree("RATE", paramCount, treeList, cell);
				case 62:			// IRR
					return GetFuncTree("IRR", paramCount, treeList, cell);
				case 64:			// MATCH
					return GetFuncTree("MATCH", paramCount, treeList, cell);
				case 70:			// WEEKDAY
					return GetFuncTree("WEEKDAY", paramCount, treeList, cell);
				case 78:			// OFFSET
					return GetFuncTree("OFFSET", paramCount, treeList, cell);
				case 82:			// SEARCH
					return GetFuncTree("SEARCH", paramCount, treeList, cell);
				case 100:			// CHOOSE
					return GetFuncTree("CHOOSE", paramCount, treeList, cell);
				case 101:			// HLOOKUP
					return GetFuncTree("HLOOKUP", paramCount, treeList, cell);
				case 102:			// VLOOKUP
					return GetFuncTree("VLOOKUP", paramCount, treeList, cell);
				case 115:			// LEFT
					return GetFuncTree("LEFT", paramCount, treeList, cell);
				case 116:			// RIGHT
					return GetFuncTree("RIGHT", paramCount, treeList, cell);
				case 120:			// SUBSTITUTE
					return GetFuncTree("SUBSTITUTE", paramCount, treeList, cell);
				case 124:			// FIND
					return GetFuncTree("FIND", paramCount, treeList, cell);
				case 125:			// CELL
					return GetFuncTree("CELL", paramCount, treeList, cell);
				case 144:			// DDB
					return GetFuncTree("DDB", paramCount, treeList, cell);
				case 148:			// INDIRECT
					return GetFuncTree("INDIRECT", paramCount, treeList, cell);
				case 167:			// IPMT
					return GetFuncTree("IPMT", paramCount, treeList, cell);
				case 168:			// PPMT
					return GetFuncTree("PPMT", paramCount, treeList, cell);
				case 183:			// PRODUCT
					return GetFuncTree("PRODUCT", paramCount, treeList, cell);
				case 193:			// STDEVP
					return GetFuncTree("STDEVP", paramCount, treeList, cell);
				case 197:			// TRUNC
					return GetFuncTree("TRUNC", paramCount, treeList, cell);

				// Ids 13 and 204 both build a DOLLAR node.
				case 13:			// DOLLAR
				case 204:
					return GetFuncTree("DOLLAR", paramCount, treeList, cell);
				case 216:			// RANK
					return GetFuncTree("RANK", paramCount, treeList, cell);
				case 219:			// ADDRESS
					return GetFuncTree("ADDRESS", paramCount, treeList, cell);
				case 220:			// DAYS360
					return GetFuncTree("DAYS360", paramCount, treeList, cell);
				case 227:			// MEDIAN
					return GetFuncTree("MEDIAN", paramCount, treeList, cell);
				case 228:			// SUMPRODUCT
					return GetFuncTree("SUMPRODUCT", paramCount, treeList, cell);
				case 270:			// BETADIST
					return GetFuncTree("BETADIST", paramCount, treeList, cell);
				case 272:			// BETAINV
					return GetFuncTree("BETAINV", paramCount, treeList, cell);
				case 319:			// GEOMEAN
					return GetFuncTree("GEOMEAN", paramCount, treeList, cell);
				case 336:			// CONCATENATE
					return GetFuncTree("CONCATENATE", paramCount, treeList, cell);
				case 344:			// SUBTOTAL
					return GetFuncTree("SUBTOTAL", paramCount, treeList, cell);
				case 345:			// SUMIF
					return GetFuncTree("SUMIF", paramCount, treeList, cell);
				case 359:			// HYPERLINK
					return GetFuncTree("HYPERLINK", paramCount, treeList, cell);
				case 361:			// AVERAGEA
					return GetFuncTree("AVERAGEA", paramCount, treeList, cell);
				case 362:			// MAXA
					return GetFuncTree("MAXA", paramCount, treeList, cell);
				case 363:			// MINA
					return GetFuncTree("MINA", paramCount, treeList, cell);
				case 364:			// STDEVPA
					return GetFuncTree("STDEVPA", paramCount, treeList, cell);
				// User-defined call: the deepest of the paramCount entries is the token naming the
				// function, and its opcode decides between a workbook name and an extern function.
				case 255:			// USER DEFINED
					FormulaTree uf = (FormulaTree)treeList[
						treeList.Count - paramCount];
					byte[] tTokens = uf.Token;

					if (tTokens[0] == 0x23 || tTokens[0] == 0x43 || tTokens[0] == 0x63)
					{
						// The name token is removed here, so GetFuncTree below gets paramCount-1
						// real arguments. For example, [.., N, a, b] with count 3 becomes [.., a,
						// b] and then a node with children a, b.
						treeList.RemoveAt(
							treeList.Count - paramCount);
						//workbook function
						int functionIndex = BitConverter.ToUInt16(tTokens,1);
						// The stored index is 1-based, while m_Names is indexed from 0.
						functionIndex--;
						Name name = sheets.m_Names[functionIndex];
                        // Once set, the flag stays true for the rest of this parse, even if a
                        // later name is not a cube function.
                        if (!ContainsCubeFunction)
                        {
                            ContainsCubeFunction = FunctionInfo.IsCubeFunction(name.Text);
                        }

						return GetFuncTree(name.Text, paramCount-1, treeList, cell);
					}
					else
					{
						//external function
						ushort iExternSheets = BitConverter.ToUInt16(tTokens,1);
						int iNameIndexType = BitConverter.ToUInt16(tTokens, 3);
						int iSupbook = sheets.ExternSheets.FindSupbook(iExternSheets);
						SupbookCollection supbooks = sheets.SupbookList;
						// Without any supbooks the extern name cannot be resolved, so the parse is
						// abandoned with null.
						if (supbooks == null || supbooks.Count == 0)
						{
							return null;
						}
						SupbookData supbook = supbooks[iSupbook];
						ExternName name = (ExternName)supbook.ExternNameList[iNameIndexType-1];
						// The name is upper-cased. GetAddInFuncTree pops the name token along with
						// the arguments, so it is not removed here.
						return GetAddInFuncTree(
							name.Name.ToUpper(), 
							paramCount, 
							treeList, 
							cell);
					}
					// Unlisted ids use FunctionInfo with the token's own argument count. An
					// unknown id throws.
					default:
						FunctionInfo finfo = FunctionInfo.GetFunction(funcID);
					if (finfo!=null)
						return GetFuncTree(finfo.Name, paramCount, treeList, cell);
					else
						throw new  CellsException(
							ExceptionType.Formula,
							"Unsupported function in formula calculation engine - code " + funcID.ToString()
							);
			}
		}		

		/// <summary>
		/// Like AddOperatorChildren, but marks the node as a function. It needs at least two stack
		/// entries, and both are popped with the earlier-pushed one as the first child.
		/// </summary>
		private void AddFixFunctionChildren(FormulaTree resultNotation, ArrayList treeList)
		{
			resultNotation.Type = NodeType.Function;

			FormulaTree tempResult = (FormulaTree)treeList[treeList.Count - 2];
			tempResult.Parent = resultNotation;

			tempResult = (FormulaTree)treeList[treeList.Count - 1];
			tempResult.Parent = resultNotation;

			ArrayList children = new ArrayList();
			children.Add(treeList[treeList.Count - 2]);
			children.Add(treeList[treeList.Count - 1]);

			treeList.RemoveAt(treeList.Count - 1);
			treeList.RemoveAt(treeList.Count - 1);

			resultNotation.Children = children;
		}

		/// <summary>
		/// Pops the top two stack entries into Children as [left, right], where left is the
		/// earlier-pushed operand. With fewer than two entries the ArrayList indexer throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void AddOperatorChildren(FormulaTree resultNotation, ArrayList treeList)
		{
			resultNotation.Type = NodeType.Operator;

			ArrayList children = new ArrayList();

			FormulaTree tempResult = (FormulaTree)treeList[treeList.Count - 2];
			tempResult.Parent = resultNotation;
			children.Add(tempResult);

			tempResult = (FormulaTree)treeList[treeList.Count - 1];
			tempResult.Parent = resultNotation;
			children.Add(tempResult);

			// The entries are removed only after both are captured, because the indexes above
			// depend on the current count.
			treeList.RemoveAt(treeList.Count - 1);
			treeList.RemoveAt(treeList.Count - 1);

			resultNotation.Children = children;
		}

		/// <summary>
		/// Reads one constant array from the block at pos: an Int32 column count, an Int32 row
		/// count, then elements row by row. It stores a jagged object[rows][cols] as the node's
		/// only child and leaves pos just past the last element, so the caller's next array starts
		/// there.
		/// </summary>
		private void AddArrayChildren(FormulaTree resultNotation, byte[] data, int dataPos, ref int	pos)
		{
			int	numX = BitConverter.ToInt32(data,pos);
			int numY = BitConverter.ToInt32(data,pos + 4);
			// every array element takes at least two bytes of the remaining data
			long remaining = (long)data.Length - pos - 8;
			// Rejects negative sizes and any size that cannot fit in the remaining bytes at 2
			// bytes per element. The product is computed in long so it cannot overflow. For
			// example, 3 columns by 2 rows need at least 12 bytes after the 8-byte header.
			if (numX < 0 || numY < 0 || numY > remaining || (long)numX * numY * 2 > remaining)
			{
				throw new CellsException(
					ExceptionType.Formula,
					"Invalid constant array size in formula"
					);
			}
			// The single child is the raw object[][] and not a FormulaTree, so code walking
			// Children must expect it.
			resultNotation.Children = new ArrayList();
			object[][] arr = new object[numY][];
			resultNotation.Children.Add(arr);

			pos = pos + 8;
			for(int i = 0;i < numY; i++)
			{
				arr[i] = new object[numX];
				for(int j = 0; j < numX; j++)
				{
					// Each element starts with a type byte that decides how much data follows.
					switch(data[pos])
					{
						// Number: a double follows the type byte, 9 bytes in total. For example, a
						// 2 by 1 array of numbers advances pos by 8 + 2*9 = 26.
						case 0:
							pos = pos + 1;
							arr[i][j] = BitConverter.ToDouble(data,pos);
							pos = pos + 8;
							break;
						case 1:
							pos = pos + 1;
							// String: a 2-byte character count, then count*2 bytes of UTF-16 text.
							ushort length = BitConverter.ToUInt16(data,pos);
							if(length == 0)
							{
								// A zero count still takes the 2-byte count field and yields an
								// empty string.
								arr[i][j] = "";
								pos = pos + 2;
							}
							else
							{
								string tempStr = System.Text.Encoding.Unicode.GetString(data,pos + 2, length*2);
								pos = pos + (2 + length*2);
								arr[i][j] = tempStr;
							}
							break;
						case 2:
							// Boolean: only a payload byte of 1 gives true, and the element takes
							// 2 bytes.
							arr[i][j] = (data[pos+1] == (byte)1);
							pos = pos + 2;
							break;
						case 4:
							// Error: the code byte is mapped by EnumHelper, and the element takes
							// 5 bytes although only one payload byte is read.
							arr[i][j] = EnumHelper.ToErrorType(data[pos+1]);
							pos = pos + 5;
							break;
						default:
							// Any other type byte is skipped as 9 bytes and leaves the element
							// null.
							pos = pos + 9;
							break;
					}
				}
			}
		}
	}
}
