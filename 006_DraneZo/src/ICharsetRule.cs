/// <summary>
/// Scriptable CSS rule exposed as CSSCharsetRule; it extends ICssRule with a read-write encoding
/// string whose C# name is Encoding2.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[DomNameAttribute("CSSCharsetRule")]
[PriorityAttribute((PriorityLevel)3)]
internal interface ICharsetRule : ICssRule
{
	[DomNameAttribute("encoding")]
	string Encoding2
	{
		get;
		set;
	}

}
