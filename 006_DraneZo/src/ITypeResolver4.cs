/// <summary>
/// Tries binding an object within a Context6, reporting success and outputting a ScriptValue2.
/// </summary>
internal interface ITypeResolver4 {
    bool TryBind(Context6 context, object value, out ScriptValue2 result);
}
