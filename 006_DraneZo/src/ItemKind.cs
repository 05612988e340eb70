/// <summary>
/// Seven ordered kinds numbered 0 to 6, with Primary as the default value.
/// </summary>
internal enum ItemKind
{
    Primary,
    Secondary,
    Tertiary,
    Quaternary,
    Quinary,
    Senary,
    Septenary,
}
