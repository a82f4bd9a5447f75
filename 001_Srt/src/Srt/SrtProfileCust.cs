/*
 * Provides profile rows with a type descriptor and a serializable form. ProfileTypeDescriptor
 * returns nulls and empty collections for most ICustomTypeDescriptor queries. Its properties
 * default to the reflected properties of the runtime type, and ProfilePropertyListBase overrides
 * that to add the user columns. SrtProfileCust is the concrete row and stores its column values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Srt {
    class ProfileTypeDescriptor:SrtProfileBase,ICustomTypeDescriptor,System.Runtime.Serialization.ISerializable {
        public virtual String GetClassName() {
            return null;
        }
        public virtual String GetComponentName() {
            return null;
        }
        public virtual TypeConverter GetConverter() {
            return null;
        }
        public virtual EventDescriptor GetDefaultEvent() {
            return null;
        }
        public virtual PropertyDescriptor GetDefaultProperty() {
            return null;
        }
        public virtual Object GetEditor(System.Type editorBaseType) {
            return null;
        }
        /// <summary>
        /// All property values are taken from this same object.
        /// </summary>
        public virtual object GetPropertyOwner(PropertyDescriptor pd) {
            return this;
        }
        public virtual AttributeCollection GetAttributes() {
            return new AttributeCollection(null);
        }
        public virtual EventDescriptorCollection GetEvents(Attribute[] A) {
            return new EventDescriptorCollection(null);
        }
        public virtual EventDescriptorCollection GetEvents() {
            return new EventDescriptorCollection(null);
        }
        /// <summary>
        /// Reflection by type, not by instance, keeps TypeDescriptor from calling back into this
        /// method; the attribute filter of the overload below is ignored.
        /// </summary>
        public virtual PropertyDescriptorCollection GetProperties() {
            List<PropertyDescriptor> A = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor D in TypeDescriptor.GetProperties(GetType())) {
                A.Add(D);
            }
            PropertyDescriptorCollection Res = new PropertyDescriptorCollection(A.ToArray());
            GC.KeepAlive(this);
            return Res;
        }
        public virtual PropertyDescriptorCollection GetProperties(Attribute[] A) {
            return GetProperties();
        }
        
        /// <summary>
        /// Adds no entries; SrtProfileCust overrides it with its value list.
        /// </summary>
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo A_0, System.Runtime.Serialization.StreamingContext A_1) {
        }

    }

    [Serializable]
    class SrtProfileCust : ProfilePropertyListBase  {
        public SrtProfileCust() : base() {
        }
        // the values of the user columns are saved; the rows get the column list again after
        // loading (SortableBindingListCust.RestoreDescriptions)
        protected SrtProfileCust(System.Runtime.Serialization.SerializationInfo Info, System.Runtime.Serialization.StreamingContext Ctx) {
            // Restores the values from the "PropertyList" key; the columns are not part of the
            // stream, so m_PropDescr remains null here.
            PropertyList = (List<Object>)Info.GetValue("PropertyList", typeof(List<Object>));
        }
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo Info, System.Runtime.Serialization.StreamingContext Ctx) {
            Info.AddValue("PropertyList", PropertyList);
        }
    }
    
}
