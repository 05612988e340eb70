using System; internal interface IPatternVisitor { void Visit(rxx pattern, IFilterSet filters); }
