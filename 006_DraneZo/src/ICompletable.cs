internal interface ICompletable
{
    /// <summary>
    /// IsFinished lets callers check state before calling Finish again.
    /// </summary>
    bool IsFinished();

    void Finish();
}
