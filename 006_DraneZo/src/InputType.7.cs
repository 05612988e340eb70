/*
 * COM-visible, read-only enum of form input kinds numbered from 1, so the default value 0 matches
 * no member.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[RemoteAccess(AccessFlags.Read)]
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
