using System;
using System.Text;
using System.Collections;

namespace Aspose.Cells
{
	internal sealed class FormulaDecompiler
	{

		/// <summary>
		/// Offsets pushed on the operand stack point into this buffer. When one token needs several
		/// inserts, the code makes them at the highest offset first, so the lower offsets it still
		/// needs are not shifted.
		/// </summary>
		StringBuilder formulaBuilder; //string builder which stores the excel formula;
		/// <summary>
		/// Supplies the defined-name list cjcq used by name tokens, and the sheet and link lookups
		/// cjev() and cjez() used by 3D and sheet-qualified name tokens.
		/// </summary>
		[FieldFlag]
		readonly WorksheetCollection worksheets;
		/// <summary>
		/// When true, every reference and reference-error token is written inside square brackets,
		/// e.g. a cell becomes "[" + text + "]"; constants, operators and function names are never
		/// bracketed.
		/// </summary>
		internal bool wrapReferences = true;


		/// <summary>
		/// Byte length of the token stream, taken from the length argument or from the two-byte
		/// prefix; 0 in the unbounded mode.
		/// </summary>
		int formulaLength;

		/// <summary>
		/// Exclusive end offset of the token stream in data, or 0 when the stream has no known end.
		/// AppendArray also uses it as a read cursor: array constant values lie after the tokens,
		/// and each array token moves it past the values it reads, so a second array token reads
		/// the next block.
		/// </summary>
		int endPosition;

		internal FormulaDecompiler( WorksheetCollection worksheets)
		{
			formulaBuilder = new StringBuilder(); 
			this.worksheets = worksheets;
		}

		/// <summary>
		/// Reads a 16-bit name index at pos and appends the Text of that entry in worksheets.cjcq.
		/// The stored index is 1-based, so a stored 3 selects element 2. The caller pushes the
		/// offset before calling, which makes the name one operand.
		/// </summary>
		private void AppendName(byte[] data,int pos)
		{
			int index = BitConverter.ToUInt16(data,pos) - 1;
			formulaBuilder.Append(worksheets.cjcq[index].Text);
		}

		/// <summary>
		/// Overload with no explicit length: a start of -1 means the stream carries its own
		/// two-byte length prefix at offset 0; any other start decodes until the end of data.
		/// </summary>
		internal string DecompileFormula(int start,byte[] data,int row,int column,bool flag)
		{		
			return DecompileFormula(start,-1,data,row,column,flag);
		}

		/// <summary>
		/// Returns the formula text, or null for an opcode it does not decode or a name from an
		/// external link that is not an add-in. Malformed streams, such as reads past the end of
		/// data or operators with no operand on the stack, surface as CellsException. row and
		/// column are passed on to the area and relative reference helpers.
		/// </summary>
		internal string DecompileFormula(int start,int length,byte[] data,int row,int column,bool flag)
		{
			
			int pos =start;
			// An explicit length bounds the stream at start + length.
			if(length != -1)
			{
				this.formulaLength  = length;
				this.endPosition =pos + length;
			}
			else
			{
				// Start -1 reads the length from bytes 0-1 and begins at byte 2; e.g. a stored
				// length of 7 gives tokens at bytes 2 to 8 and endPosition 9.
				if(pos==-1)
				{
					pos=2;
					this.formulaLength = BitConverter.ToUInt16(data,0);
					this.endPosition =pos + formulaLength;
				}
				else
				{
					// Any other start with no length leaves endPosition 0, so only the data length
					// ends the loop.
					this.formulaLength = 0;
					this.endPosition = 0;
				}
			}

			int index,par_len;
			// eof is filled by GetSheetName for the 3D reference tokens.
			bool eof=false;

			byte opcode;
			
			char ch;
			string buf; //variable buffer;

			// The loop bound is copied once here; later changes to endPosition made while reading
			// array constants do not move it.
			int end =endPosition;

			// Empties the reused builder so that offsets for this formula start at zero.
			formulaBuilder.Remove(0,formulaBuilder.Length);
			// Each entry is the builder offset where one pending operand's text begins; operators
			// and functions consume the top entries and leave one entry marking the start of what
			// they produced.
			ArrayList stack = new ArrayList(0);  //stack for appending commas;
	
			// Index and argument errors anywhere below, including reads past the end of data and
			// indexing the stack with too few entries, are caught at the end and rethrown as
			// CellsException.
			try
			{
			// With a bound set, decoding stops at end or at the end of data, whichever comes
			// first.
			while(pos<data.Length && ( (endPosition==0 )||(pos<end)))
			{
				opcode=data[pos];

				switch(opcode)
				{
					// Opcodes 0x01 and 0x02 are not decoded; the whole formula yields null.
					case 0x01:
					case 0x02:
						return null;

					case 0x03: //plus;
					{
						// Binary operator: both operands are already written back to back and the
						// top entry is where the right one starts. Example for 1+2: "1" pushes 0,
						// "2" pushes 1 giving "12", and '+' inserted at offset 1 gives "1+2".
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'+');
						// Popping the right operand's entry leaves the left operand's offset on
						// top, which is now the start of the whole binary expression, so a later
						// operator or function treats it as one operand.
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}

					case 0x04: //minus;
					{
						// Subtraction follows the same pattern, inserting '-' where the right
						// operand begins.
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'-');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;

					}
				
					case 0x05: //multiply;
					{
						// Multiplication inserts '*' where the right operand begins.
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'*');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}

					case 0x06: //divide;
					{
						// Division inserts '/' where the right operand begins.
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'/');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}

		
					case 0x07: //power operator;
						{
							// Power: "2" and "3" become "2^3", with no spaces added.
							par_len = (int)stack[stack.Count-1];
							this.formulaBuilder.Insert(par_len,'^');
							stack.RemoveAt(stack.Count-1);	
							pos++;	
							break;
						}


					case 0x08: //concatenate;
					{
						// Concatenation joins the two operands with '&'.
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'&');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}

					case 0x09: //less than
					{
						// Comparison operators use the same insert-and-pop pattern; this one
						// inserts '<'.
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'<');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}
			
					case 0x0A: //less than equal to
					{
						par_len = (int)stack[stack.Count-1];
						// Written as the single character U+2264, not as two characters; 0x0C and
						// 0x0E below do the same with U+2265 and U+2260.
						this.formulaBuilder.Insert(par_len,'\u2264');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}

						
					case 0x0B: //equal to
					{
						// Equality inserts a single '=' between the operands.
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'=');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}

					case 0x0C: //greater than equal to
					{
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'\u2265');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}

					case 0x0D: //greater than
					{
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'>');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}

					case 0x0E: //Not Equal to
					{
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'\u2260');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}
			
					case 0x0F:  //Intersection;
					{
						par_len = (int)stack[stack.Count-1];
						// Intersection is written as U+2229 between the two operands.
						this.formulaBuilder.Insert(par_len,'\u2229');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}

					case 0x10: //Union
					{
						par_len = (int)stack[stack.Count-1];
						// Union joins the two operands with ','.
						this.formulaBuilder.Insert(par_len,',');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}

					case 0x11:  //Range
					{
						par_len = (int)stack[stack.Count-1];
						// Range joins the two operands with ':'.
						this.formulaBuilder.Insert(par_len,':');
						stack.RemoveAt(stack.Count-1);
						pos++;
						break;
					}

					case 0x12:  //Unary +
					{
						// Unary operator: the sign goes in front of the top operand without
						// popping, because the operand count is unchanged and the entry still
						// marks the start, now at the sign. E.g. "5" at offset 3 becomes "-5"
						// still starting at 3.
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'+');
						pos++;
						break;
					}
					
					case 0x13:  //Unary -
					{
						// Unary minus, same pattern as unary plus.
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'-');
						pos++;
						break;
					}

					case 0x14:
					{
						// Percent is appended at the end of the builder, i.e. after the last
						// operand written, and the stack is left as it is.
						this.formulaBuilder.Append('%');
						pos++;
						break;
					}

					case 0x15: //paranthesis
					{
						// Wraps the top operand in parentheses; this works because the top operand
						// is the last text in the builder, and its entry stays, now pointing at
						// '('.
						par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,'(');
						this.formulaBuilder.Append(')');
						pos++;
						break;
					}

					case 0x16: //Missing operator:in excel it results in a null
					{
						// An absent argument pushes the current length with no text, so it counts
						// as an empty operand; for a, missing, c a three-argument join gives
						// "F(a;;c)" because two separators land at the same offset.
						stack.Add( this.formulaBuilder.Length);
						pos++;
						break;
					}
					
					case 0x17: //string constant;
					{
						try
						{
							// After the opcode come one byte with the character count, one flag
							// byte, then the characters; a flag of 0 means one byte per character,
							// otherwise two.
							pos++;
							ch = (char)data[pos];
							if(data[pos+1]==0) //if compressed;
							{
								// Widens one-byte characters to UTF-16LE: each source byte goes to
								// an even index of b and the odd index stays 0. Example: count 2
								// with source bytes 0x68 0x69 gives b = 68 00 69 00, decoded as
								// two characters.
								byte[] b = new byte[2*ch];
								for(int i=0;i<2*ch;i++)
								{
									if(i%2==0)
									{
										// A zero source byte is written as ',' so it decodes to a
										// comma rather than U+0000.
										byte b1 = data[i/2+pos+2];
										if(b1!=0)
											b[i]=b1;
										else
											b[i]=(byte)','; //if the bit has zero replace it with , so that the unicode be read properly
									}
								}
								buf = Encoding.Unicode.GetString(b,0,b.Length);
								// Moves past the count byte, the flag byte and ch one-byte
								// characters; e.g. pos 10 with ch 2 ends at 14.
								pos = ch + pos + 2;
							}
							else
							{
								buf = Encoding.Unicode.GetString(data,pos+2,2*ch);
								// Two bytes per character, so 2*ch bytes follow the count and flag
								// bytes.
								pos = 2*ch + pos + 2;
							}
							// The offset is pushed before the opening quote, so the quotes belong
							// to the operand and an operator inserted at this offset lands outside
							// them.
							stack.Add( this.formulaBuilder.Length);
							this.formulaBuilder.Append('\u0022');
							if(!string.IsNullOrEmpty(buf))
							{
								// Embedded quotes are doubled, so a value a"b is written as
								// "a""b".
								buf = buf.Replace("\"","\"\"");
								this.formulaBuilder.Append(buf);
							}
							this.formulaBuilder.Append('\u0022');
							break;
						}
						catch
						{
							// Any failure while reading the string, including a read past the end
							// of data, is reported with this CellsException rather than the
							// generic one at the end.
							throw new CellsException(ExceptionType.Formula,"Unable to Understand REC_PTG_STR");
						}
					}

					case 0x19: //REC_PTG_ATTR
					{
						// pos now points at the attribute subtype byte; ProcessAttribute moves it
						// past the whole attribute record.
						pos++;
						ProcessAttribute(data,ref pos, stack);
						break;
					}
					
					case 0x1C: //REC_PTG_ERR
					{
						// Error constant: the byte after the opcode is a code turned into text by
						// ErrorValue.agsm; two bytes in all.
						stack.Add(this.formulaBuilder.Length);
						pos++;
						this.formulaBuilder.Append(ErrorValue.agsm(data[pos]));
						pos++;
						break;
					}

					case 0x1D: //REC_PTG_BOOL
					{
						pos++;
						stack.Add(this.formulaBuilder.Length);
						// Any non-zero byte is TRUE; the token is two bytes long.
						if(data[pos]==0)
							this.formulaBuilder.Append(@"FALSE");
						else
							this.formulaBuilder.Append(@"TRUE");
						pos++;
						break;
					}

					case 0x1E: //REC_PTG_INT
					{
						// Unsigned 16-bit integer after the opcode, so values run 0 to 65535 and
						// none is negative; three bytes in all.
						ushort num = BitConverter.ToUInt16(data,pos+1);
						stack.Add( this.formulaBuilder.Length);
						this.formulaBuilder.Append(NumberFormatter.aped((int)num));
						pos = pos + 3;
						break;
					}

					case 0x1F: //REC_PTG_NUM
					{
						double num = BitConverter.ToDouble(data,pos+1);
						stack.Add( this.formulaBuilder.Length);	
						// Values at or above 1e21 and values whose magnitude is at most 1e-21,
						// which includes 0, go through NumberFormatter.apeg; all others, including
						// large negative numbers such as -1e22, go through DoubleFormatter.stt.
						if(num>=1e+21 || Math.Abs(num)<=1e-21) 
							this.formulaBuilder.Append(NumberFormatter.apeg(num));
						else
							this.formulaBuilder.Append(DoubleFormatter.stt(num));
						// Opcode plus an 8-byte IEEE double.
						pos = pos + 1 + 8; 						
						break;
					}

					// The three opcodes of each group differ only in the two high bits of the type
					// and are decoded alike, as in the reference and function groups below.
					case 0x20:
					case 0x40:
					case 0x60: //REC_PTG_ARRAY
					{
						// In the unbounded mode there is no end offset to find the trailing array
						// values at, so the byte after this opcode becomes the read cursor.
						if(endPosition == 0)
							endPosition = pos + 1;
						AppendArray(data,stack);
                        // The token itself is 8 bytes; its values were read from endPosition, not
                        // from pos.
                        pos = pos + 8; 						
						break;
					}

					case 0x21:
					case 0x41:
					case 0x61:  //REC_PTG_FUNC
					{
                                                
						// Fixed-argument function: a 2-byte function index follows the opcode, 3
						// bytes in all.
						pos++;
						AppendFunction(data,pos,stack);
						pos = pos + 2; 
						break;
					}

					case 0x22:
					case 0x42:
					case 0x62: //REC_PTG_FUNCVAR
					{
						// Variable-argument function: pos points at the argument count byte, which
						// is followed by the 2-byte function index; 4 bytes in all.
						pos++;
						AppendVariableFunction(data,pos,stack);
						pos = pos+1+2; 
						break;
					}

					case 0x23: //Name;
					case 0x43:
					case 0x63:
					{
						
						// The name becomes one operand; its index is 2 bytes and the token 5 bytes
						// in all.
						stack.Add( this.formulaBuilder.Length);
						pos++;
						AppendName(data,pos);
						pos = pos + 4; 
						break;
					}

					case 0x24: //REC_PTG_REFX
					case 0x44:
					case 0x64:
					{
						// Cell reference: 4 bytes after the opcode read by GetReference, 5 bytes
						// in all.
						stack.Add( this.formulaBuilder.Length);
						pos++;

						// The reference text is the same in both branches; only the brackets
						// differ.
						if(wrapReferences)
							this.formulaBuilder.Append("["+ GetReference(data,pos).ToString()+ "]");//result;
						else
							this.formulaBuilder.Append(GetReference(data,pos).ToString());
						pos = pos + 4; 
						break;
					}

					case 0x25:
					case 0x45:
					case 0x65: //REC_PTG_AREAX
						{
                            // Area reference: 8 bytes after the opcode read by GetArea, 9 bytes in
                            // all.
                            stack.Add( this.formulaBuilder.Length);
							pos++;
							if(wrapReferences)
								this.formulaBuilder.Append("[");
							this.formulaBuilder.Append(this.GetArea(data,pos,row,column));
							if(wrapReferences)
								this.formulaBuilder.Append("]");
							pos = pos + 8;
							break;
						}

					case 0x26: //ptg memarea
					case 0x27: //ptg memerr
					case 0x28:
					case 0x46:
					case 0x47:
					case 0x48:
					case 0x66:
					case 0x67:
					case 0x68://REC_PTG_MEMAREA
						// These tokens write no text and push nothing; the operand comes from the
						// tokens that follow. Each is skipped as a 7-byte block.
						pos = pos + 7;
						break;

		
					case 0x29:
					case 0x49:
					case 0x69: // ptg memfunc
						// Skipped as a 3-byte block with no output.
						pos = pos + 3;
						break;

					case 0x2A:
					case 0x4A:
					case 0x6A: //REC_PTG_REFERR
						{
							// Deleted cell reference: writes #REF! as one operand and skips the
							// same 5 bytes as a cell reference; pos is not moved first, so the 5
							// include the opcode.
							stack.Add( this.formulaBuilder.Length);
							
							if(wrapReferences)
								this.formulaBuilder.Append("[#REF!]");//result;
							else	
								this.formulaBuilder.Append("#REF!");//result;
							
							pos = pos + 5; 
							break;
						}

					case 0x2B:
					case 0x4B:
					case 0x6B://REC_PTG_AREAERR
						{
							// Deleted area: writes #REF! and skips the same 9 bytes as an area
							// reference.
							stack.Add( this.formulaBuilder.Length);
							
							if(wrapReferences)
								this.formulaBuilder.Append("[#REF!]");//result;
							else
								this.formulaBuilder.Append("#REF!");//result;
							
							pos = pos + 9; 						
							break;
						}	

					case 0x2D:
					case 0x4D:
					case 0x6D://REC_PTG_AREAN
						{
							// Area read by GetRelativeArea together with row and column; 9 bytes
							// in all.
							stack.Add( this.formulaBuilder.Length);
							pos++;
                            if(wrapReferences)
								this.formulaBuilder.Append("["+ this.GetRelativeArea(data,pos,row,column).ToString()+"]");//result;
							else
								this.formulaBuilder.Append(this.GetRelativeArea(data,pos,row,column).ToString());
							pos = pos + 8;
							break;
						}
					case 0x2C:
					case 0x4C:
					case 0x6C: //REC_PTG_RELAREAN
						{
							// Single cell read by GetRelativeReference together with row and
							// column; 5 bytes in all.
							stack.Add( this.formulaBuilder.Length);
							++pos;
							if(wrapReferences)
								formulaBuilder.Append('['+GetRelativeReference(data,pos,row,column)+']');
							else
								this.formulaBuilder.Append(GetRelativeReference(data,pos,row,column));
							pos = pos + 4;
							break;
						}

					case 0x39:
					case 0x59:
					case 0x79:
						{
							
							// Name with a link index: after the opcode come a 2-byte link index, a
							// 2-byte name index and 2 further bytes, 7 in all.
							stack.Add( this.formulaBuilder.Length);
							pos++;
							
							ushort ixsxti = BitConverter.ToUInt16(data,pos);	
							// The link index is mapped by worksheets.cjev().amyn to a position in
							// the cjez list; an entry marked internal is treated like no link at
							// all.
							index = worksheets.cjev().amyn(ixsxti);
							ExternalLink bokDown = null;
							if(worksheets.cjez()!=null && index < worksheets.cjez().Count)
							{
								bokDown= worksheets.cjez()[index];

								if(bokDown.IsInternal())
									bokDown=null;
							}	
							
							pos = pos + 2;
							
							ushort ixname = BitConverter.ToUInt16(data,pos);
							
							// No external entry (cjez null, position out of range, or an internal
							// entry) means a local name from cjcq; an add-in entry supplies its
							// link text in upper case; any other external link makes the whole
							// formula null.
							if(bokDown == null)
							{
								// The name index is 1-based, as in AppendName.
								Name name = this.worksheets.cjcq[ixname-1];							
    							this.formulaBuilder.Append(name.Text);
							}
						   else if(bokDown.IsAddIn())
							{
								// For an add-in the same 1-based index selects an item of
								// GetLinks, which is cast to CellFormulaRecord.
								CellFormulaRecord bok_ref = (CellFormulaRecord)(bokDown.GetLinks()[ixname-1]);
								this.formulaBuilder.Append(bok_ref.GetText().ToUpper());
							}
							else 
								return null;
							
							// pos already moved 3 bytes, so 4 more ends this 7-byte token.
							pos = pos + 4;
							break;
						}
					


					case 0x3A:
					case 0x5A:
					case 0x7A:
						{

							// 3D cell reference: a 2-byte sheet index then the 4-byte cell
							// reference, 7 bytes in all; sheet and cell are joined with '.'.
							stack.Add( this.formulaBuilder.Length);
							++pos;
							if(wrapReferences)
								formulaBuilder.Append('[');
							buf = GetSheetName(data,pos,out eof);
							// For a sheet index outside the sheets, #REF! replaces both sheet and
							// cell, but the 4 cell bytes are still skipped so the next token is
							// read at the right place.
							if(eof)
							{							
								pos = pos + 2;
								formulaBuilder.Append("#REF!");
							}
							else
							{
                                formulaBuilder.Append(buf);
								formulaBuilder.Append('.');
								pos = pos + 2;
								// The cell reference follows the 2-byte sheet index.
								formulaBuilder.Append(GetReference(data,pos));
							}
							if(wrapReferences)
								formulaBuilder.Append(']');
							pos = pos + 4;
							break;
						}

					case 0x3B:
					case 0x5B:
					case 0x7B:
						{
							
							// 3D area: a 2-byte sheet index then the 8-byte area, 11 bytes in all,
							// with the same #REF! handling for a bad sheet.
							stack.Add( this.formulaBuilder.Length);
							++pos;
							if(wrapReferences)
								formulaBuilder.Append('[');
							buf = GetSheetName(data,pos,out eof);
							if(eof)
							{							
								pos = pos + 2;
								formulaBuilder.Append("#REF!");
							}
							else
							{
								formulaBuilder.Append(buf);
								formulaBuilder.Append('.');
								pos = pos + 2;
								formulaBuilder.Append(GetArea(data,pos,row,column));
							}
							if(wrapReferences)
								formulaBuilder.Append(']');
							pos = pos + 8;
							break;
						}
					// Deleted 3D reference: writes #REF! as one operand and skips 7 bytes.
					case 0x3C:
					case 0x5C:
					case 0x7C:						
						stack.Add( this.formulaBuilder.Length);
						++pos;
						if(wrapReferences)
							formulaBuilder.Append('[');
						formulaBuilder.Append("#REF!");
						if(wrapReferences)
							formulaBuilder.Append(']');
						pos = pos + 6;
						break;

					// Deleted 3D area: writes #REF! and skips 11 bytes; 0x5D and 0x7D below do
					// exactly the same.
					case 0x3D:
						stack.Add( this.formulaBuilder.Length);
						++pos;
						if(wrapReferences)
						formulaBuilder.Append('[');
						formulaBuilder.Append("#REF!");
						if(wrapReferences)
						formulaBuilder.Append(']');
						pos = pos + 10;
						break;


					case 0x5D:
						stack.Add( this.formulaBuilder.Length);
						++pos;
						if(wrapReferences)
							formulaBuilder.Append('[');
						formulaBuilder.Append("#REF!");
						if(wrapReferences)
							formulaBuilder.Append(']');
					    pos = pos + 10;
						break;

					case 0x7D:
						stack.Add( this.formulaBuilder.Length);
						++pos;
						if(wrapReferences)
							formulaBuilder.Append('[');
						formulaBuilder.Append("#REF!");
						if(wrapReferences)
							formulaBuilder.Append(']');
						pos = pos + 10;
						break;
					
					default:
						// Any opcode not listed makes the whole formula null; the partly built
						// text stays in the builder until the next call clears it.
						return null;
				}		
			}

			
			}
			catch(IndexOutOfRangeException)
			{
				// Covers reads past the end of data; an ArrayList index error on a stack with too
				// few entries is an ArgumentOutOfRangeException and lands in the next handler.
				throw new CellsException(ExceptionType.Formula,"Unable to decompile the formula tokens");
			}
			catch(ArgumentException)
			{
				throw new CellsException(ExceptionType.Formula,"Unable to decompile the formula tokens");
			}

			// '=' is added only after all tokens, so it never shifts an offset still on the stack.
			formulaBuilder.Insert(0,'=' );

			stack = null;
			return formulaBuilder.ToString();
		}

		/// <summary>
		/// Writes an array constant as {a,b;c,d}, with ',' between columns and ';' between rows,
		/// and pushes one entry at '{'. Values are read at endPosition, which is left just past
		/// them.
		/// </summary>
		private void AppendArray(byte[] data,ArrayList stack) //reads the array records and appends to formulaBuilder
		{
			stack.Add( this.formulaBuilder.Length);
			this.formulaBuilder.Append('{');
			int col,rowIndex;
			// Header: one byte holding the column count minus 1, then two bytes holding the row
			// count minus 1; stored 1 and 0 give 2 columns and 1 row.
			int cols = data[endPosition]+1;
			endPosition = endPosition + 1;
			int rows =BitConverter.ToUInt16(data,endPosition)+1;
			endPosition = endPosition + 2;
			string str;
			int strlen;
			for(rowIndex=0;rowIndex<rows;++rowIndex)
			{
				for(col=0;col<cols;++col)
				{
					// Each value starts with a type byte; empty, number, bool and error slots take
					// 9 bytes including that byte, strings vary.
					switch(data[endPosition])
					{
						case 0x03:
							continue;
						case 0x00:
							// Empty slot: no text, only the column separator.
							endPosition = endPosition + 9;
							if(col != cols-1)
							this.formulaBuilder.Append(',');
							continue;


						case 0x01:
							endPosition = endPosition + 1;
							// Formatted with the invariant culture so the decimal separator is '.'
							// whatever the current culture.
							this.formulaBuilder.Append(BitConverter.ToDouble(data,endPosition).ToString(System.Globalization.CultureInfo.InvariantCulture));
							endPosition = endPosition + 8;
							if(col != cols-1)
							this.formulaBuilder.Append(',');
							continue;
						
					
						case 0x02:
							endPosition = endPosition + 1;
							// String: a 2-byte length, a flag byte, then the characters; flag 0
							// means one byte each read as ASCII, otherwise two bytes each read as
							// UTF-16. E.g. length 3 with flag 0 moves the cursor 3 + 3 bytes past
							// the position of the length field.
							strlen = BitConverter.ToUInt16(data,endPosition);
							this.formulaBuilder.Append('\u0022');
							if(strlen!=0)
							{
								str = null;
								if(data[endPosition+2] == 0)//is compressed
								{
									str = Encoding.ASCII.GetString(data,endPosition+3,strlen);
									endPosition = endPosition + 3 + strlen;
								}
								else
								{
									str = Encoding.Unicode.GetString(data,endPosition+3,strlen*2);
									endPosition = endPosition + 3 + strlen*2;
								}
								if(!string.IsNullOrEmpty(str))
								{
									// Quotes inside the value are doubled, as for string tokens.
									str = str.Replace("\u0022","\u0022\u0022");
								}							
								this.formulaBuilder.Append(str);
							}
							else
								endPosition = endPosition + 3;

							this.formulaBuilder.Append('\u0022');
							if(col != cols-1)
								this.formulaBuilder.Append(',');
							continue;
					
					
						case 0x04:
							// Boolean: only a byte equal to 1 gives TRUE.
							this.formulaBuilder.Append(data[endPosition+1]==1?"TRUE":"FALSE");
							if(col != cols-1)
							this.formulaBuilder.Append(',');
							endPosition = endPosition + 9;
							continue;

						case 0x10:
							// Error slot: the code byte is turned into text by ErrorValue.agsm.
							this.formulaBuilder.Append(ErrorValue.agsm(data[endPosition+1]));
							if(col != cols-1)
							this.formulaBuilder.Append(',');
							endPosition = endPosition + 9;
							continue;
					}
				}

				// No ';' follows the last row.
				if(rowIndex != rows-1)
                     this.formulaBuilder.Append(';');
			}
			this.formulaBuilder.Append('}');
		}



		/// <summary>
		/// Handles an attribute token: pos enters at the subtype byte and leaves after the record.
		/// Only subtype 0x10 writes text; every other subtype is skipped.
		/// </summary>
		private void ProcessAttribute(byte[] data,ref int pos,ArrayList stack)	 /* variable-length records */
		{
			byte opcode = data[pos];

			switch(opcode)
			{

					case 0x04:
					{
						// Skips 3 bytes, reads a 16-bit value there and skips that many bytes
						// more; e.g. pos 10 reads bytes 13-14, and a value of 6 leaves pos at 19.
						pos = pos + 3;
						ushort opts3 = BitConverter.ToUInt16(data,pos);
						pos = pos +opts3;
						break;
					}

					case 0x10:
					{
						// Wraps the top operand as SUM(...); its entry stays and now points at the
						// name.
						int par_len = (int)stack[stack.Count-1];
						this.formulaBuilder.Insert(par_len,"SUM("); //condensed representation of sum;
						this.formulaBuilder.Append(')');
						pos = pos + 3;
						break;
	
					}

					default:
					{
						// Subtype byte plus 2 data bytes, with no output.
						pos = pos + 3;
						break;
					}

			}

		}

		/// <summary>
		/// Turns a 0-based column number into letters: the quotient by 26 gives a first letter (1 →
		/// 'A'), the remainder a second or only letter (0 → 'A'). 0 → A, 25 → Z, 26 → AA, 27 → AB,
		/// 255 → IV.
		/// </summary>
		private void AppendColumnName(byte cc ,  System.Text.StringBuilder strObj ) //for builduing column from indexes
		{

			byte curr_col_first =(byte)(cc/26);
			byte curr_col_sec =(byte)(cc%26);
            
			if(curr_col_first > 0)
			{
				char one = (char)(curr_col_first + 64);
				char two = (char)(curr_col_sec+65);
				strObj.Append(one);
				strObj.Append(two);
			}
			else
			{
				strObj.Append( (char)(curr_col_sec+65) );
			}


		}


		/// <summary>
		/// Returns the sheet part of a 3D token from the 2-byte index at start_pos. The index is
		/// mapped by worksheets.cjev().amyo; a result below 0 or not below the sheet count sets eof
		/// and returns #REF!, otherwise the text comes from NameFormatter2.biub.
		/// </summary>
		private string GetSheetName( byte[] data , int start_pos , out bool eof)
		{

			eof = false;
			ushort ixsxti = BitConverter.ToUInt16(data,start_pos);
			int index = worksheets.cjev().amyo(ixsxti);
				
			if(index <0 ||index >= worksheets.Count )
			{
				eof = true;
				return "#REF!";
			}
		

			return NameFormatter2.biub(ixsxti,worksheets,0,null);

		}


		/// <summary>
		/// Builds text for an area read with the cell's position: columns at +0 and +2 through
		/// CellReferenceReader.azhc with p1, rows at +4 and +6 through azhd with p2, each using the
		/// flag byte at +5 or +7. The two ends are joined by ":.".
		/// </summary>
		private string GetRelativeArea(byte[] data , int start_pos , int p1 , int p2)//indirect relative column offsets
		{
			System.Text.StringBuilder  sb ;
			int fst_col_row , fst_col_col , sec_col_row , sec_col_col;

			fst_col_col = CellReferenceReader.azhc(data,start_pos + 0 , p1 , data[start_pos + 5]);
			sec_col_col = CellReferenceReader.azhc(data,start_pos + 2 , p1 , data[start_pos + 7]);
			fst_col_row = CellReferenceReader.azhd(data,start_pos + 4 , p2 , data[start_pos + 5]);
			sec_col_row = CellReferenceReader.azhd(data,start_pos + 6 , p2 , data[start_pos + 7]);

			sb = new System.Text.StringBuilder();



			// A flag stays true, and a '$' is written, only while its bit is clear: 0x80 is tested
			// for the column part and 0x40 for the row part.
			bool firstcolRword = true,firstcolRrow = true, secondcolRword = true, secondcolRrow = true;

			if((data[start_pos + 5] & 128) != 0 ) firstcolRword = false;//need $
			if((data[start_pos + 5] & 64) != 0 ) firstcolRrow = false;//need $

			if((data[start_pos + 7] & 128) != 0 ) secondcolRword = false;//need $
			if((data[start_pos + 7] & 64) != 0 ) secondcolRrow = false;//need $

				

			// Columns 0 and 65535 as the two ends write only the two row parts.
			if((fst_col_col == 0) && (sec_col_col == 65535))
			{
				if(firstcolRrow)
					sb.Append('$');
				
				CellsHelper.cbpb(sb,fst_col_row);

				
				// ':' followed by '.' separates the two ends, as in GetArea.
				sb.Append(':');
				sb.Append('.');

				
				if(secondcolRrow)
					sb.Append('$');

				CellsHelper.cbpb(sb,sec_col_row);

				return sb.ToString();
			}


			// Rows 0 and 255 as the two ends write only the two column parts, as 1-based numbers
			// through NumberFormatter.aped.
			if((fst_col_row == 0) && (sec_col_row == 255))
			{
				if(firstcolRword)
					sb.Append('$');
				sb.Append(NumberFormatter.aped(fst_col_col + 1));
				
				sb.Append(':');
				sb.Append('.');

				
				if(secondcolRword)
					sb.Append('$');
				
				sb.Append(NumberFormatter.aped(sec_col_col + 1));
				return sb.ToString();
			}



			// General case: each end is the row part from CellsHelper.cbpb followed by the column
			// number plus one, each with its own optional '$'.
			if(firstcolRrow)//abs row
				sb.Append('$');
			CellsHelper.cbpb(sb,fst_col_row);
           

			if(firstcolRword)//abs col
				sb.Append('$');
			sb.Append(NumberFormatter.aped(fst_col_col + 1));
		

			sb.Append(':');
			sb.Append('.');

			//second row
			if(secondcolRrow)
				sb.Append('$');
			CellsHelper.cbpb(sb,sec_col_row);

			//second col
			if(secondcolRword)
				sb.Append('$');

			sb.Append(NumberFormatter.aped(sec_col_col + 1));

			return sb.ToString();
					
		}





		/// <summary>
		/// Builds text for an area: rows as 16-bit values at +0 and +2, columns as single bytes at
		/// +4 and +6, flag bytes at +5 and +7.
		/// </summary>
		private string GetArea(byte[] data , int start_pos , int p1 , int p2)
		{
			System.Text.StringBuilder sb;


			ushort fc_row = BitConverter.ToUInt16(data,start_pos);
			byte fc_col  = data[start_pos + 4 ];


			sb = new System.Text.StringBuilder();
			
			// A flag stays true, and a '$' is written, only while its bit (0x80 or 0x40) is clear.
			bool firstcolRword = true,firstcolRrow = true;

			if((data[start_pos + 5] & 128) != 0 ) firstcolRword = false;//need $
			if((data[start_pos + 5] & 64) != 0 ) firstcolRrow = false;//need $


			// First row 0 with last row 65535 is written as a column span with letters only.
			// Example: columns 1 and 3 with both flag bytes clear give "$B:.$D".
			if(fc_row == 0)
			{
				ushort sc_row = BitConverter.ToUInt16(data,start_pos + 2 );
				if(sc_row == 65535)
				{

					if(firstcolRrow)
						sb.Append('$');

					this.AppendColumnName(fc_col,sb);
                
					sb.Append(':');
					sb.Append('.');

					// Flags are reset before the second end's byte at +7 is tested.
					firstcolRword = true;
					firstcolRrow = true;


					if((data[start_pos + 7] & 128) != 0 ) firstcolRword = false;
					if((data[start_pos + 7] & 64) != 0 ) firstcolRrow = false;


					byte sc_col  = data[start_pos + 6 ];

					if(firstcolRrow)
						sb.Append('$');

					this.AppendColumnName(sc_col,sb);

				
					return sb.ToString();
				}
			}


			// First column 0 with last column 255 is written as a row span: 1-based row numbers
			// through NumberFormatter.aped, with no column letters.
			if(fc_col == 0)
			{
				byte sc_col  = data[start_pos + 6 ];
				if(sc_col == 255)
				{
					if(firstcolRword)
						sb.Append('$');

					sb.Append(NumberFormatter.aped(fc_row + 1));

					sb.Append(':');
					sb.Append('.');

					firstcolRword = true;
					firstcolRrow = true;

					if((data[start_pos + 7] & 128) != 0 ) firstcolRword = false;
					if((data[start_pos + 7] & 64) != 0 ) firstcolRrow = false;

					if(firstcolRword)
						sb.Append('$');

					ushort sc_row = BitConverter.ToUInt16(data,start_pos + 2 );

					sb.Append(NumberFormatter.aped(sc_row + 1));

                
					return sb.ToString();
				}
			}


			// General case: each end is formatted by CellsHelper.cbpb from its row, column and two
			// flags, and the ends are joined by ":.".
			string fst_col_row    =  CellsHelper.cbpb(fc_row , fc_col , firstcolRword , firstcolRrow);
			sb.Append(fst_col_row);
			sb.Append(':');
			sb.Append('.');
			ushort sec_col_row = BitConverter.ToUInt16(data,start_pos + 2 );
			byte sec_col_col  = data[start_pos + 6 ];

			firstcolRword = true; firstcolRrow = true;
			
			if((data[start_pos + 7] & 128) != 0 ) firstcolRword = false;
			if((data[start_pos + 7] & 64) != 0 ) firstcolRrow = false;

			string second_cell    =  CellsHelper.cbpb(sec_col_row , sec_col_col , firstcolRword , firstcolRrow);
		

			sb.Append(second_cell);

			return sb.ToString();
					
		}


		/// <summary>
		/// Single cell: column read by CellReferenceReader.azhc from +0 with p1, row by azhd from
		/// +2 with p2, both with the flag byte at +3. A clear 0x40 bit puts '$' before the row
		/// part, a clear 0x80 bit before the column part, and the row part is written first.
		/// </summary>
		private string GetRelativeReference(byte[] data , int start_pos , int p1 , int p2 )
		{



			int row_col = CellReferenceReader.azhc(data,start_pos + 0, p1 , data[start_pos + 3]);
			int row_row =   CellReferenceReader.azhd(data,start_pos + 2 , p2 , data[start_pos + 3]);
			byte direct_b3   = data[start_pos + 3];
			System.Text.StringBuilder str =new System.Text.StringBuilder();
			if((direct_b3 & 64) == 0 ) //absrow
				str.Append('$');
			        CellsHelper.cbpb(str,row_row);

			if((direct_b3 & 128) == 0 ) //abscol
			str.Append('$');

			str.Append(CellsHelper.RowIndexToName(row_col));

			return str.ToString();
		}


		/// <summary>
		/// Cell reference: 16-bit row at +0, column byte at +2, flag byte at +3. A set 0x40 bit
		/// clears the row flag and a set 0x80 bit clears the column flag, and CellsHelper.cbpb
		/// formats the four values.
		/// </summary>
		private string GetReference(byte[] data , int start_pos) 
		{

			ushort ref_row  = BitConverter.ToUInt16(data , start_pos);
			byte ref_col    = data[start_pos + 2];
            
			bool firstcolRword = true,firstcolRrow = true;

			byte b3 =data[start_pos + 3];

			if((b3 & 64) != 0 ) firstcolRrow = false;
			if((b3 & 128) != 0 ) firstcolRword = false;

			return (CellsHelper.cbpb(ref_row , ref_col , firstcolRword , firstcolRrow));

		}


		/// <summary>
		/// Call of a function whose name is an operand (index 255). The count byte includes that
		/// name operand, so a count of 3 means 2 arguments, with the stack ending [..., name, a1,
		/// a2].
		/// </summary>
		private void AppendUserFunction(byte[] data , int start_pos , ArrayList stack)
		{
			int arg_count = data[start_pos] - 1;
			int par_len;

			// Separators go in from the last argument backwards, so each insert is at or after the
			// offsets still needed. For [..., name, a1, a2] a ';' goes at a2, then '(' at a1,
			// giving name(a1;a2 before the closing ')'.
			for(int count=1;count<arg_count;count++)
			{
				par_len = (int)stack[stack.Count-count];
				this.formulaBuilder.Insert(par_len,';');
			}

			// With no arguments there is no first entry, so '(' is placed at the current end and
			// that offset is pushed.
			int first = stack.Count - arg_count;
			if(first < stack.Count)
				par_len = (int)stack[first];
			else
			{
				par_len = this.formulaBuilder.Length;
				stack.Add(par_len);
			}
			this.formulaBuilder.Insert(par_len,"(");

			// Drops the argument entries, leaving the name's entry as the start of the whole call.
			if(data[start_pos] - 1 > 0)
				stack.RemoveRange(stack.Count-data[start_pos]+1,data[start_pos]-1);

			this.formulaBuilder.Append(')');
		}


		private void AppendVariableFunction(byte[] data , int start_pos , ArrayList stack)
		{
			// The function index follows the count byte; 255 means the name comes from an operand.
			ushort opts = BitConverter.ToUInt16(data , start_pos + 1);
			if(opts == 255)
			{
				// That helper closes the call itself, so this method returns at once.
				AppendUserFunction(data,start_pos,stack);
				return;
			}

			int par_len;
			// The count byte is the number of operands on the stack; the last count-1 get a ';' in
			// front, highest offset first.
			for(int count=1;count<data[start_pos];count++)
			{
				par_len = (int)stack[stack.Count-count];
				this.formulaBuilder.Insert(par_len,';');
			}

			// The first argument's offset receives the function name; with a count of 0 the
			// current end is pushed and used instead.
			int first = stack.Count - data[start_pos];
			if(first < stack.Count)
				par_len = (int)stack[first];
			else
			{
				par_len = this.formulaBuilder.Length;
				stack.Add(par_len);
			}

			FunctionDescriptor descriptor;

			// Listed indices insert the StringTable.xjd text as is, with no '(' added here; any
			// other index asks FunctionDescriptor.bheg and inserts bhdl followed by '('.
			switch(opts)
			{
				case 0:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463404));
					break;

				case 1:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463417));
					break;

				case 4:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463393));
					break;

				case 5:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463299));
					break;

				case 6:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301450316));
					break;

				case 7:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301450305));
					break;

				case 8:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463314));
					break;

				case 9:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463333));
					break;

				case 11:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463339));
					break;

				case 12:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463358));
					break;

				case 13:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463491));
					break;

				case 14:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463505));
					break;

				case 28:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463526));
					break;

				case 29:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463532));
					break;

				case 36:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463545));
					break;

				case 37:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463428));
					break;

				case 46:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463446));
					break;

				case 49:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463449));
					break;

				case 50:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463471));
					break;

				case 51:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463476));
					break;

				case 52:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463106));
					break;

				case 56:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463128));
					break;

				case 57:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463130));
					break;

				case 59:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463140));
					break;

				case 62:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463159));
					break;

				case 64:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463162));
					break;

				case 70:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463055));
					break;

				case 78:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463070));
					break;

				case 82:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463076));
					break;

				case 100:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463090));
					break;

				case 101:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463240));
					break;

				case 102:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463255));
					break;

				case 109:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463270));
					break;

				case 115:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463273));
					break;

				case 116:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463293));
					break;

				case 120:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463170));
					break;

				case 124:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463188));
					break;

				case 125:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463208));
					break;

				case 144:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463212));
					break;

				case 148:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463231));
					break;

				case 169:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461839));
					break;

				case 183:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461853));
					break;

				case 193:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301450485));
					break;

				case 194:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461860));
					break;

				case 197:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461880));
					break;

				case 204:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301463491));
					break;

				case 216:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461765));
					break;

				case 219:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461769));
					break;

				case 220:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461792));
					break;

				case 227:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461807));
					break;

				case 228:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461821));
					break;

				case 269:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461967));
					break;

				case 270:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461981));
					break;

				case 272:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461997));
					break;

				case 317:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301462004));
					break;

				case 318:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461896));
					break;

				case 319:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461909));
					break;

				case 320:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461916));
					break;

				case 321:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461931));
					break;

				case 322:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461952));
					break;

				case 323:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461572));
					break;

				case 324:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461592));
					break;

				case 329:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461605));
					break;

				case 330:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461624));
					break;

				case 336:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461628));
					break;

				case 344:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461527));
					break;

				case 345:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461543));
					break;

				case 354:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461548));
					break;

				case 358:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461561));
					break;

				case 359:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461717));
					break;

				case 361:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461734));
					break;

				case 363:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461750));
					break;

				case 364:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461754));
					break;

				case 366:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461641));
					break;

				case 367:
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301461663));
					break;

				default:
					// For an index with no descriptor the method returns here: separators already
					// inserted stay, no entry is popped and no ')' is added.
					descriptor = FunctionDescriptor.bheg(opts);
					if(descriptor != null)
						this.formulaBuilder.Insert(par_len,descriptor.bhdl + "(");
					else
						return;
					break;
			}

			// Pops every argument entry but the first, which now marks the function name; e.g. a
			// count of 3 removes two.
			if(data[start_pos] - 1 > 0)
				stack.RemoveRange(stack.Count-data[start_pos]+1,data[start_pos]-1);

			this.formulaBuilder.Append(')');
		}


		/// <summary>
		/// Fixed-argument function: the index at start_pos decides the name and how many operands
		/// are joined. One-argument cases insert "NAME(" at the top entry and leave the stack as it
		/// is; multi-argument cases put ';' before all but the first operand, insert the name at
		/// the first and pop the rest. Cases that find too few entries return before writing
		/// anything.
		/// </summary>
		private void AppendFunction(byte[] data , int start_pos , ArrayList stack)
		{

			int par_len;
			ushort opts = BitConverter.ToUInt16(data , start_pos);
			FunctionDescriptor abc ;

			switch(opts)
			{
				case 2:
					// One-argument pattern: the name goes in front of the top operand, whose entry
					// stays and now points at the name.
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ISNA(");
					break;

				case 3:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ISERROR(");
					break;
	
				case 0x0A:
					// Zero-argument pattern: pushes the current end and appends the text as a new
					// operand.
					stack.Add( this.formulaBuilder.Length);
					this.formulaBuilder.Append("NA()");
					break;

				case 15:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"SIN(");
					break;

				case 16:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"COS(");
					break;
	
				case 17:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"TAN(");
					break;

				case 18:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ATAN(");
					break;

				case 19:
					stack.Add( this.formulaBuilder.Length);
					this.formulaBuilder.Append("PI()");
					break;

				case 20:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"SQRT(");
					break;

				case 21:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"EXP(");
					break;
					
				case 22:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"LN(");
					break;

				case 23:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"LOG10(");
					break;
		
				case 24:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ABS(");
					break;

				case 25:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"INT(");
					break;
						
				case 26:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"SIGN(");
					break;

				case 27:
					// Fewer than two entries returns before any insert, so builder and stack are
					// unchanged.
					if(stack.Count<2)
						return ;

								
					// Two-argument pattern: with [..., x, y] a ';' goes at y, "ROUND(" at x, y is
					// popped and x is written back to the top, leaving one entry at the name. E.g.
					// [4, 9] becomes [4].
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"ROUND(");
					stack.RemoveAt(stack.Count -1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 30:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"REPT(");
					stack.RemoveAt(stack.Count -1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 31:
					if(stack.Count<3)
						return ;

					// Three-argument pattern: ';' at the top and second entries, the name at the
					// third, then the two top entries are popped.
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"MID(");
					// The third entry already holds the name's offset, so after removing the top
					// two no write-back is needed.
					stack.RemoveRange(stack.Count -2,2);
					break;

				case 32:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"LEN(");
					break;

				case 33:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"VALUE(");
					break;

				case 34:
					stack.Add( this.formulaBuilder.Length);
					this.formulaBuilder.Append("TRUE");
					break;

				case 35:
					stack.Add( this.formulaBuilder.Length);
					this.formulaBuilder.Append("FALSE");
					break;

				case 38:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"NOT(");
					break;
				

				case 39:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"MOD(");
					// Removing the entry below the top and then overwriting the top with par_len
					// leaves the same single entry as the other two-argument cases.
					stack.RemoveRange(stack.Count -2,1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 40:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"DCOUNT(");
					// RemoveRange(Count-3, 2) drops the third and second entries instead, and the
					// surviving top is then overwritten with the name's offset; the stack ends the
					// same as with the top two removed.
					stack.RemoveRange(stack.Count -3,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 41:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"DSUM(");
					stack.RemoveRange(stack.Count -3,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 42:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"DAVERAGE(");
					stack.RemoveRange(stack.Count -3,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 43:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"DMIN(");
					// Only the top two entries are removed; the remaining one already holds the
					// name's offset.
					stack.RemoveRange(stack.Count -2,2);
					 break;

				case 44:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];					
					this.formulaBuilder.Insert(par_len,"DMAX(");
					stack.RemoveRange(stack.Count -2,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					else
						stack.Add(par_len);
					break;

				case 45:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"DSTDEV(");
					stack.RemoveRange(stack.Count -3,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 47:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"DVAR(");
					stack.RemoveRange(stack.Count -3,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 48:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"TEXT(");
					stack.RemoveAt(stack.Count -1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;
					
				case 63:
					stack.Add( this.formulaBuilder.Length);
					this.formulaBuilder.Append("RAND()");
					break;

				case 65:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"MATCH(");
					stack.RemoveRange(stack.Count -2,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					else
						stack.Add(par_len);
					break;

				case 66:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"DATE(");
					stack.RemoveRange(stack.Count -3,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 67:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"MONTH(");
					break;

				case 68:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"DAY(");
					break;

				case 69:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"YEAR(");
					break;

				case 71:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"HOUR(");

					break;

				case 72:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"MINUTE(");
					break;

				case 73:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"SECOND(");
					break;

				case 74:
					stack.Add( this.formulaBuilder.Length);
					this.formulaBuilder.Append("NOW()");
					break;

				case 75:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"AREAS(");
					break;

				case 76:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ROWS(");
					break;

				case 77:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"COLUMNS(");
					break;

				case 83:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,StringTable.xjd(-301464909));
					break;

				case 97:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"UMINUS(");
					stack.RemoveAt(stack.Count -1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 98:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"UPLUS(");
					break;

				case 99:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"LOG(");
					break;

				case 105:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ISREF(");
					break;

				case 111:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"USDOLLAR(");
					break;

				case 112:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ISNONTEXT(");
					break;

				case 113:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ISLOGICAL(");
					break;

				case 114:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ISBLANK(");
					break;

				case 117:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"TRIM(");
					stack.RemoveAt(stack.Count -1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 118:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"TRIM(");
					break;

				case 119:
					if(stack.Count<4)
						return ;

					// Four-argument pattern: ';' at the top three entries, the name at the fourth,
					// three entries popped.
					for(int i=1;i<4;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-4];
					this.formulaBuilder.Insert(par_len,"REPLACE(");
					stack.RemoveRange(stack.Count -3,3);

					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;

					break;

				case 121:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"CODE(");
					break;

				case 127:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"TRIM(");
					break;
					
				case 128:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"UPPER(");
					break;

				case 129:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"LOWER(");
					break;

				case 130:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"SUM(");
					break;

				case 131:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"AVERAGE(");
					break;

				case 140:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ROW(");
					break;

                case 141:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"COLUMN(");
					break;

				case 142:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"SAVEVALUE(");
					stack.RemoveRange(stack.Count -2,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 143:
					if(stack.Count<4)
						return ;
					for(int i=1;i<4;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-4];
					this.formulaBuilder.Insert(par_len,"USERDEFINED(");
					stack.RemoveRange(stack.Count -3,3);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 163:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"FIND(");
					break;

				case 164:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"CELL(");
					break;

				case 165:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"ISERR(");
					stack.RemoveAt(stack.Count -1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 184:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ISNUMBER(");
					break;

				case 189:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"INDIRECT(");
					stack.RemoveRange(stack.Count -3,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 190:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"REGISTER.ID(");
					break;

				case 195:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"RANDBETWEEN(");
					stack.RemoveRange(stack.Count -3,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 196:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"REPT(");
					stack.RemoveRange(stack.Count -3,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 198:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"TYPE(");
					break;

				case 199:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"MEMORY_VAR_EXISTS(");
					stack.RemoveRange(stack.Count -3,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 212:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"HYPERLINK(");
					stack.RemoveAt(stack.Count -1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 213:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"PHONETIC(");
					stack.RemoveAt(stack.Count -1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 214:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"SHEET(");
					break;

				case 215:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"SHEETS(");
					break;

				case 221:
				// Takes no operand: the current end is pushed and the open call appended, which
				// the ')' at the end completes to TODAY().
				par_len = this.formulaBuilder.Length;
					this.formulaBuilder.Append("TODAY(");
					stack.Add(par_len);
					break;

				case 229:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"BESSELJ(");
					break;

				case 230:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"BESSELK(");
					break;

				case 231:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"BESSELY(");
					break;

				case 232:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"BITAND(");
					break;

				case 233:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"BITOR(");
					break;

				case 234:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"BITXOR(");
					break;

				case 235:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"COMPLEX(");
					stack.RemoveRange(stack.Count -3,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 252:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"WEEKDAY(");
					stack.RemoveAt(stack.Count -1);
					// With no write-back the remaining top already equals par_len, so the stack
					// matches the cases that do write it back.
					break;

				case 273:
					if(stack.Count<4)
						return ;
					for(int i=1;i<4;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-4];
					this.formulaBuilder.Insert(par_len,"DAYS360(");
					stack.RemoveRange(stack.Count -3,3);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 274:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"GEOMEAN(");
					stack.RemoveAt(stack.Count -1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 275:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"HARMEAN(");
					stack.RemoveAt(stack.Count -1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 276:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"SUMSQ(");
					stack.RemoveAt(stack.Count -1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 277:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"KURT(");
					stack.RemoveRange(stack.Count -2,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 278:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"HEXTODEC(");
					stack.RemoveRange(stack.Count -2,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 279:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"DECTOHEX(");
					break;

				case 280:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"DECTOOCT(");
					stack.RemoveRange(stack.Count -2,2);
					break;

				case 281:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"OCTTODEC(");
					stack.RemoveRange(stack.Count -2,2);
					break;

				case 282:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"OCTTOHEX(");
					stack.RemoveRange(stack.Count -2,2);
					break;

				case 283:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"DEVSQ(");
					break;

				case 284:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"WEEKNUM(");
					break;

				case 286:
					if(stack.Count<4)
						return ;
					for(int i=1;i<4;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-4];
					this.formulaBuilder.Insert(par_len,"AMORLINC(");
					stack.RemoveRange(stack.Count -3,3);
					break;

				case 287:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"AMORDEGRC(");
					stack.RemoveRange(stack.Count -2,2);
					break;

				case 285:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"AVERAGEA(");
					stack.RemoveAt(stack.Count -1);
					break;

				case 288:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"MAXA(");
					stack.RemoveAt(stack.Count -1);
					break;

				case 289:
					if(stack.Count<4)
						return ;
					for(int i=1;i<4;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-4];
					this.formulaBuilder.Insert(par_len,"MAXIFS(");
					stack.RemoveRange(stack.Count -3,3);
					break;

				case 290:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"MINIFS(");
					stack.RemoveRange(stack.Count -2,2);
					break;

				case 291:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"PRODUCT(");
					stack.RemoveRange(stack.Count -2,2);
					break;

				case 292:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"FACTDOUBLE(");
					stack.RemoveRange(stack.Count -2,2);
					break;

				case 293:
					if(stack.Count<4)
						return ;
					for(int i=1;i<4;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-4];
					this.formulaBuilder.Insert(par_len,"SUMIFS(");
					stack.RemoveRange(stack.Count -3,3);
					break;

				case 294:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"SQRTPI(");
					break;

				case 295:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"QUOTIENT(");
					stack.RemoveRange(stack.Count -2,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 296:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"DELTA(");
					break;

				case 297:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"GESTEP(");
					stack.RemoveRange(stack.Count -2,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 298:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ISEVEN(");
					break;

				case 299:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"ISODD(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 300:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"MROUND(");
					stack.RemoveRange(stack.Count -2,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

                case 301:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"TIME(");
					stack.RemoveRange(stack.Count -2,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 302:
					if(stack.Count<4)
						return ;
					for(int i=1;i<4;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-4];
					this.formulaBuilder.Insert(par_len,"TIMEVALUE(");
					stack.RemoveRange(stack.Count -3,3);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 303:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"HOUR(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 304:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"MINUTE(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 305:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"SECOND(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 306:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"DAY(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 307:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"MONTH(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 308:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"YEAR(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 309:
					if(stack.Count<3)
						return ;
					for(int i=1;i<3;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-3];
					this.formulaBuilder.Insert(par_len,"WEEKDAY(");
					stack.RemoveRange(stack.Count -2,2);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 310:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"WEEKNUM(");
					stack.RemoveAt(stack.Count-1);
					break;

				case 311:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"NETWORKDAYS(");
					stack.RemoveAt(stack.Count-1);
					break;

				case 312:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"DATEDIF(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 313:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"DAYS(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 314:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"NETWORKDAYS.INTL(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 315:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"WORKDAY.INTL(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 316:
					if(stack.Count<4)
						return ;
					for(int i=1;i<4;++i)
					{
						par_len = (int)stack[stack.Count-i];
						this.formulaBuilder.Insert(par_len,';');
					}
					par_len = (int)stack[stack.Count-4];
					this.formulaBuilder.Insert(par_len,"ISOWEEKNUM(");
                    stack.RemoveRange(stack.Count-3,3);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 325:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"LARGE(");
					stack.RemoveAt(stack.Count-1);
					break;

				case 326:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"MODE(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 327:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"TRIMMEAN(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 328:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"STDEVA(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 331:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"VARA(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 332:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"VARPA(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 337:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"ERF(");
					stack.RemoveAt(stack.Count-1);
					break;

				case 342:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ISNONTEXT(");
					break;

				case 343:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ISEMAIL(");
					break;

				case 346:
					if(stack.Count<2)
						return ;
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,';');
					par_len = (int)stack[stack.Count-2];
					this.formulaBuilder.Insert(par_len,"NUMBERVALUE(");
					stack.RemoveAt(stack.Count-1);
					if(stack.Count > 0)
						stack[stack.Count-1] = par_len;
					break;

				case 347:
					par_len = (int)stack[stack.Count-1];
					this.formulaBuilder.Insert(par_len,"ISURL(");
					break;

				default:
					// Other indices use FunctionDescriptor.bheg: bhdn is the operand count and
					// bhdl the name; an unknown index returns with nothing written.
					abc = FunctionDescriptor.bheg(opts);

					if(abc !=null)
					{
						// Fewer entries than bhdn returns before any insert, so builder and stack
						// stay unchanged.
						if(stack.Count < abc.bhdn)
							return ;

						for(int i=1;i<abc.bhdn;++i)
						{
							par_len = (int)stack[stack.Count-i];
							this.formulaBuilder.Insert(par_len,';');
						}
						par_len = (int)stack[stack.Count-abc.bhdn];
						this.formulaBuilder.Insert(par_len,abc.bhdl + "(");

						// Pops all but the first argument's entry; for a count of 1 nothing is
						// popped and the top keeps its offset.
						if(abc.bhdn > 1)
							stack.RemoveRange(stack.Count-abc.bhdn+1,abc.bhdn-1);

						if(stack.Count > 0)
							stack[stack.Count-1] = par_len;
					}
					else
						return;

					break;
			}

		// Closes the call opened by the case above; cases that return early never reach it.
		this.formulaBuilder.Append(')');
		}

	}
}
