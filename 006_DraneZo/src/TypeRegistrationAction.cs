/*
 * An action that declares TransformRecord as its type. On Execute it reads one record from the
 * stream and passes it to an object the stream provides, then returns true.
 */
using System;
using System.Runtime.Serialization;

#nullable enable
[Serializable]
internal sealed class TypeRegistrationAction : ihn
{
    private bool initialized = false;

    public TypeRegistrationAction()
    {
        // The field initializer has already set initialized to false, so this always runs; the
        // deserialization constructor does not call it.
        if (!initialized)
        {
            RegisterTypes();
            initialized = true;
        }
    }

    public TypeRegistrationAction(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    public override string Describe()
    {
        return StringTable.cpps(-1036845802);
    }

    private void RegisterTypes()
    {
        fkaz = new Type[1] { typeof(TransformRecord) };
    }

    public override bool Execute(ValueStream stream)
    {
        TransformRecord target = stream.__n8f750a58061a692a2188d9c4();
        stream.__n5babfb1381ba32ca0d09853d().__n5fcbb313b62207bdc509a9b1(target);
        return true;
    }
}
