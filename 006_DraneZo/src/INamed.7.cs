using System; internal interface INamed { string GetName(); }
