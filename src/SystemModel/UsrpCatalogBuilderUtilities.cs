using NationalInstruments;
using NationalInstruments.RealTime.SystemModel;
using NationalInstruments.RemoteNativeTarget.DataTypes;
using NationalInstruments.RemoteNativeTarget.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;
using NationalInstruments.Compiler;
using System.Xml.XPath;
using NationalInstruments.Core;
using NationalInstruments.Core.IO;
using NationalInstruments.Fpga.Compiler;
using NationalInstruments.Fpga.CommonModel;
using NationalInstruments.Fpga.Dfir;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.Mxi.SystemModel;
using NationalInstruments.ProjectExplorer;
using NationalInstruments.Reflection;
using NationalInstruments.SystemDesigner.Foundation;
using NationalInstruments.Usrp.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using NationalInstruments.Fpga.Platform;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Provides utilities for building catalog items in the USRP plugin.
    /// </summary>
    internal class UsrpCatalogBuilderUtilities
    {
        /// <summary>
        /// Gets the XName from the schema with the specified name.
        /// </summary>
        /// <param name="name">The name of the XName to get.</param>
        /// <returns>The requested XName.</returns>
        public static XName GetUsrpCatalogXName(string name)
        {
            return XName.Get(name, UsrpSystemModelNamespaceSchema.XmlNamespaceName);
        }

        /// <summary>
        /// Builds devices from the XML.
        /// </summary>
        /// <param name="localName">The name of the local instance of this device.</param>
        /// <param name="modelName">The (FPGA) model name of the device.</param>
        /// <param name="builder">The builder.</param>
        public static void BuildUsrpRio120Device(string localName, string modelName, ICatalogItemBuilder builder)
        {
            // Keys select the port type ("MXI", "USB" or "ETH"). Each entry in a collection
            // produces one port of that type, and a missing key adds no ports of that type.
            var portCfgs = new Dictionary<string, Collection<string>>
            {
                { "MXI", new Collection<string> { CopperG1X4ConnectorCatalogItem.Name.ToString() } }
            };
            BuildFpgaExternalDevice(localName, UsrpCatalogConstants.UsrpAliasName, modelName, UsrpRio120DeviceXmlFilename, portCfgs, builder);
        }

        /// <summary>
        /// Builds devices from the XML.
        /// </summary>
        /// <param name="localName">The name of the local instance of this device.</param>
        /// <param name="modelName">The (FPGA) model name of the device.</param>
        /// <param name="builder">The builder.</param>
        public static void BuildUsrpRio200Device(string localName, string modelName, ICatalogItemBuilder builder)
        {
            var portCfgs = new Dictionary<string, Collection<string>>
            {
                { "MXI", new Collection<string> { CopperG1X4ConnectorCatalogItem.Name.ToString() } }
            };
            BuildFpgaExternalDevice(localName, UsrpCatalogConstants.UsrpAliasName, modelName, UsrpRio200DeviceXmlFilename, portCfgs, builder);
        }

        /// <summary>
        /// Builds devices from the XML.
        /// </summary>
        /// <param name="localName">The name of the local instance of this device.</param>
        /// <param name="modelName">The (FPGA) model name of the device.</param>
        /// <param name="builder">The builder.</param>
        public static void BuildUsrpRio200TwinRxDevice(string localName, string modelName, ICatalogItemBuilder builder)
        {
            var portCfgs = new Dictionary<string, Collection<string>>
            {
                { "MXI", new Collection<string> { CopperG1X4ConnectorCatalogItem.Name.ToString() } }
            };
            BuildFpgaExternalDevice(
                localName,
                UsrpCatalogConstants.UsrpAliasName,
                modelName,
                UsrpRio200TwinRxDeviceXmlFilename,
                portCfgs,
                builder);
        }

        /// <summary>
        /// Builds mock devices from the XML.
        /// </summary>
        /// <param name="localName">The name of the local instance of this device.</param>
        /// <param name="modelName">The (FPGA) model name of the device.</param>
        /// <param name="processName">The name of the target process.</param>
        /// <param name="builder">The builder.</param>
        public static void BuildMockUsrpRioRealTime200Device(string localName, string modelName, string processName, ICatalogItemBuilder builder)
        {
            // The mock device gets one USB connector, named by the USB connector's display name,
            // and two network interfaces. It gets no MXI ports.
            var portCfgs = new Dictionary<string, Collection<string>>
            {
                { "USB", new Collection<string> { NationalInstruments.SystemModel.UsbConnectorCatalogItem.DisplayName } },
                { "ETH", new Collection<string> { null, null } }
            };
            BuildRealTimeFpgaDevice(localName, UsrpCatalogConstants.UsrpAliasName, modelName, UsrpRioRealTime200DeviceXmlFilename, processName, MockUsrpRioRtFpgaExternalDeviceKind.Name, MockUsrpRioRtFpgaTargetKind.Name, builder.GetKind<MockUsrpRioRtControllerKind>(), portCfgs, builder);
        }

        /// <summary>
        /// Builds devices from the XML.
        /// </summary>
        /// <param name="localName">The name of the local instance of this device.</param>
        /// <param name="modelName">The (FPGA) model name of the device.</param>
        /// <param name="processName">The name of the target process.</param>
        /// <param name="builder">The builder.</param>
        public static void BuildUsrpRioRealTime200Device(string localName, string modelName, string processName, ICatalogItemBuilder builder)
        {
            var portCfgs = new Dictionary<string, Collection<string>>
            {
                { "ETH", new Collection<string> { null, null } },
                { "MXI", new Collection<string> { CopperG1X4ConnectorCatalogItem.Name.ToString() } }
            };
            BuildRealTimeFpgaDevice(localName, UsrpCatalogConstants.UsrpAliasName, modelName, UsrpRio200DeviceXmlFilename, processName, UsrpRioRealTimeFpgaExternalDeviceKind.Name, UsrpRioRealTimeFpgaTargetKind.Name, builder.GetKind<UsrpRioRealTimeControllerKind>(), portCfgs, builder);
        }

        /// <summary>
        /// Builds devices from the XML.
        /// </summary>
        /// <param name="localName">The name of the local instance of this device.</param>
        /// <param name="modelName">The (FPGA) model name of the device.</param>
        /// <param name="builder">The builder.</param>
        public static void BuildUsrpRio400Device(string localName, string modelName, ICatalogItemBuilder builder)
        {
            var portCfgs = new Dictionary<string, Collection<string>>
            {
                { "MXI", new Collection<string> { CopperG1X4ConnectorCatalogItem.Name.ToString() } }
            };
            BuildUsrpX400FpgaDevice(localName, UsrpCatalogConstants.UsrpAliasName, modelName, UsrpRioX410DeviceXmlFilename, portCfgs, builder);
        }

        /// <summary>
        /// Builds USRP mocked XControls
        /// </summary>
        /// <param name="localName">The localname of the xcontrol being built</param>
        /// <param name="aliasName">The friendly alias</param>
        /// <param name="kindName">The UsrpEditNodeKindName of the mocked xcontrol being built</param>
        /// <param name="devicePath">The device paths and targets</param>
        /// <param name="builder">The catalog builder</param>
        public static void BuildUsrpRioClips(string localName, string aliasName, KindName kindName, string devicePath, ICatalogItemBuilder builder)
        {
            // Forwards unchanged to BuildClips, with localName used as the catalog name.
            BuildClips(localName, aliasName, kindName, devicePath, builder);
        }

        /// <summary>
        /// Builds an FPGA external device from the relevant XML resource file.
        /// </summary>
        /// <param name="localName">The local name provided to the TargetAssetUpdater.</param>
        /// <param name="aliasName">The alias name provided to the TargetAssetUpdater.</param>
        /// <param name="modelName">The model name provided to the TargetAssetUpdater.</param>
        /// <param name="filename">The filename to load.</param>
        /// <param name="portCfgs">Port configurations.</param>
        /// <param name="builder">The builder.</param>
        public static void BuildFpgaExternalDevice(string localName, string aliasName, string modelName, string filename, Dictionary<string, Collection<string>> portCfgs, ICatalogItemBuilder builder)
        {
            var fpgaHighLevelHelper = builder.GetHighLevelHelper<IFpgaHighLevelHelper>();
            // Manifest resource names join folders with dots. For example, for the 200 device this
            // is "NationalInstruments.Usrp.TargetResources." followed by the Vivado folder name
            // and then ".USRP.X310._200.X310_200_resource.xml".
            string targetResourceName = "NationalInstruments.Usrp.TargetResources." + VivadoToolchainServiceProvider.Service.ManifestResourceVivadoFolderName + "." + filename;
            using Stream s = typeof(UsrpEditCompilationResultsKind).Assembly.GetManifestResourceStream(targetResourceName);
            // A null stream means no embedded resource has that name. This is reported with the
            // full resource name in the message.
            if (s != null)
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(s);
                XPathNavigator xmlNav = xmlDoc.CreateNavigator();
                // Pairs the socket name "USRP MGT Socket Type" with the MGT socket kind for the
                // FPGA helper. The MGT slot check below looks for sockets of this kind.
                var subProcInfo = new List<Tuple<string, KindInfo>>
                {
                    new Tuple<string, KindInfo>("USRP MGT Socket Type", builder.GetKind<UsrpMgtClipSocketKind>())
                };
                IProcess deviceFpgaRoot = fpgaHighLevelHelper.BuildFpgaDevice(xmlNav, localName, aliasName, modelName, FpgaExternalDeviceKind.Name, FpgaExternalDeviceTargetKind.Name, subProcInfo);

                // Must run after the FPGA process is built, because the options are created from
                // that process's FpgaTargetInfo value.
                SetXilinxCompilationOptions(deviceFpgaRoot, fpgaHighLevelHelper);

                // Every external device gets a compilation results subprocess under its FPGA root.
                builder.CreateSubprocess<UsrpEditCompilationResultsKind>(deviceFpgaRoot, "UsrpEditCompilationResults");

                var mxiConnectorHighLevelHelper = builder.GetHighLevelHelper<IMxiConnectorHighLevelHelper>();

                // Add the Mxi connectors
                if (portCfgs.ContainsKey("MXI"))
                {
                    var mxiConnectorConfigs = new Collection<MxiConnectorConfigData>();
                    // Each name creates one upstream MXI connector, and the connectors are added
                    // under the FPGA device root. The real-time build instead adds downstream
                    // connectors to the device root.
                    foreach (var name in portCfgs["MXI"])
                    {
                        mxiConnectorConfigs.Add(new UpstreamMxiConnectorConfigData(name, UpstreamMxiLabel));
                    }

                    foreach (var subProc in mxiConnectorHighLevelHelper.CreateMxiPorts(mxiConnectorConfigs))
                    {
                        builder.AddSubprocess(deviceFpgaRoot, subProc);
                    }
                }

                // If the IP has an MGT slot, add GCM support so the network interfaces work
                if (deviceFpgaRoot.SelfAndDescendantProcesses.OfKind<UsrpMgtClipSocketKind>().Any())
                {
                    var mgtSlot = builder.CreateSubprocess<UsrpMgtClipSlotKind>(deviceFpgaRoot, LocalizedStrings.UsrpX310MgtSlot_Name);
                    // Marks the MGT slot as needing clock mappings; the comment above ties this to
                    // the network interfaces working.
                    builder.SetValue(mgtSlot, UsrpSymbols.SlotRequiresClockMapping, true);
                }
            }
            else
            {
                throw new ArgumentNullException(@"xml stream from: " + targetResourceName + " is empty.");
            }
        }

        /// <summary>
        /// Builds a real-time FPGA device from the relevant XML resource file.
        /// </summary>
        /// <param name="localName">The local name provided to the TargetAssetUpdater.</param>
        /// <param name="aliasName">The alias name provided to the TargetAssetUpdater.</param>
        /// <param name="modelName">The model name provided to the TargetAssetUpdater.</param>
        /// <param name="filename">The filename to load.</param>
        /// <param name="processName">The name of the target process.</param>
        /// <param name="deviceKindName">The fpga kind name</param>
        /// <param name="fpgaTargetKindName">The fpga target kind name</param>
        /// <param name="realTimeTargetKind">The realtime target kind info</param>
        /// <param name="portCfgs">The port configurations to add.</param>
        /// <param name="builder">The builder.</param>
        public static void BuildRealTimeFpgaDevice(string localName, string aliasName, string modelName, string filename, string processName, KindName deviceKindName, KindName fpgaTargetKindName, KindInfo realTimeTargetKind, Dictionary<string, Collection<string>> portCfgs, ICatalogItemBuilder builder)
        {
            var fpgaHighLevelHelper = builder.GetHighLevelHelper<IFpgaHighLevelHelper>();

            string targetResourceName = "NationalInstruments.Usrp.TargetResources." + VivadoToolchainServiceProvider.Service.ManifestResourceVivadoFolderName + "." + filename;
            using Stream s = typeof(UsrpEditCompilationResultsKind).Assembly.GetManifestResourceStream(targetResourceName);
            if (s != null)
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(s);
                XPathNavigator xmlNav = xmlDoc.CreateNavigator();

                var deviceHighLevelHelper = builder.GetHighLevelHelper<IDeviceHighLevelHelper>();
                var rtHelper = builder.GetHighLevelHelper<IRealTimeTargetHighLevelHelper>();

                var subProcInfo = new List<Tuple<string, KindInfo>>
                {
                    new Tuple<string, KindInfo>("USRP MGT Socket Type", builder.GetKind<UsrpMgtClipSocketKind>())
                };

                var root = deviceHighLevelHelper.CreateRoot(deviceKindName, aliasName, localName);
                // The real-time root is marked as a system controller. It is limited to NOrFewer
                // at top level, as is the X400 root.
                builder.SetValue(root, DiscoverySymbols.IsSystemController, true);
                builder.SetValue(root, NationalInstruments.SystemModel.Symbols.TopLevelCardinality, Cardinality.NOrFewer);

                // The operating system and processor come from the resource XML. Unrecognised or
                // missing values map to Other and Unknown.
                var target = rtHelper.AddRealTimeTarget(root, realTimeTargetKind, "Real-Time Controller", processName, GetTargetOperatingSystemSymbol(xmlNav), GetTargetProcessorSymbol(xmlNav));
                // Every new real-time target starts with these address, security and credential
                // values.
                builder.SetValue(target, RemoteNativeTargetSymbols.TargetAddress, "0.0.0.0");
                builder.SetValue(target, RemoteNativeTargetSymbols.IsSecure, false);
                builder.SetValue(target, RemoteNativeTargetSymbols.UserName, string.Empty);
                builder.SetValue(target, RemoteNativeTargetSymbols.Password, string.Empty);

                // The Target name is read even when modelName is given. An XML file without a name
                // or Name attribute on Target therefore throws InvalidStateException in either
                // case.
                string deviceName = GetNameAttributeCaseInsensitive(xmlNav.SelectSingleNode("Target"));
                // The model name from the XML is used only when the caller passes null or an empty
                // string.
                modelName = string.IsNullOrEmpty(modelName) ? deviceName : modelName;
                IProcess targetFpgaRoot = fpgaHighLevelHelper.BuildFpgaChildProcess(xmlNav, root, "FPGA Target", modelName, fpgaTargetKindName, subProcInfo);

                SetXilinxCompilationOptions(targetFpgaRoot, fpgaHighLevelHelper);

                // The compilation results subprocess is created under the FPGA child, not under
                // the device root.
                builder.CreateSubprocess<UsrpEditCompilationResultsKind>(targetFpgaRoot, "UsrpEditCompilationResults");

                // If the IP has an MGT slot, add GCM support so the network interfaces work
                if (targetFpgaRoot.SelfAndDescendantProcesses.OfKind<UsrpMgtClipSocketKind>().Any())
                {
                    var mgtSlot = builder.CreateSubprocess<UsrpMgtClipSlotKind>(targetFpgaRoot, LocalizedStrings.UsrpX310MgtSlot_Name);
                    builder.SetValue(mgtSlot, UsrpSymbols.SlotRequiresClockMapping, true);
                }

                // Add the Usb
                if (portCfgs.ContainsKey("USB"))
                {
                    var conHelper = builder.GetHighLevelHelper<IConnectorHighLevelHelper>();
                    foreach (var name in portCfgs["USB"])
                    {
                        conHelper.AddConnector(root, UsbConnectorCatalogItem.Name, name, ConnectorDirection.Outgoing);
                    }
                }

                // Add the Network Interfaces
                if (portCfgs.ContainsKey("ETH"))
                {
                    var netHelper = builder.GetHighLevelHelper<INetworkInterfaceHighLevelHelper>();
                    foreach (var name in portCfgs["ETH"])
                    {
                        // The entry value is not used here; only the number of entries matters. {
                        // null, null } therefore yields two network interfaces.
                        var subProc = netHelper.AddNetworkInterface(root, "Network Adapters", ConnectorDirection.Bidirectional);
                        builder.SetValue(subProc, NetworkConfigurationSymbols.SupportsConfiguration, true);
                    }
                }

                var mxiConnectorHighLevelHelper = builder.GetHighLevelHelper<IMxiConnectorHighLevelHelper>();

                // Add the Mxi connectors
                if (portCfgs.ContainsKey("MXI"))
                {
                    var mxiConnectorConfigs = new Collection<MxiConnectorConfigData>();
                    foreach (var name in portCfgs["MXI"])
                    {
                        // On real-time devices the MXI connectors are downstream and are added to
                        // the device root, not to the FPGA child.
                        mxiConnectorConfigs.Add(new DownstreamMxiConnectorConfigData(name, DownstreamMxiLabel, 0));
                    }

                    foreach (var subProc in mxiConnectorHighLevelHelper.CreateMxiPorts(mxiConnectorConfigs))
                    {
                        builder.AddSubprocess(root, subProc);
                    }
                }
            }
            else
            {
                throw new ArgumentNullException(@"xml stream from: " + targetResourceName + " is empty.");
            }
        }

        /// <summary>
        /// Set the Xilinx implementation strategy so we always compile with Vivado, and with a default strategy.
        /// </summary>
        private static void SetXilinxCompilationOptions(IProcess fpgaProcess, IFpgaHighLevelHelper fpgaHighLevelHelper)
        {
            // Every device built here gets the PerformanceExploreStrategy implementation strategy.
            // Reading FpgaTargetInfo requires the value to be set on the process already.
            var compilerOptions = new TargetXilinxCompileOptions(
                            fpgaProcess.GetValue<ITargetInfo>(FpgaResourceSymbols.FpgaTargetInfo).DeviceInfo,
                            XilinxImplementationStrategy.PerformanceExploreStrategy);

            XilinxCompileOptionsUtilities.SetXilinxCompileOptions(fpgaHighLevelHelper, fpgaProcess, compilerOptions);
        }

        /// <summary>
        /// Gets the target operating system from the parsed AssetInfo
        /// </summary>
        /// <param name="xmlnav">XPathNavigator for AssetInfo</param>
        /// <see cref="TargetOperatingSystem"/>
        private static TargetOperatingSystem GetTargetOperatingSystemSymbol(XPathNavigator xmlnav)
        {
            // The XPath is absolute, so the result does not depend on where the navigator is
            // positioned. The comparison ignores case, so "linux64" and "LINUX64" both match.
            var osNode = xmlnav.SelectSingleNode("/Target/TargetOperatingSystem");
            if (osNode != null)
            {
                if (string.Compare(osNode.Value, "Linux32", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return TargetOperatingSystem.NILinuxRT32;
                }

                if (string.Compare(osNode.Value, "Linux64", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return TargetOperatingSystem.NILinuxRT64;
                }
            }

            return TargetOperatingSystem.Other;
        }

        /// <summary>
        /// Gets the target processor type from the parsed AssetInfo
        /// </summary>
        /// <param name="xmlnav">XPathNavigator for AssetInfo</param>
        /// <see cref="TargetProcessor"/>
        private static TargetProcessor GetTargetProcessorSymbol(XPathNavigator xmlnav)
        {
            // The comparison ignores case. Any value other than ARM or X64, or a missing node,
            // gives Unknown.
            var processorNode = xmlnav.SelectSingleNode("/Target/TargetProcessor");
            if (processorNode != null)
            {
                if (string.Compare(processorNode.Value, "ARM", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return TargetProcessor.Armv7;
                }

                if (string.Compare(processorNode.Value, "X64", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return TargetProcessor.X64;
                }
            }

            return TargetProcessor.Unknown;
        }

        /// <summary>
        /// Reads the "name" or "Name" attribute from the specified XML node.
        /// </summary>
        /// <param name="nav">An <see cref="XPathNavigator" /> positioned on the node of interest.</param>
        /// <returns>The contents of the "name" or "Name" attribute.</returns>
        private static string GetNameAttributeCaseInsensitive(XPathNavigator nav)
        {
            // GetAttribute returns an empty string for a missing attribute. "name" takes
            // precedence over "Name", and a whitespace-only value counts as missing.
            var target = nav.GetAttribute("name", string.Empty);
            if (string.IsNullOrWhiteSpace(target))
            {
                target = nav.GetAttribute("Name", string.Empty);

                if (string.IsNullOrWhiteSpace(target))
                {
                    throw new InvalidStateException("Cannot find required name attribute for XML: " + nav.ToString());
                }
            }
            return target;
        }

        /// <summary>
        /// Parse the clip's IP-XACT file and add the given clip to the catalog
        /// </summary>
        /// <param name="catalogName">The name of the generic catalog (GenericCatalog, Ductus)</param>
        /// <param name="aliasName">The alias name of the target for the catalog entry (aka GenericCatalog)</param>
        /// <param name="kindName">The kind name of the kind to be built</param>
        /// <param name="devicePath">The device folder that holds the clip</param>
        /// <param name="builder">The catalog builder</param>
        public static void BuildClips(string catalogName, string aliasName, KindName kindName, string devicePath, ICatalogItemBuilder builder)
        {
            var fpgaHighLevelHelper = builder.GetHighLevelHelper<IFpgaHighLevelHelper>();

            // The IP-XACT file is read from disk, not from embedded resources. Its path is
            // <FpgaTargetResourcesDirectory>/USRP/<devicePath>/CLIP/<catalogName>/<catalogName>_IPXACT.xml.
            var fileName = catalogName + "_IPXACT.xml";
            var path = LongPath.Combine(new[] { FpgaSystemDesignerConstants.FpgaTargetResourcesDirectory, "USRP", devicePath, "CLIP", catalogName, fileName });
            using (var ipxactFileStream = LongPathFile.OpenRead(path))
            {
                fpgaHighLevelHelper.BuildRootClip(ipxactFileStream, catalogName, aliasName, kindName);
            }
        }

        #region Private Static Fields
        private const string UpstreamMxiLabel = "PCIe x4 (Upstream)";
        private const string DownstreamMxiLabel = "PCIe x4 (Downstream)";
        /// <summary>
        /// File names use dots in place of folder separators so they can be appended directly to
        /// the manifest resource prefix.
        /// </summary>
        private const string UsrpRio120DeviceXmlFilename = @"USRP.X310._120B.X310_120B_resource.xml";
        private const string UsrpRio200DeviceXmlFilename = @"USRP.X310._200.X310_200_resource.xml";
        private const string UsrpRio200TwinRxDeviceXmlFilename = @"USRP.X310.TwinRx.X310_TwinRx_resource.xml";
        private const string UsrpRioRealTime200DeviceXmlFilename = @"USRP.N310.N310_200_resource.xml";
        private const string UsrpRioX410DeviceXmlFilename = @"USRP.X410.X410_resource.xml";
        #endregion

        public static void BuildUsrpX400FpgaDevice(string localName, string aliasName, string modelName, string filename, Dictionary<string, Collection<string>> portCfgs, ICatalogItemBuilder builder)
        {
            var fpgaHighLevelHelper = builder.GetHighLevelHelper<IFpgaHighLevelHelper>();
            string targetResourceName = "NationalInstruments.Usrp.TargetResources." + VivadoToolchainServiceProvider.Service.ManifestResourceVivadoFolderName + "." + filename;

            using Stream s = typeof(UsrpEditCompilationResultsKind).Assembly.GetManifestResourceStream(targetResourceName);
            if (s != null)
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(s);
                XPathNavigator xmlNav = xmlDoc.CreateNavigator();

                var subProcInfo = new List<Tuple<string, KindInfo>>
                {
                    new Tuple<string, KindInfo>("Daughterboard Socket", builder.GetKind<UsrpX410DaughterBoardClipSocketKind>())
                };

                // Unlike BuildFpgaExternalDevice, the X400 device has a separate root. The FPGA
                // target is built as a child of that root.
                var root = builder.GetHighLevelHelper<IDeviceHighLevelHelper>().CreateRoot(UsrpX400FpgaExternalDeviceKind.Name, aliasName, localName);

                IProcess deviceFpgaRoot = fpgaHighLevelHelper.BuildFpgaChildProcess(xmlNav, root, "FPGA Target", modelName, UsrpX400FpgaTargetKind.Name, subProcInfo);
                // The X400 root is limited to NOrFewer at top level, as is the real-time root.
                builder.SetValue(root, NationalInstruments.SystemModel.Symbols.TopLevelCardinality, Cardinality.NOrFewer);

                SetXilinxCompilationOptions(deviceFpgaRoot, fpgaHighLevelHelper);

                builder.CreateSubprocess<UsrpEditCompilationResultsKind>(deviceFpgaRoot, "UsrpEditCompilationResults");

                // One slot is created on the root for each daughterboard socket found under the
                // FPGA target, numbered from 1. With two sockets this gives "Daughterboard Slot 1"
                // and "Daughterboard Slot 2". The slots go on the root, not under the FPGA target,
                // so they never add to the socket count being iterated.
                for (var i = 1; i <= deviceFpgaRoot.SelfAndDescendantProcesses.OfKind<UsrpX410DaughterBoardClipSocketKind>().Count(); i++)
                {
                    builder.CreateSubprocess<UsrpX410DaughterBoardSlotKind>(root, string.Format(CultureInfo.InvariantCulture, "Daughterboard Slot {0}", i));
                }

                var mxiConnectorHighLevelHelper = builder.GetHighLevelHelper<IMxiConnectorHighLevelHelper>();

                if (portCfgs.ContainsKey("MXI"))
                {
                    var mxiConnectorConfigs = new Collection<MxiConnectorConfigData>();
                    foreach (var name in portCfgs["MXI"])
                    {
                        mxiConnectorConfigs.Add(new UpstreamMxiConnectorConfigData(name, UpstreamMxiLabel));
                    }

                    foreach (var subProc in mxiConnectorHighLevelHelper.CreateMxiPorts(mxiConnectorConfigs))
                    {
                        // For X400 devices the MXI ports are added under the FPGA target child,
                        // not under the root created above.
                        builder.AddSubprocess(deviceFpgaRoot, subProc);
                    }
                }
            }
            else
            {
                throw new ArgumentNullException(@"xml stream from: " + targetResourceName + " is empty.");
            }
        }
    }
}
