using System.Collections.Generic; using System; internal interface IEnumerableCounter<T> : System.Collections.Generic.IEnumerable<T> { int GetCount(); }
