using System; internal interface IFilterSet { void Apply(nlj filter, bool enabled); void Add(nlj filter); void Remove(nlj filter); void Clear(); }
