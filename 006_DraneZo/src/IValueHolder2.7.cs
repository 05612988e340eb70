/// <summary>
/// Typed IValueHolder extension with a getter and a setter of T.
/// </summary>
internal interface IValueHolder2<T>:IValueHolder{
T GetValue();
void SetValue(T value);
}
