namespace BeltaZa.Client.RichClient.RichClientRef
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class ComputerUsageWrapper
    {

        private bool isNewField;

        private bool isUpdateField;

        private int idField;

        private int patientIdField;

        private long keyUsageField;

        private long keyUsageErrorsField;

        private long mouseUsageField;

        private long mouseUsageEventsField;

        private System.DateTime computerUsageField;

        private System.DateTime startDateField;

        private System.DateTime endDateField;

        /// <remarks/>
        public bool IsNew
        {
            get
            {
                return this.isNewField;
            }
            set
            {
                this.isNewField = value;
            }
        }

        /// <remarks/>
        public bool IsUpdate
        {
            get
            {
                return this.isUpdateField;
            }
            set
            {
                this.isUpdateField = value;
            }
        }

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
        public int PatientId
        {
            get
            {
                return this.patientIdField;
            }
            set
            {
                this.patientIdField = value;
            }
        }

        /// <remarks/>
        public long KeyUsage
        {
            get
            {
                return this.keyUsageField;
            }
            set
            {
                this.keyUsageField = value;
            }
        }

        /// <remarks/>
        public long KeyUsageErrors
        {
            get
            {
                return this.keyUsageErrorsField;
            }
            set
            {
                this.keyUsageErrorsField = value;
            }
        }

        /// <remarks/>
        public long MouseUsage
        {
            get
            {
                return this.mouseUsageField;
            }
            set
            {
                this.mouseUsageField = value;
            }
        }

        /// <remarks/>
        public long MouseUsageEvents
        {
            get
            {
                return this.mouseUsageEventsField;
            }
            set
            {
                this.mouseUsageEventsField = value;
            }
        }

        /// <remarks/>
        public System.DateTime ComputerUsage
        {
            get
            {
                return this.computerUsageField;
            }
            set
            {
                this.computerUsageField = value;
            }
        }

        /// <remarks/>
        public System.DateTime StartDate
        {
            get
            {
                return this.startDateField;
            }
            set
            {
                this.startDateField = value;
            }
        }

        /// <remarks/>
        public System.DateTime EndDate
        {
            get
            {
                return this.endDateField;
            }
            set
            {
                this.endDateField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class PatientInformationWrapper
    {

        private string nameField;

        private string statusField;

        private string genderField;

        private string daysSinceLastSessionField;

        private int activitiesCompletedField;

        private int activitiesSkippedField;

        private int adviceCompletedField;

        private int adviceSkippedField;

        private System.DateTime lastLoginDateField;

        private string emailField;

        private string phoneBHField;

        private string phoneAHField;

        private string phoneMobileField;

        private string subscriptionStatusField;

        private string providerStatusField;

        private string loginCapacityField;

        private int targetActivityField;

        private int targetActivityLowerField;

        private int targetActivityHigherField;

        private int targetAdviceField;

        private int targetAdviceLowerField;

        private int targetAdviceHigherField;

        private int idField;

        /// <remarks/>
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public string Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        /// <remarks/>
        public string Gender
        {
            get
            {
                return this.genderField;
            }
            set
            {
                this.genderField = value;
            }
        }

        /// <remarks/>
        public string DaysSinceLastSession
        {
            get
            {
                return this.daysSinceLastSessionField;
            }
            set
            {
                this.daysSinceLastSessionField = value;
            }
        }

        /// <remarks/>
        public int ActivitiesCompleted
        {
            get
            {
                return this.activitiesCompletedField;
            }
            set
            {
                this.activitiesCompletedField = value;
            }
        }

        /// <remarks/>
        public int ActivitiesSkipped
        {
            get
            {
                return this.activitiesSkippedField;
            }
            set
            {
                this.activitiesSkippedField = value;
            }
        }

        /// <remarks/>
        public int AdviceCompleted
        {
            get
            {
                return this.adviceCompletedField;
            }
            set
            {
                this.adviceCompletedField = value;
            }
        }

        /// <remarks/>
        public int AdviceSkipped
        {
            get
            {
                return this.adviceSkippedField;
            }
            set
            {
                this.adviceSkippedField = value;
            }
        }

        /// <remarks/>
        public System.DateTime LastLoginDate
        {
            get
            {
                return this.lastLoginDateField;
            }
            set
            {
                this.lastLoginDateField = value;
            }
        }

        /// <remarks/>
        public string Email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
            }
        }

        /// <remarks/>
        public string PhoneBH
        {
            get
            {
                return this.phoneBHField;
            }
            set
            {
                this.phoneBHField = value;
            }
        }

        /// <remarks/>
        public string PhoneAH
        {
            get
            {
                return this.phoneAHField;
            }
            set
            {
                this.phoneAHField = value;
            }
        }

        /// <remarks/>
        public string PhoneMobile
        {
            get
            {
                return this.phoneMobileField;
            }
            set
            {
                this.phoneMobileField = value;
            }
        }

        /// <remarks/>
        public string SubscriptionStatus
        {
            get
            {
                return this.subscriptionStatusField;
            }
            set
            {
                this.subscriptionStatusField = value;
            }
        }

        /// <remarks/>
        public string ProviderStatus
        {
            get
            {
                return this.providerStatusField;
            }
            set
            {
                this.providerStatusField = value;
            }
        }

        /// <remarks/>
        public string LoginCapacity
        {
            get
            {
                return this.loginCapacityField;
            }
            set
            {
                this.loginCapacityField = value;
            }
        }

        /// <remarks/>
        public int TargetActivity
        {
            get
            {
                return this.targetActivityField;
            }
            set
            {
                this.targetActivityField = value;
            }
        }

        /// <remarks/>
        public int TargetActivityLower
        {
            get
            {
                return this.targetActivityLowerField;
            }
            set
            {
                this.targetActivityLowerField = value;
            }
        }

        /// <remarks/>
        public int TargetActivityHigher
        {
            get
            {
                return this.targetActivityHigherField;
            }
            set
            {
                this.targetActivityHigherField = value;
            }
        }

        /// <remarks/>
        public int TargetAdvice
        {
            get
            {
                return this.targetAdviceField;
            }
            set
            {
                this.targetAdviceField = value;
            }
        }

        /// <remarks/>
        public int TargetAdviceLower
        {
            get
            {
                return this.targetAdviceLowerField;
            }
            set
            {
                this.targetAdviceLowerField = value;
            }
        }

        /// <remarks/>
        public int TargetAdviceHigher
        {
            get
            {
                return this.targetAdviceHigherField;
            }
            set
            {
                this.targetAdviceHigherField = value;
            }
        }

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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class TeamWrapper
    {

        private int idField;

        private string nameField;

        private int providerIdField;

        private string providerNameField;

        private PatientInformationWrapper[] patientsField;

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
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public int ProviderId
        {
            get
            {
                return this.providerIdField;
            }
            set
            {
                this.providerIdField = value;
            }
        }

        /// <remarks/>
        public string ProviderName
        {
            get
            {
                return this.providerNameField;
            }
            set
            {
                this.providerNameField = value;
            }
        }

        /// <remarks/>
        public PatientInformationWrapper[] Patients
        {
            get
            {
                return this.patientsField;
            }
            set
            {
                this.patientsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class CompetitionWrapper
    {

        private int idField;

        private string nameField;

        private string typeField;

        private System.DateTime startDateField;

        private System.DateTime endDateField;

        private int providerIDField;

        private string providerNameField;

        private TeamWrapper[] teamsField;

        private string organizerField;

        private string descriptionField;

        private int positionField;

        private string[] ladderField;

        private double[] resultsField;

        private bool finalResultsField;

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
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <remarks/>
        public System.DateTime StartDate
        {
            get
            {
                return this.startDateField;
            }
            set
            {
                this.startDateField = value;
            }
        }

        /// <remarks/>
        public System.DateTime EndDate
        {
            get
            {
                return this.endDateField;
            }
            set
            {
                this.endDateField = value;
            }
        }

        /// <remarks/>
        public int ProviderID
        {
            get
            {
                return this.providerIDField;
            }
            set
            {
                this.providerIDField = value;
            }
        }

        /// <remarks/>
        public string ProviderName
        {
            get
            {
                return this.providerNameField;
            }
            set
            {
                this.providerNameField = value;
            }
        }

        /// <remarks/>
        public TeamWrapper[] Teams
        {
            get
            {
                return this.teamsField;
            }
            set
            {
                this.teamsField = value;
            }
        }

        /// <remarks/>
        public string Organizer
        {
            get
            {
                return this.organizerField;
            }
            set
            {
                this.organizerField = value;
            }
        }

        /// <remarks/>
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        public int Position
        {
            get
            {
                return this.positionField;
            }
            set
            {
                this.positionField = value;
            }
        }

        /// <remarks/>
        public string[] Ladder
        {
            get
            {
                return this.ladderField;
            }
            set
            {
                this.ladderField = value;
            }
        }

        /// <remarks/>
        public double[] Results
        {
            get
            {
                return this.resultsField;
            }
            set
            {
                this.resultsField = value;
            }
        }

        /// <remarks/>
        public bool FinalResults
        {
            get
            {
                return this.finalResultsField;
            }
            set
            {
                this.finalResultsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class ProviderWrapper
    {

        private int idField;

        private string nameField;

        private int parent_provider_idField;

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
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public int Parent_provider_id
        {
            get
            {
                return this.parent_provider_idField;
            }
            set
            {
                this.parent_provider_idField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class LiveUpdateTemplateTypeWrapper
    {

        private string nameField;

        private int idField;

        /// <remarks/>
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public int ID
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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class LiveUpdateTemplateWrapper
    {

        private int idField;

        private int templateTypeIDField;

        private string titleDescField;

        private string bodyField;

        private System.DateTime updateDateField;

        private bool createNewTemplateWhenEditingField;

        private int auditModeField;

        private int providerIDField;

        private string templateTypeNameField;

        /// <remarks/>
        public int ID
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
        public int TemplateTypeID
        {
            get
            {
                return this.templateTypeIDField;
            }
            set
            {
                this.templateTypeIDField = value;
            }
        }

        /// <remarks/>
        public string TitleDesc
        {
            get
            {
                return this.titleDescField;
            }
            set
            {
                this.titleDescField = value;
            }
        }

        /// <remarks/>
        public string Body
        {
            get
            {
                return this.bodyField;
            }
            set
            {
                this.bodyField = value;
            }
        }

        /// <remarks/>
        public System.DateTime UpdateDate
        {
            get
            {
                return this.updateDateField;
            }
            set
            {
                this.updateDateField = value;
            }
        }

        /// <remarks/>
        public bool CreateNewTemplateWhenEditing
        {
            get
            {
                return this.createNewTemplateWhenEditingField;
            }
            set
            {
                this.createNewTemplateWhenEditingField = value;
            }
        }

        /// <remarks/>
        public int AuditMode
        {
            get
            {
                return this.auditModeField;
            }
            set
            {
                this.auditModeField = value;
            }
        }

        /// <remarks/>
        public int ProviderID
        {
            get
            {
                return this.providerIDField;
            }
            set
            {
                this.providerIDField = value;
            }
        }

        /// <remarks/>
        public string TemplateTypeName
        {
            get
            {
                return this.templateTypeNameField;
            }
            set
            {
                this.templateTypeNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class ScheduleWrapper
    {

        private int randomIdField;

        private DayOfWeek dayField;

        private System.DateTime timeField;

        private string combinedDaysField;

        /// <remarks/>
        public int RandomId
        {
            get
            {
                return this.randomIdField;
            }
            set
            {
                this.randomIdField = value;
            }
        }

        /// <remarks/>
        public DayOfWeek Day
        {
            get
            {
                return this.dayField;
            }
            set
            {
                this.dayField = value;
            }
        }

        /// <remarks/>
        public System.DateTime Time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }

        /// <remarks/>
        public string CombinedDays
        {
            get
            {
                return this.combinedDaysField;
            }
            set
            {
                this.combinedDaysField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class TriggerWrapper
    {

        private int priorityField;

        private int delayAfterField;

        private string parametersField;

        private TriggerAction triggerActionField;

        private TriggerResult triggerResultField;

        /// <remarks/>
        public int Priority
        {
            get
            {
                return this.priorityField;
            }
            set
            {
                this.priorityField = value;
            }
        }

        /// <remarks/>
        public int DelayAfter
        {
            get
            {
                return this.delayAfterField;
            }
            set
            {
                this.delayAfterField = value;
            }
        }

        /// <remarks/>
        public string Parameters
        {
            get
            {
                return this.parametersField;
            }
            set
            {
                this.parametersField = value;
            }
        }

        /// <remarks/>
        public TriggerAction TriggerAction
        {
            get
            {
                return this.triggerActionField;
            }
            set
            {
                this.triggerActionField = value;
            }
        }

        /// <remarks/>
        public TriggerResult TriggerResult
        {
            get
            {
                return this.triggerResultField;
            }
            set
            {
                this.triggerResultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProfileClientWrapper))]
    public partial class ProfileBaseWrapper
    {

        private int patientIdField;

        private string familyNameField;

        private string givenNameField;

        private TriggerWrapper[] triggersField;

        private ScheduleWrapper[] scheduleField;

        private ScheduleWrapper[] scheduleMiniBreakField;

        private System.DateTime dateOfBirthField;

        private string emailField;

        private string genderField;

        private SubscriptionStatus subscriptionStatusField;

        private System.DateTime subscriptionStatusExpiryDateField;

        private string userNameField;

        private string passwordField;

        private LoginCapacity loginCapacityField;

        private bool loggedInRichClientField;

        private LiveUpdateWrapper[] liveUpdatesField;

        private LiveUpdateTemplateWrapper[] liveUpdateTemplatesField;

        private LiveUpdateTemplateTypeWrapper[] liveUpdateTemplateTypesField;

        private ProviderWrapper[] childProvidersWrapperField;

        private CompetitionWrapper[] competitionsForCurrentAndAllChildProvidersField;

        private TeamWrapper[] teamsForCurrentAndAllChildProvidersField;

        /// <remarks/>
        public int PatientId
        {
            get
            {
                return this.patientIdField;
            }
            set
            {
                this.patientIdField = value;
            }
        }

        /// <remarks/>
        public string FamilyName
        {
            get
            {
                return this.familyNameField;
            }
            set
            {
                this.familyNameField = value;
            }
        }

        /// <remarks/>
        public string GivenName
        {
            get
            {
                return this.givenNameField;
            }
            set
            {
                this.givenNameField = value;
            }
        }

        /// <remarks/>
        public TriggerWrapper[] Triggers
        {
            get
            {
                return this.triggersField;
            }
            set
            {
                this.triggersField = value;
            }
        }

        /// <remarks/>
        public ScheduleWrapper[] Schedule
        {
            get
            {
                return this.scheduleField;
            }
            set
            {
                this.scheduleField = value;
            }
        }

        /// <remarks/>
        public ScheduleWrapper[] ScheduleMiniBreak
        {
            get
            {
                return this.scheduleMiniBreakField;
            }
            set
            {
                this.scheduleMiniBreakField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DateOfBirth
        {
            get
            {
                return this.dateOfBirthField;
            }
            set
            {
                this.dateOfBirthField = value;
            }
        }

        /// <remarks/>
        public string Email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
            }
        }

        /// <remarks/>
        public string Gender
        {
            get
            {
                return this.genderField;
            }
            set
            {
                this.genderField = value;
            }
        }

        /// <remarks/>
        public SubscriptionStatus SubscriptionStatus
        {
            get
            {
                return this.subscriptionStatusField;
            }
            set
            {
                this.subscriptionStatusField = value;
            }
        }

        /// <remarks/>
        public System.DateTime SubscriptionStatusExpiryDate
        {
            get
            {
                return this.subscriptionStatusExpiryDateField;
            }
            set
            {
                this.subscriptionStatusExpiryDateField = value;
            }
        }

        /// <remarks/>
        public string UserName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }

        /// <remarks/>
        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        /// <remarks/>
        public LoginCapacity LoginCapacity
        {
            get
            {
                return this.loginCapacityField;
            }
            set
            {
                this.loginCapacityField = value;
            }
        }

        /// <remarks/>
        public bool LoggedInRichClient
        {
            get
            {
                return this.loggedInRichClientField;
            }
            set
            {
                this.loggedInRichClientField = value;
            }
        }

        /// <remarks/>
        public LiveUpdateWrapper[] LiveUpdates
        {
            get
            {
                return this.liveUpdatesField;
            }
            set
            {
                this.liveUpdatesField = value;
            }
        }

        /// <remarks/>
        public LiveUpdateTemplateWrapper[] LiveUpdateTemplates
        {
            get
            {
                return this.liveUpdateTemplatesField;
            }
            set
            {
                this.liveUpdateTemplatesField = value;
            }
        }

        /// <remarks/>
        public LiveUpdateTemplateTypeWrapper[] LiveUpdateTemplateTypes
        {
            get
            {
                return this.liveUpdateTemplateTypesField;
            }
            set
            {
                this.liveUpdateTemplateTypesField = value;
            }
        }

        /// <remarks/>
        public ProviderWrapper[] ChildProvidersWrapper
        {
            get
            {
                return this.childProvidersWrapperField;
            }
            set
            {
                this.childProvidersWrapperField = value;
            }
        }

        /// <remarks/>
        public CompetitionWrapper[] CompetitionsForCurrentAndAllChildProviders
        {
            get
            {
                return this.competitionsForCurrentAndAllChildProvidersField;
            }
            set
            {
                this.competitionsForCurrentAndAllChildProvidersField = value;
            }
        }

        /// <remarks/>
        public TeamWrapper[] TeamsForCurrentAndAllChildProviders
        {
            get
            {
                return this.teamsForCurrentAndAllChildProvidersField;
            }
            set
            {
                this.teamsForCurrentAndAllChildProvidersField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class LiveUpdateWrapper
    {

        private bool isNewField;

        private bool isReadField;

        private bool isUnreadField;

        private bool isDeletedField;

        private bool isDeletedPermanentField;

        private string toNameField;

        private int idField;

        private int toIDField;

        private MessageRecipientType toIDTypeField;

        private string fromNameField;

        private int fromIDField;

        private MessageRecipientType fromIDTypeField;

        private bool receivedField;

        private string titleField;

        private string bodyField;

        private string bodyConciseField;

        private LiveUpdateAttachmentWrapper[] attachmentsField;

        private bool viewedField;

        private bool draftField;

        private MessagePriority priorityField;

        private AuditMode auditModeField;

        private System.DateTime dateCreatedField;

        private int contentIdField;

        private string dateCreatedUIField;

        private bool deletedField;

        private bool isGroupMessageField;

        /// <remarks/>
        public bool IsNew
        {
            get
            {
                return this.isNewField;
            }
            set
            {
                this.isNewField = value;
            }
        }

        /// <remarks/>
        public bool IsRead
        {
            get
            {
                return this.isReadField;
            }
            set
            {
                this.isReadField = value;
            }
        }

        /// <remarks/>
        public bool IsUnread
        {
            get
            {
                return this.isUnreadField;
            }
            set
            {
                this.isUnreadField = value;
            }
        }

        /// <remarks/>
        public bool IsDeleted
        {
            get
            {
                return this.isDeletedField;
            }
            set
            {
                this.isDeletedField = value;
            }
        }

        /// <remarks/>
        public bool IsDeletedPermanent
        {
            get
            {
                return this.isDeletedPermanentField;
            }
            set
            {
                this.isDeletedPermanentField = value;
            }
        }

        /// <remarks/>
        public string ToName
        {
            get
            {
                return this.toNameField;
            }
            set
            {
                this.toNameField = value;
            }
        }

        /// <remarks/>
        public int ID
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
        public int ToID
        {
            get
            {
                return this.toIDField;
            }
            set
            {
                this.toIDField = value;
            }
        }

        /// <remarks/>
        public MessageRecipientType ToIDType
        {
            get
            {
                return this.toIDTypeField;
            }
            set
            {
                this.toIDTypeField = value;
            }
        }

        /// <remarks/>
        public string FromName
        {
            get
            {
                return this.fromNameField;
            }
            set
            {
                this.fromNameField = value;
            }
        }

        /// <remarks/>
        public int FromID
        {
            get
            {
                return this.fromIDField;
            }
            set
            {
                this.fromIDField = value;
            }
        }

        /// <remarks/>
        public MessageRecipientType FromIDType
        {
            get
            {
                return this.fromIDTypeField;
            }
            set
            {
                this.fromIDTypeField = value;
            }
        }

        /// <remarks/>
        public bool Received
        {
            get
            {
                return this.receivedField;
            }
            set
            {
                this.receivedField = value;
            }
        }

        /// <remarks/>
        public string Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        /// <remarks/>
        public string Body
        {
            get
            {
                return this.bodyField;
            }
            set
            {
                this.bodyField = value;
            }
        }

        /// <remarks/>
        public string BodyConcise
        {
            get
            {
                return this.bodyConciseField;
            }
            set
            {
                this.bodyConciseField = value;
            }
        }

        /// <remarks/>
        public LiveUpdateAttachmentWrapper[] Attachments
        {
            get
            {
                return this.attachmentsField;
            }
            set
            {
                this.attachmentsField = value;
            }
        }

        /// <remarks/>
        public bool Viewed
        {
            get
            {
                return this.viewedField;
            }
            set
            {
                this.viewedField = value;
            }
        }

        /// <remarks/>
        public bool Draft
        {
            get
            {
                return this.draftField;
            }
            set
            {
                this.draftField = value;
            }
        }

        /// <remarks/>
        public MessagePriority Priority
        {
            get
            {
                return this.priorityField;
            }
            set
            {
                this.priorityField = value;
            }
        }

        /// <remarks/>
        public AuditMode AuditMode
        {
            get
            {
                return this.auditModeField;
            }
            set
            {
                this.auditModeField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DateCreated
        {
            get
            {
                return this.dateCreatedField;
            }
            set
            {
                this.dateCreatedField = value;
            }
        }

        /// <remarks/>
        public int ContentId
        {
            get
            {
                return this.contentIdField;
            }
            set
            {
                this.contentIdField = value;
            }
        }

        /// <remarks/>
        public string DateCreatedUI
        {
            get
            {
                return this.dateCreatedUIField;
            }
            set
            {
                this.dateCreatedUIField = value;
            }
        }

        /// <remarks/>
        public bool Deleted
        {
            get
            {
                return this.deletedField;
            }
            set
            {
                this.deletedField = value;
            }
        }

        /// <remarks/>
        public bool IsGroupMessage
        {
            get
            {
                return this.isGroupMessageField;
            }
            set
            {
                this.isGroupMessageField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class LiveUpdateAttachmentWrapper
    {

        private int contentField;

        private string typeField;

        /// <remarks/>
        public int Content
        {
            get
            {
                return this.contentField;
            }
            set
            {
                this.contentField = value;
            }
        }

        /// <remarks/>
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservices.beltaza.com/")]
    public partial class ProfileClientWrapper : ProfileBaseWrapper
    {

        private ComputerUsageWrapper[] computerUsageField;

        private string[] preferencesValuesField;

        private string[] preferencesField;

        private ReminderWrapper[] remindersField;

        private string[] permissionsValuesField;

        private string[] permissionsField;

        /// <remarks/>
        public ComputerUsageWrapper[] ComputerUsage
        {
            get
            {
                return this.computerUsageField;
            }
            set
            {
                this.computerUsageField = value;
            }
        }

        /// <remarks/>
        public string[] PreferencesValues
        {
            get
            {
                return this.preferencesValuesField;
            }
            set
            {
                this.preferencesValuesField = value;
            }
        }

        /// <remarks/>
        public string[] Preferences
        {
            get
            {
                return this.preferencesField;
            }
            set
            {
                this.preferencesField = value;
            }
        }

        /// <remarks/>
        public ReminderWrapper[] Reminders
        {
            get
            {
                return this.remindersField;
            }
            set
            {
                this.remindersField = value;
            }
        }

        /// <remarks/>
        public string[] PermissionsValues
        {
            get
            {
                return this.permissionsValuesField;
            }
            set
            {
                this.permissionsValuesField = value;
            }
        }

        /// <remarks/>
        public string[] Permissions
        {
            get
            {
                return this.permissionsField;
            }
            set
            {
                this.permissionsField = value;
            }
        }
    }
}
