/*
 * Keeps image drawers both in a dictionary keyed by the type each one reports and in a list sorted
 * by GetKind, highest first. FindProcessor walks that list and returns the first drawer whose
 * check accepts the properties and image, or null when none does.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal sealed class ProcessorRegistry : IComparer<IImageDrawer>
{
    private Dictionary<Type, IImageDrawer> processorsByType = new Dictionary<Type, IImageDrawer>();

    private List<IImageDrawer> processors = new List<IImageDrawer>();

    private int registrationCount;

    public ProcessorRegistry()
    {
        ScanAssembly();
    }

    /// <summary>
    /// The order is reversed: for kinds 3 and 1 this returns -1, so kind 3 sorts first.
    /// </summary>
    public int Compare(IImageDrawer x, IImageDrawer y)
    {
        if (x.GetKind() < y.GetKind())
        {
            return 1;
        }

        if (x.GetKind() > y.GetKind())
        {
            return -1;
        }

        return 0;
    }

    public void Register(string typeName)
    {
    }

    public void Register(IImageDrawer processor)
    {
        Type type = processor.__n7135b3261a311deebadd8aa2();
        // Dictionary.Add throws on a duplicate type before the list changes, which keeps both
        // collections in step.
        processorsByType.Add(type, processor);
        processors.Add(processor);
        processors.Sort(this);
        registrationCount++;
    }

    public IImageDrawer FindProcessor(IPropertyBag properties, System.Drawing.Image image)
    {
        IImageDrawer result = null;
        foreach (IImageDrawer item in processors)
        {
            if (!item.__n2907adf709c14eacc0bd8fca(properties, image))
            {
                continue;
            }

            result = item;
            break;
        }

        return result;
    }

    private void ScanAssembly()
    {
        Assembly executingAssembly = Assembly.GetExecutingAssembly();
        Type[] types = executingAssembly.GetTypes();
        foreach (Type type in types)
        {
        }
    }
}
