/*
 * Dictionary-like PDF node contract that adds eleven numbered slots. Each slot is read and written
 * as an INumericValue through its own Get and Set pair.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Enumerating an implementation yields string keys paired with IDocumentNode3 values, through both
/// the generic and the non-generic interface.
/// </summary>
internal interface IAnnotationCollection : IAttributeMap, IPdfDictionary, IDocumentNode3, IChildCollection, IEnumerable<KeyValuePair<string, IDocumentNode3>>, IEnumerable
    {
        /// <summary>
        /// The slots run from first to eleventh, and every getter and setter uses the same
        /// INumericValue type.
        /// </summary>
        INumericValue GetFirstItem();

        void SetFirstItem(INumericValue value);

        INumericValue GetSecondItem();

        void SetSecondItem(INumericValue value);

        INumericValue GetThirdItem();

        void SetThirdItem(INumericValue value);

        INumericValue GetFourthItem();

        void SetFourthItem(INumericValue value);

        INumericValue GetFifthItem();

        void SetFifthItem(INumericValue value);

        INumericValue GetSixthItem();

        void SetSixthItem(INumericValue value);

        INumericValue GetSeventhItem();

        void SetSeventhItem(INumericValue value);

        INumericValue GetEighthItem();

        void SetEighthItem(INumericValue value);

        INumericValue GetNinthItem();

        void SetNinthItem(INumericValue value);

        INumericValue GetTenthItem();

        void SetTenthItem(INumericValue value);

        INumericValue GetEleventhItem();

        void SetEleventhItem(INumericValue value);
    }
