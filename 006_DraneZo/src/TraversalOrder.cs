/// <summary>
/// Nine numbered options, Option0 through Option8; Option0 is the default zero value.
/// </summary>
internal enum TraversalOrder
{
  Option0,
  Option1,
  Option2,
  Option3,
  Option4,
  Option5,
  Option6,
  Option7,
  Option8,
}
