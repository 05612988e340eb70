/*
 * Reports whether something is enabled.
 */
#pragma warning disable 1591

internal interface IEnableable
{
    bool IsEnabled();
}
