/*
 * Each true result flips isError, and every result sets isPresent. A false result leaves isError
 * alone, so an even number of trues clears it. Resize clears both flags.
 */
#nullable disable
internal sealed class ToggleTracker : ConditionEvaluator
{
  protected override void SetResult(bool value)
  {
    this.isPresent = true;
    if (this.isError)
    {
      if (value)
      {
        this.isError = false;
        return;
      }
    }
    else if (value)
      this.isError = true;
  }

  public override void Resize(int width, int height)
  {
    this.isPresent = false;
    this.isError = false;
  }
}
