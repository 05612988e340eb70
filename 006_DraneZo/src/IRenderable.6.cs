/// <summary>
/// ITreeNode with a Name getter and a Style that returns NodeOwner; Subtitle and Owner each take a
/// value and return nothing.
/// </summary>
internal interface IRenderable : ITreeNode
{
    global::System.String Name();

    void Subtitle(global::System.String p0);

    global::NodeOwner Style();

    void Owner(global::NodeOwner p0);
}
