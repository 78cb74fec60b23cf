namespace NZlib.GZip
{
	/// <summary>
	/// This class contains constants used for gzip.
	/// </summary>
	public class GZipConstants
	{
		/// <summary>
		/// The two gzip ID bytes, 0x1f then 0x8b, with the first in the high byte.
		/// </summary>
		public static readonly int GZIP_MAGIC = 0x1f8b;

		/*
		* Header flag bits.
		*/
		public const int FTEXT	= 0x1;
		public const int FHCRC	= 0x2;
		public const int FEXTRA   = 0x4;
		public const int FNAME	= 0x8;
		public const int FCOMMENT = 0x10;
	}
}
