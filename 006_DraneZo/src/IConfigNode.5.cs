/*
 * Reads configuration nodes as text, child nodes and typed values. Read methods act on the node
 * itself and Get methods on a named key. Each Or variant takes one extra argument of the same type
 * it returns.
 */
using DraneZo;

internal interface IConfigNode
{
	#region Read Methods
	string Read();
	string GetValue();
	string GetText();
	IConfigNode GetChild(string seperator);
	IConfigNode GetChild(string seperator, bool ignoreEmptyValues);
	IConfigNode[] GetChildren();
	IConfigNode[] GetChildren(string seperator);
	#endregion

	#region Get Methods
	/// <summary>
	/// Key names available to the keyed Get methods below.
	/// </summary>
	string[] GetKeys();

    string GetString(string key);
    int GetInt(string key);
    long GetLong(string key);
    float GetFloat(string key);
    bool GetBool(string key);
    #endregion

    string ReadString();
    int ReadInt();
    float ReadFloat();
    bool ReadBool();
    long ReadLong();
    string ReadStringOr(string value);
    int ReadIntOr(int value);
    long ReadLongOr(long value);
    float ReadFloatOr(float value);
    bool ReadBoolOr(bool value);

    string GetStringOr(string key, string value);
    int GetIntOr(string key, int value);
    long GetLongOr(string key, long value);
    float GetFloatOr(string key, float value);
    bool GetBoolOr(string key, bool value);
}
