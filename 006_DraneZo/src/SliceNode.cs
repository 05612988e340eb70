/// <summary>
/// Tagged binding that stores an optional PclParameter in the inherited link field, plus a start
/// and end taken from the constructor's two struct-parent arguments. Nothing checks that start
/// comes before end.
/// </summary>
internal sealed class SliceNode : NodeBinding2

{

    private int start;

    private int end;

    public SliceNode(AttributeType artifactTag, PclParameter? annotation, int structParentKey, int structParentId)

        : base(artifactTag)

    {

        link = annotation;

        start = structParentKey;

        end = structParentId;

    }

    public int GetStart()

    {

        return start;

    }

    public void SetStart(int value)

    {

        start = value;

    }

    public int GetEnd()

    {

        return end;

    }

    public void SetEnd(int value)

    {

        end = value;

    }
}
