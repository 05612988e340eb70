/// <summary>
/// Handle is overloaded for tga, oqp and the nested xxf.xxg type.
/// </summary>
internal interface Handler
{
	void Handle(tga p0);

	void Handle(oqp p0);

	void Handle(xxf.xxg p0);
}
