/*
 * Packs a sequence of mesh entries into compact per-channel arrays, plus one flag byte per entry
 * that says which channels that entry carries. MeshBuilder collects entries and their flags, and
 * the protected constructor snapshots its lists into arrays. Save and Load stream the six arrays
 * in a fixed order as count-prefixed sections. MeshChannelMap works on a clone, may drop
 * weight-only or empty entries when there are too many non-triple entries, and maps each entry
 * index to a position in each compact array. The flag bits are 1 weight, 2 offset, 4 scale, 8
 * triple and 16 joint.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal partial class MeshData : ICloneable
{
    private float[] weights;
    private float[] offsets;
    private float[] scales;
    private IndexTriple[] triples;
    /// <summary>
    /// For builder output, the length equals the entry count, and each other array holds one value
    /// per flag with its bit set, in entry order.
    /// </summary>
    private byte[] flags;
    private GlyphInfo2[] joints;

    /// <summary>
    /// Copies each builder list into a new array, so later Add calls on the builder do not change
    /// this instance.
    /// </summary>
    protected MeshData(MeshBuilder builder)
    {
        weights = builder.Weights().ToArray();
        offsets = builder.Offsets().ToArray();
        scales = builder.Scales().ToArray();
        triples = builder.Triples().ToArray();
        flags = builder.Flags().ToArray();
        joints = builder.Joints().ToArray();
    }

    internal GlyphInfo2[] GetJoints()
    {
        return joints;
    }

    /// <summary>
    /// A null array is written as a zero count, the same as an empty one.
    /// </summary>
    private static void WriteFloats(float[] values, BinaryWriter writer)
    {
        if (values == null)
        {
            writer.Write(0);
            return;
        }

        writer.Write(values.Length);
        foreach (float value in values)
        {
            writer.Write(value);
        }
    }

    private static void WriteBytes(byte[] values, BinaryWriter writer)
    {
        if (values == null)
        {
            writer.Write(0);
            return;
        }

        writer.Write(values.Length);
        writer.Write(values);
    }

    /// <summary>
    /// Each triple takes 12 bytes (first, second, third as Int32), the size that ReadTriples checks
    /// for.
    /// </summary>
    private static void WriteTriples(IndexTriple[] values, BinaryWriter writer)
    {
        if (values == null)
        {
            writer.Write(0);
            return;
        }

        writer.Write(values.Length);
        foreach (IndexTriple triple in values)
        {
            writer.Write(triple.GetFirst());
            writer.Write(triple.GetSecond());
            writer.Write(triple.GetThird());
        }
    }

    /// <summary>
    /// Writes cdyb() and cdyd() for each joint, and ReadJoints reads them back as an Int32 and a
    /// Single, 8 bytes per joint.
    /// </summary>
    private static void WriteJoints(GlyphInfo2[] values, BinaryWriter writer)
    {
        if (values == null)
        {
            writer.Write(0);
            return;
        }

        writer.Write(values.Length);
        for (int i = 0; i < values.Length; i++)
        {
            writer.Write(values[i].cdyb());
            writer.Write(values[i].cdyd());
        }
    }

    /// <summary>
    /// Rejects a negative count, or one whose payload would run past the end of the stream, before
    /// any array is allocated. The long multiply keeps a huge count from overflowing. Example: 1000
    /// triples of 12 bytes need 12000 bytes, so with 500 bytes left this throws
    /// InvalidDataException.
    /// </summary>
    private static void CheckCount(int count, int elementSize, BinaryReader reader)
    {
        Stream stream = reader.BaseStream;
        if (count < 0 || (long)count * elementSize > stream.Length - stream.Position)
        {
            throw new InvalidDataException();
        }
    }

    /// <summary>
    /// A zero count returns early and leaves the existing field untouched, so a null array and an
    /// empty one cannot be told apart after a round trip.
    /// </summary>
    private static void ReadFloats(ref float[] values, BinaryReader reader)
    {
        int count = reader.ReadInt32();
        if (count == 0)
        {
            return;
        }

        CheckCount(count, 4, reader);
        values = new float[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = reader.ReadSingle();
        }
    }

    private static void ReadTriples(ref IndexTriple[] values, BinaryReader reader)
    {
        int count = reader.ReadInt32();
        if (count == 0)
        {
            return;
        }

        CheckCount(count, 12, reader);
        values = new IndexTriple[count];
        int i = 0;
        while (i < count)
        {
            IndexTriple triple = new IndexTriple();
            triple.SetFirst(reader.ReadInt32());
            triple.SetSecond(reader.ReadInt32());
            triple.SetThird(reader.ReadInt32());
            values[i] = triple;
            i++;
        }
    }

    private static void ReadJoints(ref GlyphInfo2[] values, BinaryReader reader)
    {
        int count = reader.ReadInt32();
        if (count == 0)
        {
            return;
        }

        CheckCount(count, 8, reader);
        values = new GlyphInfo2[count];
        for (int i = 0; i < count; i++)
        {
            // Each joint is created with a null argument and then filled from the stream through
            // cdyc and cdye.
            values[i] = new GlyphInfo2(null);
            values[i].cdyc(reader.ReadInt32());
            values[i].cdye(reader.ReadSingle());
        }
    }

    /// <summary>
    /// The sections go out as weights, offsets, scales, triples, flags, joints, and Load reads them
    /// back in exactly this order. The writer is not disposed, so the stream stays open.
    /// </summary>
    public void Save(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        WriteFloats(weights, writer);
        WriteFloats(offsets, writer);
        WriteFloats(scales, writer);
        WriteTriples(triples, writer);
        WriteBytes(flags, writer);
        WriteJoints(GetJoints(), writer);
    }

    /// <summary>
    /// Overwrites only the sections that have a nonzero count. All other sections keep what the
    /// instance already held.
    /// </summary>
    public void Load(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        ReadFloats(ref weights, reader);
        ReadFloats(ref offsets, reader);
        ReadFloats(ref scales, reader);
        ReadTriples(ref triples, reader);
        // The flag section is read inline as raw bytes, one byte per entry.
        int count = reader.ReadInt32();
        if (count != 0)
        {
            CheckCount(count, 1, reader);
            flags = reader.ReadBytes(count);
        }

        // The joint section is read only when bytes remain. A stream that ends right after the
        // flags still loads, and joints keep their previous value.
        if (stream.Position < stream.Length)
        {
            ReadJoints(ref joints, reader);
        }
    }

    /// <summary>
    /// Emptiness depends only on flags; the channel arrays are not checked.
    /// </summary>
    public bool IsEmpty()
    {
        return flags == null;
    }

    public bool HasJointFlag()
    {
        if (IsEmpty())
        {
            return false;
        }

        foreach (byte flag in flags)
        {
            if ((flag & 16) == 16)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Copies each array, but the copy is shallow. IndexTriple instances, and joint elements if
    /// they are reference types, are shared with the original.
    /// </summary>
    public object Clone()
    {
        MeshData copy = new MeshData();
        copy.flags = flags == null ? null : (byte[])flags.Clone();
        copy.weights = weights == null ? null : (float[])weights.Clone();
        copy.offsets = offsets == null ? null : (float[])offsets.Clone();
        copy.scales = scales == null ? null : (float[])scales.Clone();
        copy.triples = triples == null ? null : (IndexTriple[])triples.Clone();
        copy.joints = joints == null ? null : (GlyphInfo2[])joints.Clone();
        return copy;
    }

    /// <summary>
    /// After this, IsEmpty returns true and Save writes six zero counts.
    /// </summary>
    internal void Reset()
    {
        flags = null;
        weights = null;
        offsets = null;
        scales = null;
        triples = null;
        joints = null;
    }

    /// <summary>
    /// A mutable triple of ints; first and second default to 1 and third defaults to 0.
    /// </summary>
    public sealed class IndexTriple
    {
        private int third;
        private int first = 1;
        private int second = 1;

        public IndexTriple()
        {
        }

        public int GetFirst()
        {
            return first;
        }

        public void SetFirst(int value)
        {
            first = value;
        }

        public int GetSecond()
        {
            return second;
        }

        public void SetSecond(int value)
        {
            second = value;
        }

        public int GetThird()
        {
            return third;
        }

        public void SetThird(int value)
        {
            third = value;
        }
    }

    public class MeshChannelMap
    {
        private int[] weightIndices;
        private int[] offsetIndices;
        private int[] scaleIndices;
        private int[] tripleIndices;
        private int[] jointIndices;
        private MeshData data;
        internal List<int> droppedIndices;

        /// <summary>
        /// Requires a source whose flags are not null, because the flag length sizes every index
        /// table. A droppedIndices list, if given, is shared with the caller and edited in place by
        /// trimming.
        /// </summary>
        public MeshChannelMap(MeshData source, int maxChannels, List<int> droppedIndices = null)
        {
            this.droppedIndices = droppedIndices;
            data = (MeshData)source.Clone();
            TrimChannels(maxChannels);
            weightIndices = new int[data.flags.Length];
            offsetIndices = new int[data.flags.Length];
            scaleIndices = new int[data.flags.Length];
            tripleIndices = new int[data.flags.Length];
            jointIndices = new int[data.flags.Length];
            int weightCount = 0;
            int offsetCount = 0;
            int scaleCount = 0;
            int tripleCount = 0;
            int jointCount = 0;
            // Gives each entry its running position in every channel it carries, and -1 for the
            // channels it lacks. Example: flags [1, 3, 0, 1] give weight indices [0, 1, -1, 2] and
            // offset indices [-1, 0, -1, -1].
            for (int i = 0; i < data.flags.Length; i++)
            {
                byte flag = data.flags[i];
                if ((flag & 1) == 1)
                {
                    weightIndices[i] = weightCount;
                    weightCount++;
                }
                else
                {
                    weightIndices[i] = -1;
                }

                if ((flag & 2) == 2)
                {
                    offsetIndices[i] = offsetCount;
                    offsetCount++;
                }
                else
                {
                    offsetIndices[i] = -1;
                }

                if ((flag & 4) == 4)
                {
                    scaleIndices[i] = scaleCount;
                    scaleCount++;
                }
                else
                {
                    scaleIndices[i] = -1;
                }

                if ((flag & 8) == 8)
                {
                    tripleIndices[i] = tripleCount;
                    tripleCount++;
                }
                else
                {
                    tripleIndices[i] = -1;
                }

                if ((flag & 16) == 16)
                {
                    jointIndices[i] = jointCount;
                    jointCount++;
                }
                else
                {
                    jointIndices[i] = -1;
                }
            }
        }

        /// <summary>
        /// Counts the entries without the triple bit. When that count exceeds maxChannels, every
        /// removable entry is removed at once, not just enough to reach the limit. Removable means
        /// flag 0, or flag exactly 1 with a weight of 0.
        /// </summary>
        private void TrimChannels(int maxChannels)
        {
            int channelCount = 0;
            int removableCount = 0;
            int weightPosition = 0;
            for (int i = 0; i < data.flags.Length; i++)
            {
                if ((data.flags[i] & 8) != 8)
                {
                    channelCount++;
                    // weightPosition advances for every weighted entry, triple or not, so it stays
                    // aligned with the compact weights array.
                    if (data.flags[i] == 0 || data.flags[i] == 1 && weightPosition < data.weights.Length && data.weights[weightPosition].Equals(0f))
                    {
                        removableCount++;
                    }
                }

                if ((data.flags[i] & 1) == 1)
                {
                    weightPosition++;
                }
            }

            // Example: flags [1, 9, 0, 3] with weights [0, 0.5, 0.2] give three non-triple
            // entries, two of them removable. With maxChannels 2, the result is flags [9, 3] and
            // weights [0.5, 0.2].
            if (channelCount > maxChannels)
            {
                int index = 0;
                int weightIndex = 0;
                List<float> keptWeights = new List<float>();
                // Sized by the same removable test the counting loop used, so the kept flags fill
                // it exactly.
                byte[] trimmed = new byte[data.flags.Length - removableCount];
                for (int i = 0; i < data.flags.Length; i++)
                {
                    bool hasWeight = (data.flags[i] & 1) == 1;
                    if (data.flags[i] == 0 || data.flags[i] == 1 && weightIndex < data.weights.Length && data.weights[weightIndex].Equals(0f))
                    {
                        // The original index of a dropped entry is taken out of droppedIndices.
                        // Indices of kept entries stay as they are, even though those entries
                        // shift position.
                        if (droppedIndices != null && droppedIndices.Contains(i))
                        {
                            droppedIndices.Remove(i);
                        }
                    }
                    else
                    {
                        trimmed[index] = data.flags[i];
                        index++;
                        if (hasWeight)
                        {
                            keptWeights.Add(data.weights[weightIndex]);
                        }
                    }

                    // Advances for dropped weighted entries too, keeping later kept weights
                    // aligned.
                    if (hasWeight)
                    {
                        weightIndex++;
                    }
                }

                // Only flags and weights change here. Removed entries carry no offset, scale,
                // triple or joint, so those arrays stay aligned.
                data.flags = trimmed;
                data.weights = keptWeights.ToArray();
            }
        }

        public int Count()
        {
            return data.flags.Length;
        }

        /// <summary>
        /// An entry without a weight reads as -1, because the builder stores no weight for a
        /// negative value.
        /// </summary>
        public float GetWeight(int index)
        {
            if (weightIndices[index] == -1)
            {
                return -1f;
            }

            return data.weights[weightIndices[index]];
        }

        /// <summary>
        /// An absent offset or scale reads as 0, the value the builder declines to store.
        /// </summary>
        public float GetOffset(int index)
        {
            if (offsetIndices[index] == -1)
            {
                return 0f;
            }

            return data.offsets[offsetIndices[index]];
        }

        public float GetScale(int index)
        {
            if (scaleIndices[index] == -1)
            {
                return 0f;
            }

            return data.scales[scaleIndices[index]];
        }

        /// <summary>
        /// Returns the IndexTriple instance shared with the source, or null when the entry has no
        /// triple.
        /// </summary>
        public IndexTriple GetTriple(int index)
        {
            if (tripleIndices[index] == -1)
            {
                return null;
            }

            return data.triples[tripleIndices[index]];
        }

        public GlyphInfo2 GetJoint(int index)
        {
            if (jointIndices[index] == -1)
            {
                return null;
            }

            return data.joints[jointIndices[index]];
        }
    }

    /// <summary>
    /// The list accessors expose the live lists, so edits made through them bypass the flag
    /// bookkeeping in Add.
    /// </summary>
    public sealed class MeshBuilder
    {
        private List<float> weights = new List<float>();
        private List<float> offsets = new List<float>();
        private List<float> scales = new List<float>();
        private List<IndexTriple> triples = new List<IndexTriple>();
        private List<GlyphInfo2> joints = new List<GlyphInfo2>();
        private List<byte> flags = new List<byte>();

        public MeshBuilder()
        {
        }

        public List<IndexTriple> Triples()
        {
            return triples;
        }

        public List<GlyphInfo2> Joints()
        {
            return joints;
        }

        public List<float> Weights()
        {
            return weights;
        }

        public List<float> Offsets()
        {
            return offsets;
        }

        public List<float> Scales()
        {
            return scales;
        }

        public List<byte> Flags()
        {
            return flags;
        }

        /// <summary>
        /// Stores only the weight, because an offset and a scale of 0 are skipped.
        /// </summary>
        public void Add(float weight)
        {
            Add(null, weight, 0f, 0f);
        }

        public void Add(float weight, float offset, float scale)
        {
            Add(null, weight, offset, scale);
        }

        public void Add(IndexTriple triple, float weight, float offset, float scale)
        {
            Add(triple, weight, offset, scale, null);
        }

        /// <summary>
        /// Appends one flag byte per call and pushes a value onto each channel whose bit it sets.
        /// Example: Add(null, 0.5f, 0f, 2f) stores weight 0.5 and scale 2 and appends flag 1 | 4 =
        /// 5.
        /// </summary>
        public void Add(IndexTriple triple, float weight, float offset, float scale, GlyphInfo2 joint)
        {
            byte flag = 0;
            // A weight of zero is a real value and is stored; only negative weights count as
            // absent.
            if (weight >= 0f)
            {
                flag |= 1;
                weights.Add(weight);
            }

            if (!offset.Equals(0f))
            {
                flag |= 2;
                offsets.Add(offset);
            }

            if (!scale.Equals(0f))
            {
                flag |= 4;
                scales.Add(scale);
            }

            if (triple != null)
            {
                flag |= 8;
                triples.Add(triple);
            }

            if (joint != null)
            {
                flag |= 16;
                joints.Add(joint);
            }

            flags.Add(flag);
        }

        /// <summary>
        /// Returns null when no entry set any bit, including when nothing was added. Otherwise it
        /// snapshots the lists.
        /// </summary>
        public MeshData Build()
        {
            bool hasData = false;
            foreach (byte flag in flags)
            {
                if (flag != 0)
                {
                    hasData = true;
                    break;
                }
            }

            if (!hasData)
            {
                return null;
            }

            return new MeshData(this);
        }
    }
}
