/*
 * Supplies a fixed set of sixteen ElementConverter instances through a factory method.
 */
using System.Collections.Generic;

internal sealed class ComponentCatalog
{
    public static ComponentCatalog Create()
    {
        return new ComponentCatalog();
    }

    public IList<ElementConverter> GetComponents()
    {
        // A new list of new instances is built on every call, so a caller can reorder or change it
        // without affecting later calls; callers get the converters in the order of these Add
        // calls.
        var passes = new List<ElementConverter>();
        passes.Add(new SizeValueConverter());
        passes.Add(new oqr());
        passes.Add(new duy());
        passes.Add(new ywk());
        passes.Add(new PolygonSerializer());
        passes.Add(new CurveElementSerializer());
        passes.Add(new igw());
        passes.Add(new LabelConverter());
        passes.Add(new krc());
        passes.Add(new iur());
        passes.Add(new vaa());
        passes.Add(new ElementFactory5());
        passes.Add(new piq());
        passes.Add(new ValueHandler());
        passes.Add(new RecordSerializer2());
        passes.Add(new ruz());
        return passes;
    }
}
