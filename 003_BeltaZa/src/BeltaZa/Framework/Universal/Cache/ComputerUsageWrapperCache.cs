/*
 * Serializable holder for keyboard and mouse counters and three DateTime values, each exposed
 * through a plain get/set property with no checks. Every field starts at zero or
 * DateTime.MinValue, so a fresh instance reads as empty until a caller sets it.
 */
using System;

namespace BeltaZa.Framework.Universal.Cache
{
	#region ComputerUsageWrapperCache
	/// <summary>
	/// ComputerUsageWrapperCache
	/// </summary>
	[Serializable]
	public class ComputerUsageWrapperCache
	{
		#region Fields
		/// <summary>
		/// The counters are long, so running totals can pass the int limit of about 2.1 billion
		/// without wrapping.
		/// </summary>
		private long keyUsage = 0;
		private long keyUsageErrors = 0;
		private long mouseUsage = 0;
		private long mouseUsageEvents = 0;
		/// <summary>
		/// ComputerUsage is a DateTime rather than a count. Like StartDate and EndDate, it stays at
		/// DateTime.MinValue until assigned, and callers can test for that value as unset.
		/// </summary>
		private DateTime computerUsage = DateTime.MinValue;
		private DateTime startDate = DateTime.MinValue;
		private DateTime endDate = DateTime.MinValue;
		#endregion
		#region Properties
		/// <summary>
		/// KeyUsage
		/// </summary>
		public long KeyUsage
		{
			set{keyUsage = value;}
			get{return(keyUsage);}
		}
		/// <summary>
		/// KeyUsageErrors
		/// </summary>
		public long KeyUsageErrors
		{
			set{keyUsageErrors = value;}
			get{return(keyUsageErrors);}
		}
		/// <summary>
		/// MouseUsage
		/// </summary>
		public long MouseUsage
		{
			set{mouseUsage = value;}
			get{return(mouseUsage);}
		}
		/// <summary>
		/// MouseUsageEvents
		/// </summary>
		public long MouseUsageEvents
		{
			set{mouseUsageEvents = value;}
			get{return(mouseUsageEvents);}
		}
		/// <summary>
		/// ComputerUsage
		/// </summary>
		public DateTime ComputerUsage
		{
			set{computerUsage = value;}
			get{return(computerUsage);}
		}

		/// <summary>
		/// StartDate
		/// </summary>
		public DateTime StartDate
		{
			set{startDate = value;}
			get{return(startDate);}
		}

		/// <summary>
		/// EndDate
		/// </summary>
		public DateTime EndDate
		{
			set{endDate = value;}
			get{return(endDate);}
		}
		#endregion
	}
	#endregion
}
