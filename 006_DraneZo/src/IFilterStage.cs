/*
 * Abstract stage that wraps a Stream and is initialized from a ContentWriter3.
 */
using System.IO;

#nullable disable
internal abstract class IFilterStage
{
  [SkipPort(true)]
  internal abstract Stream WrapStream(Stream p0);

  [SkipPort(true)]
  internal abstract void Initialize(ContentWriter3 p0);
}
