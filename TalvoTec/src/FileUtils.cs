/*
 * Static helpers for file paths: one appends an extension only when a path has none, the other
 * shows a Windows Forms open or save dialog and returns the chosen path.
 */
using System;
using System.IO;

using System.Windows.Forms;


namespace TalvoTec
{
   public class FileUtils
   {
      public FileUtils()
      {
      }

      public static String AddExtension(String filePath, String extension)
      {
         // An empty path skips the check and comes back unchanged; for "report" and "txt" the
         // result is "report.txt", while a path that already has an extension is returned as
         // given.
         if(filePath.Length > 0)
         {
            FileInfo file = new FileInfo(filePath);
            if(file.Extension == "")
               return (filePath.Trim() + "." + extension);
         }
         return filePath;
      }

      public static String getFileName(String TitleName, Boolean SaveDialog, String InitialDirectory)
      {
         // Both branches set up their dialog the same way, and a cancelled dialog yields an empty
         // string rather than null.
         if (SaveDialog)
         {
            SaveFileDialog dlg = new SaveFileDialog();

            dlg.Title = TitleName;
            dlg.Filter = "All files (*.*)|*.*|All files (*.*)|*.*";
            dlg.FilterIndex = 2; 
            dlg.RestoreDirectory = true;
            if (InitialDirectory != null)
               dlg.InitialDirectory = InitialDirectory;

            if(dlg.ShowDialog() == DialogResult.OK)
               return dlg.FileName;

            return "";
         }
         else
         {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Title = TitleName;
            dlg.Filter = "All files (*.*)|*.*|All files (*.*)|*.*";
            dlg.FilterIndex = 2; 
            dlg.RestoreDirectory = true;
            if (InitialDirectory != null)
               dlg.InitialDirectory = InitialDirectory;

            if(dlg.ShowDialog() == DialogResult.OK)
               return dlg.FileName;

            return "";
         }
      }
   }
}
