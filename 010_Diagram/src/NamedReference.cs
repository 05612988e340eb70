/// <summary>
/// Pairs a string name with a TransformMatrix; the name can be changed later, but the matrix is
/// fixed at construction.
/// </summary>
internal sealed class NamedReference {

  private TransformMatrix reference;

  private string name = string.Empty;

  #region 構築

  public NamedReference(string e, TransformMatrix f) {
    name = e;
    reference = f;
  }

  #endregion

  #region プロパティ

  public string Name() {
    return name;
  }

  public void Name(string name)
  {
    this.name = name;
  }

  public TransformMatrix Reference() {
    return reference;
  }

  #endregion
}
