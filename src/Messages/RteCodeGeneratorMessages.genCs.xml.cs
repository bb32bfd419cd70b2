namespace torneTec.TargetLink.RteCodeGenerator.Messages {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum SeverityType {

        fatal,

        error,

        warning,

        note,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum ObjectKind {

        /// <remarks/>
        SLBlock,

        /// <remarks/>
        SFObject,

        /// <remarks/>
        DDObject,

        /// <remarks/>
        MxArray,

        /// <remarks/>
        File,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum AdditionalFileEnum {

        /// <remarks/>
        @true,

        /// <remarks/>
        @false,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum RteFileTypeEnum {

        /// <remarks/>
        HeaderFile,

        /// <remarks/>
        SourceFile,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class RteCGOutput {

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Message[] MessageList;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public RteFile[] RteFileList;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public partial class Message {

        /// <remarks/>
        public string Title;

        /// <remarks/>
        public string MessageText;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SeverityType type;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string number;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string module;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string objectName;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string objectHandle;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(ObjectKind.SLBlock)]
        public ObjectKind objectKind = ObjectKind.SLBlock;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public partial class RteFile {

        /// <remarks/>
        public string FileName;

        /// <remarks/>
        public string FilePath;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RteFileTypeEnum kind;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AdditionalFileEnum additionalFile;
    }
}
