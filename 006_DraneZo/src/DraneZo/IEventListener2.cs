/*
 * Receives events as an untyped argument object through one callback.
 */
namespace DraneZo
{
    internal interface IEventListener2
    {
        void OnEvent(object args);
    }
}
