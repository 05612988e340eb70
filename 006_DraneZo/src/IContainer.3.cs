/// <summary>
/// Single-method contract exposing an object's ContainerContent.
/// </summary>
internal interface IContainer {
    ContainerContent GetContent();
}
