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
}
