/// <summary>
/// Creates a text style from bold, italic, underline and strikeout flags, and loads, resets and
/// queries state flags.
/// </summary>
internal interface IStateFlags { TextStyle CreateState(bool bold, bool italic, bool underline, bool strikeout); void Reset(); bool IsActive(); bool IsReady(); bool IsValid(); void SetContext(xhx context); bool LoadFlags(System.Collections.Generic.Dictionary<string, ContextRef2> flags); bool HasChanges(); bool IsEmpty(); }
