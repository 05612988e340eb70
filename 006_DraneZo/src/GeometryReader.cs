/*
 * Reads a record collection from a stream or file and derives summary geometry from it. The first
 * resource's start and end points give a bounding rectangle and two direction flags, and the first
 * item of another kind supplies a count. Load resets hasPoints, bounds and count before each read,
 * while the direction flags are rewritten only when a resource is found. The accessors expose the
 * stored results.
 */
using System.Drawing;
using System.IO;

internal sealed class GeometryReader
{
    private ElementCollection4 path;
    private RectangleF bounds;
    private int count;

    private bool flowsRight;
    private bool flowsDown;

    private bool hasPoints;

    public GeometryReader(Stream stream)
    {
        Guard2.RequireNotNull(stream, "stream");

        Load(stream);
    }

    public void Load(string filePath)
    {
        // The file stream is disposed whether loading finishes or throws.
        using(var FileN = File.OpenRead(filePath))
        {
            Load(FileN);
            return;
        }
    }

    public void Load(Stream stream)
    {
        Reset();
        IStreamReader3 opCollector = new RecordReader();
        path = opCollector.ReadFrom(stream);
        ComputeGeometry();
        return;
    }

    internal bool HasPath()
    {
        var obj = this;
        if(obj.path != null)
        {
            var obj2 = this;
            return obj2.path.Count != 0;
        }

        return false;
    }

    internal ElementCollection4 GetPath()
    {
        var obj = this;
        return obj.path;
    }

    public RectangleF GetBounds()
    {
        var obj = this;
        return obj.bounds;
    }

    internal bool GetFlowsRight()
    {
        var obj = this;
        return obj.flowsRight;
    }

    internal bool GetFlowsDown()
    {
        var obj = this;
        return obj.flowsDown;
    }

    internal bool GetHasPoints()
    {
        var obj = this;
        return obj.hasPoints;
    }

    public int GetCount()
    {
        var obj = this;
        return obj.count;
    }

    public bool IsClosedShape()
    {
        // Returns true only when the path has at least one entry and its first entry is a
        // TextValue7.
        if(HasPath()) return GetPath()[0] is TextValue7;
        return false;
    }

    private void ComputeGeometry()
    {
        if(path.FindFirstResource() != null)
        {
            hasPoints = true;

            var x = path.FindFirstResource().GetEndPoint().X - path.FindFirstResource().GetStartPoint().X;
            var y = path.FindFirstResource().GetEndPoint().Y - path.FindFirstResource().GetStartPoint().Y;

            // The test is strict, so a zero difference counts as neither right nor down.
            flowsRight = x > 0.0;
            flowsDown = y > 0.0;

            // The rectangle starts at the smaller x and the smaller y of the two points and spans
            // their absolute differences. Example: start (5, 2) and end (1, 8) give x 1, y 2,
            // width 4 and height 6, with flowsRight false and flowsDown true.
            bounds = new RectangleF(path.FindFirstResource().GetStartPoint().X < path.FindFirstResource().GetEndPoint().X
                                      ? path.FindFirstResource().GetStartPoint().X
                                      : path.FindFirstResource().GetEndPoint().X,
                              path.FindFirstResource().GetStartPoint().Y < path.FindFirstResource().GetEndPoint().Y
                                  ? path.FindFirstResource().GetStartPoint().Y
                                  : path.FindFirstResource().GetEndPoint().Y,
                              System.Math.Abs(x),
                              System.Math.Abs(y));
        }

        // Without such an item, count keeps the -1 set by Reset.
        if(path.FindFirstAaymItem() != null) count = path.FindFirstAaymItem().GetValue();
    }

    private void Reset()
    {
        hasPoints = false;
        bounds = RectangleF.Empty;
        // A count of -1 means no count item was found.
        count = -1;
    }
}
