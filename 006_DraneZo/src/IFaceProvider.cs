/// <summary>
/// Returns arrays of uou faces and of mvn meshes.
/// </summary>
internal interface IFaceProvider
{
    uou[] GetFaces();

    mvn[] GetMeshes();
}
