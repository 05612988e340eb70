/// <summary>
/// Abstract jha that supplies two float arrays through separate getters.
/// </summary>
internal abstract class FloatArraySource : jha
{
    public abstract float[] GetFirstArray();

    public abstract float[] GetSecondArray();
}
