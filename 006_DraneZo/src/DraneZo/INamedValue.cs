/*
 * Contract exposing an integer priority and a string label.
 */
#nullable disable
namespace DraneZo;

internal interface INamedValue
{
  int GetPriority();

  string GetLabel();
}
