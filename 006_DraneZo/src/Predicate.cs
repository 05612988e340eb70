using System; internal delegate bool Predicate<T>(T item);
