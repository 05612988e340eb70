/// <summary>
/// Holds a target, a label, a description and an hkj options value behind plain get/set pairs that
/// store whatever they are given without checks. Both constructors first set the options to
/// default(hkj), and the three-argument one then stores the given target, label and description.
/// </summary>
internal sealed class ResourceDescriptor
{
    private nrm _target;
    private string _label;
    private string _description;
    private hkj _options;

    public ResourceDescriptor()
    {
        SetOptions(default(hkj));
    }

    public ResourceDescriptor(nrm target, string label, string description) : this()
    {
        SetTarget(target);
        SetLabel(label);
        SetDescription(description);
    }

    public nrm GetTarget()
    {
        return _target;
    }

    public void SetTarget(nrm target)
    {
        _target = target;
    }

    public string GetLabel()
    {
        return _label;
    }

    public void SetLabel(string label)
    {
        _label = label;
    }

    public string GetDescription()
    {
        return _description;
    }

    public void SetDescription(string description)
    {
        _description = description;
    }

    public hkj GetOptions()
    {
        return _options;
    }

    public void SetOptions(hkj options)
    {
        _options = options;
    }
}
