/// <summary>
/// A single parameterless IsFlagged method that returns a Boolean.
/// </summary>
internal interface IFlagged2
{
    System.Boolean IsFlagged();
}
