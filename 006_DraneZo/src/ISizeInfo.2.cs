using System; internal interface ISizeInfo { int GetWidth(); string GetName(); }
