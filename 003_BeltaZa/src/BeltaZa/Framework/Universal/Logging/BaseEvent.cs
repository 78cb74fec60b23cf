/*
 * Holds one log event and turns it into readable text: the constructor fills in the machine,
 * process and IP details, and callers set the message, source, severity and other context. Extra
 * key/value pairs are kept in one string, AdditionalProperties, in the form key|value|key|value.
 * AddAdditionalProperty and AdditionalPropertiesFromCollection build that string with
 * EscapeSeparator. AdditionalPropertiesToCollection splits it back with UnescapeSeparator, and
 * GenerateBaseEventLogText uses that to print the pairs under their own heading.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;

using LogSeverity = BeltaZa.Framework.Universal.Enums.Enums.LogSeverity;
using LogSource = BeltaZa.Framework.Universal.Enums.Enums.LogSource;
using LogType = BeltaZa.Framework.Universal.Enums.Enums.LogType;

namespace BeltaZa.Framework.Universal.Logging
{
	/// <summary>
	/// Description of BaseEvent.
	/// </summary>
	[Serializable]
	public partial class BaseEvent
	{
        /// <summary>
        /// Set when the object is created, so an event not given a TimeStamp carries its creation
        /// time.
        /// </summary>
        private DateTime timeStamp = DateTime.Now;
        private string message;
        /// <summary>
        /// Starts empty rather than null, so that AddAdditionalProperty takes its first-pair branch
        /// and the log text skips the properties block.
        /// </summary>
        private string additionalProperties = string.Empty;
        private string user;
        private string source;
        private string machineName;
        private string process;
        private string ipAddress;
        /// <summary>
        /// The three enum properties are stored as ints and cast on each get and set. Any int value
        /// is accepted and read back unchanged, even one with no named member.
        /// </summary>
        private int severity;
        private int logSource;
        private int type;
		
		/// <summary>
		/// Standard constructor
		/// </summary>
		public BaseEvent()
        {
			// GatherInformation runs before SourceComputer and CrashDate are set, so MachineName
			// holds "Unknown" where Environment.MachineName fails.
			GatherInformation();
            SourceComputer      = Environment.MachineName;
            CrashDate           = DateTime.Now;
		}
		
		public DateTime TimeStamp
		{
			get { return timeStamp; }
			set { timeStamp = value; }
		}
		
		public string Message
		{
			get { return message; }
			set { message = value; }
		}

        public string AdditionalProperties
		{
			get { return additionalProperties; }
            set { additionalProperties = value; }
		}
		
        public string User
		{
			get { return user; }
			set { user = value; }
		}

        public string Source
		{
			get { return source; }
			set { source = value; }
		}

        public string MachineName
		{
			get { return machineName; }
			set { machineName = value; }
		}
		
        public string ProcessName
		{
			get { return process; }
			set { process = value; }
		}

        public string IpAddress
		{
			get { return ipAddress; }
			set { ipAddress = value; }
		}
		
        public LogSeverity Severity
		{
			get { return (LogSeverity)severity; }
			set { severity = (int)value; }
		}
		
        public LogSource LogSource
		{
			get { return (LogSource)logSource; }
			set { logSource = (int)value; }
		}
		
        public LogType Type
		{
			get { return (LogType)type; }
			set { type = (int)value; }
		}

        /// <summary>
        /// Replacement for the ToString() method
        /// </summary>
        public string GenerateBaseEventLogText()
        {
            StringBuilder logText = new StringBuilder();
            logText.Append("Event message: ");
            logText.Append(Message);
            logText.Append(Environment.NewLine);
            logText.Append(Environment.NewLine);
            
            logText.Append("Context");
            logText.Append(Environment.NewLine);
            logText.Append("---------------------");
            logText.Append(Environment.NewLine);
            logText.Append("Source: ");
            logText.Append(Source);
            logText.Append(Environment.NewLine);
            logText.Append("Application type: ");
            
            // A LogSource other than Server, Client or Management adds nothing, which leaves
            // "Application type: " followed directly by the line break.
            switch (LogSource) 
            {
                case LogSource.Server:
                    logText.Append("Server");
                    break;
                case LogSource.Client:
                    logText.Append("Client");
                    break;
                case LogSource.Management:
                    logText.Append("Management");
                    break;
            }
            
            logText.Append(Environment.NewLine);
            logText.Append("Machine name: ");
            logText.Append(MachineName);
            logText.Append(Environment.NewLine);
            logText.Append("Process name: ");
            logText.Append(ProcessName);
            logText.Append(Environment.NewLine);
            logText.Append("User name: ");
            logText.Append(User);
            logText.Append(Environment.NewLine);
            logText.Append("IP address: ");
            logText.Append(IpAddress);
            logText.Append(Environment.NewLine);
            logText.Append("Event date: ");
            logText.Append(TimeStamp.ToString());
            logText.Append(Environment.NewLine);

            // Null and empty both skip the whole properties section, heading included.
            if ((object)AdditionalProperties != null)
            {
                if (AdditionalProperties != string.Empty)
                {
                    logText.Append(Environment.NewLine);
                    logText.Append("Additional properties");
                    logText.Append(Environment.NewLine);
                    logText.Append("---------------------");
                    logText.Append(Environment.NewLine);

                    NameValueCollection col = AdditionalPropertiesToCollection();

                    // AllKeys lists each distinct key once. If a key was added twice, col[key]
                    // returns its values joined by commas, e.g. "a|1|a|2" prints "a: 1,2".
                    foreach (string key in col.AllKeys)
                    {
                        logText.Append(key);
                        logText.Append(": ");
                        logText.Append(col[key].ToString());
                        logText.Append(Environment.NewLine);
                    }
                }
            }

            return logText.ToString();
        }

        /// <summary>
        /// Converts the AdditionalProperties string to a NameValueCollection
        /// </summary>
        public NameValueCollection AdditionalPropertiesToCollection()
        {
            return AdditionalPropertiesToCollection(AdditionalProperties);
        }

        /// <summary>
        /// Converts the a string to a NameValueCollection
        /// </summary>
        /// <param name="additionalProperties">Input string to be converted</param>
        public NameValueCollection AdditionalPropertiesToCollection(string additionalProperties)
        {
            NameValueCollection col = new NameValueCollection();

            // Empty input gives an empty collection without splitting.
            if (additionalProperties != string.Empty)
            {
                // The stored format is key|value|key|value, with '%' and '|' inside a key or value
                // written as %25 and %7C, so each piece is one key or value. An odd number of
                // pieces throws IndexOutOfRangeException at pairs[i + 1].
                string[] pairs = additionalProperties.Split(Convert.ToChar("|"));

                for (int i = 0; i < pairs.Length; i += 2)
                {
                    // Each piece is unescaped on its own, after the split, so an escaped '|'
                    // inside a key or value never acts as a separator.
                    col.Add(UnescapeSeparator(pairs[i]), UnescapeSeparator(pairs[i + 1]));
                }
            }

            return col;
        }

        /// <summary>
        /// Converts a NameValueCollection to a string so it can be stored in the AdditionalProperties
        /// </summary>
        public string AdditionalPropertiesFromCollection(NameValueCollection col)
        {
            StringBuilder propertiesText = new StringBuilder();

            // A key holding several values is written once, with col[key] joining them by commas,
            // so they come back as one value. A null key or value is written as empty text.
            foreach (string key in col.AllKeys)
            {
                propertiesText.Append(EscapeSeparator(key));
                propertiesText.Append("|");
                propertiesText.Append(EscapeSeparator(col[key]));
                propertiesText.Append("|");
            }

            // Every pair ends with '|', so the last one is dropped. The example {a=1, b=2} gives
            // "a|1|b|2", and an empty collection gives "".
            if (propertiesText.Length > 0)
            {
                propertiesText.Remove(propertiesText.Length - 1, 1);
            }

            return propertiesText.ToString();
        }

        /// <summary>
        /// Adds additional property to the additional properties block
        /// </summary>
        /// <param name="key">Key for the value</param>
        /// <param name="value">Value to be retrieved by key</param>
        public void AddAdditionalProperty(string key, string value)
        {
            // The first pair is written without a leading separator. Later pairs are prefixed with
            // '|', so the string keeps an even number of pieces.
            if (AdditionalProperties == string.Empty)
            {
                AdditionalProperties = EscapeSeparator(key) + "|" + EscapeSeparator(value);
            }
            else
            {
                AdditionalProperties = AdditionalProperties + "|" + EscapeSeparator(key) + "|" + EscapeSeparator(value);
            }
        }

        /// <summary>
        /// Writes '%' and the '|' separator of the additional properties block as %25 and %7C
        /// </summary>
        private static string EscapeSeparator(string text)
        {
            // '%' must be escaped before '|'. Otherwise the '%' in a fresh "%7C" would be escaped
            // a second time. Example: "50%|x" becomes "50%25%7Cx". Null becomes empty text.
            return (text ?? string.Empty).Replace("%", "%25").Replace("|", "%7C");
        }

        /// <summary>
        /// Reads back a key or value written by EscapeSeparator
        /// </summary>
        private static string UnescapeSeparator(string text)
        {
            // Order is the reverse of escaping. Text that was literally "%7C" was stored as
            // "%257C", which has no "%7C" inside it, so it survives the first Replace and becomes
            // "%7C" again in the second. Replacing "%25" first would wrongly turn it into '|'.
            return text.Replace("%7C", "|").Replace("%25", "%");
        }

        /// <summary>
        /// Constructor data that is specific to the server.
        /// </summary>
        private void GatherInformation()
        {
            // Each lookup has its own try, so a failure sets only that field to "Unknown" and the
            // others are still gathered.
            try
            {
                MachineName = Environment.MachineName;
            }
            catch
            {
                MachineName = "Unknown";
            }

            try
            {
                // Gives the process name with its id, e.g. "myapp (1234)".
                ProcessName = Process.GetCurrentProcess().ProcessName + " (" + Process.GetCurrentProcess().Id + ")";
            }
            catch
            {
                ProcessName = "Unknown";
            }
        
            try
            {
                string myHost = Dns.GetHostName();
                IPAddress[] ipAddresses = Dns.GetHostByName(myHost).AddressList;

                foreach (IPAddress ipAddress in ipAddresses)
                {
                    IpAddress = IpAddress + ipAddress + " ";
                }
            }
            catch
            {
                IpAddress = "Unknown";
            }
        }
    }
}
