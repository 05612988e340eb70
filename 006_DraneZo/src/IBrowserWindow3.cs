/// <summary>
/// Window-like object exposed to script. Its DomName strings match member names of the standard
/// browser window object, such as alert, btoa and localStorage.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[bdb]
    [Config(ElementFlags.Exposed | ElementFlags.Scriptable)]
internal 
    interface IBrowserWindow3 
        :IEventTarget, iiq, hoz, ITimers, IWindowHost, IDocumentHolder, System.IDisposable {
        /// <summary>
        /// Window, Self, Top, Opener and Parent all return IBrowserWindow3, so moving between
        /// frames stays within this interface.
        /// </summary>
        [DomName("window")]
        IBrowserWindow3  Window { get; } 
        [DomName("self")]
        IBrowserWindow3  Self { get; } 
        [DomName("document")]
        ElementInfo  Document2 { get; } 
        /// <summary>
        /// Name is the only property here with a setter.
        /// </summary>
        [DomName("name")]
        string  Name { get;set; } 
        [DomName("location")]
        ResourceHandler  Location { get; } 
        [DomName("top")]
        IBrowserWindow3  Top { get; } 
        [DomName("opener")]
        IBrowserWindow3  Opener { get; } 
        [DomName("parent")]
        IBrowserWindow3  Parent { get; } 
        [DomName("frameElement")]
        AttributeContext  FrameElement { get; } 
        [DomName("alert")]
        void  Alert(string  message) ;
        [DomName("confirm")]
        bool Confirm(string  message) ;
        /// <summary>
        /// Prompt is the only member with two parameters, a message and a default value.
        /// </summary>
        [DomName("prompt")]
        string Prompt(string  message,string  defaultValue) ;
        [DomName("btoa")]
        string Btoa(string  data) ;
        [DomName("atob")]
        string Atob(string  data) ;
        [DomName("localStorage")]
        hmv  LocalStorage { get; } 
        [DomName("matchMedia")]
        sjm MatchMedia(string  query) ;
    }
