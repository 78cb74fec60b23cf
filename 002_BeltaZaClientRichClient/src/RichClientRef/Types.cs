namespace BeltaZa.Client.RichClient.RichClientRef
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class ReminderWrapper
    {

        private int idField;

        private int funField;

        private int reminderTypeField;

        private int urgencyLevelField;

        private string textField;

        /// <remarks/>
        public int Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        public int Fun
        {
            get
            {
                return this.funField;
            }
            set
            {
                this.funField = value;
            }
        }

        /// <remarks/>
        public int ReminderType
        {
            get
            {
                return this.reminderTypeField;
            }
            set
            {
                this.reminderTypeField = value;
            }
        }

        /// <remarks/>
        public int UrgencyLevel
        {
            get
            {
                return this.urgencyLevelField;
            }
            set
            {
                this.urgencyLevelField = value;
            }
        }

        /// <remarks/>
        public string Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class LoginResultWrapper
    {

        private int resultField;

        private string disclaimerField;

        /// <remarks/>
        public int Result
        {
            get
            {
                return this.resultField;
            }
            set
            {
                this.resultField = value;
            }
        }

        /// <remarks/>
        public string Disclaimer
        {
            get
            {
                return this.disclaimerField;
            }
            set
            {
                this.disclaimerField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public enum DayOfWeek
    {

        /// <remarks/>
        Monday,

        /// <remarks/>
        Tuesday,

        /// <remarks/>
        Wednesday,

        /// <remarks/>
        Thursday,

        /// <remarks/>
        Friday,

        /// <remarks/>
        Saturday,

        /// <remarks/>
        Sunday
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public enum TriggerAction
    {

        /// <remarks/>
        KeyLimitReached,

        /// <remarks/>
        MouseLimitReached,

        /// <remarks/>
        MouseOrKeyLimitReached,

        /// <remarks/>
        MouseAndKeyLimitReached,

        /// <remarks/>
        TimeWithoutBreak,

        /// <remarks/>
        Scheduled,

        /// <remarks/>
        Periodic,

        /// <remarks/>
        Manual,

        /// <remarks/>
        MessageReceived
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public enum TriggerResult
    {

        /// <remarks/>
        Session,

        /// <remarks/>
        MicroPause,

        /// <remarks/>
        BulletBreak
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public enum SubscriptionStatus
    {

        /// <remarks/>
        Corporate,

        /// <remarks/>
        CorporatePro,

        /// <remarks/>
        RetailDemo,

        /// <remarks/>
        Retail,

        /// <remarks/>
        RetailPro,

        /// <remarks/>
        RetailExpired,

        /// <remarks/>
        Disabled,

        /// <remarks/>
        Manager
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public enum LoginCapacity
    {

        /// <remarks/>
        Patient,

        /// <remarks/>
        Manager,

        /// <remarks/>
        ManagerReport,

        /// <remarks/>
        CompanyAdmin
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public enum MessageRecipientType
    {

        /// <remarks/>
        Patient,

        /// <remarks/>
        PatientGroup,

        /// <remarks/>
        Provider
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public enum MessagePriority
    {

        /// <remarks/>
        Normal,

        /// <remarks/>
        High
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public enum AuditMode
    {

        /// <remarks/>
        None,

        /// <remarks/>
        NoConfirm,

        /// <remarks/>
        FirstConfirm,

        /// <remarks/>
        EveryConfirm
    }
}
