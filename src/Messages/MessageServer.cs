using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace torneTec.TargetLink.RteCodeGenerator.Messages
{
  internal sealed class MessageServer
  {
    private static MessageServer singleInstance;

    #region dataMembers

    /// <summary>
    /// Both queues keep insertion order, and Flush writes them in that order.
    /// </summary>
    Queue<Message> messageQueue;
    Queue<RteFile> rteFileQueue;

    #endregion dataMembers

    internal static void Boot()
    {
      if (singleInstance == null)
      {
        singleInstance = new MessageServer();
      }
    }

    /// <summary>
    /// Clears both queues; anything not yet flushed is lost.
    /// </summary>
    internal static void Shutdown()
    {
      if (singleInstance != null)
      {
        singleInstance.messageQueue.Clear();
        singleInstance.messageQueue = null;

        singleInstance.rteFileQueue.Clear();
        singleInstance.rteFileQueue = null;

        singleInstance = null;
      }
    }

    internal static MessageServer Service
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

    private MessageServer()
    {
      messageQueue = new Queue<Message>(10);
      rteFileQueue = new Queue<RteFile>(10);
    }

    #region interface methods

    /// <summary>
    /// Forward a message to the Rte Code Generator. It has to be stored in the result file.
    /// 
    /// </summary>
    /// <param name="msg">The message which shell be forwarded to the Rte Code Generator for printing.
    /// 
    /// </param>
    internal void ForwardMessage(BaseMessage msg)
    {
      // Every message is traced, including the ones filtered out below.
      Diagnostic.Service.Trace(msg);

      // if message 7467 check text for sub-messages: 
      if (msg.MessageCode == 7467)
      {
        // Message 7467 is dropped when its text contains any of these embedded codes. It reaches
        // the trace log but not the result file.
        if (msg.MessageText.Contains("[1304]") || msg.MessageText.Contains("[1388]") || msg.MessageText.Contains("[1431]") || msg.MessageText.Contains("[1430]"))
        {
          return;
        }
      }

      messageQueue.Enqueue(msg);
    }

    internal void AddFile(string fileName, string filePath, bool isAdditionalFile)
    {
      RteFile rteFile = new RteFile();
      rteFile.FileName = fileName;
      rteFile.FilePath = filePath;
      // Any name that does not end in ".h" is recorded as a source file. The check is
      // case-sensitive.
      rteFile.kind = fileName.EndsWith(".h") ? RteFileTypeEnum.HeaderFile : RteFileTypeEnum.SourceFile;
      rteFile.additionalFile = isAdditionalFile ? AdditionalFileEnum.@true : AdditionalFileEnum.@false;

      rteFileQueue.Enqueue(rteFile);
    }

    /// <summary>
    /// Flushes all messages to the result file
    /// 
    /// </summary>
    internal void Flush()
    {
      try
      {
        RteCGOutput rteCGOutput = new RteCGOutput();
        rteCGOutput.MessageList = messageQueue.ToArray();
        rteCGOutput.RteFileList = rteFileQueue.ToArray();

        // Overwrites the result file each time. A failure is traced and sets exit code 1.
        using (XmlTextWriter textWriter = new XmlTextWriter(Options.GetOptions().ArgumentMessageFilePath, System.Text.Encoding.UTF8))
        {
          textWriter.Formatting = System.Xml.Formatting.Indented;
          var serializer = new XmlSerializer(rteCGOutput.GetType());
          serializer.Serialize(textWriter, rteCGOutput);
          textWriter.Flush();
          textWriter.Close();
        }
      }
      catch (Exception exc)
      {
        Diagnostic.Service.Trace(exc);
        Environment.ExitCode = 1;
      }
    }

    #endregion interface methods
  }
}
