using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Srt
{
    /// <summary>
    /// Sorts a list by the value of one property. The list items are put into a vector of PosPtr
    /// entries, which the introsort in Module1 reorders with this class as its predicate, and the
    /// list is then refilled in that order.
    /// </summary>
    internal class PropertySorter
    {
        /// <summary>
        /// An item of the list being sorted and its position before the sort.
        /// </summary>
        internal struct PosPtr
        {
            public int iPos;
            public object Ptr;
        }

        private PropertyDescriptor m_Prop;

        public PropertySorter(PropertyDescriptor Prop)
        {
            m_Prop = Prop;
        }

        public PropertySorter(PropertySorter _Right)
        {
            m_Prop = _Right.m_Prop;
        }

        /// <summary>
        /// Orders by the property's value, ascending; equal values keep their earlier order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool op_FunctionCall(ref PosPtr _Left, ref PosPtr _Right)
        {
            int iRes = Comparer.Default.Compare(m_Prop.GetValue(_Left.Ptr), m_Prop.GetValue(_Right.Ptr));
            return iRes < 0 || (iRes == 0 && _Left.iPos < _Right.iPos);
        }

        public static void DoSort<T>(SortableBindingList<T> List, PropertyDescriptor Prop)
        {
            int iCnt = List.Count;
            cliext.impl.ContainerImpl Items = new cliext.impl.ContainerImpl(iCnt);
            for (int i = 0; i < iCnt; i++)
            {
                Items.at(i).iPos = i;
                Items.at(i).Ptr = List[i];
            }
            Module1.SortRange(Module1.ConvertIterator(Items.begin()), Module1.ConvertIterator(Items.end()), new PropertySorter(Prop));
            // The items are put back without a notice per item, and bound controls are told once
            // that the whole list changed.
            bool bRaise = List.RaiseListChangedEvents;
            List.RaiseListChangedEvents = false;
            try
            {
                for (int i = 0; i < iCnt; i++)
                    List[i] = (T)Items.at(i).Ptr;
            }
            finally
            {
                List.RaiseListChangedEvents = bRaise;
            }
            List.ResetBindings();
        }
    }
}
