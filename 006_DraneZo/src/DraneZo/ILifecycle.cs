/*
 * Minimal contract with parameterless Start and Stop methods that return nothing.
 */
#nullable disable
namespace DraneZo;

internal interface ILifecycle
{
  void Start();

  void Stop();
}
