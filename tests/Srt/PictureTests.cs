/*
 * Checks that the profile and combination pictures and the default icon scale with the system
 * small-icon size, taking 16 pixels as the base.
 */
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
			SrtDbBase Db = SrtDbBase.CreateNew(300, false);
			Size Small = SystemInformation.SmallIconSize;

			// Both sides scale by the icon width here, so a 32-pixel icon gives 380 by 380; the
			// combination picture below scales its height by the icon height.
			Assert.Equal(new Size(190 * Small.Width / 16, 190 * Small.Width / 16), Db.GetPicture(TableEnum.TeProfiles).Size);
			Assert.Equal(new Size(486 * Small.Width / 16, 500 * Small.Height / 16), Db.GetPicture(TableEnum.TeCombs).Size);
			Assert.Equal(Small, Db.CreateDefIcon().Size);
		}
	}
}
