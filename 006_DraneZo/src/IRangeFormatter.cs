/// <summary>
/// Copies style and sets, applies, removes or clears values between source items; ApplyValue also
/// takes an overwrite flag.
/// </summary>
internal 
    interface IRangeFormatter {
        void ApplyStyle(SourceItem  source,SourceItem  target) ;
        void  RemoveValue(SourceItem  item) ;
        void  ApplyValue(SourceItem  source,SourceItem  target,ElementInfo  info,bool  overwrite) ;
        void  SetValue(SourceItem  item,ElementInfo  info) ;
        void  ClearValue(SourceItem  item) ;
    }
