/*
 * Declares COM-visible get and set pairs for name, value, label, target and an active flag, plus a
 * read-only format.
 */
using System.Runtime.InteropServices;

[pmt(kar.Interface)]
[ComVisible(true)]
internal interface IHyperlinkInfo
{
	string GetName();

	void SetName(string value);

	string GetValue();

	void SetValue(string value);

	string GetLabel();

	void SetLabel(string value);

	tzq GetTarget();

	void SetTarget(tzq value);

	fbo GetFormat();

	bool IsActive();

	void SetActive(bool value);
}
