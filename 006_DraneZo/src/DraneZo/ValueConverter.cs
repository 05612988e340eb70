/*
 * Abstract fsl<T0> whose subclasses produce a T0 from a T1 through a protected Convert.
 */
#nullable disable
namespace DraneZo;

internal abstract class ValueConverter<T0, T1> : fsl<T0>
{
  protected abstract T0 Convert(T1 arg0);
}
