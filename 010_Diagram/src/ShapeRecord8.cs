/// <summary>
/// Text node record whose base receives 1, a StringTable string and 16468.
/// </summary>
sealed class ShapeRecord8 : TextNodeBase
{
    public ShapeRecord8()
        : base(1, StringTable.GetString2(-231447771), 16468U)
    {
    }
}
