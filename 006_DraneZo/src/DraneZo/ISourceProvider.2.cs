/*
 * Contract with one parameterless method that returns a tom.
 */
#nullable disable
namespace DraneZo;

internal interface ISourceProvider
{
  tom GetSource();
}
