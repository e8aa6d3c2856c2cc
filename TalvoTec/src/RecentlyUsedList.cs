using System;
using System.Collections;
using log4net;
using Microsoft.Win32;
using System.IO;

namespace TalvoTec
{
	/// <summary>
	/// Keeps up to nine paths in HKCU under the app's RecentFiles key, in value names "0" to "8",
	/// newest at "0".
	/// </summary>
	public class RecentlyUsedList
	{
      private readonly static ILog log = LogManager.GetLogger(typeof(RecentlyUsedList));

		private RegistryKey applicationRecentFilesKey;

      /// <summary>
      /// Constructor for the recently used list
      /// </summary>
      /// <param name="applicationName">The name of the application to use in creating the recently used list
      /// in the registry.</param>
		public RecentlyUsedList(String applicationName)
		{
			// Set up the RecentFilesKey to query and update.
         applicationRecentFilesKey = Registry.CurrentUser.CreateSubKey("Software\\IxveRa\\" + applicationName + "\\RecentFiles");
		}

      /// <summary>
      /// Gets the list of the 9 most recently used files.
      /// </summary>
      /// <returns>An ArrayList of strings representing the file paths.</returns>
      public ArrayList RecentFiles()
      {
         ArrayList list = new ArrayList();
         for(int i=0; i < 9; i++)
         {
            string path = (string)applicationRecentFilesKey.GetValue (i.ToString());

            log.Debug ("Checking file: " + path);
            // A missing value gives null and File.Exists(null) returns false, so empty slots and
            // files deleted since are dropped.
            if (File.Exists (path))
               list.Add (path);
         }
         
         return (list);
      }

      /// <summary>
      /// Adds a file to the recently used list.
      /// </summary>
      /// <param name="filePath">The file path of the file to add</param>
      public void AddFile(String filePath)
      {
         // The old list is read before slot 0 is overwritten, otherwise the previous top entry
         // would be lost.
         ArrayList recentFiles = RecentFiles();
			
         // put the new one on the top.
         int count = 0;
         applicationRecentFilesKey.SetValue (count.ToString (), filePath);

         log.Debug ("FilePath = " + filePath);

         // walk through the old ones and remove duplicates.
         for (int i=0; i < recentFiles.Count && count < 8; i++)
         {
            log.Debug ("Existing File: " + ((string)recentFiles[i]).ToLower());
            // Matching ignores case, because Windows paths are case-insensitive, so a file already
            // in the list moves to the top instead of appearing twice.
            if (filePath.ToLower () != ((string) recentFiles[i]).ToLower())
            {
               count++;
               applicationRecentFilesKey.SetValue (count.ToString (), recentFiles[i]);
            }
         }

         // Clean out the rest of the keys.
         for(; count < 8; )
         {
            count++;
            applicationRecentFilesKey.SetValue (count.ToString (), "");
         }
      }

	}
}
