/// <summary>
/// Reports through one method whether something is supported.
/// </summary>
internal interface ISupportCheck {
    bool IsSupported();
}
