/*
 * Downloads a list of files one after another and buffers each response fully in memory before
 * writing it to its target path. DownloadAll skips entries already marked Complete and calls
 * Download for each of the others. It then raises FileDownloaderCompleted once, whether or not the
 * downloads succeeded. If writing to disk fails and MustSave is false, the entry keeps the
 * buffered bytes in its Stream and still counts as complete. Request or read failures are
 * swallowed and leave Complete unchanged.
 */
namespace BeltaZa.Client.RichClient
{
   public class FileDownloader
    {
       private string tag = string.Empty;
       private System.Collections.Generic.List<FileDownload> files;
       public string Tag { get { return tag; } set { tag = value; } }

       public delegate void FileDownloaderComplete(FileDownloader download);
       private FileDownloaderComplete downloaderCompleted;
       public event FileDownloaderComplete FileDownloaderCompleted
       {
           add { downloaderCompleted = (FileDownloaderComplete)System.Delegate.Combine(downloaderCompleted, value); }
           remove { downloaderCompleted = (FileDownloaderComplete)System.Delegate.Remove(downloaderCompleted, value); }
       }

       public System.Collections.Generic.List<FileDownload> Files
       {
           get { return files; }
       }

       public FileDownloader(System.Collections.Generic.List<FileDownload> downloads)
       {
           // The caller's list is stored by reference, so entries the caller adds or changes later
           // are seen by DownloadAll.
           files = downloads;
       }

       public void DownloadAll()
       {
           foreach (FileDownload file in files)
           {
               if (!file.Complete)
               {
                   Download(file);
               }
           }
           // The event fires even if every download failed, so handlers must check each entry's
           // Complete flag.
           if (downloaderCompleted != null)
           {
               downloaderCompleted(this);
           }
       }

       private void Download(FileDownload file)
       {
           
           System.IO.Stream responseStream = null;
           System.IO.MemoryStream downloadedStream = null;
           try {
               System.Net.WebRequest request = System.Net.WebRequest.Create(file.Url);
               System.Net.WebResponse response = request.GetResponse();

               responseStream = response.GetResponseStream();
               downloadedStream = new System.IO.MemoryStream();

               // Reads in 256-byte chunks until Read returns 0, which marks the end of the
               // response.
               int chunk_size = 256;
               byte[] chunk = new byte[chunk_size];
               int bytesRead = responseStream.Read(chunk, 0, chunk_size);

               while (bytesRead > 0)
               {
                   downloadedStream.Write(chunk, 0, bytesRead);
                   bytesRead = responseStream.Read(chunk, 0, chunk_size);
               }
           
               responseStream.Close();
               responseStream.Dispose();
               responseStream = null;
               request = null;
               response = null;

               System.IO.FileStream outputStream = null;
               try {
                   System.IO.FileInfo targetFile = new System.IO.FileInfo(file.Path);
                   if (!System.IO.Directory.Exists(targetFile.DirectoryName))
                   {
                       System.IO.Directory.CreateDirectory(targetFile.DirectoryName);
                   }
                   outputStream = new System.IO.FileStream(file.Path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                   // GetBuffer returns the whole internal array, which can be longer than the
                   // data. Position is the number of bytes written, so after 600 bytes only 600
                   // are copied.
                   outputStream.Write(downloadedStream.GetBuffer(), 0, System.Convert.ToInt32(downloadedStream.Position));
                   outputStream.Close();
                   outputStream.Dispose();
                   outputStream = null;

                   downloadedStream.Close();
                   downloadedStream.Dispose();
                   downloadedStream = null;
                   file.Complete = true;
               }
               catch
               {
                   if (outputStream != null)
                   {
                       outputStream.Close();
                   }
                   // If the write fails and saving is optional, the buffer is handed to the entry.
                   // Its Position is left at the end, so a reader must rewind it first.
                   if (!file.MustSave)
                   {
                       file.Stream = downloadedStream;
                       file.Complete = true;
                   }
               }      

           }
           catch
           {
               // Closing the response stream also releases the response and its connection.
               if (responseStream != null)
               {
                   // The error is not rethrown, so this entry stays incomplete and DownloadAll
                   // goes on to the next one.
                   responseStream.Close();
               }
               return;
           }        
       }

    }
}
