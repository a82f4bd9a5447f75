/*
 * Lets user-defined columns appear to System.ComponentModel as ordinary properties, so grids and
 * property views can show them. PropertyData carries a column's name, description, value kind and
 * positions. PropertyListItemDescriptor wraps that data, builds the matching
 * PropertyListDescriptor, creates default values and converts values when the kind changes.
 * PropertyListDescriptor holds no value itself: it reads and writes by index through IPropertyList
 * on the row object. SimplePropertyDescriptor supplies behaviour shared by such descriptors:
 * writable, never reset and always serialized.
 */
using System;
using System.ComponentModel;

namespace Srt {
    /// <summary>
    /// Base for descriptors of properties without a backing member. The type is given at
    /// construction and reported as PropertyType.
    /// </summary>
    abstract class SimplePropertyDescriptor : PropertyDescriptor {
        public Type DescribedType;

        public SimplePropertyDescriptor(string Name, Type DecrT)
            : base(Name, null) {
            DescribedType = DecrT;
        }

        public override bool CanResetValue(object A_0) {
            return false;
        }

        /// <summary>
        /// Not bound to one component type; reading this property throws InvalidOperationException.
        /// </summary>
        public override Type ComponentType {
            get { throw new InvalidOperationException(); }
        }

        public override bool IsReadOnly {
            get { return false; }
        }

        public override Type PropertyType {
            get { return DescribedType; }
        }

        /// <summary>
        /// Reset is not supported, in line with CanResetValue returning false.
        /// </summary>
        public override void ResetValue(object A_0) {
            throw new InvalidOperationException();
        }

        public override bool ShouldSerializeValue(object A_0) {
            return true;
        }

    }
    /// <summary>
    /// Describes one user column by its position in a row's value list. Name and type come from the
    /// column's PropertyData.
    /// </summary>
    class PropertyListDescriptor : SimplePropertyDescriptor {
        /// <summary>
        /// Position in the row's PropertyList; MoveLeft and MoveRight shift it together with the
        /// column data.
        /// </summary>
        public int iIndex;

        public PropertyListDescriptor(int i, String Name, Type DecrT)
            : base(Name, DecrT) {
            iIndex = i;
        }

        // the column's definition; its display order and title make the View attribute, so the
        // column stands after the fixed properties
        public PropertyData Data;

        /// <summary>
        /// Without Data, the base attributes apply. With Data, a single ViewAttribute built from
        /// the column's Order and Name replaces them.
        /// </summary>
        public override AttributeCollection Attributes {
            get { return Data == null ? base.Attributes : new AttributeCollection(new ViewAttribute(Data.Order, 0, Data.Name)); }
        }

        /// <summary>
        /// Obj must implement IPropertyList, or the cast throws InvalidCastException. With the list
        /// classes shown, an index past the row's values reads as an empty string.
        /// </summary>
        public override Object GetValue(Object Obj) {
            Object RetVal = ((IPropertyList)Obj).GetPropertyList(iIndex);
            GC.KeepAlive(this);
            return RetVal;
        }

        /// <summary>
        /// The list class compares the value's type with the column type and throws
        /// InvalidOperationException on a mismatch.
        /// </summary>
        public override void SetValue(Object Obj, Object NewVal) {
            ((IPropertyList)Obj).SetPropertyList(iIndex, NewVal);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// A serializable column definition. The copy constructor assigns field by field, so both
    /// copies refer to the same XData object.
    /// </summary>
    [Serializable]
    class PropertyData {
        public String Name;// Property Name
        public String Descr;// Property Description
        public ColumnEnum eType;// Property Value Type
        public int Index;//Property Descrptor Order Number
        public int Order;//Property Order Number
        public Object XData;


        public PropertyData(PropertyData D) {
            Name = D.Name;
            Descr = D.Descr;
            eType = D.eType;
            Index = D.Index;
            Order = D.Order;
            XData = D.XData;
        }

        public PropertyData(String Nm, String Dsc, ColumnEnum eTp, int iI, int iO, Object D) {
            Name = Nm;
            Descr = Dsc;
            eType = eTp;
            Index = iI;
            Order = iO;
            XData = D;
        }
    }
    /// <summary>
    /// Pairs a column's data with its descriptor. Only the PropertyData is serialized, and the
    /// descriptor is rebuilt from it whenever it is loaded or replaced.
    /// </summary>
    [Serializable]
    class PropertyListItemDescriptor : System.Runtime.Serialization.ISerializable {
        public PropertyData m_Data;
        public PropertyListDescriptor m_Descr;

        /// <summary>
        /// Reads the "Data" entry written by GetObjectData and rebuilds the descriptor; an eType
        /// outside the three known kinds throws here.
        /// </summary>
        protected PropertyListItemDescriptor(System.Runtime.Serialization.SerializationInfo Info,
            System.Runtime.Serialization.StreamingContext Ctx) {
            PropertyData D;
            String Nm;
            int iI;
            Type Tp = typeof(PropertyData);
            String Nm1 = "Data";

            D = (PropertyData)(Info.GetValue(Nm1, Tp));
            m_Data = D;
            Nm = D.Name;
            iI = D.Index;
            m_Descr = new PropertyListDescriptor(iI, Nm, GetValueType(D.eType)) { Data = D };
            GC.KeepAlive(this);
        }

        public PropertyListItemDescriptor(PropertyData D) {
            m_Data = D;
            String Nm = D.Name;
            int iI = D.Index;
            m_Descr = new PropertyListDescriptor(iI, Nm, GetValueType(D.eType)) { Data = D };
            GC.KeepAlive(this);
        }

        public PropertyData GetData() {
            return m_Data;
        }

        /// <summary>
        /// Builds a new descriptor. One handed out earlier by GetDescr keeps the old data and
        /// index.
        /// </summary>
        public void SetData(PropertyData D) {
            m_Data = D;
            String Nm = D.Name;
            int iI = D.Index;
            m_Descr = new PropertyListDescriptor(iI, Nm, GetValueType(D.eType)) { Data = D };
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Moves the column one place right in both Order and Index and keeps the descriptor's
        /// index in step, e.g. Order 3 and Index 2 become 4 and 3. MoveLeft undoes it.
        /// </summary>
        public void MoveRight() {
            m_Data.Order++;
            m_Data.Index++;
            m_Descr.iIndex++;
        }

        public void MoveLeft() {
            m_Data.Order--;
            m_Data.Index--;
            m_Descr.iIndex--;
        }

        public PropertyListDescriptor GetDescr() {
            return m_Descr;
        }

        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo Info,
            System.Runtime.Serialization.StreamingContext context) {
            Info.AddValue("Data", m_Data, m_Data.GetType());
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Default value per column kind; any other ColumnEnum value throws
        /// InvalidOperationException.
        /// </summary>
        public Object CreateValue() {
            Object Val;
            switch (m_Data.eType) {
                case ColumnEnum.CE_String: {
                        Val = "";
                        break;
                    }
                case ColumnEnum.CE_Int: {
                        Val = 0;
                        break;
                    }
                case ColumnEnum.CE_Double: {
                        Val = 0.0;
                        break;
                    }
                default: {
                        throw new InvalidOperationException();
                    }
            }
            return Val;
        }

        /// <summary>
        /// Maps the column kind to the type that SetPropertyList compares incoming values against.
        /// </summary>
        static public Type GetValueType(ColumnEnum eType) {
            Type Tp;
            switch (eType) {
                case ColumnEnum.CE_String: {
                        Tp = typeof(String);
                        break;
                    }
                case ColumnEnum.CE_Int: {
                        Tp = typeof(int);
                        break;
                    }
                case ColumnEnum.CE_Double: {
                        Tp = typeof(double);
                        break;
                    }
                default: {
                        throw new InvalidOperationException();
                    }
            }//switch
            return Tp;
        }

        public Type GetValueType() {
            Type Tp = GetValueType(m_Data.eType);
            GC.KeepAlive(this);
            return Tp;
        }

        /// <summary>
        /// Converts through ToString, so a null Obj throws. Parse errors are swallowed and leave
        /// CreateValue's default, e.g. 2.5 to an int column yields 0. int.Parse and double.Parse
        /// use the current culture.
        /// </summary>
        public Object ConvertValue(Object Obj) {
            Object Value = CreateValue();
            switch (m_Data.eType) {
                case ColumnEnum.CE_String: {
                        Value = Obj.ToString();
                        break;
                    }
                case ColumnEnum.CE_Int: {
                        try {
                            Value = int.Parse(Obj.ToString());
                        } catch (Exception) {
                        }
                        break;
                    }
                case ColumnEnum.CE_Double: {
                        try {
                            Value = double.Parse(Obj.ToString());
                        } catch (Exception) {
                        }
                        break;
                    }
                default: {
                        throw new InvalidOperationException();
                    }
            }
            GC.KeepAlive(this);
            return Value;
        }
    }

}
