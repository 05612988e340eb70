/// <summary>
/// Combine yields a Vector3 from two; Blend takes three, returning nothing.
/// </summary>
internal interface IMerger2 {
    Vector3 Combine(Vector3 first, Vector3 second);
    void Blend(Vector3 first, Vector3 second, Vector3 third);
}
