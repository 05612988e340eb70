/// <summary>
/// Contract that supplies bitmap data through a single getter.
/// </summary>
internal interface IMatrixProvider
{
    IBitmapData GetMatrix();
}
