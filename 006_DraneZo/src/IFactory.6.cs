using System; internal interface IFactory<T> where T : class { T Create(); bool Accept(T item); }
