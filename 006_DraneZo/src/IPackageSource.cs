/// <summary>
/// Returns fonts, routes, styles, scripts, metadata and assets objects.
/// </summary>
internal interface IPackageSource
{
    IResultBuilder GetFonts();

    IRouteResolver GetRoutes();

    xda GetStyles();

    IRecordFactory GetScripts();

    IEntityList GetMetadata();

    xdm GetAssets();
}
