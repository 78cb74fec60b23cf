using System;
using System.Text;

namespace BeltaZa.Framework.Universal.Logging
{
    /// <summary>
    /// Denotes a generic event which can occur withing the system
    /// </summary>
    public partial class BaseEvent
    {
        #region Public Methods

        /// <summary>
        /// Deprecated - use BaseEvent(exc)
        /// </summary>
        /// <param name="reason"></param>
        public void CreateEvent(Reasons reason)
        {
            // Marks the event as an informational message. This overwrites any Type and Severity
            // set earlier, including by a subclass constructor.
            Type    = BeltaZa.Framework.Universal.Enums.Enums.LogType.Message;
            Severity= BeltaZa.Framework.Universal.Enums.Enums.LogSeverity.Information;
            Reason  = reason;
        }

        /// <summary>
        /// Deprecated - use BaseEvent(exc)
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="extraData"></param>
        public void CreateEvent(Reasons reason, string extraData)
        {
            // The one-argument form sets the common fields and leaves EventData untouched. Calling
            // that form alone keeps any earlier EventData.
            CreateEvent(reason);
            EventData           = extraData;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The reason - text details as insertion codes
        /// </summary>
        public Reasons Reason
        {
            get;
            set;
        }
        
        /// <summary>
        /// Reports where the event was created
        /// </summary>
        public BeltaZa.Framework.Universal.Enums.Enums.LogSource EventSource
        {
            get;
            set;
        }
        
        /// <summary>
        /// Computer the event was created on
        /// </summary>
        public string SourceComputer
        {
            get;
            set;
        }
        
        /// <summary>
        /// Date that it was created on (defaults to creation date)
        /// </summary>
        public DateTime CrashDate
        {
            get;
            set;
        }
        
        /// <summary>
        /// Any additional information includes sql errors / direction to offending object
        /// </summary>
        public string EventData
        {
            get;
            set;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Generate a text representation summary for the new log entry.
        /// This is used by the text log writer
        /// </summary>
        /// <returns></returns>
        protected string GenerateIntegrityEventLogText()
        {
            StringBuilder eventData     = new StringBuilder();
            eventData.Append("Application integrity logging message");
            eventData.Append(Environment.NewLine);
            eventData.Append(Environment.NewLine);
            eventData.Append("General properties");
            eventData.Append(Environment.NewLine);
            eventData.Append("------------------");
            eventData.Append(Environment.NewLine);
            eventData.Append("Crash date: ");
            // "F" is the full date and long time pattern of the current culture, so this text
            // varies with the machine's locale.
            eventData.Append(CrashDate.ToString("F"));
            eventData.Append(Environment.NewLine);
            eventData.Append("Source Computer: ");
            eventData.Append(SourceComputer);
            eventData.Append(Environment.NewLine);
            eventData.Append(Environment.NewLine);
            eventData.Append("Log description");
            eventData.Append(Environment.NewLine);
            eventData.Append("-----------------");
            eventData.Append(Environment.NewLine);
            eventData.Append("Reason: ");
            eventData.Append(Reason.Message);
            eventData.Append(Environment.NewLine);
            eventData.Append("Extra data: ");
            // A null EventData appends nothing, which leaves the label empty.
            eventData.Append(EventData);

            return eventData.ToString();
        }

        #endregion

    }
}
