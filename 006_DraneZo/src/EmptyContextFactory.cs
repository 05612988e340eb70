/// <summary>
/// Supplies an empty value binding as the context and leaves the given page context untouched.
/// </summary>
internal sealed class EmptyContextFactory : WrapperBase2<ExportDefault>
{
  protected override void ApplyContext(PageContext2 context)
  {
  }

  protected override ValueBinding2 CreateContext(PageContext2 context)
  {
    return ValueBinding2.GetEmpty();
  }
}
