/*
 * Pairs a stream transform as primary with a bytes transform as secondary.
 */
#pragma warning disable CS1591
internal interface IResourcePair
{
	IStreamTransform GetPrimary();

	IBytesTransform GetSecondary();
}
#pragma warning restore CS1591
