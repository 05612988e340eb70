/// <summary>
/// Identifies a platform vendor by a fixed uint code, with Unknown as zero and therefore the
/// default.
/// </summary>
internal enum VendorId : uint {
    Macintosh = 1095782476u,
    Microsoft = 1297303124u,
    Solaris = 1398099543u,
    Sgi = 1397180704u,
    Taligent = 1413959252u,
    Unknown = 0u
}
