/// <summary>
/// Callback that receives a list of segments and a context.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Provider(ProviderKind.Full)]
internal delegate void SegmentListHandler(System.Collections.Generic.IList<gfl> segments, rif context);
