/*
 * Collects the session's messages in two static lists that the console code fills as it runs. On
 * demand, it writes them to a timestamped log file in a "Log files" folder beside the executable.
 * The file holds a header, the errors, the successful results and a summary with both counts. The
 * lists are not cleared here, so each later call writes every entry gathered since the process
 * started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PDF2TextConverter
{
    class LogFileHandler
    {
        /// <summary>
        /// Shared process-wide and appended to from anywhere; a non-empty Errors also steers
        /// control flow in CommandLineParser.
        /// </summary>
        public static List<string> Errors = new List<string>();
        public static List<string> Result = new List<string>();

        public static void WriteToLog()
        {
            // Formation of log-file name template for current session
            DateTime Now = DateTime.Now;
            // Stamp of year, two-digit month and day, an underscore and two-digit hour, minute and
            // second; it names the log file and is repeated inside it.
            string SessionName = Now.Year.ToString() + Now.Month.ToString("D2") + Now.Day.ToString("D2") + "_" +
                            Now.Hour.ToString("D2") + Now.Minute.ToString("D2") + Now.Second.ToString("D2");

            // If it is needed creation of directory for log-files
            if (!Directory.Exists(Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar + "Log files"))
            {
                // The folder sits next to the executable and is created on first use.
                Directory.CreateDirectory(Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar + "Log files");
            }

            // Creation of log-file
            StreamWriter sw = new StreamWriter(Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar + "Log files" + Path.DirectorySeparatorChar + "SessionLog(" + SessionName + ").LOG");

            // Writing of general log-information about application and session
            sw.WriteLine("PDF2Text Pilot, (c) Example Vendor. Visit us at http://www.pdf-tools.example and http://www.vendor.example/");
            sw.WriteLine("Log-file for session - " + SessionName);
            sw.WriteLine();


            // Write errors
            if (Errors.Count > 0)
            {
                sw.WriteLine("The following errors has been occured during session: ");

                for (int i = 0; i < Errors.Count; i++)
                {
                    sw.WriteLine(Errors[i]);
                }

            }
            else
            {
                sw.WriteLine("There were no errors occured during session.");
            }

            sw.WriteLine();

            // Write result of conversion
            if (Result.Count > 0)
            {
                sw.WriteLine("Session ended with the following results: ");

                for (int i = 0; i < Result.Count; i++)
                {
                    sw.WriteLine(Result[i]);
                }

            }
            else
            {
                sw.WriteLine("Nothing has been converted.");
            }

            sw.WriteLine();

            sw.WriteLine("Summary: ");
            // Counts are the raw list sizes, so general notes such as the aborted-conversion
            // message are counted alongside per-file errors.
            sw.WriteLine(Errors.Count + " errors and " + Result.Count + " successful results appeared during session.");


            // Closing flushes the buffered text; the log file is only complete after this call.
            sw.Close();
        }

    }
}
