using System; internal interface IContentAdder { void Add(pe item); void Add(taj item); void Add(bnc.bnd item); }
