/*
 * Writes and checks Windows file-type associations under HKEY_CLASSES_ROOT. Writing points the
 * extension key at a ProgID built from the application name and extension, then stores the
 * description, open command and icon under that ProgID. Checking follows the same chain from the
 * extension to the open command and reports whether the command names an existing file.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.IO;
using log4net;

namespace TalvoTec
{
   public class RegistryUtils
   {
      private static readonly ILog log = LogManager.GetLogger(typeof(RegistryUtils));

      public RegistryUtils()
      {
      }

      public static bool setFileAssociation (string fileExtension, string appName, string appPath, string dataFileDescription, string iconPath)
      {
         // setup the Extension key
         RegistryKey extensionKey = Registry.ClassesRoot.CreateSubKey ("." + fileExtension);
         // For extension "abc" and application "Viewer" the ProgID is "Viewer.abc.EXT".
         string appExtName = appName + "." + fileExtension + ".EXT";
         extensionKey.SetValue ("", appExtName);

         RegistryKey appExtKey = Registry.ClassesRoot.CreateSubKey (appExtName);
         appExtKey.SetValue ("", dataFileDescription);

         RegistryKey extensionCommand = appExtKey.CreateSubKey ("shell\\open\\command");
         // appPath is stored verbatim as the open command, so any " %1" argument must already be
         // part of it.
         extensionCommand.SetValue ("", appPath);

         RegistryKey iconKey = appExtKey.CreateSubKey ("DefaultIcon");
         iconKey.SetValue ("", iconPath);

         iconKey.Close ();
         extensionCommand.Close ();
         appExtKey.Close ();
         extensionKey.Close ();

         // True is returned whenever the method completes; the value carries no failure
         // information.
         return (true);
      }

      public static bool isFileAssociationSet (string fileExtensions)
      {
         RegistryKey extKey = Registry.ClassesRoot.OpenSubKey ("." + fileExtensions);
         
         if (extKey != null)
         {
            // The extension key's default value is taken as the ProgID whose open command is
            // looked up.
            RegistryKey appKey = Registry.ClassesRoot.OpenSubKey (extKey.GetValue ("") + "\\shell\\open\\command");
            extKey.Close ();
            if(appKey != null)
            {
               string appPath = (string) appKey.GetValue ("");
               appKey.Close ();

               log.Debug ("testing for file: " + appPath);
               // For "C:\App\app.exe %1" the existence check runs on "C:\App\app.exe"; any other
               // form, such as a quoted path, is checked exactly as stored.
               if (appPath != null && appPath.Length > 3 && appPath.EndsWith(" %1"))
                  appPath = appPath.Substring (0, appPath.Length - 3);
            
               return (File.Exists (appPath));
            }
            else
            {
               log.Debug ("Extension Reg Key Null");
               return (false);
            }
         }
         else
         {
            log.Debug ("Reg Key Null");
            return (false);
         }
         
      }
   }
}
