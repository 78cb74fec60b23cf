using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace WSSoapCompression
{
	/// <summary>
	/// <para> Specify desired level of compression that should be used for your web method. </para>
	/// <para> [WSCompression(CompressionLevels.Maximum)] </para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class WSCompression : SoapExtensionAttribute
	{
		/// <summary>
		/// Marking a web method with this attribute makes ASP.NET attach a WSCompress extension to
		/// that method.
		/// </summary>
		public override Type ExtensionType
		{
			get { return typeof(WSCompress); }
		}

		/// <summary>
		/// Orders this extension relative to other SOAP extensions on the same method. The default
		/// is 0.
		/// </summary>
		public override int Priority
		{
			get
			{
				return _priority;
			}
			set
			{
				_priority = value;
			}
		}

		public CompressionLevels CompressionLevel
		{
			get { return _compressionLevel; }
			set { _compressionLevel = value; }

		}

		private int		_priority = 0;
		/// <summary>
		/// Without a level argument, the attribute asks for no compression.
		/// </summary>
		private CompressionLevels _compressionLevel = CompressionLevels.None;

		public WSCompression()
		{
		}

		public WSCompression(CompressionLevels level)
		{
			_compressionLevel = level;
		}
	}


	/// <summary>
	/// This is special header that is being resolved on the  server side and 
	/// hold the wished compression level
	/// </summary>
	public class WSCompressHeader : SoapHeader
	{
		/// <summary>
		/// Carries the compression level a client requests in the SOAP message. The default is
		/// None.
		/// </summary>
		public CompressionLevels	CompressionLevel = CompressionLevels.None;
	}

}
