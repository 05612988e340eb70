/// <summary>
/// Script value accessor whose generic Unwrap is declared new.
/// </summary>
internal interface IWrapper : IScriptValueAccessor, fyg
{
    new object Unwrap<T_c>();
}
