/*
 * Renders an axi onto an IDrawingSurface that the caller supplies.
 */
#nullable disable
namespace DraneZo;

internal interface IRenderer2
{
  void Render(IDrawingSurface arg0, axi arg1);
}
