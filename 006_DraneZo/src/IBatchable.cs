/// <summary>
/// Declares a begin call and an end call for grouping work into a batch.
/// </summary>
internal interface IBatchable
{
  void BeginBatch();

  void EndBatch();
}
