using System.Collections.Generic; using System; internal interface IPredicateSet { bool Test(bmu key, qfn<object> predicate); IPredicateSet With(bmu key, object value); }
