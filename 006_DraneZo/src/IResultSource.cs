/// <summary>
/// Queries kyg results by an rtx range or an aby key.
/// </summary>
internal interface IResultSource {
  System.Collections.Generic.IEnumerable<global::kyg> QueryByRange(global::rtx range);
  System.Collections.Generic.IEnumerable<global::kyg> QueryByKey(global::aby key);
}
