/// <summary>
/// Registers the PDF services on a service collection; initialization does nothing.
/// </summary>
internal struct LayerVisitor : IElementRewriter
{
  public void Configure(IServiceCollection services)
  {
    PdfServiceExtensions.AddPdfServices(services);
  }

  public void Initialize(ConfigurationOptions options)
  {
  }
}
