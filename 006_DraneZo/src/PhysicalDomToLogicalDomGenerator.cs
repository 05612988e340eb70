/*
 * Four registrations each pair a host contract type with HostObjectBridge.objectType as base
 * class. The contract type is kept in a per-class static field set by a static constructor. Each
 * RegisterDependencies call registers StringTable names with RegistrationKind.All. All four
 * register the same two names, and the secondary and tertiary registrations each register one
 * extra name of their own first.
 */
using System;

internal sealed class PrimaryTypeRegistration : TypeRegistrationBase
{
    /// <summary>
    /// Each class has its own static field, set once by its static constructor before first use.
    /// </summary>
    private static readonly Type contractType;

    public PrimaryTypeRegistration()
    {
    }

    static PrimaryTypeRegistration()
    {
        contractType = typeof(PrimaryHostType);
    }

    public override void RegisterDependencies()
    {
        RegisterName(StringTable.GetString(-880829839), RegistrationKind.All);
        RegisterName(StringTable.GetString(-881743377), RegistrationKind.All);
    }

    public override Type ContractType
    {
        get { return contractType; }
    }

    protected override Type BaseClassType
    {
        // Every registration here reports the same base class, so only ContractType and the
        // registered names tell them apart.
        get { return HostObjectBridge.objectType; }
    }
}

internal sealed class SecondaryTypeRegistration : TypeRegistrationBase
{
    private static readonly Type contractType;

    public SecondaryTypeRegistration()
    {
    }

    static SecondaryTypeRegistration()
    {
        contractType = typeof(SecondaryHostType);
    }

    public override void RegisterDependencies()
    {
        // This name is registered before the two names every registration shares; Primary and
        // Quaternary register only that shared pair.
        RegisterName(StringTable.GetString(-880903082), RegistrationKind.All);
        RegisterName(StringTable.GetString(-880829839), RegistrationKind.All);
        RegisterName(StringTable.GetString(-881743377), RegistrationKind.All);
    }

    public override Type ContractType
    {
        get { return contractType; }
    }

    protected override Type BaseClassType
    {
        get { return HostObjectBridge.objectType; }
    }
}

internal sealed class TertiaryTypeRegistration : TypeRegistrationBase
{
    private static readonly Type contractType;

    public TertiaryTypeRegistration()
    {
    }

    static TertiaryTypeRegistration()
    {
        contractType = typeof(TertiaryHostType);
    }

    public override void RegisterDependencies()
    {
        // The one name unique to this registration, registered before the shared pair in the same
        // order SecondaryTypeRegistration uses.
        RegisterName(StringTable.GetString(-881838777), RegistrationKind.All);
        RegisterName(StringTable.GetString(-880829839), RegistrationKind.All);
        RegisterName(StringTable.GetString(-881743377), RegistrationKind.All);
    }

    public override Type ContractType
    {
        get { return contractType; }
    }

    protected override Type BaseClassType
    {
        get { return HostObjectBridge.objectType; }
    }
}

internal sealed class QuaternaryTypeRegistration : TypeRegistrationBase
{
    private static readonly Type contractType;

    public QuaternaryTypeRegistration()
    {
    }

    static QuaternaryTypeRegistration()
    {
        contractType = typeof(QuaternaryHostType);
    }

    public override void RegisterDependencies()
    {
        RegisterName(StringTable.GetString(-880829839), RegistrationKind.All);
        RegisterName(StringTable.GetString(-881743377), RegistrationKind.All);
    }

    public override Type ContractType
    {
        get { return contractType; }
    }

    protected override Type BaseClassType
    {
        get { return HostObjectBridge.objectType; }
    }
}
