/*
 * Abstract Stream subclass that adds one abstract method for writing an integer value.
 */
using System.IO;

namespace DraneZo
{
	internal abstract class ByteSink : System.IO.Stream
	{
		public abstract void WriteValue(int p0);
	}
}
