/*
 * Builds an hwy node from a byte, two strings, two objects and a uim value.
 */
#nullable disable
internal interface INodeFactory
{
  hwy CreateNode(
    byte p0,
    string p1,
    string p2,
    object p3,
    object p4,
    uim p5);
}
