/// <summary>
/// Unsigned flags for a profile: EmbeddedProfile 1 and UseWithEmbeddedDataOnly 2 can be combined
/// into 3.
/// </summary>
[System.Flags]
internal enum ProfileOptions : uint
{
    EmbeddedProfile = 1u,
    UseWithEmbeddedDataOnly = 2u,
}
