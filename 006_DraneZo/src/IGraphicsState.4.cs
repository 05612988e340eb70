/// <summary>
/// Document element that resolves an index within a lio context and applies a pur state. It exposes
/// three optional jcn values, each with its own Has check, and three gmv groups.
/// </summary>
internal interface IGraphicsState : IDocumentElement, fer
{
    int Resolve(int index, lio context);
    void Apply(pur state);
    jcn GetPrimary();
    bool HasPrimary();
    jcn GetSecondary();
    bool HasSecondary();
    jcn GetTertiary();
    bool HasTertiary();
    gmv GetFirstGroup();
    gmv GetSecondGroup();
    gmv GetThirdGroup();
}
