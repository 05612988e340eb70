/// <summary>
/// Abstract transform: eight floats in and four floats out, plus a uhc pair mapped to one uhc.
/// </summary>
internal abstract class PathTransformBase
{
    public abstract void Transform(float arg0, float arg1, float arg2, float arg3, float arg4, float arg5, float arg6, float arg7, out float arg8, out float arg9, out float arg10, out float arg11);

    public abstract uhc Transform(uhc arg0, uhc arg1);
}
