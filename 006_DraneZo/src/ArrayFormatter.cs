/*
 * Operator whose Process pushes each element of the ArrayNode at the stack top, in index order,
 * and then pushes the array again above them.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ArrayFormatter : ArrayOperationBase
{
    public ArrayFormatter()
    {
        // initialized is still false here, so this constructor always sets the allowed types.
        bool flag = !this.initialized;
        if (flag)
        {
            this.InitializeAllowedTypes();
            this.initialized = true;
        }
    }

    /// <summary>
    /// This constructor does not call InitializeAllowedTypes, so allowedTypes stays unset.
    /// </summary>
    public ArrayFormatter(SerializationInfo a, StreamingContext b)
    {
    }

    public override string GetKindName()
    {
        return "Array";
    }

    private void InitializeAllowedTypes()
    {
        this.allowedTypes = new Type[]
        {
            typeof(ArrayNode)
        };
    }

    public override bool Process(ExecutionContext a)
    {
        ArrayNode array = a.PeekAnb();
        for (int i = 0; i < array.Count(); i++)
        {
            a.Push(array.GetElement(i));
        }
        a.Push(array);
        return true;
    }

    private bool initialized = false;
}
