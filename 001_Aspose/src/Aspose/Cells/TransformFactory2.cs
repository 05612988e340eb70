/*
 * Opens a RecordWrapper operand into a SecretKeyPair: two arrays sized by the reader's avvr() and
 * avvs() are filled in one call, then passed in swapped order.
 */
namespace Aspose.Cells
{
	internal sealed class TransformFactory2 : IBufferOpener
	{
		private readonly RandomSource3 random;

		public TransformFactory2(RandomSource3 random)
		{
			this.random = random;
		}

		public IDisposableBuffer Open(FlagOperand operand)
		{
			byte[] firstPart;
			byte[] secondPart;
			RecordReader reader;
			RecordWrapper wrapper = (RecordWrapper)operand;
			reader = wrapper.bana().arpe();
			firstPart = new byte[reader.avvr()];
			secondPart = new byte[reader.avvs()];
			reader.avvr(firstPart, secondPart, wrapper.bjse, this.random);
			return new SecretKeyPair(secondPart, firstPart);
		}
	}
}
