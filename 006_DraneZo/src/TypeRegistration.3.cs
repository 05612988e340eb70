/*
 * Registration that declares dyc as its only handled type. Handle takes a dyc from the context,
 * passes it to another object obtained from the same context, and always reports success.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TypeRegistration : qks
{
    private bool initialized = false;

    public TypeRegistration()
    {
        // The flag is false in every new instance, so this constructor always runs
        // InitializeTypes. The serialization constructor does not call it.
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public TypeRegistration(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetName()
    {
        return StringTable.bjbg(391167967);
    }

    private void InitializeTypes()
    {
        dbrt = new Type[1] { typeof(dyc) };
    }

    public override bool Handle(BrushContext context)
    {
        dyc item = context.__n6f81ed940d4948fdae157c05();
        context.__n2798360037415ee2a588bd5a().__n17e7d4c6d3473dfd7653e068(item);
        return true;
    }
}
