/// <summary>
/// Named CSS property with three fixed names, each taken from the resolver. The static instances
/// carry an empty value, while each Create call builds a fresh instance and sets an integer on it.
/// </summary>
internal sealed class ContextUnit : CssProperty
{
    internal static readonly ContextUnit Primary = new ContextUnit(StringResolver.bsm(-1069097219));
    internal static readonly ContextUnit Secondary = new ContextUnit(StringResolver.bsm(-1069097331));
    internal static readonly ContextUnit Tertiary = new ContextUnit(StringResolver.bsm(-1069097328));

    private ContextUnit(string compositorName) :
        base(compositorName, string.Empty)
    {
    }

    /// <summary>
    /// SetValue's result is cast with as, so this returns null if SetValue hands back something
    /// other than a ContextUnit.
    /// </summary>
    internal static ContextUnit CreatePrimary(int number)
    {
        return new ContextUnit(StringResolver.bsm(-1069097219)).SetValue(number) as ContextUnit;
    }

    internal static ContextUnit CreateSecondary(int number)
    {
        return new ContextUnit(StringResolver.bsm(-1069097331)).SetValue(number) as ContextUnit;
    }

    internal static ContextUnit CreateTertiary(int number)
    {
        return new ContextUnit(StringResolver.bsm(-1069097328)).SetValue(number) as ContextUnit;
    }

}
