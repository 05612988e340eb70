/// <summary>
/// Page-number index entry that reports the PageNumber node kind and stores a settable page number.
/// </summary>
internal sealed class EncryptionRevision : IPageIndex {
	private int pageNumber;

	CryptRevision IPageIndex.GetPageNode() {
		return CryptRevision.PageNumber;
	}

	public int GetPageNumber() {
		return pageNumber;
	}

	public void SetPageNumber(int value) {
		pageNumber = value;
	}
}
