/// <summary>
/// Named, enumerable set of IXmpProperty entries with removal by name.
/// </summary>
internal 
    interface IXmpFieldCollection 
        :IXmpProperty, IXmlNodeHolder, IItemList, System.Collections.Generic.IEnumerable<IXmpProperty>, System.Collections.IEnumerable {
        /// <summary>
        /// IndexerName makes the indexer appear as Field to languages without indexer syntax.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Field")]
        IXmpProperty  this[string name] { get; } 
        DraneZo.XmpField[] GetFields2() ;
        void  Remove(string  name) ;
    }
