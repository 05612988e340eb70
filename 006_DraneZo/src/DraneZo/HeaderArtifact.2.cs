using DraneZo.Text;
namespace DraneZo
{
    /// <summary>
    /// Represents extended Artifact class for a headers.
    /// </summary>
    public class HeaderArtifact:Artifact
{
  /// <summary>
  /// Initializes a new instance of the <see cref="T:DraneZo.HeaderArtifact" /> class.
  /// </summary>
  public HeaderArtifact() : base(Artifact.ArtifactType.Pagination, Artifact.ArtifactSubtype.Header)
  {
    // The base constructor fixes the type to Pagination and the subtype to Header. Headers then
    // default to top alignment.
    this.verticalAlignment = VerticalAlignment.Top;
  }

  internal override Artifact CreateInstance()
  {
    return new HeaderArtifact();
  }

  internal override void PrepareForm(XForm form)
  {
    // Without form properties the form dictionary is left untouched.
    if (this.GetFormProperties() == null)
      return;
    form.EngineObject.GetDictionary().Add(StringTable5.Lookup(-845035733), this.GetFormProperties());
  }
}
}
