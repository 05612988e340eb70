/*
 * Single-method contract: Perform runs the implementer's action.
 */
namespace Galnoras.Engine
{
    public interface IActionable
    {
        void Perform();
    }
}
