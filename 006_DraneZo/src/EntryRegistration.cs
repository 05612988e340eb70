using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Registration that supplies its own entry keys plus the model and service types the shared base
/// logic uses to build objects.
/// </summary>
internal sealed class EntryRegistration : RegistrationBase
{
    private static readonly Type modelType;

    static EntryRegistration()
    {
        modelType = typeof(ModelEntry);
    }

    public override void RegisterEntries()
    {
        // Seven keys are registered, all with the default flag.
        Register(EntryKeys.GetString(785505420), EntryFlags.Default);
        Register(EntryKeys.GetString(786089748), EntryFlags.Default);
        Register(EntryKeys.GetString(785703613), EntryFlags.Default);
        Register(EntryKeys.GetString(786089734), EntryFlags.Default);
        Register(EntryKeys.GetString(785502905), EntryFlags.Default);
        Register(EntryKeys.GetString(785505605), EntryFlags.Default);
        Register(EntryKeys.GetString(785505578), EntryFlags.Default);
    }

    [SpecialName]
    public override Type ModelType() => 
        modelType;

    [SpecialName]
    protected override Type ServiceType() => 
        ServiceEntry;
}
