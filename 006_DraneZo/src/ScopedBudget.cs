/*
 * On construction it calls guby with a guard that pairs the target with true. On the first Dispose
 * it calls gubz with the same guard, and later Dispose calls do nothing because _restore is
 * cleared.
 */
using System;

internal sealed class ScopedBudget : IDisposable
{
    private Action _restore;

    public ScopedBudget(raj target)
    {
        zuc<raj, bool> guard = new zuc<raj, bool>(target, true);
        using (aarr.aart.guby(guard))
        {
        }

        _restore = () =>
        {
            using (aarr.aart.gubz(guard))
            {
            }
        };
    }

    public void Dispose()
    {
        if (_restore != null)
        {
            _restore.Invoke();
            _restore = null;
        }
    }
}
