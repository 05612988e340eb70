/*
 * Uint enum naming vendors and systems, each backed by a fixed 32-bit code, with Unknown at 0 so
 * an unset value reads as Unknown.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal enum VendorTag : uint {
    Macintosh = 1095782476u,
    Microsoft = 1297303124u,
    Solaris = 1398099543u,
    Sgi = 1397180704u,
    Taligent = 1413959252u,
    Unknown = 0u,
}
