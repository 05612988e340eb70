using Aspose.Diagram;

/// <summary>
/// Xml node reconciler for Gradient Fill element.
/// </summary>
internal sealed class GradientFillHandler : ProcessorBase
{
    private readonly Aspose.Diagram.Fill fill;
    private readonly GradientFill gradient;

    /// <summary>
    /// Initializes a new instance of the handler.
    /// </summary>
    /// <param name="filler">the fill object</param>
    public GradientFillHandler(Aspose.Diagram.Fill filler, DisposableBase nf)
        : base(filler.Node, nf)
    {
        // The gradient object is taken once here, so a gradient replaced on the fill later is not
        // seen.
        fill = filler;
        gradient = filler.GradientFill;
    }

    /// <summary>
    /// Applies the gradient property with the given name.
    /// </summary>
    public void SetGradientProperty(string pname)
    {
        // Unknown property names are ignored.
        switch (pname)
        {
            case "GradientDir":
                ApplyGradientDir();
                break;
            case "GradientAngle":
                ApplyGradientAngle();
                break;
            case "GradientEnabled":
                ApplyGradientEnabled();
                break;
            case "GradientStops":
                ApplyGradientStops();
                break;
        }
    }

    /// <summary>
    /// Registers the handlers for the gradient elements.
    /// </summary>
    protected void RegisterHandlers()
    {
        // Each element name is bound to a handler given by method name; those names must match
        // methods the invoker can find.
        GetOptions().Register("GradientDir", new MethodInvoker[] { new MethodInvoker(this, nameof(ApplyGradientDir)) });
        GetOptions().Register("GradientAngle", new MethodInvoker[] { new MethodInvoker(this, nameof(ApplyGradientAngle)) });
        GetOptions().Register("GradientEnabled", new MethodInvoker[] { new MethodInvoker(this, nameof(ApplyGradientEnabled)) });
        GetOptions().Register("GradientStops", new MethodInvoker[] { new MethodInvoker(this, nameof(ApplyGradientStops)) });
    }

    /// <summary>
    /// Do reconcile element GradientDir.
    /// </summary>
    public void ApplyGradientDir()
    {
        ApplyValue(gradient.GradientDir);
    }

    /// <summary>
    /// Do reconcile element GradientAngle.
    /// </summary>
    public void ApplyGradientAngle()
    {
        ApplyValue(gradient.GradientAngle);
    }

    /// <summary>
    /// Do reconcile element GradientEnabled.
    /// </summary>
    public void ApplyGradientEnabled()
    {
        ApplyValue(gradient.GradientEnabled);
    }

    /// <summary>
    /// Do reconcile element GradientStops.
    /// </summary>
    public void ApplyGradientStops()
    {
        // Setting the stops also switches the fill type to gradient before the stops are built
        // from the source.
        fill.FillType = FillType.Gradient;
        new GradientBuilder(gradient.adxg(), gradient.GradientStops, GetSource()).Run();
    }
}
