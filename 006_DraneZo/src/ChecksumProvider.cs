/// <summary>
/// Checksums the whole bcqz() array with bcrb() and returns the result in an ieg with bwny set to
/// true.
/// </summary>
internal sealed class ChecksumProvider : ChecksumProviderBase
{
	protected override ieg __nf25cabe835b7158b1845ae71()
	{
		int checksum = bcrb().__n73d9eee67a69db09a2974183(bcqz(), 0, bcqz().Length);
		var result = new ieg();

        result.bwny = true;
        result.bwnz = checksum;

        return result;
	}

}
