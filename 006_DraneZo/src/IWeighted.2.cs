/// <summary>
/// Reports a count and weight, and gives the index of a FaceOptions item.
/// </summary>
internal interface IWeighted
{
    int GetCount();
    double GetWeight();
    int IndexOf(FaceOptions options);
}
