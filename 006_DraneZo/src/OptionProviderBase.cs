/*
 * Abstract options source with an enabled flag and a getter that returns an OptionSet.
 */
using System.IO.Compression;
using System.Runtime.Versioning;

#nullable enable
#nullable enable
internal abstract class OptionProviderBase : ConfigOptionsBase
{
  public abstract bool IsEnabled();

  public abstract OptionSet GetOptions();
}
