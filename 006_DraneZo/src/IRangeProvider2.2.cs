/// <summary>
/// Supplies a stream key together with a byte transform.
/// </summary>
internal interface IRangeProvider2 {
    StreamKey GetKey();
    IByteTransform2 GetTransform();
}
