#pragma warning disable 1591

namespace GalteRia.pub_ws_garvidex {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="pub_wsSoap", Namespace="http://tempuri.org/")]
    public partial class pub_ws : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks>The address comes from App.config.</remarks>
        public pub_ws() {
            this.Url = GalteRia.Classes.Consts.GarvidexServiceURL;
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUpdaterVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUpdaterVersion() {
            object[] results = this.Invoke("GetUpdaterVersion", new object[0]);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetConnectionCheckString", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ResponseOfString GetConnectionCheckString(string client) {
            object[] results = this.Invoke("GetConnectionCheckString", new object[] {
                        client});
            return ((ResponseOfString)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AuthorizeByLogin", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ResponseOfAccount AuthorizeByLogin(string login, string password) {
            object[] results = this.Invoke("AuthorizeByLogin", new object[] {
                        login,
                        password});
            return ((ResponseOfAccount)(results[0]));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ResponseOfString {
        
        public bool IsError { get; set; }
        
        public string ErrorMessage { get; set; }
        
        public string DataObject { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ResponseOfAccount {
        
        public bool IsError { get; set; }
        
        public string ErrorMessage { get; set; }
        
        public Account DataObject { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Account {
        
        public string DatabaseServer { get; set; }
        
        public string DatabaseReference { get; set; }
        
        public string DatabaseUsername { get; set; }
        
        public string DatabasePassword { get; set; }
        
        public int sid_registration { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public partial class AuthorizeByDatabaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal AuthorizeByDatabaseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public partial class AuthorizeByLoginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal AuthorizeByLoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public partial class GetConnectionCheckStringCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetConnectionCheckStringCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public partial class GetSystemObjectByTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetSystemObjectByTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public partial class GetSystemObjectXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetSystemObjectXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public partial class GetUpdaterVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetUpdaterVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public partial class HasSchemaUpdatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal HasSchemaUpdatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void AuthorizeByDatabaseCompletedEventHandler(object sender, AuthorizeByDatabaseCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void AuthorizeByLoginCompletedEventHandler(object sender, AuthorizeByLoginCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void GetConnectionCheckStringCompletedEventHandler(object sender, GetConnectionCheckStringCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void GetSystemObjectByTypeCompletedEventHandler(object sender, GetSystemObjectByTypeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void GetSystemObjectXmlCompletedEventHandler(object sender, GetSystemObjectXmlCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void GetUpdaterVersionCompletedEventHandler(object sender, GetUpdaterVersionCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void HasSchemaUpdatesCompletedEventHandler(object sender, HasSchemaUpdatesCompletedEventArgs e);
}

namespace GalteRia.pub_ws_logger {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ProjectType {
        
        lw_desktop,
        
        lw_net,
        
        sybelio,
        
        virtual_printer_client,
        
        virtual_printer_server,
        
        event_despatcher,
        
        printing_service,
        
        shipping_gateway,
        
        shipstation,
        
        int_ws,
        
        pub_ws,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void SaveExceptionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void SaveOnline2CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void SaveOnlineCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}

#pragma warning restore 1591
