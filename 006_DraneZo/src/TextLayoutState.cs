/*
 * Builds up text in a StringBuilder and caches the built string, dropping the cache on every
 * append so GetText rebuilds it. The class also carries metrics, a size and an offset. Width is
 * computed from the metrics for the current size on the first GetWidth call and then reused.
 * Because later SetSize or SetMetrics calls do not recompute it, set those values before asking
 * for the width.
 */
using System.Text;

internal class TextLayoutState
{
	private ioa metrics;

	private int size;

	private int offset;

	private bool widthComputed;

	private string cachedText;

	/// <summary>
	/// Holds double.MinValue until GetWidth computes the real width.
	/// </summary>
	private double width = -1.7976931348623157E+308;

	private StringBuilder builder = new StringBuilder();

	public TextLayoutState()
	{
		metrics = new ioa();
		size = 0;
		offset = 0;
	}

	internal void AppendChar(char A_0)
	{
		builder.Append(A_0);
		cachedText = null;
	}

	internal void AppendText(string A_0)
	{
		builder.Append(A_0);
		cachedText = null;
	}

	internal string GetText()
	{
		if (cachedText == null)
		{
			cachedText = builder.ToString();
		}
		return cachedText;
	}

	internal ioa GetMetrics()
	{
		return metrics;
	}

	internal void SetMetrics(ioa A_0)
	{
		metrics = A_0;
	}

	internal int GetSize()
	{
		return size;
	}

	internal void SetSize(int A_0)
	{
		size = A_0;
	}

	internal int GetOffset()
	{
		return offset;
	}

	internal void SetOffset(int A_0)
	{
		offset = A_0;
	}

	internal double GetWidth()
	{
		if (!widthComputed)
		{
			width = GetMetrics().clvi().dtkk(GetSize());
			widthComputed = true;
		}
		return width;
	}
}
