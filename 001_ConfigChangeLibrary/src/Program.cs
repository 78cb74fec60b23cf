using System;
using System.IO;
using System.Text;
using System.Xml;

namespace ConfigChangeLibrary
{
    class Program
    {
        /// <summary>
        /// Arguments use the form name=value, with "&amp;nbsp;" standing in for spaces.
        /// </summary>
        static void Main(string[] args)
        {
            
            //This is the path to the program, which should replace the Settings below
            var programPath = args[0].Split(new[] { '=' }, 2)[1].Replace("&nbsp;", " ");
            //this is the path to the file which is going to be changed
            var fileName = "\\BeltaZa.Client.RichClient.exe.config";
            var filePath = programPath + fileName;
            var logFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\BeltaZa\\" + fileName;

            // This must run before the loop, because the loop appends to the same backup file;
            // checking afterwards would compare the new retail mode against itself.
            RetailModeChangeCheck(logFile, args);

            var xDoc = new XmlDocument();
            xDoc.Load(filePath);
            // Index 0 holds the program path, so the settings start at index 1; each argument must
            // contain '=' or indexing [1] throws.
            for (int i = 1; i < args.Length; i++)
            {
                string[] variableAndValue = args[i].Split(new[] { '=' }, 2);
                string newValue = variableAndValue[1].Replace("&nbsp;", " ");
                if (newValue!=null && newValue.StartsWith("http:/") && !newValue.StartsWith("http://")) {
                    newValue = newValue.Replace("http:/", "http://");
                } else if (newValue!=null && newValue.StartsWith("https:/") && !newValue.StartsWith("https://")) {
                    newValue = newValue.Replace("https:/", "https://");
                }

                // A value of "dummyProxy" is neither written to the config nor recorded in the
                // backup.
                if (newValue != "dummyProxy") {
                    ChangeConfigValue(variableAndValue[0], newValue.Trim(), xDoc);
                    WritePropertyInFile(variableAndValue[0], newValue, logFile);
                }

            }
            xDoc.Save(filePath);
        }

        private static void RetailModeChangeCheck(string fileName, string[] args) {
            var logFile = fileName + ".bak";
            //check if the log file exists! If it doesn't then no changes to be made
            if (File.Exists(logFile))
            {
                //read all content on the backup file
                var reader = File.OpenText(logFile);
                var content = reader.ReadToEnd();
                reader.Close();
                //get Retail Mode from the arguments
                var retailModeNew = false;
                foreach (var arg in args)
                {
                    var variableAndValue = arg.Split('=');
                    if (variableAndValue[0].ToLower() == "program_retailmode")
                    {
                        retailModeNew = Convert.ToBoolean(variableAndValue[1]);
                        break;
                    }
                }

                var retailModeStored = false;
                foreach (var valuePair in content.Split(' '))
                {
                    var variableAndValue = valuePair.Split('=');
                    if (variableAndValue[0].ToLower() == "program_retailmode")
                    {
                        retailModeStored = Convert.ToBoolean(variableAndValue[1]);
                        break;
                    }
                }

                // When no retail-mode pair is found on either side, both default to false, so the
                // backup is only emptied when one side explicitly says true.
                if (retailModeNew != retailModeStored)
                {
                    //empty the file
                    var stream = new StreamWriter(logFile, false);
                    stream.Write(string.Empty);
                    stream.Flush();
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Sets the value of the setting with the specified variablename in the App.config
        /// </summary>
        public static void ChangeConfigValue(string variableName, string newValue, XmlDocument xmlDoc)
        {
            var settings = xmlDoc.GetElementsByTagName("BeltaZa.Client.RichClient.Properties.Settings");
            foreach (XmlNode node in settings)
            {
                // The name is put straight into the XPath, so a name containing a quote breaks the
                // query.
                var settingNode = node.SelectSingleNode("descendant::setting[@name='" + variableName + "']");
                if (settingNode != null)
                {
                    // The value is written into the first child of the setting element, whatever
                    // that child is.
                    settingNode.ChildNodes[0].InnerText = newValue;
                }
            }
        }

        /// <summary>
        /// writes a string at the end of a text file which contains variable name and value pair for backup purpose
        /// </summary>
        public static void WritePropertyInFile(string variableName, string value, string fileName)
        {
            var logFile = fileName + ".bak";
            
            //create the file if it doesn't exist
            if (!File.Exists(logFile))
            {
                TextWriter createFile = new StreamWriter(logFile);
                createFile.Close();
            }

            //read all content on the backup file
            var reader = File.OpenText(logFile);
            var content = reader.ReadToEnd();
            reader.Close();

            //only write to file if variable hasnt previously been changed by a service
            if (content == null || content == string.Empty || !(" " + content).Contains(" " + variableName + "="))
            {
                var fs = File.Open(logFile, FileMode.Append, FileAccess.Write);
                var encoding = new UTF8Encoding();
                // Spaces in the value become "&nbsp;" because a single space separates the pairs
                // in the backup file, and each value must stay one token when the file is split on
                // ' '.
                var nameAndValuePair = variableName + "=" + value.Replace(" ", "&nbsp;") + " "; //space needed at the end to separate variables
                fs.Write(encoding.GetBytes(nameAndValuePair), 0, encoding.GetByteCount(nameAndValuePair));
                fs.Flush();
                fs.Close();
            }
        }
    }
}
