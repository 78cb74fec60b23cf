/*
 * Converts loosely typed values to int, string or DateTime. The int and string helpers return
 * defaults on null or unparsable input.
 */
using System;

namespace BeltaZa.Framework.Universal.Utilities
{
    public class Conversion
    {


        public static Int32 ToSafeInt(object candidate, Int32 DefaultValue = 0)
        {
            if (candidate == null) return DefaultValue;
            if (candidate.ToString().Trim() == string.Empty) return DefaultValue;

            Int32 rValue;

            if (!Int32.TryParse(candidate.ToString(), out rValue)) return DefaultValue;

            return rValue;

        }
        public static String ToSafeString(object candidate)
        {
            if (candidate == null) return String.Empty;
            return candidate.ToString();
        }

        /// <summary>
        /// Unlike the other helpers, this has no fallback: DateTime.Parse throws on null or
        /// unparsable text.
        /// </summary>
        public static DateTime ToSafeDateTime(string candidate)
        {
            return DateTime.Parse(candidate);
        }


    }
}
