/// <summary>
/// Builds an aanp result from a qq context and one of four source types: aacq, abkq, bzc or zzu.
/// Each type has two overloads, one taking a string path and one taking an IPackageStore.
/// </summary>
internal interface ICompositor
{
	aanp Compose(qq context, aacq source, string path);

	aanp Compose(qq context, aacq source, IPackageStore store);

	aanp Compose(qq context, abkq source, string path);

	aanp Compose(qq context, abkq source, IPackageStore store);

	aanp Compose(qq context, bzc source, string path);

	aanp Compose(qq context, bzc source, IPackageStore store);

	aanp Compose(qq context, zzu source, string path);

	aanp Compose(qq context, zzu source, IPackageStore store);
}
