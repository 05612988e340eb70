/// <summary>
/// A LabeledIntToken built from 1, a fixed label and 1073741916.
/// </summary>
internal sealed class DeletedRecord : LabeledIntToken
{
  public DeletedRecord()
    : base(1, StringTable.GetString2(-231447702), 1073741916)
  {
  }
}
