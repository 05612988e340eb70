/// <summary>
/// Node carrying one integer level. Render writes the node header, then the level as
/// culture-invariant text on its own line, then the end marker.
/// </summary>
internal sealed class LevelNode : ItemBase

{

    private int level;

    internal void SetLevel(int val)

    {

        level = val;

    }

    internal int GetLevel()

    {

        return level;

    }

    public override void Render(StreamTableWriter transformationOperatorWriter)

    {

        transformationOperatorWriter.WriteNode(this);

        transformationOperatorWriter.WriteLine(ValueConverter6.ToInvariantText(level));

        transformationOperatorWriter.WriteEnd();

    }

}
