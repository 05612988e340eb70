/// <summary>
/// Two Next overloads that return a kzy, with or without a current kzy supplied.
/// </summary>
[qgm((lff)2)]
internal interface IChainLink
{
	kzy Next();

	kzy Next(kzy current);
}
