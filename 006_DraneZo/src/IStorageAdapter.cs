/// <summary>
/// Loads and stores by string name against ChildNode values, and saves style sheets.
/// </summary>
internal interface IStorageAdapter
{
    ogd Load(string p0, ChildNode p1);
    Context Store(string p0, ChildNode p1);
    IReadinessTarget GetTarget(Context p0);
    void Save(ICssStyleSheet p0, string p1);
}
