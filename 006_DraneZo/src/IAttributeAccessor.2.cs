/// <summary>
/// Reads named values and child nodes from a tree of attribute accessors, with typed getters for
/// string, int, long, float and bool.
/// </summary>
internal 
    interface IAttributeAccessor {
        string GetString() ;
        string GetValue() ;
        string GetName() ;
        IAttributeAccessor GetChild(string  name) ;
        IAttributeAccessor GetChild(string  name,bool  create) ;
        IAttributeAccessor[]  GetChildren() ;
        IAttributeAccessor[]  GetChildren(string  name) ;
        string[]  GetNames() ;
        string GetString(string  name) ;
        /// <summary>
        /// The int, long, float and bool getters each have four forms: no argument, a name, a
        /// fallback value, or a name and a fallback.
        /// </summary>
        int GetInt(string  name) ;
        long GetLong(string  name) ;
        float GetFloat(string  name) ;
        bool GetBool(string  name) ;
        string GetText() ;
        int GetInt() ;
        float GetFloat() ;
        bool GetBool() ;
        long GetLong() ;
        string GetText(string  defaultValue) ;
        int GetInt(int  defaultValue) ;
        long GetLong(long  defaultValue) ;
        float GetFloat(float  defaultValue) ;
        bool GetBool(bool  defaultValue) ;
        string GetString(string  name,string  defaultValue) ;
        int GetInt(string  name,int  defaultValue) ;
        long GetLong(string  name,long  defaultValue) ;
        float GetFloat(string  name,float  defaultValue) ;
        bool GetBool(string  name,bool  defaultValue) ;
    }
