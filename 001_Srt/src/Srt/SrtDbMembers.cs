using System.Windows.Forms;

namespace Srt
{
	internal unsafe abstract partial class SrtDbBase
	{
		// registry key part of the database kind, set by the kinds that have one
		public string RegistrySign;

		// pixel size of a font given in pixels at 96 dpi (16 px small icons), for the current
		// screen
		protected static float calculateFontSize(int iSize)
		{
			return iSize * SystemInformation.SmallIconSize.Width / 16f;
		}

		// the profile record under the names of the angle fields (one layout holds both)
		protected static SrtProfData3* ProfData(SrtProfData3* p)
		{
			return p;
		}
	}

	internal abstract partial class SrtDbStdBase
	{
		// fills the dimensions record of a profile: the base clears it, kinds with dimensions
		// of their own write them afterwards
		protected virtual unsafe void ConvertProfToDims(SrtProfData3* Src, SrtProfDims3* Dst)
		{
			*Dst = default(SrtProfDims3);
		}
	}
}
