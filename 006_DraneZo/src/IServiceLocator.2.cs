/// <summary>
/// Locates four services, primary, secondary, tertiary and fallback, each of a distinct type.
/// </summary>
internal interface IServiceLocator
{
    oah GetPrimary();

    vde GetSecondary();

    ydv GetTertiary();

    gxx GetFallback();
}
