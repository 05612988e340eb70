/*
 * Executes a stream of TrueType hinting bytecode for one glyph or for one font-program function.
 * Execute reads an opcode at pc, advances pc and dispatches to a private handler. Handlers pop and
 * push numbers on state.resultBuffer, read and write CVT entries through ttfData, and move outline
 * points by measuring with state.startPoint and moving with state.endPoint. Control flow is not
 * run as nested blocks: If, Else and Fdef skip bytes with Preprocess, and ENDF ends the current
 * Execute. CALL runs a body from the fpgm table in a child interpreter that shares the same
 * GlyphContext and TableRecord3, and links back through caller so that recursion can be refused.
 * An InstructionException quietly ends the current interpreter's run, while an unknown opcode
 * throws NotSupportedException out of Execute.
 */
using System;

using Aspose.Font.Glyphs;

internal sealed partial class InstructionInterpreter
{
	/// <summary>
	/// Byte values of the opcodes the Execute dispatcher recognises; IDEF is not dispatched and is
	/// only checked by Fdef. The MDRP and MIRP blocks each cover 32 consecutive bytes, and Execute
	/// passes the offset within the block (the low five bits) to Mdrp or Mirp as flag bits, e.g.
	/// 0xDD passes 29.
	/// </summary>
	internal enum TtOpcode : byte
	{
		SVTCA0 = 0x00,   //Sets freedom and projection Vectors to be coincident with y - axis
		SVTCA1 = 0x01,   //Sets freedom and projection Vectors to be coincident with x - axis
		SPVTL_0 = 0x06,  //Set Projection Vector To Line
		SPVTL_1 = 0x07,  //Set Projection Vector To Line
		SPVFS = 0x0A,    //Sets the projection_vector from the stack
		GPV = 0x0c,      //Get Projection Vector
		SFVTPV = 0x0E,   //SET Freedom Vector To Projection Vector
		SRP0 = 0x10,     //Set Reference Point 0
		SRP1 = 0x11,     //Set Reference Point 1
		SRP2 = 0x12,     //Set Reference Point 2
		RTG = 0x18,      //Round To Grid
		ELSE = 0x1B,     //ELSE clause
		SCVTCI = 0x1D,   //Set CVT Cutin
		IDEF = 0x89,     //Instruction DEFinition
		DUP = 0x20,      //Duplicate ToP stack element
		POP = 0x21,      //POP top stack element
		SWAP = 0x23,     //SWAP Top two elements of the stack
		CINDEX = 0x25,   //Copy indexed element
		CALL = 0x2b,     //CALL Function
		MDAP0 = 0x2e,    //Move Direct Absolute Point 0
		MDAP1 = 0x2f,    //Move Direct Absolute Point 1
		FDEF = 0x2C,     //Function DEFinition
		ENDF = 0x2D,     //End function
		IUP_0 = 0x30,    //Interpolate Untouched Points through the outline
		IUP_1 = 0x31,    //Interpolate Untouched Points through the outline
		IP = 0x39,       //Interpolate Point
		MSIRP_0 = 0x3a,  //Move Stack Indirect Relative Point 0
		MSIRP_1 = 0x3b,  //Move Stack Indirect Relative Point 1
		ALIGNRP = 0x3c,  //Align Relative Point
		MIAP0 = 0x3e,    //Move Indirect Absolute Point 0
		MIAP1 = 0x3f,    //Move Indirect Absolute Point 1
		NPUSHB = 0x40,   //PUSH N Bytes
		NPUSHW = 0x41,   //PUSH N Words
		WS = 0x42,       //Write Storage Area
		RS = 0x43,       //Read Storage Area
		WCVTP = 0x44,    //Write Control Value Table in Pixel units
		RCVT = 0x45,     //Read Control Value Table entry
		SCFS = 0x48,     //Sets Coordinate From the Stack using projection_vector and freedom_vector
		MD_0 = 0x49,     //Measure Distance
		MD_1 = 0x4a,     //Measure Distance
		MPPEM = 0x4b,    //Measure Pixels Per EM
		LT = 0x50,       //Less Than
		LTEQ = 0x51,     //Less Than Or Equal
		GT = 0x52,       //Greater Than
		GTEQ = 0x53,     //Greater Than Or Equal
		EQ = 0x54,       //Equal
		NEQ = 0x55,      //Not Equal
		ODD = 0x56,      //Test if Odd
		EVEN = 0x57,     //Test if Even
		IF = 0x58,       //IF test
		EIF = 0x59,      //End IF
		ADD = 0x60,      //ADD
		SUB = 0x61,      //SUBtract
		DIV = 0x62,      //DIVide
		MUL = 0x63,      //MULtiply
		ABS = 0x64,      //ABSolute value
		NEG = 0x65,      //NEGate
		ROUND1 = 0x68,   //ROUND value
		ROUND2 = 0x69,   //ROUND value
		ROUND3 = 0x6A,   //ROUND value
		ROUND4 = 0x6B,   //ROUND value
		WCVTF = 0x70,    //Write Control Value Table in Funits
		SCANCTRL = 0x85, //SCAN conversion ConTRoL
		ROLL = 0x8a,     //Roll the top three stack elements
		SCANTYPE = 0x8D, //SCAN conversion TYPE

		PUSHB_0 = 0xB0,  //PUSH Bytes
		PUSHB_1 = 0xB1,  //PUSH Bytes
		PUSHB_2 = 0xB2,  //PUSH Bytes
		PUSHB_3 = 0xB3,  //PUSH Bytes
		PUSHB_4 = 0xB4,  //PUSH Bytes
		PUSHB_5 = 0xB5,  //PUSH Bytes
		PUSHB_6 = 0xB6,  //PUSH Bytes
		PUSHB_7 = 0xB7,  //PUSH Bytes
		PUSHW_0 = 0xB8,  //PUSH Words
		PUSHW_1 = 0xB9,  //PUSH Words
		PUSHW_2 = 0xBA,  //PUSH Words
		PUSHW_3 = 0xBB,  //PUSH Words
		PUSHW_4 = 0xBC,  //PUSH Words
		PUSHW_5 = 0xBD,  //PUSH Words
		PUSHW_6 = 0xBE,  //PUSH Words
		PUSHW_7 = 0xBF,  //PUSH Words

		MDRP_0 = 0xC0,
		MDRP_1 = 0xC1,
		MDRP_2 = 0xC2,
		MDRP_3 = 0xC3,
		MDRP_4 = 0xC4,
		MDRP_5 = 0xC5,
		MDRP_6 = 0xC6,
		MDRP_7 = 0xC7,
		MDRP_8 = 0xC8,
		MDRP_9 = 0xC9,
		MDRP_10 = 0xCA,
		MDRP_11 = 0xCB,
		MDRP_12 = 0xCC,
		MDRP_13 = 0xCD,
		MDRP_14 = 0xCE,
		MDRP_15 = 0xCF,
		MDRP_16 = 0xD0,
		MDRP_17 = 0xD1,
		MDRP_18 = 0xD2,
		MDRP_19 = 0xD3,
		MDRP_20 = 0xD4,
		MDRP_21 = 0xD5,
		MDRP_22 = 0xD6,
		MDRP_23 = 0xD7,
		MDRP_24 = 0xD8,
		MDRP_25 = 0xD9,
		MDRP_26 = 0xDA,
		MDRP_27 = 0xDB,
		MDRP_28 = 0xdc,
		MDRP_29 = 0xDD,
		MDRP_30 = 0xDE,
		MDRP_31 = 0xDF,

		MIRP_0 = 0xE0,
		MIRP_1 = 0xE1,
		MIRP_2 = 0xE2,
		MIRP_3 = 0xE3,
		MIRP_4 = 0xE4,
		MIRP_5 = 0xE5,
		MIRP_6 = 0xE6,
		MIRP_7 = 0xE7,
		MIRP_8 = 0xE8,
		MIRP_9 = 0xE9,
		MIRP_10 = 0xEA,
		MIRP_11 = 0xEB,
		MIRP_12 = 0xEC,
		MIRP_13 = 0xED,
		MIRP_14 = 0xEE,
		MIRP_15 = 0xEF,
		MIRP_16 = 0xF0,
		MIRP_17 = 0xF1,
		MIRP_18 = 0xF2,
		MIRP_19 = 0xF3,
		MIRP_20 = 0xF4,
		MIRP_21 = 0xF5,
		MIRP_22 = 0xF6,
		MIRP_23 = 0xF7,
		MIRP_24 = 0xF8,
		MIRP_25 = 0xF9,
		MIRP_26 = 0xFA,
		MIRP_27 = 0xFB,
		MIRP_28 = 0xFC,
		MIRP_29 = 0xFD,
		MIRP_30 = 0xFE,
		MIRP_31 = 0xFF,
	};
	
	/// <summary>
	/// Shared context holding the stack (resultBuffer), the storage area (lookup), reference point
	/// indices, vectors and rounding settings; Call hands the same object to each child, so changes
	/// made inside a function stay visible to the caller.
	/// </summary>
	internal GlyphContext state;
	
	private ByteSlice instructionStream;
	/// <summary>
	/// Absolute index into the slice's data, starting at GetOffset(); every handler that reads
	/// inline bytes advances it and must leave it on the next opcode.
	/// </summary>
	private int pc;
	private Glyph owner;
	private TableRecord3 ttfData;
	/// <summary>
	/// Filled by Fdef with the bodies defined in this interpreter's own stream; each interpreter,
	/// including each child made by Call, starts with its own empty table.
	/// </summary>
	private FunctionTable functionTable = new FunctionTable();
	/// <summary>
	/// Link to the interpreter that issued the CALL, null for the top-level one; Call walks this
	/// chain, comparing functionNumber, to refuse a function that is already running.
	/// </summary>
	private InstructionInterpreter caller;
	private int functionNumber;

	public InstructionInterpreter(ByteSlice instructionStream, TableRecord3 ttfData, GlyphContext state)
	{
		this.instructionStream = instructionStream;
		this.ttfData = ttfData;
		this.state = state;
	}

	/// <summary>
	/// Runs the Hints bytes of the outline data returned through owner.mmv(), and keeps the glyph
	/// as owner.
	/// </summary>
	public InstructionInterpreter(Aspose.Font.Glyphs.Glyph owner, TableRecord3 ttfData, GlyphContext state) : this(new ByteSlice(((OutlineData)(object)owner.mmv()).Hints), ttfData, state)
	{
		this.owner = owner;
	}
	
	internal FunctionTable GetFunctionTable()
	{
		return this.functionTable;
	}

	public void Execute()
	{
		try
		{
			// Starts at the slice's offset rather than at zero, because Fdef builds slices that
			// begin partway into a shared data array.
			this.pc = this.instructionStream.GetOffset();

			while (this.pc <= this.instructionStream.GetEnd())
			{
				// The byte is read and pc advanced before dispatch, so handlers find pc at their
				// first inline operand or at the next opcode.
				TtOpcode opcode = (TtOpcode)this.instructionStream[this.pc++];
				
				switch (opcode)
				{
					case TtOpcode.SPVFS:
						this.SPVFS();
						break;

					case TtOpcode.GPV:
						this.GPV();
						break;

					case TtOpcode.MD_0:
						this.Md(0);
						break;

					case TtOpcode.MD_1:
						this.Md(1);
						break;

					case TtOpcode.SFVTPV:
						this.SFVTPV();
						break;

					case TtOpcode.SRP0:
						this.SRP0();
						break;

					case TtOpcode.SRP1:
						this.SRP1();
						break;

					case TtOpcode.SRP2:
						this.SRP2();
						break;

					case TtOpcode.ALIGNRP:
						this.Alignrp();
						break;

					case TtOpcode.ROLL:
						this.Roll();
						break;

					case TtOpcode.NEG:
						this.Neg();
						break;

					case TtOpcode.IP:
						this.Ip();
						break;

					case TtOpcode.IUP_0:
						this.Iup(0);
						break;

					case TtOpcode.IUP_1:
						this.Iup(1);
						break;

					case TtOpcode.RTG:
						this.Rtg();
						break;

					case TtOpcode.MIAP0:
						this.Miap(0);
						break;

					case TtOpcode.MIAP1:
						this.Miap(1);
						break;

					case TtOpcode.CINDEX:
						this.Cindex();
						break;

					case TtOpcode.SVTCA0:
						this.Svtca(0);
						break;

					case TtOpcode.SVTCA1:
						this.Svtca(1);
						break;

					case TtOpcode.SPVTL_0:
						this.Spvtl(0);
						break;

					case TtOpcode.SPVTL_1:
						this.Spvtl(1);
						break;

					case TtOpcode.SWAP:
						this.Swap();
						break;

					case TtOpcode.WCVTP:
						this.Wcvtp();
						break;

					case TtOpcode.ROUND1:
						this.Round(1);
						break;

					case TtOpcode.ROUND2:
						this.Round(2);
						break;

					case TtOpcode.ROUND3:
						this.Round(3);
						break;

					case TtOpcode.ROUND4:
						this.Round(4);
						break;

					case TtOpcode.WCVTF:
						this.Wcvtf();
						break;

					case TtOpcode.FDEF:
						this.Fdef();
						break;

					case TtOpcode.ENDF:
						this.Endf();
						// ENDF returns instead of breaking, so no bytes after it run; for a child
						// created by Call, this hands control back to the loop of the caller's
						// Execute.
						return;

					case TtOpcode.NPUSHB:
						this.Npushb();
						break;

					case TtOpcode.NPUSHW:
						this.Npushw();
						break;

					case TtOpcode.WS:
						this.Ws();
						break;

					case TtOpcode.RS:
						this.Rs();
						break;

					case TtOpcode.MPPEM:
						this.Mppem();
						break;

					case TtOpcode.LT:
						this.Lt();
						break;

					case TtOpcode.LTEQ:
						this.Lteq();
						break;

					case TtOpcode.GT:
						this.Gt();
						break;

					case TtOpcode.GTEQ:
						this.Gteq();
						break;

					case TtOpcode.EQ:
						this.Eq();
						break;

					case TtOpcode.NEQ:
						this.Neq();
						break;

					case TtOpcode.IF:
						this.If();
						break;

					case TtOpcode.ELSE:
						this.Else();
						break;

					case TtOpcode.EIF:
						this.Eif();
						break;

					case TtOpcode.SCANTYPE:
						this.Scantype();
						break;

					case TtOpcode.SCANCTRL:
						this.Scanctrl();
						break;

					case TtOpcode.DIV:
						this.Div();
						break;

					case TtOpcode.MUL:
						this.Mul();
						break;

					case TtOpcode.ADD:
						this.Add();
						break;

					case TtOpcode.SUB:
						this.Sub();
						break;

					case TtOpcode.ABS:
						this.Abs();
						break;

					case TtOpcode.SCVTCI:
						this.Scvtci();
						break;

					case TtOpcode.RCVT:
						this.Rcvt();
						break;

					case TtOpcode.SCFS:
						this.Scfs();
						break;

					case TtOpcode.DUP:
						this.Dup();
						break;

					case TtOpcode.ODD:
						this.Odd();
						break;

					case TtOpcode.EVEN:
						this.Even();
						break;

					case TtOpcode.POP:
						this.Pop();
						break;

					case TtOpcode.CALL:
						this.Call();
						break;

					case TtOpcode.MDAP0:
						this.Mdap(0);
						break;

					case TtOpcode.MDAP1:
						this.Mdap(1);
						break;

					case TtOpcode.PUSHB_0:
						this.PushBytes(0);
						break;

					case TtOpcode.PUSHB_1:
						this.PushBytes(1);
						break;

					case TtOpcode.PUSHB_2:
						this.PushBytes(2);
						break;

					case TtOpcode.PUSHB_3:
						this.PushBytes(3);
						break;

					case TtOpcode.PUSHB_4:
						this.PushBytes(4);
						break;

					case TtOpcode.PUSHB_5:
						this.PushBytes(5);
						break;

					case TtOpcode.PUSHB_6:
						this.PushBytes(6);
						break;

					case TtOpcode.PUSHB_7:
						this.PushBytes(7);
						break;

					case TtOpcode.PUSHW_0:
						this.PushWords(0);
						break;

					case TtOpcode.PUSHW_1:
						this.PushWords(1);
						break;

					case TtOpcode.PUSHW_2:
						this.PushWords(2);
						break;

					case TtOpcode.PUSHW_3:
						this.PushWords(3);
						break;

					case TtOpcode.PUSHW_4:
						this.PushWords(4);
						break;

					case TtOpcode.PUSHW_5:
						this.PushWords(5);
						break;

					case TtOpcode.PUSHW_6:
						this.PushWords(6);
						break;

					case TtOpcode.PUSHW_7:
						this.PushWords(7);
						break;

					case TtOpcode.MSIRP_0:
						this.Msirp(0);
						break;

					case TtOpcode.MSIRP_1:
						this.Msirp(1);
						break;

					case TtOpcode.MDRP_0:
						this.Mdrp(0);
						break;

					case TtOpcode.MDRP_1:
						this.Mdrp(1);
						break;

					case TtOpcode.MDRP_2:
						this.Mdrp(2);
						break;

					case TtOpcode.MDRP_3:
						this.Mdrp(3);
						break;

					case TtOpcode.MDRP_4:
						this.Mdrp(4);
						break;

					case TtOpcode.MDRP_5:
						this.Mdrp(5);
						break;

					case TtOpcode.MDRP_6:
						this.Mdrp(6);
						break;

					case TtOpcode.MDRP_7:
						this.Mdrp(7);
						break;

					case TtOpcode.MDRP_8:
						this.Mdrp(8);
						break;

					case TtOpcode.MDRP_9:
						this.Mdrp(9);
						break;

					case TtOpcode.MDRP_10:
						this.Mdrp(10);
						break;

					case TtOpcode.MDRP_11:
						this.Mdrp(11);
						break;

					case TtOpcode.MDRP_12:
						this.Mdrp(12);
						break;

					case TtOpcode.MDRP_13:
						this.Mdrp(13);
						break;

					case TtOpcode.MDRP_14:
						this.Mdrp(14);
						break;

					case TtOpcode.MDRP_15:
						this.Mdrp(15);
						break;

					case TtOpcode.MDRP_16:
						this.Mdrp(16);
						break;

					case TtOpcode.MDRP_17:
						this.Mdrp(17);
						break;

					case TtOpcode.MDRP_18:
						this.Mdrp(18);
						break;

					case TtOpcode.MDRP_19:
						this.Mdrp(19);
						break;

					case TtOpcode.MDRP_20:
						this.Mdrp(20);
						break;

					case TtOpcode.MDRP_21:
						this.Mdrp(21);
						break;

					case TtOpcode.MDRP_22:
						this.Mdrp(22);
						break;

					case TtOpcode.MDRP_23:
						this.Mdrp(23);
						break;

					case TtOpcode.MDRP_24:
						this.Mdrp(24);
						break;

					case TtOpcode.MDRP_25:
						this.Mdrp(25);
						break;

					case TtOpcode.MDRP_26:
						this.Mdrp(26);
						break;

					case TtOpcode.MDRP_27:
						this.Mdrp(27);
						break;

					case TtOpcode.MDRP_28:
						this.Mdrp(28);
						break;

					case TtOpcode.MDRP_29:
						this.Mdrp(29);
						break;

					case TtOpcode.MDRP_30:
						this.Mdrp(30);
						break;

					case TtOpcode.MDRP_31:
						this.Mdrp(31);
						break;

					case TtOpcode.MIRP_0:
						this.Mirp(0);
						break;

					case TtOpcode.MIRP_1:
						this.Mirp(1);
						break;

					case TtOpcode.MIRP_2:
						this.Mirp(2);
						break;

					case TtOpcode.MIRP_3:
						this.Mirp(3);
						break;

					case TtOpcode.MIRP_4:
						this.Mirp(4);
						break;

					case TtOpcode.MIRP_5:
						this.Mirp(5);
						break;

					case TtOpcode.MIRP_6:
						this.Mirp(6);
						break;

					case TtOpcode.MIRP_7:
						this.Mirp(7);
						break;

					case TtOpcode.MIRP_8:
						this.Mirp(8);
						break;

					case TtOpcode.MIRP_9:
						this.Mirp(9);
						break;

					case TtOpcode.MIRP_10:
						this.Mirp(10);
						break;

					case TtOpcode.MIRP_11:
						this.Mirp(11);
						break;

					case TtOpcode.MIRP_12:
						this.Mirp(12);
						break;

					case TtOpcode.MIRP_13:
						this.Mirp(13);
						break;

					case TtOpcode.MIRP_14:
						this.Mirp(14);
						break;

					case TtOpcode.MIRP_15:
						this.Mirp(15);
						break;

					case TtOpcode.MIRP_16:
						this.Mirp(16);
						break;

					case TtOpcode.MIRP_17:
						this.Mirp(17);
						break;

					case TtOpcode.MIRP_18:
						this.Mirp(18);
						break;

					case TtOpcode.MIRP_19:
						this.Mirp(19);
						break;

					case TtOpcode.MIRP_20:
						this.Mirp(20);
						break;

					case TtOpcode.MIRP_21:
						this.Mirp(21);
						break;

					case TtOpcode.MIRP_22:
						this.Mirp(22);
						break;

					case TtOpcode.MIRP_23:
						this.Mirp(23);
						break;

					case TtOpcode.MIRP_24:
						this.Mirp(24);
						break;

					case TtOpcode.MIRP_25:
						this.Mirp(25);
						break;

					case TtOpcode.MIRP_26:
						this.Mirp(26);
						break;

					case TtOpcode.MIRP_27:
						this.Mirp(27);
						break;

					case TtOpcode.MIRP_28:
						this.Mirp(28);
						break;

					case TtOpcode.MIRP_29:
						this.Mirp(29);
						break;

					case TtOpcode.MIRP_30:
						this.Mirp(30);
						break;

					case TtOpcode.MIRP_31:
						this.Mirp(31);
						break;
						
					default:
						// Any byte not listed throws NotSupportedException, which is not caught
						// below and so also passes through every parent Execute that is running a
						// CALL.
						throw new NotSupportedException(string.Format(StringDecoder.GetString(1905194927), opcode));

				}
			}
		}
		catch (InstructionException)
		{
		}
	}
	
	public void Reset()
	{
		
	}
	
	private void Call()
	{
		// The function number is the top of the stack, truncated to int.
		int x = (int) this.state.resultBuffer.PopNumber();
		
		// Walks from this interpreter up through its callers, stopping before the top-level one
		// whose caller is null. If the number is already running, for example function 3 calling 3
		// directly or through 5, InstructionException is thrown; this interpreter's own Execute
		// catches it, so only the current body ends.
		for (InstructionInterpreter active = this; active.caller != null; active = active.caller)
		{
			if (active.functionNumber == x)
			{
				throw new InstructionException();
			}
		}
		
		// Bodies are looked up in the fpgm table of ttfData, not in functionTable; a null entry
		// makes the CALL do nothing.
		ByteSlice function = this.ttfData.ern().FpgmTable.myc()[x];
		
		if (function != null)
		{
			// The child shares ttfData and state, so its stack and storage effects persist;
			// Execute runs synchronously, so this interpreter resumes only after the child
			// finishes.
			InstructionInterpreter tfl = new InstructionInterpreter(function, this.ttfData, this.state);
			tfl.caller = this;
			tfl.functionNumber = x;
			tfl.Execute();
		}
	}

	
	private void Wcvtp()
	{
		// The value is popped first and the CVT index second; the value is divided by 64 and cast
		// to short, so 160 is stored as 2 (2.5 truncated).
		double pointValue = this.state.resultBuffer.PopNumber();
		int cvtMappingEntry = (int) this.state.resultBuffer.PopNumber();
		this.ttfData.ern().CvtTable.mxw(cvtMappingEntry, (short)(pointValue / 64.0));
	}
	
	/// <summary>
	/// WS[ ]
	/// </summary>
	private void Ws()
	{
		// The value is on top and the address beneath it; both are truncated to int before the
		// value is stored in lookup.
		int value = (int) this.state.resultBuffer.PopNumber();
		int address = (int) this.state.resultBuffer.PopNumber();
		
		this.state.lookup[address] = value;
	}

	/// <summary>
	/// RS[ ]
	/// </summary>
	private void Rs()
	{
		int address = (int) this.state.resultBuffer.PopNumber();
		this.state.resultBuffer.Push(this.state.lookup[address]);
	}

	/// <summary>
	/// MPPEM[]
	/// </summary>
	private void Mppem()
	{
		// Pushes the head table's UnitsPerEM scaled by 64, e.g. 2048 units gives 131072.
		this.state.resultBuffer.Push((int)this.ttfData.ern().HeadTable.UnitsPerEM * 64);
	}
	
	private void Lt()
	{
		// i1 is the top element and i2 the one beneath it, so the test is below < top: with 3 then
		// 5 pushed (5 on top) it pushes 1. Both values are truncated to int first, so 2.9 and 2
		// count as equal here.
		int i1 = (int) this.state.resultBuffer.PopNumber();
		int i2 = (int) this.state.resultBuffer.PopNumber();
		
		if (i2 < i1)
		{
			this.state.resultBuffer.Push(1);
		}
		else
		{
			this.state.resultBuffer.Push(0);
		}
	}
	
	private void Lteq()
	{
		// Same operand order as Lt: the test is below <= top.
		int i1 = (int) this.state.resultBuffer.PopNumber();
		int i2 = (int) this.state.resultBuffer.PopNumber();
		
		if (i2 <= i1)
		{
			this.state.resultBuffer.Push(1);
		}
		else
		{
			this.state.resultBuffer.Push(0);
		}
	}
	
	private void Gt()
	{
		// Same operand order as Lt: the test is below > top.
		int i1 = (int) this.state.resultBuffer.PopNumber();
		int i2 = (int) this.state.resultBuffer.PopNumber();
		
		if (i2 > i1)
		{
			this.state.resultBuffer.Push(1);
		}
		else
		{
			this.state.resultBuffer.Push(0);
		}
	}
	
	private void Gteq()
	{
		int i1 = (int) this.state.resultBuffer.PopNumber();
		int i2 = (int) this.state.resultBuffer.PopNumber();
		
		if (i2 >= i1)
		{
			this.state.resultBuffer.Push(1);
		}
		else
		{
			this.state.resultBuffer.Push(0);
		}
	}
	
	private void Eq()
	{
		// Equality after truncation to int, so 2.9 and 2.1 count as equal.
		int i1 = (int) this.state.resultBuffer.PopNumber();
		int i2 = (int) this.state.resultBuffer.PopNumber();
		
		if (i2 == i1)
		{
			this.state.resultBuffer.Push(1);
		}
		else
		{
			this.state.resultBuffer.Push(0);
		}
	}
	
	private void Neq()
	{
		int i1 = (int) this.state.resultBuffer.PopNumber();
		int i2 = (int) this.state.resultBuffer.PopNumber();
		
		if (i2 != i1)
		{
			this.state.resultBuffer.Push(1);
		}
		else
		{
			this.state.resultBuffer.Push(0);
		}
	}
	
	private void If()
	{
		int count = 0;

		// A nonzero condition just returns, so the following opcodes run as the then-branch; an
		// ELSE met there calls Else, which skips to the matching EIF.
		if ((int) this.state.resultBuffer.PopNumber() == 0)
		{
			// count tracks nesting depth, starting with this IF; Preprocess steps over opcodes and
			// their inline push data without executing them.
			count++;
			
			TtOpcode op;
			bool end = false;
			
			while (this.pc <= this.instructionStream.GetEnd() && !end)
			{
				this.Preprocess(this.instructionStream, out op);
				
				switch (op)
				{
					case TtOpcode.IF:
						count++;
						break;
						
					case TtOpcode.ELSE:
						// Only an ELSE at depth 1 belongs to this IF; pc is then just past it, so
						// the else-branch runs next.
						if (count == 1)
						{
							end = true;
						}
						break;
					
					case TtOpcode.EIF:
						// Nested IF/EIF pairs cancel out before the matching EIF brings count to
						// 0. Example: for IF(0) IF ... EIF ELSE, the depth goes 1, 2, 1 and the
						// skip stops at the ELSE.
						count--;
						
						if (count == 0)
						{
							end = true;
						}
						
						break;
				}
			}
		}
	}
	
	private void Else()
	{
		int count = 0;
		
		count++; // we are jamming our if else statement and we are using the parser for control!
		
		TtOpcode op;
		bool end = false;
		// Reached only while running a then-branch, so it skips forward to the EIF that matches
		// the ELSE, again counting nested IFs.
		while (this.pc <= this.instructionStream.GetEnd() && !end)
		{
			this.Preprocess(this.instructionStream, out op);
			
			switch (op)
			{
				case TtOpcode.IF:
					count++;
					break;
					
				case TtOpcode.EIF:
					count--;
					
					if (count == 0)
					{
						end = true;
					}
					
					break;
			}
		}
	}
	
	private void Eif()
	{
		// Nothing... because the Else command does this for us... yuk!
	}
	
	private void Fdef()
	{
		// Pops the function number and scans to the matching ENDF without executing anything, so
		// the body is stored, not run.
		int f = (int) this.state.resultBuffer.PopNumber();

		int i;
		// i is the offset of the first body byte, just after the FDEF opcode.
		i = this.pc;

		// tmpIns is updated after each scanned instruction, so when ENDF is read it still holds
		// the offset where ENDF starts.
		int tmpIns = i;

		bool end = false;

		while (this.pc <= this.instructionStream.GetEnd() && !end)
		{
			TtOpcode op;

			this.Preprocess(this.instructionStream, out op);

			switch (op)
			{
				case TtOpcode.FDEF:
					// A nested FDEF, or an IDEF caught in the default case, throws
					// InstructionException, which ends this Execute without storing the function.
					throw new InstructionException();
					
				case TtOpcode.ENDF:
					// Stored under f in this interpreter's table; if no ENDF is found, the loop
					// stops at the stream end and nothing is stored.
					this.GetFunctionTable().Add(f, new ByteSlice(
					                                      	this.instructionStream.GetData(), i, tmpIns));
					
					end = true;
					break;
					
				default:
					if (op == TtOpcode.IDEF)
					{
						throw new InstructionException();
					}

					break;
			}

			tmpIns = this.pc;
		}
	}
	
	/// <summary>
	/// Reads one opcode and moves pc past it and any inline push operands, leaving pc on the next
	/// opcode; If, Else and Fdef use it to skip code. PUSHB_k skips k+1 bytes and PUSHW_k skips
	/// 2(k+1), so PUSHW_2 skips 6, while NPUSHB and NPUSHW read a count byte n and then skip n or
	/// 2n bytes. Every other opcode consumes only its own byte.
	/// </summary>
	private void Preprocess(ByteSlice instructionStream, out TtOpcode opCode)
	{
		TtOpcode op = (TtOpcode)instructionStream[this.pc++];
		switch (op)
		{
			case TtOpcode.NPUSHB:
				byte count = instructionStream[this.pc++];
				this.pc += count;
				break;
					
			case TtOpcode.NPUSHW:
				byte words = instructionStream[this.pc++];
				this.pc += (words * 2);
				break;
					
			case TtOpcode.PUSHB_0:
				this.pc += 1;
				break;
					
			case TtOpcode.PUSHB_1:
				this.pc += 2;
				break;
					
			case TtOpcode.PUSHB_2:
				this.pc += 3;
				break;
					
			case TtOpcode.PUSHB_3:
				this.pc += 4;
				break;
					
			case TtOpcode.PUSHB_4:
				this.pc += 5;
				break;
					
			case TtOpcode.PUSHB_5:
				this.pc += 6;
				break;
					
			case TtOpcode.PUSHB_6:
				this.pc += 7;
				break;
					
			case TtOpcode.PUSHB_7:
				this.pc += 8;
				break;
					
			case TtOpcode.PUSHW_0:
				this.pc += 2;
				break;
					
			case TtOpcode.PUSHW_1:
				this.pc += 4;
				break;
					
			case TtOpcode.PUSHW_2:
				this.pc += 6;
				break;
					
			case TtOpcode.PUSHW_3:
				this.pc += 8;
				break;
					
			case TtOpcode.PUSHW_4:
				this.pc += 10;
				break;
					
			case TtOpcode.PUSHW_5:
				this.pc += 12;
				break;
					
			case TtOpcode.PUSHW_6:
				this.pc += 14;
				break;
					
			case TtOpcode.PUSHW_7:
				this.pc += 16;
				break;
		}

		opCode = op;


	}
	
	private void Endf()
	{
	}

	
	private void Npushb()
	{
		// The count byte follows the opcode, and each data byte is pushed as an unsigned value
		// from 0 to 255; the loop also stops at the stream end, so a truncated stream pushes fewer
		// values.
		byte c = this.instructionStream[this.pc++];
		
		while (c > 0 && this.pc <= this.instructionStream.GetEnd())
		{
			this.state.resultBuffer.Push(this.instructionStream[this.pc++]);
			c--;
		}
	}
	
	private void Npushw()
	{
		byte count = this.instructionStream[this.pc++];
		
		// Each word is two bytes, high byte first: 0x01, 0x40 gives 320. Because it is built from
		// unsigned bytes, the value lies in 0 to 65535. The bound GetEnd() - 2 keeps both reads
		// within the stream.
		while (count > 0 && this.pc <= this.instructionStream.GetEnd() - 2)
		{
			int i = this.instructionStream[this.pc++] << 8;
			i += this.instructionStream[this.pc++];
			
			this.state.resultBuffer.Push(i);
			
			count--;
		}
	}
	
	private void PushBytes(int count)
	{
		// The argument is the opcode's offset in the PUSHB block, and the instruction carries one
		// more byte than that, so PUSHB_0 pushes one byte and PUSHB_7 pushes eight.
		count = count + 1;
		while (count > 0 && this.pc <= this.instructionStream.GetEnd())
		{
			this.state.resultBuffer.Push(this.instructionStream[this.pc++]);
			count--;
		}
		
		return;
	}
	
	private void PushWords(int count)
	{
		// count becomes a byte count, (k + 1) * 2, and drops by 2 per word, so PUSHW_2 pushes
		// three words from six bytes; words are combined high byte first, as in Npushw.
		count = (count + 1) * 2;
		while (count > 0 && this.pc <= this.instructionStream.GetEnd())
		{
			int i = this.instructionStream[this.pc++] << 8;
			i += this.instructionStream[this.pc++];
			this.state.resultBuffer.Push(i);
			count -= 2;
		}
		
		return;
	}
	
	/// <summary>
	/// SCANTYPE
	/// </summary>
	private void Scantype()
	{
		this.state.startIndex = (int) this.state.resultBuffer.PopNumber();
	}
	
	private void Scanctrl()
	{
		// Only the low byte is used: 255 (e.g. from 0x1FF) sets closed, 0 clears it, and any other
		// value such as 0x80 leaves closed unchanged.
		int mode = (int) this.state.resultBuffer.PopNumber() & 0xff;
		
		if (mode == 255)
		{
			this.state.closed = true;
			return;
		}
			
		if (mode == 0)
		{
			this.state.closed = false;
			return;
		}
	}
	
	/// <summary>
	/// DIV[]
	/// Divide
	/// </summary>
	private void Div()
	{
		// a is the top (the divisor) and b the element below it; the quotient is scaled by 64 to
		// stay on the 26.6 scale, so 128 / 64 gives 128 (2.0 / 1.0 = 2.0). The division is in
		// double, so a zero divisor gives infinity or NaN rather than an exception.
		double a = this.state.resultBuffer.PopNumber();
		double b = this.state.resultBuffer.PopNumber();
		this.state.resultBuffer.Push((b / a * 64));
	}
	
	/// <summary>
	/// MUL[]
	/// </summary>
	private void Mul()
	{
		double a = this.state.resultBuffer.PopNumber();
		double b = this.state.resultBuffer.PopNumber();
		// The product is divided by 64 to keep the 26.6 scale: 128 (2.0) times 192 (3.0) gives 384
		// (6.0).
		this.state.resultBuffer.Push((b * a / 64.0));
	}
	
	/// <summary>
	/// NEG[]
	/// </summary>
	private void Neg()
	{
		double a = this.state.resultBuffer.PopNumber();
		this.state.resultBuffer.Push(-a);
	}
	
	/// <summary>
	/// SCVTCI[]
	/// </summary>
	private void Scvtci()
	{
		this.state.tolerance = this.state.resultBuffer.PopNumber();
	}
	
	/// <summary>
	/// RCVT[]
	/// </summary>
	private void Rcvt()
	{
		int idx = (int) this.state.resultBuffer.PopNumber();
		// mxv returns the CVT entry as an int, which is multiplied by 64 to push it on the 26.6
		// scale, the inverse of the division in Wcvtp.
		this.state.resultBuffer.Push(this.ttfData.ern().CvtTable.mxv(idx) * 64.0);
	}
	
	/// <summary>
	/// DUP[]
	/// Duplicate
	/// this function takes the top stack element and pushes a copy of it onto the stack.
	/// </summary>
	private void Dup()
	{
		double x = this.state.resultBuffer.PopNumber();
		this.state.resultBuffer.Push(x);
		this.state.resultBuffer.Push(x);
	}

	/// <summary>
	/// ODD[]
	/// returns false on even number
	/// </summary>
	private void Odd()
	{
		double f26d6 = this.state.resultBuffer.PopNumber();
		
		// test parity not the value itself!!!
		int tglyph = this.RoundToGrid((f26d6 / 64), 0);
		
		// The value is brought from 26.6 to units and rounded by RoundToGrid with a zero offset,
		// so 192 becomes 3 and 1 is pushed. In C#, -3 % 2 is -1, which is nonzero, so negative odd
		// values also count as odd.
		if ((tglyph % 2) == 0)
		{
			this.state.resultBuffer.Push(0);
		}
		else
		{
			this.state.resultBuffer.Push(1);
		}
	}
	
	private void Even()
	{
		double f26d6 = this.state.resultBuffer.PopNumber();
		
		// test parity not the value itself!!!
		int tglyph = this.RoundToGrid((f26d6 / 64), 0);
		
		// Mirror of Odd: 128 rounds to 2 and pushes 1; 160 (2.5 units) also rounds to 2 under
		// Math.Round's default to-even rule and pushes 1.
		if ((tglyph % 2) == 0)
		{
			this.state.resultBuffer.Push(1);
		}
		else
		{
			this.state.resultBuffer.Push(0);
		}
	}
	
	/// <summary>
	/// POP[]
	/// </summary>
	private void Pop()
	{
		this.state.resultBuffer.PopNumber();
	}
	
	/// <summary>
	/// WCVTF[]
	/// </summary>
	private void Wcvtf()
	{
		double value = this.state.resultBuffer.PopNumber();
		int cvtMappingEntry = (int) this.state.resultBuffer.PopNumber();
		// Unlike Wcvtp, the value is not divided by 64; it is only truncated to short.
		this.ttfData.ern().CvtTable.mxw(cvtMappingEntry, (short) value);
	}
	
	/// <summary>
	/// put x into it's round state
	/// </summary>
	/// <param name="RoundState"></param>
	private void Round(int RoundState)
	{
		double x = this.state.resultBuffer.PopNumber();
		// ROUND1 to ROUND4 pass 1 to 4, which select matrix[0] to matrix[3] as the offset added
		// before rounding; RoundToGrid uses the offset only when fillMode is GridFit, and the
		// result is pushed as an int.
		int result = this.RoundToGrid(x, this.state.matrix[RoundState - 1]);
		
		this.state.resultBuffer.Push(result);
	}
	
	/// <summary>
	/// SWAP[]
	/// </summary>
	private void Swap()
	{
		double a = this.state.resultBuffer.PopNumber();
		double b = this.state.resultBuffer.PopNumber();
		
		// a is the former top; pushing it first leaves b on top.
		this.state.resultBuffer.Push(a);
		this.state.resultBuffer.Push(b);
	}
	
	private void Svtca(int x)
	{
		// Case 0 points origin, offset and fps along y and installs YAxisVector helpers both for
		// measuring (startPoint) and for moving (endPoint); case 1 does the same along x with
		// Accumulator. Any other argument changes nothing.
		switch (x)
		{
			case 0:
				this.state.origin.frd(0, 1);
				this.state.offset.frd(0, 1);
				this.state.fps.frd(0, 1);
				this.state.startPoint = new YAxisVector();
				this.state.endPoint = new YAxisVector();
				break;
			
			case 1:
				this.state.origin.frd(1, 0);
				this.state.offset.frd(1, 0);
				this.state.fps.frd(1, 0);
				this.state.startPoint = new Accumulator();
				this.state.endPoint = new Accumulator();
				break;
		}
	}
	
	private void Spvtl(int parallel)
	{
		// The second point is popped first; the vector runs from cursor point p2 to anchor point
		// p1 in the current (eds) coordinates.
		int p2 = (int) this.state.resultBuffer.PopNumber();
		
		int p1 = (int) this.state.resultBuffer.PopNumber();
		
		double dX = this.state.anchor.eds().XCoords[p1] - this.state.cursor.eds().XCoords[p2];
		double dY = this.state.anchor.eds().YCoords[p1] - this.state.cursor.eds().YCoords[p2];
		
		switch (parallel)
		{
			case 0:
				this.state.offset.frd(dX, dY);
				this.state.fps.frd(dX, dY);
				
				// Only startPoint, the measuring helper, is rebuilt from offset; endPoint is left
				// as it was.
				this.state.startPoint = new DistanceWeighting(this.state.offset);
				break;
			
			case 1:
				// Rotates the vector by 90 degrees, (dX, dY) becoming (-dY, dX), so (3, 4) gives
				// (-4, 3).
				double perpX = -dY;
				dY = dX;
				dX = perpX;
				
				this.state.offset.frd(dX, dY);
				this.state.fps.frd(dX, dY);
					
				this.state.startPoint = new DistanceWeighting(this.state.offset);
				break;
		}
	}
	
	private void Roll()
	{
		// roll1 is the top element; pushing roll2, roll1, roll3 brings the third element to the
		// top, so a b c with c on top becomes b c a.
		double roll1 = this.state.resultBuffer.PopNumber();
		double roll2 = this.state.resultBuffer.PopNumber();
		double roll3 = this.state.resultBuffer.PopNumber();
		
		this.state.resultBuffer.Push(roll2);
		this.state.resultBuffer.Push(roll1);
		this.state.resultBuffer.Push(roll3);
	}
	
	private void Alignrp()
	{
		// state.step is the loop count: one point index is popped per pass, and step is reset to 1
		// afterwards, so the next looping instruction handles a single point unless step is set
		// again. A step of zero or less pops nothing.
		while (this.state.step > 0)
		{
			int idx = (int) this.state.resultBuffer.PopNumber();
			
			// d is the projected distance from reference point ordinal (in contour) to point idx
			// (in cursor); moving by -d puts the point at distance 0 along the measuring
			// direction.
			double d = this.state.startPoint.Combine(this.state.cursor.eds().XCoords[idx] - this.state.contour.eds().XCoords[this.state.ordinal], this.state.cursor.eds().YCoords[idx] -
			                               	this.state.contour.eds().YCoords[this.state.ordinal]);
			
			this.state.endPoint.AddAt(this.state.cursor.eds(), idx, 0 - d);
			
			this.state.step--;
		}

		this.state.step = 1;
	}
	
	private void SRP0()
	{
		// ordinal is the reference point that ALIGNRP, MDRP, MIRP and MSIRP measure from; MDAP and
		// MIAP also set it.
		this.state.ordinal = (int) this.state.resultBuffer.PopNumber();
	}

	private void SRP1()
	{
		// kind is the first reference of IP and is overwritten by MDAP, MIAP, MDRP, MIRP and
		// MSIRP.
		this.state.kind = (int) this.state.resultBuffer.PopNumber();
	}

	private void SRP2()
	{
		// flags is the second reference of IP, and MDRP, MIRP and MSIRP set it to the point they
		// move.
		this.state.flags = (int) this.state.resultBuffer.PopNumber();
	}

	private void Scfs() // just move it along...
	{
		// The target is popped first, in 26.6, and the point second; the point is moved by
		// target/64 minus the projection of its edr coordinates, so a target of 320 with a
		// projected edr position of 3 moves it by 2.
		double d26d6 = this.state.resultBuffer.PopNumber();
		int p = (int) this.state.resultBuffer.PopNumber();
		
		double currentPixelDist = this.state.startPoint.Combine(this.state.anchor.edr().XCoords[p], this.state.anchor.edr().YCoords[p]);
		this.state.endPoint.AddAt(this.state.anchor.eds(), p, ((d26d6 / 64.0) - currentPixelDist));
	}
	
	private void Ip()
	{
		// Interpolates step points, popping one index for each and resetting step to 1 at the end,
		// as Alignrp does; edr positions give the ratio and eds positions give the result.
		while (this.state.step > 0)
		{
			int zp2idx = (int) this.state.resultBuffer.PopNumber(); //  index into zp2
			double zp2OpPoint = this.state.startPoint.Combine(this.state.anchor.edr().XCoords[zp2idx], this.state.anchor.edr().YCoords[zp2idx]); // original point along axis
			
			double rp1OpPoint = this.state.startPoint.Combine(this.state.contour.edr().XCoords[this.state.kind], this.state.contour.edr().YCoords[this.state.kind]); // original point along axis
			double rp2OpPoint = this.state.startPoint.Combine(this.state.cursor.edr().XCoords[this.state.flags], this.state.cursor.edr().YCoords[this.state.flags]); // original point along axis
			
			double zp2FpPoint = this.state.startPoint.Combine(this.state.anchor.eds().XCoords[zp2idx], this.state.anchor.eds().YCoords[zp2idx]);
			double rp1FpPoint = this.state.startPoint.Combine(this.state.contour.eds().XCoords[this.state.kind], this.state.contour.eds().YCoords[this.state.kind]);
			double rp2FpPoint = this.state.startPoint.Combine(this.state.cursor.eds().XCoords[this.state.flags], this.state.cursor.eds().YCoords[this.state.flags]);
			
			// When both references have the same edr projection there is no span to scale by, so
			// the point is popped but left in place.
			if (rp1OpPoint != rp2OpPoint)
			{
				double z = rp2OpPoint - rp1OpPoint;
				
				double dFP = rp2FpPoint - rp1FpPoint;
				
				double ZP1WEIGHT = (zp2OpPoint - rp1OpPoint) / z;
				
				// Example: references at 0 and 10 in edr are now at 0 and 12; a point at 5 in edr
				// gets weight 0.5 and target 6, and moves by 6 minus its current projection.
				double u = rp1FpPoint + ((dFP) * ZP1WEIGHT);

				this.state.endPoint.AddAt(this.state.anchor.eds(), zp2idx, u - zp2FpPoint);
			}
			
			this.state.step--;
		}
		
		this.state.step = 1;
	}
	
	private void Iup(int axis)
	{
		// Works directly on the anchor's coordinate arrays, writing eds values (gpoints) and
		// reading edr values (hgpoints) as the originals; no stack operand is used.
		OutlineData gpoints = this.state.anchor.eds();
		
		OutlineData hgpoints = this.state.anchor.edr();
		int currentContour;
		int currentStartPoint;
		int currentEndPoint;
		int firstPoint;
		int ep;
		int i;
		int firstTouchedPoint;
		int point1;
		
		// a point is touched when X/Y is set with MOVE/MDRP
		bool[] touched;
		
		// axis 1 works on X and uses IsVisited as the touched flags; the other axis works on Y and
		// uses IsImplied.
		if (axis == 1)
		{
			touched = gpoints.IsVisited;
		}
		else
		{
			touched = gpoints.IsImplied;
		}

		currentStartPoint = 0;
		
		for (currentContour = 0; currentContour < this.state.anchor.eds().PointCount; currentContour++)
		{
			currentEndPoint = gpoints.ContourEnds[currentContour];
			firstTouchedPoint = -1;
			point1 = -1;
			
			int fromPoint = currentStartPoint;
			
			firstPoint = -1;
			ep = -1;
			
			bool loop = true;
			while (loop)
			{
				// MoveNext finds the next touched point at or after fromPoint within the contour;
				// the points strictly between each pair of consecutive touched points are
				// interpolated, e.g. touched points 1 and 4 interpolate 2 and 3.
				loop = MoveNext(fromPoint, currentEndPoint, touched, out point1);
				
				if (loop == true)
				{
					if (firstPoint == -1)
					{
						firstPoint = point1;
					}
					
					ep = point1;

					if (firstTouchedPoint != -1)
					{
						if ((point1 - firstTouchedPoint - 1) > 0)
						{
							// Interpolate between firstTouchedPoint and currentPoint
							IpInterpolate(axis, hgpoints, gpoints, firstTouchedPoint, point1, firstTouchedPoint + 1, point1 - 1);
						}
					}
					
					firstTouchedPoint = point1;
					fromPoint = firstTouchedPoint + 1;
				}
			}
			
			// After the scan, firstPoint and ep are the first and last touched points; a contour
			// with none is left as it is.
			if ((firstPoint != -1) && (ep != -1))
			{
				if (firstPoint != ep)
				{
					// Interpolate between ep and firstPoint first part
					if (currentStartPoint != firstPoint)
					{
						// Points before the first touched point and after the last are handled
						// against the pair (firstPoint, ep), wrapping around the contour: for
						// points 0 to 5 touched at 1 and 4, points 0 and 5 are placed against 1
						// and 4.
						IpInterpolate(axis, hgpoints, gpoints, firstPoint, ep, currentStartPoint, firstPoint - 1);
					}
					
					// Interpolate between ep and firstPoint second part
					if (currentEndPoint != ep)
					{
						IpInterpolate(axis, hgpoints, gpoints, firstPoint, ep, ep + 1, currentEndPoint);
					}
				}
				else
				{
					// With exactly one touched point, every other point in the contour is shifted
					// by that point's displacement (eds minus edr) on the chosen axis.
					double delta;
					
					switch (axis)
					{
						case 1:
							delta = hgpoints.XCoords[firstTouchedPoint];
							break;
							
						default:
							delta = hgpoints.YCoords[firstTouchedPoint];
							break;
					}

					double fpdelta;
					
					switch (axis)
					{
						case 1:
							fpdelta = gpoints.XCoords[firstTouchedPoint];
							break;
							
						default:
							fpdelta = gpoints.YCoords[firstTouchedPoint];
							break;
					}

					delta = fpdelta - delta;
					
					for (i = currentStartPoint; i <= currentEndPoint; i++)
					{
						if (i != firstTouchedPoint)
						{
							switch (axis)
							{
								case 0:
									gpoints.YCoords[i] += delta;
									break;
								
								case 1:
									gpoints.XCoords[i] += delta;
									break;
							}
						}
					}
				}
			}
			
			// Contours are consecutive: the next one begins right after this one's end index in
			// ContourEnds.
			currentStartPoint = currentEndPoint + 1;
		}
	}
	
	private void Md(int rpOc)
	{
		// p2 is on top and p1 below it; the result is the projected distance from contour point p2
		// to cursor point p1, scaled to 26.6. rpOc 0 measures eds coordinates and rpOc 1 measures
		// edr.
		int p2 = (int) this.state.resultBuffer.PopNumber();
		int p1 = (int) this.state.resultBuffer.PopNumber();

		double d;
		
		if (rpOc == 0)
		{
			d = this.state.startPoint.Combine(this.state.cursor.eds().XCoords[p1] - this.state.contour.eds().XCoords[p2], this.state.cursor.eds().YCoords[p1] - this.state.contour.eds().YCoords[p2]);
		}
		else
		{
			d = this.state.startPoint.Combine(this.state.cursor.edr().XCoords[p1] - this.state.contour.edr().XCoords[p2], this.state.cursor.edr().YCoords[p1] - this.state.contour.edr().YCoords[p2]); // orig points...
		}
		
		this.state.resultBuffer.Push(d * 64);
	}
	
	private void Mdap(int rd)
	{
		int p = (int) this.state.resultBuffer.PopNumber();
		double d = 0;
		
		// Without rounding, d stays 0 and AddAt is still called with it; with rounding, the point
		// moves by the gap to its rounded projection, e.g. 2.3 with matrix[0] of 0 moves by -0.3.
		if (rd == 1)
		{
			d = this.state.startPoint.Combine(this.state.contour.eds().XCoords[p], this.state.contour.eds().YCoords[p]);
			d = (this.RoundToGrid(d, this.state.matrix[0]) - d);
		}
		
		this.state.endPoint.AddAt(this.state.contour.eds(), p, d);
		
		// ordinal and kind both become p, so later MDRP and MIRP measure from it and IP uses it as
		// its first reference.
		this.state.ordinal = p;
		this.state.kind = p;
	}
	
	private void Miap(int round)
	{
		int cvtidx = (int) this.state.resultBuffer.PopNumber();
		int p = (int) this.state.resultBuffer.PopNumber();
		
		// The CVT value is used directly as the target position, an int from mxv with no 64
		// scaling, and rounding uses matrix[0]; the point is moved so that its projection equals
		// that value.
		int distance = this.ttfData.ern().CvtTable.mxv(cvtidx);
		double current = this.state.startPoint.Combine(this.state.contour.eds().XCoords[p], this.state.contour.eds().YCoords[p]);
		
		if (round == 1)
		{
			distance = this.RoundToGrid(distance, this.state.matrix[0]);
		}
		
		this.state.endPoint.AddAt(this.state.contour.eds(), p, distance - current);
		
		this.state.ordinal = p;
		this.state.kind = p;
	}
	
	private void Mirp(int mInfo)
	{
		int cvtidx = (int) this.state.resultBuffer.PopNumber();
		int p = (int) this.state.resultBuffer.PopNumber();
		
		// mInfo bits: 0x10 makes p the new ordinal, 0x08 enforces the minimum distance
		// repeatCount, 0x04 rounds with RoundToGrid instead of truncating, and the low two bits
		// pick matrix[0] to matrix[3] as the rounding offset. Example: MIRP_29 (0x1D) sets
		// ordinal, keeps the minimum and rounds with matrix[1].
		double f = this.ttfData.ern().CvtTable.mxv(cvtidx);
		
		// a distance close to the cut-in value is replaced by it
		if (this.DoubleEq(f))
		{
			if (f >= 0)
			{
				f = this.state.startAngle;
			}
			else
			{
				f = -this.state.startAngle;
			}
		}
		
		double ndistRp = this.state.startPoint.Combine(this.state.cursor.eds().XCoords[p] - this.state.contour.eds().XCoords[this.state.ordinal], this.state.cursor.eds().YCoords[p] - this.state.contour.eds().YCoords[this.state.ordinal]);
		double odistRp = this.state.startPoint.Combine(this.state.cursor.edr().XCoords[p] - this.state.contour.edr().XCoords[this.state.ordinal], this.state.cursor.edr().YCoords[p] - this.state.contour.edr().YCoords[this.state.ordinal]);
		
		// When isRelative is set, the CVT distance takes the sign of the edr distance from ordinal
		// to p; an edr distance of 0 never flips it.
		if (this.state.isRelative)
		{
			if (odistRp != 0 && (odistRp < 0 && (f > 0) || (odistRp > 0 && f < 0)))
			{
				f = -f;
			}
		}
		
		if ((mInfo & 0x04) != 0)
		{
			f = this.RoundToGrid(f, this.state.matrix[(mInfo & 0x03)]);
		}
		else
		{
			f = RoundNone(f, this.state.matrix[(mInfo & 0x03)]);
		}

		// keep the minimum distance
		if ((mInfo & 0x08) > 0)
		{
			// The sign of the edr distance sets the direction of the minimum: a rounded f of 0
			// with a negative edr distance and repeatCount 1 becomes -1.
			if (odistRp >= 0)
			{
				if (f < this.state.repeatCount)
				{
					f = this.state.repeatCount;
				}
			}
			else
			{
				if (f > -this.state.repeatCount)
				{
					f = -this.state.repeatCount;
				}
			}
		}
		
		// Moves p by the wanted distance minus the current eds distance, so afterwards their
		// projected distance is f.
		this.state.endPoint.AddAt(this.state.cursor.eds(), p, (f - ndistRp));
		
		// kind takes the old ordinal before ordinal may change, and flags becomes p in every case.
		this.state.kind = this.state.ordinal;
		
		if ((mInfo & 0x10) != 0)
		{
			this.state.ordinal = p;
		}
		
		this.state.flags = p;
	}
	
	private void Mdrp(int mInf)
	{
		// Uses the same flag bits as Mirp, but the distance comes from the edr positions of p and
		// ordinal instead of the CVT, and the cut-in then replaces a distance near startAngle with
		// startAngle carrying the distance's sign.
		int p = (int) this.state.resultBuffer.PopNumber();
		
		// The original distance
		double distRp = this.state.startPoint.Combine(this.state.cursor.edr().XCoords[p] - this.state.contour.edr().XCoords[this.state.ordinal], this.state.cursor.edr().YCoords[p] - this.state.contour.edr().YCoords[this.state.ordinal]);
		
		this.ApplyCutIn(ref distRp);
		
		double d;
		
		// Rounding is on, then round as is...
		if ((mInf & 0x04) != 0)
		{
			d = this.RoundToGrid(distRp, this.state.matrix[(mInf & 0x03)]);
		}
		else
		{
			d = RoundNone(distRp, this.state.matrix[(mInf & 0x03)]);
		}

		// keep the minimum distance
		if ((mInf & 0x08) > 0)
		{
			if (distRp >= 0)
			{
				if (d < this.state.repeatCount)
				{
					d = this.state.repeatCount;
				}
			}
			else
			{
				if (d > -this.state.repeatCount)
				{
					d = -this.state.repeatCount;
				}
			}
		}
		
		// Calc again
		double distRpTmp = this.state.startPoint.Combine(this.state.cursor.eds().XCoords[p] - this.state.contour.eds().XCoords[this.state.ordinal], this.state.cursor.eds().YCoords[p] - this.state.contour.eds().YCoords[this.state.ordinal]);
		
		// The current eds distance is measured only now, after rounding, so the move lands p
		// exactly d away from ordinal.
		this.state.endPoint.AddAt(this.state.cursor.eds(), p, (d - distRpTmp));
		
		this.state.kind = this.state.ordinal;
		this.state.flags = p;
		
		if ((mInf & 0x10) != 0)
		{
			this.state.ordinal = p;
		}
	}
	
	private void Msirp(int rpopc)
	{
		// The distance is popped first, in 26.6, and the point second; p is moved so that its eds
		// distance from ordinal becomes tps/64, e.g. 128 gives 2. Bit 0x01 of the opcode also
		// makes p the new ordinal.
		int tps = (int) this.state.resultBuffer.PopNumber();
		int p = (int) this.state.resultBuffer.PopNumber();
		
		double distRp = this.state.startPoint.Combine(this.state.cursor.eds().XCoords[p] - this.state.contour.eds().XCoords[this.state.ordinal], this.state.cursor.eds().YCoords[p] - this.state.contour.eds().YCoords[this.state.ordinal]);
		
		this.state.endPoint.AddAt(this.state.cursor.eds(), p, ((tps / 64.0) - distRp));
		
		this.state.kind = this.state.ordinal;
		this.state.flags = p;
		
		if ((rpopc & 0x01) != 0)
		{
			this.state.ordinal = p;
		}
	}
	
	/// <summary>
	/// Copy indexed element
	/// </summary>
	private void Cindex()
	{
		int index = (int) this.state.resultBuffer.PopNumber();
		// An index of 1 is passed as PeekDouble(0); because the index itself is popped first,
		// counting starts from the element that lay beneath it.
		this.state.resultBuffer.Push(this.state.resultBuffer.PeekDouble((index - 1)));
	}
	
	/// <summary>
	/// Round to grid
	/// </summary>
	private void Rtg()
	{
		// Only switches fillMode; RoundToGrid adds its offset only in GridFit mode and otherwise
		// rounds the bare value.
		this.state.fillMode = GridOrFrac.GridFit;
	}
	
	private void Add()
	{
		double i = this.state.resultBuffer.PopNumber();
		double x = this.state.resultBuffer.PopNumber();
		this.state.resultBuffer.Push(x + i);
	}
	
	private void Sub()
	{
		// The top is subtracted from the element below it: 5 then 3 gives 2.
		double i = this.state.resultBuffer.PopNumber();
		double x = this.state.resultBuffer.PopNumber();
		this.state.resultBuffer.Push(x - i);
	}
	
	private void Abs()
	{
		double x = this.state.resultBuffer.PopNumber();
		this.state.resultBuffer.Push(System.Math.Abs(x));
	}
	
	/// <summary>
	/// SPVFS[]
	/// Sets the projection_vector from the stack
	/// </summary>
	private void SPVFS()
	{
		// y is on top, so x must be pushed first; offset and fps receive the same pair, and
		// startPoint and endPoint are not rebuilt here.
		double y = this.state.resultBuffer.PopNumber();
		double x = this.state.resultBuffer.PopNumber();
		
		this.state.offset.frd(x, y);
		this.state.fps.frd(x, y);
	}
	
	/// <summary>
	/// GPV[]
	/// Get Projection Vector
	/// </summary>
	private void GPV()
	{
		// frb() is pushed first, so frc() ends on top.
		this.state.resultBuffer.Push(this.state.offset.frb());
		this.state.resultBuffer.Push(this.state.offset.frc());
	}
	
	/// <summary>
	/// SFVTPV[]
	/// Set Freedom Vector To Projection Vector
	/// </summary>
	private void SFVTPV()
	{
		// the freedom vector is set parallel to the projection vector.
		
		this.state.origin.frd(this.state.offset.frb(), this.state.offset.frc());
		
		// Picks the moving helper from the copied components: both nonzero gives DistanceWeighting
		// along origin, only frc nonzero gives YAxisVector, and any other case, including both
		// zero, gives Accumulator.
		if (this.state.origin.frb() != 0 && this.state.origin.frc() != 0)
		{
			this.state.endPoint = new DistanceWeighting(this.state.origin);
		}
		else
		{
			if (this.state.origin.frc() != 0)
			{
				this.state.endPoint = new YAxisVector();
			}
			else
			{
				this.state.endPoint = new Accumulator();
			}
		}
	}
	
	/// <summary>
	/// Iup Interpolate untouched points in glyph zone with touched ones, type determined by direction (x/y)...
	/// </summary>
	/// <param name="axis"></param>
	private static void IpInterpolate(int axis, OutlineData originalPoints, OutlineData fixedPoints, int point1, int point2, int startTouchedPoint, int endTouchedPoint)
	{

		// Reads the positions of the two references on one axis from both sets, then places each
		// point from startTouchedPoint to endTouchedPoint.
		double originalPoint1 = (axis == 1 ? originalPoints.XCoords[point1] : originalPoints.YCoords[point1]);
		double originalPoint2 = (axis == 1 ? originalPoints.XCoords[point2] : originalPoints.YCoords[point2]);

		double fixedPoint1 = (axis == 1 ? fixedPoints.XCoords[point1] : fixedPoints.YCoords[point1]);
		double fixedPoint2 = (axis == 1 ? fixedPoints.XCoords[point2] : fixedPoints.YCoords[point2]);
		
		for (int i = startTouchedPoint; i <= endTouchedPoint; i++)
		{
			double oPoint = (axis == 1 ? originalPoints.XCoords[i] : originalPoints.YCoords[i]);
			double fPoint = 0;
			
			// A point strictly between the references in originalPoints is interpolated:
			// references at 10 and 20 moved to 12 and 24 put 15 at 18. Any other point is shifted
			// by the displacement of the nearer reference, so 25, nearer to 20, becomes 29. Ties
			// go to point2, and equal references always take the shift branch, so there is no
			// division by zero.
			if ((((originalPoint2 > originalPoint1) && (oPoint > originalPoint1)) && (oPoint < originalPoint2)) || (((originalPoint2 < originalPoint1) && (oPoint > originalPoint2)) && (oPoint < originalPoint1)))
			{
				double z = originalPoint2 - originalPoint1;
				double zp1Weight =  (oPoint - originalPoint1) / z;
				
				fPoint = fixedPoint1 + ((fixedPoint2 - fixedPoint1) * zp1Weight);
			}
			else
			{
				double d1 = System.Math.Abs(oPoint - originalPoint1);
				double d2 = System.Math.Abs(originalPoint2 - oPoint);
				
				double x1 = d1 < d2 ? fixedPoint1 - originalPoint1 : fixedPoint2 - originalPoint2;
				fPoint = oPoint + x1;
			}

			switch (axis)
			{
				case 0:
					fixedPoints.YCoords[i] = fPoint;
					break;
					
				case 1:
					fixedPoints.XCoords[i] = fPoint;
					break;
			}
		}
	}

	/// <summary>
	/// Helper
	/// </summary>
	private static bool MoveNext(int startPoint, int endPoint, bool[] touched, out int currentPoint)
	{
		int i;

		// Scans start to end inclusive; an empty range, with start past end, returns false and -1.
		for (i = startPoint; i <= endPoint; i++)
		{
			if (touched[i])
			{
				currentPoint = i;
				return true;
			}
		}

		currentPoint = -1;
		return false; // we done..
	}

	private void ApplyCutIn(ref double distRp)
	{
		// We do is as 1 pixel cutin.
		if (this.DoubleEq(distRp))
		{
			// The same replacement Mirp makes: a distance within endAngle of startAngle becomes
			// startAngle with the distance's sign, and other values are unchanged.
			if (distRp >= 0)
			{
				distRp = this.state.startAngle;
			}
			else
			{
				distRp = -this.state.startAngle;
			}
		}
	}
	
	/// <summary>
	/// Tells whether the value lies within the tolerance of the cut-in value.
	/// </summary>
	/// <param name="b"></param>
	/// <returns></returns>
	private bool DoubleEq(double b)
	{
		double f = b;
		// The comparison is strict: with startAngle 1 and endAngle 0.5, 1.4 qualifies but 1.5 does
		// not.
		return System.Math.Abs(f - this.state.startAngle) < this.state.endAngle;
	}

	private int RoundToGrid(double distRp, double rndRpArY)
	{
		if (this.state.fillMode == GridOrFrac.GridFit)
		{
			// The offset is added first and Math.Round rounds halves to even, so 2.3 with offset
			// 0.5 gives 3, 2.5 with offset 0 gives 2, and 3.5 gives 4.
			return (int) System.Math.Round(distRp + rndRpArY);
		}
		
		return (int) System.Math.Round(distRp);
	}

	/// <summary>
	/// Truncates the distance without rounding.
	/// </summary>
	/// <param name="distRp"></param>
	/// <param name="rndRpArY"></param>
	/// <returns></returns>
	private static double RoundNone(double distRp, double rndRpArY)
	{
		// The int cast truncates toward zero, so 2.7 gives 2 and -2.7 gives -2; the offset
		// argument is not used.
		double x = (int)distRp;
		return x;
	}
}
