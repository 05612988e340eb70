/// <summary>
/// Four settable double edges (top, right, bottom, left) layered on a batch collection, dictionary
/// item, enumerable of dictionary items and scene node.
/// </summary>
internal interface IBoxSpacing : IBatchCollection, IDictionaryItem, System.Collections.Generic.IEnumerable<IDictionaryItem>, System.Collections.IEnumerable, ISceneNode
{
    double GetTop();

    void SetTop(double arg0);

    double GetRight();

    void SetRight(double arg0);

    double GetBottom();

    void SetBottom(double arg0);

    double GetLeft();

    void SetLeft(double arg0);
}
