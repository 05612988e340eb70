/*
 * Abstract base whose subclasses write themselves to a given TextWriter.
 */
using System.IO;

#nullable disable
internal abstract class WritableBase
{
  public abstract void WriteTo(TextWriter p0);
}
