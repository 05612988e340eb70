using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security;

/// <summary>
/// Quantizer, encapsulate generate color palette.
/// </summary>
[SecurityCritical]
internal sealed class OctreeQuantizer : PaletteMapperBase
{
    private Octree octree;
    private int maxColors;

    /// <summary>
    /// Construct the quantizer.
    /// </summary>
    /// <param name="maxColors">The maximum number of colors to return</param>
    /// <param name="maxColorBits">The number of significant bits</param>
    internal OctreeQuantizer(int maxColors, int maxColorBits) : base(false)
    {
        // Palette index maxColors is reserved for transparent pixels and indices are bytes, so
        // maxColors can be at most 255. With 255, opaque colors fill at most 0..253 and
        // transparent is 255.
        if (maxColors > 255)
            throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844190491), maxColors, StringTable5.Lookup(-844190486));

        // maxColorBits is the tree depth; leaves sit at level maxColorBits, so the range 1..8
        // matches the eight bits of a color channel.
        if ((maxColorBits < 1) | (maxColorBits > 8))
            throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844190553), maxColorBits, StringTable5.Lookup(-844190548));

        this.octree = new Octree(maxColorBits);
        this.maxColors = maxColors;
    }

    [SecurityCritical]
    protected override void AddSample(Color pixel)
    {
        this.octree.AddColor(pixel);
    }

    [SecurityCritical]
    protected override byte GetPixelIndex(Color pixel)
    {
        // Any pixel with A == 0 maps to the reserved slot maxColors. For any other pixel, alpha
        // plays no part in the lookup.
        byte paletteIndex = (byte)this.maxColors;
        if (pixel.A > 0)
        {
            paletteIndex = (byte)this.octree.GetPaletteIndex(pixel);
        }

        return paletteIndex;
    }

    [SecurityCritical]
    protected override ColorPalette ConvertPalette(ColorPalette palette)
    {
        // One slot fewer than maxColors is requested, and slot maxColors is filled separately
        // below.
        List<Color> colors = this.octree.BuildPalette(this.maxColors - 1);

        for (int index = 0; index < colors.Count; index++)
        {
            palette.Entries[index] = colors[index];
        }

        // palette.Entries must hold at least maxColors + 1 entries, or this assignment throws.
        palette.Entries[this.maxColors] = Color.FromArgb(0, 0, 0, 0);
        return palette;
    }

    /// <summary>
    /// Class which does the actual quantization
    /// </summary>
    [SecurityCritical]
    private sealed class Octree
    {
        private static int[] mask;
        private OctreeNode root;
        private int leafCount;
        private OctreeNode[] reducibleNodes;
        private int maxColorBits;
        private OctreeNode previousNode;
        private int previousColor;

        /// <summary>
        /// Construct the octree
        /// </summary>
        /// <param name="maxColorBits">The maximum number of significant bits in the image</param>
        internal Octree(int maxColorBits)
        {
            this.maxColorBits = maxColorBits;
            this.leafCount = 0;
            // One list head per level 0..8. Leaves are never added, so only levels below
            // maxColorBits ever hold nodes.
            this.reducibleNodes = new OctreeNode[9];
            this.root = new OctreeNode(0, this.maxColorBits, this);
            this.previousColor = 0;
            this.previousNode = null;
        }

        /// <summary>
        /// Add a given color value to the octree
        /// </summary>
        internal void AddColor(Color pixel)
        {
            // A repeat of the previous ARGB value goes straight to the cached leaf and skips the
            // descent. previousColor starts at 0, so a first pixel with ARGB 0 finds no cached
            // node and takes the full insert.
            if (this.previousColor == pixel.ToArgb())
            {
                if (this.previousNode == null)
                {
                    this.previousColor = pixel.ToArgb();
                    this.root.Insert(pixel, this.maxColorBits, 0, this);
                }
                else
                    this.previousNode.AddSample(pixel);
            }
            else
            {
                this.previousColor = pixel.ToArgb();
                this.root.Insert(pixel, this.maxColorBits, 0, this);
            }
        }

        /// <summary>
        /// Reduce the tree
        /// </summary>
        private void Reduce()
        {
            // find the deepest level containing at least one reducible node
            int index = this.maxColorBits - 1;
            // The loop stops at 0, so the root is reduced only when no deeper level has a
            // candidate.
            while ((index > 0) && (this.reducibleNodes[index] == null))
            {
                index--;
            }

            OctreeNode node = this.reducibleNodes[index];
            // The node is unlinked from its level list before folding, so it cannot be reduced
            // twice.
            this.reducibleNodes[index] = node.GetNextReducible();

            // decrement the leaf count after reducing
            this.leafCount -= node.Fold();

            // and just in case we've reduced the last color
            this.previousNode = null;
        }

        private int Leaves
        {
            get { return this.leafCount; }
            set { this.leafCount = value; }
        }

        /// <summary>
        /// Get the reducible nodes of each level
        /// </summary>
        protected OctreeNode[] GetLevels()
        {
            return this.reducibleNodes;
        }

        /// <summary>
        /// Keep track of the previous node that was quantized
        /// </summary>
        protected void SetLastLeaf(OctreeNode node)
        {
            this.previousNode = node;
        }

        /// <summary>
        /// Constructs the palette
        /// </summary>
        /// <param name="colorCount">The maximum number of colors</param>
        /// <returns>A list of the colors in the palette</returns>
        internal List<Color> BuildPalette(int colorCount)
        {
            // Each fold removes the node's child count minus one, so the leaf count can end below
            // colorCount.
            while (this.Leaves > colorCount)
                this.Reduce();

            // Now palettize the nodes
            List<Color> list = new List<Color>(this.Leaves);
            int paletteIndex = 0;
            // Indices are assigned depth-first in child order, so each leaf's index equals its
            // position in the list.
            this.root.CollectPalette(list, ref paletteIndex);

            return list;
        }

        /// <summary>
        /// Get the palette index for the passed color
        /// </summary>
        internal int GetPaletteIndex(Color pixel)
        {
            int paletteIndex = this.root.FindPaletteIndex(pixel, 0);
            return paletteIndex;
        }

        /// <summary>
        /// Class which encapsulates each node in the tree
        /// </summary>
        [SecurityCritical]
        protected sealed class OctreeNode
        {
            private bool leaf;
            private int pixelCount;
            private int redSum;
            private int greenSum;
            private int blueSum;
            private OctreeNode[] children;
            private OctreeNode nextReducibleNode;
            private int paletteIndex;

            /// <summary>
            /// Construct the node
            /// </summary>
            /// <param name="currentLevel">The depth in the tree of this node</param>
            internal OctreeNode(int currentLevel, int maxColorBits, Octree parent)
            {
                // Construct the new node
                this.leaf = (currentLevel == maxColorBits);
                this.redSum = this.greenSum = this.blueSum = 0;
                this.pixelCount = 0;

                // If we're at a leaf, increment the leaf count
                if (this.leaf)
                {
                    parent.Leaves++;
                    this.nextReducibleNode = null;
                    this.children = null;
                }

                // Otherwise, add this node to the tree's reducibleNodes list
                else
                {
                    // The node is pushed onto the head of its level's list, so the most recently
                    // created node at a level is reduced first.
                    this.nextReducibleNode = parent.GetLevels()[currentLevel];
                    parent.GetLevels()[currentLevel] = this;
                    this.children = new OctreeNode[8];
                }
            }

            /// <summary>
            /// Add a color into the tree
            /// </summary>
            /// <param name="pixel">The color</param>
            /// <param name="colorBits">The number of significant color bits</param>
            /// <param name="level">The level in the tree</param>
            /// <param name="octree">The tree to which this node belongs</param>
            internal void Insert(Color pixel, int colorBits, int level, Octree octree)
            {
                // Update the color information - if this is a leaf node
                if (this.leaf)
                {
                    this.AddSample(pixel);
                    octree.SetLastLeaf(this);
                }

                // ... otherwise, recurse
                else
                {
                    // Determine the index for the next level
                    int shift = 7 - level;
                    // FindPaletteIndex must use exactly this formula, so that a lookup follows the
                    // same path the insert took.
                    int index = ((pixel.R & Octree.mask[level]) >> (shift - 2)) |
                        ((pixel.G & Octree.mask[level]) >> (shift - 1)) |
                                ((pixel.B & Octree.mask[level]) >> shift);

                    OctreeNode child = this.children[index];
                    if (child == null)
                    {
                        child = new OctreeNode(level + 1, colorBits, octree);
                        this.children[index] = child;
                    }

                    // Every pixel descends to level colorBits, creating missing nodes on the way,
                    // so each distinct path adds one leaf.
                    child.Insert(pixel, colorBits, level + 1, octree);
                }
            }

            // Get/Set next reducible
            internal OctreeNode GetNextReducible()
            {
                return this.nextReducibleNode;
            }

            internal void SetNextReducible(OctreeNode value)
            {
                this.nextReducibleNode = value;
            }

            /// <summary>
            /// Get an array of children
            /// </summary>
            internal OctreeNode[] GetChildren()
            {
                return this.children;
            }

            /// <summary>
            /// Reduce this node by taking the sum of all child pixels
            /// </summary>
            /// <returns>The number of leaves removed from the tree</returns>
            internal int Fold()
            {
                OctreeNode[] children = this.children;
                // The count starts at -1 because the folded node itself becomes a leaf. Folding 3
                // children removes 3 leaves, adds 1, and returns 2.
                int removedLeaves = -1;
                this.redSum = this.greenSum = this.blueSum = 0;

                // Loop through all children of this reducible node
                for (int childIndex = 0; childIndex < 8; childIndex++)
                {
                    // Only the children's own sums are taken. Reduce folds the deepest level
                    // first, so these children are already leaves.
                    var child = children[childIndex];
                    if (child != null)
                    {
                        this.redSum += child.redSum;
                        this.greenSum += child.greenSum;
                        this.blueSum += child.blueSum;
                        this.pixelCount += child.pixelCount;
                        removedLeaves++;
                        // Children are detached here, so any cached reference to one of them no
                        // longer reaches the tree; Reduce clears previousNode for this reason.
                        children[childIndex] = null;
                    }
                }

                // Convert this to a leaf
                this.leaf = true;

                return removedLeaves;
            }

            /// <summary>
            /// Traverse the octree, building a list of all leaf colors
            /// </summary>
            /// <param name="colorList">The list to be built</param>
            /// <param name="paletteIndex">The current color index</param>
            internal void CollectPalette(List<Color> colorList, ref int paletteIndex)
            {
                if (this.leaf)
                {
                    // Integer averages: sums of 300 red over 2 pixels give 150. Every leaf reached
                    // by Insert has a nonzero pixelCount.
                    this.paletteIndex = (paletteIndex++);
                    colorList.Add(Color.FromArgb(
                        this.redSum / this.pixelCount,
                        this.greenSum / this.pixelCount,
                        this.blueSum / this.pixelCount));
                }
                else
                {
                    // Loop through children looking for leaves
                    for (int childIndex = 0; childIndex < 8; childIndex++)
                    {
                        if (this.children[childIndex] != null)
                            this.children[childIndex].CollectPalette(colorList, ref paletteIndex);
                    }
                }
            }

            /// <summary>
            /// Return the palette index for the passed color.
            /// </summary>
            internal int FindPaletteIndex(Color pixel, int level)
            {
                // A leaf's index is set only by CollectPalette, so BuildPalette must run before
                // any lookup.
                int index = this.paletteIndex;
                if (!this.leaf)
                {
                    int shift = 7 - level;
                    int i = ((pixel.R & Octree.mask[level]) >> (shift - 2)) |
                            ((pixel.G & Octree.mask[level]) >> (shift - 1)) |
                            ((pixel.B & Octree.mask[level]) >> shift);
                    if (this.children[i] != null)
                    {
                        index = this.children[i].FindPaletteIndex(pixel, level + 1);
                    }
                    else
                    {
                        // A color whose path was never inserted has no child here. Every looked-up
                        // pixel must therefore have been added first.
                        throw new Exception(StringTable5.Lookup(-844190513));
                    }
                }

                return index;
            }

            /// <summary>
            /// Increment the pixel count and add to the color information
            /// </summary>
            internal void AddSample(Color pixel)
            {
                // The sums are int, so one leaf holds at most about 8.4 million samples of 255
                // (2^31 / 255) before overflow.
                this.pixelCount++;
                this.redSum += pixel.R;
                this.greenSum += pixel.G;
                this.blueSum += pixel.B;
            }
        }
    }
}
