/*
 * Writes timestamped diagnostic lines to a trace file through one shared, lazily created instance.
 * Each Trace overload does nothing until a listener has been assigned to TraceListener. When one
 * is assigned, the overload builds a line in a reused buffer: a "[HH:mm:ss.fff KIND]" prefix, then
 * call-depth indentation, then the text. ImpExpTraceListener owns the file: it appends a banner
 * when created and an elapsed-time footer when disposed. Its constructor reads the path from
 * DefaultValueServer, so that server must be booted before a listener is created.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using torneTec.TargetLink.DDAPI;
using torneTec.TargetLink.RteCodeGenerator.Messages;
using System.Diagnostics;

namespace torneTec.TargetLink.RteCodeGenerator
{
  /// <summary>
  /// The diagnostic is used to write diagnostic messages into a trace file.
  /// 
  /// </summary>
  internal sealed class Diagnostic
  {
    #region single instance
    /// <summary>
    /// Created on demand by Service or Boot, and set back to null by Shutdown.
    /// </summary>
    private static Diagnostic singleInstance;

    #endregion single instance

    #region local tracelistener instance
    /// <summary>
    /// Null until a caller assigns one; while it is null every Trace overload returns without
    /// formatting anything.
    /// </summary>
    private ImpExpTraceListener localTraceListenerInstance;

    #endregion local tracelistener instance

    /// <summary>
    /// A single buffer shared by all Trace overloads, cleared at the start of each call, so each
    /// line is built from scratch.
    /// </summary>
    private StringBuilder localStringBuilder;

    private Diagnostic()
    {
      localStringBuilder = new StringBuilder(128);
    }

    /// <summary>
    /// Boots on first access, so callers never see null. After Shutdown, the next access creates a
    /// fresh instance with no listener, and tracing stays silent until one is assigned again.
    /// </summary>
    internal static Diagnostic Service
    {
      get
      {
        if (singleInstance == null)
        {
          Boot();
        }

        return singleInstance;
      }
    }

    internal ImpExpTraceListener TraceListener
    {
      get { return localTraceListenerInstance; }

      set { localTraceListenerInstance = value; }
    }

    internal static void Boot()
    {
      if (singleInstance == null)
      {
        singleInstance = new Diagnostic();
      }
    }

    internal static void Shutdown()
    {
      singleInstance = null;
    }

    /// <summary>
    /// Exception entries skip call-depth indentation and put the message and the stack trace on
    /// separate lines. WriteLine then adds one more line break.
    /// </summary>
    internal void Trace(Exception exc)
    {
      if (localTraceListenerInstance != null)
      {
        localStringBuilder.Clear();

        localStringBuilder.Append("[");
        localStringBuilder.Append(DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture));
        localStringBuilder.Append(" EXP] EXCEPTION.MESSAGE = ");
        localStringBuilder.AppendLine(exc.Message);
        localStringBuilder.AppendLine(exc.StackTrace);

        localTraceListenerInstance.WriteLine(localStringBuilder.ToString());
      }
    }

    /// <summary>
    /// Produces, for example, "[14:02:07.015 MSG]   7467-some text (/Pool/X)". The parenthesised
    /// path appears only when the message carries an object.
    /// </summary>
    internal void Trace(BaseMessage msg)
    {
      if (localTraceListenerInstance != null)
      {
        localStringBuilder.Clear();

        localStringBuilder.Append("[");
        localStringBuilder.Append(DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture));
        localStringBuilder.Append(" MSG] ");
        DetectCallStack(ref localStringBuilder);
        localStringBuilder.Append(msg.MessageCode.ToString());
        localStringBuilder.Append("-");
        localStringBuilder.Append(msg.MessageText);

        if (msg.Object != null)
        {
          localStringBuilder.Append(" (");
          localStringBuilder.Append(msg.Object.NormalizedPath);
          localStringBuilder.Append(")");
        }

        localTraceListenerInstance.WriteLine(localStringBuilder.ToString());
      }
    }

    internal void Trace(string text)
    {
      if (localTraceListenerInstance != null)
      {
        localStringBuilder.Clear();

        localStringBuilder.Append("[");
        localStringBuilder.Append(DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture));
        localStringBuilder.Append(" TXT] ");
        DetectCallStack(ref localStringBuilder);
        localStringBuilder.Append(text);

        localTraceListenerInstance.WriteLine(localStringBuilder.ToString());
      }
    }

    /// <summary>
    /// Event levels passed as the first argument of the Trace overloads.
    /// </summary>
    internal static class EventLevels
    {
      internal const int Debug = 0;
      internal const int Info = 1;
      internal const int Error = 2;
    }

    private static int _indentLevel;

    internal void Trace(int indentLevel, string text)
    {
      _indentLevel = indentLevel;
      if (localTraceListenerInstance != null)
      {
        localStringBuilder.Clear();

        localStringBuilder.Append("[");
        localStringBuilder.Append(DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture));
        localStringBuilder.Append(" TXT] ");
        DetectCallStack(ref localStringBuilder);
        localStringBuilder.Append(text);

        localTraceListenerInstance.WriteLine(localStringBuilder.ToString());
      }
    }

    /// <summary>
    /// Writes only when condition is true; otherwise nothing is formatted.
    /// </summary>
    internal void Trace(bool condition, string text)
    {
      if (localTraceListenerInstance != null)
      {
        if (condition == true)
        {
          localStringBuilder.Clear();

          localStringBuilder.Append("[");
          localStringBuilder.Append(DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture));
          localStringBuilder.Append(" TXT] ");
          DetectCallStack(ref localStringBuilder);
          localStringBuilder.Append(text);

          localTraceListenerInstance.WriteLine(localStringBuilder.ToString());
        }
      }
    }

    /// <summary>
    /// Frame 0 is this method, 1 is the Trace overload and 2 is its caller, so counting starts at
    /// frame 3. Two spaces are added for each further frame until a method whose name starts with
    /// "Run" is reached. Example: with the stack DetectCallStack, Trace, Foo, Bar, RunAll, Main,
    /// frame 3 (Bar) adds "  " and RunAll stops the loop. If no such method exists, every remaining
    /// frame adds an indent.
    /// </summary>
    private void DetectCallStack(ref StringBuilder builder)
    {
      StackTrace st = new StackTrace(0);
      StackFrame[] frames = st.GetFrames();

      if(frames != null)
      {
        int builderInsertPosition = builder.Length;
        if(frames.Length > 2)
        {
          for(int i = 3; i < frames.Length; i++)
          {
            string methodName = frames[i].GetMethod().Name;
            if(methodName.StartsWith("Run", StringComparison.Ordinal))
            {
              break;
            }
            else
            {
              // Every insertion lands at the same spot, just after the prefix. Nothing follows
              // that spot yet, so this is equivalent to appending.
              builder.Insert(builderInsertPosition, "  ");
            }
          }
        }
      }
    }

    internal void SetActiveObject(DDObject dsddObject)
    {
      return;
    }

    internal void Trace(int indentLevel, string typeName, string objectName)
    {
      return;
    }

    internal class ImpExpTraceListener : IDisposable
    {
      private Stopwatch stopwatch;
      private TextWriter traceListener;

      /// <summary>
      /// The stopwatch starts before the file opens, so the footer's time covers the whole life of
      /// the listener. The file is opened for appending in code page 1252, so successive runs
      /// accumulate in one file, each marked by a banner dated MM/dd/yyyy.
      /// </summary>
      internal ImpExpTraceListener()
      {
        stopwatch = new Stopwatch();
        stopwatch.Start();

        traceListener = new StreamWriter(DefaultValueServer.GetServer().TraceFilePath, true, Encoding.GetEncoding(1252));

        traceListener.WriteLine(" ");
        traceListener.WriteLine("==================================================");
        traceListener.WriteLine("Contoso Ltd - TargetLink AUTOSAR RTE Code Generator");
        traceListener.WriteLine("Date: " + DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
        traceListener.WriteLine("==================================================");
        traceListener.WriteLine(" ");
      }

      /// <summary>
      /// After Dispose the writer is null, so later lines are silently dropped rather than thrown.
      /// </summary>
      internal void WriteLine(string text)
      {
        if (traceListener == null)
        {
          return;
        }

        traceListener.WriteLine(text);
      }

      /// <summary>
      /// Writes a footer with the elapsed time in TimeSpan "g" format, for example
      /// "0:00:01.2345678". It then flushes, closes and nulls the writer.
      /// </summary>
      public void Dispose()
      {
        stopwatch.Stop();

        traceListener.WriteLine(" ");
        traceListener.WriteLine("==================================================");
        traceListener.WriteLine("Total elapsed time: " + stopwatch.Elapsed.ToString("g", CultureInfo.InvariantCulture));
        traceListener.WriteLine("==================================================");

        stopwatch = null;

        traceListener.Flush();
        traceListener.Close();
        traceListener.Dispose();
        traceListener = null;
      }
    }
  }
}
