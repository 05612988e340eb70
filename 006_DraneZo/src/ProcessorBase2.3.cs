/*
 * Default hooks: CanProcess always returns false and OnInitialize does nothing until overridden.
 */
using System.Collections.Generic;
internal class ProcessorBase2
{
    protected virtual bool CanProcess(List<zxx> items, int index, bool force)
    {
        return false;
    }
    protected virtual void OnInitialize()
    {
    }
}
