/// <summary>
/// Result that holds configuration values and a text description.
/// </summary>
internal interface IResultInfo {
    IConfigurationValues GetValues();
    string GetDescription();
}
