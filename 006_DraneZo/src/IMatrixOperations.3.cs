/// <summary>
/// Transforms an ICharSequence from a source to a target form, optionally through an explicit
/// int[][] matrix, and reports whether the transform is the identity.
/// </summary>
internal interface IMatrixOperations
{
  bool IsIdentity();

  ICharSequence ApplyTransform(ICharSequence text, string source, string target);

  ICharSequence ApplyTransform(
    ICharSequence text,
    int[][] matrix,
    string source,
    string target);
}
