/*
 * Input kinds, numbered from 1 and upward in declaration order.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[Config(ElementFlags.Visible)]
internal enum InputType
{
    /// <summary>
    /// Hidden is 1, Text is 2, and so on up to Button at 22. No member is 0, so default(InputType)
    /// has no name.
    /// </summary>
    Hidden = 1,

    Text,

    Search,

    Telephone,

    Url,

    Email,

    Password,

    Date,

    Month,

    Week,

    Time,

    LocalDateTime,

    Number,

    Range,

    Color,

    Checkbox,

    Radio,

    File,

    Submit,

    Image,

    Reset,

    Button
}
