using System.Drawing;
using System.Windows.Forms;
using Srt;
using Xunit;

namespace Tests.Srt
{
    public class PictureTests
    {
        [Fact]
        public void PictureAndIconHaveTheRequestedSize()
        {
            SrtDbBase db = SrtDbBase.CreateNew(300, false);
            Size small = SystemInformation.SmallIconSize;

            Assert.Equal(new Size(190 * small.Width / 16, 190 * small.Width / 16), db.GetPicture(TableEnum.TeProfiles).Size);
            Assert.Equal(new Size(486 * small.Width / 16, 500 * small.Height / 16), db.GetPicture(TableEnum.TeCombs).Size);
            Assert.Equal(small, db.CreateDefIcon().Size);
        }
    }
}
