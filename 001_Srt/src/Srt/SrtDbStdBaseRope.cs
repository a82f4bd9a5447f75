/*
 * Specialises the standard steel database for rope data, where materials are SrtSteelR objects and
 * combinations are SrtCombinationR objects, each held in a sortable binding list. It reports that
 * the material property count cannot be changed directly and that combinations cannot be allowed.
 * SetNewSteelPropCount rebuilds the whole material list, then points every combination at the
 * rebuilt entry that replaced its old material, so the two lists stay in step. Combinations pass
 * to and from a native SrtProfSteelComb record as raw floats at byte offsets 8, 12 and 16, and
 * both axial forces are scaled by KNFactor.
 */
using System;
using System.Collections.Generic;

namespace Srt
{
    internal abstract partial class SrtDbStdBaseRope
      : SrtDbStdBase
    {
        public SrtDbStdBaseRope()
        {

        }
        /// <summary>
        /// Always false for rope data, so callers that check it treat the property count as fixed
        /// here.
        /// </summary>
        public override Boolean AllowChangeMatPropCnt()
        {
            return false;
        }
        /// <summary>
        /// Records iNewCnt in Notes, then rebuilds every material and repoints the combinations.
        /// The Int16 cast has no range check, so in the default unchecked context 40000 would be
        /// stored as -25536.
        /// </summary>
        public override void SetNewSteelPropCount(Int32 iNewCnt)
        {
            // The old list must be captured before CreateNewMatContainer replaces m_Mats, because
            // the loop reads the old list while filling the new one.
            var mats = this.m_Mats;
            SrtSteelBase oldMat = null;
            SrtSteelBase newMat = null;
            Notes.iSteelPropCount = (Int16)(iNewCnt);
            CreateNewMatContainer();

            // Maps each old material object to its replacement. If the same object appears twice
            // in the old list, it gets two new copies, and the later copy wins the mapping.
            Dictionary<SrtMaterialBase, SrtMaterialBase> dict =
                new Dictionary<SrtMaterialBase, SrtMaterialBase>();
            foreach (SrtSteelBase mat in mats)
            {
                oldMat = mat;
                newMat = CreateNewSteel();
                this.m_Mats.Add(newMat);
                dict[oldMat] = newMat;
                newMat.m_Name = oldMat.m_Name;
                newMat.m_Norm = oldMat.m_Norm;
                // A level of properties is copied only when both the old and the new material are
                // of that type. Levels the new type lacks are dropped, and levels the old one
                // lacks keep the new object's defaults.
                if ((oldMat is SrtSteelT1) && (newMat is SrtSteelT1))
                {
                    var oldT1 = (SrtSteelT1)oldMat;
                    var newT1 = (SrtSteelT1)newMat;
                    newT1.YoungsModulus = oldT1.YoungsModulus;
                    newT1.ShearModulus = oldT1.ShearModulus;
                    newT1.Density = oldT1.Density;
                    // 1st limit
                    newT1.Tmin1 = oldT1.Tmin1;
                    newT1.Tmax1 = oldT1.Tmax1;
                    newT1.YieldStrength1 = oldT1.YieldStrength1;
                    newT1.TensileStrength1 = oldT1.TensileStrength1;
                    newT1.NormYieldStrength1 = oldT1.NormYieldStrength1;
                    newT1.Run1 = oldT1.Run1;
                }
                // 2nd limit
                if ((oldMat is SrtSteelT2) && (newMat is SrtSteelT2))
                {
                    var oldT2 = (SrtSteelT2)oldMat;
                    var newT2 = (SrtSteelT2)newMat;
                    newT2.Tmin2 = oldT2.Tmin2;
                    newT2.Tmax2 = oldT2.Tmax2;
                    newT2.YieldStrength2 = oldT2.YieldStrength2;
                    newT2.TensileStrength2 = oldT2.TensileStrength2;
                    newT2.NormYieldStrength2 = oldT2.NormYieldStrength2;
                    newT2.Run2 = oldT2.Run2;
                }
                // 3rd limit
                if ((oldMat is SrtSteelT3) && (newMat is SrtSteelT3))
                {
                    var oldT3 = (SrtSteelT3)oldMat;
                    var newT3 = (SrtSteelT3)newMat;
                    newT3.Tmin3 = oldT3.Tmin3;
                    newT3.Tmax3 = oldT3.Tmax3;
                    newT3.YieldStrength3 = oldT3.YieldStrength3;
                    newT3.TensileStrength3 = oldT3.TensileStrength3;
                    newT3.NormYieldStrength3 = oldT3.NormYieldStrength3;
                    newT3.Run3 = oldT3.Run3;
                }
                // 4th limit
                if ((oldMat is SrtSteelT4) && (newMat is SrtSteelT4))
                {
                    var oldT4 = (SrtSteelT4)oldMat;
                    var newT4 = (SrtSteelT4)newMat;
                    newT4.Tmin4 = oldT4.Tmin4;
                    newT4.Tmax4 = oldT4.Tmax4;
                    newT4.YieldStrength4 = oldT4.YieldStrength4;
                    newT4.TensileStrength4 = oldT4.TensileStrength4;
                    newT4.NormYieldStrength4 = oldT4.NormYieldStrength4;
                    newT4.Run4 = oldT4.Run4;
                }

            } // foreach mat
            // Every combination's material must be a key in dict. A material missing from the old
            // list makes the indexer throw KeyNotFoundException, and a null one throws
            // ArgumentNullException. Either leaves the materials rebuilt but the combinations only
            // partly repointed.
            foreach (SrtCombinationBase comb in this.m_Combs)
            {
                var oldMat2 = comb.m_Mat;
                var newMat2 = dict[oldMat2];
                comb.m_Mat = newMat2;
            } // foreach comb
            GC.KeepAlive(this);
        }

        public override Boolean CanCombBeAllowed()
        {
            return false;
        }
        /// <summary>
        /// Throws for every row, so callers should check CanCombBeAllowed first; it returns false
        /// here.
        /// </summary>
        public override void AllowComb(Int32 iRow, Boolean bAllow)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The float at offset 8 becomes Cost unchanged. Offsets 16 and 12 become AxialForce and
        /// NormAxialForce, both multiplied by KNFactor. To must be an SrtCombinationR, or the cast
        /// throws.
        /// </summary>
        protected override unsafe void ConvertToComb(SrtProfSteelComb* From, SrtCombinationBase To)
        {
            SrtCombinationR c = (SrtCombinationR)To;
            c.Cost = Module1.ToDouble(*(Single*)((Byte*)From + 8));
            Double n1 = Module1.ToDouble(*(Single*)((Byte*)From + 16));
            c.AxialForce = KNFactor * n1;
            Double nn1 = Module1.ToDouble(*(Single*)((Byte*)From + 12));
            c.NormAxialForce = KNFactor * nn1;
            GC.KeepAlive(this);
        }
        protected override SrtSteelBase CreateNewSteel()
        {
            return new SrtSteelR();
        }
        protected override SrtCombinationBase CreateNewComb()
        {
            return new SrtCombinationR();
        }
        /// <summary>
        /// The element type is kept consistent with CreateNewSteel and GetMatType, which both use
        /// SrtSteelR.
        /// </summary>
        protected override void CreateNewMatContainer()
        {
            this.m_Mats = new SortableBindingList<SrtSteelR>(bAllowEdit.Ref);
        }
        protected override void CreateNewCombContainer()
        {
            this.m_Combs = new SortableBindingList<SrtCombinationR>(bAllowEdit.Ref);
        }

        protected override Type GetMatType()
        {
            var result = typeof(SrtSteelR);
            GC.KeepAlive(this);
            return result;
        }

        protected override Type GetCombType()
        {
            var result = typeof(SrtCombinationR);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Inverse of ConvertToComb, using the same offsets and dividing by KNFactor. Narrowing to
        /// Single means values survive a round trip only to single precision.
        /// </summary>
        protected override unsafe void ConvertFromComb(SrtCombinationBase From, SrtProfSteelComb* To)
        {
            *((Single*)(((Byte*)To) + 8)) = (Single)((SrtCombinationR)From).Cost;
            Double n2 = ((SrtCombinationR)From).AxialForce / KNFactor;
            *((Single*)(((Byte*)To) + 16)) = (Single)(n2);
            Double nn2 = ((SrtCombinationR)From).NormAxialForce / KNFactor;
            *((Single*)(((Byte*)To) + 12)) = (Single)(nn2);
            GC.KeepAlive(this);
        }
    }

}
