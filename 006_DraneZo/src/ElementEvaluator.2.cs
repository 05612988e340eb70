/*
 * Exposes one script method on ElementResolver. It resolves a node and returns the result as a
 * script value, or null when the result is not an ElementReference.
 */
using System;

internal sealed class ElementEvaluator : ElementBinding<ElementResolver>
{
    public ElementEvaluator(BindingContext context) : base(context)
    {
    }
    public override string GetEntityName() => StringTable.GetString(-880896649);
    protected override void DefineMembers(AttributeRegistry<ElementResolver>.Builder builder)
    {
        builder.AddMethod(StringTable.GetString(-880885554), Evaluate);
    }
    private ScriptValue2 Evaluate(ElementResolver resolver, ScriptValue2[] arguments)
    {
        var node = (DomNode)arguments[0].Unwrap();
        // The second argument goes through Convert.ChangeType, so a number such as 2.0 or the
        // string "2" is accepted as kind 2. The call expects at least three arguments.
        var kind = (ParameterKind)(int)Convert.ChangeType(arguments[1].Unwrap(), typeof(int));
        var state = arguments[2].Unwrap();
        var reference = resolver.Resolve(node, kind, state) as ElementReference;
        if (reference == null)
        {
            return null;
        }
        return ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
}
