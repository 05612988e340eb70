/// <summary>
/// Combinable uint bit flags: EmbeddedProfile is 1 and UseWithEmbeddedDataOnly is 2, so both set
/// together give 3.
/// </summary>
[System.Flags]
internal enum ShaderFlags : uint {
    EmbeddedProfile = 1u,
    UseWithEmbeddedDataOnly = 2u,
}
