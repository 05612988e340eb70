/// <summary>
/// Maps a short code to a StringTable message: 1 and 2 get their own entries and any other value
/// gets a shared default. A second method appends the number itself between two more table strings.
/// </summary>
internal abstract class ErrorDescriptions
{
    protected ErrorDescriptions()
    {

    }

    public static string GetDescription(short axis)
    {
        switch (axis)
        {
            case 1:
                return StringTable.xjd(-301605491);

            case 2:
                return StringTable.xjd(-301605382);

            default:
                return StringTable.xjd(-301438206);
        }
    }

    public static string GetDescriptionWithCode(short axis)
    {
        return GetDescription(axis) + StringTable.xjd(-301355190) + axis.ToString() + StringTable.xjd(-301355198);
    }
}
