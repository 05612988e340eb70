namespace Galtarix.PRINOLOR.ImportConnector.Config.albin {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum ServerInfoTypeMode {
        
        /// <remarks/>
        SingleInstance,
        
        /// <remarks/>
        MultiInstance,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum ServerInfoTypeType {
        
        /// <remarks/>
        BISCOM,
        
        /// <remarks/>
        RightFax,
        
        /// <remarks/>
        RightFaxRest,

        /// <remarks/>
        CYROTO,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetFaxUserListCompletedEventHandler(object sender, GetFaxUserListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum MbMailServerTypeProtocol {
        
        /// <remarks/>
        POP3,
        
        /// <remarks/>
        IMAP,
        
        /// <remarks/>
        EWS,

        /// <remarks/>
        MSGraph,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum MbMailServerTypeTsl {
        
        /// <remarks/>
        NO,
        
        /// <remarks/>
        YES,

        /// <remarks/>
        STARTTSL,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum MbMailServerTypeMode {
        
        /// <remarks/>
        SingleInstance,
        
        /// <remarks/>
        MultiInstance,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum MbStatusTypeStatus {
        
        /// <remarks/>
        UNKNOWN,
        
        /// <remarks/>
        OK,
        
        /// <remarks/>
        ERROR,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    public enum PollStatusType {

        /// <remarks/>
        Unknown,

        /// <remarks/>
        Polling,
        
        /// <remarks/>
        Empty,
        
        /// <remarks/>
        Importing,
        
        /// <remarks/>
        Confirming,
        
        /// <remarks/>
        Confirmed,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Poll failed")]
        Pollfailed,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Import failed")]
        Importfailed,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Confirm failed")]
        Confirmfailed,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void InputTestCompletedEventHandler(object sender, InputTestCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void InputlistAddCompletedEventHandler(object sender, InputlistAddCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void InputlistUpdateCompletedEventHandler(object sender, InputlistUpdateCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void InputlistResetCompletedEventHandler(object sender, InputlistResetCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetFaxServerPropertiesCompletedEventHandler(object sender, GetFaxServerPropertiesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetDirectStatusCompletedEventHandler(object sender, GetDirectStatusCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum DirectStatusInputSettingsService {
        
        /// <remarks/>
        unknown,
        
        /// <remarks/>
        faxserver,
        
        /// <remarks/>
        mailbox,
        
        /// <remarks/>
        folder,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum DirectStatusInputStatusMainState {
        
        /// <remarks/>
        UNKNOWN,
        
        /// <remarks/>
        OK,
        
        /// <remarks/>
        ERROR,
        
        /// <remarks/>
        INACTIVE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void DirectModeCleanupCompletedEventHandler(object sender, DirectModeCleanupCompletedEventArgs e);

}
