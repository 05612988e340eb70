/*
 * A binder that declares sop and TransformSource. When invoked, it takes a TransformSource from
 * the container. If a container check passes, it pops one item and appends the source, then
 * returns false. Otherwise it returns true and changes nothing.
 */
using System;

[Serializable]
internal sealed class CustomTypeBinderWithSession : mfd
{
    private bool initialized;

    public CustomTypeBinderWithSession()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string __n3c2d9c03399d361af1d2bc1b() => StringTable2.GetString2(2121796167);

    private void InitializeTypes() => cjtf = new[] { typeof(sop), typeof(TransformSource) };

    public override bool __n79a78b8945cca7949f6b6e85(Container container)
    {
        TransformSource source = container.__n14fe23617208de3485220ab1();
        if (container.__n01d919979dad8a47af557608().__n4c1912e5b7ede2c4b735fc37())
        {
            // Pop followed by append replaces the last item with source.
            container.__n72b9664b34d3839e5ec21a1f().Pop();
            ((ObjectList2)container.__n72b9664b34d3839e5ec21a1f()).AppendReturning(source);
            return false;
        }
        return true;
    }
}
