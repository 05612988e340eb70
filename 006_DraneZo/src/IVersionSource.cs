/// <summary>
/// Reports version text, a description and a tgu kind.
/// </summary>
internal interface IVersionSource
{
    string GetVersionInfo();

    string GetDescription();

    tgu GetKind();
}
