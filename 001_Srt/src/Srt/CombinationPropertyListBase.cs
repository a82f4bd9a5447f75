/*
 * Keeps the values of user-defined columns for a combination row and presents them as one property
 * set, with the fixed properties of SrtCombinationBase first and the columns after them.
 * PropertyList holds one value per PropertyListItemDescriptor, at the same index.
 * SetPropertyDescriptions fills both lists on a new object, while RestorePropertyDescriptions only
 * reattaches columns to values already loaded. The insert, delete and type-change calls follow
 * edits of the column list, and PropertyListDescriptor reads and writes single values by index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.Serialization;
namespace Srt {
    abstract class CombinationPropertyListBase:CombinationTypeDescriptor, IPropertyList, System.Runtime.Serialization.ISerializable, System.IDisposable {
        public List<Object> PropertyList;
        [NonSerialized]
        protected List<PropertyListItemDescriptor> m_PropDescr = null;
        /// <summary>
        /// Read once per type and shared by every instance; GetProperties lists these before the
        /// user columns.
        /// </summary>
        [NonSerialized]
        protected static PropertyDescriptor[] m_s_BaseProps;

        static CombinationPropertyListBase() {


            PropertyDescriptorCollection Props = TypeDescriptor.GetProperties(typeof(SrtCombinationBase));
            m_s_BaseProps = new PropertyDescriptor[Props.Count];
            for (int i = 0, n = Props.Count; i < n; i++) {
                PropertyDescriptor D = Props[i];
                m_s_BaseProps[i] = D;
            }
        }
        /// <summary>
        /// Set Property Descriptions
        /// </summary>
        public virtual void SetPropertyDescriptions(List<PropertyListItemDescriptor> Descrs) {
            // Replaces any earlier values with one default per column, e.g. "", 0 or 0.0 for a
            // string, int or double column.
            m_PropDescr = Descrs;
            PropertyList = new List<Object>(Descrs.Count);
            for (int i = 0; i < m_PropDescr.Count; i++) {
                PropertyList.Add(m_PropDescr[i].CreateValue());
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Keeps PropertyList as it was loaded, so its values must already be in column order.
        /// </summary>
        public virtual void RestorePropertyDescriptions(List<PropertyListItemDescriptor> Descrs) {
            m_PropDescr = Descrs;
        }
        /// <summary>
        /// Insert new property at iIndex position
        /// </summary>
        public virtual void InsertProperty(int iIndex) {
            // The column at iIndex must already exist. With 4 columns and 3 values, iIndex 3
            // appends; an index outside the columns throws IndexOutOfRangeException.
            if (iIndex >= 0 && iIndex < m_PropDescr.Count) {
                Object Val;
                if (iIndex < PropertyList.Count) {
                    PropertyList.Insert(iIndex, m_PropDescr[iIndex].CreateValue());
                } else {
                    Val = m_PropDescr[iIndex].CreateValue();
                    PropertyList.Add(Val);
                }
                GC.KeepAlive(this);
            } else throw new IndexOutOfRangeException();
        }

        /// <summary>
        /// A failed parse gives the new type's default, so "12" becomes 12 for an int column but
        /// "abc" becomes 0.
        /// </summary>
        public virtual void ChangePropertyType(int iIndex) {
            Object Val = PropertyList[iIndex];
            Val = m_PropDescr[iIndex].ConvertValue(Val);
            PropertyList[iIndex] = Val;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Removes only the value; m_PropDescr is left unchanged here.
        /// </summary>
        public virtual void DeleteProperty(int iIndex) {
            PropertyList.RemoveAt(iIndex);
            GC.KeepAlive(this);
        }

        public virtual int GetBasePropCount() {
            return m_s_BaseProps.Length;
        }

        protected virtual void Dispose(bool A_0) {
            if (A_0) {
                foreach (Object Val in PropertyList) {
                    IDisposable D = Val as IDisposable;
                    if (!Object.ReferenceEquals(D, null)) {
                        D.Dispose();
                    }
                }
                IDisposable D1 = PropertyList as IDisposable;
                if (!Object.ReferenceEquals(D1, null)) {
                    D1.Dispose();
                }
            }
            GC.KeepAlive(this);
        }

        public override PropertyDescriptorCollection GetProperties() {
            PropertyDescriptorCollection coll = new PropertyDescriptorCollection(m_s_BaseProps);
            for (int i = 0; i < m_PropDescr.Count; i++) {
                PropertyListItemDescriptor D = m_PropDescr[i];
                coll.Add(D.m_Descr);
            }
            GC.KeepAlive(this);
            return coll;
        }


        /// <summary>
        /// An out-of-range index gives an empty string instead of throwing, so missing values show
        /// as blanks.
        /// </summary>
        public virtual Object GetPropertyList(int iIndex) {
            Object Res;
            if (iIndex >= 0 && iIndex < PropertyList.Count) {
                Res = PropertyList[iIndex];
            } else {
                Res = "";
            }
            GC.KeepAlive(this);
            return Res;
        }

        /// <summary>
        /// The runtime type must match exactly: a boxed long for an int column throws, and a null
        /// value fails in GetType.
        /// </summary>
        public virtual void SetPropertyList(int iIndex, Object NewVal) {
            Type Tp;
            Tp = m_PropDescr[iIndex].GetValueType();
            if (NewVal.GetType() != Tp) {
                throw new InvalidOperationException();
            } else {
                PropertyList[iIndex] = NewVal;
            }
            GC.KeepAlive(this);
        }
        #region IDisposable Members

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #endregion

    }



}
