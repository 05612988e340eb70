/*
 * Holds one PdfObjectWrapper, either parsed from text or passed in, exposes it as an IUrlPair and
 * forwards item requests to it, returning a new empty list when nothing is held.
 */
using System.Collections.Generic;

internal sealed class ContentWrapper
{
	private readonly PdfObjectWrapper m_wrapped;

	public ContentWrapper(string text)
	{
		m_wrapped = PdfObjectWrapper.Parse(text);
	}

	internal ContentWrapper(PdfObjectWrapper wrapped)
	{
		m_wrapped = wrapped;
	}

	public IUrlPair GetWrapped()
	{
		return m_wrapped;
	}

	internal IList<Token> GetItems(StateForCertification state)
	{
		if (m_wrapped == null)
		{
			return new List<Token>();
		}
		return m_wrapped.GetItems(state);
	}
}
