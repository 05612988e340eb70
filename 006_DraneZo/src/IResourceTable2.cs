/// <summary>
/// Indexed annotation table with existence checks, a current entry and a snapshot.
/// </summary>
internal interface IResourceTable2
{
    IAnnotationRecord GetItem(int index);

    IAnnotationRecord GetEntry(int index);

    bool HasEntry(int index);

    IAnnotationRecord GetCurrent();

    INumericValue2 GetSnapshot();
}
