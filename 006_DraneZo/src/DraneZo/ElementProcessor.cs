/*
 * Abstract base declaring one void Process method that every subclass must implement.
 */
#nullable disable
namespace DraneZo;

internal abstract class ElementProcessor : mww
{
  public abstract void Process(uez arg0, zrs arg1, bhr arg2);
}
