/*
 * Contract that maps a gtt argument to a cxn result through Resolve.
 */
#nullable disable
namespace DraneZo;

internal interface IAttributeResolver
{
  cxn Resolve(gtt arg0);
}
