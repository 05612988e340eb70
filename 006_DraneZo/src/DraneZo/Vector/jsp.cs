/*
 * Extracts vector paths from a page's content operators into SubPath objects and can write such
 * subpaths back into a page's content. Visit resets per-page state, builds a rotation transform
 * from the page's rotate value, and seeds a running graphics-state list with it. CollectOperators
 * then walks the operators in order. Operators outside a path are added to that state list,
 * path-building operators gather into the current subpath, and painting operators close the
 * subpath into SubPaths. BuildOperators later nests each subpath's recorded state in
 * GSave/GRestore pairs, reusing levels shared with the previous subpath. The second class holds
 * Windows CNG (ncrypt.dll) imports and handle wrappers that free objects through NCryptFreeObject.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace DraneZo.Vector
{
/// <summary>
/// <para>Type <b> VectorGraphicsAbsorber </b> represents the vector graphics operators.</para>
/// <para>To extract them from a page, use the <b>Visit</b> method for the required page.</para>
/// <para>To get a list of extracted paths, use <b>SubPaths</b>.</para>
/// </summary>
public class VectorGraphicsAbsorber
{
        /// <summary>
        /// Set by Visit and read by LoadXObjects, so it must be assigned before any operator that
        /// triggers loading is processed.
        /// </summary>
        internal Page CurrentPage;

        /// <summary>
        /// Replaced by InitTransform on every Visit, then wrapped in a ConcatenateMatrix that opens
        /// the graphics-state list.
        /// </summary>
        internal Matrix Transform = new Matrix(1, 0, 0, 1, 0, 0);

        /// <summary>
        /// Never cleared, so names gathered from earlier pages stay available to later visits.
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, ResourceItem> xObjects = new System.Collections.Generic.Dictionary<string, ResourceItem>();

		/// <summary>
		/// Reset by Visit so each page's resources are read again.
		/// </summary>
		private bool xObjectsLoaded;

		/// <summary>
		/// The path being built, or null between paths; a painting operator moves it into subPaths.
		/// </summary>
		private SubPath currentSubPath;

		/// <summary>
		/// Operators that are not part of a path, in content order; a new subpath is built from
		/// this list when it starts.
		/// </summary>
		private OperatorSequence graphicsState;

		/// <summary>
		/// Every operator passed to AddOperator or RestoreGraphicsState, kept across all visits.
		/// </summary>
		private readonly System.Collections.Generic.List<Operator> visitedOperators = new System.Collections.Generic.List<Operator>();

		/// <summary>
		/// Visit never clears this, so repeated visits append to the same collection.
		/// </summary>
		private readonly SubPathCollection subPaths = new SubPathCollection();

		/// <summary>
		/// <para><b> VectorGraphicsAbsorber () </b> is a constructor for <b> VectorGraphicsAbsorber </b> class.</para>
		/// </summary>
		public VectorGraphicsAbsorber()
        {
        }

        /// <summary>
        /// Normalizes the page's rotate value into the range zero up to the full-turn value. If
        /// that value is 360, a rotate of -90 ends as 270 and 450 ends as 90. The value is used
        /// only when the item is present and passes both checks.
        /// </summary>
        private void InitTransform(Page page)
        {
            int num = 0;
            ResourceItem rotateItem = page.gikl.__n8e1d92a4fcaf9bae3273bfa3().__n87a5e35ead9cd369a5025c44();
            PageBox box = page.gikl.__n8e1d92a4fcaf9bae3273bfa3().__n8fdd156451e717665a69f741();
            // Each size argument is the larger of two box values, so the result does not depend on
            // which corner of the box is stored first.
            float num2 = (float)Math.Max(box.__n571504bb8a2d589894646f96(), box.__nba5b7aafee47fc989ff4d25f());
            float num3 = (float)Math.Max(box.__ndbac7ad2759c4e60b10f9b40(), box.__n9c05c1ba1a8c9887cc4bebee());
            if (rotateItem != null && !rotateItem.__n70d558b3a9d646d7d88c1275() && rotateItem.__ndc49115c914c907918ad062e())
            {
                num += rotateItem.__nd4308b4bfd4a14d606a31d2e().__n95d5d69515120519bebf1f3c();
                while (num < 0)
                {
                    num += RotationDegrees.gbjg(Rotation.on360);
                }

                while (num >= RotationDegrees.gbjg(Rotation.on360))
                {
                    num -= RotationDegrees.gbjg(Rotation.on360);
                }
            }

            // With no rotation, Transform is reset to the identity and no rotation matrix is built.
            if (num != 0)
            {
                Transform = new Matrix(RotationMatrix.ffml(num, num2, num3));
            }
            else
            {
                Transform = new Matrix(1, 0, 0, 1, 0, 0);
            }
        }

        /// <summary>
        /// <para>Gets the <b>SubPathCollection</b> object.</para>
        /// </summary>
        /// <returns><b>SubPathCollection</b> object</returns>
        public SubPathCollection SubPaths
        {
            get
            {
                return subPaths;
            }
        }

        /// <summary>
        /// <para>Visit the content of the page and extract the vector contents for them with support of rotations.</para>
        /// </summary>
        public void Visit(Page page)
        {
            // Order matters: InitTransform must run before graphicsState is built, because the
            // ConcatenateMatrix wraps the Transform it produces.
            CurrentPage = page;
            xObjectsLoaded = false;
            InitTransform(page);
            graphicsState = new OperatorSequence(new System.Collections.Generic.List<Operator>
                    {
                        new DraneZo.Operators.ConcatenateMatrix(Transform)
                    });
            // Results reach callers through SubPaths; this list only receives the operators as
            // they are recorded.
            List<Operator> list = new System.Collections.Generic.List<Operator>();
            CollectOperators(list, page.Contents);
        }

        private void CollectOperators(System.Collections.Generic.List<Operator> collected, OperatorCollection contents)
        {
                // The collection is indexed from 1 through Count, the same convention WriteToPage
                // relies on with contents[1].
                for (int i = 1; i <= contents.Count; i++)
                {
                    Operator @operator = contents[i];
                    if (@operator == null)
                        continue;
                    string name = @operator.Name;
                    if (name == StringPool.cnru(237107595))
                    {
                        // XObject resources are loaded before this operator is recorded as state.
                        LoadXObjects();
                        AddOperator(collected, @operator, false);
                    }
                    else if (name == StringPool.cnru(237626743) || name == StringPool.cnru(237735704) || name == StringPool.cnru(237734919) || name == StringPool.cnru(237735920) || name == StringPool.cnru(237734959) || name == StringPool.cnru(237047825) || name == StringPool.cnru(237573230))
                    {
                        AddOperator(collected, @operator, false);
                    }
                    else if (name == StringPool.cnru(237734927))
                    {
                        AddOperator(collected, @operator, false);
                    }
                    else if (name == StringPool.cnru(237735880))
                    {
                        RestoreGraphicsState(collected, @operator);
                    }
                    else if (name == StringPool.cnru(237624945))
                    {
                        AddOperator(collected, @operator, false);
                    }
                    else if (name == StringPool.cnru(237048000) || name == StringPool.cnru(237603267))
                    {
                        // A starting operator opens a subpath only if none is pending; otherwise
                        // it is appended, so several starts before a paint form one subpath.
                        if (currentSubPath == null)
                        {
                            OperatorSequence state = new OperatorSequence(graphicsState.dmzf());
                            currentSubPath = new SubPath(new System.Collections.Generic.List<Operator> { @operator }, state, this);
                        }
                        else
                        {
                            currentSubPath.SubPathOperators.Add(@operator);
                        }
                        AddOperator(collected, @operator, true);
                    }
                    else if (name == StringPool.cnru(237584021) || name == StringPool.cnru(237584029) || name == StringPool.cnru(237626218) || name == StringPool.cnru(237628392) || name == StringPool.cnru(237628234))
                    {
                        // Segment operators stay out of graphicsState, so they never enter later
                        // subpaths' recorded state.
                        currentSubPath.SubPathOperators.Add(@operator);
                        AddOperator(collected, @operator, true);
                    }
                    else if (name == StringPool.cnru(237735888) || name == StringPool.cnru(237734935) || name == StringPool.cnru(237734975) || name == StringPool.cnru(237735680) || name == StringPool.cnru(237944509) || name == StringPool.cnru(237618296) || name == StringPool.cnru(237952560) || name == StringPool.cnru(237603323) || name == StringPool.cnru(237952569))
                    {
                        // With no pending subpath the operator is skipped completely and is not
                        // recorded anywhere.
                        if (currentSubPath != null)
                        {
                            currentSubPath.SubPathOperators.Add(@operator);
                            subPaths.Add(currentSubPath);
                            AddOperator(collected, @operator, true);
                            currentSubPath = null;
                        }
                    }
                    else if (name == StringPool.cnru(237735856) || name == StringPool.cnru(237937631))
                    {
                        // The pending path is not added to subPaths. Its operators are copied into
                        // graphicsState instead, so every later subpath carries them as part of
                        // its state.
                        if (currentSubPath != null)
                        {
                            foreach (Operator subPathOperator in currentSubPath.SubPathOperators)
                            {
                                graphicsState.dmzf().Add(subPathOperator);
                            }
                        }
                        AddOperator(collected, @operator, false);
                        currentSubPath = null;
                    }
                    else if (name == StringPool.cnru(237974216) || name == StringPool.cnru(237626820) || name == StringPool.cnru(237922057) || name == StringPool.cnru(237963376) || name == StringPool.cnru(237507682) || name == StringPool.cnru(237561858) || name == StringPool.cnru(237735688) || name == StringPool.cnru(237607034) || name == StringPool.cnru(237974022) || name == StringPool.cnru(237974077) || name == StringPool.cnru(237735904) || name == StringPool.cnru(237603560) || name == StringPool.cnru(237740363) || name == StringPool.cnru(237603284))
                    {
                        // Names matched by none of the branches are ignored and recorded nowhere.
                        AddOperator(collected, @operator, false);
                    }
                }
        }

    private void LoadXObjects()
        {
            // Runs at most once per page visit.
            // When the resource is absent the flag stays false, so the lookup is tried again next
            // time.
            if (xObjectsLoaded)
            {
                return;
            }

            ResourceItem xObjectItem = ((ResourceDictionary)CurrentPage.Resources.gjbh()).__nadba80fd8b00a20ddc633824(StringPool.cnru(237976418));
            if (xObjectItem == null)
            {
                return;
            }

            ResourceDictionary dictionary = xObjectItem.__nb818321055c2477aa9c1d9f7();
            if (dictionary != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, ResourceItem> item in dictionary)
                {
                    // The indexer replaces an entry of the same name loaded for an earlier
                    // page.
                    xObjects[item.Key] = item.Value;
                }
            }

            xObjectsLoaded = true;
        }

        /// <summary>
        /// With inSubPath true the operator is recorded but kept out of graphicsState.
        /// </summary>
        private void AddOperator(System.Collections.Generic.List<Operator> collected, Operator op, bool inSubPath)
        {
            collected.Add(op);
            visitedOperators.Add(op);
            if (!inSubPath)
            {
                graphicsState.dmzf().Add(op);
                return;
            }
        }

        private void RestoreGraphicsState(System.Collections.Generic.List<Operator> collected, Operator op)
        {
            collected.Add(op);
            // The operator itself is not added to graphicsState; the state list is handed to
            // OperatorSequence.dmzg instead.
            OperatorSequence.dmzg(graphicsState.dmzf());
            visitedOperators.Add(op);
        }

        /// <summary>
        /// <para><b> WriteToPage </b> adds the subpaths of vector graphics to the page contents collection.</para>
        /// </summary>
        /// <param name="subPaths">A <b>SubPathCollection</b> object.</param>
        /// <param name="page">A <b>Page</b> object.</param>
        /// <param name="position">The rectangle the subpaths must lie in, or null for all of them.</param>
        internal static void WriteToPage(SubPathCollection subPaths, Page page, Rectangle position)
        {
            System.Collections.Generic.List<Operator> operators = BuildOperators(subPaths, position);
            OperatorCollection contents = page.Contents;
            // Wraps the existing content in GSave/GRestore unless it already begins with GSave.
            // The new operators are appended after that GRestore, so state changes in the old
            // content do not reach them.
            if (contents.Count == 0 || !(contents[1] is DraneZo.Operators.GSave))
            {
                ((BaseOperatorCollection)contents).Insert(1, new DraneZo.Operators.GSave());
                ((BaseOperatorCollection)contents).Add(new DraneZo.Operators.GRestore());
            }

            contents.Add(operators);
        }


    /// <summary>
    /// <para><b> BuildOperators </b> returns the list of operators for all subpaths in the <b>SubPathCollection</b>.</para>
    /// </summary>
    /// <param name="subPaths">A <b>SubPathCollection</b> object.</param>
    /// <param name="position">The rectangle the subpaths must lie in, or null for all of them.</param>
    internal static System.Collections.Generic.List<Operator> BuildOperators(SubPathCollection subPaths, Rectangle position)
    {
        System.Collections.Generic.List<Operator> list = new System.Collections.Generic.List<Operator>();
        // Holds the state levels currently open in the output, stored as a GSave followed by one
        // state operator, so Count / 2 is the number of open levels.
        System.Collections.Generic.List<Operator> list2 = new System.Collections.Generic.List<Operator>();
        DraneZo.Operators.GSave save = new DraneZo.Operators.GSave();
        DraneZo.Operators.GRestore restore = new DraneZo.Operators.GRestore();
        foreach (SubPath item in subPaths)
        {
            if (position != null && !position.Contains(item.Position))
            {
                continue;
            }

            // num walks list2, num2 counts leading state operators that match the open levels, and
            // flag records a mismatch.
            int num = 0;
            bool flag = true;
            int num2 = 0;
            int count = list2.Count;
            int i;
            for (i = 0; i < item.gkul().dmzf().Count; i++)
            {
                // Compares the subpath's state with the open levels in order, skipping GSave
                // entries. Once the open levels run out, each further state operator is emitted
                // inside its own GSave.
                if (num < count)
                {
                    if (list2[num] is DraneZo.Operators.GSave)
                    {
                        num++;
                    }

                    if (!list2[num].Equals(item.gkul().dmzf()[i]))
                    {
                        flag = false;
                        break;
                    }

                    num2++;
                }
                else
                {
                    list.Add(save);
                    list2.Add(save);
                    list2.Add(item.gkul().dmzf()[i]);
                    list.Add(item.gkul().dmzf()[i]);
                }

                num++;
            }

            // Example: after a subpath with state [A, B], list2 is [GSave, A, GSave, B]. A next
            // state [A, C] matches A, then fails on C, so num2 is 1: one GRestore is emitted, then
            // GSave and C.
            if (!flag || num2 < count / 2)
            {
                int num3 = num2;
                while (num3 < count / 2)
                {
                    list.Add(restore);
                    OperatorSequence.dmzg(list2);
                    num3++;
                }

                for (i = num2; i < item.gkul().dmzf().Count; i++)
                {
                    list.Add(save);
                    list2.Add(save);
                    list2.Add(item.gkul().dmzf()[i]);
                    list.Add(item.gkul().dmzf()[i]);
                }
            }

            // The path operators follow their state, so they are drawn inside every level opened
            // for it.
            list.AddRange(item.SubPathOperators);
        }

        int num4 = 0;
        while (true)
        {
            // Closes the levels still open with one GRestore for each save and state pair left in
            // list2.
            if (num4 >= list2.Count / 2)
            {
                return list;
            }

            list.Add(restore);
            num4++;
        }
    }
}
}

/// <summary>
/// Platform-invoke declarations for the Windows CNG key storage functions; each returns a status
/// code where zero means success.
/// </summary>
internal static class NCryptNative
{
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(IntPtr hObject);

    /// <summary>
    /// Arrays are passed as native arrays, and their sizes are passed separately and must match
    /// their lengths. resultSize receives the number of bytes produced.
    /// </summary>
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(SafeKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputSize, IntPtr paddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputSize, out int resultSize, int flags);

    /// <summary>
    /// Unicode marshaling matches the wide-character blob type string. The imported key comes back
    /// as a SafeKeyHandle that is freed when disposed.
    /// </summary>
    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(SafeProviderHandle provider, IntPtr importKey, string blobType, IntPtr parameterList, out SafeKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] data, int dataSize, uint flags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(out SafeProviderHandle provider, string providerName, uint flags);

    /// <summary>
    /// Any nonzero status becomes an InvalidOperationException whose message is the status in
    /// decimal.
    /// </summary>
    public static void ThrowIfFailed(uint status)
    {
        if (status != 0)
        {
            throw new InvalidOperationException(status.ToString());
        }
    }

    [SecurityCritical]
    public sealed class SafeProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeProviderHandle() : base(true)
        {
        }

        /// <summary>
        /// Overrides the base test so that only a zero handle counts as invalid.
        /// </summary>
        public override bool IsInvalid => base.handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            // Reports a successful release only when NCryptFreeObject returns zero.
            return NCryptFreeObject(base.handle) == 0;
        }
    }

    [SecurityCritical]
    public sealed class SafeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeKeyHandle() : base(true)
        {
        }

        public override bool IsInvalid => base.handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            return NCryptFreeObject(base.handle) == 0;
        }
    }

    /// <summary>
    /// Six 4-byte fields laid out sequentially by default, 24 bytes in all.
    /// </summary>
    public struct KeyBlobHeader
    {
        public uint Magic;

        public int Length;

        public int KeyBits;

        public int Flags;

        public int Reserved;

        public int Padding;
    }
}
