/*
 * Provides a binding list whose sorting is switched on and off through a flag object, plus
 * serializable steel and combination record types whose public properties carry View and Units
 * attributes. SortableBindingList passes each sort request to PropertySorter.DoSort only while its
 * AllowSort flag's Value is true, and it records no sort state of its own. The steel types form an
 * inheritance chain: SrtSteelT2, T3 and T4 each add one more numbered set of six double properties
 * to what the type before them already holds. SrtSteelR sits beside T1 and declares only Name and
 * Norm. SrtCombination and SrtCombinationR both extend SrtCombinationBase with a Cost plus their
 * own extra values.
 */
using cliext;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Srt
{
    [Serializable]
    [DefaultMember("Item")]
    internal class SortableBindingList<T> : BindingList<T>, ISortAllowable
    {
        /// <summary>
        /// The list reads this through its Value at every query instead of copying it into a bool,
        /// so whatever the ValueRef holds at that moment decides whether sorting is offered.
        /// Because it is NonSerialized, deserialization does not restore it, and SetAllowSortRef
        /// has to supply it again before sorting is queried or applied.
        /// </summary>
        [NonSerialized]
        public ValueRef<bool> AllowSort;

        /// <summary>
        /// Comes from the current flag, so the same list can offer sorting at one moment and refuse
        /// it the next.
        /// </summary>
        protected override bool SupportsSortingCore
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return AllowSort.Value;
            }
        }

        /// <summary>
        /// Fixed at false, like the constant direction and null property below, because
        /// ApplySortCore reorders the items without recording what it sorted by. The list therefore
        /// never presents itself as sorted.
        /// </summary>
        protected override bool IsSortedCore
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return ListSortDirection.Ascending;
            }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return null;
            }
        }

        public SortableBindingList(ValueRef<bool> AllowSrt)
        {
            AllowSort = AllowSrt;
        }

        /// <summary>
        /// Replaces the flag object. From then on, SupportsSortingCore and ApplySortCore read the
        /// new object's Value.
        /// </summary>
        public virtual void SetAllowSortRef(ValueRef<bool> AllowSrt)
        {
            AllowSort = AllowSrt;
        }

        /// <summary>
        /// eDir is not passed on, so the resulting order depends only on Prop and on what
        /// PropertySorter.DoSort does with it. When the flag is false the call returns and leaves
        /// the list unchanged.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor Prop, ListSortDirection eDir)
        {
            if (AllowSort.Value)
            {
                PropertySorter.DoSort(this, Prop);
            }
        }

        /// <summary>
        /// Nothing to undo, because ApplySortCore keeps neither the earlier order nor any sort
        /// state.
        /// </summary>
        protected override void RemoveSortCore()
        {
        }
    }

    /// <summary>
    /// ToString returns the inherited m_Name, so any display that falls back on ToString shows the
    /// material name instead of the type name.
    /// </summary>
    [Serializable]
    internal class SrtSteelBase : SrtMaterialBase
    {
        /// <summary>
        /// Public field wrapped by the Norm properties of SrtSteelT1 and SrtSteelR, so the field
        /// and either property always give the same text.
        /// </summary>
        public string m_Norm;

        public override string ToString()
        {
            return m_Name;
        }
    }

    /// <summary>
    /// First level of the chain. Besides Name and Norm, it holds three material constants and the
    /// first numbered set of six values, Tmin1 through Run1. Every property stores straight into
    /// its private field with no checks, so any double is accepted, including negative values and
    /// NaN.
    /// </summary>
    [Serializable]
    internal class SrtSteelT1 : SrtSteelBase
    {
        private double m_YoungsModulus;

        private double m_ShearModulus;

        private double m_Density;

        private double m_Tmin1;

        private double m_Tmax1;

        private double m_YieldStrength1;

        private double m_TensileStrength1;

        private double m_NormYieldStrength1;

        private double m_Run1;

        /// <summary>
        /// Reads and writes the inherited m_Name, the same field ToString returns, so renaming an
        /// object also changes its displayed text.
        /// </summary>
        [View(0, 261, 180)]
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        [View(1, 240, 241)]
        public string Norm
        {
            get
            {
                return m_Norm;
            }
            set
            {
                m_Norm = value;
            }
        }

        /// <summary>
        /// Each Units attribute names a category and a quantity. The moduli and all strength and
        /// Run values share the StressLimit pair, while Density uses its own pair and the Tmin/Tmax
        /// values use the Cross Section Dimensions pair.
        /// </summary>
        [Units("Material properties", "StressLimit")]
        [View(2, 321)]
        public double YoungsModulus
        {
            get
            {
                return m_YoungsModulus;
            }
            set
            {
                m_YoungsModulus = value;
            }
        }

        [View(3, 322)]
        [Units("Material properties", "StressLimit")]
        public double ShearModulus
        {
            get
            {
                return m_ShearModulus;
            }
            set
            {
                m_ShearModulus = value;
            }
        }

        [Units("Material properties", "Density")]
        [View(4, 323)]
        public double Density
        {
            get
            {
                return m_Density;
            }
            set
            {
                m_Density = value;
            }
        }

        /// <summary>
        /// Across the whole chain, the first View argument counts up: 5 to 10 for this set, 11 to
        /// 16 in T2, and up to 28 in T4. The second argument repeats 242 through 247 for every set,
        /// so the sets differ only in the first argument.
        /// </summary>
        [Units("Cross Section", "Dimensions")]
        [View(5, 242)]
        public double Tmin1
        {
            get
            {
                return m_Tmin1;
            }
            set
            {
                m_Tmin1 = value;
            }
        }

        [Units("Cross Section", "Dimensions")]
        [View(6, 243)]
        public double Tmax1
        {
            get
            {
                return m_Tmax1;
            }
            set
            {
                m_Tmax1 = value;
            }
        }

        [Units("Material properties", "StressLimit")]
        [View(7, 244)]
        public double YieldStrength1
        {
            get
            {
                return m_YieldStrength1;
            }
            set
            {
                m_YieldStrength1 = value;
            }
        }

        [Units("Material properties", "StressLimit")]
        [View(8, 245)]
        public double TensileStrength1
        {
            get
            {
                return m_TensileStrength1;
            }
            set
            {
                m_TensileStrength1 = value;
            }
        }

        [Units("Material properties", "StressLimit")]
        [View(9, 246)]
        public double NormYieldStrength1
        {
            get
            {
                return m_NormYieldStrength1;
            }
            set
            {
                m_NormYieldStrength1 = value;
            }
        }

        [Units("Material properties", "StressLimit")]
        [View(10, 247)]
        public double Run1
        {
            get
            {
                return m_Run1;
            }
            set
            {
                m_Run1 = value;
            }
        }
    }

    /// <summary>
    /// Adds the second numbered set on top of everything in SrtSteelT1, so an object of this type
    /// carries both sets. T3 and T4 extend it the same way.
    /// </summary>
    [Serializable]
    internal class SrtSteelT2 : SrtSteelT1
    {
        private double m_Tmin2;

        private double m_Tmax2;

        private double m_YieldStrength2;

        private double m_TensileStrength2;

        private double m_NormYieldStrength2;

        private double m_Run2;

        [Units("Cross Section", "Dimensions")]
        [View(11, 242)]
        public double Tmin2
        {
            get
            {
                return m_Tmin2;
            }
            set
            {
                m_Tmin2 = value;
            }
        }

        [Units("Cross Section", "Dimensions")]
        [View(12, 243)]
        public double Tmax2
        {
            get
            {
                return m_Tmax2;
            }
            set
            {
                m_Tmax2 = value;
            }
        }

        [Units("Material properties", "StressLimit")]
        [View(13, 244)]
        public double YieldStrength2
        {
            get
            {
                return m_YieldStrength2;
            }
            set
            {
                m_YieldStrength2 = value;
            }
        }

        [Units("Material properties", "StressLimit")]
        [View(14, 245)]
        public double TensileStrength2
        {
            get
            {
                return m_TensileStrength2;
            }
            set
            {
                m_TensileStrength2 = value;
            }
        }

        [Units("Material properties", "StressLimit")]
        [View(15, 246)]
        public double NormYieldStrength2
        {
            get
            {
                return m_NormYieldStrength2;
            }
            set
            {
                m_NormYieldStrength2 = value;
            }
        }

        [Units("Material properties", "StressLimit")]
        [View(16, 247)]
        public double Run2
        {
            get
            {
                return m_Run2;
            }
            set
            {
                m_Run2 = value;
            }
        }
    }

    /// <summary>
    /// Third numbered set, with View first arguments 17 to 22 and the same second arguments as the
    /// earlier sets.
    /// </summary>
    [Serializable]
    internal class SrtSteelT3 : SrtSteelT2
    {
        private double m_Tmin3;

        private double m_Tmax3;

        private double m_YieldStrength3;

        private double m_TensileStrength3;

        private double m_NormYieldStrength3;

        private double m_Run3;

        [Units("Cross Section", "Dimensions")]
        [View(17, 242)]
        public double Tmin3
        {
            get
            {
                return m_Tmin3;
            }
            set
            {
                m_Tmin3 = value;
            }
        }

        /// <summary>
        /// Here and in several T3 and T4 properties, the Units and View attributes appear in the
        /// reverse order. Both orders attach the same attributes to the property.
        /// </summary>
        [View(18, 243)]
        [Units("Cross Section", "Dimensions")]
        public double Tmax3
        {
            get
            {
                return m_Tmax3;
            }
            set
            {
                m_Tmax3 = value;
            }
        }

        [Units("Material properties", "StressLimit")]
        [View(19, 244)]
        public double YieldStrength3
        {
            get
            {
                return m_YieldStrength3;
            }
            set
            {
                m_YieldStrength3 = value;
            }
        }

        [View(20, 245)]
        [Units("Material properties", "StressLimit")]
        public double TensileStrength3
        {
            get
            {
                return m_TensileStrength3;
            }
            set
            {
                m_TensileStrength3 = value;
            }
        }

        [Units("Material properties", "StressLimit")]
        [View(21, 246)]
        public double NormYieldStrength3
        {
            get
            {
                return m_NormYieldStrength3;
            }
            set
            {
                m_NormYieldStrength3 = value;
            }
        }

        [View(22, 247)]
        [Units("Material properties", "StressLimit")]
        public double Run3
        {
            get
            {
                return m_Run3;
            }
            set
            {
                m_Run3 = value;
            }
        }
    }

    /// <summary>
    /// Fourth and last numbered set, with View first arguments 23 to 28. A T4 object therefore
    /// holds 24 numbered values plus the three material constants from T1.
    /// </summary>
    [Serializable]
    internal class SrtSteelT4 : SrtSteelT3
    {
        private double m_Tmin4;

        private double m_Tmax4;

        private double m_YieldStrength4;

        private double m_TensileStrength4;

        private double m_NormYieldStrength4;

        private double m_Run4;

        [Units("Cross Section", "Dimensions")]
        [View(23, 242)]
        public double Tmin4
        {
            get
            {
                return m_Tmin4;
            }
            set
            {
                m_Tmin4 = value;
            }
        }

        [Units("Cross Section", "Dimensions")]
        [View(24, 243)]
        public double Tmax4
        {
            get
            {
                return m_Tmax4;
            }
            set
            {
                m_Tmax4 = value;
            }
        }

        [View(25, 244)]
        [Units("Material properties", "StressLimit")]
        public double YieldStrength4
        {
            get
            {
                return m_YieldStrength4;
            }
            set
            {
                m_YieldStrength4 = value;
            }
        }

        [View(26, 245)]
        [Units("Material properties", "StressLimit")]
        public double TensileStrength4
        {
            get
            {
                return m_TensileStrength4;
            }
            set
            {
                m_TensileStrength4 = value;
            }
        }

        [View(27, 246)]
        [Units("Material properties", "StressLimit")]
        public double NormYieldStrength4
        {
            get
            {
                return m_NormYieldStrength4;
            }
            set
            {
                m_NormYieldStrength4 = value;
            }
        }

        [View(28, 247)]
        [Units("Material properties", "StressLimit")]
        public double Run4
        {
            get
            {
                return m_Run4;
            }
            set
            {
                m_Run4 = value;
            }
        }
    }

    /// <summary>
    /// Sibling of SrtSteelT1 under SrtSteelBase that declares only Name and Norm. Its Name has
    /// View(0, 0, 280) where T1 uses View(0, 261, 180), while its Norm attributes match T1's
    /// exactly.
    /// </summary>
    [Serializable]
    internal class SrtSteelR : SrtSteelBase
    {
        [View(0, 0, 280)]
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        [View(1, 240, 241)]
        public string Norm
        {
            get
            {
                return m_Norm;
            }
            set
            {
                m_Norm = value;
            }
        }
    }

    /// <summary>
    /// Extends SrtCombinationBase with a cost and an allowed flag. Its View first arguments start
    /// at 2, as in SrtCombinationR.
    /// </summary>
    [Serializable]
    internal class SrtCombination : SrtCombinationBase
    {
        /// <summary>
        /// The fields start at zero and false, so a new combination has no cost and is not allowed
        /// until they are set.
        /// </summary>
        private double m_Cost;

        private bool m_Allowed;

        [View(2, 254, 255)]
        public double Cost
        {
            get
            {
                return m_Cost;
            }
            set
            {
                m_Cost = value;
            }
        }

        /// <summary>
        /// The bool getter and setter are marshalled as a single byte (UnmanagedType.U1) when
        /// passed to unmanaged code.
        /// </summary>
        [View(3, 252, 253)]
        public bool Allowed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_Allowed;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_Allowed = value;
            }
        }
    }

    /// <summary>
    /// Counterpart of SrtCombination with an axial force and a norm axial force in place of the
    /// allowed flag. Cost has the same View arguments in both types, and the two force values share
    /// the ForceLimit units pair.
    /// </summary>
    [Serializable]
    internal class SrtCombinationR : SrtCombinationBase
    {
        private double m_Cost;

        private double m_AxialForce;

        private double m_NormAxialForce;

        [View(2, 254, 255)]
        public double Cost
        {
            get
            {
                return m_Cost;
            }
            set
            {
                m_Cost = value;
            }
        }

        [Units("Material properties", "ForceLimit")]
        [View(3, 282)]
        public double AxialForce
        {
            get
            {
                return m_AxialForce;
            }
            set
            {
                m_AxialForce = value;
            }
        }

        [View(4, 281)]
        [Units("Material properties", "ForceLimit")]
        public double NormAxialForce
        {
            get
            {
                return m_NormAxialForce;
            }
            set
            {
                m_NormAxialForce = value;
            }
        }
    }
}
