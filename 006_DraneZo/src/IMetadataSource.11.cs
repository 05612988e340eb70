/// <summary>
/// Returns metadata as btj or as dfu through two parameterless getters.
/// </summary>
internal interface IMetadataSource
{
    btj GetMetadataShort();

    dfu GetMetadataFull();
}
