/*
 * Tree node carrying a float weight, set only by the constructor and read back through GetWeight.
 */
using System.Collections.Generic;

internal sealed class WeightedNode : TreeNode7
{
    private float weight;

    public WeightedNode(int id, IEnumerable<TreeNode7> children, float nodeWeight) : base(id, children)
    {
        SetWeight(nodeWeight);
    }

    internal float GetWeight()
    {
        return weight;
    }

    /// <summary>
    /// Private, so the weight cannot change after construction.
    /// </summary>
    private void SetWeight(float value)
    {
        weight = value;
    }
}
