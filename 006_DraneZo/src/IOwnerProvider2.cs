/*
 * A single getter that returns an OwnerReference.
 */
#nullable disable
internal interface IOwnerProvider2
{
  OwnerReference GetOwner();
}
