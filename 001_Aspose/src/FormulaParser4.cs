/*
 * Builds a tree of FormulaNode2 objects from a formula's token bytes. It works like a postfix
 * evaluator: ParseTokens walks the bytes and pushes operand nodes onto an ArrayList stack.
 * Operator and function tokens pop their operands, through AttachOperatorOperands,
 * BuildFunctionNode or BuildAddInFunctionNode, and push one combined node in their place.
 * Attribute tokens go to ParseAttribute, which for one kind calls ParseTokens again on embedded
 * sub-slices; a token of kind 1 calls it again on another cell's array-formula bytes. The
 * isFunctionName flag is reset at each ParseTokens entry, and nested callers OR their saved value
 * back in, so a flag raised anywhere survives to the top. Values of constant arrays are read from
 * bytes after the token stream, tracked by a cursor that ParseArrayConstant advances by ref.
 */
using System.Collections;
using System;
using System.Text;
using Aspose.Cells;

/// <summary>
/// 解析Ptg Token
/// </summary>
internal sealed class FormulaParser4 {
	/// <summary>
	/// Sheet collection handed to every node built here; ParseFunctionVar also reads defined names
	/// and external-book data from it.
	/// </summary>
	[FieldFlag]
	private WorksheetCollection worksheets;
	/// <summary>
	/// Set by ParseFunctionVar when a defined-name function call's text passes
	/// FunctionDescriptor.bheg(string); each ParseTokens call clears it first, so recursive callers
	/// save and restore it.
	/// </summary>
	internal bool isFunctionName = false;
	internal FormulaParser4(WorksheetCollection worksheets) {
		this.worksheets = worksheets;
	}

	/// <summary>
	/// 将Ptg Token解析成文法树
	/// </summary>
	internal FormulaNode2 ParseTokens(Cell cell, byte[] tokens, int offset) {
		// Returns the node of the token that ends exactly at the array's end, or the last node
		// built when the loop reaches end; null on an unknown token byte or an unresolved kind-1
		// reference. The stack keeps finished subtrees in postfix order, and each operator
		// replaces its operands with one node.
		FormulaNode2 node;
		int pos;
		byte[] data = tokens;
		pos = offset;
		this.isFunctionName = false;
		ArrayList stack;
		FormulaNode2 operand;
		Cell refCell;
		int end = 0;
		ushort length;
		int arrayPos = 0;
		// Three input modes. With null tokens, the bytes come from cell.cbkt(). With offset -1,
		// the supplied array starts with a 2-byte token length. Otherwise the whole array is
		// tokens starting at offset. The first two modes read the length prefix the same way.
		if (data == null) {
			data = cell.cbkt();
			length = BitConverter.ToUInt16(data, 0);
			pos = 2;
			// Array-constant values follow the token stream, so their cursor starts at end; e.g. a
			// prefix of 7 puts tokens at bytes 2..8, end at 9, and the first array's values at
			// byte 9.
			arrayPos = end = pos + length;
		}
		else if (pos == -1) {
			length = BitConverter.ToUInt16(data, 0);
			pos = 2;
			arrayPos = end = pos + length;
		}
		else {
			// Here the tokens fill the array, so end and the array cursor are its length; the
			// ushort cast wraps for arrays over 65535 bytes, leaving only the low 16 bits of the
			// length as end.
			ushort dataLength = (ushort)data.Length;
			length = dataLength;
			end = dataLength;
			arrayPos = dataLength;
		}
		stack = new ArrayList();
		node = null;
		// Each case moves pos past its own token. Most cases return early only when pos reaches
		// data.Length, not end; with a length prefix and trailing bytes, the loop stops at end
		// instead and the final return gives the last node built.
		while (pos < end) {
			switch (data[pos]) {
				// Reads a 2-byte row and a 1-byte column from the token. It resolves them to the
				// current cell or a looked-up one, then parses that cell's array-formula bytes as
				// the whole result. Any tokens after this one are never read.
				case 1:
					ushort row = BitConverter.ToUInt16(data, pos + 1);
					byte column = data[pos + 3];
					refCell = cell;
					if ((int)cell.Row == row && (int)cell.Column == column) {
						refCell = cell;
					}
					else {
						// The lookup can return null, which falls through to the null return
						// below.
						refCell = cell.cbjv.Rows.chom.vyf(row, column);
					}
					if (refCell != null && refCell.cbkc() && refCell.cbkd().srs()) {
						// The nested call resets isFunctionName, so the value from before is saved
						// and ORed back afterwards.
						bool outerFlag = this.isFunctionName;
						FormulaNode2 shared = this.ParseTokens(cell, ((ArrayFormula) refCell.cbkd()).GetData(), -1);
						this.isFunctionName |= outerFlag;
						return shared;
					}
					return null;
				// Cases 3 to 17 each build a binary operator node with its own name string and a
				// one-byte code equal to the token byte. Each takes the two top stack entries as
				// children, left then right. Fewer than two entries make the ArrayList index
				// negative, which throws ArgumentOutOfRangeException.
				case 3:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301418063));
					node.alru(new byte[1]);
					node.alsa()[0] = 3;
					this.AttachOperatorOperands(node, stack);
					pos++;
					// Whether or not the stack is now empty, the node is returned if its token was
					// the array's last byte, and pushed otherwise.
					if (stack.Count == 0) {
						if (pos >= data.Length) {
							return node;
						}
						stack.Add(node);
						break;
					}
					stack.Add(node);
					break;
				case 4:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301378435));
					node.alru(new byte[1]);
					node.alsa()[0] = 4;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (stack.Count == 0) {
						if (pos >= data.Length) {
							return node;
						}
						stack.Add(node);
						break;
					}
					stack.Add(node);
					break;
				case 5:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301358173));
					node.alru(new byte[1]);
					node.alsa()[0] = 5;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (stack.Count == 0) {
						if (pos >= data.Length) {
							return node;
						}
						stack.Add(node);
						break;
					}
					stack.Add(node);
					break;
				case 6:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301357307));
					node.alru(new byte[1]);
					node.alsa()[0] = 6;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 7:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301419994));
					node.alru(new byte[1]);
					node.alsa()[0] = 7;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 8:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301358165));
					node.alru(new byte[1]);
					node.alsa()[0] = 8;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 9:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301382652));
					node.alru(new byte[1]);
					node.alsa()[0] = 9;
					// Case 9 also sets the node's kind to 2 before the operands are attached.
					node.alru((TokenKind)2);
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 10:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301450335));
					node.alru(new byte[1]);
					node.alsa()[0] = 10;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 11:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301352423));
					node.alru(new byte[1]);
					node.alsa()[0] = 11;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 12:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301450344));
					node.alru(new byte[1]);
					node.alsa()[0] = 12;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 13:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301382549));
					node.alru(new byte[1]);
					node.alsa()[0] = 13;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 14:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301452268));
					node.alru(new byte[1]);
					node.alsa()[0] = 14;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 15:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301352415));
					node.alru(new byte[1]);
					node.alsa()[0] = 15;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 16:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301353964));
					node.alru(new byte[1]);
					node.alsa()[0] = 16;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 17:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301351153));
					node.alru(new byte[1]);
					node.alsa()[0] = 17;
					this.AttachOperatorOperands(node, stack);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				// Case 18 builds nothing and only skips its byte. If it is the final byte, the
				// node from the previous token is returned, or null when none was built.
				case 18:
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					break;
				// Cases 19 to 21 are unary. The top stack entry is wrapped as the only child of a
				// new node, which takes its slot, so the stack depth does not change. With an
				// empty stack the whole parse returns null. Case 19 reuses case 4's name string
				// with its own code 19.
				case 19: {
					if (stack.Count < 1) {
						return null;
					}
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301378435));
					node.alru(new byte[1]);
					node.alsa()[0] = 19;
					node.alru((TokenKind)2);
					operand = (FormulaNode2)stack[stack.Count - 1];
					operand.alrw(node);
					node.alru(new ArrayList());
					node.alry().Add(operand);
					stack[stack.Count - 1] = node;
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					break;
				}
				case 20: {
					if (stack.Count < 1) {
						return null;
					}
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301423968));
					node.alru(new byte[1]);
					node.alsa()[0] = 20;
					node.alru((TokenKind)2);
					operand = (FormulaNode2)stack[stack.Count - 1];
					operand.alrw(node);
					node.alru(new ArrayList());
					node.alry().Add(operand);
					stack[stack.Count - 1] = node;
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					break;
				}
				case 21: {
					if (stack.Count < 1) {
						return null;
					}
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301452728));
					node.alru(new byte[1]);
					node.alsa()[0] = 21;
					node.alru((TokenKind)2);
					operand = (FormulaNode2)stack[stack.Count - 1];
					operand.alrw(node);
					node.alru(new ArrayList());
					node.alry().Add(operand);
					stack[stack.Count - 1] = node;
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					break;
				}
				// A leaf with no name and no payload beyond its code byte, marked with kind 1.
				case 22:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[1]);
					node.alsa()[0] = 22;
					node.alru((TokenKind)1);
					pos++;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				// Variable-length token. Byte pos+1 is a character count, and bit 0 of byte pos+2
				// selects one or two bytes per character, plus a 3-byte header. For example, count
				// 5 with the bit clear gives 8 bytes, and with it set gives 13. The raw bytes
				// become the node's payload.
				case 23: {
					node = new FormulaNode2(this.worksheets);
					int size;
					EnsureAvailable(data, pos, 3);
					if ((data[pos + 2] & 1) == 0) {
						size = data[pos + 1] + 3;
					}
					else {
						size = data[pos + 1] * 2 + 3;
					}
					// Checks the whole token fits before copying, so a truncated array throws
					// CellsException instead of reading past its end.
					EnsureAvailable(data, pos, size);
					node.alru(new byte[size]);
					Array.Copy(data, pos, node.alsa(), 0, size);
					pos += size;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				}
				// The byte after 24 selects the size: 25 copies 14 bytes, 29 or 7 copy 6, and the
				// node is pushed before pos moves on. Any other subtype skips just the one byte
				// and builds nothing.
				case 24:
					if (data[pos + 1] == 25) {
						node = new FormulaNode2(this.worksheets);
						node.alru(new byte[14]);
						Array.Copy(data, pos, node.alsa(), 0, 14);
						if (pos >= data.Length) {
							return node;
						}
						stack.Add(node);
						pos += 14;
						break;
					}
					if (data[pos + 1] == 29) {
						node = new FormulaNode2(this.worksheets);
						node.alru(new byte[6]);
						Array.Copy(data, pos, node.alsa(), 0, 6);
						if (pos >= data.Length) {
							return node;
						}
						stack.Add(node);
						pos += 6;
						break;
					}
					if (data[pos + 1] == 7) {
						node = new FormulaNode2(this.worksheets);
						node.alru(new byte[6]);
						Array.Copy(data, pos, node.alsa(), 0, 6);
						if (pos >= data.Length) {
							return node;
						}
						stack.Add(node);
						pos += 6;
						break;
					}
					pos++;
					break;
				// Subtypes up to 2 are skipped as 4-byte tokens without calling ParseAttribute, so
				// kinds 1 and 2 of that method are not reached from here. Larger subtypes let
				// ParseAttribute move pos itself, possibly past embedded branch bytes.
				case 25:
					if (data[pos + 1] <= 2) {
						pos += 4;
						break;
					}
					node = this.ParseAttribute(data, ref pos, stack, cell);
					if (node == null) {
						if (pos >= data.Length) {
							return node;
						}
					}
					else {
						if (pos >= data.Length) {
							// The node named like case 15's operator comes only from attribute
							// kind 64 and carries no children. It is never pushed; if it is the
							// final token, the current top of the stack is returned in its place.
							if (node.alrv() == StringTable.xjd(-301352415)) {
								return (FormulaNode2)stack[stack.Count - 1];
							}
							else {
								return node;
							}
						}
						if (node.alrv() != StringTable.xjd(-301352415)) {
							stack.Add(node);
						}
					}
					break;
				// Cases 28 and 29 keep 2 raw bytes, case 30 keeps 3 and case 31 keeps 9. Each is
				// stored as the node's payload with no further decoding here.
				case 28:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[2]);
					Array.Copy(data, pos, node.alsa(), 0, 2);
					pos += 2;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 29:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[2]);
					Array.Copy(data, pos, node.alsa(), 0, 2);
					pos += 2;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 30:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[3]);
					Array.Copy(data, pos, node.alsa(), 0, 3);
					pos += 3;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 31:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[9]);
					Array.Copy(data, pos, node.alsa(), 0, 9);
					pos += 9;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				// Bytes 32, 64 and 96 all produce a node with code 96 and the same name. The token
				// itself spans 8 bytes, but its values come from the separate array cursor. That
				// cursor moves forward, so a second array token reads the values after the first
				// one's.
				case 32:
				case 64:
				case 96:
					node = new FormulaNode2(this.worksheets);
					node.alrw(StringTable.xjd(-301464405));
					node.alru(new byte[1]);
					node.alsa()[0] = 96;
					this.ParseArrayConstant(node, data, pos, ref arrayPos);
					pos += 8;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				// ParseFunction either builds and pushes the node or throws, so this case never
				// pushes again. It only stores the 3 raw token bytes with the code normalized to
				// 33.
				case 33:
				case 65:
				case 97: {
					node = this.ParseFunction(data, pos, stack, cell);
					node.alru(new byte[3]);
					Array.Copy(data, pos, node.alsa(), 0, 3);
					node.alsa()[0] = 33;
					pos += 3;
					if (pos >= data.Length) {
						return node;
					}
					break;
				}
				// ParseFunctionVar pushes its own node. Here the 4 raw bytes are stored with the
				// code normalized to 34; the argument count and function index stay in bytes 1 to
				// 3.
				case 34:
				case 66:
				case 98: {
					node = this.ParseFunctionVar(data, pos, stack, cell);
					node.alru(new byte[4]);
					Array.Copy(data, pos, node.alsa(), 0, 4);
					node.alsa()[0] = 34;
					pos += 4;
					if (pos >= data.Length) {
						return node;
					}
					break;
				}
				// These 5-byte tokens are the ones ParseFunctionVar's index-255 case recognizes by
				// first byte 35, 67 or 99, reading a 1-based name index from bytes 1 and 2.
				case 35:
				case 67:
				case 99:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[5]);
					Array.Copy(data, pos, node.alsa(), 0, 5);
					pos += 5;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				// Six token bytes share a 5-byte raw payload, copied as is and pushed as a leaf.
				case 36:
				case 44:
				case 68:
				case 76:
				case 100:
				case 108:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[5]);
					Array.Copy(data, pos, node.alsa(), 0, 5);
					pos += 5;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				// Six token bytes share a 9-byte raw payload, copied as is and pushed as a leaf.
				case 37:
				case 45:
				case 69:
				case 77:
				case 101:
				case 109:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[9]);
					Array.Copy(data, pos, node.alsa(), 0, 9);
					pos += 9;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				// The token families starting at 38, 39 and 40 are skipped as 7 bytes and the 41
				// family as 3. None of them builds a node or touches the stack.
				case 38:
				case 70:
				case 102:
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
					pos += 3;
					break;
				// The 42 family (5 bytes) and 43 family (9 bytes) are pushed without an end check.
				// When one is the final token, the loop ends and the last return yields it.
				case 42:
				case 74:
				case 106:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[5]);
					Array.Copy(data, pos, node.alsa(), 0, 5);
					pos += 5;
					stack.Add(node);
					break;
				case 43:
				case 75:
				case 107:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[9]);
					Array.Copy(data, pos, node.alsa(), 0, 9);
					pos += 9;
					stack.Add(node);
					break;
				// The 57, 58 and 60 families are copied as 7-byte leaves. The 59 and 61 families
				// further down are copied as 11-byte leaves.
				case 57:
				case 89:
				case 121:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[7]);
					Array.Copy(data, pos, node.alsa(), 0, 7);
					pos += 7;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 58:
				case 90:
				case 122:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[7]);
					Array.Copy(data, pos, node.alsa(), 0, 7);
					pos += 7;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 59:
				case 91:
				case 123:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[11]);
					Array.Copy(data, pos, node.alsa(), 0, 11);
					pos += 11;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 60:
				case 92:
				case 124:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[7]);
					Array.Copy(data, pos, node.alsa(), 0, 7);
					pos += 7;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				case 61:
				case 93:
				case 125:
					node = new FormulaNode2(this.worksheets);
					node.alru(new byte[11]);
					Array.Copy(data, pos, node.alsa(), 0, 11);
					pos += 11;
					if (pos >= data.Length) {
						return node;
					}
					stack.Add(node);
					break;
				// Any token byte not listed abandons the whole parse with null, even if part of
				// the tree was built.
				default:
					return null;
			}
		}
		// Reached when pos hits end. The result is whatever node was assigned last, or null if
		// only skipped tokens were seen.
		return node;
	}

	/// <summary>
	/// Handles the attribute token at pos, whose subtype is byte pos+1. It returns a node to push,
	/// or null, and always moves pos past what it consumed. Kinds 4 and 16 pop the top operand.
	/// Kind 4 also parses embedded branches recursively, and kind 64 returns an operand-less marker
	/// that the caller does not push.
	/// </summary>
	private FormulaNode2 ParseAttribute(byte[] data, ref int pos, ArrayList stack, Cell cell) {
		FormulaNode2 node = new FormulaNode2(this.worksheets);
		byte kind = data[pos + 1];
		switch (kind) {
			case 1:
				pos += 4;
				return null;
			case 2: {
				if (stack != null && stack.Count != 0) {
					pos += 4;
					return null;
				}
				return null;
			}
			// The popped top operand becomes the first child of a function node, named like
			// function index 100 in ParseFunctionVar. Each embedded branch is appended after it as
			// another child.
			case 4: {
				FormulaNode2 operand = (FormulaNode2)stack[stack.Count - 1];
				operand.alrw(node);
				ArrayList list = new ArrayList();
				list.Add(operand);
				node.alru(list);
				stack.RemoveAt(stack.Count - 1);
				node.alru((TokenKind)3);
				node.alrw(StringTable.xjd(-301449656));
				EnsureAvailable(data, pos, 4);
				// A 2-byte count at pos+2 is followed by count+1 offsets, each 2 bytes and
				// relative to pos+4. For example, count 2 needs 6 table bytes checked from pos+4.
				int count = BitConverter.ToUInt16(data, pos + 2);
				EnsureAvailable(data, pos + 4, 2 * (count + 1));
				int[] offsets = new int[count + 1];
				for (int j = 0; j < count + 1; j++) {
					int startIndex = pos + 4 + 2 * j;
					offsets[j] = BitConverter.ToUInt16(data, startIndex);
				}
				// Branch k spans from offsets[k] to 4 bytes short of offsets[k+1]. For example,
				// offsets 6, 14, 22 give two 4-byte branches at pos+10 and pos+18. A negative size
				// fails EnsureAvailable with CellsException.
				for (int k = 0; k < count; k++) {
					int sourceIndex = offsets[k];
					int size = offsets[k + 1] - sourceIndex - 4;
					EnsureAvailable(data, pos + 4 + sourceIndex, size);
					byte[] part = new byte[size];
					Array.Copy(data, pos + 4 + sourceIndex, part, 0, size);
					bool outerFlag = this.isFunctionName;
					// Offset 0 makes the nested call treat the copied slice as a complete token
					// array with no length prefix and no array values after it.
					FormulaNode2 child = this.ParseTokens(cell, part, 0);
					this.isFunctionName |= outerFlag;
					node.alry().Add(child);
					child.alrw(node);
				}
				// This re-reads offsets[count]. Adding 8 moves pos beyond the last branch, so the
				// main loop resumes after all embedded bytes; with the example offsets, pos moves
				// by 30.
				int lastOffset = BitConverter.ToUInt16(data, pos + 4 + 2 * count);
				pos = pos + (lastOffset + 8);
				return node;
			}
			case 8:
				pos += 4;
				return null;
			// Pops the top operand and wraps it in a one-argument function node. With an empty
			// stack nothing is built, and pos only moves past the token.
			case 16: {
				if (stack != null && stack.Count != 0) {
					FormulaNode2 operand = (FormulaNode2)stack[stack.Count - 1];
					operand.alrw(node);
					ArrayList list = new ArrayList();
					list.Add(operand);
					node.alru(list);
					stack.RemoveAt(stack.Count - 1);
					node.alru((TokenKind)3);
					node.alrw(StringTable.xjd(-301464414));
					pos += 4;
					return node;
				}
				pos += 4;
				return null;
			}
			// Returns a node holding only the marker name; ParseTokens recognizes it by that name
			// and neither pushes it nor counts it as an operand.
			case 64:
				node.alrw(StringTable.xjd(-301352415));
				pos += 4;
				return node;
			default:
				pos += 4;
				return null;
		}
	}

	/// <summary>
	/// The comparison start &gt; Length - count avoids computing start + count, so huge values
	/// cannot overflow. For example, with Length 10, start 8 and count 3, 8 &gt; 7 throws. Negative
	/// start or count throw as well.
	/// </summary>
	private static void EnsureAvailable(byte[] data, int start, int count) {
		if (start < 0 || count < 0 || start > data.Length - count) {
			throw new CellsException(ExceptionType.Formula, "Invalid formula data.");
		}
	}

	/// <summary>
	/// Used for external add-in calls, where the lowest of the argCount stack entries is the
	/// function reference. Only the argCount-1 entries above it become children, in stack order,
	/// and then all argCount entries are removed. For example, stack a,b,c,d with argCount 3 gives
	/// children c,d and leaves a, then the node.
	/// </summary>
	private FormulaNode2 BuildAddInFunctionNode(string name, int argCount, ArrayList stack, Cell cell) {
		FormulaNode2 node = new FormulaNode2(this.worksheets);
		node.alru((TokenKind)3);
		node.alrw(name);
		ArrayList args = new ArrayList();
		for (int k = argCount - 1; k > 0; k--) {
			FormulaNode2 arg = (FormulaNode2)stack[stack.Count - k];
			arg.alrw(node);
			args.Add(arg);
		}
		node.alru(args);
		for (int n = 0; n < argCount; n++) {
			stack.RemoveAt(stack.Count - 1);
		}
		stack.Add(node);
		return node;
	}

	/// <summary>
	/// Takes the top argCount entries as children, deepest first, removes them and pushes the node.
	/// For example, stack a,b,c with argCount 2 gives children b,c and leaves a, then the node.
	/// With argCount 0 the node has no children. A count above the stack size throws
	/// ArgumentOutOfRangeException from the index.
	/// </summary>
	private FormulaNode2 BuildFunctionNode(string name, int argCount, ArrayList stack, Cell cell) {
		FormulaNode2 node = new FormulaNode2(this.worksheets);
		node.alru((TokenKind)3);
		node.alrw(name);
		ArrayList args = new ArrayList();
		for (int k = argCount; k > 0; k--) {
			FormulaNode2 arg = (FormulaNode2)stack[stack.Count - k];
			arg.alrw(node);
			args.Add(arg);
		}
		node.alru(args);
		for (int n = 0; n < argCount; n++) {
			stack.RemoveAt(stack.Count - 1);
		}
		stack.Add(node);
		return node;
	}

	/// <summary>
	/// Fixed-arity calls. The 2-byte function index at pos+1 picks a name and argument count from
	/// the switch. Unlisted indexes fall back to the descriptor from FunctionDescriptor.bheg(int),
	/// and unknown ones throw CellsException with the index appended to the message. The result
	/// always comes from BuildFunctionNode, so it is never null.
	/// </summary>
	private FormulaNode2 ParseFunction(byte[] data, int pos, ArrayList stack, Cell cell) {
		new FormulaNode2(this.worksheets);
		ushort functionIndex = BitConverter.ToUInt16(data, pos + 1);
		switch (functionIndex) {
			case 2:
				return this.BuildFunctionNode(StringTable.xjd(-301464424), 1, stack, cell);
			case 3:
				return this.BuildFunctionNode(StringTable.xjd(-301464427), 1, stack, cell);
			case 10:
				return this.BuildFunctionNode(StringTable.xjd(-301464441), 0, stack, cell);
			case 15:
				return this.BuildFunctionNode(StringTable.xjd(-301464322), 1, stack, cell);
			case 16:
				return this.BuildFunctionNode(StringTable.xjd(-301464332), 1, stack, cell);
			case 17:
				return this.BuildFunctionNode(StringTable.xjd(-301464350), 1, stack, cell);
			case 18:
				return this.BuildFunctionNode(StringTable.xjd(-301464360), 1, stack, cell);
			case 19:
				return this.BuildFunctionNode(StringTable.xjd(-301464363), 0, stack, cell);
			case 20:
				return this.BuildFunctionNode(StringTable.xjd(-301464372), 1, stack, cell);
			case 21:
				return this.BuildFunctionNode(StringTable.xjd(-301464519), 1, stack, cell);
			case 22:
				return this.BuildFunctionNode(StringTable.xjd(-301464521), 1, stack, cell);
			case 23:
				return this.BuildFunctionNode(StringTable.xjd(-301464530), 1, stack, cell);
			case 24:
				return this.BuildFunctionNode(StringTable.xjd(-301464550), 1, stack, cell);
			case 25:
				return this.BuildFunctionNode(StringTable.xjd(-301464560), 1, stack, cell);
			case 26:
				return this.BuildFunctionNode(StringTable.xjd(-301464562), 1, stack, cell);
			case 27:
				return this.BuildFunctionNode(StringTable.xjd(-301464453), 2, stack, cell);
			case 30:
				return this.BuildFunctionNode(StringTable.xjd(-301464457), 2, stack, cell);
			case 31:
				return this.BuildFunctionNode(StringTable.xjd(-301464468), 3, stack, cell);
			case 32:
				return this.BuildFunctionNode(StringTable.xjd(-301464486), 1, stack, cell);
			case 33:
				return this.BuildFunctionNode(StringTable.xjd(-301464496), 1, stack, cell);
			case 38:
				return this.BuildFunctionNode(StringTable.xjd(-301464500), 1, stack, cell);
			case 39:
				return this.BuildFunctionNode(StringTable.xjd(-301464134), 2, stack, cell);
			case 48:
				return this.BuildFunctionNode(StringTable.xjd(-301464144), 2, stack, cell);
			case 65:
				return this.BuildFunctionNode(StringTable.xjd(-301464147), 3, stack, cell);
			case 63:
				return this.BuildFunctionNode(StringTable.xjd(-301464166), 0, stack, cell);
			case 66:
				return this.BuildFunctionNode(StringTable.xjd(-301464169), 3, stack, cell);
			case 67:
				return this.BuildFunctionNode(StringTable.xjd(-301464180), 1, stack, cell);
			case 68:
				return this.BuildFunctionNode(StringTable.xjd(-301464070), 1, stack, cell);
			case 69:
				return this.BuildFunctionNode(StringTable.xjd(-301464074), 1, stack, cell);
			case 71:
				return this.BuildFunctionNode(StringTable.xjd(-301464093), 1, stack, cell);
			case 72:
				return this.BuildFunctionNode(StringTable.xjd(-301464104), 1, stack, cell);
			case 73:
				return this.BuildFunctionNode(StringTable.xjd(-301464117), 1, stack, cell);
			case 74:
				return this.BuildFunctionNode(StringTable.xjd(-301464122), 0, stack, cell);
			case 76:
				return this.BuildFunctionNode(StringTable.xjd(-301464260), 1, stack, cell);
			case 77:
				return this.BuildFunctionNode(StringTable.xjd(-301464279), 1, stack, cell);
			case 83:
				return this.BuildFunctionNode(StringTable.xjd(-301464293), 1, stack, cell);
			case 86:
				return this.BuildFunctionNode(StringTable.xjd(-301453292), 1, stack, cell);
			case 97:
				return this.BuildFunctionNode(StringTable.xjd(-301464309), 2, stack, cell);
			case 98:
				return this.BuildFunctionNode(StringTable.xjd(-301464313), 1, stack, cell);
			case 99:
				return this.BuildFunctionNode(StringTable.xjd(-301464196), 1, stack, cell);
			case 105:
				return this.BuildFunctionNode(StringTable.xjd(-301464215), 1, stack, cell);
			case 111:
				return this.BuildFunctionNode(StringTable.xjd(-301464219), 1, stack, cell);
			case 113:
				return this.BuildFunctionNode(StringTable.xjd(-301464238), 1, stack, cell);
			case 117:
				return this.BuildFunctionNode(StringTable.xjd(-301464242), 2, stack, cell);
			case 118:
				return this.BuildFunctionNode(StringTable.xjd(-301458758), 1, stack, cell);
			case 119:
				return this.BuildFunctionNode(StringTable.xjd(-301458761), 4, stack, cell);
			case 126:
				return this.BuildFunctionNode(StringTable.xjd(-301458783), 1, stack, cell);
			case 127:
				return this.BuildFunctionNode(StringTable.xjd(-301458787), 1, stack, cell);
			case 128:
				return this.BuildFunctionNode(StringTable.xjd(-301458808), 1, stack, cell);
			case 129:
				return this.BuildFunctionNode(StringTable.xjd(-301458695), 1, stack, cell);
			case 140:
				return this.BuildFunctionNode(StringTable.xjd(-301458709), 1, stack, cell);
			case 141:
				return this.BuildFunctionNode(StringTable.xjd(-301458725), 1, stack, cell);
			case 142:
				return this.BuildFunctionNode(StringTable.xjd(-301458741), 3, stack, cell);
			case 143:
				return this.BuildFunctionNode(StringTable.xjd(-301458751), 4, stack, cell);
			case 190:
				return this.BuildFunctionNode(StringTable.xjd(-301458881), 1, stack, cell);
			case 212:
				return this.BuildFunctionNode(StringTable.xjd(-301458897), 2, stack, cell);
			case 213:
				return this.BuildFunctionNode(StringTable.xjd(-301458919), 2, stack, cell);
			case 221:
				return this.BuildFunctionNode(StringTable.xjd(-301458935), 0, stack, cell);
			case 229:
				return this.BuildFunctionNode(StringTable.xjd(-301458939), 1, stack, cell);
			case 230:
				return this.BuildFunctionNode(StringTable.xjd(-301458830), 1, stack, cell);
			case 231:
				return this.BuildFunctionNode(StringTable.xjd(-301458833), 1, stack, cell);
			case 232:
				return this.BuildFunctionNode(StringTable.xjd(-301458844), 1, stack, cell);
			case 233:
				return this.BuildFunctionNode(StringTable.xjd(-301458864), 1, stack, cell);
			case 234:
				return this.BuildFunctionNode(StringTable.xjd(-301458868), 1, stack, cell);
			case 252:
				return this.BuildFunctionNode(StringTable.xjd(-301458504), 2, stack, cell);
			case 273:
				return this.BuildFunctionNode(StringTable.xjd(-301458520), 4, stack, cell);
			case 288:
				return this.BuildFunctionNode(StringTable.xjd(-301458536), 2, stack, cell);
			case 274:
				return this.BuildFunctionNode(StringTable.xjd(-301458550), 2, stack, cell);
			case 275:
				return this.BuildFunctionNode(StringTable.xjd(-301458556), 2, stack, cell);
			case 279:
				return this.BuildFunctionNode(StringTable.xjd(-301458441), 1, stack, cell);
			case 280:
				return this.BuildFunctionNode(StringTable.xjd(-301458452), 3, stack, cell);
			case 281:
				return this.BuildFunctionNode(StringTable.xjd(-301458468), 3, stack, cell);
			case 282:
				return this.BuildFunctionNode(StringTable.xjd(-301458488), 3, stack, cell);
			case 285:
				return this.BuildFunctionNode(StringTable.xjd(-301458491), 2, stack, cell);
			case 286:
				return this.BuildFunctionNode(StringTable.xjd(-301458639), 4, stack, cell);
			case 287:
				return this.BuildFunctionNode(StringTable.xjd(-301458655), 3, stack, cell);
			case 293:
				return this.BuildFunctionNode(StringTable.xjd(-301458670), 4, stack, cell);
			case 294:
				return this.BuildFunctionNode(StringTable.xjd(-301458685), 1, stack, cell);
			case 295:
				return this.BuildFunctionNode(StringTable.xjd(-301458573), 3, stack, cell);
			case 296:
				return this.BuildFunctionNode(StringTable.xjd(-301458579), 1, stack, cell);
			case 300:
				return this.BuildFunctionNode(StringTable.xjd(-301458594), 3, stack, cell);
			case 301:
				return this.BuildFunctionNode(StringTable.xjd(-301458616), 3, stack, cell);
			case 307:
				return this.BuildFunctionNode(StringTable.xjd(-301458620), 2, stack, cell);
			case 309:
				return this.BuildFunctionNode(StringTable.xjd(-301459273), 3, stack, cell);
			case 312:
				return this.BuildFunctionNode(StringTable.xjd(-301459296), 2, stack, cell);
			case 313:
				return this.BuildFunctionNode(StringTable.xjd(-301459310), 2, stack, cell);
			case 325:
				return this.BuildFunctionNode(StringTable.xjd(-301459320), 2, stack, cell);
			case 326:
				return this.BuildFunctionNode(StringTable.xjd(-301459324), 2, stack, cell);
			case 328:
				return this.BuildFunctionNode(StringTable.xjd(-301459216), 2, stack, cell);
			case 332:
				return this.BuildFunctionNode(StringTable.xjd(-301459225), 2, stack, cell);
			case 337:
				return this.BuildFunctionNode(StringTable.xjd(-301459236), 2, stack, cell);
			case 342:
				return this.BuildFunctionNode(StringTable.xjd(-301459256), 1, stack, cell);
			case 343:
				return this.BuildFunctionNode(StringTable.xjd(-301459398), 1, stack, cell);
			case 346:
				return this.BuildFunctionNode(StringTable.xjd(-301459404), 2, stack, cell);
			case 347:
				return this.BuildFunctionNode(StringTable.xjd(-301459418), 1, stack, cell);
			case 351:
				return this.BuildFunctionNode(StringTable.xjd(-301463734), 3, stack, cell);
			default: {
				FunctionDescriptor descriptor = FunctionDescriptor.bheg((int)functionIndex);
				if (descriptor != null) {
					return this.BuildFunctionNode(descriptor.bhdl, (int)descriptor.bhdn, stack, cell);
				}
				throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301459435) + functionIndex.ToString());
			}
		}
	}

	/// <summary>
	/// Variable-arity calls. Byte pos+1 is the argument count and bytes pos+2 and pos+3 the
	/// function index. If the stack holds fewer entries than the count, null is returned before the
	/// stack changes. Indexes 13, 184 and 204 map to the same name.
	/// </summary>
	private FormulaNode2 ParseFunctionVar(byte[] data, int pos, ArrayList stack, Cell cell) {
		new FormulaNode2(this.worksheets);
		byte argCount = data[pos + 1];
		if (argCount != 0) {
			if (stack == null || stack.Count < (int)argCount) {
				return null;
			}
		}
		ushort functionIndex = BitConverter.ToUInt16(data, pos + 2);
		switch (functionIndex) {
			case 1:
				return this.BuildFunctionNode(StringTable.xjd(-301449647), (int)argCount, stack, cell);
			case 5:
				return this.BuildFunctionNode(StringTable.xjd(-301459372), (int)argCount, stack, cell);
			case 6:
				return this.BuildFunctionNode(StringTable.xjd(-301459386), (int)argCount, stack, cell);
			case 7:
				return this.BuildFunctionNode(StringTable.xjd(-301459012), (int)argCount, stack, cell);
			case 8:
				return this.BuildFunctionNode(StringTable.xjd(-301453073), (int)argCount, stack, cell);
			case 9:
				return this.BuildFunctionNode(StringTable.xjd(-301459030), (int)argCount, stack, cell);
			case 11:
				return this.BuildFunctionNode(StringTable.xjd(-301459035), (int)argCount, stack, cell);
			case 12:
				return this.BuildFunctionNode(StringTable.xjd(-301459053), (int)argCount, stack, cell);
			case 14:
				return this.BuildFunctionNode(StringTable.xjd(-301459057), (int)argCount, stack, cell);
			case 28:
				return this.BuildFunctionNode(StringTable.xjd(-301458949), (int)argCount, stack, cell);
			case 29:
				return this.BuildFunctionNode(StringTable.xjd(-301449627), (int)argCount, stack, cell);
			case 0:
				return this.BuildFunctionNode(StringTable.xjd(-301458954), (int)argCount, stack, cell);
			case 169:
				return this.BuildFunctionNode(StringTable.xjd(-301458974), (int)argCount, stack, cell);
			case 4:
				return this.BuildFunctionNode(StringTable.xjd(-301464414), (int)argCount, stack, cell);
			case 36:
				return this.BuildFunctionNode(StringTable.xjd(-301458979), (int)argCount, stack, cell);
			case 37:
				return this.BuildFunctionNode(StringTable.xjd(-301458997), (int)argCount, stack, cell);
			case 49:
				return this.BuildFunctionNode(StringTable.xjd(-301459006), (int)argCount, stack, cell);
			case 50:
				return this.BuildFunctionNode(StringTable.xjd(-301459139), (int)argCount, stack, cell);
			case 51:
				return this.BuildFunctionNode(StringTable.xjd(-301459159), (int)argCount, stack, cell);
			case 52:
				return this.BuildFunctionNode(StringTable.xjd(-301459164), (int)argCount, stack, cell);
			case 56:
				return this.BuildFunctionNode(StringTable.xjd(-301459177), (int)argCount, stack, cell);
			case 57:
				return this.BuildFunctionNode(StringTable.xjd(-301459186), (int)argCount, stack, cell);
			case 58:
				return this.BuildFunctionNode(StringTable.xjd(-301459195), (int)argCount, stack, cell);
			case 59:
				return this.BuildFunctionNode(StringTable.xjd(-301459086), (int)argCount, stack, cell);
			case 60:
				return this.BuildFunctionNode(StringTable.xjd(-301459096), (int)argCount, stack, cell);
			case 62:
				return this.BuildFunctionNode(StringTable.xjd(-301459099), (int)argCount, stack, cell);
			case 64:
				return this.BuildFunctionNode(StringTable.xjd(-301459117), (int)argCount, stack, cell);
			case 70:
				return this.BuildFunctionNode(StringTable.xjd(-301459121), (int)argCount, stack, cell);
			case 78:
				return this.BuildFunctionNode(StringTable.xjd(-301457735), (int)argCount, stack, cell);
			case 82:
				return this.BuildFunctionNode(StringTable.xjd(-301457740), (int)argCount, stack, cell);
			case 100:
				return this.BuildFunctionNode(StringTable.xjd(-301449656), (int)argCount, stack, cell);
			case 101:
				return this.BuildFunctionNode(StringTable.xjd(-301457753), (int)argCount, stack, cell);
			case 102:
				return this.BuildFunctionNode(StringTable.xjd(-301457775), (int)argCount, stack, cell);
			case 115:
				return this.BuildFunctionNode(StringTable.xjd(-301457789), (int)argCount, stack, cell);
			case 116:
				return this.BuildFunctionNode(StringTable.xjd(-301457672), (int)argCount, stack, cell);
			case 120:
				return this.BuildFunctionNode(StringTable.xjd(-301457676), (int)argCount, stack, cell);
			case 124:
				return this.BuildFunctionNode(StringTable.xjd(-301457701), (int)argCount, stack, cell);
			case 125:
				return this.BuildFunctionNode(StringTable.xjd(-301457712), (int)argCount, stack, cell);
			case 144:
				return this.BuildFunctionNode(StringTable.xjd(-301457715), (int)argCount, stack, cell);
			case 148:
				return this.BuildFunctionNode(StringTable.xjd(-301457861), (int)argCount, stack, cell);
			case 167:
				return this.BuildFunctionNode(StringTable.xjd(-301457868), (int)argCount, stack, cell);
			case 168:
				return this.BuildFunctionNode(StringTable.xjd(-301457887), (int)argCount, stack, cell);
			case 183:
				return this.BuildFunctionNode(StringTable.xjd(-301406662), (int)argCount, stack, cell);
			case 193:
				return this.BuildFunctionNode(StringTable.xjd(-301457890), (int)argCount, stack, cell);
			case 197:
				return this.BuildFunctionNode(StringTable.xjd(-301457911), (int)argCount, stack, cell);
			case 13:
			case 184:
			case 204:
				return this.BuildFunctionNode(StringTable.xjd(-301457915), (int)argCount, stack, cell);
			case 216:
				return this.BuildFunctionNode(StringTable.xjd(-301457808), (int)argCount, stack, cell);
			case 219:
				return this.BuildFunctionNode(StringTable.xjd(-301453083), (int)argCount, stack, cell);
			case 220:
				return this.BuildFunctionNode(StringTable.xjd(-301457811), (int)argCount, stack, cell);
			case 227:
				return this.BuildFunctionNode(StringTable.xjd(-301457825), (int)argCount, stack, cell);
			case 228:
				return this.BuildFunctionNode(StringTable.xjd(-301457846), (int)argCount, stack, cell);
			// Index 255 means the function is named by an operand: the entry argCount deep, i.e.
			// the first argument pushed. A count of 0 leaves no such operand, so it throws.
			case 255: {
				if (argCount == 0) {
					throw new CellsException(ExceptionType.Formula, "Invalid formula data.");
				}
				byte[] operandData = ((FormulaNode2)stack[stack.Count - (int)argCount]).alsa();
				EnsureAvailable(operandData, 0, 1);
				// A name-reference operand (raw first byte 35, 67 or 99) is removed, and its
				// 1-based index at bytes 1 and 2 selects a defined name. For example, 3 selects
				// cjcq[2], and 0 becomes -1 and throws. The node then gets the remaining
				// argCount-1 arguments.
				if (operandData[0] == 35 || operandData[0] == 67 || operandData[0] == 99) {
					stack.RemoveAt(stack.Count - (int)argCount);
					EnsureAvailable(operandData, 1, 2);
					int nameIndex = (int)BitConverter.ToUInt16(operandData, 1) - 1;
					if (nameIndex < 0) {
						throw new CellsException(ExceptionType.Formula, "Invalid formula data.");
					}
					Name definedName = worksheets.cjcq[nameIndex];
					// Once set, the flag is not re-tested for later names in the same call.
					if (!isFunctionName) {
						isFunctionName = FunctionDescriptor.bheg(definedName.Text);
					}
					return this.BuildFunctionNode(definedName.Text, (int)(argCount - 1), stack, cell);
				}
				// Otherwise the operand is read as an external reference: bytes 1 and 2 give a
				// sheet index that cjev().amyn maps to a book index, and bytes 3 and 4 a 1-based
				// name index within that book. The upper-cased name text becomes the function
				// name. BuildAddInFunctionNode drops this reference operand from the stack.
				EnsureAvailable(operandData, 1, 4);
				ushort externSheetIndex = BitConverter.ToUInt16(operandData, 1);
				int externNameIndex = BitConverter.ToUInt16(operandData, 3);
				int bookIndex = worksheets.cjev().amyn(externSheetIndex);
				SheetList supBooks = worksheets.cjez();
				if (supBooks != null && supBooks.Count != 0) {
					if (bookIndex < 0 || bookIndex >= supBooks.Count || externNameIndex < 1) {
						throw new CellsException(ExceptionType.Formula, "Invalid formula data.");
					}
					CellFormulaRecord externName = (CellFormulaRecord)supBooks[bookIndex].awky()[externNameIndex - 1];
					return this.BuildAddInFunctionNode(externName.GetText().ToUpper(), (int)argCount, stack, cell);
				}
				// With no external books listed, nothing is built and the stack is left as it was.
				return null;
			}
			case 270:
				return this.BuildFunctionNode(StringTable.xjd(-301457479), (int)argCount, stack, cell);
			case 272:
				return this.BuildFunctionNode(StringTable.xjd(-301457494), (int)argCount, stack, cell);
			case 319:
				return this.BuildFunctionNode(StringTable.xjd(-301457500), (int)argCount, stack, cell);
			case 336:
				return this.BuildFunctionNode(StringTable.xjd(-301457514), (int)argCount, stack, cell);
			case 344:
				return this.BuildFunctionNode(StringTable.xjd(-301457532), (int)argCount, stack, cell);
			case 345:
				return this.BuildFunctionNode(StringTable.xjd(-301457419), (int)argCount, stack, cell);
			case 359:
				return this.BuildFunctionNode(StringTable.xjd(-301457439), (int)argCount, stack, cell);
			case 361:
				return this.BuildFunctionNode(StringTable.xjd(-301457455), (int)argCount, stack, cell);
			case 362:
				return this.BuildFunctionNode(StringTable.xjd(-301457470), (int)argCount, stack, cell);
			case 363:
				return this.BuildFunctionNode(StringTable.xjd(-301457601), (int)argCount, stack, cell);
			case 364:
				return this.BuildFunctionNode(StringTable.xjd(-301457612), (int)argCount, stack, cell);
			default: {
				FunctionDescriptor descriptor = FunctionDescriptor.bheg((int)functionIndex);
				if (descriptor != null) {
					return this.BuildFunctionNode(descriptor.bhdl, (int)argCount, stack, cell);
				}
				throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301459435) + functionIndex.ToString());
			}
		}
	}

	/// <summary>
	/// Pops the two top entries as children in stack order, left then right, marking the node with
	/// kind 3 instead of the kind 2 used for operators.
	/// </summary>
	private void AttachBinaryOperands(FormulaNode2 node, ArrayList stack) {
		node.alru((TokenKind)3);
		((FormulaNode2)stack[stack.Count - 2]).alrw(node);
		((FormulaNode2)stack[stack.Count - 1]).alrw(node);
		ArrayList list = new ArrayList();
		list.Add(stack[stack.Count - 2]);
		list.Add(stack[stack.Count - 1]);
		stack.RemoveAt(stack.Count - 1);
		stack.RemoveAt(stack.Count - 1);
		node.alru(list);
	}

	/// <summary>
	/// The second entry from the top becomes the left child and the top the right. For example,
	/// stack x,y,z leaves x, with y and z as children; the caller pushes the node afterwards.
	/// </summary>
	private void AttachOperatorOperands(FormulaNode2 node, ArrayList stack) {
		node.alru((TokenKind)2);
		ArrayList arrayList = new ArrayList();
		FormulaNode2 operand = (FormulaNode2)stack[stack.Count - 2];
		operand.alrw(node);
		arrayList.Add(operand);
		operand = (FormulaNode2)stack[stack.Count - 1];
		operand.alrw(node);
		arrayList.Add(operand);
		stack.RemoveAt(stack.Count - 1);
		stack.RemoveAt(stack.Count - 1);
		node.alru(arrayList);
	}

	/// <summary>
	/// Reads one constant array starting at index and leaves index just past it, ready for the next
	/// array token. The header is a 1-byte count plus one and a 2-byte count plus one. The matrix's
	/// outer length comes from the 2-byte field; for example, bytes 02, 01 00 give 2 outer arrays
	/// of 3 elements. The matrix is stored as the node's only child.
	/// </summary>
	private void ParseArrayConstant(FormulaNode2 node, byte[] data, int pos, ref int index) {
		int rowCount = data[index] + 1;
		int colCount = BitConverter.ToUInt16(data, index + 1) + 1;
		node.alru(new ArrayList());
		object[][] matrix = new object[colCount][];
		node.alry().Add(matrix);
		index += 3;
		for (int row = 0; row < colCount; row++) {
			matrix[row] = new object[rowCount];
			for (int col = 0; col < rowCount; col++) {
				// Each element starts with a type byte that decides how far index advances;
				// elements with no value stay null.
				switch (data[index]) {
					// Type 3, like any unlisted type, leaves the element null and does not move
					// index.
					case 3:
						break;
					// Type 16 stores AlignmentCode.leq of the byte after the tag and skips the
					// whole 9-byte slot.
					case 16:
						matrix[row][col] = AlignmentCode.leq(data[index + 1]);
						index += 9;
						break;
					// Type 0 leaves the element null but still skips its 9-byte slot.
					case 0:
						index += 9;
						break;
					// Type 1 is the tag plus an 8-byte double, 9 bytes in all.
					case 1:
						index += 1;
						matrix[row][col] = BitConverter.ToDouble(data, index);
						index += 8;
						break;
					// Type 2 is the tag, a 2-byte character count, a flag byte (0 for one-byte
					// ASCII, otherwise UTF-16) and the characters. For example, 4 ASCII characters
					// take 1+3+4 = 8 bytes. A zero count takes 4 bytes and leaves the element
					// null.
					case 2:
						index = index + 1;
						int length = (int)BitConverter.ToUInt16(data, index);
						if (length != 0) {
							string text = null;
							if (data[index + 2] == 0) {
								text = Encoding.ASCII.GetString(data, index + 3, length);
								index += 3 + length;
							}
							else {
								text = Encoding.Unicode.GetString(data, index + 3, length * 2);
								index += 3 + length * 2;
							}
							matrix[row][col] = text;
						}
						else {
							index += 3;
						}
						break;
					// Type 4 is a 9-byte slot whose second byte is true only when it equals 1.
					case 4:
						matrix[row][col] = (data[index + 1] == 1);
						index += 9;
						break;
					default:
						continue;
				}
			}
		}
	}
}
