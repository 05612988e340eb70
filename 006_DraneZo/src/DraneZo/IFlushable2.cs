/*
 * Exposes one parameterless Flush operation for implementers to act on.
 */
using DraneZo;

namespace DraneZo
{
    internal interface IFlushable2
    {
        void Flush();
    }
}
