/// <summary>
/// Three Load overloads take a dpm plus an IStreamProvider, a string or a Stream, and all return
/// lii&lt;pmd.pme, dpm&gt;.
/// </summary>
[pmt((kar)2)]
internal interface Loader
{
	lii<pmd.pme, dpm> Load(dpm p0, IStreamProvider p1);

	lii<pmd.pme, dpm> Load(dpm p0, string p1);

	lii<pmd.pme, dpm> Load(dpm p0, System.IO.Stream p1);
}
