/// <summary>
/// Builds an aanm from an rbe, from an rbe with a qvf, or from qha, string, rbe and qvf.
/// </summary>
internal interface IComposer
{
    aanm Compose(rbe p0);
    aanm Compose(rbe p0, qvf p1);
    aanm Compose(qha p0, string p1, rbe p2, qvf p3);
}
