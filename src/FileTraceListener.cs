using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace torneTec.TargetLink.RteCodeGenerator
{
    /// <summary>
    /// trace listener for output files
    /// </summary>
    public class FileTraceListener : System.Diagnostics.TraceListener
    {
        /// <summary>
        /// Null means tracing is turned off; every write returns at once.
        /// </summary>
        private string traceFileName;

        /// <summary>
        /// create the trace and open the stream
        /// </summary>
        public FileTraceListener()
        {
            // look for temp directory first
            traceFileName = Path.GetTempPath();

            // generate the directory torneTec\TargetLink below the temp directory
            traceFileName = Path.Combine(traceFileName, "torneTec");
            traceFileName = Path.Combine(traceFileName, "TargetLink");
            // If the trace folder cannot be created, tracing stays off for this listener.
            try
            {
                if (!Directory.Exists(traceFileName))
                    Directory.CreateDirectory(traceFileName);
            }
            catch
            {
                // no more tracing
                traceFileName = null;
                return;
            }

            // generate file name
            traceFileName = Path.Combine(traceFileName, "RteCodeGeneration.trc");

            // delete old trace file
            try
            {
                // Each listener starts a fresh file, replacing the trace from an earlier run.
                if (File.Exists(traceFileName))
                    File.Delete(traceFileName);
            }
            // ignore erros: concurring log file deletion should not affect the performance
            catch { }

            // The entry assembly can be null when hosted from unmanaged code, so the executing
            // assembly is used in its place.
            Assembly exe = Assembly.GetEntryAssembly();
            if (exe == null)
                exe = Assembly.GetExecutingAssembly();

            if(exe != null)
                WriteLine("Starting " + exe.FullName);
        }

        /// <summary>
        /// Writes trace information 
        /// </summary>
        /// <param name="message"></param>
        public override void Write(string message)
        {
            WriteLine(message, "DBG");
        }

        /// <summary>
        /// Writes trace information
        /// </summary>
        /// <param name="message"></param>
        /// <param name="category"></param>
        public override void Write(string message, string category)
        {
            WriteLine(message, category);
        }

        /// <summary>
        /// Writes trace information 
        /// </summary>
        /// <param name="message"></param>
        public override void WriteLine(string message)
        {
            WriteLine(message, "DBG");
        }

        /// <summary>
        /// Writes trace information
        /// </summary>
        /// <param name="message"></param>
        /// <param name="category"></param>
        public override void WriteLine(string message, string category)
        {
            // Empty messages are dropped, and so is everything after tracing was turned off.
            if (traceFileName == null)
                return;

            if (string.IsNullOrEmpty(message))
                return;

            // check the category string
            int len = category.Length;
            // Pads or cuts the category to exactly three upper-case characters so the columns line
            // up. For example, "x" becomes "X  " and "warning" becomes "WAR". A null category
            // would throw here.
            switch (len)
            {
                case 0:
                    category = "DBG";
                    break;
                case 1:
                    category = category.ToUpper() + "  ";
                    break;
                case 2:
                    category = category.ToUpper() + " ";
                    break;
                case 3:
                    category = category.ToUpper();
                    break;
                default:
                    category = category.Substring(0, 3).ToUpper();
                    break;
            }

            // Opens and closes the file for each line so every line is written out at once. Any
            // failure turns tracing off for good.
            try
            {
                // open an StreamWriter
                using (StreamWriter sw = new StreamWriter(traceFileName, true, Encoding.GetEncoding(1252)))
                    sw.WriteLine(DateTime.Now.ToLongTimeString() + "." + DateTime.Now.Millisecond.ToString("000") +
                                " - " + Thread.CurrentThread.ManagedThreadId.ToString("0000") +
                                " - " + category + " - " + message);
            }
            catch
            {
                traceFileName = null;
            }

        }
    }
}
