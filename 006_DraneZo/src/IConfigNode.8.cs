/*
 * Tree node of settings that reports its path, name, raw value and keys, reaches children by name
 * or all at once, and converts either its own value (Read methods) or a keyed entry (Get methods)
 * to bool, int, long, float or string. Every typed reader has a plain form and a form that also
 * takes a defaultValue of the same type.
 */
using System.Runtime.CompilerServices;

       internal interface IConfigNode
    {
        bool ReadBool();
        int ReadInt();
        long ReadLong();
        string GetPath();
        string GetName();
        string GetValue();
        string ReadString();
        string[] GetKeys();
        IConfigNode GetChild(string name);
        IConfigNode GetChild(string name , bool create);
        IConfigNode[] GetChildren();
        IConfigNode[] GetChildren(string name);
        string GetString(string key);
        bool GetBool(string key);
        float ReadFloat();
        float GetFloat(string key);
        int GetInt(string key);
        bool GetBool(string key , bool defaultValue);
        float ReadFloat(float defaultValue);
        float GetFloat(string key , float defaultValue);
        int GetInt(string key , int defaultValue);
        int ReadInt(int defaultValue);
        long ReadLong(long defaultValue);
        string ReadString(string defaultValue);
        string GetString(string key , string defaultValue);
        long GetLong(string key , long defaultValue);
        long GetLong(string key);
        bool ReadBool(bool defaultValue);
    }
