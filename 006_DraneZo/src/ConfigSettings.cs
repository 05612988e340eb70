/// <summary>
/// Notification settings whose kind defaults to DefaultKind. A key is accepted only when its name
/// equals DefaultKind, and any other name throws ArgumentException; its subtype must also be one of
/// the two allowed kinds. EnsureLookup creates the factory map empty once and then leaves it alone.
/// </summary>
internal sealed class ConfigSettings : NotificationArgs {
    public static string DefaultKind = StringTable5.Lookup(-843834288);

    public static string TypeLabel = StringTable5.Lookup(-843582854);

    public static string FirstAllowedKind = StringTable5.Lookup(-843834353);

    public static string SecondAllowedKind = StringTable5.Lookup(-843834337);

    private static System.Collections.Generic.List<string> allowedKinds = new System.Collections.Generic.List<string>();

    static ConfigSettings()
    {
        // Static field initializers run before this body, so both kind strings are already loaded
        // when they are added.
        allowedKinds.Add(FirstAllowedKind);
        allowedKinds.Add(SecondAllowedKind);
    }

    public ConfigSettings()
    {
        Kind = DefaultKind;
    }

    protected override void EnsureLookup()
    {
        if (Factories == null)
        {
            Factories = new System.Collections.Generic.Dictionary<string, NotificationArgs.ContextFactory>();
        }
    }

    public override string GetTypeName()
    {
        return TypeLabel;
    }

    public override bool IsValidKey(AttributeKey2 key)
    {
        if (!DefaultKind.Equals(key.GetName()))
        {
            throw new System.ArgumentException(StringTable5.Lookup(-843836491));
        }
        return allowedKinds.Contains(key.GetSubtype());
    }
}
