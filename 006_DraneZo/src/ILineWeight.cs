/*
 * Single getter returning a line weight as a float.
 */
#nullable disable
internal interface ILineWeight
{
  float GetWeight();
}
