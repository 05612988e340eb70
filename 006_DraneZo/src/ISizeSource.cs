/// <summary>
/// Supplies integer width and height, each read through its own getter.
/// </summary>
internal interface ISizeSource
{

    int GetWidth();

    int GetHeight();
}
