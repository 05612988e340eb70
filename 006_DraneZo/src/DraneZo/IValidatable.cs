/*
 * Contract with one parameterless method that reports validity as a boolean.
 */
#nullable disable
namespace DraneZo;

internal interface IValidatable
{
  bool IsValid();
}
