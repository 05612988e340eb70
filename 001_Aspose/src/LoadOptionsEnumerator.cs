/*
 * Walks an array of file names and gives one LowCodeLoadOptions per name. position starts at -1,
 * so MoveNext must be called before Current. Each MoveNext call advances position and returns
 * false once it passes the last name. Current returns default options, or a clone of the given
 * options with their values copied in. In both cases it then sets the file name and turns off
 * loading of custom properties.
 */
using Aspose.Cells.LowCode;

/// <summary>
/// Load Option Provide object.
/// </summary>
internal sealed class LoadOptionsEnumerator : AbstractLowCodeLoadOptionsProvider
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal readonly string[] Names;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly LowCodeLoadOptions options;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int position = -1;

	public LoadOptionsEnumerator(string[] files)
	{
        this.Names = files;
        this.options = null;
	}

    public LoadOptionsEnumerator(string[] files, LowCodeLoadOptions options)
    {
        this.Names = files;
        this.options= options;
    }

	/// <summary>
	/// Move next.
	/// </summary>
	/// <returns></returns>
	public override bool MoveNext()
	{
        position++;
        return position < Names.Length;
	}

    public override LowCodeLoadOptions Current
	{
		get
		{
			LowCodeLoadOptions op;
            if (this.options == null)
                op = new LowCodeLoadOptions();
            else
            {
                op = this.options.Clone();
				op.CopyFrom(this.options);
            }
          
            // Reading Current before MoveNext, or after MoveNext has returned false, indexes
            // outside Names and throws.
            op.InputFileName = Names[position];
            op.LoadCustomProperties = false;
            return op;
		}
	}
}
