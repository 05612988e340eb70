/// <summary>
/// Script-visible HTML input types numbered one to twenty-two, from Hidden through Button. No
/// member has the value zero, so default(InputType) matches none of them.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ComInterfaceType(ComponentPriority.Low)]
internal enum InputType
{
    Hidden = 1,
    Text = 2,
    Search = 3,
    Telephone = 4,
    Url = 5,
    Email = 6,
    Password = 7,
    Date = 8,
    Month = 9,
    Week = 10,
    Time = 11,
    LocalDateTime = 12,
    Number = 13,
    Range = 14,
    Color = 15,
    Checkbox = 16,
    Radio = 17,
    File = 18,
    Submit = 19,
    Image = 20,
    Reset = 21,
    Button = 22
}
