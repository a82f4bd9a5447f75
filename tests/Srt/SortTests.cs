/*
 * Checks that ApplySort on the profiles table puts the rows in ascending order of the chosen
 * property.
 */
using System.ComponentModel;
using System.Linq;
using Srt;
using Xunit;

namespace Tests.Srt
{
	public class SortTests
	{
		[Fact]
		public void ApplySortOrdersTheRowsByTheProperty()
		{
			SrtDbBase Db = SrtDbBase.CreateNew(300, true);
			Db.bAllowEdit.Ref.Value = true;
			IBindingList Table = Db.GetTable(TableEnum.TeProfiles);
			// 100 rows, so the sort partitions before its insertion sort: H = 0, 37, 74, 11, ...
			for (int i = 0; i < 100; i++)
				((SrtProfileI)Table.AddNew()).H = i * 37 % 100;

			Table.ApplySort(TypeDescriptor.GetProperties(typeof(SrtProfileI))["H"], ListSortDirection.Ascending);

			Assert.Equal(Enumerable.Range(0, 100).Select(i => (double)i), Table.Cast<SrtProfileI>().Select(p => p.H));
		}
	}
}
