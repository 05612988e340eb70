/// <summary>
/// Supplies a DataPayload through a single accessor.
/// </summary>
interface IDataSource3 {
  DataPayload Source();
}
