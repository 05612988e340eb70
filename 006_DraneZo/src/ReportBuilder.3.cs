/// <summary>
/// Base for builders that create default or empty targets and build named tables from two key sets,
/// plus internal lists of sections and footers.
/// </summary>
internal 
    abstract class ReportBuilder {
        public abstract AcceptTarget  CreateDefault() ;
        public abstract AcceptTarget  CreateEmpty() ;
        /// <summary>
        /// Key pairs can come as LookupKey arrays, uint arrays, or dictionaries keyed by uint.
        /// </summary>
        public abstract AcceptTarget  BuildTable(LookupKey[]  first,LookupKey[]  second,string  name) ;
        public abstract AcceptTarget  BuildTable(uint[]  first,uint[]  second,string  name) ;
        public abstract AcceptTarget  BuildTable(System.Collections.Generic.IDictionary<uint,LookupKey>  first,System.Collections.Generic.IDictionary<uint,LookupKey>  second,string  name) ;
            /// <summary>
            /// Because they are internal abstract, these two can only be overridden by subclasses
            /// in the same assembly.
            /// </summary>
            internal 
    abstract FontFileType[]  GetSections() ;
    internal     abstract FontFileType[]  GetFooters() ;

    }
