/// <summary>
/// Three boolean flags, dirty, open and locked, each with its own getter and setter.
/// </summary>
interface IFlagSet2 {
  bool  IsDirty  () ; 
 void SetDirty   ( bool dirty   ) ; 
 bool IsOpen () ; 
 void SetOpen  ( bool open   ) ; 
 bool IsLocked  () ; 
 void SetLocked   ( bool locked   ) ; 
}
