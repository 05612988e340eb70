/// <summary>
/// Keeps the template FieldBase given at construction, together with mutable status flags and
/// messages that record the result of processing a field. Subclasses add a typed value. The
/// template field is readonly, and the virtual FieldBase getter lets subclasses return something
/// else.
/// </summary>
internal abstract class FieldDescriptorBase : IFieldDescriptor
{
    private readonly Galnoras.Assembly.FieldBase template;

    private string errorMessage;

    private bool success;

    private bool failed;

    private string failedMessage;

    internal FieldDescriptorBase(Galnoras.Assembly.FieldBase template)
    {
        this.template = template;
    }

    public virtual Galnoras.Assembly.FieldBase FieldBase
    {
        get
        {
            return this.template;
        }
    }

    public string ErrorMessage
    {
        get
        {
            return errorMessage;
        }

        set
        {
            errorMessage = value;
        }
    }

    /// <summary>
    /// Success and Failed are set separately; nothing here stops both from being true at once.
    /// </summary>
    public bool Success
    {
        get
        {
            return success;
        }

        set
        {
            success = value;
        }
    }

    public bool Failed
    {
        get
        {
            return failed;
        }

        set
        {
            failed = value;
        }
    }

    public string FailedMessage
    {
        get
        {
            return failedMessage;
        }

        set
        {
            failedMessage = value;
        }
    }
}
