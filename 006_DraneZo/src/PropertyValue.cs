/*
 * Keeps a cached string for a script-facing dynamic object and exposes it as a property and as
 * three methods, each chosen by a name hash. The cache lastValue starts as null. GetValue fills it
 * on demand through LoadValue, while ConvertToString and the property setter overwrite it with the
 * text form of a given object. GetFlags returns the cached text for the property hash and method
 * bindings for the three method hashes, which Invoke then dispatches. Any other hash falls through
 * to DynamicMemberBase.
 */
using System;


internal class PropertyValue : DynamicMemberBase
{
    public string lastValue;
    public PropertyValue()
    {
        ResetValue(this);
    }

    protected static void ResetValue(PropertyValue _this)
    {
        _this.lastValue = null;
    }

    /// <summary>
    /// Unless it is overridden, loading throws the exception obtained from WrappedException.Unwrap,
    /// so GetValue on an empty cache fails here.
    /// </summary>
    public virtual void LoadValue(ScriptContext4 value)
    {
        throw (Exception)WrappedException.Unwrap("XmpPdfAExtensionType.Schema");
    }

    public virtual string ConvertToString(object value)
    {
        string text = StringOps.ToText(value);
        // The text is both cached and returned, so a later GetValue returns it without calling
        // LoadValue.
        return lastValue = text;
    }

    public virtual string GetValue(ScriptContext4 value)
    {
        // Null marks an empty cache. After LoadValue the field is returned as it is, which is
        // still null if LoadValue did not set it.
        if (lastValue == null)
        {
            LoadValue(value);
        }
        return lastValue;
    }

    public override object SetProperty(string propertyName, int propertyNameHash, object value, bool suppressMetadataUpdate)
    {
        if (propertyNameHash == 4393399)
        {
            // Stores the text form but returns the original object, not the converted string.
            lastValue = StringOps.ToText(value);
            return value;
        }

        return base.SetProperty(propertyName, propertyNameHash, value, suppressMetadataUpdate);
    }

    public override object GetFlags(string propertyName, int propertyNameHash, bool arrayCreate, bool structureCreate, bool suppressMetadataUpdate)
    {
        switch (propertyNameHash)
        {
            case 4393399:
                return lastValue;

            case 431579994:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579398081), propertyNameHash);

            case 649581134:
                return new TargetMethodBinding(this, "valueType.value", propertyNameHash);

            case 1830869467:
                return new TargetMethodBinding(this, "schemaType.value", propertyNameHash);

        }

        return base.GetFlags(propertyName, propertyNameHash, arrayCreate, structureCreate, suppressMetadataUpdate);
    }

    public override object Invoke(string methodName, int methodHash, object[] parameters)
    {
        switch (methodHash)
        {
            case 649581134:
                // A missing argument is passed on as null. The ConvertToString case below reads
                // parameters[0] directly, so it needs at least one parameter.
                return GetValue((ScriptContext4)(parameters.Length > 0 ? parameters[0] : null));

            case 431579994:
                return ConvertToString(parameters[0]);

            case 1830869467:
                LoadValue((ScriptContext4)(parameters.Length > 0 ? parameters[0] : null));
                return null;

        }

        return base.Invoke(methodName, methodHash, parameters);
    }

    public override void SetHandler(DynamicArray<string> schemas)
    {
        // The namespace is appended to schemas before the base implementation runs.
        schemas.Add("http://www.aiim.org/pdfa/ns/extension/");
        base.SetHandler(schemas);
    }
}
