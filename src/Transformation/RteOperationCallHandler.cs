/*
 * Collects synchronous server call points and groups them into provided client/server ports, keyed
 * by their RTE call macro function name. It also gathers the RTE frame variables that come with
 * the call points into a dictionary keyed by name. DemandProvideClientServerPort fills both
 * dictionaries and must run for every call point first. After that,
 * TranslateProvidedClientServerPorts picks one representative call point per port and hands it to
 * the RteViewBuilder, and WriteRteFrameVariablesFiles writes the gathered variables as a C header
 * and source file. Model problems are reported through submitted message objects, and processing
 * goes on after them.
 */
namespace torneTec.TargetLink.RteCodeGenerator.Transformation
{
   using System;
   using System.Collections.Generic;
   using System.IO;

   using torneTec.SystemDesk.Components.RteView.RteViewEntities;
   using torneTec.TargetLink.DDAPI;
   using torneTec.TargetLink.RteCodeGenerator.Messages;

   internal class RteOperationCallHandler
   {
      #region private member variables

      /// <summary>
      /// Maps base type enum values to platform type names. bool becomes boolean, single and double
      /// become float32 and float64, and the integer types keep their names.
      /// </summary>
      private readonly Dictionary<BaseTypeEnum, string> dictionaryBaseTypeEnum2PlatformTypeName = new Dictionary<BaseTypeEnum, string>
      {
         {BaseTypeEnum.@bool, "boolean"},
         {BaseTypeEnum.uint8, "uint8"},
         {BaseTypeEnum.uint16, "uint16"},
         {BaseTypeEnum.uint32, "uint32"},
         {BaseTypeEnum.sint8, "sint8"},
         {BaseTypeEnum.sint16, "sint16"},
         {BaseTypeEnum.sint32, "sint32"},
         {BaseTypeEnum.single, "float32"},
         {BaseTypeEnum.@double, "float64"}
      };

      /// <summary>
      /// Frame variables keyed by name. The first variable seen under a name is kept and later ones
      /// with that name are ignored. DemandProvideClientServerPort fills it and
      /// WriteRteFrameVariablesFiles reads it.
      /// </summary>
      private readonly Dictionary<string, Variable> rteFrameVariableDictionary = new Dictionary<string, Variable>();
      /// <summary>
      /// One entry per RTE call macro function name. Each entry holds the port created for that
      /// name and every call point that mapped to it.
      /// </summary>
      private Dictionary<string, RteProvideClientServerPort4SynchronousServerCallPoints> rteProvideClientServerPort4SynchronousServerCallPointsDictionary = new Dictionary<string, RteProvideClientServerPort4SynchronousServerCallPoints>();
      #endregion

      #region c'tors and d'tors

      /// <summary>
      /// The builder is only stored here and is used later by TranslateProvidedClientServerPorts.
      /// </summary>
      internal RteOperationCallHandler(RteViewBuilder rteViewBuilder)
      {
         this.RteViewBuilder = rteViewBuilder;
      }
      #endregion

      #region internal class RteProvideClientServerPort4SynchronousServerCallPoints

      /// <summary>
      /// Pairs one provided port with the list of call points that share it, so
      /// TranslateProvidedClientServerPorts can later choose among them.
      /// </summary>
      internal class RteProvideClientServerPort4SynchronousServerCallPoints
      {
         #region private member variables

         private readonly RteProvideClientServerPort rteProvideClientServerPort;

         /// <summary>
         /// Grows as DemandProvideClientServerPort meets further call points with the same key. The
         /// property below returns this list itself, so callers add to it directly.
         /// </summary>
         private readonly List<SynchronousServerCallPoint> dsddSynchronousServerCallPointList = new List<SynchronousServerCallPoint>();
         #endregion

         #region c'tors and d'tors

         public RteProvideClientServerPort4SynchronousServerCallPoints(RteProvideClientServerPort rteProvideClientServerPort)
         {
            this.rteProvideClientServerPort = rteProvideClientServerPort;
         }
         #endregion

         #region public properties

         public RteProvideClientServerPort RteProvideClientServerPort
         {
            get { return rteProvideClientServerPort; }
         }


         public List<SynchronousServerCallPoint> SynchronousServerCallPointList
         {
            get { return dsddSynchronousServerCallPointList; }
         }
         #endregion
      }

      #endregion
      #region properties

      /// <summary>
      /// Receives the chosen call point and port for each entry in
      /// TranslateProvidedClientServerPorts.
      /// </summary>
      private RteViewBuilder RteViewBuilder { get; set; }
      #endregion

      #region internal methods
      /// <summary>
      /// Registers a call point and returns the port it belongs to. It returns null when the call
      /// point has no client port or that port has no client/server interface. Call points with the
      /// same RTE call macro function name share one port: the first call creates it and later
      /// calls return the same object.
      /// </summary>
      internal RteProvideClientServerPort DemandProvideClientServerPort(SynchronousServerCallPoint dsddSynchronousServerCallPoint)
      {
         // handle rte frame variable definitions defined together with the synchronous server call point
         var rteFrameVariables = dsddSynchronousServerCallPoint.GetRteFrameVariables();
         // Frame variables are recorded before the null checks below, so they are kept even when
         // this method returns null.
         if (rteFrameVariables != null)
         {
            foreach (Variable frameVariable in rteFrameVariables)
            {
               // Duplicate names are skipped, so the first definition wins.
               if (!rteFrameVariableDictionary.ContainsKey(frameVariable.Name))
               {
                  rteFrameVariableDictionary.Add(frameVariable.Name, frameVariable);
               }
            }
         }
         // retrieve client/server-interface definitions 
         var clientPort = dsddSynchronousServerCallPoint.GetClientPort();
         if (clientPort == null)
         {
            return null;
         }

         var clientServerInterface = clientPort.GetClientServerInterface();
         if (clientServerInterface == null)
         {
            return null;
         }

         // retrieve the function instance return value type ...
         var dsddRteFunctionReturnValueTypedef = dsddSynchronousServerCallPoint.GetFunctionInstanceReturnValueTypedef();
         // The error code check only runs when both a return value typedef and an operation exist.
         // The messages it submits do not stop the method, and a port is still returned.
         if (dsddRteFunctionReturnValueTypedef != null)
         {
            // check for a defined possible error ...
            var dsddOperation = dsddSynchronousServerCallPoint.GetOperation();
            if (dsddOperation != null)
            {
               var dsddApplicationError = dsddOperation.GetPossibleError();
               if (dsddApplicationError == null)
               {
                  new OperationArgumentApplicationErrorMissingErrorMessage(dsddOperation, dsddOperation.NormalizedPath).Submit();
               }
               else
               {
                  int? possibleErrorCode = dsddApplicationError.GetErrorCode();
                  if (!possibleErrorCode.HasValue)
                  {
                     new OperationArgumentApplicationErrorInvalidErrorMessage(dsddApplicationError, dsddApplicationError.NormalizedPath, "null").Submit();
                  }
                  else
                  {
                     // Valid codes are 0 to 63 inclusive. A code of 64 is reported with the text
                     // "64", and a missing code is reported with "null".
                     if (((possibleErrorCode < 0)) || ((possibleErrorCode > 63)))
                     {
                        new OperationArgumentApplicationErrorInvalidErrorMessage(dsddApplicationError, dsddApplicationError.NormalizedPath, possibleErrorCode.Value.ToString()).Submit();
                     }
                  }
               }
            }
         }

         // get unique key for this function prototype ...
         string key = dsddSynchronousServerCallPoint.GetRteCallMacroFunctionName();

         RteProvideClientServerPort4SynchronousServerCallPoints rteProvideClientServerPort4SynchronousServerCallPoints;
         // A known key means the port already exists. The call point joins that port's list and
         // the same port object is returned, so all call points with one key end up on one port.
         if (rteProvideClientServerPort4SynchronousServerCallPointsDictionary.TryGetValue(key, out rteProvideClientServerPort4SynchronousServerCallPoints))
         {
            rteProvideClientServerPort4SynchronousServerCallPoints.SynchronousServerCallPointList.Add(dsddSynchronousServerCallPoint);
            return rteProvideClientServerPort4SynchronousServerCallPoints.RteProvideClientServerPort;
         }

         // apparently there is no entry with the same RTE and AUTOSAR API definition - so create a new entry
         var rteProvideClientServerPort = new RteProvideClientServerPort("DummyServerPort", clientServerInterface.Name);

         // The port built above carries the fixed port name "DummyServerPort" and the
         // client/server interface's name. Its entry starts with this call point as the only
         // member.
         rteProvideClientServerPort4SynchronousServerCallPoints = new RteProvideClientServerPort4SynchronousServerCallPoints(rteProvideClientServerPort);
         rteProvideClientServerPort4SynchronousServerCallPoints.SynchronousServerCallPointList.Add(dsddSynchronousServerCallPoint);
         rteProvideClientServerPort4SynchronousServerCallPointsDictionary.Add(key, rteProvideClientServerPort4SynchronousServerCallPoints);

         return rteProvideClientServerPort4SynchronousServerCallPoints.RteProvideClientServerPort;
      }

      /// <summary>
      /// For each collected port, chooses one call point and translates the port from it through
      /// the RteViewBuilder. preferredFunctionNames is a list separated by commas or semicolons and
      /// must not be null, because Replace is called on it.
      /// </summary>
      internal void TranslateProvidedClientServerPorts(string preferredFunctionNames)
      {
         // simplify the comparison by framing the function names with ';' characters ...
         preferredFunctionNames = ";" + preferredFunctionNames.Replace(',', ';') + ";";

         // determine the "best" synchronous server call point for each port ...
         foreach (var rteProvideClientServerPort4SynchronousServerCallPoints in rteProvideClientServerPort4SynchronousServerCallPointsDictionary.Values)
         {
            // Entries created by DemandProvideClientServerPort always start with one call point;
            // empty lists are skipped.
            if (rteProvideClientServerPort4SynchronousServerCallPoints.SynchronousServerCallPointList.Count < 1)
            {
               continue;
            }

            SynchronousServerCallPoint winnerSynchronousServerCallPoint = null;
            // Holds the name of the call point chosen so far. An empty value means no candidate
            // yet.
            string comparedRteCallFunctionName = string.Empty;

            foreach (var synchronousServerCallPoint in rteProvideClientServerPort4SynchronousServerCallPoints.SynchronousServerCallPointList)
            {
               var rteCallFunctionName = synchronousServerCallPoint.GetRteCallFunctionName();
               // An empty RTE call function name is reported and ends the scan of this port's
               // list. Whatever was chosen before it is still passed on below.
               if (String.IsNullOrEmpty(rteCallFunctionName))
               {
                  new RteCallMacroSubfunctionMssingErrorMessage(synchronousServerCallPoint, synchronousServerCallPoint.NormalizedPath).Submit();
                  break;
               }

               // Matching on the framed form ";name;" avoids substring hits. For example, "a,b"
               // becomes ";a;b;", so "a" matches but "ab" does not. A preferred name wins at once
               // and ends the scan, replacing any earlier choice.
               if (preferredFunctionNames.Contains(";" + rteCallFunctionName + ";"))
               {
                  comparedRteCallFunctionName = rteCallFunctionName;
                  winnerSynchronousServerCallPoint = synchronousServerCallPoint;
                  break;
               }

               // The first call point becomes the initial candidate, and the comparison below then
               // only replaces it with a smaller name.
               if (String.IsNullOrEmpty(comparedRteCallFunctionName))
               {
                  comparedRteCallFunctionName = rteCallFunctionName;
                  winnerSynchronousServerCallPoint = synchronousServerCallPoint;
               }
               else if (comparedRteCallFunctionName.CompareTo(rteCallFunctionName) > 0)
               {
                  comparedRteCallFunctionName = rteCallFunctionName;
                  winnerSynchronousServerCallPoint = synchronousServerCallPoint;
               }
            }

            // Called once per port that has call points, with the call point chosen above.
            this.RteViewBuilder.TranslateRteProvideClientServerPort(winnerSynchronousServerCallPoint, rteProvideClientServerPort4SynchronousServerCallPoints.RteProvideClientServerPort);
         }
      }

      /// <summary>
      /// Writes filename.h with extern declarations and filename.c with definitions of the
      /// collected frame variables. Returns the base file name, or an empty string when there are
      /// no variables; a failed write is thrown on to the caller.
      /// </summary>
      internal string WriteRteFrameVariablesFiles(string path, string filename)
      {
         // Nothing is written when no frame variables were collected, and the empty return tells
         // the caller so.
         if (rteFrameVariableDictionary.Count < 1)
         {
            return String.Empty;
         }

         var listVariables = new List<string>();
         foreach (var dsddVariable in rteFrameVariableDictionary.Values)
         {
            var dsddTypedef = dsddVariable.GetTypedef();
            // Variables without a typedef are left out of both files.
            if (dsddTypedef == null)
            {
               continue;
            }

            // check for unsuppored array dimension
            uint[] widthsTypedef = dsddTypedef.GetWidths(true);
            uint[] widthsVariable = dsddVariable.GetWidths();
            // The typedef's widths are treated as the innermost dimensions. One trailing width of
            // the variable is dropped per typedef width, and the widths that remain are written in
            // the declaration. For example, variable widths {4, 3} with typedef widths {3} leave
            // {4}, which gives "T v[4];".
            var widthsDelta = new List<uint>(widthsVariable);

            // remove variable widths from array of type widths ...
            foreach (uint typeWidth in widthsTypedef)
            {
               // When the typedef has more widths than the variable, removal stops once the list
               // is empty, and the plain declaration is written.
               if (widthsDelta.Count > 0)
               {
                  widthsDelta.RemoveAt(widthsDelta.Count - 1);
               }
            }

            // Up to two remaining dimensions are written. With three or more, no case matches and
            // no declaration is produced for the variable.
            switch (widthsDelta.Count)
            {
               case 0:
                  listVariables.Add(dsddTypedef.Name + " " + dsddVariable.Name + ";");
                  break;
               case 1:
                  listVariables.Add(dsddTypedef.Name + " " + dsddVariable.Name + "[" + widthsDelta[0] + "];");
                  break;
               case 2:
                  listVariables.Add(dsddTypedef.Name + " " + dsddVariable.Name + "[" + widthsDelta[0] + "][" + widthsDelta[1] + "];");
                  break;
            }
         }

         // write header and c-file ..
         try
         {
            // The header gets each declaration prefixed with extern, and the source file below
            // gets the same lines as definitions.
            var fn = Path.Combine(path, filename + ".h");
            // StreamWriter creates the file or overwrites an existing one at this path.
            using (TextWriter tw = new StreamWriter(fn))
            {
               // Header and footer must be written as a pair, because the header opens the include
               // guard and the footer closes it with #endif.
               WriteRteFrameVariablesFiles_H_Header(tw, filename);
               foreach (var v in listVariables)
               {
                  tw.WriteLine("extern " + v);
               }
               WriteRteFrameVariablesFiles_H_Footer(tw, filename);
               tw.Close();
            }

            fn = Path.Combine(path, filename + ".c");
            // The source file is written only after the header has been written without an
            // exception.
            using (TextWriter tw = new StreamWriter(fn))
            {
               WriteRteFrameVariablesFiles_C_Header(tw, filename);
               foreach (var v in listVariables)
               {
                  tw.WriteLine(v);
               }
               WriteRteFrameVariablesFiles_C_Footer(tw, filename);
               tw.Close();
            }
         }
         catch (Exception)
         {
            throw;
         }
         // Returns the base name without extension or directory, not the full path.
         return filename;
      }
      #endregion

      #region private methods

      /// <summary>
      /// Writes the banner with the generation time, an include guard built from the upper-cased
      /// file name, and empty section headings. It stops at the variables heading, where the caller
      /// writes its extern declarations.
      /// </summary>
      private void WriteRteFrameVariablesFiles_H_Header(TextWriter textwriter, string filename)
      {
         textwriter.WriteLine(@"/**************************************************************************************************\");
         textwriter.WriteLine(@" ***");
         textwriter.WriteLine(@" *** Generated by the TargetLink RTE code generator");
         // The sortable "s" format with T replaced by a space gives local time in the form
         // yyyy-MM-dd HH:mm:ss.
         textwriter.WriteLine(@" *** Generation date: " + DateTime.Now.ToString("s").Replace('T', ' '));
         textwriter.WriteLine(@" ***");
         textwriter.WriteLine(@" *** Copyright (c) 2012 Example Tools Ltd");
         textwriter.WriteLine(@" ***");
         textwriter.WriteLine(@"\**************************************************************************************************/");
         textwriter.WriteLine(String.Empty);
         // ToUpperInvariant gives the same guard whatever the current culture, so the file name
         // "abc" gives ABC_H.
         textwriter.WriteLine(@"#ifndef " + filename.ToUpperInvariant() + "_H");
         textwriter.WriteLine(@"#define " + filename.ToUpperInvariant() + "_H");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" DEFINES (OPT)");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" INCLUDES");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(@"#include ""Rte_Type.h""");

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" DEFINES");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" TYPEDEFS");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" ENUMS");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@"  VARIABLES");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
      }

      /// <summary>
      /// Writes the empty sections that follow the variable list and ends the include guard opened
      /// by WriteRteFrameVariablesFiles_H_Header.
      /// </summary>
      private void WriteRteFrameVariablesFiles_H_Footer(TextWriter textwriter, string filename)
      {
         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" PARAMETERIZED MACROS");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" FUNCTION PROTOTYPES");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(string.Empty);
         textwriter.WriteLine(@"#endif/* " + filename.ToUpperInvariant() + "_H */");
         textwriter.WriteLine(@"");
         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@"END OF FILE");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
      }

      /// <summary>
      /// Uses the same layout as the header, but is guarded by the upper-cased file name plus _C.
      /// It includes Rte_Type.h and the fixed header name RteFrameVariables.h ahead of the variable
      /// definitions.
      /// </summary>
      private void WriteRteFrameVariablesFiles_C_Header(TextWriter textwriter, string filename)
      {
         textwriter.WriteLine(@"/**************************************************************************************************\");
         textwriter.WriteLine(@" ***");
         textwriter.WriteLine(@" *** Generated by the TargetLink RTE code generator");
         textwriter.WriteLine(@" *** Generation date: " + DateTime.Now.ToString("s").Replace('T', ' '));
         textwriter.WriteLine(@" ***");
         textwriter.WriteLine(@" *** Copyright (c) 2012 Example Tools Ltd");
         textwriter.WriteLine(@" ***");
         textwriter.WriteLine(@"\**************************************************************************************************/");
         textwriter.WriteLine(String.Empty);

         textwriter.WriteLine(@"#ifndef " + filename.ToUpperInvariant() + "_C");
         textwriter.WriteLine(@"#define " + filename.ToUpperInvariant() + "_C");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" DEFINES (OPT)");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" INCLUDES");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(@"#include ""Rte_Type.h""");
         textwriter.WriteLine(@"#include ""RteFrameVariables.h""");
         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" DEFINES");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" TYPEDEFS");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" ENUMS");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@"  VARIABLES");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
      }

      /// <summary>
      /// Writes the closing sections and ends the _C guard opened by
      /// WriteRteFrameVariablesFiles_C_Header.
      /// </summary>
      private void WriteRteFrameVariablesFiles_C_Footer(TextWriter textwriter, string filename)
      {
         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" PARAMETERIZED MACROS");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@" FUNCTION PROTOTYPES");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
         textwriter.WriteLine(string.Empty);

         textwriter.WriteLine(@"#endif/* " + filename.ToUpperInvariant() + "_C */");
         textwriter.WriteLine(@"");
         textwriter.WriteLine(@"/*----------------------------------------------------------------------------*\");
         textwriter.WriteLine(@"END OF FILE");
         textwriter.WriteLine(@"\*----------------------------------------------------------------------------*/");
      }
      #endregion
   }
}
