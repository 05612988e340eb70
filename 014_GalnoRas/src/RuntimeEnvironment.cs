/*
 * Maps an environment kind to a relative license file path. Four shared static instances cover
 * development, QA, stage and production. GetBaseUrl switches on the stored kind. SetEnvironment
 * changes the kind in place, so a change to a shared instance is seen by every holder of that
 * instance.
 */
#pragma warning disable 1591

internal sealed class RuntimeEnvironment
{   
    private EnvironmentKind _environment;
    private RuntimeEnvironment(EnvironmentKind environment)
    {
        SetEnvironment(environment);
    }

    /// <summary>
    /// These fields are public and not readonly, so any code can replace one of the shared
    /// instances.
    /// </summary>
    public static RuntimeEnvironment DEVELOPMENT = new RuntimeEnvironment(EnvironmentKind.Development);
    public static RuntimeEnvironment Qa = new RuntimeEnvironment(EnvironmentKind.QA);
    public static RuntimeEnvironment STAGE = new RuntimeEnvironment(EnvironmentKind.Stage);
    public static RuntimeEnvironment PRODUCTION = new RuntimeEnvironment(EnvironmentKind.Production);

    public EnvironmentKind GetEnvironment()
    {
        return _environment;
    }

    public void SetEnvironment(EnvironmentKind environment)
    {
        _environment = environment;
    }

    public string GetBaseUrl()
    {
        // QA, stage and production return the same path, and only development differs. An
        // undefined enum value stored through SetEnvironment throws NotSupportedException.
        switch (GetEnvironment())
        {
            case EnvironmentKind.Development: 
                return GetDevelopmentBaseUrl();
            case EnvironmentKind.QA:
                return "conversion/license/gd_conversion_qa/conversion/conversion.all.lic";
            case EnvironmentKind.Stage:
                return "conversion/license/gd_conversion_qa/conversion/conversion.all.lic";
            case EnvironmentKind.Production:
                return "conversion/license/gd_conversion_qa/conversion/conversion.all.lic";
            default:
                throw new System.NotSupportedException("A configuration is supported only");
        }
    }

    private static string GetDevelopmentBaseUrl()
    {
        return @"conversion/license/gd_conversion/conversion/conversion.all.lic";
    }
}
