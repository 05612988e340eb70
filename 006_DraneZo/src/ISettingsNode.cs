/*
 * Tree of settings nodes, each with a key, path and text and with children found by name. GetChild
 * takes a flag that says whether a missing child is created. Typed values are read two ways: Get
 * methods read a named key, and Read methods read the node's own value. Each typed reader has an
 * overload that takes a default value.
 */
using System.Drawing.Imaging;
using System.Drawing.Text;


internal interface ISettingsNode
{
    string GetKey();
    string GetPath();
    string GetText();
    ISettingsNode GetChild(string name);
    ISettingsNode GetChild(string name, bool create);
    ISettingsNode[] GetChildren();
    ISettingsNode[] GetChildren(string name);
    string[] GetKeys();
    string GetString(string key);
    int GetInt(string key);
    long GetLong(string key);
    float GetFloat(string key);
    bool GetBool(string key);
    string ReadString();
    int ReadInt();
    float ReadFloat();
    bool ReadBool();
    long ReadLong();
    string ReadString(string defaultValue);
    int ReadInt(int defaultValue);
    long ReadLong(long defaultValue);
    float ReadFloat(float defaultValue);
    bool ReadBool(bool defaultValue);
    string GetString(string key, string defaultValue);
    int GetInt(string key, int defaultValue);
    long GetLong(string key, long defaultValue);
    float GetFloat(string key, float defaultValue);
    bool GetBool(string key, bool defaultValue);
}
