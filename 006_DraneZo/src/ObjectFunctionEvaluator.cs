/*
 * Evaluates function calls on plain objects: it registers one method name for the object type and,
 * when invoked with the matching name, returns the wrapped object's class name.
 */
using System;

internal sealed class ObjectFunctionEvaluator : FunctionEvaluatorBase
{
    private static readonly Type objectType;

    static ObjectFunctionEvaluator()
    {
        objectType = typeof(object);
    }

    public override void RegisterSignatures()
    {
        this.Register(StringPool.Get(-968927753), MemberKind.Method);
    }

    public override Type ObjectType
    {
        get { return objectType; }
    }

    protected override Value InvokeFunction(string name, Value target, Value[] args)
    {
        ObjectWrapper obj = (ObjectWrapper)target.GetObject();
        if (name != null && name == StringPool.Get(-969676743))
            return this.CreateValue(obj.GetClassName());
        // Every other name ends in UnsupportedOperationException.
        throw new UnsupportedOperationException(StringPool.Get(-969674963));
    }
}
