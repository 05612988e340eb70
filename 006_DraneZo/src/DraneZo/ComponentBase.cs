/*
 * Abstract node base whose subclasses must supply their own visitor-driven input processing.
 */
namespace DraneZo
{
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [Config(ElementFlags.Interface)]
    internal abstract class ComponentBase : Node
    {
        public abstract override void ProcessInput(Visitor4 visitor);
    }
}
