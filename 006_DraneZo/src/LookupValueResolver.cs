/// <summary>
/// Parses paint from s with ReadPaintWithAlpha, also passing a value read from the session's
/// container.
/// </summary>
sealed class LookupValueResolver : ValueResolverBase<BrushPaint> {
  #region " Methods "

  protected override BrushPaint Parse(IEditSession settings, string s) {
    return ReadPaintWithAlpha(settings, s, settings.GetContainer().__naba97e9cfed33a3e6bcc03ed());
  }

  #endregion
}
