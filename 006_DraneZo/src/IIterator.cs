/// <summary>
/// Java-style iterator: HasNext, Next returning T, and an argument-free Remove.
/// </summary>
internal interface IIterator<T> {
  bool HasNext () ; 
  T   Next   () ; 
  void Remove    () ; 
}
