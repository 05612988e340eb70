/// <summary>
/// COM-visible list of form input kinds numbered from 1, so Hidden is 1, Text is 2 and Button is
/// 22, and no member is 0.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Level1)]
internal enum InputType
{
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
	Button,
}
