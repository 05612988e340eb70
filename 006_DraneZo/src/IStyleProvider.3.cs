using DraneZo;

/// <summary>
/// Pairs a style's name with its resolved values.
/// </summary>
internal interface IStyleProvider
{
    IStyleValues GetStyleValues();

    string GetName();
}
