sealed partial class CloneFactory : XmlValueNode
{
    /// <summary>
    /// Returns a new CloneFactory built from this node's current GetContent value.
    /// </summary>
    internal override CloneResult CreateClone ()
    {
        return new CloneFactory ( GetContent () );
    }
}
