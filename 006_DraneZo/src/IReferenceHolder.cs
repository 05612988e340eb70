/// <summary>
/// Adds a settable ReferenceTarget to the IStyledItem contract.
/// </summary>
internal interface IReferenceHolder : IStyledItem
{
    ReferenceTarget GetReference();
    void SetReference(ReferenceTarget reference);
}
