/// <summary>
/// Script-visible holder of an HTTP session and a second slot, both readable and replaceable.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible((CompatibilityLevel)3)]
internal interface IPairHolder
{
	HttpSession GetSession();

	void SetSession(HttpSession session);

	ISecondSlot GetSecond();

	void SetSecond(ISecondSlot slot);
}
