/*
 * Mutable state bundle holding an ElementCollection, start and end indices, a double position and
 * a finished flag.
 */
namespace DraneZo
{
	internal sealed class Stepper
	{
		public ElementCollection Elements;

		public int StartIndex;

		public int EndIndex;

		public double Position;

		public bool Finished;
	}
}
