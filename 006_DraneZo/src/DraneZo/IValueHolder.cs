/*
 * Generic holder extending yar, with a getter and a setter for its current T0.
 */
#nullable disable
namespace DraneZo;

internal interface IValueHolder<T0> : yar
{
  T0 GetCurrent();

  void SetCurrent(T0 arg0);
}
