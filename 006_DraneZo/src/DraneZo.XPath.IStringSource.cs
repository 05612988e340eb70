/// <summary>
/// Supplies strings either as a whole array or as a single value.
/// </summary>
interface IStringSource
{
    string[] GetValues();
    string GetValue();
}
