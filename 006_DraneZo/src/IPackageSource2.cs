/// <summary>
/// Supplies a package as an IStringFlags value through GetPackage.
/// </summary>
internal interface IPackageSource2
{
    IStringFlags GetPackage();
}
