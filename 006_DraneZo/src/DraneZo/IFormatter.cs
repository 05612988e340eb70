/*
 * Generic contract turning a T0 value and a upg argument into a string.
 */
#nullable disable
namespace DraneZo;

internal interface IFormatter<T0> : cel
{
  string Format(T0 arg0, upg arg1);
}
