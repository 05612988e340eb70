/*
 * COM-visible enum of HTML input types numbered 1 to 22, so default zero names no member.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ApiVersion(ApiVersionKind.Version1)]
internal enum InputType {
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
