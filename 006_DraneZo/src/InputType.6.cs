/*
 * COM-visible form input kinds numbered from one with Hidden, so zero names no member.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level1)]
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
	Button
}
