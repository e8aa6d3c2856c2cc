using System;

namespace TalvoTec
{
   public class DateUtils
   {
      public DateUtils()
      {
      }

      public static bool isValidDate (DateTime inputDate)
      {
         // Only dates strictly after 31 Dec 1901 at midnight count as valid, so that day itself
         // and anything earlier (including DateTime.MinValue) are rejected.
         return (inputDate > new DateTime (1901, 12, 31, 0, 0, 0));
      }

      public static DateTime scrubTimeFromDate (DateTime inputDate)
      {
         // Keeps the calendar day and drops hours, minutes, seconds and milliseconds; the result's
         // Kind is Unspecified whatever the input's Kind was.
         return new DateTime (inputDate.Year, inputDate.Month, inputDate.Day, 0, 0, 0);
      }

      public static string getDateTime ()
      {
         // Uses local time, not UTC, so the string depends on the machine's time zone.
         return(getDateTime (DateTime.Now, false));
      }

      public static string getDateTime (bool includeMS)
      {
         return (getDateTime (DateTime.Now, includeMS));
      }

      /// <summary>
       /// Converts a date to a YYYYMMDDHHMMSS format where each section has a fixed number of digits
       /// </summary>
       /// <param name="dt">The Date and time to convert</param>
       /// <returns>A string formatted correctly</returns>
       public static string getDateTime (DateTime dt)
      {
         return getDateTime(dt, false);
      }

      /// <summary>
      /// Converts a date to a YYYYMMDDHHMMSS format where each section has a fixed number of digits
      /// </summary>
      /// <param name="dt">The Date and time to convert</param>
      /// <returns>A string formatted correctly</returns>
      public static string getDateTime (DateTime dt, bool includeMS)
      {
         // Every field is zero-padded to a fixed width, so results sort as strings in time order.
         // Example: 5 Mar 2024 09:07:03.045 gives "20240305090703", or "20240305090703045" with
         // milliseconds (14 or 17 digits).
         if(includeMS)
            return(dt.Year.ToString().PadLeft(4, '0') + dt.Month.ToString().PadLeft(2, '0') + dt.Day.ToString().PadLeft(2, '0') + dt.Hour.ToString().PadLeft(2, '0') + dt.Minute.ToString().PadLeft(2, '0') + dt.Second.ToString().PadLeft(2, '0') + dt.Millisecond.ToString().PadLeft(3, '0'));
         else
            return(dt.Year.ToString().PadLeft(4, '0') + dt.Month.ToString().PadLeft(2, '0') + dt.Day.ToString().PadLeft(2, '0') + dt.Hour.ToString().PadLeft(2, '0') + dt.Minute.ToString().PadLeft(2, '0') + dt.Second.ToString().PadLeft(2, '0'));
      }

      /// <summary>
       /// Converts a date to a YYYYMMDD format where each section has a fixed number of digits
       /// </summary>
       /// <param name="dt">The Date and time to convert</param>
       /// <returns>A string formatted correctly</returns>
      public static string getDate (DateTime dt)
      {
         // Same fixed-width padding as getDateTime, e.g. 5 Mar 2024 gives "20240305".
         return(dt.Year.ToString().PadLeft(4, '0') + dt.Month.ToString().PadLeft(2, '0') + dt.Day.ToString().PadLeft(2, '0'));
      }

      /// <summary>
      /// Allows addition of fractional years (ie: .5) to a date.
      /// </summary>
      /// <remarks>
      /// This assumes that there are 365 days a year.
      /// There will be some inaccuracies with extreme fractions.  Please use a more sophisticated algorithm to take leap years
      /// into account if this is not acceptable.
      /// </remarks>
      /// <param name="date">The initial Date</param>
      /// <param name="yearsToAdd">An integer or double (float) value of years to add to date.  Use this to increment a date</param>
      /// <returns>A new Date that represents the incremented date based on the number of years</returns>
      public static DateTime addYears (DateTime date, double yearsToAdd)
      {
         // A year is taken as 365 days, so 0.5 adds 182.5 days and 4 years adds 1460 days, one
         // short of four calendar years across a leap day.
         return date.AddDays(yearsToAdd * 365);
      }

   }
}
