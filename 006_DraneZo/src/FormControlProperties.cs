/*
 * Exposes a FormControl2 to scripts: its Form as a read-only wrapped object, and its AccessKey and
 * For strings as read-write properties.
 */
using System;

internal sealed class FormControlProperties : StylePropertyGroupBase<FormControl2>
{
    public override string Name
    {
        get { return ResourceStrings.GetString(990687479); }
    }

    public override string Description
    {
        get { return ResourceStrings.GetString(990690106); }
    }

    protected override void RegisterProperties(PropertyCollectionBase<FormControl2>.PropertyRegistrar registrar)
    {
        registrar.RegisterProperty(ResourceStrings.GetString(990690037), ValueKind.ReadOnly, new PropertyGetter<FormControl2, CssValue>(GetForm), (PropertySetter<FormControl2, CssValue>)null);
        registrar.RegisterProperty(ResourceStrings.GetString(990690060), ValueKind.ReadWrite, new PropertyGetter<FormControl2, CssValue>(GetAccessKey), new PropertySetter<FormControl2, CssValue>(SetAccessKey));
        registrar.RegisterProperty(ResourceStrings.GetString(990687470), ValueKind.ReadWrite, new PropertyGetter<FormControl2, CssValue>(GetFor), new PropertySetter<FormControl2, CssValue>(SetFor));
    }

    /// <summary>
    /// Returns null when the control has no Form; otherwise it wraps the form through
    /// CollectionWrapperFactory with the group's context.
    /// </summary>
    private CssValue GetForm(FormControl2 control)
    {
        FormInfo form = control.Form;
        if (form == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(form, GetContext()).ToCssValue();
    }

    private CssValue GetAccessKey(FormControl2 control)
    {
        return CreateValue(control.AccessKey);
    }

    /// <summary>
    /// The script value is unwrapped with ToObject and converted with Convert.ChangeType, so
    /// numbers are stored as their string form (5 becomes "5").
    /// </summary>
    private void SetAccessKey(FormControl2 control, CssValue value)
    {
        control.AccessKey = (string)Convert.ChangeType(value.ToObject(), typeof(string));
    }

    private CssValue GetFor(FormControl2 control)
    {
        return CreateValue(control.For);
    }

    /// <summary>
    /// Converts the same way as SetAccessKey. If ToObject yields null, Convert.ChangeType passes
    /// null through for a string target, so For becomes null.
    /// </summary>
    private void SetFor(FormControl2 control, CssValue value)
    {
        control.For = (string)Convert.ChangeType(value.ToObject(), typeof(string));
    }
}
