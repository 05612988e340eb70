using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Base)]
internal abstract class FieldDescriptor2
{
    private readonly ComponentInfo3 _connectionStringParameters;
    private String _label;
    private String _hint;
    private String _value;
    
    /// <summary>
    ///     Initializes a new instance of the <see cref="FieldDescriptor2" /> class.
    /// </summary>
    /// <param name="owner">The owner.</param>
    protected FieldDescriptor2(ComponentInfo3 owner)
    {
        _connectionStringParameters = owner;
    }

    /// <summary>
    ///     Gets the owner.
    /// </summary>
    public ComponentInfo3 GetOwner()
    {
        return _connectionStringParameters;
    }

    /// <summary>
    ///     Gets the label.
    /// </summary>
    public virtual String GetLabel()
    {
        return _label;
    }

    /// <summary>
    ///     Sets the label.
    /// </summary>
    /// <param name="label">The label.</param>
    public virtual void SetLabel(String label)
    {
        _label = label;
    }

    /// <summary>
    ///     Gets the hint.
    /// </summary>
    public virtual String GetHint()
    {
        return _hint;
    }

    /// <summary>
    ///     Sets the hint.
    /// </summary>
    /// <param name="hint">The hint.</param>
    public virtual void SetHint(String hint)
    {
        _hint = hint;
    }

    /// <summary>
    ///     Gets the value.
    /// </summary>
    public virtual String GetValue()
    {
        return _value;
    }

    /// <summary>
    ///     Sets the value.
    /// </summary>
    /// <param name="value">The value.</param>
    public virtual void SetValue(String value)
    {
        _value = value;
    }
}
