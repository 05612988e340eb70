/// <summary>
/// Single-method contract that returns an int count.
/// </summary>
internal interface ICountable{int GetCount();}
