/*
 * Builds a log event for an exception and renders it as readable text. The constructor tags the
 * event with the Exception log type. The properties hold exception details that the caller fills
 * in. GenerateExceptionEventText adds these details after the text from GenerateBaseEventLogText.
 * The static StackTraceToString turns a System.Diagnostics.StackTrace into text lines that can be
 * stored in a property such as StackTrace.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Reflection;


namespace BeltaZa.Framework.Universal.Logging
{
    [Serializable]
    public class ExceptionEvent:BaseEvent
    {
        #region Private member variables
        /// <summary>
        /// Backing fields for the public properties below, which read and write them with no
        /// validation or defaulting.
        /// </summary>
        private string stackTrace;
        private string fullErrorContent;
        private string targetSite;
        private string helpLink;
        private int hResult;
        private string exceptionSource;

        #endregion

        #region Constructor
        
        public ExceptionEvent()
        {
            // The log type is set here, unlike the base CreateEvent methods, which set it to
            // Message. Writers can then tell exception entries apart without checking the runtime
            // type.
            Type    = Enums.Enums.LogType.Exception;
        }
        
        #endregion

        #region Public Properties
        
        public string StackTrace 
        {
            get
            {
                return stackTrace;
            }
            set
            {
                stackTrace  = value;
            }
        }
        
        public string FullErrorContent 
        {
            get
            {
                return fullErrorContent;
            }
            set
            {
                fullErrorContent    = value;
            }
        }

        public string TargetSite
        {
            get
            {
                return targetSite;
            }
            set
            {
                targetSite  = value;
            }
        }

        public string HelpLink
        {
            get
            {
                return helpLink;
            }
            set
            {
                helpLink    = value;
            }
        }

        public int HResult
        {
            get
            {
                return hResult;
            }
            set
            {
                hResult     = value;
            }
        }

        public string ExceptionSource
        {
            get
            {
                return exceptionSource;
            }
            set
            {
                exceptionSource    = value;
            }
        }
        
        #endregion

        #region Public methods

        public string GenerateExceptionEventText()
        {
            StringBuilder eventData     = new StringBuilder();
            // Base event text comes first, then an "Exception properties" block, then the raw
            // FullErrorContent at the end.
            eventData.Append(GenerateBaseEventLogText());
            eventData.Append(Environment.NewLine);
            eventData.Append("Exception properties");
            eventData.Append(Environment.NewLine);
            eventData.Append("---------------------");
            eventData.Append(Environment.NewLine);
            eventData.Append("Stack trace: ");
            eventData.Append(StackTrace);
            eventData.Append(Environment.NewLine);
            eventData.Append("Target site: ");
            eventData.Append(TargetSite);
            eventData.Append(Environment.NewLine);
            eventData.Append("Exception source: ");
            eventData.Append(ExceptionSource);
            eventData.Append(Environment.NewLine);
            eventData.Append("HResult: ");
            // HResult is an int, so it is written as a signed decimal number.
            eventData.Append(HResult);
            eventData.Append(Environment.NewLine);
            eventData.Append("Help link: ");
            // A null or empty help link is written as "Unknown", so that line always has a value.
            // Other null properties just leave the label with nothing after it.
            if (HelpLink != String.Empty && HelpLink != null)
            {
                eventData.Append(HelpLink);
            }
            else
            {
                eventData.Append("Unknown");
            }
            eventData.Append(Environment.NewLine);
            eventData.Append(Environment.NewLine);
            eventData.Append("Exception full text");
            eventData.Append(Environment.NewLine);
            eventData.Append("---------------------");
            eventData.Append(Environment.NewLine);
            eventData.Append(FullErrorContent);

            return eventData.ToString();
        }

        /// <summary>
        /// A null trace returns an empty string rather than throwing. Each frame adds two lines: an
        /// indented "Namespace.Type.Method(ParamType name, ...)" line, then an indented location
        /// line.
        /// </summary>
        public static string StackTraceToString(System.Diagnostics.StackTrace st)
        {

            StringBuilder traceText = new StringBuilder();
            if (st != null)
            {

                for (int i = 0; i < st.FrameCount; i++)
                {
                    System.Diagnostics.StackFrame frame = st.GetFrame(i);
                    StringBuilder frameText = new StringBuilder();
                    MemberInfo method = frame.GetMethod();

                    frameText.Append("   ");
                    frameText.Append(method.DeclaringType.Namespace);
                    frameText.Append(".");
                    frameText.Append(method.DeclaringType.Name);
                    frameText.Append(".");
                    frameText.Append(method.Name);
                    frameText.Append("(");
                    int parameterCount   = 0;
                    // Parameter types use the short type name. For example, a method taking (int
                    // count, string text) renders as "(Int32 count, String text)". The counter
                    // puts ", " only before the second and later parameters.
                    foreach(ParameterInfo parameter in frame.GetMethod().GetParameters() )
                    {
                        parameterCount++;
                        if (parameterCount > 1) frameText.Append(", ");
                        frameText.Append(parameter.ParameterType.Name);
                        frameText.Append(" ");
                        frameText.Append(parameter.Name);
                    }
                    frameText.Append(")");
                    frameText.Append(Environment.NewLine);

                    frameText.Append("       ");
                    // With no source file name for the frame, only the native offset is shown,
                    // padded to at least five digits. For example, an offset of 42 renders as ": N
                    // 00042".
                    if (frame.GetFileName() == null)
                    {
                        frameText.Append(": N ");
                        frameText.Append(string.Format("{0:#00000}", frame.GetNativeOffset()));
                    }
                    else
                    {
                        frameText.Append(System.IO.Path.GetFileName(frame.GetFileName()));
                        frameText.Append(": line ");
                        frameText.Append(string.Format("{0:#0000}", frame.GetFileLineNumber()));
                        frameText.Append(", col ");
                        frameText.Append(string.Format("{0:#00}",frame.GetFileColumnNumber()));
                        // The IL offset is added only when the frame reports one, so frames with
                        // an unknown offset leave out the ", IL" part.
                        if (frame.GetILOffset() != System.Diagnostics.StackFrame.OFFSET_UNKNOWN)
                        {
                            frameText.Append(", IL ");
                            frameText.Append(string.Format("{0:#0000}",frame.GetILOffset()));
                        }
                    }

                    frameText.Append(Environment.NewLine);

                    traceText.Append(frameText.ToString());

                }
            }

            return traceText.ToString();

        }
        
        #endregion

    }
}
