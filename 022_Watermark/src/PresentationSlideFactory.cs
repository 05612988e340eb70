/// <summary>
/// Makes searches of this kind use the notes search, returning a new provider on every call.
/// </summary>
internal sealed class PresentationSlideFactory : PresentationContentSearch
{
  [System.Runtime.CompilerServices.SpecialName]
  protected override SearchProvider<GalnoRas.Watermark.Contents.Presentation.PresentationBaseSlide> GetSlideType()
  {
    return new PresentationNotesSearch();
  }
}
