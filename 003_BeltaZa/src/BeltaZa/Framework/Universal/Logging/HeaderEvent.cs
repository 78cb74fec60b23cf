/*
 * Holds a log event's message and severity, keeping the severity in an int field and exposing it
 * as the LogSeverity enum.
 */
using System;
using BeltaZa.Framework.Universal.Enums;
using BeltaZa.Framework.Universal;
using BeltaZa.Framework.Universal.Enums;
namespace BeltaZa.Framework.Universal.Logging
{
    /// <summary>
    /// Lets formatters that require this attribute persist both private fields.
    /// </summary>
    [Serializable]
    public class HeaderEvent
    {
        //'************************************* FIELDS ***************************
        //'Message of the event
        private string message;
        //'Severity of the event
        private int severity;
        public string Message
        {
            set
            {
                message = value;
            }
            get
            {
                return message;
            }
        }

        public BeltaZa.Framework.Universal.Enums.Enums.LogSeverity Severity 
        {
            get 
            {
                // Before any set this returns the enum value for 0, and the cast does not check
                // that the stored int is a defined member.
                return (BeltaZa.Framework.Universal.Enums.Enums.LogSeverity)severity;
            }
            set
            {
                severity = (int)value;
            }
        
        }
    }
}
