/// <summary>
/// Holds an integer that starts at 10, a flag that starts false and a time span that starts at 60
/// seconds. The constructor sets these defaults through the public setters. The setters store
/// whatever they are given without checks, so zero, negative or unusual values are kept as is.
/// </summary>
internal sealed class RetryPolicy : FactoryBase, IIntegerProperty, ITimeSpanHolder
{
private int value;
private bool flag;
private System.TimeSpan timeSpan;

public RetryPolicy() {
SetValue(10);
SetTimeSpan(System.TimeSpan.FromSeconds(60d));
}

[System.Runtime.CompilerServices.SpecialName]
public int GetValue() {
return value;
}

[System.Runtime.CompilerServices.SpecialName]
public void SetValue(int value) {
this.value = value;
}

[System.Runtime.CompilerServices.SpecialName]
public bool GetFlag() {
return flag;
}

[System.Runtime.CompilerServices.SpecialName]
public void SetFlag(bool flag) {
this.flag = flag;
}

[System.Runtime.CompilerServices.SpecialName]
public System.TimeSpan GetTimeSpan() {
return timeSpan;
}

[System.Runtime.CompilerServices.SpecialName]
public void SetTimeSpan(System.TimeSpan timeSpan) {
this.timeSpan = timeSpan;
}
}
