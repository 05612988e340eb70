/*
 * Encrypts a sequence of integer values with a rolling key: each output is the input XORed with
 * the key's high byte, reduced modulo 256, and that output then feeds the next key. A run of
 * encrypted zeros goes out before the first real value, and Transform runs the cipher into an
 * in-memory array sink sized to fit.
 */
using System.IO;

internal sealed class CipherStream : BufferedStreamBase, IIntStream
{
	private int leadCount;
	
	private int multiplier;
	
	private int increment;
	
	private int key;
	
	private bool pending = true;
	
	public CipherStream(System.IO.Stream  a, int  b, int c) : base (a)
	{
		multiplier = 52845;
		
		increment = 22719;
		key = b;
			
		leadCount = c;
	}

	private int Encrypt(int  a)
	{
		// Example with key 256 and input 1: 1 XOR 1 gives 0, and the key becomes (256 × 52845 +
		// 22719) mod 65536 = 50623.
		int  a2 = (a ^ (int) ((uint) key >> 8)) % 256;
		
		key = ((a2 + key) * multiplier + increment) % 65536;
		
		return a2;
	}

	public override void WriteValue(int  a)
	{
		if (pending)
		{
			for (int i = 0 ; i < leadCount; i++)
			{
				base.WriteValue(Encrypt(0));
			}
			pending = false;
		}
		
		base.WriteValue(Encrypt(a));
	}

	public override void Close()
	{
		Flush();
		base.Close();
	}

	/// <summary>
	/// The buffer holds the input length plus the lead count, and the whole buffer is returned.
	/// Empty input writes nothing, not even the lead values.
	/// </summary>
	public static int[] Transform(int[] a, int b, int c)
	{
		CipherStream.IntArrayStream d = new CipherStream.IntArrayStream(a.Length + System.Math.Max(c, 0));
		CipherStream e = new CipherStream((System.IO.Stream) d, b, c);
		
		for (int i = 0 ; i < a.Length; i++)
		{
			e.WriteValue(a[i]);
		}

		return d.ToArray();
	}

	private sealed class IntArrayStream : BufferedStreamBase
	{
		internal int[] buffer;
		
		internal int count;
		
		public IntArrayStream (int  a) : base (null)
		{
			buffer = new int[a];
			count = 0;
		}

		public override void WriteValue(int  a)
		{
			int  a2 = count;
			
			buffer[a2] = a;
			
			count = a2 + 1;
		}

		public int[] ToArray()
		{
			return buffer;
		}
	}
}
