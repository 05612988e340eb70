internal sealed partial class DefaultPolicy : DimensionValidatorBase
{
    private bool enabled;

    public DefaultPolicy()
    {
        // The enabled field is not assigned directly here; construction passes false to bru
        // instead.
        bru(false);
    }
}
