// Stand-in for LabVIEW NXG, the host program that loads the plug-in: real-time targets, remote native
// target symbols and MXI connectors of the NXG SDK.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using NationalInstruments.DynamicProperties;
using NationalInstruments.RemoteNativeTarget.DataTypes;
using NationalInstruments.SourceModel;

namespace NationalInstruments.RealTime.SystemModel
{
    public class RealTimeTargetKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.RealTimeTarget", "http://www.ni.com/RealTime/SystemModel");
    }

    public interface IRealTimeTargetHighLevelHelper
    {
        IProcess AddRealTimeTarget(IProcess parent, KindInfo kind, string aliasName, string processName, TargetOperatingSystem operatingSystem, TargetProcessor processor);
    }
}

namespace NationalInstruments.RemoteNativeTarget.DataTypes
{
    public enum TargetOperatingSystem
    {
        Other,
        NILinuxRT32,
        NILinuxRT64,
    }

    public enum TargetProcessor
    {
        Unknown,
        Armv7,
        X64,
    }
}

namespace NationalInstruments.RemoteNativeTarget.SystemModel
{
    public static class RemoteNativeTargetSymbols
    {
        private const string Namespace = "http://www.ni.com/RemoteNativeTarget/SystemModel";

        public static readonly DynamicPropertySymbol<string> TargetAddress = DynamicPropertySymbol.CreateBuilder<string>("Process.TargetAddress", Namespace).ToSymbol();

        public static readonly DynamicPropertySymbol<bool> IsSecure = DynamicPropertySymbol.CreateBuilder<bool>("Process.IsSecure", Namespace).ToSymbol();

        public static readonly DynamicPropertySymbol<string> UserName = DynamicPropertySymbol.CreateBuilder<string>("Process.UserName", Namespace).ToSymbol();

        public static readonly DynamicPropertySymbol<string> Password = DynamicPropertySymbol.CreateBuilder<string>("Process.Password", Namespace).ToSymbol();

        public static readonly DynamicPropertySymbol<TargetOperatingSystem> OperatingSystem = DynamicPropertySymbol.CreateBuilder<TargetOperatingSystem>("Process.TargetOperatingSystem", Namespace).ToSymbol();

        public static readonly DynamicPropertySymbol<TargetProcessor> Processor = DynamicPropertySymbol.CreateBuilder<TargetProcessor>("Process.TargetProcessor", Namespace).ToSymbol();
    }
}

namespace NationalInstruments.SystemManagement
{
    public static class DiscoverySymbols
    {
        public static readonly DynamicPropertySymbol<bool> IsSystemController = DynamicPropertySymbol.CreateBuilder<bool>("Process.IsSystemController", "http://www.ni.com/SystemManagement").ToSymbol();
    }
}

namespace NationalInstruments.Mxi.SystemModel
{
    public class MxiConnectorKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.MxiConnector", MxiNamespace);

        internal const string MxiNamespace = "http://www.ni.com/Mxi.Framework.LabVIEW.Extensions/SystemModel";
    }

    public static class CopperG1X4ConnectorCatalogItem
    {
        public static readonly XName Name = XName.Get("CopperG1X4Def", MxiConnectorKind.MxiNamespace);
    }

    /// <summary>An MXI port to create: its connector catalog item and its label.</summary>
    public abstract class MxiConnectorConfigData
    {
        protected MxiConnectorConfigData(string connectorName, string label)
        {
            ConnectorName = connectorName;
            Label = label;
        }

        public string ConnectorName { get; }

        public string Label { get; }
    }

    public sealed class UpstreamMxiConnectorConfigData : MxiConnectorConfigData
    {
        public UpstreamMxiConnectorConfigData(string connectorName, string label)
            : base(connectorName, label)
        {
        }
    }

    public sealed class DownstreamMxiConnectorConfigData : MxiConnectorConfigData
    {
        public DownstreamMxiConnectorConfigData(string connectorName, string label, int index)
            : base(connectorName, label)
        {
            Index = index;
        }

        public int Index { get; }
    }

    public interface IMxiConnectorHighLevelHelper
    {
        /// <summary>Creates MXI ports, not yet under any parent.</summary>
        IEnumerable<IProcess> CreateMxiPorts(Collection<MxiConnectorConfigData> configs);
    }
}
