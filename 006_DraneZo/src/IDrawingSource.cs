/// <summary>
/// Supplies a descriptor, resources, matrix and clip, typed ueb, brj, rgs and tlz.
/// </summary>
internal interface IDrawingSource
{
  ueb GetDescriptor();

  brj GetResources();

  rgs GetMatrix();

  tlz GetClip();
}
