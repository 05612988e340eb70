using System; internal interface ITypeResolver { bool TryResolveType(dqq name, ref System.Type type); }
