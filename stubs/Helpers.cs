// Stand-in for LabVIEW NXG, the host program that loads the plug-in: the high-level helpers that catalog
// items build devices, FPGA targets (from the device resource XML) and CLIPs (from IP-XACT) with.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using NationalInstruments.Fpga.CommonModel;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.Mxi.SystemModel;
using NationalInstruments.RealTime.SystemModel;
using NationalInstruments.RemoteNativeTarget.DataTypes;
using NationalInstruments.RemoteNativeTarget.SystemModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.SourceModel
{
    internal sealed class HighLevelHelpers : IFpgaHighLevelHelper, IDeviceHighLevelHelper, IRealTimeTargetHighLevelHelper,
        IConnectorHighLevelHelper, INetworkInterfaceHighLevelHelper, IMxiConnectorHighLevelHelper
    {
        private static readonly XNamespace Spirit = "http://www.spiritconsortium.org/XMLSchema/SPIRIT/1.5";
        private readonly CatalogItemBuilder _builder;

        public HighLevelHelpers(CatalogItemBuilder builder)
        {
            _builder = builder;
        }

        public IProcess CreateRoot(KindName kind, string aliasName, string localName)
        {
            return _builder.CreateRootProcess(_builder.CreateCatalogItem(localName), aliasName, kind);
        }

        public IProcess BuildFpgaDevice(XPathNavigator xml, string localName, string aliasName, string modelName, KindName deviceKind, KindName targetKind, IEnumerable<Tuple<string, KindInfo>> socketKinds)
        {
            var root = CreateRoot(deviceKind, aliasName, localName);
            root.SetValue(Symbols.ModelName, modelName);
            return BuildFpgaChildProcess(xml, root, null, modelName, targetKind, socketKinds);
        }

        /// <summary>
        /// The XML is a Target element named by its target class, holding the FPGA part, Clock, IO and Socket
        /// elements; a socket's type picks its kind from <paramref name="socketKinds"/>.
        /// </summary>
        public IProcess BuildFpgaChildProcess(XPathNavigator xml, IProcess parent, string aliasName, string modelName, KindName targetKind, IEnumerable<Tuple<string, KindInfo>> socketKinds)
        {
            var targetElement = XElement.Parse(xml.SelectSingleNode("/Target").OuterXml);
            var targetClass = (string)targetElement.Attribute("name");
            var target = _builder.CreateProcess(parent, KindInfo.Find(targetKind), targetClass, aliasName);
            target.SetValue(Symbols.ModelName, modelName);
            target.SetValue(FpgaResourceSymbols.FpgaTargetInfo, new TargetInfo(targetClass, (string)targetElement.Element("FpgaPart")));
            foreach (var element in targetElement.Elements())
            {
                var name = (string)element.Attribute("name");
                switch (element.Name.LocalName)
                {
                    case "Clock":
                        var clock = _builder.CreateProcess(target, KindInfo.Get<ClockKind>(), name);
                        if (element.Attribute("alias") != null)
                        {
                            clock.SetValue(Symbols.DefaultAliasName, (string)element.Attribute("alias"));
                        }
                        break;
                    case "IO":
                        _builder.CreateProcess(target, KindInfo.Get<IOPortKind>(), name);
                        break;
                    case "Socket":
                        var kind = socketKinds.FirstOrDefault(s => s.Item1 == (string)element.Attribute("type"))?.Item2 ?? KindInfo.Get<ClipSocketKind>();
                        _builder.CreateProcess(target, kind, name);
                        break;
                }
            }
            return target;
        }

        /// <summary>
        /// The CLIP's display name is its model name; each port whose wire has a clock driver is a clock of the CLIP,
        /// the other ports are IO under its ClipIO; every clock starts unmapped in the VHDL mappings.
        /// </summary>
        public IProcess BuildRootClip(Stream ipxact, string catalogName, string aliasName, KindName clipKind)
        {
            var component = XDocument.Load(ipxact).Root;
            var clip = _builder.CreateRootProcess(_builder.CreateCatalogItem(catalogName), aliasName, clipKind);
            clip.SetValue(Symbols.ModelName, (string)component.Element(Spirit + "displayName"));
            var clipIO = _builder.CreateProcess(clip, KindInfo.Get<ClipIOKind>(), "ClipIO");
            var mappings = ImmutableDictionary<string, IProcess>.Empty;
            foreach (var port in component.Descendants(Spirit + "port"))
            {
                var name = (string)port.Element(Spirit + "name");
                if (port.Descendants(Spirit + "clockDriver").Any())
                {
                    _builder.CreateProcess(clip, KindInfo.Get<ClockKind>(), name);
                    mappings = mappings.Add(name, null);
                }
                else
                {
                    _builder.CreateProcess(clipIO, KindInfo.Get<IOPortKind>(), name);
                }
            }
            clip.SetValue(FpgaResourceSymbols.ClipVhdlMappings, mappings);
            return clip;
        }

        public IProcess AddRealTimeTarget(IProcess parent, KindInfo kind, string aliasName, string processName, TargetOperatingSystem operatingSystem, TargetProcessor processor)
        {
            var target = _builder.CreateProcess(parent, kind, processName, aliasName);
            target.SetValue(RemoteNativeTargetSymbols.OperatingSystem, operatingSystem);
            target.SetValue(RemoteNativeTargetSymbols.Processor, processor);
            return target;
        }

        public IProcess AddConnector(IProcess parent, XName connectorCatalogItem, string name, ConnectorDirection direction)
        {
            return _builder.CreateProcess(parent, KindInfo.Get<ConnectorKind>(), name);
        }

        public IProcess AddNetworkInterface(IProcess parent, string name, ConnectorDirection direction)
        {
            return _builder.CreateProcess(parent, KindInfo.Get<NetworkInterfaceKind>(), name);
        }

        public IEnumerable<IProcess> CreateMxiPorts(Collection<MxiConnectorConfigData> configs)
        {
            return configs.Select(config => _builder.CreateProcess(null, KindInfo.Get<MxiConnectorKind>(), config.Label)).ToList();
        }
    }
}
