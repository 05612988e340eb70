/*
 * Returns a Parameter.
 */
#pragma warning disable 1591

internal interface ISource
{
    Parameter GetParameter();
}
