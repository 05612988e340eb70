using System.IO; using System; internal interface ICounter { int GetCount(); void SetCount(int count); int GetLimit(); void SetLimit(int limit); }
