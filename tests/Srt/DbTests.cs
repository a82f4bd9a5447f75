/*
 * Checks that CreateNew for kind 200 returns LunSectionDatabase, with its profile, steel and
 * combination tables as sortable binding lists of their row types.
 */
using Srt;
using Xunit;

namespace Tests.Srt
{
	public class DbTests
	{
		// code 200 is the unequal-leg angle database, held by LunSectionDatabase
		[Fact]
		public void CreateNewStandardKindHasItsThreeTables()
		{
			using (SrtDbBase Db = SrtDbBase.CreateNew(200, true))
			{
				Assert.IsType<LunSectionDatabase>(Db);
				Assert.IsType<SortableBindingList<SrtProfileLun>>(Db.GetTable(TableEnum.TeProfiles));
				Assert.IsType<SortableBindingList<SrtSteelT4>>(Db.GetTable(TableEnum.TeMaterials));
				Assert.IsType<SortableBindingList<SrtCombination>>(Db.GetTable(TableEnum.TeCombs));
			}
		}
	}
}
