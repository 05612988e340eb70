/// <summary>
/// Keeps a fixed list of seventeen suite codes and, when asked for cipher suites, passes adgz() and
/// that list to BinaryHelper3.bhlu.
/// </summary>
internal abstract class CipherSuiteSelector : keq
{
	private static readonly int[] cipherSuites = new int[17]
	{
		4865, 4867, 49195, 52393, 49187, 49161, 49199, 52392, 49191, 49171,
		158, 52394, 103, 51, 156, 60, 47
	};

	public CipherSuiteSelector(em context)
		: base(context)
	{
	}

	protected override int[] GetCipherSuites()
	{
		return BinaryHelper3.bhlu(adgz(), cipherSuites);
	}
}
