/// <summary>
/// Base for a 16-byte block cipher whose rounds work on four 32-bit words in bitsliced form. Init
/// accepts only a ByteBuffer9, records the direction and stores round keys from the subclass's
/// ExpandKey. ProcessBlock refuses to run before that, checks both buffers at their offsets, and
/// hands the block to EncryptBlock or DecryptBlock. The sixteen ApplySBox methods and the two
/// linear transforms share the StateWord0–3 fields: each S-box assigns all four, and the transforms
/// read and rewrite them in place.
/// </summary>
internal abstract class BitslicedBlockCipher : BlockCipher2
{
	protected bool IsEncrypting;
	/// <summary>
	/// Null until Init succeeds, which is how ProcessBlock detects use before Init; a later Init
	/// replaces it.
	/// </summary>
	protected int[] RoundKeys;
	/// <summary>
	/// Mutable per-instance state, so one instance can't run two blocks at the same time.
	/// </summary>
	protected int StateWord0;
	protected int StateWord1;
	protected int StateWord2;
	protected int StateWord3;
	internal abstract int[] ExpandKey(byte[] key);
	internal abstract void EncryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset);
	internal abstract void DecryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset);
	internal BitslicedBlockCipher()
	{
	}
	protected static readonly int BlockSizeBytes = 16;
	public virtual void Init(bool forEncryption, CipherParameters parameters)
	{
		// The is test is false for null as well, so a missing parameter object also throws
		// ArgumentException, with a message naming the algorithm and the parameter type.
		if (!(parameters is ByteBuffer9))
		{
			throw new System.ArgumentException(StringTable.xjd(-301799936) + this.AlgorithmName() + StringTable.xjd(-301820371) + StringHelpers.GetTypeName((object)parameters));
		}
		// The direction is set before ExpandKey runs, so if key expansion throws, IsEncrypting has
		// changed while RoundKeys keeps its earlier value.
		this.IsEncrypting = forEncryption;
		this.RoundKeys = this.ExpandKey(((ByteBuffer9)parameters).pjv());
	}
	public virtual string AlgorithmName()
	{
		return StringTable.xjd(-301795104);
	}
	public virtual int Count()
	{
		return BlockSizeBytes;
	}
	public int ProcessBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
	{
		if (this.RoundKeys == null)
		{
			throw new System.InvalidOperationException(this.AlgorithmName() + StringTable.xjd(-301820386));
		}
		// Both buffers are checked for 16 bytes at their offsets before any subclass code sees
		// them.
		ArgumentChecks.bmux(input, inputOffset, BlockSizeBytes, StringTable.xjd(-301825750));
		ArgumentChecks.bmuy(output, outputOffset, BlockSizeBytes, StringTable.xjd(-301823028));
		if (this.IsEncrypting)
		{
			this.EncryptBlock(input, inputOffset, output, outputOffset);
		}
		else
		{
			this.DecryptBlock(input, inputOffset, output, outputOffset);
		}
		// Always 16, for either direction.
		return BlockSizeBytes;
	}
	/// <summary>
	/// Each bit position across x0..x3 is one 4-bit input, so one call evaluates 32 S-box lookups
	/// with no table. The inputs are copies, so callers may pass the StateWord fields themselves.
	/// Every ApplySBox method reads a StateWord field only after assigning it in the same call.
	/// </summary>
	protected void ApplySBox0(int x0, int x1, int x2, int x3)
	{
		int t1 = x0 ^ x3;
		int t2 = x2 ^ t1;
		int t3 = x1 ^ t2;
		// In C#, & binds tighter than ^, and ^ tighter than |, so this is (x0 & x3) ^ t3; adding
		// parentheses differently would change the output.
		this.StateWord3 = x0 & x3 ^ t3;
		int t4 = x0 ^ x1 & t1;
		this.StateWord2 = t3 ^ (x2 | t4);
		int t5 = this.StateWord3 & (t2 ^ t4);
		this.StateWord1 = ~t2 ^ t5;
		this.StateWord0 = t5 ^ ~t4;
	}
	protected void ApplySBox1(int x0, int x1, int x2, int x3)
	{
		int t1 = ~x0;
		int t2 = x0 ^ x1;
		int t3 = x3 ^ (t1 | t2);
		int t4 = x2 ^ t3;
		this.StateWord2 = t2 ^ t4;
		int t5 = t1 ^ x3 & t2;
		// StateWord2 here is the value assigned just above, so the two statements can't be
		// swapped.
		this.StateWord1 = t3 ^ this.StateWord2 & t5;
		this.StateWord3 = x0 & t3 ^ (t4 | this.StateWord1);
		this.StateWord0 = this.StateWord3 ^ (t4 ^ t5);
	}
	protected void ApplySBox2(int x0, int x1, int x2, int x3)
	{
		int t1 = x1 ^ ~x0;
		int t2 = x2 ^ (x0 | t1);
		this.StateWord2 = x3 ^ t2;
		int t3 = x1 ^ (x3 | t1);
		int t4 = t1 ^ this.StateWord2;
		this.StateWord3 = t4 ^ t2 & t3;
		int t5 = t2 ^ t3;
		this.StateWord1 = this.StateWord3 ^ t5;
		this.StateWord0 = t2 ^ t4 & t5;
	}
	protected void ApplySBox3(int x0, int x1, int x2, int x3)
	{
		int t1 = x1 ^ x3;
		int t2 = x0 ^ x1 & t1;
		int t3 = t1 ^ t2;
		this.StateWord3 = x2 ^ t3;
		int t4 = x1 ^ t1 & t2;
		int t5 = this.StateWord3 | t4;
		this.StateWord1 = t2 ^ t5;
		int t6 = ~this.StateWord1;
		int t7 = this.StateWord3 ^ t4;
		this.StateWord0 = t6 ^ t7;
		this.StateWord2 = t3 ^ (t6 | t7);
	}
	protected void ApplySBox4(int x0, int x1, int x2, int x3)
	{
		int t1 = ~x0;
		int t2 = x1 ^ x3;
		int t3, t4;
		int t5 = x2 & t1;
		this.StateWord0 = t2 ^ t5;
		t3 = x2 ^ t1;
		int t6 = x2 ^ this.StateWord0;
		t4 = x1 & t6;
		this.StateWord3 = t3 ^ t4;
		// Parses as x0 ^ ((x3 | t4) & (StateWord0 | t3)), using the StateWord0 and StateWord3 just
		// assigned.
		this.StateWord2 = x0 ^ (x3 | t4) & (this.StateWord0 | t3);
		this.StateWord1 = t2 ^ this.StateWord3 ^ (this.StateWord2 ^ (x3 | t1));
	}
	protected void ApplySBox5(int x0, int x1, int x2, int x3)
	{
		int t1 = x1 ^ x3;
		int t2, t3, t4, t5;
		int t6 = ~t1;
		t2 = x0 ^ x2;
		t3 = x2 ^ t1;
		int t7 = x1 & t3;
		this.StateWord0 = t2 ^ t7;
		int t8 = x0 | t6;
		int t9 = x3 ^ t8;
		int t10 = t2 | t9;
		this.StateWord3 = t1 ^ t10;
		t4 = ~t3;
		t5 = this.StateWord0 | this.StateWord3;
		this.StateWord1 = t4 ^ t5;
		this.StateWord2 = x3 & t4 ^ (t2 ^ t5);
	}
	protected void ApplySBox6(int x0, int x1, int x2, int x3)
	{
		int t1;
		int t2 = x0 ^ x1;
		int t10 = x0 & x2;
		int t3 = x0 | x3;
		t1 = x2 ^ x3;
		int t4, t5, t6;
		int t7 = t2 & t3;
		t4 = t10 | t7;
		this.StateWord2 = t1 ^ t4;
		int t8 = x1 ^ t3;
		t5 = t4 ^ t8;
		int t9 = t1 & t5;
		this.StateWord0 = t2 ^ t9;
		t6 = this.StateWord2 & this.StateWord0;
		this.StateWord1 = t5 ^ t6;
		this.StateWord3 = (x1 | x3) ^ (t1 ^ t6);
	}
	protected void ApplySBox7(int x0, int x1, int x2, int x3)
	{
		int t10 = x0 | x1;
		int t1 = x1 ^ x2;
		int t2, t3, t4, t5;
		int t6 = x1 & t1;
		t2 = x0 ^ t6;
		int t7 = x2 ^ t2;
		t3 = x3 | t2;
		this.StateWord0 = t1 ^ t3;
		int t8 = t1 | t3;
		t4 = x3 ^ t8;
		this.StateWord2 = t7 ^ t4;
		t5 = t10 ^ t4;
		int t9 = this.StateWord0 & t5;
		this.StateWord3 = t2 ^ t9;
		this.StateWord1 = this.StateWord3 ^ (this.StateWord0 ^ t5);
	}
	protected void ApplySBox8(int x0, int x1, int x2, int x3)
	{
		int t1 = x0 ^ x3;
		int t2, t3, t4, t5;
		int t6 = x3 & t1;
		t2 = x2 ^ t6;
		t3 = x1 | t2;
		this.StateWord3 = t1 ^ t3;
		t4 = ~x1;
		int t7 = t1 | t4;
		this.StateWord0 = t2 ^ t7;
		int t8 = x0 & this.StateWord0;
		t5 = t1 ^ t4;
		int t9 = t3 & t5;
		this.StateWord2 = t8 ^ t9;
		// Parses as x0 ^ t2 ^ (t5 & StateWord2), with StateWord2 from the line above.
		this.StateWord1 = x0 ^ t2 ^ t5 & this.StateWord2;
	}
	protected void ApplySBox9(int x0, int x1, int x2, int x3)
	{
		int t1, t2, t3, t4;
		int t5 = x2 | x3;
		int t6 = x0 & t5;
		t1 = x1 ^ t6;
		int t7 = x0 & t1;
		t2 = x2 ^ t7;
		this.StateWord1 = x3 ^ t2;
		t3 = ~x0;
		int t8 = t2 & this.StateWord1;
		this.StateWord3 = t1 ^ t8;
		int t9 = this.StateWord1 | t3;
		t4 = x3 ^ t9;
		this.StateWord0 = this.StateWord3 ^ t4;
		this.StateWord2 = t1 & t4 ^ (this.StateWord1 ^ t3);
	}
	protected void ApplySBox10(int x0, int x1, int x2, int x3)
	{
		int t1;
		int t2 = ~x0;
		int t10 = x0 ^ x1;
		int t3 = x0 ^ x3;
		int t4;
		int t5 = x2 ^ t2;
		int t6 = t10 | t3;
		this.StateWord0 = t5 ^ t6;
		t1 = x3 & this.StateWord0;
		int t7 = t10 ^ this.StateWord0;
		this.StateWord1 = t1 ^ t7;
		int t8 = t2 | this.StateWord0;
		int t9 = t10 | t1;
		t4 = t3 ^ t8;
		this.StateWord2 = t9 ^ t4;
		this.StateWord3 = x1 ^ t1 ^ this.StateWord1 & t4;
	}
	protected void ApplySBox11(int x0, int x1, int x2, int x3)
	{
		int t1 = ~x2;
		int t2, t3, t4, t5;
		int t6 = x1 & t1;
		t2 = x3 ^ t6;
		t3 = x0 & t2;
		int t7 = x1 ^ t1;
		this.StateWord3 = t3 ^ t7;
		t4 = x1 | this.StateWord3;
		int t8 = x0 & t4;
		this.StateWord1 = t2 ^ t8;
		t5 = x0 | x3;
		int t9 = t1 ^ t4;
		this.StateWord0 = t5 ^ t9;
		// Parses as (x1 & t5) ^ (t3 | (x0 ^ x2)).
		this.StateWord2 = x1 & t5 ^ (t3 | x0 ^ x2);
	}
	protected void ApplySBox12(int x0, int x1, int x2, int x3)
	{
		int t9 = ~x0;
		int t1;
		int t2 = x0 ^ x3;
		int t3 = x1 ^ t2;
		int t4, t5;
		int t6 = t9 | t2;
		t1 = x2 ^ t6;
		this.StateWord1 = x1 ^ t1;
		int t7 = t2 | this.StateWord1;
		t4 = x3 ^ t7;
		int t8 = t1 & t4;
		this.StateWord2 = t3 ^ t8;
		t5 = t1 ^ t4;
		this.StateWord0 = this.StateWord2 ^ t5;
		// The unary ~ applies to t1 alone, so this is (~t1) ^ (t3 & t5).
		this.StateWord3 = ~t1 ^ t3 & t5;
	}
	protected void ApplySBox13(int x0, int x1, int x2, int x3)
	{
		int t1, t2;
		int t3 = ~x0;
		int t4 = x0 ^ x1;
		t1 = x2 ^ t4;
		int t5, t6;
		int t7 = x2 | t3;
		t2 = x3 ^ t7;
		this.StateWord1 = t1 ^ t2;
		int t8 = t1 & t2;
		t5 = t4 ^ t8;
		int t9 = x1 | t5;
		this.StateWord3 = t2 ^ t9;
		t6 = x1 | this.StateWord3;
		this.StateWord0 = t5 ^ t6;
		this.StateWord2 = x3 & t3 ^ (t1 ^ t6);
	}
	protected void ApplySBox14(int x0, int x1, int x2, int x3)
	{
		int t1 = x1 ^ x2;
		int t2, t3, t4;
		int t5 = x2 & t1;
		t2 = x3 ^ t5;
		t3 = x0 ^ t2;
		int t6 = x3 | t1;
		int t7 = t3 & t6;
		this.StateWord1 = x1 ^ t7;
		int t8 = t2 | this.StateWord1;
		int t9 = x0 & t3;
		this.StateWord3 = t1 ^ t9;
		t4 = t3 ^ t8;
		int t10 = this.StateWord3 & t4;
		this.StateWord2 = t2 ^ t10;
		this.StateWord0 = ~t4 ^ this.StateWord3 & this.StateWord2;
	}
	protected void ApplySBox15(int x0, int x1, int x2, int x3)
	{
		int t1 = x2 | x0 & x1;
		int t2 = x3 & (x0 | x1);
		this.StateWord3 = t1 ^ t2;
		int t3 = ~x3;
		int t4 = x1 ^ t2;
		// Parses as t4 | (StateWord3 ^ t3).
		int t5 = t4 | this.StateWord3 ^ t3;
		this.StateWord1 = x0 ^ t5;
		this.StateWord0 = x2 ^ t4 ^ (x3 | this.StateWord1);
		// StateWord0, StateWord1 and StateWord3 are all assigned earlier in this call, so this
		// output must be computed last.
		this.StateWord2 = t1 ^ this.StateWord1 ^ (this.StateWord0 ^ x0 & this.StateWord3);
	}
	protected void LinearTransform()
	{
		// t0 << 3 and StateWord1 << 7 are plain shifts that drop high bits. InverseLinearTransform
		// can still undo them because it rebuilds the same shifted values from words that are
		// unchanged at that point.
		int t0 = BitOperations.RotateLeft(this.StateWord0, 13);
		int t2 = BitOperations.RotateLeft(this.StateWord2, 3);
		int t1 = this.StateWord1 ^ t0 ^ t2;
		// << binds tighter than ^, so t0 is shifted before the XOR.
		int t3 = this.StateWord3 ^ t2 ^ t0 << 3;
		this.StateWord1 = BitOperations.RotateLeft(t1, 1);
		this.StateWord3 = BitOperations.RotateLeft(t3, 7);
		this.StateWord0 = BitOperations.RotateLeft(t0 ^ this.StateWord1 ^ this.StateWord3, 5);
		this.StateWord2 = BitOperations.RotateLeft(t2 ^ this.StateWord3 ^ this.StateWord1 << 7, 22);
	}
	/// <summary>
	/// Undoes LinearTransform in reverse order. Words 2 and 0 are unrotated and stripped of terms
	/// built from words 1 and 3, which are still final. Words 3 and 1 are then unrotated and
	/// cleared of their t0 and t2 terms, and words 2 and 0 are unrotated last. Running both
	/// transforms in turn leaves StateWord0..3 unchanged.
	/// </summary>
	protected void InverseLinearTransform()
	{
		// Must read StateWord1 and StateWord3 before they are rewritten below, since these are the
		// values LinearTransform mixed into word 2.
		int t2 = BitOperations.RotateRight(this.StateWord2, 22) ^ this.StateWord3 ^ this.StateWord1 << 7;
		int t0 = BitOperations.RotateRight(this.StateWord0, 5) ^ this.StateWord1 ^ this.StateWord3;
		int t3 = BitOperations.RotateRight(this.StateWord3, 7);
		int t1 = BitOperations.RotateRight(this.StateWord1, 1);
		this.StateWord3 = t3 ^ t2 ^ t0 << 3;
		this.StateWord1 = t1 ^ t0 ^ t2;
		this.StateWord2 = BitOperations.RotateRight(t2, 3);
		this.StateWord0 = BitOperations.RotateRight(t0, 13);
	}
}
