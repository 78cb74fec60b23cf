using System;
using System.IO;
using System.Web.Services;
using System.Web.Services.Protocols;
using ICSharpCode.SharpZipLib.GZip;

namespace WSSoapCompression
{
	/// <summary>
	/// Levels of gzip compression a web method can ask for; None leaves the message as it is.
	/// </summary>
	public enum CompressionLevels
	{
		None = 0,
		Maximum = 9
	}

	/// <summary>
	/// Soap extension that gzips the outgoing message of a method marked [WSCompression(level)]
	/// and unzips an incoming message that arrives gzipped.
	/// </summary>
	public class WSCompress : SoapExtension
	{
		private Stream _oldStream;
		private Stream _newStream;
		private CompressionLevels _level = CompressionLevels.None;

		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
		{
			return ((WSCompression)attribute).CompressionLevel;
		}

		public override object GetInitializer(Type serviceType)
		{
			return CompressionLevels.None;
		}

		public override void Initialize(object initializer)
		{
			_level = (CompressionLevels)initializer;
		}

		public override Stream ChainStream(Stream stream)
		{
			_oldStream = stream;
			_newStream = new MemoryStream();
			return _newStream;
		}

		public override void ProcessMessage(SoapMessage message)
		{
			switch (message.Stage)
			{
				case SoapMessageStage.AfterSerialize:
					Compress();
					break;
				case SoapMessageStage.BeforeDeserialize:
					Decompress();
					break;
			}
		}

		private void Compress()
		{
			_newStream.Position = 0;
			if (_level == CompressionLevels.None)
			{
				_newStream.CopyTo(_oldStream);
				return;
			}
			GZipOutputStream zip = new GZipOutputStream(_oldStream);
			zip.IsStreamOwner = false;
			zip.SetLevel((int)_level);
			_newStream.CopyTo(zip);
			zip.Finish();
			zip.Flush();
		}

		private void Decompress()
		{
			MemoryStream received = new MemoryStream();
			_oldStream.CopyTo(received);
			byte[] bytes = received.ToArray();
			received.Position = 0;
			if (bytes.Length > 1 && ((bytes[0] << 8) | bytes[1]) == NZlib.GZip.GZipConstants.GZIP_MAGIC)
			{
				new GZipInputStream(received).CopyTo(_newStream);
			}
			else
			{
				received.CopyTo(_newStream);
			}
			_newStream.Position = 0;
		}
	}
}
