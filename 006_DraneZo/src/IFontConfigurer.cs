/// <summary>
/// Configures the font builder that is passed in.
/// </summary>
internal interface IFontConfigurer
{
    void Configure(FontBuilder builder);
}
