/*
 * Abstract filter that maps an input Stream to a returned Stream and takes an mxy through
 * Configure.
 */
#nullable disable
using System.IO;

namespace DraneZo;

internal abstract class StreamFilter
{
  [dvp(true)]
  internal abstract Stream Filter(Stream arg0);

  [dvp(true)]
  internal abstract void Configure(mxy arg0);
}
