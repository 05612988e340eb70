/*
 * A 64-byte digest built on Sha512Digest that differs from its base in name, output size and
 * starting state. DoFinal pads, writes the eight 64-bit state words HashA to HashH in order at
 * offsets 0 to 56, then calls Flush, so the instance is ready to hash again. Context() clones
 * through the copy constructor, and Context(other) copies state back; other must be a CipherOne or
 * the cast throws.
 */
namespace Aspose.Cells
{
	internal sealed class CipherOne : Sha512Digest
	{
		public CipherOne()
		{
		}

		public CipherOne(CipherOne other) : base(other)
		{
		}

		public override string AlgorithmName()
		{
			return StringTable.xjd(-301426699);
		}

		public override int Position()
		{
			return 64;
		}

		public override int DoFinal(byte[] output, int offset)
		{
			this.FinishPadding();
			ByteConverter2.bujj(this.HashA, output, offset);
			ByteConverter2.bujj(this.HashB, output, offset + 8);
			ByteConverter2.bujj(this.HashC, output, offset + 16);
			ByteConverter2.bujj(this.HashD, output, offset + 24);
			ByteConverter2.bujj(this.HashE, output, offset + 32);
			ByteConverter2.bujj(this.HashF, output, offset + 40);
			ByteConverter2.bujj(this.HashG, output, offset + 48);
			ByteConverter2.bujj(this.HashH, output, offset + 56);
			this.Flush();
			return 64;
		}

		/// <summary>
		/// Resets the base state first, then loads this digest's own fixed starting words.
		/// </summary>
		public override void Flush()
		{
			base.Flush();
			this.HashA = 7640891576956012808UL;
			this.HashB = 13503953896175478587UL;
			this.HashC = 4354685564936845355UL;
			this.HashD = 11912009170470909681UL;
			this.HashE = 5840696475078001361UL;
			this.HashF = 11170449401992604703UL;
			this.HashG = 2270897969802886507UL;
			this.HashH = 6620516959819538809UL;
		}

		public override CounterModeCipher Context()
		{
			return new CipherOne(this);
		}

		public override void Context(CounterModeCipher other)
		{
			this.CopyStateFrom((CipherOne)other);
		}
	}
}
