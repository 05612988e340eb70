/// <summary>
/// Abstract base that checks a ColorSpace3 and returns pass or fail.
/// </summary>
internal abstract class ValidatorBase {
  public abstract bool Validate(ColorSpace3 colorSpace);
}
