/*
 * Surrogate that binds a nullable marker to an array's element type, taking both operands from the
 * target's stack and pushing the bound result back.
 */
using System;

[Serializable]
internal sealed class TypeBinder : SurrogateBase
{
    private bool typesInitialized;

    public TypeBinder()
    {
        // The flag is an instance field that starts false, so every new instance runs this
        // initialization.
        if (!typesInitialized)
        {
            InitializeTypes();
            typesInitialized = true;
        }
    }

    public override string GetTargetKind()
    {
        return StringTable.GetString(516318869);
    }

    private void InitializeTypes()
    {
        // Declares the expected operands in order: nullable first, then array.
        ArgumentTypes = new Type[2]
        {
            typeof(NullableMarker),
            typeof(ArrayMarker)
        };
    }

    public override bool Execute(IIndexedTarget target)
    {
        // Operands are popped in reverse of the declared order, so the array comes off the stack
        // first.
        ArrayMarker array = target.PopArray();
        NullableMarker nullable = target.PopNullable();
        target.Push((ErrorRaiser)Bind(nullable, array.GetElementType(), target));
        return true;
    }
}
