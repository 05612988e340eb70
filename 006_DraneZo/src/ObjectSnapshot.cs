/// <summary>
/// Keeps an original OutlineData and a clone made once at construction, returning each by
/// reference.
/// </summary>
internal sealed class ObjectSnapshot
{
    private OutlineData m_WorkingCopy;
    private OutlineData m_Original;

    public ObjectSnapshot(OutlineData original)
    {
        m_Original = original;
        m_WorkingCopy = (OutlineData)m_Original.Clone();
    }

    public OutlineData GetWorkingCopy()
    {
        return m_WorkingCopy;
    }

    public OutlineData GetOriginal()
    {
        return m_Original;
    }
}
