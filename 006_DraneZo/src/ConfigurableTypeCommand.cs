/*
 * A command that declares ten ActionTypeBase parameters. On execution it looks up a named resource
 * from the graphics state, then reports an error through DocumentItem with a FinalizeStep.
 */
using System;

[Serializable]
internal sealed class ConfigurableTypeCommand : FontEmbedder
{
    private bool initialized;

    public ConfigurableTypeCommand()
    {
        // initialized is false for each new instance, so every constructor call fills
        // ParameterTypes.
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-844232730);
    }

    private void InitializeTypes()
    {
        ParameterTypes = new[]
        {
            typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase),
            typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase)
        };
    }

    public override bool ThrowUnsupported(EvalStack a)
    {
        // The cast throws if the named resource is not a TextSpan.
        TextSpan span = (TextSpan)a.GetGraphicsState().GetResources().GetEntryByName(
            StringTable5.Lookup(-845032086));
        DocumentItem.ReportError(a, new FinalizeStep());
        return true;
    }
}
