using System; internal interface IIndexTable { uint IndexOf(wur item); void Swap(uint first, uint second); wur GetAt(uint index); wur GetFirst(uint index); wur GetBetween(xe key, uint index); }
