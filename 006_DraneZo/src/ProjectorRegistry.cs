/// <summary>
/// Base for converters that project a double into a Quantity2 within a session scope, chosen by
/// name. The static constructor registers PercentConverter, PercentageScaler, SpreadCalculator and
/// FontSizeCalculator instances in NamedRegistry4 under names such as "Default" and "Symbol".
/// Because it runs before ProjectByName is first used, those names are registered by then.
/// ProjectByName fetches the instance under the given name and calls its Project.
/// </summary>
internal abstract class ProjectorRegistry
{
    protected abstract Quantity2 Project(ISessionScope scope, double value);

    static ProjectorRegistry()
    {
        NamedRegistry4<ProjectorRegistry>.Register("Default", new PercentConverter());
        NamedRegistry4<ProjectorRegistry>.Register("Identity/H", new PercentageScaler());
        NamedRegistry4<ProjectorRegistry>.Register("Default", new PercentConverter());
        NamedRegistry4<ProjectorRegistry>.Register("Identity/H", new PercentageScaler());
        NamedRegistry4<ProjectorRegistry>.Register("BoldItalic", new PercentConverter());
        NamedRegistry4<ProjectorRegistry>.Register("Arial,bold,italic", new PercentageScaler());
        NamedRegistry4<ProjectorRegistry>.Register("Arial,bold", new SpreadCalculator());
        NamedRegistry4<ProjectorRegistry>.Register("Italic", new SpreadCalculator());
        NamedRegistry4<ProjectorRegistry>.Register("Symbol", new FontSizeCalculator());
    }

    public static Quantity2 ProjectByName(ISessionScope scope, double value, string name)
    {
        return NamedRegistry4<ProjectorRegistry>.Get(name).Project(scope, value);
    }
}
