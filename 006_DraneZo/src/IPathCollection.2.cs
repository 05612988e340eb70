/// <summary>
/// Read access to an origin, five ggj values and a closing vfq value.
/// </summary>
internal interface IPathCollection {
  xcg GetOrigin();
  ggj GetFirst();
  ggj GetSecond();
  ggj GetThird();
  ggj GetFourth();
  ggj GetFifth();
  vfq GetClose();
}
