// Stand-in for torneTec.SystemDesk.Components.TLView.Internal.TlViewToCCode, the C code generator of the RTE view. It does
// not generate a real RTE: it writes what it was given as small C files (Rte.c, Rte_Type.h, one Rte_<SwcTypeName>.h per
// component type), traces the path of each file it writes and reports unconnected ports through the message callback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using torneTec.SystemDesk.Components.RteView.RteViewEntities;
using torneTec.SystemDesk.Components.TLView.Exceptions;
using torneTec.SystemDesk.Components.TLView.ExportedTypes.Messages;

namespace torneTec.SystemDesk.Components.TLView.Internal.TlViewToCCode
{
    public static class TlViewToCCodeController
    {
        #region Constants

        /// <summary>"The port %1 of the software component %2 is not connected."</summary>
        private const int PortNotConnectedMessageCode = 1340;

        /// <summary>The type written for data types that are neither arrays nor structures (the view holds no base type).</summary>
        private const string PlainBaseTypeName = "int";

        private static readonly HashSet<string> CKeywords = new HashSet<string>(("auto break case char const continue default do double else enum extern float for goto if inline int long "
            + "register restrict return short signed sizeof static struct switch typedef union unsigned void volatile while _Alignas _Alignof _Atomic _Bool "
            + "_Complex _Generic _Imaginary _Noreturn _Static_assert _Thread_local").Split(' '));

        #endregion Constants

        /// <summary>
        /// Writes Rte.c, Rte_Type.h and one Rte_&lt;SwcTypeName&gt;.h per component type of the ECU into targetDirectory and
        /// returns true with the written paths. Each port of a component that no connector holds is submitted as message 1340:
        /// a warning when options["RteTreatUnconnectedPortsAsWarning"] is "True", otherwise an error, and then no file is
        /// written and false is returned. Each written file's path is traced through System.Diagnostics.Trace. Throws TlViewException
        /// when a name it writes as a C identifier is not one.
        /// </summary>
        public static bool RteViewToCCode(RteViewRoot rteViewRoot, Dictionary<string, string> options, string targetDirectory, Func<BaseMessage, IMessage> submitMessage, Func<string, object, string> encodeLinkInfo, out string[] generatedFileNames)
        {
            generatedFileNames = new string[0];
            if (rteViewRoot == null || rteViewRoot.Ecu == null)
            {
                throw new ArgumentException("The RTE view has no ECU.", nameof(rteViewRoot));
            }
            options = options ?? new Dictionary<string, string>();
            List<RteSwc> swcs = rteViewRoot.Ecu.SoftwareComponents.Where(s => s != null).Distinct().ToList();

            string treatAsWarning;
            options.TryGetValue("RteTreatUnconnectedPortsAsWarning", out treatAsWarning);
            Severity severity = treatAsWarning == bool.TrueString ? Severity.Warning : Severity.Error;
            bool errorSubmitted = false;
            foreach (RteSwc swc in swcs)
            {
                foreach (RtePort port in PortsOf(swc).Where(p => p.Connector == null))
                {
                    string linkInfo = encodeLinkInfo == null ? null : encodeLinkInfo("SoftwareComponent", swc.SystemDeskEntity);
                    submitMessage?.Invoke(new BaseMessage(PortNotConnectedMessageCode, severity,
                        new MessageParameter(ParameterType.ConstantValue, port.Name), new MessageParameter(ParameterType.ObjectReference, swc.SystemDeskEntity, linkInfo)));
                    errorSubmitted |= severity == Severity.Error;
                }
            }
            if (errorSubmitted)
            {
                return false;
            }

            // All texts are made before anything is written, so a TlViewException leaves no files behind.
            var files = new List<(string Name, string Text)> { ("Rte.c", WriteRteSource(rteViewRoot, options)), ("Rte_Type.h", WriteTypeHeader(rteViewRoot, swcs)) };
            foreach (IGrouping<string, RteSwc> swcType in swcs.GroupBy(s => s.SwcTypeName))
            {
                files.Add(("Rte_" + Id(swcType.Key, "type name of the software component " + swcType.First().Name) + ".h", WriteComponentHeader(swcType)));
            }

            Directory.CreateDirectory(targetDirectory);
            generatedFileNames = files.Select(f => Path.Combine(targetDirectory, f.Name)).ToArray();
            for (int i = 0; i < files.Count; i++)
            {
                File.WriteAllText(generatedFileNames[i], files[i].Text);
                System.Diagnostics.Trace.WriteLine("Generated " + generatedFileNames[i]);
            }
            return true;
        }

        #region File texts

        private static string WriteRteSource(RteViewRoot root, Dictionary<string, string> options)
        {
            var text = new StringBuilder();
            text.AppendLine("/* Rte.c, written by the stand-in RTE C code generator (not a real RTE).");
            text.AppendLine(" * ECU: " + Comment(root.Ecu.Name));
            text.AppendLine(" * System: " + Comment(root.SystemName));
            text.AppendLine(" * ECU configuration: " + Comment(root.EcuConfigurationName));
            text.AppendLine(" * Calibration support: " + root.CalibrationSupport);
            text.AppendLine(" * Measurement support: " + root.MeasurementSupportEnabled);
            text.AppendLine(" * Options:");
            foreach (KeyValuePair<string, string> option in options)
            {
                text.AppendLine(" * " + Comment(option.Key) + "=" + Comment(option.Value));
            }
            text.AppendLine(" */");
            foreach (string includeFile in root.Ecu.UserIncludeFiles)
            {
                text.AppendLine("#include \"" + includeFile + "\"");
            }

            // Tasks of the same name make one function, so that the file stays valid C.
            var tasks = root.Ecu.Tasks.Where(t => t != null).GroupBy(t => Id(t.Name, "task name"))
                .Select(g => (Name: g.Key, Symbols: g.SelectMany(t => t.Runnables).Where(r => r != null).Select(Symbol).ToList())).ToList();
            foreach (string symbol in tasks.SelectMany(t => t.Symbols).Distinct())
            {
                text.AppendLine("extern void " + symbol + "(void);");
            }
            foreach (var task in tasks)
            {
                text.AppendLine().AppendLine("void " + task.Name + "(void)").AppendLine("{");
                task.Symbols.ForEach(symbol => text.AppendLine("    " + symbol + "();"));
                text.AppendLine("}");
            }
            return text.ToString();
        }

        private static string WriteTypeHeader(RteViewRoot root, List<RteSwc> swcs)
        {
            IEnumerable<RteDataType> elementTypes = swcs.SelectMany(PortsOf)
                .Select(p => (p as RteRequireSenderReceiverPort)?.Element ?? (p as RteProvideSenderReceiverPort)?.Element).Where(e => e != null).Select(e => e.DataType);
            var text = new StringBuilder("/* Rte_Type.h, written by the stand-in RTE C code generator. */" + Environment.NewLine);
            text.AppendLine("#ifndef RTE_TYPE_H").AppendLine("#define RTE_TYPE_H");
            // Each type once (by name); an array element or component type of the list is written before its user.
            var types = new Dictionary<string, RteDataType>();
            foreach (RteDataType type in root.PackageDataTypes.Concat(elementTypes).Where(t => t != null))
            {
                types.TryAdd(Id(type.Name, "data type name"), type);
            }
            var written = new HashSet<string>();
            foreach (RteDataType type in types.Values)
            {
                WriteTypedef(type, types, written, text);
            }
            return text.AppendLine("#endif").ToString();
        }

        private static void WriteTypedef(RteDataType type, Dictionary<string, RteDataType> types, HashSet<string> written, StringBuilder text)
        {
            if (!written.Add(type.Name))
            {
                return;
            }
            foreach (RteDataType used in type.Components.Values.Append(type.ArrayDataType).Where(t => t != null && types.ContainsValue(t)))
            {
                WriteTypedef(used, types, written, text);
            }
            if (type.ArrayDataType != null)
            {
                text.AppendLine("typedef " + Id(type.ArrayDataType.Name, "data type name") + " " + type.Name + "[" + (type.Width > 0 ? type.Width.ToString() : "") + "];");
            }
            else if (type.Components.Count > 0)
            {
                text.AppendLine("typedef struct { " + string.Concat(type.Components.Select(c => Id(c.Value?.Name, "data type name") + " " + Id(c.Key, "component name of the data type " + type.Name) + "; ")) + "} " + type.Name + ";");
            }
            else
            {
                text.AppendLine("typedef " + PlainBaseTypeName + " " + type.Name + (type.Width > 1 ? "[" + type.Width + "]" : "") + ";");
            }
        }

        private static string WriteComponentHeader(IGrouping<string, RteSwc> swcType)
        {
            string guard = "RTE_" + swcType.Key.ToUpperInvariant() + "_H";
            var text = new StringBuilder("/* Rte_" + swcType.Key + ".h, written by the stand-in RTE C code generator. */" + Environment.NewLine);
            text.AppendLine("#ifndef " + guard).AppendLine("#define " + guard).AppendLine("#include \"Rte_Type.h\"");
            foreach (RteSwc swc in swcType)
            {
                text.AppendLine().AppendLine("/* Software component " + Comment(swc.Name) + " */");
                foreach (RteRunnable runnable in swc.Runnables.Where(r => r != null))
                {
                    text.AppendLine("/* Runnable " + Comment(runnable.Name) + " */").AppendLine("extern void " + Symbol(runnable) + "(void);");
                }
                foreach (RtePort port in PortsOf(swc))
                {
                    string connection = port.Connector == null ? "not connected" : "signal " + Comment(port.Connector.SignalSymbolName);
                    RteRunnable server = port is RteRequireClientServerPort ? port.Connector?.Inputs.FirstOrDefault()?.Runnable : null;
                    connection += server == null ? string.Empty : ", served by " + Comment(server.Name);
                    text.AppendLine("/* " + port.GetType().Name + " " + Comment(port.Name) + ": element " + Comment(port.ElementObject?.Name) + ", " + connection + " */");
                }
            }
            return text.AppendLine().AppendLine("#endif").ToString();
        }

        #endregion File texts

        #region Helpers

        /// <summary>The ports added to the component and to its runnables, each once.</summary>
        private static IEnumerable<RtePort> PortsOf(RteSwc swc)
        {
            return swc.Ports.Concat(swc.Runnables.Where(r => r != null).SelectMany(r => r.Ports)).Where(p => p != null).Distinct();
        }

        private static string Symbol(RteRunnable runnable) => Id(runnable.SymbolName, "symbol of the runnable " + runnable.Name);

        /// <summary>Returns <paramref name="name"/> if it is a valid C identifier, else throws TlViewException.</summary>
        private static string Id(string name, string what)
        {
            if (name == null || !Regex.IsMatch(name, @"^[A-Za-z_][A-Za-z0-9_]*\z") || CKeywords.Contains(name))
            {
                throw new TlViewException("The " + what + " '" + name + "' is not a valid C identifier.");
            }
            return name;
        }

        /// <summary>Makes text safe inside a one-line C block comment.</summary>
        private static string Comment(object value) => (value?.ToString() ?? "-").Replace("*/", "* /").Replace('\r', ' ').Replace('\n', ' ');

        #endregion Helpers
    }
}
