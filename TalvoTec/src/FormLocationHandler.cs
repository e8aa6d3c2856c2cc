using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using Microsoft.Win32;
using log4net;

namespace TalvoTec
{
   /// <summary>
   /// Saves and restores form and panel positions under HKCU in the app's Forms key, one subkey per
   /// name.
   /// </summary>
   public class FormLocationHandler
   {
      private static readonly ILog log = LogManager.GetLogger(typeof(FormLocationHandler));

      private Hashtable forms;
      private Hashtable panels;
      private string appName;
      private RegistryKey rootKey;

      /// <summary>
      /// Constructor for the Form Location Manager (does NOT support expand buttons on forms).
      /// </summary>
      /// <param name="appName">Application Name -- used to decide where in the registry the form locations go.</param>
      public FormLocationHandler(string appName)
      {
         this.appName = appName;
         forms = new Hashtable ();
         panels = new Hashtable ();
         
         // CreateSubKey opens the key if it already exists, so building this handler again keeps
         // saved positions.
         rootKey = Registry.CurrentUser.CreateSubKey("Software\\IxveRa\\" + appName + "\\Forms");
      }

      /// <summary>
      /// Makes the backing calls to handle a panel.  Reads the registry for the location
      /// of the panel and snaps it to that location.
      /// </summary>
      public void HandlePanel(string panelName, Panel panel)
      {
         // Hashtable.Add throws on a duplicate, so the same panel cannot be registered twice while
         // it is still tracked.
         panels.Add (panel, panelName);
         // On first run the subkey is missing and key is null; the resulting exception is caught
         // below and the panel keeps its designer location.
         RegistryKey key = rootKey.OpenSubKey (panelName);
         
         try
         {
            int x = Convert.ToInt32(key.GetValue("x"));
            int y = Convert.ToInt32(key.GetValue("y"));
            log.Debug("Moving to: " + x + ", " + y);
            panel.Location = new Point (x, y);
         }
         catch(Exception e)
         {
            log.Debug ("Exception assigning form: ", e);
         }
         if (key != null)
            key.Close ();

         // The position is saved once, on the first visibility change, after which the handler
         // detaches.
         panel.VisibleChanged += new System.EventHandler(panel_VisibleChanged);
      }

      /// <summary>
      /// Makes the backing calls to handle a form.  Reads the registry for the location
      /// of the form and snaps it to that location.  It also saves that location when
      /// the form is closed.
      /// </summary>
      public void HandleForm(string formName, Form form)
      {
         // Registering the same form again before it closes throws, because the key is already
         // present.
         forms.Add (form, formName);

         RegistryKey key = rootKey.OpenSubKey (formName);
         // Saved bounds are fitted into the primary screen's working area, so a window saved on
         // another monitor is pulled onto the primary one.
         Rectangle rect = Screen.PrimaryScreen.WorkingArea;
               
         try
         {
            int x = Convert.ToInt32(key.GetValue("x"));
            int y = Convert.ToInt32(key.GetValue("y"));
            int width = Convert.ToInt32(key.GetValue("width"));
            int height = Convert.ToInt32(key.GetValue("height"));

            // Size is clamped before position so that the right and bottom adjustments below
            // cannot push x or y back past the left or top edge.
            if (rect.Height < height)
               height = rect.Height;

            if (rect.Width < width)
               width = rect.Width;

            if (rect.X > x)
               x = rect.X;

            if (rect.Y > y)
               y = rect.Y;

            // Example: working area 0..1920 wide, saved x 1800 and width 400, gives x 1520.
            if (x + width > rect.Right)
               x = rect.Right - width;

            if (y + height > rect.Bottom)
               y = rect.Bottom - height;

            // Manual start position is needed, otherwise Windows Forms overrides the Location set
            // here.
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point (x, y);
            form.Width = width;
            form.Height = height;
         }
         catch(Exception e)
         {
            log.Debug ("Exception in getting registry keys: ", e);
         }
         if (key != null)
            key.Close ();
         form.Closing += new System.ComponentModel.CancelEventHandler(form_Closing);
      }

      private void form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
         Form form = (Form)sender;

         // Minimized or maximized bounds are not saved, so the last normal-state bounds stay in
         // the registry.
         if (form.WindowState == FormWindowState.Normal)
         {
            string formName = (string)forms[form];
            log.Debug ("Form Name: " + formName);
            try
            {
               RegistryKey key = rootKey.CreateSubKey (formName);
               key.SetValue ("x", form.Location.X);
               key.SetValue ("y", form.Location.Y);
               key.SetValue("width", form.Width);
               key.SetValue("height", form.Height);
               key.Close ();
            }
            catch
            { }
         }

         // Removing the form lets a later form instance be registered again under the same name.
         forms.Remove (form);
      }

      private void panel_VisibleChanged(object sender, System.EventArgs e)
      {
         Panel panel = (Panel)sender;
         string panelName = (string) panels[panel];
         log.Debug ("Panel Name: " + panelName);
         RegistryKey key = rootKey.CreateSubKey (panelName);
         key.SetValue ("x", panel.Location.X);
         key.SetValue ("y", panel.Location.Y);
         key.Close ();

         // A new delegate to the same instance method compares equal, so this removes the handler
         // added in HandlePanel.
         panel.VisibleChanged -= new System.EventHandler(panel_VisibleChanged);
         panels.Remove (panel);
      }
   }
}
