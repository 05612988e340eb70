using System.Text;

/// <summary>
/// Node that collects the output of its child writer
/// </summary>
internal sealed class ItemCollector : GuardedDecoder
{
    /// <summary>
    /// Collected items
    /// </summary>
    private ContextHolder list_of_expected_properties;

    ///<summary>
    ///Constructor
    ///</summary>
    ///<param name="innerReader">options</param>
    ///<param name="parentNode">parent node</param>
    ///<param name="createNewAttributeList">passed to the child writer</param>
    public ItemCollector(ParseOptions innerReader, GuardedDecoder parentNode, bool createNewAttributeList) : base(innerReader, parentNode)
    {
        // The Suffixes and Prefixes byte patterns are ASCII-encoded forms of decoded strings.
        SetTerminal(true);

        Suffixes = new byte[][]
        {
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182941)),
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182962)),
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182983))
        };

        Prefixes = new byte[][]
        {
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195514))
        };

        SetChildren(
        new SearchNode[]
            {
                new BytecodeWriter(innerReader, this, createNewAttributeList, false)
            });
    }

    /// <summary> Return collected items </summary>
    public ContextHolder GetPathFilter()
    {
        return list_of_expected_properties;
    }

    /// <summary> Set collected items </summary>
    public void SetPathFilter(ContextHolder value)
    {
        list_of_expected_properties = value;
    }

    /// <summary>
    /// Clear read position
    /// </summary>
    public override void Reset()
    {
        // A fresh holder is created on each reset; OnAttach needs a holder, so Reset must run
        // before any attach.
        list_of_expected_properties = new ContextHolder();
        base.Reset();
    }

    /// <summary>
    /// Advances the read position
    /// </summary>
    /// <param name="len">length</param>
    protected override void Advance(int len)
    {
        base.Advance(len);
    }

    /// <summary>
    /// Is called when a node is attached
    /// </summary>
    /// <param name="startNodeMarker">attached node</param>
    public override void OnAttach(object startNodeMarker)
    {
        BytecodeWriter node_descr = startNodeMarker as BytecodeWriter;
        if (node_descr != null)
        {
            // Only BytecodeWriter nodes contribute output; every node is still passed on to the
            // base class.
            list_of_expected_properties.Context().Add(node_descr.GetOutput());
        }
        base.OnAttach(startNodeMarker);
    }
}
