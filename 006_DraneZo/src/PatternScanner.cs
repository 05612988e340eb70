/*
 * Splits characters from Source into tokens using a small automaton. NextToken reads one
 * character, tries the fixed whitespace patterns first, then runs a state machine that keeps the
 * longest match. Kinds 1 to 5 are skipped and scanning restarts, so only kinds 0, 6 and 7 reach
 * the caller. Source supplies characters and positions, and matchedKind and matchedPos carry the
 * result from the matching methods to BuildToken.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Token Manager.
/// </summary>
internal sealed class PatternScanner : StringTable9{
	/// <summary>
	/// Literal token images.
	/// </summary>
	public string[] tokenNames = {
		string.Empty,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
	};

	public string[] literalValues = {
		StringDecoder2.GetString(1580883940),
	};

	/// <summary>
	/// Token kinds that produce a token.
	/// </summary>
	private readonly long[] toToken = {
		0xc1L,
	};
	/// <summary>
	/// Used only for characters 128 and above: entries 2 and 3 accept a low byte from 128 to 255,
	/// entries 0 and 1 accept nothing.
	/// </summary>
	private readonly ulong[] bitVec = {
		0x0L,
		0x0L,
		0xffffffffffffffffL,
		0xffffffffffffffffL,
	};
	protected ByteReader4 Source;
	public TextWriter ErrorWriter = new StreamWriter(Console.OpenStandardError());
	private StringBuilder imageBuffer;
	private int imageLength;
	protected char CurrentChar;
	private int lexState;
	private int newStateCount;
	/// <summary>
	/// Generation counter: a state is added for the current character only if its rounds entry
	/// differs from this value.
	/// </summary>
	private long round;
	private int matchedPos;
	private int matchedKind;
	private readonly long[] rounds = new long[4];
	/// <summary>
	/// Two halves of four slots: the states being read sit in one half while the next states are
	/// written to the other.
	/// </summary>
	private readonly int[] stateSet = new int[8];
	private readonly int[] emptyLine = new int[1];
	private readonly int[] emptyColumn = new int[1];
	/// <summary>
	/// Position of the last empty kind-7 match, checked by CheckEmptyMatch.
	/// </summary>
	private readonly bool[] emptySeen = new bool[1];

	/// <summary>
	/// Constructor.
	/// </summary>
	public PatternScanner(ByteReader4 stream)
	{
		Source=stream;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	public PatternScanner(ByteReader4 stream,int lexicalState):this(stream)
	{
		SetLookahead(lexicalState);
	}

	/// <summary>
	/// Sets the error output writer.
	/// </summary>
	public void SetErrorWriter(TextWriter writer)
	{
		ErrorWriter=writer;
	}
	private int StopStringLiteral(int pos,long active)
	{
		switch(pos)
		{
		case 0:
		{
			// Mask 0x3e holds kinds 1 to 5; if any is still possible at position 0, matching goes
			// on from state 3.
			if((active & 0x3eL)!=0L)
				return 3;
			return -1;
		}
		}
		return -1;
	}
	private int StartNfa(int pos,long active)
	{
		return MoveNfa(StopStringLiteral(pos,active),(pos + 1));
	}
	/// <summary>
	/// Records kind as matched at pos, then reads one more character to look for a longer match. At
	/// end of input it stops and keeps that kind.
	/// </summary>
	private int StartNfaWithStates(int pos,int kind,int state)
	{
		matchedKind=kind;
		matchedPos=pos;
		try
		{
			CurrentChar=Source.eflj();
		}
		catch(IOException)
		{
			return (pos + 1);
		}
		return MoveNfa(state,(pos + 1));
	}
	/// <summary>
	/// Space, tab and CR are kinds 1, 2 and 5; LF is kind 3, and LF followed by CR is kind 4. A
	/// longer match from state 3 replaces any of these.
	/// </summary>
	private int MoveStringLiteralDfa0()
	{
		switch(CurrentChar)
		{
			case '\u0009':
			{
				return StartNfaWithStates(0,2,3);
			}
			case '\u000A':
			{
				matchedKind=3;
				matchedPos=0;
				return MoveStringLiteralDfa1(0x10);
			}
			case '\u000D':
			{
				return StartNfaWithStates(0,5,3);
			}
			case ' ':
			{
				return StartNfaWithStates(0,1,3);
			}
			default:
			{
				return MoveNfa(4,0);
			}
		}
	}
	private int MoveStringLiteralDfa1(long active)
	{
		try
		{
			CurrentChar=Source.eflj();
		}
		catch(IOException)
		{
			StopStringLiteral(0,active);
			return 1;
		}
		// Bit 16 is kind 4, set only on the LF path.
		if(CurrentChar=='\u000D' && (active & 16L)!=0L)
			return StartNfaWithStates(1,4,3);
		return StartNfa(0,active);
	}
	private void CheckNAdd(int state)
	{
		if(rounds[state] != round)
		{
			stateSet[newStateCount++]=state;
			rounds[state]=round;
		}
	}
	private void CheckNAddTwoStates(int state1,int state2)
	{
		CheckNAdd(state1);
		CheckNAdd(state2);
	}
	private int MoveNfa(int startState,int curPos)
	{
		int startsAt=0;
		// Read half starts at slot 0 holding startState; new states go from slot 4.
		newStateCount=4;
		int index=1;
		stateSet[0]=startState;
		int kind=int.MaxValue;
		while(true)
		{
			if(++round == 0x7fffffff)
				ReInitRounds();
			if(CurrentChar < 64)
			{
				ulong bit=(1ul << CurrentChar);
				do
				{
					switch(stateSet[--index])
					{
						case 4:
							// This mask leaves out '$' and '%', which the next two branches
							// handle.
							if((0xffffffcfffffffffUL & bit)!=0UL)
							{
								// When several states accept the same character the lower kind
								// wins, so kind 6 beats kind 7.
								if(kind > 7)
									kind=7;
								CheckNAdd(3);
							}
							else if(CurrentChar == '$')
							{
								if(kind > 7)
									kind=7;
								CheckNAddTwoStates(2,3);
							}
							else if(CurrentChar == '%')
							{
								if(kind > 6)
									kind=6;
								CheckNAddTwoStates(0,1);
							}
							break;
						case 0:
							if(CurrentChar == '%')
							{
								if(kind > 6)
									kind=6;
								CheckNAddTwoStates(0,1);
							}
							break;
						case 1:
							// After '%', state 1 goes on for each character below 64 except '\n'
							// (bit 10), so the kind-6 match ends at a newline.
							if((0xfffffffffffffbffUL & bit)!=0UL)
							{
								if(kind > 6)
									kind=6;
								CheckNAdd(1);
							}
							break;
						case 2:
							if(CurrentChar == '$')
							{
								if(kind > 7)
									kind=7;
								CheckNAddTwoStates(2,3);
							}
							break;
						case 3:
							if((0xffffffcfffffffffUL & bit)!=0UL)
							{
								if(kind > 7)
									kind=7;
								CheckNAdd(3);
							}
							break;
					}
				} while(index != startsAt);
			}
			else if(CurrentChar < 128)
			{
				ulong bit=(1ul << (CurrentChar & (0x3f)));
				do
				{
					switch(stateSet[--index])
					{
						case 4:
							// This mask leaves out '\\' (bit 28, character 92), handled by the
							// branch that follows.
							if((0xffffffffefffffffUL & bit)!=0UL)
							{
								if(kind > 7)
									kind=7;
								CheckNAdd(3);
							}
							else if(CurrentChar == '\\')
							{
								if(kind > 7)
									kind=7;
								CheckNAddTwoStates(2,3);
							}
							break;
						case 1:
							if(kind > 6)
								kind=6;
							stateSet[newStateCount++]=1;
							break;
						case 2:
							if(CurrentChar == '\\')
							{
								if(kind > 7)
									kind=7;
								CheckNAddTwoStates(2,3);
							}
							break;
						case 3:
							if((0xffffffffefffffffUL & bit)!=0UL)
							{
								if(kind > 7)
									kind=7;
								CheckNAdd(3);
							}
							break;
					}
				} while(index != startsAt);
			}
			else
			{
				// Only the low byte of the character picks the bitVec entry; the upper byte is
				// ignored.
				int hiByte=((CurrentChar & (0xff)) >> 6);
				ulong bit=(1ul << (CurrentChar & (0x3f)));
				do
				{
					switch(stateSet[--index])
					{
						case 1:
							if((bitVec[hiByte] & bit)==0UL)
								break;
							if(kind > 6)
								kind=6;
							stateSet[newStateCount++]=1;
							break;
						case 3:
						case 4:
							if((bitVec[hiByte] & bit)!=0UL)
							{
								if(kind > 7)
									kind=7;
								CheckNAdd(3);
							}
							break;
					}
				} while(index != startsAt);
			}
			// matchedPos moves forward each time any state accepts, so the last accepting position
			// gives the longest match.
			if(kind != int.MaxValue)
			{
				matchedKind=kind;
				matchedPos=curPos;
				kind=int.MaxValue;
			}
			++curPos;
			// Swaps halves: the states just written become the states to read. If no state was
			// added, the new count equals the old start and matching ends.
			if((index=newStateCount) == (startsAt=(4 - (newStateCount=startsAt))))
				return curPos;
			try
			{
				CurrentChar=Source.eflj();
			}
			catch(IOException)
			{
				return curPos;
			}
		}
	}
	private void ReInitRounds()
	{
		// Puts round above every stored entry, so no state looks already added after the reset.
		round=0x80000001L;
		for(int i=4; i-- > 0;)
		{
			rounds[i]=(0x80000000L);
		}
	}

	/// <summary>
	/// Switches to the specified lexical state.
	/// </summary>
	public void SetLookahead(int lexicalState)
	{
		// Only lexical state 0 exists; any other value throws.
		if(lexicalState >= 1 || lexicalState < 0)
			throw new qfq(StringDecoder2.GetString(1579451891) + lexicalState.ToString() + StringDecoder2.GetString(1579451808),qfq.envw);
		lexState=lexicalState;
	}
	protected TreeNode8 BuildToken()
	{
		TreeNode8 token=TreeNode8.Create(matchedKind);
		// Offset carries the kind.
		token.Offset=matchedKind;
		if(matchedPos < 0)
		{
			if(imageBuffer == null)
				token.Text=string.Empty;
			else
				token.Text=imageBuffer.ToString();
			// Empty match: text comes from imageBuffer, which NextToken sets to null, so it is
			// empty here, and size fields come from eflp and eflo.
			token.Length=token.Height=Source.eflp();
			token.Width=token.Flags=Source.eflo();
		}
		else
		{
			string image;
			// Names are null for kinds 1 to 7, so their text is read from Source; kind 0 uses the
			// empty name.
			token.Text=(image=tokenNames[matchedKind])==null ? Source.eflr() : image;
			token.Length=Source.eflp();
			token.Width=Source.eflo();
			token.Height=Source.efln();
			token.Flags=Source.eflm();
		}
		return token;
	}

	/// <summary>
	/// Get next token.
	/// </summary>
	public TreeNode8 NextToken()
	{
		TreeNode8 matchedToken;
		int curPos=0;
		while(true)
		{
			try
			{
				CurrentChar=Source.eflh();
			}
			catch(IOException)
			{
				// End of input yields kind 0 with empty text.
				matchedKind=0;
				matchedToken=BuildToken();
				return matchedToken;
			}
			imageBuffer=null;
			imageLength=0;

			// Defaults are kind 7 with matchedPos -1: if no state accepts the first character, the
			// result is an empty kind-7 token.
			matchedKind=7;
			matchedPos=-1;
			curPos=0;
			curPos=MoveStringLiteralDfa0();

			if(matchedKind!=int.MaxValue)
			{
				// Characters read past the end of the match are counted, for example curPos 5 and
				// matchedPos 2 pass 2 to eflq.
				if(matchedPos + 1 < curPos)
					Source.eflq(curPos-matchedPos -1);
				// toToken is 0xc1, bits 0, 6 and 7, so kinds 0, 6 and 7 return a token and all
				// others loop again.
				if((toToken[matchedKind>> 6] & (1L << (matchedKind & (0x3f))))!=0L)
				{
					matchedToken=BuildToken();
					CheckEmptyMatch(matchedToken);
					return matchedToken;
				}
				continue;
			}

			int errorLine=Source.efln();
			int errorColumn=Source.eflm();
			string errorAfter=null;
			bool eofSeen=false;
			try
			{
				Source.eflj();
				Source.eflq(1);
			}
			catch(IOException)
			{
				eofSeen=true;
				errorAfter=curPos <= 1 ? string.Empty : Source.eflr();
				if(CurrentChar == '\n' || CurrentChar == '\r')
				{
					errorLine++;
					errorColumn=0;
				}
				else
				{
					errorColumn++;
				}
			}
			if(!eofSeen)
			{
				Source.eflq(1);
				errorAfter=curPos <= 1 ? string.Empty : Source.eflr();
			}
			throw new qfq(eofSeen,lexState,errorLine,errorColumn,errorAfter,CurrentChar,qfq.envu);
		}
	}
	private void CheckEmptyMatch(TreeNode8 token){
		if(matchedKind==7)
		{
			if(matchedPos == -1)
			{
				// Two empty matches at the same eflp and eflo values throw, stopping a loop that
				// would return empty tokens forever without moving.
				if(emptySeen[0] && emptyLine[0] == Source.eflp() && emptyColumn[0] == Source.eflo())
				{
					throw new qfq(StringDecoder2.GetString(1579451467) + Source.eflp() + StringDecoder2.GetString(1579451436) + Source.eflo() + StringDecoder2.GetString(1580704052),qfq.envx);
				}
				emptyLine[0]=Source.eflp();
				emptyColumn[0]=Source.eflo();
				emptySeen[0]=(true);
			}
		}
	}
}
