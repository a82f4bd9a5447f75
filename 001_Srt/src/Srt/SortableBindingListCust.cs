/*
 * Keeps a bindable, sortable list of rows that have the fixed public properties of TElem plus
 * added columns described by one shared descriptor list, m_PropDescrs. Each new row, from NewElem
 * or the binding AddingNew path, is handed that list. Column edits change the shared list first
 * and then repeat the change on every row, so descriptor positions and row values stay aligned.
 * Bound controls read the columns from a fresh row, so they are known even when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.ComponentModel;

namespace Srt
{
	[Serializable]
	[DefaultMember("Item")]
	class SortableBindingListCust<TElem> : SortableBindingList<TElem>, ITableCust, ITypedList where TElem : class, IPropertyList, new()
	{
		public SortableBindingListCust(ValueRef<bool> AllowSrt) 
			: base(AllowSrt)
		{
			m_PropDescrs = new List<PropertyListItemDescriptor>();
		}

		/// <summary>
		/// Every element made here is handed the shared descriptor list, so its added columns match
		/// those of the other rows.
		/// </summary>
		public TElem NewElem()
		{
			TElem elem = new TElem();
			elem.SetPropertyDescriptions(m_PropDescrs);

			System.GC.KeepAlive(this);
			return (elem);
		}

		public PropertyListItemDescriptor GetProperty(int i)
		{
			PropertyListItemDescriptor PLID = m_PropDescrs[i];

			System.GC.KeepAlive(this);
			return (PLID);
		}

		/// <summary>
		/// Builds a throwaway element only to ask how many fixed properties it has, and disposes it
		/// if it is disposable.
		/// </summary>
		public virtual int GetElemBasePropertyCount()
		{
			TElem elem = NewElem();
			int count = elem.GetBasePropCount();
			IDisposable disposable;
			if ((disposable = elem as IDisposable) != null)
				disposable.Dispose();
			System.GC.KeepAlive(this);
			return (count);
		}

		/// <summary>
		/// Names are checked against both the fixed properties and the added columns, so a
		/// duplicate of either kind throws.
		/// </summary>
		public virtual void InsertProperty(PropertyData D)
		{
			//check name
			StringCollection names = GetNames();

			{
				string Name = D.Name;
				if (names.Contains(Name))
					throw new Exception(Module1.Format(172, D.Name));
			}

			// The returned count is discarded here: D.Index counts the added columns only (as in
			// SetPropertyData and DeleteProperty), so the fixed properties do not shift it.
			GetElemBasePropertyCount();
			// Index may equal Count, which appends.
			if (D.Index < 0 || D.Index > m_PropDescrs.Count)
				throw new IndexOutOfRangeException();
			//valid index
			PropertyListItemDescriptor PLID = new PropertyListItemDescriptor(D);
			//insert PLID
			for (int i = D.Index; i < m_PropDescrs.Count; ++i)
				m_PropDescrs[i].MoveRight();
			if (D.Index < m_PropDescrs.Count)
				m_PropDescrs.Insert(D.Index, PLID);
			else
				m_PropDescrs.Add(PLID);

			// Each row then makes room for the value of the new column at the same index.
			foreach (var item in this)
			{
				item.InsertProperty(D.Index);
			}

			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Fixed property names come first, then added columns in list order, matching the order of
		/// GetTypes.
		/// </summary>
		public virtual StringCollection GetNames()
		{
			StringCollection names = new StringCollection();
			PropertyInfo[] Props = typeof(TElem).GetProperties();

			for (int i = 0; i < Props.Length; i++)
			{
				PropertyInfo PI = Props[i];
				names.Add(PI.Name);
			}

			foreach (PropertyListItemDescriptor PLID in m_PropDescrs)
				names.Add(PLID.m_Data.Name);

			System.GC.KeepAlive(this);
			return (names);
		}

        public virtual List<Type> GetTypes()
        {
            List<Type> types = new List<Type>();
            PropertyInfo[] Props = typeof(TElem).GetProperties();

            for (int i = 0; i < Props.Length; i++)
            {
                PropertyInfo PI = Props[i];
                types.Add( PI.PropertyType);
            }

            foreach (PropertyListItemDescriptor PLID in m_PropDescrs)
                types.Add(PLID.GetValueType());

            System.GC.KeepAlive(this);
            return (types);
        }

		public virtual PropertyListItemDescriptor GetPropertyData(string Name)
		{
			PropertyListItemDescriptor FoundPropDescr = null;
			for (int i = 0, count = m_PropDescrs.Count; i < count; i++)
			{
				PropertyListItemDescriptor propDescr = m_PropDescrs[i];
				if (propDescr.m_Data.Name == Name)
				{
					FoundPropDescr = propDescr;
					break;
				}
			}

			System.GC.KeepAlive(this);
			return (FoundPropDescr);
		}

		/// <summary>
		/// iCol counts across all columns, so the fixed ones are subtracted: with 4 fixed
		/// properties, column 5 is added column 1.
		/// </summary>
		public virtual PropertyListItemDescriptor GetPropertyData(int iCol)
		{
			iCol -= (GetElemBasePropertyCount());
			PropertyListItemDescriptor pr = m_PropDescrs[iCol];

			System.GC.KeepAlive(this);
			return (pr);
		}

		/// <summary>
		/// Every row gets the updated descriptors before any row converts its value, so no
		/// conversion runs against a stale description.
		/// </summary>
		public virtual void SetPropertyData(PropertyData Dat)
		{
			m_PropDescrs[Dat.Index].SetData(Dat);

			foreach (var item in this)
			{
				item.RestorePropertyDescriptions(m_PropDescrs);
			}

			foreach (var item in this)
			{
				item.ChangePropertyType(Dat.Index);
			}

			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// With 4 added columns, deleting 1 moves columns 2 and 3 left before the removal, then
		/// each row drops its value at index 1.
		/// </summary>
		public virtual void DeleteProperty(int iIndex)
		{
			for (int i = iIndex + 1; i < m_PropDescrs.Count; ++i)
				m_PropDescrs[i].MoveLeft();

			m_PropDescrs.RemoveAt(iIndex);

			foreach (var item in this)
			{
				item.DeleteProperty(iIndex);
			}

			System.GC.KeepAlive(this);
		}

		public void RestoreDescriptions()
		{
			foreach (var item in this)
			{
				item.RestorePropertyDescriptions(m_PropDescrs);
			}

			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Rows created by the binding machinery also get the shared descriptors.
		/// </summary>
		protected override void OnAddingNew(AddingNewEventArgs e)
		{
			e.NewObject = NewElem();
			base.OnAddingNew(e);
		}

		/// <summary>
		/// The columns bound controls show, also for an empty list: the fixed properties, then the
		/// added columns.
		/// </summary>
		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			return ((ICustomTypeDescriptor)NewElem()).GetProperties();
		}

		public string GetListName(PropertyDescriptor[] listAccessors)
		{
			return typeof(TElem).Name;
		}

		public int GetPropertyCount()
		{
			return m_PropDescrs.Count;
		}

		/// <summary>
		/// Shared by every row, in the order of the added columns after the fixed properties.
		/// </summary>
		protected List<PropertyListItemDescriptor> m_PropDescrs; 
	};
}
