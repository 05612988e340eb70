/// <summary>
/// Four parameterless getters, each returning a single float, form this contract.
/// </summary>
internal interface IMetricsProvider
{
    float GetVar_value();

    float GetF_value();

    float GetFv_value();

    float GetVu_value();
}
