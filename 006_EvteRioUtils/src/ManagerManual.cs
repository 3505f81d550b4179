using System;
using System.Xml;
using System.IO;

namespace EvteRio.Utils
{
   /// <summary>
   /// Does manual generation.
   /// </summary>
   public class ManagerManual : IDisposable
   {
      /// <summary>
      /// Temporary file that receives the manual while it is being built.
      /// </summary>
      FileStream fTempStream;
      /// <summary>
      /// Some temporary storage for it.
      /// </summary>
      TextWriter fTempStreamWriter;
      /// <summary>
      /// Current nesting level of section time (zero means in the index, 1 means in the main
      /// section e.t.c.)
      /// </summary>
      int fCurrentLevel;

      /// <summary>
      /// See whether the Dispose() method was called
      /// </summary>
      bool fDisposed;

      /// <summary>
      /// Constructor. 
      /// </summary>
      public ManagerManual()
      {
         fTempStream = new FileStream(GetTempFileName(), FileMode.Create, FileAccess.ReadWrite);
         fTempStreamWriter = new StreamWriter(fTempStream, System.Text.Encoding.UTF8);

         HtmlWriter.WriteStartDocument(fTempStreamWriter);
      }

      /// <summary>
      /// Starts a section in teh manual.
      /// </summary>
      /// <param name="name"></param>
      public void StartSection(string name)
      {
         if (name == null)
            throw new ArgumentNullException("ManagerManual.StartSection(name)");

         if (fTempStream == null)
            throw new Exception("ManagerManual.StartSection: The manual manager is disposed.");

         // The level is raised before the heading is written, so the first section gets level 1
         // and a nested one gets level 2.
         HtmlWriter.WriteHeading(fTempStreamWriter, name, ++fCurrentLevel);
      }

      /// <summary>
      /// Stops a section in the manual.
      /// </summary>
      public void EndSection()
      {
         if (fTempStream == null)
            throw new Exception("ManagerManual.EndSection: The manual manager is disposed.");

         if (fCurrentLevel == 0)
            throw new Exception("ManagerManual.EndSection: No section was started.");

         // Closing a section writes nothing. It only lowers the level given to later headings and
         // text.
         fCurrentLevel--;
      }

      /// <summary>
      /// Writes the text to the manual target.
      /// </summary>
      /// <param name="textNode"></param>
      /// <param name="mediaPath">
      /// An absolute path to the source media directory, or null, if there are no media files
      /// associated with the section.
      /// </param>
      /// <param name="outputPath">
      /// An absolute path to the output directory.
      /// </param>
      public void WriteSectionText(XmlNode textNode, string mediaPath, string outputPath)
      {
         if (textNode == null)
            throw new ArgumentNullException("ManagerManual.WriteSectionText(textNode)");
         
         if (outputPath == null)
            throw new ArgumentNullException("ManagerManual.WriteSectionText(imagePath)");

         if (fTempStream == null)
            throw new Exception("ManagerManual.WriteSectionText: The manual manager is disposed.");

         // Text is written at the level of the innermost open section, or 0 outside any section.
         HtmlWriter.WriteText(fTempStreamWriter, textNode, mediaPath, outputPath, fCurrentLevel);
      }

      /// <summary>
      /// Writes the manual to the disk and closes its temporary memory.
      /// The object is considered to be disposed after calling this method.
      /// </summary>
      /// <param name="fileNameWithoutExtension"></param>
      public void Flush(string fileNameWithoutExtension)
      {
         if (fileNameWithoutExtension == null)
            throw new ArgumentNullException("ManagerManual.Flush(fileName)");

         if (fTempStream == null)
            throw new Exception("ManagerManual.Flush: The manual manager is disposed.");

         // The closing part receives the directory of the target file, not the file name itself.
         HtmlWriter.WriteEndDocument(fTempStreamWriter, Path.GetDirectoryName(fileNameWithoutExtension));

         // The writer buffers its output, so the content must be pushed into the temporary file
         // before that file is copied by name.
         fTempStreamWriter.Flush();

         try
         {
            // The copy overwrites any existing .html file. The finally block disposes even when
            // the copy fails, so the manager cannot be used after any Flush that reaches this
            // point.
            File.Copy(fTempStream.Name, fileNameWithoutExtension + ".html", true);
         }
         finally
         {
            Dispose();
         }
      }

      /// <summary>
      /// Creates a temporary file name where we can write the manual.
      /// </summary>
      /// <returns></returns>
      string GetTempFileName()
      {
         string tempPath = Path.GetTempPath();
         string baseFileName = "EvteRio.Utils.ManagerManual.TempFile";
         int fileNameId = 0;

         while (true)
         {
            string validTempFile = Path.Combine(tempPath, baseFileName + System.Convert.ToString(fileNameId) + ".tmp");

            if (File.Exists(validTempFile) == true)
            {
               // Names with ids 0 to 501 are tried, e.g. TempFile0.tmp, TempFile1.tmp, and the
               // call throws when all of them exist.
               if (fileNameId > 500)
                  throw new IOException("ManagerManual.GetTempFileName: Manual mananger cannot generate a temporary file name.");

               fileNameId++;
            }
            else
               return validTempFile;
         }
      }

      /// <summary>
      /// Frees any memory associated with the object whenever Dispose() is called.
      /// </summary>
      /// <param name="disposing"></param>
      private void Dispose(bool disposing)
      {
         if (!fDisposed)
         {
            // When called from the finalizer, nothing is closed or deleted.
            if (disposing)
            {
               fTempStreamWriter.Close();

               try
               {
                  // This runs after the writer, and with it the stream, has been closed, so the
                  // file is no longer held open. A failed delete is ignored and leaves the
                  // temporary file behind.
                  File.Delete(fTempStream.Name);
               }
               catch
               {}

               // A null stream marks the disposed state that every public method checks.
               fTempStream = null;
               fTempStreamWriter = null;
            }
         }
         fDisposed = true;
      }

      /// <summary>
      /// Closes and deletes the temporary file of the manual.
      /// </summary>
      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Deconstructor of manual generation.
      /// </summary>
      ~ManagerManual()
      {
         Dispose(false);
      }
   }
}
