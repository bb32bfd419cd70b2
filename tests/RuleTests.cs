using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.RteView.RteViewEntities;
using torneTec.TargetLink.DDAPI;
using torneTec.TargetLink.RteCodeGenerator.Messages;
using torneTec.TargetLink.RteCodeGenerator.Transformation;
using Xunit;

namespace torneTec.TargetLink.RteCodeGenerator.Tests
{
  /// <summary>
  /// The error paths of a run and the rules that the jobs rest on.
  /// </summary>
  public class RuleTests
  {
    [Fact]
    public void ADataDictionaryThatCannotBeLoadedGivesMessage7455AndNoFiles()
    {
      string dataDictionary = Path.Combine(ProgramRun.NewFolder(), "Broken.dd");
      // An unclosed root element, so the file is not well-formed XML.
      File.WriteAllText(dataDictionary, "<DDRoot>");

      var run = new ProgramRun(dataDictionary);

      Assert.Contains(dataDictionary, (string)run.Messages(7455).Single().Element("MessageText"));
      // The result file is still written and is the only file in the output folder.
      Assert.Equal(new[] { "Broken.xml" }, Directory.GetFiles(run.OutputFolder).Select(Path.GetFileName));
    }

    [Fact]
    public void ASubsystemThatTheDataDictionaryLacksEndsTheRunWithoutGeneration()
    {
      // Subsystems are one comma-separated argument. One missing subsystem stops generation
      // without an error exit code.
      var run = new ProgramRun(ProgramRun.ExampleFilePath, "Controller,Missing");

      Assert.Equal(0, run.ExitCode);
      Assert.Empty(run.ListedFiles);
      Assert.False(File.Exists(Path.Combine(run.OutputFolder, "Rte.c")));
    }

    [Fact]
    public void AnExceptionDuringTheRunGivesMessage7400AndExitCode1()
    {
      string perInstanceMemoryWithoutType = ProgramRun.ExampleWith(root =>
      {
        // The frame variable has no Type attribute, which leads to RTE0042.
        root.Object("Pool/Variables/Rte").Add(XElement.Parse("<Variable name='Rte_Untyped'/>"));
        root.Object(DataDictionaryXml.Display + "/Runnables/OnGear").Add(XElement.Parse(
          "<DDObject name='PerInstanceMemoryVariableAccesses'><PerInstanceMemoryVariableAccess name='Untyped' RteFrameVariableRef='/Pool/Variables/Rte/Rte_Untyped'/></DDObject>"));
      });
      // A runnable name with spaces reaches the generator and fails there with RTE0041, before any
      // file is listed.
      string symbolThatIsNoIdentifier = ProgramRun.ExampleWith(root => root.Object(DataDictionaryXml.Display + "/Runnables").Add(XElement.Parse("<Runnable name='Not an identifier'/>")));

      var exception = new ProgramRun(perInstanceMemoryWithoutType);
      var generatorException = new ProgramRun(symbolThatIsNoIdentifier);

      Assert.Equal(1, exception.ExitCode);
      Assert.StartsWith("Internal error 'RTE0042' occurred.", (string)exception.Messages(7400).Single().Element("MessageText"));
      Assert.Equal(1, generatorException.ExitCode);
      Assert.StartsWith("Internal error 'RTE0041' occurred.", (string)generatorException.Messages(7400).Single().Element("MessageText"));
      Assert.Empty(generatorException.ListedFiles);
    }

    /// <summary>
    /// Without a possible error the run gives 7476, and with error code 64 it gives 7477. In both
    /// cases the exit code stays 0.
    /// </summary>
    [Theory]
    [InlineData(null, 7476)]
    [InlineData("64", 7477)]
    public void APossibleErrorOfTheCalledOperationThatIsMissingOrOutOfRangeIsReported(string errorCode, int message)
    {
      string dataDictionary = ProgramRun.ExampleWith(root =>
      {
        if (errorCode == null)
        {
          root.Object("Pool/Autosar/Interfaces/SpeedService/Operations/GetSpeed").Attribute("PossibleErrorRef").Remove();
        }
        else
        {
          root.Object("Pool/Autosar/Interfaces/SpeedService/PossibleErrors/E_SENSOR").SetAttributeValue("ErrorCode", errorCode);
        }
      });

      var run = new ProgramRun(dataDictionary);

      Assert.Single(run.Messages(message));
      Assert.Equal(0, run.ExitCode);
    }

    [Fact]
    public void APortOrParameterThatSeveralAccessesDemandIsCreatedOnce()
    {
      // A second read of port SpeedIn and a second access to Params, each through the same frame
      // variable as the existing access.
      string dataDictionary = ProgramRun.ExampleWith(root => root.Object(DataDictionaryXml.Display + "/Runnables/OnGear").Add(XElement.Parse(
        @"<DDObject name='DataReadAccesses'>
            <DataReadAccess name='ReadSpeedAgain' ReceiverPortRef='/Subsystems/Controller/Autosar/SoftwareComponents/Display/SpeedIn'
              DataElementRef='/Pool/Autosar/Interfaces/SpeedIf/DataElements/Speed' RteFrameVariableRef='/Pool/Variables/Rte/Rte_Display_SpeedIn_Speed'/>
          </DDObject>"),
        XElement.Parse(
        @"<DDObject name='CalPrmAccessPoints'>
            <CalPrmAccessPoint name='ReadGainAgain' RequireCalPrmPortRef='/Subsystems/Controller/Autosar/SoftwareComponents/Display/Params'
              CalPrmElementRef='/Pool/Autosar/Interfaces/DisplayParams/CalPrmElements/Gain' RteFrameVariableRef='/Pool/Variables/Rte/Rte_Display_Gain'/>
          </DDObject>")));

      string display = new ProgramRun(dataDictionary).Text("Rte_Display.h");

      // The header must declare each port once, however many accesses demand it.
      Assert.Single(display.Split('\n'), line => line.Contains(" SpeedIn:"));
      Assert.Single(display.Split('\n'), line => line.Contains(" Params:"));
    }

    [Fact]
    public void EachFrameVariableOfACalibrationElementGivesItsOwnParameter()
    {
      string dataDictionary = ProgramRun.ExampleWith(root =>
      {
        // Dashboard reads the same Gain element through its own frame variable, so it must get its
        // own parameter.
        root.Object("Pool/Variables/Rte").Add(XElement.Parse("<Variable name='Rte_Dashboard_Gain' Type='/Subsystems/Controller/rte_type/Typedefs/Float32' Value='2.5'/>"));
        root.Object("Subsystems/Controller/Autosar/SoftwareComponents").Add(XElement.Parse(
          @"<SoftwareComponent name='Dashboard'>
              <RequireCalPrmPort name='Params' CalPrmInterfaceRef='/Pool/Autosar/Interfaces/DisplayParams'/>
              <DDObject name='Runnables'><Runnable name='Show' Kind='TASK'><DDObject name='CalPrmAccessPoints'>
                <CalPrmAccessPoint name='ReadGain' RequireCalPrmPortRef='/Subsystems/Controller/Autosar/SoftwareComponents/Dashboard/Params'
                  CalPrmElementRef='/Pool/Autosar/Interfaces/DisplayParams/CalPrmElements/Gain' RteFrameVariableRef='/Pool/Variables/Rte/Rte_Dashboard_Gain'/>
              </DDObject></Runnable></DDObject>
            </SoftwareComponent>"));
      });
      ProgramRun.WithController(dataDictionary, controller =>
      {
        Assert.True(controller.Prepare() && controller.TranslateDDIntoRteView());

        // Each component keeps its own ROM symbol, listed in component order with Display first.
        Assert.Equal(new[] { "Display:Rte_Display_Gain", "Dashboard:Rte_Dashboard_Gain" },
          ViewOf(controller).Ecu.SoftwareComponents.SelectMany(swc => swc.Ports.OfType<RteRequireCalprmPort>().Select(port => swc.Name + ":" + port.Element.RomSymbol)));
      });
    }

    [Fact]
    public void AnAsynchronousCallOfASynchronouslyCalledOperationKeepsItsServerAndAWaitPointWithoutEventIsSkipped()
    {
      string dataDictionary = ProgramRun.ExampleWith(root =>
      {
        root.Object(DataDictionaryXml.Display + "/Runnables/Update").Add(XElement.Parse(
          @"<DDObject name='AsynchronousServerCallPoints'>
              <AsynchronousServerCallPoint name='CallLater' ClientPortRef='/Subsystems/Controller/Autosar/SoftwareComponents/Display/SpeedClient'
                OperationRef='/Pool/Autosar/Interfaces/SpeedService/Operations/GetSpeed'/>
            </DDObject>"));
        // The wait point has no event, so the translation skips it instead of failing.
        root.Object(DataDictionaryXml.Display + "/Runnables/OnGear").Add(XElement.Parse("<DDObject name='WaitPoints'><WaitPoint name='Wait'/></DDObject>"));
        root.Object(DataDictionaryXml.Display + "/RteEvents").Add(XElement.Parse(
          "<RteEvent name='OnSpeed' Kind='DataReceivedEvent' RunnableRef='/Subsystems/Controller/Autosar/SoftwareComponents/Display/Runnables/OnGear'/>"));
      });
      ProgramRun.WithController(dataDictionary, controller =>
      {
        Assert.True(controller.Prepare() && controller.TranslateDDIntoRteView());

        RteSwc display = ViewOf(controller).Ecu.SoftwareComponents.Single(swc => swc.Name == "Display");
        // Distinct is needed because several runnables can list the same port. The connector must
        // keep just the server as its single input.
        RteConnector connector = display.Runnables.SelectMany(runnable => runnable.Ports).OfType<RteRequireClientServerPort>().Distinct().Single().Connector;
        Assert.Single(connector.Inputs);
      });
    }

    private static RteViewRoot ViewOf(Controller controller)
    {
      // RteViewRoot is non-public and read by reflection. Renaming it breaks this only at run
      // time.
      return (RteViewRoot)typeof(Controller).GetProperty("RteViewRoot", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
    }

    [Fact]
    public void GeneratorWarningsWithTheCodes1304And1388And1430And1431StayOutOfTheResultFile()
    {
      string folder = ProgramRun.NewFolder();
      Options.Boot();
      try
      {
        // The result file name is derived from this path: "Warnings.dd" gives Warnings.xml in
        // folder. The DD itself is never opened.
        Options.GetOptions().ArgumentDataDictionaryFilePath = "Warnings.dd";
        Options.GetOptions().ArgumentTargetSourceDirectory = folder;
        // 1340 is the control: it is the one code that must reach the file.
        foreach (string code in new[] { "1304", "1388", "1430", "1431", "1340" })
        {
          new InnerGeneralRteCodeGenerationWarning(code, "text").Submit();
        }
        // Flush writes the result file, which is read after the servers are shut down.
        MessageServer.Service.Flush();
      }
      finally
      {
        MessageServer.Shutdown();
        Options.Shutdown();
      }

      Assert.Equal(new[] { "Internal RTE warning [1340]: text" }, XDocument.Load(Path.Combine(folder, "Warnings.xml")).Descendants("MessageText").Select(m => (string)m));
    }

    [Fact]
    public void PackagePathsSkipModulesAndStartAtTheGroupsPackage()
    {
      string dataDictionary = Path.Combine(ProgramRun.NewFolder(), "Groups.dd");
      // The test covers three cases. A package whose GroupInfo names a package, with a module in
      // between. A package without GroupInfo. A plain object that is no AUTOSAR package.
      File.WriteAllText(dataDictionary,
        @"<DDRoot><DDObject name='Pool'>
            <DDObject name='Named' ObjectKind='OBJ_KIND_AUTOSAR_PACKAGE'><DDObject name='GroupInfo' Package='/Vendor/Types'/><Module name='M'><DDObject name='A'/></Module></DDObject>
            <DDObject name='Unnamed' ObjectKind='OBJ_KIND_AUTOSAR_PACKAGE'><DDObject name='B'/></DDObject>
            <DDObject name='Plain'><DDObject name='C'/></DDObject>
          </DDObject></DDRoot>");
      DefaultValueServer.Boot();
      DataDictionary opened = new DataDictionary(0);
      // Open returns 0 on success.
      Assert.Equal(0, opened.Open(dataDictionary, UpgradeEnum.UpdateWithoutQuestion));
      try
      {
        Assert.Equal("/Vendor/Types/A", PackagePath("/Pool/Named/M/A"));
        Assert.Equal("/DefaultPackage/B", PackagePath("/Pool/Unnamed/B"));
        Assert.Equal("/Pool/Plain/C", PackagePath("/Pool/Plain/C"));
      }
      finally
      {
        // The DD is closed without saving, so the file stays as written.
        opened.Close(string.Empty, CloseSaveEnum.NoSavingNecessaryInClose);
        DefaultValueServer.Shutdown();
      }
    }

    private static string PackagePath(string path)
    {
      DDObject dsddObject = new DDObject();
      Assert.Equal(0, dsddObject.ConnectToDDObject(path));
      return RteObjectDictionary.GetPackagePath(dsddObject);
    }
  }
}
