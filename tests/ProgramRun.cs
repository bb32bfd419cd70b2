using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.TargetLink.RteCodeGenerator.Messages;
using torneTec.TargetLink.RteCodeGenerator.Transformation;
using Xunit;

// The program keeps its servers in static singletons, so the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.TargetLink.RteCodeGenerator.Tests
{
  /// <summary>
  /// One start of the program, in process and with the arguments of the README's start command,
  /// and what it wrote into its output folder.
  /// </summary>
  internal sealed class ProgramRun
  {
    internal static readonly string ExampleFilePath = Path.Combine(AppContext.BaseDirectory, "Data", "Example.dd");

    internal ProgramRun(string dataDictionaryFilePath, string subsystems = "Controller", string outputFolder = null)
    {
      this.DataDictionaryFilePath = dataDictionaryFilePath;
      this.OutputFolder = outputFolder ?? NewFolder();
      Program.Main(new[] { dataDictionaryFilePath, this.OutputFolder, subsystems });
      this.ExitCode = Environment.ExitCode;
      Environment.ExitCode = 0;
    }

    internal string DataDictionaryFilePath { get; }

    internal string OutputFolder { get; }

    internal int ExitCode { get; }

    internal XDocument Result => XDocument.Load(Path.Combine(this.OutputFolder, Path.GetFileNameWithoutExtension(this.DataDictionaryFilePath) + ".xml"));

    internal List<string> ListedFiles => this.Result.Descendants("RteFile").Select(f => (string)f.Element("FileName")).ToList();

    internal string Text(string fileName) => File.ReadAllText(Path.Combine(this.OutputFolder, fileName)).Replace("\r", string.Empty);

    internal List<XElement> Messages(int number) => this.Result.Descendants("Message").Where(m => (string)m.Attribute("number") == number.ToString()).ToList();

    internal static string NewFolder()
    {
      string folder = Path.Combine(Path.GetTempPath(), "RteCodeGeneratorTests", Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(folder);
      return folder;
    }

    /// <summary>
    /// Boots the servers as Program.Main does, hands a controller for the DD, the subsystem
    /// Controller and a new output folder to the test, and shuts the servers down again.
    /// </summary>
    internal static void WithController(string dataDictionaryFilePath, Action<Controller> use)
    {
      Options.Boot();
      DefaultValueServer.Boot();
      DDServer.Boot();
      MessageServer.Boot();
      try
      {
        Options.GetOptions().ArgumentDataDictionaryFilePath = dataDictionaryFilePath;
        Options.GetOptions().ArgumentSubsystems = new[] { "Controller" };
        Options.GetOptions().ArgumentTargetSourceDirectory = NewFolder();
        use(new Controller());
      }
      finally
      {
        DDServer.GetServer().Close();
        DDServer.Shutdown();
        MessageServer.Shutdown();
        DefaultValueServer.Shutdown();
        Options.Shutdown();
      }
    }

    /// <summary>
    /// The example DD of stubs/, changed by the test and saved as Example.dd in a new folder.
    /// </summary>
    internal static string ExampleWith(Action<XElement> change)
    {
      XDocument dataDictionary = XDocument.Load(ExampleFilePath);
      change(dataDictionary.Root);
      string filePath = Path.Combine(NewFolder(), "Example.dd");
      dataDictionary.Save(filePath);
      return filePath;
    }
  }

  internal static class DataDictionaryXml
  {
    /// <summary>
    /// The element of the DD object at a path below the root, such as "Pool/Autosar".
    /// </summary>
    internal static XElement Object(this XElement root, string path)
    {
      return path.Split('/').Aggregate(root, (element, name) => element.Elements().Single(child => (string)child.Attribute("name") == name));
    }

    internal static string Display => "Subsystems/Controller/Autosar/SoftwareComponents/Display";
  }
}
