/*
 * tuh node that holds one other tuh in its Inner field.
 */
#nullable disable
internal sealed class WrapperNode : tuh
{
  internal tuh Inner;
}
