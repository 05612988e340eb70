/*
 * Builds the lambda-specific calculation algorithms for a combined wrapper. Given which parameters
 * vary (one, two, an index list, a contiguous block or a leading count), it binds every other
 * parameter of the lambda to its value from _vParams and hands the reduced lambda, with the
 * varying parameters' name info, to an algorithm object. Names in _pns and values in _vParams are
 * paired by position. Binding goes through the UpdateLambda methods of the update-algorithm
 * classes, chosen by how many parameters are bound. Some paths shift _vParams, and when _origParam
 * is false also _pns, in place.
 */
using System;
namespace Aspose.Cells.FormulaModel
{
    internal class CombinedWrapperBuilderLambda : CombinedWrapperBuilder
    {
        /// <summary>
        /// The lambda before any binding; every binding starts from it, and it is returned as is
        /// when all parameters vary.
        /// </summary>
        private readonly IFormulaCalcNode _lambda;
        /// <summary>
        /// Parameter name nodes, each cast to FormulaCalcNodeName when used; entry i names the
        /// value at _vParams[i].
        /// </summary>
        private readonly IFormulaCalcNode[] _pns;
        /// <summary>
        /// When true, removing a parameter builds a fresh name array and leaves _pns as it is; when
        /// false, _pns itself is shifted.
        /// </summary>
        private readonly bool _origParam;
        /// <summary>
        /// Selects the CombinedAlgorithmLambdaUpdate classes instead of the
        /// CombinedAlgorithmLambdaName ones for every algorithm built here.
        /// </summary>
        private readonly bool _useUpdateAlg;
        public CombinedWrapperBuilderLambda(FormulaCalcRelInfo relInfo, IFormulaCalcNode lambda, IFormulaCalcNode[] pns, int wCount, bool origParam, bool forceUpdate)
          : base(relInfo, wCount)
        {
            this._lambda = lambda;
            this._pns = pns;
            this._origParam = origParam;
            this._useUpdateAlg = forceUpdate;
        }

        protected override RefMode RefMode => RefMode.Value;

        protected override FormulaNodeType BaseType => FormulaNodeType.Function;

        /// <summary>
        /// Keeps parameter wIndex free and binds all others. With two parameters the other one is
        /// bound. With three, the other two are found by rotation. With more, a free first or last
        /// parameter leaves one contiguous run to bind, and a free middle one is squeezed out by
        /// shifting.
        /// </summary>
        protected override ICombinedAlgorithmSingle BuildCombinedAlgorithmSingle(
          int wIndex)
        {
            // Name info of the free parameter, passed to the resulting algorithm.
            NameCommonInfo nca = ((FormulaCalcNodeName)this._pns[wIndex]).NameProps;
            IFormulaCalcNode newLambda;
            if (2 == this._vParams.Length)
            {
                newLambda = UpdateLambdaParam(
                  ((FormulaCalcNodeName)this._pns[1 - wIndex]).NameProps,
                  this._vParams[1 - wIndex]);
            }
            else if (3 == this._vParams.Length)
            {
                // Rotation yields the two other indices, e.g. wIndex 1 gives t0 = 2 and t1 = 0.
                int t0 = (wIndex + 1) % 3;
                int t1 = (wIndex + 2) % 3;
                newLambda = UpdateLambdaParams(
                  ((FormulaCalcNodeName)this._pns[t0]).NameProps,
                  ((FormulaCalcNodeName)this._pns[t1]).NameProps,
                  this._vParams[t0],
                  this._vParams[t1]);
            }
            else if (0 == wIndex)
            {
                newLambda = UpdateLambdaParams(
                  this._pns, this._vParams,
                  1, this._vParams.Length - 1);
            }
            else if (this._vParams.Length - 1 == wIndex)
            {
                newLambda = UpdateLambdaParams(
                  this._pns, this._vParams,
                  0, this._vParams.Length - 1);
            }
            else
            {
                // Closes the gap at wIndex inside _vParams itself, so its first Length-1 entries
                // are the values to bind; e.g. 5 values with wIndex 2 become v0,v1,v3,v4,v4.
                Array.Copy(this._vParams, wIndex + 1,
                  this._vParams, wIndex, this._vParams.Length - wIndex - 1);
                IFormulaCalcNode[] newPN;
                if (this._origParam)
                {
                    // A fresh array one shorter keeps _pns unchanged while its names line up with
                    // the shifted values.
                    newPN = new IFormulaCalcNode[this._vParams.Length - 1];
                    Array.Copy(this._pns, 0, newPN, 0, wIndex);
                    Array.Copy(this._pns, wIndex + 1,
                      newPN, wIndex, newPN.Length - wIndex);
                }
                else
                {
                    newPN = this._pns;
                    // Without _origParam the names are shifted the same way in place.
                    Array.Copy(newPN, wIndex + 1,
                      newPN, wIndex, newPN.Length - wIndex - 1);
                }
                newLambda = UpdateLambdaParams(
                  newPN, this._vParams,
                  0, this._vParams.Length - 1);
            }
            // The free parameter's name info goes to an Update or a Name algorithm, as
            // _useUpdateAlg selects.
            return this._useUpdateAlg
              ? new CombinedAlgorithmLambdaUpdateSingle(this._relInfo, newLambda, nca)
              : (ICombinedAlgorithmSingle)new CombinedAlgorithmLambdaNameSingle(this._relInfo, newLambda, nca);
        }

        /// <summary>
        /// Keeps two parameters free and binds all others, choosing the binding call by how many
        /// parameters there are and where the free ones sit.
        /// </summary>
        protected override ICombinedAlgorithmTwo BuildCombinedAlgorithmTwo(
          int wIndex1,
          int wIndex2)
        {
            NameCommonInfo nci1 = ((FormulaCalcNodeName)this._pns[wIndex1]).NameProps;
            NameCommonInfo nci2 = ((FormulaCalcNodeName)this._pns[wIndex2]).NameProps;
            
            IFormulaCalcNode newLambda;
            if (3 == this._vParams.Length)
            {
                // Three indices sum to 3, so the remaining one is 3 minus both free ones; e.g.
                // free 0 and 2 leave 1.
                int num = 3 - wIndex1 - wIndex2;
                newLambda = UpdateLambdaParam(((FormulaCalcNodeName)this._pns[num]).NameProps, this._vParams[num]);
            }
            else if (4 == this._vParams.Length)
            {
                int num1;
                int num2;
                // With four parameters and one free index at 0, the other two come from 1..3 by
                // rotation, e.g. free 0 and 2 give 3 and 1. Otherwise index 0 is bound and the
                // last one is 6 minus both, since 1+2+3 = 6, e.g. free 1 and 3 give 2.
                if (0 == wIndex1)
                {
                    num1 = wIndex2 % 3 + 1;
                    num2 = (wIndex2 + 1) % 3 + 1;
                }
                else if (0 == wIndex2)
                {
                    num1 = wIndex1 % 3 + 1;
                    num2 = (wIndex1 + 1) % 3 + 1;
                }
                else
                {
                    num1 = 0;
                    num2 = 6 - wIndex1 - wIndex2;
                }

                newLambda = UpdateLambdaParams(((FormulaCalcNodeName)this._pns[num1]).NameProps, ((FormulaCalcNodeName)this._pns[num2]).NameProps, this._vParams[num1], this._vParams[num2]);
            }
            else
            {
                // Orders the pair so wIndex1 < wIndex2; the cases below assume it.
                if (wIndex1 > wIndex2)
                {
                    int num = wIndex1;
                    wIndex1 = wIndex2;
                    wIndex2 = num;
                }
                if (0 == wIndex1)
                {
                    // When 0 and 1 are free, everything from index 2 on is bound as one run.
                    if (1 == wIndex2)
                        newLambda = UpdateLambdaParams(this._pns, this._vParams, 2, this._vParams.Length - 2);
                    else if (this._vParams.Length - 1 == wIndex2)
                    {
                        newLambda = UpdateLambdaParams(this._pns, this._vParams, 1, this._vParams.Length - 2);
                    }
                    else
                    {
                        // For free 0 and a middle index, binding starts at offset 1 so index 0 is
                        // skipped; only wIndex2 has to be squeezed out of the values.
                        Array.Copy(this._vParams, wIndex2 + 1, this._vParams, wIndex2, this._vParams.Length - wIndex2 - 1);
                        IFormulaCalcNode[] nodeArray;
                        if (this._origParam)
                        {
                            nodeArray = new IFormulaCalcNode[this._vParams.Length - 1];
                            // Slot 0 of the new array is left unset; binding starts at offset 1
                            // and never reads it.
                            Array.Copy(this._pns, 1, nodeArray, 1, wIndex2 - 1);
                            Array.Copy(this._pns, wIndex2 + 1, nodeArray, wIndex2, nodeArray.Length - wIndex2);
                        }
                        else
                        {
                            nodeArray = this._pns;
                            Array.Copy(nodeArray, wIndex2 + 1, nodeArray, wIndex2, nodeArray.Length - wIndex2 - 1);
                        }
                        newLambda = UpdateLambdaParams(nodeArray, this._vParams, 1, this._vParams.Length - 2);
                    }
                }
                else if (this._vParams.Length - 1 == wIndex2)
                {
                    // When the free pair is adjacent at the end, the bound values are the leading
                    // wIndex2-1 entries.
                    if (wIndex1 == wIndex2 - 1)
                        newLambda = UpdateLambdaParams(this._pns, this._vParams, 0, wIndex2 - 1);
                    else
                    {
                        // Otherwise wIndex1 is squeezed out of the part before the last index, and
                        // the last entry lies beyond the bound count of wIndex2-1.
                        Array.Copy(this._vParams, wIndex1 + 1, this._vParams, wIndex1, wIndex2 - wIndex1 - 1);
                        IFormulaCalcNode[] nodeArray;
                        if (this._origParam)
                        {
                            nodeArray = new IFormulaCalcNode[this._vParams.Length - 2];
                            Array.Copy(this._pns, 0, nodeArray, 0, wIndex1);
                            Array.Copy(this._pns, wIndex1 + 1, nodeArray, wIndex1, nodeArray.Length - wIndex1);
                        }
                        else
                        {
                            nodeArray = this._pns;
                            Array.Copy(nodeArray, wIndex1 + 1, nodeArray, wIndex1, nodeArray.Length - wIndex1 - 2);
                        }
                        newLambda = UpdateLambdaParams(nodeArray, this._vParams, 0, wIndex2 - 1);
                    }
                }
                else if (wIndex1 + 1 == wIndex1)
                {
                    Array.Copy(this._vParams, wIndex2 + 1, this._vParams, wIndex1, this._vParams.Length - wIndex2 - 1);
                    IFormulaCalcNode[] nodeArray;
                    if (this._origParam)
                    {
                        nodeArray = new IFormulaCalcNode[this._vParams.Length - 2];
                        Array.Copy(this._pns, 0, nodeArray, 0, wIndex1);
                        Array.Copy(
                          this._pns, wIndex2 + 1, nodeArray,
                          wIndex1, nodeArray.Length - wIndex2 + 1);
                    }
                    else
                    {
                        nodeArray = this._pns;
                        Array.Copy(
                          nodeArray, wIndex2 + 1, nodeArray,
                          wIndex1, nodeArray.Length - wIndex2 - 1);
                    }
                    newLambda = UpdateLambdaParams(nodeArray, this._vParams, 0, this._vParams.Length - 2);
                }
                else
                {
                    // Both free indices are inside the list, so two shifts remove them; e.g. 6
                    // values with free 1 and 3 leave v0,v2,v4,v5 in front.
                    Array.Copy(
                      this._vParams, wIndex1 + 1, this._vParams,
                      wIndex1, wIndex2 - wIndex1);
                    Array.Copy(
                      this._vParams, wIndex2 + 1, this._vParams, wIndex2 - 1,
                      this._vParams.Length - wIndex2 - 1);
                    IFormulaCalcNode[] nodeArray;
                    // Names are compacted the same way, into a new array or in place, as
                    // _origParam decides.
                    if (this._origParam)
                    {
                        nodeArray = new IFormulaCalcNode[this._vParams.Length - 2];
                        Array.Copy(this._pns, 0, nodeArray, 0, wIndex1);
                        Array.Copy(
                          this._pns, wIndex1 + 1,
                          nodeArray, wIndex1, wIndex2 - wIndex1);
                        Array.Copy(
                          this._pns, wIndex2 + 1,
                          nodeArray, wIndex2 - 1, this._vParams.Length - wIndex2 - 1);
                    }
                    else
                    {
                        nodeArray = this._pns;
                        Array.Copy(
                          nodeArray, wIndex1 + 1, nodeArray,
                          wIndex1, wIndex2 - wIndex1);
                        Array.Copy(
                          nodeArray, wIndex2 + 1, nodeArray,
                          wIndex2 - 1, this._vParams.Length - wIndex2 - 1);
                    }
                    newLambda = UpdateLambdaParams(nodeArray, this._vParams, 0, this._vParams.Length - 2);
                }
            }
            // Both free parameters' name info goes to an Update or a Name algorithm.
            return this._useUpdateAlg 
                ? new CombinedAlgorithmLambdaUpdateTwo(this._relInfo, newLambda, nci1, nci2) 
                : (ICombinedAlgorithmTwo)new CombinedAlgorithmLambdaNameTwo(this._relInfo, newLambda, nci1, nci2);
        }

        /// <summary>
        /// Keeps the parameters at the given indices free and binds the rest. The gap copies assume
        /// the indices are ascending, distinct and in range.
        /// </summary>
        protected override ICombinedAlgorithmMultiple BuildCombinedAlgorithmMultiple(
          int[] indices)
        {
            IFormulaCalcNode[] pns1 =
              new IFormulaCalcNode[this._vParams.Length - indices.Length];
            IFormulaCalcNode[] vps =
              new IFormulaCalcNode[pns1.Length];
            IFormulaCalcNode[] pns2 = new IFormulaCalcNode[indices.Length];
            int index1 = 0;
            int index2 = 0;
            int destinationIndex = 0;
            // destinationIndex is the next source position not yet handled. Each gap before a free
            // index is copied to vps and pns1, and the free name goes to pns2. E.g. 5 parameters
            // with indices [1,3] copy 0, then 2, then the tail 4, giving vps = v0,v2,v4 and pns2 =
            // n1,n3.
            for (int index3 = 0; index3 < indices.Length; ++index3)
            {
                int index4 = indices[index3];
                if (index4 > destinationIndex)
                {
                    int num = index4 - destinationIndex;
                    Array.Copy(
                      this._vParams, destinationIndex,
                      vps, index1, num);
                    Array.Copy(
                      this._pns, destinationIndex,
                      pns1, index1, num);
                    index1 += num;
                    destinationIndex = index4;
                }
                pns2[index2++] = this._pns[indices[index3]];
                ++destinationIndex;
            }
            // Copies the bound parameters after the last free index.
            if (destinationIndex < this._vParams.Length)
            {
                Array.Copy(
                  this._vParams, destinationIndex,
                  vps, index1, this._vParams.Length - destinationIndex);
                Array.Copy(
                  this._pns, destinationIndex,
                  pns1, index1, this._vParams.Length - destinationIndex);
            }
            // All bound values sit in new arrays starting at 0, so _vParams and _pns are not
            // modified on this path.
            IFormulaCalcNode newLambda = this.UpdateLambdaParams(pns1, vps, 0, vps.Length);
            return !this._useUpdateAlg
              ? (ICombinedAlgorithmMultiple)new CombinedAlgorithmLambdaNameMultiple(this._relInfo, newLambda, pns2, 0)
              : (ICombinedAlgorithmMultiple)new CombinedAlgorithmLambdaUpdateMultiple(this._relInfo, newLambda, pns2, 0, pns2.Length);
        }

        /// <summary>
        /// Keeps the contiguous block from offset to offset+count-1 free and binds everything
        /// outside it.
        /// </summary>
        protected override ICombinedAlgorithmMultiple BuildCombinedAlgorithmMultiple(
          int offset,
          int count)
        {
            IFormulaCalcNode newLambda;
            if (0 == offset)
            {
                newLambda = this.UpdateLambdaParams(
                  this._pns, this._vParams, count, this._vParams.Length - count);
            }
            else if (offset + count == this._vParams.Length)
            {
                newLambda = this.UpdateLambdaParams(this._pns, this._vParams, 0, offset);
            }
            else
            {
                // For a middle block leaving two bound parameters, they must be the first and the
                // last, because offset > 0 and the block ends before the last index.
                if (this._vParams.Length - count == 2)
                {
                    newLambda = this.UpdateLambdaParams(
                      ((FormulaCalcNodeName)this._pns[0]).NameProps,
                      ((FormulaCalcNodeName)this._pns[this._vParams.Length - 1]).NameProps,
                      this._vParams[0],
                      this._vParams[this._vParams.Length - 1]);
                }
                else
                {
                    // Otherwise new arrays join the parameters before and after the block, leaving
                    // the fields unchanged.
                    IFormulaCalcNode[] pns = new IFormulaCalcNode[this._vParams.Length - count];
                    IFormulaCalcNode[] vps = new IFormulaCalcNode[pns.Length];
                    Array.Copy(this._pns, 0, pns, 0, offset);
                    Array.Copy(this._vParams, 0, vps, 0, offset);
                    Array.Copy(
                      this._pns, offset + count, pns,
                      offset, pns.Length - offset);
                    Array.Copy(
                      this._vParams, offset + count, vps,
                      offset, pns.Length - offset);
                    newLambda = this.UpdateLambdaParams(pns, vps, 0, pns.Length);
                }
            }
            // The full _pns plus offset, and count for the update variant, locate the free names.
            return !this._useUpdateAlg
              ? (ICombinedAlgorithmMultiple)new CombinedAlgorithmLambdaNameMultiple(this._relInfo, newLambda, this._pns, offset)
              : (ICombinedAlgorithmMultiple)new CombinedAlgorithmLambdaUpdateMultiple(
                  this._relInfo, newLambda, this._pns, offset, count);
        }

        /// <summary>
        /// Keeps the first wCount parameters free and binds the rest as one trailing run; when all
        /// are free, the original lambda is used unchanged.
        /// </summary>
        protected override ICombinedAlgorithmMultiple BuildCombinedAlgorithmMultiple(
          int wCount)
        {
            IFormulaCalcNode newLambda;
            if (wCount < this._vParams.Length)
            {
                newLambda = UpdateLambdaParams(this._pns, this._vParams,
                  wCount, this._vParams.Length - wCount);
            }
            else
            {
                newLambda = this._lambda;
            }
            return !this._useUpdateAlg
              ? (ICombinedAlgorithmMultiple)new CombinedAlgorithmLambdaNameMultiple(this._relInfo, newLambda, this._pns, 0)
              : (ICombinedAlgorithmMultiple)new CombinedAlgorithmLambdaUpdateMultiple(this._relInfo, newLambda, this._pns, 0, wCount);
        }

        /// <summary>
        /// Binds one named parameter of the original lambda to pv and returns the resulting lambda.
        /// </summary>
        private IFormulaCalcNode UpdateLambdaParam(
          NameCommonInfo pn,
          IFormulaCalcNode pv)
        {
            return new CombinedAlgorithmLambdaUpdateSingle(this._relInfo, this._lambda, pn).UpdateLambda(pv);
        }

        /// <summary>
        /// Binds two named parameters of the original lambda at once through the two-parameter
        /// update algorithm.
        /// </summary>
        private IFormulaCalcNode UpdateLambdaParams(
          NameCommonInfo pn1,
          NameCommonInfo pn2,
          IFormulaCalcNode pv1,
          IFormulaCalcNode pv2)
        {
            return new CombinedAlgorithmLambdaUpdateTwo(this._relInfo, this._lambda, pn1, pn2).UpdateLambda(pv1, pv2);
        }

        /// <summary>
        /// Binds count parameters starting at offset, pairing pns[i] with pvs[i]. Count 1 and 2 use
        /// the dedicated single and two-parameter classes, and any other count uses the multiple
        /// one.
        /// </summary>
        private IFormulaCalcNode UpdateLambdaParams(
          IFormulaCalcNode[] pns,
          IFormulaCalcNode[] pvs,
          int offset,
          int count)
        {
            if (count == 1)
            {
                return new CombinedAlgorithmLambdaUpdateSingle(
                  this._relInfo, this._lambda,
                  ((FormulaCalcNodeName)pns[offset]).NameProps).UpdateLambda(pvs[offset]);
            }
            if (count != 2)
                return new CombinedAlgorithmLambdaUpdateMultiple(
                  this._relInfo, this._lambda,
                  pns, pvs, offset, count).UpdateLambda();
            NameCommonInfo nci1 = ((FormulaCalcNodeName)pns[offset]).NameProps;
            NameCommonInfo nci2 = ((FormulaCalcNodeName)pns[offset + 1]).NameProps;
            return new CombinedAlgorithmLambdaUpdateTwo(
              this._relInfo, this._lambda, nci1, nci2).UpdateLambda(pvs[offset], pvs[offset + 1]);
        }
    }
}
