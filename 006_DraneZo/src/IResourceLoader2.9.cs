/// <summary>
/// Loads a Stream by string value and exposes a scale provider and a float.
/// </summary>
internal interface IResourceLoader2
{
    IScaleProvider GetGetNames();

    float GetArtifacts();

    System.IO.Stream GetDroneSetup(string value);
}
