/*
 * Maps a USRP target class string to the folder of its FPGA target resources under the X310
 * resource directory; each recognized class selects one subfolder and any other string throws.
 */
using NationalInstruments.Core.IO;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.Usrp.Resources;
using System;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Utilities for working with USRP resources.
    /// </summary>
    public static class UsrpResourceUtilities
    {
        /// <summary>
        /// Target class strings must match these constants exactly, since Equals compares ordinally
        /// and is case-sensitive.
        /// </summary>
        public const string Usrp120BTargetClass = "USRP 294xR; 295xR 120 MSps";

        public const string Usrp200TargetClass = "USRP 294xR; 295xR 200 MSps";

        public const string UsrpTwinRxTargetClass = "USRP 2945; 2955";

        public const string DramFilesRelativePath = "DRAMFiles";

        /// <summary>
        /// Computed once, when the type is initialized, from the shared FPGA target resources
        /// directory.
        /// </summary>
        static readonly string X310ResourcesPath = LongPath.Combine(FpgaSystemDesignerConstants.FpgaTargetResourcesDirectory, "USRP", "X310");

        public static string GetTargetResourceFilePath(string targetClass)
        {
            string targetFolder;
            
            // A null targetClass throws NullReferenceException here, before the explicit throw is
            // reached.
            if (targetClass.Equals(Usrp120BTargetClass))
            {
                targetFolder = "120B";
            }
            else if (targetClass.Equals(Usrp200TargetClass))
            {
                targetFolder = "200";
            }
            else if (targetClass.Equals(UsrpTwinRxTargetClass))
            {
                targetFolder = "TwinRx";
            }
            else
            {
                throw new InvalidStateException("Invalid target class: " + targetClass);
            }

            // Example: "USRP 294xR; 295xR 200 MSps" gives X310ResourcesPath combined with "200".
            return LongPath.Combine(X310ResourcesPath, targetFolder);
        }
    }
}
