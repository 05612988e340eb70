/// <summary>
/// Binds a value onto an action target, with the value's System.Type passed explicitly.
/// </summary>
internal interface IBinder {
    void Bind(IActionTarget target, object value, System.Type type);
}
