/*
 * Holds one merge tag whose value is supplied later: the tag, its full text, an arbitrary value, a
 * patient id and a start and end date. It has no logic. Fields start as 0, an empty string, null
 * or DateTime.MinValue, so a MinValue date looks the same as one that was never set.
 */
using System;

namespace BeltaZa.Framework.Universal.MailMerge
{
    public class MailMergeDelayedTag
    {

        private int patientId=0;
        private object val;
        private string mergeTag;
        private string fullTag=string.Empty;
        private DateTime startDate=DateTime.MinValue;
        private DateTime endDate=DateTime.MinValue;



        public int PatientId
        {
            get { return patientId; }
            set { patientId = value; }
        }


        /// <summary>
        /// This is typed as object, so readers must cast it to whatever type the writer stored.
        /// </summary>
        public object Value
        {
            get { return val; }
            set { val = value; }
        }
        public string MergeTag
        {
            get { return mergeTag; }
            set { mergeTag = value; }
        }

        public string FullTag
        {
            get { return fullTag; }
            set { fullTag = value; }
        }

        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }




    }
}
