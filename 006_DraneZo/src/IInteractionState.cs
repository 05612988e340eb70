/// <summary>
/// Interaction state with hit tests by name or by point, reset, clear, merge and count.
/// </summary>
interface IInteractionState {
  void Reset () ; 
  bool HitTest ( string name) ; 
  bool HitTest (float x, float y) ; 
  void  Clear () ; 
  void Merge  ( IInteractionState other ) ; 
  int  Count () ; 
}
