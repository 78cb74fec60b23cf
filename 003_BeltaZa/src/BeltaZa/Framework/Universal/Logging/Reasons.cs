using System;

namespace BeltaZa.Framework.Universal.Logging
{
    /// <summary>
    /// The reason of a log event, carried in its text as Reason.Message
    /// </summary>
    [Serializable]
    public class Reasons
    {
        public string Message
        {
            get;
            set;
        }
    }
}
