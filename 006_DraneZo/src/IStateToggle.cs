/// <summary>
/// Five parameterless void operations; none returns a result, so their effects show only in the
/// implementer's state.
/// </summary>
internal interface IStateToggle
{
  void ApplyCharCodeMapping();

  void ApplyEncodingFix();

  void ApplySpacedNameFix();

  void RebuildFontProgram();

  void ValidateAndFix();
}
