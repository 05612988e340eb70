/*
 * Gives a script value together with its JsTypeFlags type.
 */
#pragma warning disable 1591

internal interface IStyleSource
{
    JsTypeFlags GetValueType();

    ScriptValue GetValue();
}
