/// <summary>
/// Maps one int to another and combines two ints into one.
/// </summary>
internal interface IIntTransform {
  int Scale ( int     value            ) ; 
  int Combine ( int     first, int     second ) ; 
}
