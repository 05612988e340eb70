/// <summary>
/// Script-exposed remove method under the DOM name ChildNode, matching the DOM ChildNode remove
/// operation.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomName("ChildNode")]
[bdb]
    [Config(ElementFlags.Exposed | ElementFlags.Scriptable)]
internal 
    interface IRemovable {
        [DomName("remove")]
        void  Remove() ;
    }
