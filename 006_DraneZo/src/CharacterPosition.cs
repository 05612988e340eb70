/// <summary>
/// Groups an X and Y position with a long offset.
/// </summary>
internal sealed class CharacterPosition
{
    public int PositionX;

    public int PositionY;

    public long Offset;
}
