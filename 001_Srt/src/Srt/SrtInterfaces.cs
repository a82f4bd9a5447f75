using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Srt
{
	// an object whose state the undo manager saves and restores
	internal interface IUndoable
	{
		void SaveState(Stream Name, BinaryFormatter Fmt, BinaryWriter Bw);
		void LoadState(Stream Name, BinaryFormatter Fmt, BinaryReader Br);
	}

	// a list whose sorting follows a shared flag
	internal interface ISortAllowable
	{
		void SetAllowSortRef(ValueRef<bool> AllowSrt);
	}

	// a row holding values of user-defined columns
	internal interface IPropertyList
	{
		void SetPropertyDescriptions(List<PropertyListItemDescriptor> Descrs);
		void RestorePropertyDescriptions(List<PropertyListItemDescriptor> Descrs);
		void InsertProperty(int iIndex);
		void ChangePropertyType(int iIndex);
		void DeleteProperty(int iIndex);
		int GetBasePropCount();
		object GetPropertyList(int iIndex);
		void SetPropertyList(int iIndex, object NewVal);
	}

	// a table with user-defined columns
	internal interface ITableCust
	{
		void InsertProperty(PropertyData D);
		PropertyListItemDescriptor GetProperty(int i);
		int GetPropertyCount();
		int GetElemBasePropertyCount();
		PropertyListItemDescriptor GetPropertyData(string Name);
		PropertyListItemDescriptor GetPropertyData(int iCol);
		void SetPropertyData(PropertyData Dat);
		void DeleteProperty(int iIndex);
		void RestoreDescriptions();
	}
}
