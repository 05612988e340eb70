/*
 * Handler contract taking a zzf addressed either by integer index or by string name.
 */
#nullable disable
namespace DraneZo;

internal interface IKeyedHandler
{
  void HandleIndex(int arg0, zzf arg1);

  void HandleName(string arg0, zzf arg1);
}
