/*
 * Holds the details of one download: source URL, target path, a type name, whether the content
 * must be saved, an in-memory stream for the data, and a completion flag. The two constructors set
 * up either an item still to be fetched or a file already present. Every property is a plain
 * get/set with no checks, and Stream stays null until a caller assigns it.
 */
using System;
using System.IO;

namespace BeltaZa.Client.RichClient
{
	public class FileDownload
	{
        private bool mustSave = false;
        private MemoryStream stream;
        private bool complete = false;
        private string type = String.Empty;
        private string url = String.Empty;
        private string path = String.Empty;

        /// <summary>
        /// Use this constructor for an item still to be fetched: Complete starts false and Stream
        /// starts null.
        /// </summary>
        public FileDownload(string urlLocation, string fileLocation, bool saveRequired, string typeName)
        {
            url = urlLocation;
            path = fileLocation;
            mustSave = saveRequired;
            type = typeName;
        }

        /// <summary>
        /// Use this constructor for a local file: exists goes straight into Complete, Url stays
        /// empty and MustSave stays false.
        /// </summary>
        public FileDownload(string fileLocation, Boolean exists, string typeName)
        {
            path = fileLocation;
            complete = exists;
            type = typeName;
        }

        public string Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		public string Url
		{
			get
			{
				return url;
			}
			set
			{
				url = value;
			}
		}

		public string Path
		{
			get
			{
				return path;
			}
			set
			{
				path = value;
			}
		}

		public bool MustSave
		{
			get
			{
				return mustSave;
			}
			set
			{
				mustSave = value;
			}
		}

		public MemoryStream Stream
		{
			get
			{
				return stream;
			}
			set
			{
				stream = value;
			}
		}

		public bool Complete
		{
			get
			{
				return complete;
			}
			set
			{
				complete = value;
			}
		}
	}
}
