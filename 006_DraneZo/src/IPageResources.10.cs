internal interface IPageResources
: global::INodeGroup, global::aafi
{
    /// <summary>
    /// Returns the public DraneZo.Resources type directly.
    /// </summary>
    DraneZo.Resources Resources();
}
