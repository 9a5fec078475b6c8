/*
 * Resolves the dependency target for a clock that belongs to a USRP CLIP. The clock is grouped
 * with its CLIP when the ancestors match, and otherwise the FPGA base service decides.
 */
using System.Collections.Generic;
using NationalInstruments.Core;
using NationalInstruments.DataTypes;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.Usrp.SystemModel;

namespace NationalInstruments.Usrp.SystemDesigner.SystemModel
{
   internal class UsrpNameControlBoundPortServiceClock : FpgaContentNameControlBoundProcessServiceClock
   {
      public override QualifiedName GetResourceDependencyTarget(string resourceName)
      {
         if (Content is null
            || !string.Equals(this.CurrentResourceName, resourceName, System.StringComparison.OrdinalIgnoreCase))
         {
            return QualifiedName.Empty;
         }

         // Unlike the I/O service, this takes the clock's direct parent as the CLIP, giving the
         // chain clock, CLIP, slot, target.
         var clip = Content.Parent;
         var clipSlot = clip?.Parent;
         var target = clipSlot?.Parent;

         // Bundle this resource with the CLIP
         if (target != null
            && clip.IsKind<UsrpClipKind>()
            && target.IsKind<FpgaTargetKind>())
         {
            // For example, the aliases RIO0, MyClip and Clk40 give the path RIO0, MyClip, Clk40.
            return new QualifiedName(new List<string> { target.AliasName, clip.AliasName, Content.AliasName });
         }

         return base.GetResourceDependencyTarget(resourceName);
      }
   }
}
