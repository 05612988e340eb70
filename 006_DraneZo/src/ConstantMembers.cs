/// <summary>
/// Prototype holding two writable string-valued properties and a link back to the constructor.
/// </summary>
internal sealed class ConstantMembers : ProxyBase2
{
    private readonly ControllerBinding constructorFunction;

    internal ConstantMembers(Context6 context, ContextState state, ControllerBinding constructorFunction, ArrayObject prototype) : base(context, state)
    {
        this.constructorFunction = constructorFunction;
        this.prototype = prototype;
    }

    protected override void DefineMembers()
    {
        var properties = new ArgumentList(3, false);
        properties[(CachedString)StringDecoder2.GetString(1580696750)] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579498728), BindingFlags2.Configurable | BindingFlags2.Writable);
        // This property starts as the empty string and can be overwritten.
        properties[(CachedString)StringDecoder2.GetString(1580488351)] = new ValueDescriptor((ScriptValue2)InternedText.Empty, BindingFlags2.Configurable | BindingFlags2.Writable);
        properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(constructorFunction, BindingFlags2.Configurable | BindingFlags2.Writable | BindingFlags2.Special);
        SetProperties(properties);
    }
}
