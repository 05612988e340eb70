/// <summary>
/// Gets and sets an lvj layer and exposes tgb bounds.
/// </summary>
internal interface ILayerHolder
{
    void SetLayer(lvj p0);

    lvj GetLayer();

    tgb GetBounds();
}
