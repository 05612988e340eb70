/*
 * Abstract node whose subclasses write themselves to a TextWriter.
 */
using System.IO;

namespace DraneZo
{
	internal abstract class WritableNode
	{
		public abstract void WriteTo(System.IO.TextWriter p0);
	}
}
