/*
 * Tracks ID clusters as IntPair2 entries, each pairing an ID (First) with a count (Second), under
 * an IntTriplet header whose Major is an end position in 1024-wide slots and whose Minor is a
 * running total. AddShape and AddRecords append clusters and recompute Major. IncreaseCount,
 * InsertBlock, DecreaseCount and SetSingleRecord change the last cluster for an ID, and the first
 * two may open a new cluster at a 1024 boundary. RemoveById drops clusters and rolls lastId back.
 */
using Aspose.Cells.Drawing;
using System;
using System.Collections;

internal sealed class RecordList
{
    private IntTriplet shapeContainerProperties;
    [FieldFlag]
    private CellWriter msoDrawingRecord;
    private ArrayList shapeJoinList;
    private ushort lastId;

    internal RecordList(CellWriter msoDrawingRecord)
    {
        this.msoDrawingRecord = msoDrawingRecord;
        this.shapeJoinList = new ArrayList();
        this.shapeContainerProperties = new IntTriplet();
    }

    /// <summary>
    /// Copies the header into this instance's own IntTriplet and clones each cluster, so later
    /// count changes here do not reach the source; the CellWriter is not copied.
    /// </summary>
    internal void CopyFrom(RecordList structure)
    {
        this.shapeContainerProperties.CopyFrom(structure.shapeContainerProperties);
        this.lastId = structure.lastId;
        this.shapeJoinList.Clear();
        for (int i = 0; i < structure.shapeJoinList.Count; i++)
        {
            IntPair2 oldJoin = (IntPair2)structure.shapeJoinList[i];
            IntPair2 newJoin = new IntPair2();
            newJoin.CopyFrom(oldJoin);
            shapeJoinList.Add(newJoin);
        }
    }

    internal int GetByteSize()
    {
        // 16 bytes plus 8 per cluster, so three clusters give 40.
        return 16 + shapeJoinList.Count * 8;
    }

    internal IntTriplet GetFormatData()
    {
        return shapeContainerProperties;
    }

    internal void SetFormatData(IntTriplet shapeContainerProperties)
    {
        this.shapeContainerProperties = shapeContainerProperties;
    }

    internal ArrayList GetRecords()
    {
        return shapeJoinList;
    }

    internal ushort GetMaxId()
    {
        return lastId;
    }

    internal void SetMaxId(ushort lastId)
    {
        this.lastId = lastId;
    }

    /// <summary>
    /// Walks backward so RemoveAt never shifts an unvisited entry, while tracking the highest
    /// surviving ID. Removing 3 from IDs 1, 2, 3 sets lastId to 2; with no cluster left, -1 is cast
    /// to ushort.
    /// </summary>
    internal void RemoveById(int photoId)
    {
        int lastClusterId = -1;

        for (int i = shapeJoinList.Count - 1; i >= 0; i--)
        {
            IntPair2 msoDrawing3DIdClusterData = (IntPair2)shapeJoinList[i];
            if (photoId == msoDrawing3DIdClusterData.First)
            {
                shapeJoinList.RemoveAt(i);
            }
            else if (msoDrawing3DIdClusterData.First > lastClusterId)
            {
                lastClusterId = msoDrawing3DIdClusterData.First;
            }
        }

        if (lastId == photoId)
        {
            lastId = (ushort)lastClusterId;
        }
    }

    internal int FindOffset(int photoId)
    {
        for (int i = 0; i < shapeJoinList.Count; i++)
        {
            IntPair2 msoDrawing3DIdClusterData = (IntPair2)shapeJoinList[i];
            if (photoId == msoDrawing3DIdClusterData.First)
            {
                // A first match at index 2 yields 3072; an absent ID yields -1.
                return i * 1024 + 1024;
            }
        }
        return -1;
    }

    internal void AddRecords(int photoId, int shapeCount)
    {
        // A negative count changes nothing; a count of zero appends nothing but still recomputes
        // Major.
        if (shapeCount < 0)
        {
            return;
        }

        for (int i = 0; i < shapeCount; i++)
        {
            IntPair2 msoDrawing3dIDCusterData = new IntPair2();
            msoDrawing3dIDCusterData.First = photoId;
            msoDrawing3dIDCusterData.Second = 0;
            GetRecords().Add(msoDrawing3dIDCusterData);
        }
        GetFormatData().Major = GetAssociateSpIdEndPos();
    }

    /// <summary>
    /// Major is the cluster count times 1024 plus 1, unless the old Major is larger and spans more
    /// slots. With 2 clusters the result is 2049, but an old Major of 5000 spans 5 slots, so it
    /// becomes (4 + 1) * 1024 + 1 = 5121.
    /// </summary>
    private int GetAssociateSpIdEndPos()
    {
        int shapeJoinListCspidCur = GetRecords().Count * 1024 + 1;
        if ((shapeJoinListCspidCur < GetFormatData().Major && (int)Math.Ceiling((GetFormatData().Major - 1) / 1024.0) > GetRecords().Count))
        {
            shapeJoinListCspidCur = (GetFormatData().Major / 1024 + 1) * 1024 + 1;
        }
        return shapeJoinListCspidCur;
    }

    /// <summary>
    /// Issues the next ID with a count of 1 and returns an ObjectRecord3 given Major minus 1. On an
    /// empty list with Major 0, Major becomes 1025 and 1024 is passed. Minor is set to 1, not
    /// incremented.
    /// </summary>
    internal ObjectRecord3 AddShape(ShapeCollection shapes, CellWriter cellWriter)
    {
        lastId++;
        IntPair2 cluster3D = new IntPair2();
        cluster3D.First = lastId;
        cluster3D.Second = 1;
        shapeJoinList.Add(cluster3D);
        shapeContainerProperties.Major = GetAssociateSpIdEndPos();
        shapeContainerProperties.Build = 1;
        shapeContainerProperties.Minor = 1;
        return new ObjectRecord3(shapes, cellWriter, (int)lastId, shapeContainerProperties.Major - 1);
    }

    internal void DecreaseCount(int photoId, int structShape3DCntr)
    {
        // Minor drops even when no cluster matches; only the last cluster for the ID is reduced.
        shapeContainerProperties.Minor -= structShape3DCntr;
        for (int j = shapeJoinList.Count - 1; j >= 0; j--)
        {
            IntPair2 drawing3DIdClusterData = (IntPair2)shapeJoinList[j];
            if (drawing3DIdClusterData.First == photoId)
            {
                drawing3DIdClusterData.Second -= structShape3DCntr;
                return;
            }
        }
    }

    /// <summary>
    /// Reduces Minor like DecreaseCount but resets the cluster's count to 1 instead of subtracting.
    /// </summary>
    internal void SetSingleRecord(int photoId, int structShape3DCntr)
    {
        shapeContainerProperties.Minor -= structShape3DCntr;
        for (int j = shapeJoinList.Count - 1; j >= 0; j--)
        {
            IntPair2 drawing3DIdClusterData = (IntPair2)shapeJoinList[j];
            if (drawing3DIdClusterData.First == photoId)
            {
                drawing3DIdClusterData.Second = 1;
                break;
            }
        }
    }

    internal int InsertBlock(int photoId, int structShape3DCntr)
    {
        for (int i = shapeJoinList.Count - 1; i >= 0; i--)
        {
            IntPair2 drawing3DIdClusterData = (IntPair2)shapeJoinList[i];
            if (drawing3DIdClusterData.First == photoId)
            {
                // Acts only when the sum lands in 1024 to 2047: a count of 1000 plus 30 gives
                // 1030, which opens a new cluster. The matched cluster's count and Minor stay
                // unchanged.
                if ((drawing3DIdClusterData.Second + structShape3DCntr) / 1024 != 1)
                {
                    break;
                }
                drawing3DIdClusterData = new IntPair2();
                drawing3DIdClusterData.First = photoId;
                drawing3DIdClusterData.Second = 1;
                shapeJoinList.Add(drawing3DIdClusterData);
                int shapeJoinListCspidCur = shapeJoinList.Count * 1024 + 1;
                if ((shapeJoinListCspidCur < shapeContainerProperties.Major && (int)Math.Ceiling((shapeContainerProperties.Major - 1) / 1024.0) > shapeJoinList.Count))
                {
                    shapeJoinListCspidCur = (shapeContainerProperties.Major / 1024 + 1) * 1024 + 1;
                }
                // The stored Major here is one less than GetAssociateSpIdEndPos would give: with 3
                // clusters it becomes 3072.
                shapeJoinListCspidCur--;

                shapeContainerProperties.Major = shapeJoinListCspidCur;
                return shapeContainerProperties.Major;
            }
        }
        return -1;
    }

    internal int IncreaseCount(int photoId, int structShape3DCntr)
    {
        shapeContainerProperties.Minor += structShape3DCntr;

        for (int i = shapeJoinList.Count - 1; i >= 0; i--)
        {
            IntPair2 drawing3DIdClusterData = (IntPair2)shapeJoinList[i];
            if (drawing3DIdClusterData.First == photoId)
            {
                // When the match is the final cluster and Major's slot count has not passed the
                // list length, Major is pushed one slot ahead.
                if (i == shapeJoinList.Count - 1 && shapeContainerProperties.Major / 1024 <= shapeJoinList.Count)
                {
                    shapeContainerProperties.Major = (shapeJoinList.Count + 1) * 1024 + 1;
                }
                drawing3DIdClusterData.Second += structShape3DCntr;
                if (structShape3DCntr != 1)
                {
                    break;
                }
                // A cluster splits only on a single-step increase that brings its count to 1025,
                // 2049 and so on. The count then goes back by one and a new cluster with count 1
                // is opened.
                if (drawing3DIdClusterData.Second == 1 || drawing3DIdClusterData.Second % 1024 != 1)
                {
                    break;
                }
                drawing3DIdClusterData.Second--;
                drawing3DIdClusterData = new IntPair2();
                drawing3DIdClusterData.First = photoId;
                drawing3DIdClusterData.Second = 1;
                shapeJoinList.Add(drawing3DIdClusterData);
                int shapeJoinListCspidCur = shapeJoinList.Count * 1024 + 1;
                if ((shapeJoinListCspidCur < shapeContainerProperties.Major && (int)Math.Ceiling((shapeContainerProperties.Major - 1) / 1024.0) > shapeJoinList.Count))
                {
                    shapeJoinListCspidCur = (shapeContainerProperties.Major / 1024 + 1) * 1024 + 1;
                }

                shapeContainerProperties.Major = shapeJoinListCspidCur;
                return shapeContainerProperties.Major;
            }
        }
        // -1 is returned both for an unknown ID and for an increase that opened no cluster.
        return -1;
    }
}
