/*
 * Resolves an rmg to an enu, optionally with a kbw, or scoped by a qaz and a name.
 */
#nullable disable
namespace DraneZo;

internal interface IStyleResolver
{
  enu Resolve(rmg arg0);

  enu ResolveWith(rmg arg0, kbw arg1);

  enu ResolveScoped(qaz arg0, string arg1, rmg arg2, kbw arg3);
}
