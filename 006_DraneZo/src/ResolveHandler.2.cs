/// <summary>
/// Delegate taking a string, a jvr and a jvr array, returning a jvr.
/// </summary>
internal delegate jvr ResolveHandler(string arg0, jvr arg1, jvr[] arg2);
