/// <summary>
/// Extension methods that build a ConfigurationOptions from an AttributeCollection; the
/// one-argument form passes Mode2.Default to the two-argument form, which calls the constructor.
/// </summary>
internal static class ConverterExtensions
{
    public static ConfigurationOptions ToRvj(this AttributeCollection a)
    {
        AttributeCollection self = a;
        Mode2 defaultResources = Mode2.Default;
        return self.ToRvj(defaultResources);
    }

    public static ConfigurationOptions ToRvj(this AttributeCollection a, Mode2 b)
    {
        AttributeCollection self = a;
        Mode2 resources = b;
        return new ConfigurationOptions(self, resources);
    }
}
