/// <summary>
/// Ordered list of IColorInfo items with access at both ends, removal, clear, clone, reverse and
/// node lookup.
/// </summary>
internal 
    interface ILinkedItemList 
        :INameProvider, ILinkedNodeComparer, System.Collections.Generic.IEnumerable<IColorInfo>, System.Collections.IEnumerable  {
        IColorInfo First() ;
        IColorInfo Last() ;
        /// <summary>
        /// FirstNode, LastNode and Find return LinkedListNode, so callers can follow its Next and
        /// Previous links directly.
        /// </summary>
        System.Collections.Generic.LinkedListNode<IColorInfo>  FirstNode() ;
        IColorInfo Previous() ;
        System.Collections.Generic.LinkedListNode<IColorInfo>  LastNode() ;
        IColorInfo RemoveFirst() ;
        void  Clear() ;
        IColorInfo RemoveLast() ;
        ILinkedItemList Clone() ;
        void  Reverse() ;
        System.Collections.Generic.LinkedListNode<IColorInfo>  Find(IColorInfo  item) ;
    }
