using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// This <see langword="class" /> manages the full FPGA support USRP System Model catalog.
    /// </summary>
    public static class UsrpCatalogItems
    {
        /// <summary>
        /// XName instances are atomized, so the same local name in this namespace always yields the
        /// same object, and comparison works by reference. For example, "USRP-2940R" gives the name
        /// USRP-2940R in the system model namespace.
        /// </summary>
        internal static XName GetUsrpCatalogName(string name)
        {
            return XName.Get(name, UsrpSystemModelNamespaceSchema.XmlNamespaceName);
        }

        /// <summary>
        /// Gets the USRP RIO Name/Alias pairs.
        /// </summary>
        /// <value>The usrp rio name alias values.</value>
        public static IEnumerable<UsrpTargetInfo> FpgaUsrpRioNameAliasValues
        {
            get
            {
                // The order is 40, 120, 160, then RT 160 targets. The 80 MHz, 100 MHz and X400
                // lists are not included. Concat is lazy, so the arrays are read only when the
                // result is enumerated.
                return FpgaUsrpRio40NameAliasValues.Concat(FpgaUsrpRio120NameAliasValues.Concat(FpgaUsrpRio160NameAliasValues.Concat(RealTimeFpgaUsrpRio160NameAliasValues)));
            }
        }

        /// <summary>
        /// Gets the USRP 40MHz RIO Name/Alias pairs.
        /// </summary>
        /// <value>The usrp 40 MHz rio name alias values.</value>
        public static IEnumerable<UsrpTargetInfo> FpgaUsrpRio40NameAliasValues
        {
            // Returns the backing array typed as a sequence, as the other list getters do.
            get { return _fpgaUsrpRio40NameAliasValues; }
        }

        /// <summary>
        /// Gets the USRP 80 MHz RIO Name/Alias pairs.
        /// </summary>
        /// <value>The usrp 80 MHz rio name alias values.</value>
        public static IEnumerable<UsrpTargetInfo> FpgaUsrpRio80NameAliasValues
        {
            get { return _fpgaUsrpRio80NameAliasValues; }
        }

        /// <summary>
        /// Gets the USRP 100 MHz RIO Name/Alias pairs.
        /// </summary>
        /// <value>The usrp 100 MHz rio name alias values.</value>
        public static IEnumerable<UsrpTargetInfo> FpgaUsrpRio100NameAliasValues
        {
            get { return _fpgaUsrpRio100NameAliasValues; }
        }

        /// <summary>
        /// Gets the USRP 120 MHz RIO Name/Alias pairs.
        /// </summary>
        /// <value>The usrp 120 MHz rio name alias values.</value>
        public static IEnumerable<UsrpTargetInfo> FpgaUsrpRio120NameAliasValues
        {
            get { return _fpgaUsrpRio120NameAliasValues; }
        }

        /// <summary>
        /// Gets the USRP 160 MHz RIO Name/Alias pairs.
        /// </summary>
        /// <value>The usrp 160 MHz rio name alias values.</value>
        public static IEnumerable<UsrpTargetInfo> FpgaUsrpRio160NameAliasValues
        {
            get { return _fpgaUsrpRio160NameAliasValues; }
        }

        /// <summary>
        /// Gets the USRP FPGA on RT 160 MHz RIO Name/Alias pairs.
        /// </summary>
        /// <value>The usrp FPGA on RT 160 MHz rio name alias values.</value>
        public static IEnumerable<UsrpTargetInfo> RealTimeFpgaUsrpRio160NameAliasValues
        {
            get { return _realTimeFpgaUsrpRio160NameAliasValues; }
        }

        /// <summary>
        /// Gets the USRP X400 Name/Alias pairs.
        /// </summary>
        /// <value>The usrp rio name alias values.</value>
        public static IEnumerable<UsrpTargetInfo> FpgaUsrpX400NameAliasValues
        {
            get { return _fpgaUsrpX400NameAliasValues; }
        }

        /// <summary>
        /// Gets the USRP RIO fpga name values.
        /// </summary>
        /// <value>The fpga usrp rio X name values.</value>
        public static IEnumerable<XName> FpgaUsrpRioXNameValues
        {
            get
            {
                // Projects only the 40 MHz list.
                return FpgaUsrpRio40NameAliasValues.Select(n => n.CatalogXName);
            }
        }

        /// <summary>
        /// Gets the USRP 80 MHz RIO fpga name values.
        /// </summary>
        /// <value>The fpga usrp 80 MHz rio X name values.</value>
        public static IEnumerable<XName> FpgaUsrpRio80XNameValues
        {
            get
            {
                // The projection is lazy and recomputed on each enumeration. Equal names come back
                // as the same atomized XName.
                return FpgaUsrpRio80NameAliasValues.Select(n => n.CatalogXName);
            }
        }

        /// <summary>
        /// Gets the USRP 120 MHz RIO fpga name values.
        /// </summary>
        /// <value>The fpga usrp 120 MHz rio X name values.</value>
        public static IEnumerable<XName> FpgaUsrpRio120XNameValues
        {
            get
            {
                return FpgaUsrpRio120NameAliasValues.Select(n => n.CatalogXName);
            }
        }

        /// <summary>
        /// Gets the USRP 160 MHz RIO fpga name values.
        /// </summary>
        /// <value>The fpga usrp 160 MHz rio X name values.</value>
        public static IEnumerable<XName> FpgaUsrpRio160XNameValues
        {
            get
            {
                return FpgaUsrpRio160NameAliasValues.Select(n => n.CatalogXName);
            }
        }

        /// <summary>
        /// Gets the USRP FPGA on RT 160 MHz RIO fpga name values.
        /// </summary>
        /// <value>The fpga usrp FPGA on RT 160 MHz rio X name values.</value>
        public static IEnumerable<XName> RealTimeFpgaUsrpRio160XNameValues
        {
            get
            {
                return RealTimeFpgaUsrpRio160NameAliasValues.Select(n => n.CatalogXName);
            }
        }

        // REMARK: Do not change the enumeration of these names.
        // Catalog Name,                                Catalog Display Name                                                                                         , Catalog Alias                                     , DeviceIds
        private static readonly UsrpTargetInfo[] _fpgaUsrpRio40NameAliasValues = new[]
                                                                         {
                                                                             new UsrpTargetInfo(Usrp2940RCatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2940DisplayName, Resources.LocalizedStrings.Usrp2940ShortName, Usrp2940RCatalogItem.ProductIds),
                                                                             new UsrpTargetInfo(Usrp2942RCatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2942DisplayName, Resources.LocalizedStrings.Usrp2942ShortName, Usrp2942RCatalogItem.ProductIds),
                                                                             new UsrpTargetInfo(Usrp2943RCatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2943DisplayName, Resources.LocalizedStrings.Usrp2943ShortName, new Collection<int> { Usrp2943RCatalogItem.LegacyProductId, Usrp2943RCatalogItem.ProductId }),
                                                                             new UsrpTargetInfo(Usrp2950RCatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2950DisplayName, Resources.LocalizedStrings.Usrp2950ShortName, new Collection<int> { Usrp2950RCatalogItem.LegacyProductId, Usrp2950RCatalogItem.ProductId }),
                                                                             new UsrpTargetInfo(Usrp2952RCatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2952DisplayName, Resources.LocalizedStrings.Usrp2952ShortName, new Collection<int> { Usrp2952RCatalogItem.LegacyProductId, Usrp2952RCatalogItem.ProductId }),
                                                                             new UsrpTargetInfo(Usrp2953RCatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2953DisplayName, Resources.LocalizedStrings.Usrp2953ShortName, new Collection<int> { Usrp2953RCatalogItem.LegacyProductId, Usrp2953RCatalogItem.ProductId }),
                                                                         };

        /// <summary>
        /// These static arrays are built once, when the class first initializes, so display and
        /// short names are captured from the resources at that moment. Entries in this list take a
        /// single product id.
        /// </summary>
        private static readonly UsrpTargetInfo[] _fpgaUsrpRio80NameAliasValues = new[]
                                                                         {
                                                                             new UsrpTargetInfo(Usrp2945CatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2945Clock200DisplayName, Resources.LocalizedStrings.Usrp2945Clock200ShortName, Usrp2945CatalogItem.ProductId),
                                                                             new UsrpTargetInfo(Usrp2955CatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2955Clock200DisplayName, Resources.LocalizedStrings.Usrp2955Clock200ShortName, Usrp2955CatalogItem.ProductId),
                                                                         };

        /// <summary>
        /// This list has a getter but no XName projection, and it is not part of
        /// FpgaUsrpRioNameAliasValues.
        /// </summary>
        private static readonly UsrpTargetInfo[] _fpgaUsrpRio100NameAliasValues = new[]
                                                                         {
                                                                             new UsrpTargetInfo(UsrpPrototypeCatalogItem.Name.LocalName, Resources.LocalizedStrings.UsrpPrototypeClock200DisplayName, Resources.LocalizedStrings.UsrpPrototypeClock200ShortName, UsrpPrototypeCatalogItem.ProductId)
                                                                         };

        /// <summary>
        /// Each entry lists its legacy id before its current id. Both ids are matched, and
        /// ProductIdentifiers yields them in that order.
        /// </summary>
        private static readonly UsrpTargetInfo[] _fpgaUsrpRio120NameAliasValues = new[]
                                                                         {
                                                                             new UsrpTargetInfo(Usrp2940R120CatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2940Clock200DisplayName, Resources.LocalizedStrings.Usrp2940Clock200ShortName, new Collection<int> { Usrp2940R120CatalogItem.LegacyProductId, Usrp2940R120CatalogItem.ProductId }),
                                                                             new UsrpTargetInfo(Usrp2942R120CatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2942Clock200DisplayName, Resources.LocalizedStrings.Usrp2942Clock200ShortName, new Collection<int> { Usrp2942R120CatalogItem.LegacyProductId, Usrp2942R120CatalogItem.ProductId }),
                                                                             new UsrpTargetInfo(Usrp2943R120CatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2943Clock200DisplayName, Resources.LocalizedStrings.Usrp2943Clock200ShortName, new Collection<int> { Usrp2943R120CatalogItem.LegacyProductId, Usrp2943R120CatalogItem.ProductId }),
                                                                             new UsrpTargetInfo(Usrp2950R120CatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2950Clock200DisplayName, Resources.LocalizedStrings.Usrp2950Clock200ShortName, new Collection<int> { Usrp2950R120CatalogItem.LegacyProductId, Usrp2950R120CatalogItem.ProductId }),
                                                                             new UsrpTargetInfo(Usrp2952R120CatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2952Clock200DisplayName, Resources.LocalizedStrings.Usrp2952Clock200ShortName, new Collection<int> { Usrp2952R120CatalogItem.LegacyProductId, Usrp2952R120CatalogItem.ProductId }),
                                                                             new UsrpTargetInfo(Usrp2953R120CatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2953Clock200DisplayName, Resources.LocalizedStrings.Usrp2953Clock200ShortName, new Collection<int> { Usrp2953R120CatalogItem.LegacyProductId, Usrp2953R120CatalogItem.ProductId }),
                                                                         };

        private static readonly UsrpTargetInfo[] _fpgaUsrpRio160NameAliasValues = new[]
                                                                         {
                                                                             new UsrpTargetInfo(Usrp2944RCatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2944Clock200DisplayName, Resources.LocalizedStrings.Usrp2944Clock200ShortName, Usrp2944RCatalogItem.ProductId),
                                                                             new UsrpTargetInfo(Usrp2954RCatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2954Clock200DisplayName, Resources.LocalizedStrings.Usrp2954Clock200ShortName, Usrp2954RCatalogItem.ProductId),
                                                                         };

        private static readonly UsrpTargetInfo[] _realTimeFpgaUsrpRio160NameAliasValues = new[]
                                                                         {
                                                                             new UsrpTargetInfo(Usrp2974CatalogItem.Name.LocalName, Resources.LocalizedStrings.Usrp2974Clock200DisplayName, Resources.LocalizedStrings.Usrp2974Clock200ShortName, Usrp2974CatalogItem.ProductId),
                                                                         };

        /// <summary>
        /// Only its own getter exposes this list. It has no XName projection and is not in the
        /// combined list.
        /// </summary>
        private static readonly UsrpTargetInfo[] _fpgaUsrpX400NameAliasValues = new[]
                                                                         {
                                                                             new UsrpTargetInfo(UsrpX410CatalogItem.Name.LocalName, Resources.LocalizedStrings.UsrpX410DisplayName, Resources.LocalizedStrings.UsrpX410ShortName, UsrpX410CatalogItem.ProductId),
                                                                         };
    }

    /// <summary>
    /// Represents metadata about a given Usrp Rio target.
    /// </summary>
    public class UsrpTargetInfo
    {
        /// <summary>
        /// Derives CatalogXName from catalogName and starts an empty id list, which the other
        /// constructors fill. A target built through this overload alone has no product
        /// identifiers.
        /// </summary>
        internal UsrpTargetInfo(string catalogName, string displayName, string shortName)
        {
            CatalogName = catalogName;
            DisplayName = displayName;
            ShortName = shortName;
            CatalogXName = UsrpCatalogItems.GetUsrpCatalogName(catalogName);
            _deviceIds = new Collection<int>();
        }

        /// <summary>
        /// The chained constructor runs first, so _deviceIds exists before AddRange appends the ids
        /// in the order given.
        /// </summary>
        internal UsrpTargetInfo(string catalogName, string displayName, string shortName, IEnumerable<int> deviceIds)
            : this(catalogName, displayName, shortName)
        {
            _deviceIds.AddRange(deviceIds);
        }

        internal UsrpTargetInfo(string catalogName, string displayName, string shortName, int deviceId)
            : this(catalogName, displayName, shortName)
        {
            _deviceIds.Add(deviceId);
        }

        /// <summary>
        /// The name of this System Model catalog item; may be used as a key to uniquely identify.
        /// </summary>
        public string CatalogName { get; }

        /// <summary>
        /// The <see cref="XName" /> of this System Model catalog item; may be used as a key to uniquely identify.
        /// </summary>
        public XName CatalogXName { get; }

        /// <summary>
        /// The fully descriptive display name of this System Model catalog item.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// The shortened display name of this System Model catalog item.
        /// </summary>
        public string ShortName { get; }

        /// <summary>
        /// Gets the product identifiers.
        /// </summary>
        /// <value>The product identifiers.</value>
        public IEnumerable<HardwareIdentifier> ProductIdentifiers
        {
            // Identifiers are built fresh on every enumeration, and all share one bus type and
            // vendor id. For ids {legacy, current} this yields two identifiers that differ only in
            // the product id.
            get { return _deviceIds.Select(i => new HardwareIdentifier(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, i)); }
        }

        /// <summary>
        /// Only the constructors add to this list. Outside code sees it only through
        /// ProductIdentifiers.
        /// </summary>
        private readonly Collection<int> _deviceIds;
    }
}
