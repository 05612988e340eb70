/// <summary>
/// Returns a value and accepts an object sink as its listener.
/// </summary>
interface IValueAccessor {
 object GetValue () ; 
 void SetListener(IObjectSink2 listener) ; 
}
