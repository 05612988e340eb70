/// <summary>
/// Wraps an ExportOptions object and exposes its target, title and subtitle as a core value, a name
/// and a description. Every getter and setter forwards to whatever object the core field holds when
/// it is called, so replacing it through SetCore redirects all later calls. CreateAccessor builds a
/// new ValueAccessor over a ValueView of that current object.
/// </summary>
internal sealed class DeclarationWrapper
{
    private ExportOptions core;

    public DeclarationWrapper()
    {
        this.SetCore(new ExportOptions());
    }
    public DeclarationWrapper(CoreValue value, string name, string description)
    {
        this.SetCore(new ExportOptions(value, name, description));
        switch (value.bkrk())
        {
            case 0:
            {
                _ = CoreValue.bkrf;
                break;
            }
            case (UnitKind)1:
            {
                _ = CoreValue.bkrg;
                break;
            }
            case (UnitKind)2:
            {
                _ = CoreValue.bkrh;
                break;
            }
            case (UnitKind)3:
            {
                _ = CoreValue.bkri;
                break;
            }
        }
    }
    public CoreValue GetCoreValue()
    {
        return this.GetCore().GetTarget();
    }

    public void SetCoreValue(CoreValue value)
    {
        this.GetCore().SetTarget(value);
    }

    public string GetName()
    {
        return this.GetCore().GetTitle();
    }

    public void SetName(string value)
    {
        this.GetCore().SetTitle(value);
    }

    public string GetDescription()
    {
        return this.GetCore().GetSubtitle();
    }

    public void SetDescription(string value)
    {
        this.GetCore().SetSubtitle(value);
    }
    public ExportOptions GetCore()
    {
        return this.core;
    }
    /// <summary>
    /// Accepts null without a check; after that, any getter or setter on this wrapper throws
    /// NullReferenceException at its forwarding call.
    /// </summary>
    public void SetCore(ExportOptions value)
    {
        this.core = value;
    }
    public ValueAccessor CreateAccessor()
    {
        return new ValueAccessor(new ValueView(this.GetCore()));
    }
}
