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
            SrtDbBase db = SrtDbBase.CreateNew(300, true);
            db.bAllowEdit.Ref.Value = true;
            IBindingList table = db.GetTable(TableEnum.TeProfiles);
            // 100 rows, so the sort partitions before its insertion sort: H = 0, 37, 74, 11, ...
            for (int i = 0; i < 100; i++)
                ((SrtProfileI)table.AddNew()).H = i * 37 % 100;

            table.ApplySort(TypeDescriptor.GetProperties(typeof(SrtProfileI))["H"], ListSortDirection.Ascending);

            Assert.Equal(Enumerable.Range(0, 100).Select(i => (double)i), table.Cast<SrtProfileI>().Select(p => p.H));
        }
    }
}
