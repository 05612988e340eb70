/*
 * Applies one EventBase patch through a single method call.
 */
using DraneZo;

namespace DraneZo
{
    internal interface IPatchApplier
    {
        void Apply(EventBase patch);
    }
}
