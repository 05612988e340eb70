/*
 * Single-method contract for objects that run when handed an action context.
 */
using DraneZo;
using DraneZo.Text;

internal interface IActionTarget
{
  void Invoke(ActionContext context);
}
