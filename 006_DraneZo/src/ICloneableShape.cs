/// <summary>
/// Declares a deep copy that returns a Node5.
/// </summary>
internal interface ICloneableShape {
    Node5 DeepCopy();
}
