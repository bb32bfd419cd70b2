using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace torneTec.TargetLink.RteCodeGenerator.Tests
{
  /// <summary>
  /// One test for each job of the program, started as a user starts it.
  /// </summary>
  public class JobTests
  {
    [Fact]
    public void WrongArgumentsPrintTheErrorAndTheSyntaxAndExitWith1()
    {
      string folder = ProgramRun.NewFolder();
      // This subfolder is never created, so the third case reaches the check on the output folder.
      string missingFolder = Path.Combine(folder, "missing");
      // Each case expects one specific error. The first gives two arguments instead of three, and
      // the fourth gives three arguments with an empty unit list.
      var cases = new (string Error, string[] Arguments)[]
      {
        ("Wrong count of parameters found.", new[] { ProgramRun.ExampleFilePath, folder }),
        ("File missing.dd does not exist.", new[] { "missing.dd", folder, "Controller" }),
        ("Output folder " + missingFolder + " does not exist.", new[] { ProgramRun.ExampleFilePath, missingFolder, "Controller" }),
        ("CodeGenerationUnits are empty.", new[] { ProgramRun.ExampleFilePath, folder, "" }),
      };
      foreach (var argumentCase in cases)
      {
        // Standard output is redirected so that ReadToEnd can read it. It is read before
        // WaitForExit because a full pipe buffer would otherwise block the child and the wait
        // would never return.
        var startInfo = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        // Running the built assembly through dotnet checks the exit code and console output that a
        // user sees, not an in-process call.
        startInfo.ArgumentList.Add(typeof(Program).Assembly.Location);
        // ArgumentList passes each argument as it is, so the empty last argument of the fourth
        // case still counts as a third argument rather than disappearing.
        argumentCase.Arguments.ToList().ForEach(startInfo.ArgumentList.Add);
        using (Process process = Process.Start(startInfo))
        {
          string output = process.StandardOutput.ReadToEnd();
          process.WaitForExit();
          Assert.Equal(1, process.ExitCode);
          Assert.Contains("Error: " + argumentCase.Error, output);
          Assert.Contains("Syntax:", output);
        }
      }
    }

    [Fact]
    public void OneSubsystemIsGeneratedIntoTheOutputFolder()
    {
      var run = new ProgramRun(ProgramRun.ExampleFilePath);

      Assert.Equal(0, run.ExitCode);
      string rteSource = run.Text("Rte.c");
      Assert.Contains(" * ECU: ExampleEcu\n", rteSource);
      // The whole function body is matched, so an extra call in Task_10ms, such as a server
      // runnable, fails the test.
      Assert.Contains("void Task_10ms(void)\n{\n    SpeedSensor_Sample();\n}", rteSource);
      // The runnables of one task must appear in this order.
      Assert.Contains("void Task_20ms(void)\n{\n    Display_Update();\n    Display_OnGear();\n}", rteSource);
      Assert.DoesNotContain("SpeedSensor_GetSpeed();", rteSource); // a server runnable gets no task
      string sensor = run.Text("Rte_SpeedSensor.h");
      Assert.Contains("extern void SpeedSensor_GetSpeed(void);", sensor);
      Assert.Contains("RteProvideSenderReceiverPort SpeedOut: element Speed, signal Rte_SpeedSensor_SpeedOut_Speed", sensor);
      Assert.Contains("RteProvideModePort GearModeOut: element GearModes, signal Rte_GearMode", sensor);
      Assert.Contains("RteIrvOutport WriteLastSpeed: element Rte_Irv_LastSpeed, signal Rte_Irv_LastSpeed", sensor);
      Assert.Contains("RteIrvInport ReadLastSpeed: element Rte_Irv_LastSpeed, signal Rte_Irv_LastSpeed", sensor);
      Assert.Contains("RteProvideClientServerPort SpeedService: element GetSpeed, not connected", sensor);
      string display = run.Text("Rte_Display.h");
      Assert.Contains("RteRequireSenderReceiverPort SpeedIn: element Speed, signal Rte_Display_SpeedIn_Speed", display);
      Assert.Contains("RteRequireModePort GearModeIn: element GearModes, signal Rte_GearMode", display);
      Assert.Contains("RteRequireCalprmPort Params: element Gain, signal -", display);
      Assert.Contains("RteRequireClientServerPort SpeedClient: element GetSpeed, signal -, served by Rte_Call_SpeedClient_GetSpeed", display);
      // Array types are written with their element type and width, here 4.
      Assert.Contains("typedef Speed_T SpeedArray_T[4];", run.Text("Rte_Type.h"));
      // The exact listed order is asserted: Rte.c, Rte_Type.h, one header per component in
      // component order, and then the two frame variable files.
      Assert.Equal(new[] { "Rte.c", "Rte_Type.h", "Rte_SpeedSensor.h", "Rte_Display.h", "RteFrameVariables.h", "RteFrameVariables.c" }, run.ListedFiles);
    }

    [Fact]
    public void SeveralSubsystemsAreTranslatedIntoOneEcu()
    {
      // Logger_Log's caller is Task_10ms of the Controller subsystem, so its runnable lands in the
      // existing Task_10ms after the Controller's own call.
      string dataDictionary = ProgramRun.ExampleWith(root => root.Object("Subsystems").Add(XElement.Parse(
        @"<Subsystem name='Logger'>
            <DDObject name='Functions'>
              <Function name='Logger_Log'>
                <FunctionInstance name='Instance'><DDObject name='Callers' Task_10ms='/Subsystems/Controller/Functions/Task_10ms/Instance'/></FunctionInstance>
              </Function>
            </DDObject>
            <Autosar name='Autosar'><DDObject name='SoftwareComponents'><SoftwareComponent name='Logger'>
              <DDObject name='Runnables'><Runnable name='Log' FunctionInstanceRef='/Subsystems/Logger/Functions/Logger_Log/Instance'/></DDObject>
            </SoftwareComponent></DDObject></Autosar>
          </Subsystem>")));

      // Several code generation units are given in one semicolon-separated argument.
      var run = new ProgramRun(dataDictionary, "Controller;Logger");

      Assert.Equal(0, run.ExitCode);
      Assert.Contains("void Task_10ms(void)\n{\n    SpeedSensor_Sample();\n    Logger_Log();\n}", run.Text("Rte.c"));
      Assert.Equal(new[] { "Rte.c", "Rte_Type.h", "Rte_SpeedSensor.h", "Rte_Display.h", "Rte_Logger.h", "RteFrameVariables.h", "RteFrameVariables.c" }, run.ListedFiles);
    }

    [Fact]
    public void OptionsComeFromTheDataDictionary()
    {
      // The old trace file is deleted first so that the first line read below comes from this run.
      string traceFile = Path.Combine(Path.GetTempPath(), "torneTec", "TargetLink", "RteCodeGeneration.trc");
      if (File.Exists(traceFile))
      {
        File.Delete(traceFile);
      }
      string dataDictionary = ProgramRun.ExampleWith(root =>
      {
        root.Object("Pool/Autosar").SetAttributeValue("ConfigAutosarVersion", "4.2.2");
        XElement options = root.Object("Pool/Autosar/Config/RteCodeGeneration");
        options.SetAttributeValue("RteEcuName", "MyEcu");
        options.SetAttributeValue("RteCodeGenerationMode", "compatibility_mode");
        options.SetAttributeValue("RteCalibrationSupport", "offline");
        options.SetAttributeValue("RteMeasurementSupport", "true");
        options.SetAttributeValue("RteGenerateStdTypes", "false");
        options.SetAttributeValue("RteVfbTrace", "-1");
        options.SetAttributeValue("RteSimulationLogging", "verbose");
        options.SetAttributeValue("Trace", "true");
      });

      var run = new ProgramRun(dataDictionary);
      string rteSource = run.Text("Rte.c");

      Assert.Contains(" * ECU: MyEcu\n", rteSource);
      Assert.Contains(" * RteGenerationMode=COMPATIBILITY_MODE\n", rteSource); // enum names in any case
      Assert.Contains(" * RteAutosarVersion=4.2.2\n", rteSource);
      Assert.Contains(" * Calibration support: OFFLINE\n", rteSource);
      Assert.Contains(" * Measurement support: True\n", rteSource);
      Assert.Contains(" * RteGenerateStdTypes=False\n", rteSource);
      Assert.Contains(" * RteVfbTrace=0\n", rteSource); // "-1" is no uint: the default stays
      Assert.Contains(" * RteSimulationLogging=NONE\n", rteSource); // no such name: the default stays
      Assert.StartsWith("Starting ", File.ReadLines(traceFile).First().Split(" - ").Last());
      // The generator traces "Generated " followed by each written path, and that line must reach
      // the trace file.
      Assert.Contains(File.ReadLines(traceFile), line => line.EndsWith(" - Generated " + Path.Combine(run.OutputFolder, "Rte.c")));
    }

    [Fact]
    public void DefaultValuesComeFromTheDataDictionary()
    {
      string dataDictionary = ProgramRun.ExampleWith(root => root.Object("Pool/Autosar/Config").Add(
        new XElement("DDObject", new XAttribute("name", "RteCodeGenerationDefaultValues"), new XAttribute("StandardDdPathForStructuredTypedefs", "/Pool/Typedefs/MY_STRUCT"), new XAttribute("DumpTraceFile", "true"))));
      // This runs in-process, so DefaultValueServer.GetServer() can be read after Prepare.
      ProgramRun.WithController(dataDictionary, controller =>
      {
        Assert.True(controller.Prepare());

        Assert.Equal("/Pool/Typedefs/MY_STRUCT", DefaultValueServer.GetServer().StandardDdPathForStructuredTypedefs);
        Assert.True(DefaultValueServer.GetServer().DumpTraceFile);
        // This value is not set in the data dictionary above, so it must keep its default.
        Assert.Equal("/Pool/VariableClasses/AUTOSAR/EXPLICIT_IRV", DefaultValueServer.GetServer().ExplicitIrvVariableClass);
      });
    }

    [Fact]
    public void SynchronousServerCallsShareOneProvidedPortAndWriteTheFrameVariables()
    {
      string dataDictionary = ProgramRun.ExampleWith(root =>
      {
        root.Object("Pool/Variables/Rte").Add(XElement.Parse("<Variable name='Rte_Call_Matrix' Type='/Subsystems/Controller/rte_type/Typedefs/UInt8' Width='2 3'/>"));
        root.Object("Subsystems/Controller/Functions").Add(XElement.Parse("<Function name='Rte_Call_Again'><FunctionInstance name='Instance'/></Function>"));
        root.Object(DataDictionaryXml.Display + "/Runnables/OnGear").Add(XElement.Parse(
          @"<DDObject name='SynchronousServerCallPoints'>
              <SynchronousServerCallPoint name='CallAgain' ClientPortRef='/Subsystems/Controller/Autosar/SoftwareComponents/Display/SpeedClient'
                OperationRef='/Pool/Autosar/Interfaces/SpeedService/Operations/GetSpeed' RteCallFunctionInstanceRef='/Subsystems/Controller/Functions/Rte_Call_Again/Instance'
                RteCallMacroFunctionInstanceRef='/Subsystems/Controller/Functions/Rte_Call_Macros/Instance' RteFrameVariableRef='/Pool/Variables/Rte/Rte_Call_Matrix;/Pool/Variables/Rte/Rte_SpeedHistory'/>
            </DDObject>"));
      });

      // The first run resolves the served-by name without PreferredArFrameFunctionNames.
      var byName = new ProgramRun(dataDictionary);
      XElement options = XDocument.Load(dataDictionary).Root;
      // Only this option differs between the two runs, so a change in the served-by name comes
      // from it.
      options.Object("Pool/Autosar/Config/RteCodeGeneration").SetAttributeValue("PreferredArFrameFunctionNames", "Rte_Call_Other,Rte_Call_SpeedClient_GetSpeed");
      // Saving overwrites the same file that byName read.
      options.Document.Save(dataDictionary);
      var preferred = new ProgramRun(dataDictionary);

      Assert.Contains("RteRequireClientServerPort SpeedClient: element GetSpeed, signal -, served by Rte_Call_Again", byName.Text("Rte_Display.h"));
      Assert.Contains("served by Rte_Call_SpeedClient_GetSpeed", preferred.Text("Rte_Display.h"));
      string header = byName.Text("RteFrameVariables.h");
      Assert.Contains("extern Speed_T Rte_Call_GetSpeed_speed;\n", header);
      // A Width of "2 3" gives two dimensions, [2][3], in both the declaration and the definition.
      Assert.Contains("extern UInt8 Rte_Call_Matrix[2][3];\n", header);
      Assert.Contains("extern SpeedArray_T Rte_SpeedHistory;\n", header); // the typedef's own width is no dimension
      Assert.Contains("UInt8 Rte_Call_Matrix[2][3];\n", byName.Text("RteFrameVariables.c"));
      Assert.Contains("#include \"RteFrameVariables.h\"", byName.Text("Rte.c"));
      // Both frame variable files must be flagged as additional files. Rte.c, by contrast, is not,
      // as the last test shows.
      Assert.Equal(new[] { "true", "true" }, byName.Result.Descendants("RteFile").Where(f => ((string)f.Element("FileName")).StartsWith("RteFrameVariables.")).Select(f => (string)f.Attribute("additionalFile")));
    }

    [Fact]
    public void SubsystemModulesGiveIncludesTypesAndUnusedModePorts()
    {
      string dataDictionary = ProgramRun.ExampleWith(root =>
      {
        root.Object("Subsystems/Controller/rte/Dependencies").Add(XElement.Parse("<FileInfo name='FrameHeader' FileName='rte.h' FileType='Custom'/>"));
        root.Object(DataDictionaryXml.Display).Add(XElement.Parse("<ModeReceiverPort name='GearModeSpare' ModeSwitchInterfaceRef='/Pool/Autosar/Interfaces/GearModeIf'/>"));
      });

      var run = new ProgramRun(dataDictionary);

      string rteSource = run.Text("Rte.c");
      Assert.Contains("#include \"Rte_UserTypes.h\"\n#include \"Rte_Type.h\"\n", rteSource); // prelude, and a module the frame module includes
      Assert.DoesNotContain("rte.h", rteSource);
      string types = run.Text("Rte_Type.h");
      Assert.Contains("typedef int UInt16;", types);
      Assert.Contains(" Gear_T;", types);
      Assert.Equal("UInt16", (string)run.Messages(7469).Single().Attribute("objectName"));
      string display = run.Text("Rte_Display.h");
      Assert.Contains("RteRequireModePort GearModeSpare: element GearModes, not connected", display);
      // Adding the spare mode port must not repeat or drop the line of the connected GearModeIn
      // port.
      Assert.Single(display.Split('\n'), line => line.Contains("GearModeIn"));
    }

    [Fact]
    public void TheResultFileHoldsTheGeneratorsMessagesAndIsRewrittenByEachRun()
    {
      // With this option "false", the unconnected SpeedService port becomes an error. The
      // generator then writes no file and fails.
      string asErrors = ProgramRun.ExampleWith(root => root.Object("Pool/Autosar/Config/RteCodeGeneration").SetAttributeValue("RteTreatUnconnectedPortsAsWarning", "false"));
      var errorRun = new ProgramRun(asErrors);
      string link = "<a href = \"matlab:dsddman('Select', '/Subsystems/Controller/Autosar/SoftwareComponents/SpeedSensor')\">SpeedSensor</a>";

      XElement error = errorRun.Messages(7468).Single();
      Assert.Equal("error", (string)error.Attribute("type"));
      Assert.Equal("Internal RTE error [1340]: The port SpeedService of the software component " + link + "  is not connected.", (string)error.Element("MessageText"));
      Assert.Empty(errorRun.ListedFiles);
      // No text is written before the error check, so Rte.c must not exist at all.
      Assert.False(File.Exists(Path.Combine(errorRun.OutputFolder, "Rte.c")));

      // The same output folder is reused, so the result file left by the error run is overwritten.
      var warningRun = new ProgramRun(ProgramRun.ExampleFilePath, "Controller", errorRun.OutputFolder);

      // Message 7468 must not be carried over from the earlier run's result file.
      Assert.Empty(warningRun.Messages(7468));
      XElement warning = warningRun.Messages(7467).Single();
      Assert.Equal("warning", (string)warning.Attribute("type"));
      Assert.Contains(link, (string)warning.Element("MessageText"));
      XElement rteSource = warningRun.Result.Descendants("RteFile").First();
      // Rte.c is listed first as a source file that is not an additional file, with the output
      // folder as its path.
      Assert.Equal(new[] { "SourceFile", "false", "Rte.c", warningRun.OutputFolder }, new[] { (string)rteSource.Attribute("kind"), (string)rteSource.Attribute("additionalFile"), (string)rteSource.Element("FileName"), (string)rteSource.Element("FilePath") });
    }
  }
}
