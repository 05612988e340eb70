/*
 * Runs the inherited opcode interpreter and logs, for each operator it processes, the cursor
 * position paired with a one- or two-byte operator code. It also logs the current position each
 * time EmitResult is called. The arithmetic and setup hooks do nothing, and the stack hooks only
 * read values with ehbt or hand values to ehbq and ehbp on the node. ToEntryArray and GetIndices
 * return copies of both lists as arrays.
 */
using System.Collections.Generic;

internal sealed partial class PathRecorder : OpcodeInterpreter
{
	public PathRecorder(IDocumentPartFactory factory)
		: base(factory)
	{
		entries = new List<IndexedPair>();
		
		// currentIndex stays -1 until the first Process call, so an EmitResult made before then
		// records -1.
		currentIndex = -1;
		
		indices = new System.Collections.Generic.List<int>();
		
		return;
	}
	
	public IndexedPair[] ToEntryArray()
	{
		IndexedPair[] c = this.entries.ToArray();
		
		return c;
	}
	
	public int[] GetIndices()
	{
		int[] c = this.indices.ToArray();
		
		return c;
	}
	
	public override void Process(string text, SequenceCursor cursor)
	{
		// The position is stored before base.Process runs, so any EmitResult reached during that
		// call records this operator's position.
		this.currentIndex = cursor.GetPosition();
		entries.Add(new IndexedPair(currentIndex, ReadOperator(cursor)));
		base.Process(text, cursor);
	}
	
	protected override void EndOperation()
	{
		return;
	}
	
	protected override void __n0c397f7476a6783a8d5acec4(int first, int second, double x, double y)
	{
		return;
	}
	
	protected override void ApplyBinary(double x, double y)
	{
		return;
	}
	
	protected override void __n8a88ccad0ca7f2eeecf57c30(double value)
	{
		return;
	}
	
	protected override void __n0f131270393214c2a7dabbee(double value)
	{
		return;
	}
	
	protected override void SetOrderLimit(int limit)
	{
		return;
	}
	
	public override void EmitBack(int count)
	{
		// With history 3 and count 5, c runs from 5 down to 1. At 5 and 4 the offset is negative
		// and is skipped, then alls[0], alls[1] and alls[2] go to ehbq, oldest first. A count of
		// zero or less does nothing.
		int b = base.LoadHistory();
		
		int d = count;
		
		if (d > 0)
		{
			for (int c = d; c > 0; c--)
			{
				int f = b - c;
				
				if (f >= 0)
				{
					base.GetNode().ehbq(base.alls[b - c]);
				}
			}
		}
		
		return;
	}
	
	protected override void SetEnabled(bool enabled)
	{
		base.LoadHistory();
		
		return;
	}
	
	public override void EmitTrailing(int count)
	{
		// Same walk as EmitBack: the count entries just before LoadHistory's value, oldest first.
		int i = base.LoadHistory();
		
		int j = count;
		if (j > 0)
		{
			for (int k = j; k > 0; k--)
			{
				int l = i - k;
				
				if (l >= 0)
				{
					base.GetNode().ehbq(base.alls[i - k]);
				}
			}
		}
		
		return;
	}
	
	public override void __n4dfe5aafdba69c9debcaf7f6()
	{
		int num2 = base.LoadHistory();
		
		base.GetNode().ehbp();
		
		return;
	}
	
	public override void SetLooping(bool looping)
	{
		// When ehbn reports 6, five values are read with ehbt and a sixth is read and dropped. The
		// five are then handed back through ehbq in reverse read order.
		if (base.GetNode().ehbn() == 6)
		{
			double[] array = new double[5];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = base.GetNode().ehbt();
			}
			
			double num = base.GetNode().ehbt();
			
			for (int j = array.Length - 1; j >= 0; j--)
			{
				base.GetNode().ehbq(array[j]);
			}
		}
		
		int num2 = base.LoadHistory();
		
		return;
	}
	
	public override void Invert()
	{
		int num2 = base.LoadHistory();
		
		base.GetNode().ehbp();
		
		return;
	}
	
	public override void Mirror()
	{
		// ehbp runs whether or not 13 values could be read; on failure a decoded message goes to
		// the session first.
		if (!TryConsumeArguments(13))
		{
			base.GetSession().__naaa9c2b0195e069dfd5214fc(StringDecoder2.GetString(1580572154));
		}
		
		base.GetNode().ehbp();
		return;
	}
	
	public override void Duplicate()
	{
		if (!TryConsumeArguments(7))
		{
			base.GetSession().__naaa9c2b0195e069dfd5214fc(StringDecoder2.GetString(1580572154));
		}
		
		base.GetNode().ehbp();
		
		return;
	}
	
	public override void Swap()
	{
		if (!TryConsumeArguments(9))
		{
			base.GetSession().__naaa9c2b0195e069dfd5214fc(StringDecoder2.GetString(1580572154));
		}
		
		base.GetNode().ehbp();
		
		return;
	}
	
	public override void Discard()
	{
		double num = base.GetNode().ehbt();
		
		if (!TryConsumeArguments(10))
		{
			base.GetSession().__naaa9c2b0195e069dfd5214fc(StringDecoder2.GetString(1580572154));
		}
		
		base.GetNode().ehbp();
		
		return;
	}
	
	public override void Rotate()
	{
		if (base.allt.glvt())
		{
			double num = base.GetNode().ehbt();
		}
		
		return;
	}
	
	public override void Negate()
	{
		if (base.allt.glvt())
		{
			double num = base.GetNode().ehbt();
		}
		
		return;
	}
	
	protected override void EmitResult(double value)
	{
		indices.Add(currentIndex);
		
		return;
	}
	
	public override void BeginOperation()
	{
		return;
	}
	
	private bool TryConsumeArguments(int count)
	{
		// When glvv rejects the count, nothing is read; otherwise count values are read with ehbt
		// and dropped.
		if (!base.allt.glvv(count))
		{
			bool flag = false;
			
			return flag;
		}
		
		for (int i = 0; i < count; i++)
		{
			double num = base.GetNode().ehbt();
		}
		
		return true;
	}
	
	private KeyValuePair<byte, byte> ReadOperator(SequenceCursor cursor)
	{
		byte b = cursor.GetSource()[cursor.GetPosition()];
		
		KeyValuePair<byte, byte> result;
		
		// Byte 12 pairs with the byte after it, which must lie inside the source: bytes 12, 5 give
		// (12, 5), and a lone 21 gives (0, 21).
		if (b == 12)
		{
			byte b2 = cursor.GetSource()[cursor.GetPosition() + 1];
			result = new KeyValuePair<byte, byte>(b, b2);
		}
		else
		{
			result = new KeyValuePair<byte, byte>(0, b);
		}
		
		return result;
	}
}
