using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Specialized collection class for storing strings.
/// </summary>
[ComVisible(true)]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IStringList : IEnumerable<string>
{
	string GetKeyName();
	/// <summary>
	/// Returns a long, so the total can exceed int.MaxValue.
	/// </summary>
	long GetTotalLength();
	string this[int slot]
	{ get;
	}
	void Add(string value);
	void Remove(string item);
}
