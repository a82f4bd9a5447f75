using System;
using System.Drawing;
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

		// the font of the tables: face, pixel height (the current one for 0), style and character
		// set of the LOGFONTW
		protected unsafe void SetFontFromLogFont(tagLOGFONTW* NewFont)
		{
			if (NewFont == null)
				return;
			SrtLogFont* Lf = (SrtLogFont*)NewFont;
			int n = 0;
			while (n < 32 && Lf->lfFaceName[n] != '\0')
				n++;
			string Face = n > 0 ? new string(Lf->lfFaceName, 0, n) : "Tahoma";
			float fSize = Math.Abs(Lf->lfHeight);
			if (fSize == 0)
				fSize = Notes.Font != null ? Notes.Font.Size : calculateFontSize(11);
			FontStyle eStyle = FontStyle.Regular;
			if (Lf->lfWeight >= 700)
				eStyle |= FontStyle.Bold;
			if (Lf->lfItalic != 0)
				eStyle |= FontStyle.Italic;
			if (Lf->lfUnderline != 0)
				eStyle |= FontStyle.Underline;
			if (Lf->lfStrikeOut != 0)
				eStyle |= FontStyle.Strikeout;
			Notes.Font = new Font(Face, fSize, eStyle, GraphicsUnit.Pixel, Lf->lfCharSet);
		}

		// the profile record under the names of the angle fields (one layout holds both)
		protected static SrtProfData3* ProfData(SrtProfData3* p)
		{
			return p;
		}
	}

	internal abstract partial class SrtDbStdBase
	{
		public override unsafe void OnFontChanged(tagLOGFONTW* NewFont)
		{
			SetFontFromLogFont(NewFont);
			GC.KeepAlive(this);
		}

		// fills the dimensions record of a profile: the base clears it, kinds with dimensions
		// of their own write them afterwards
		protected virtual unsafe void ConvertProfToDims(SrtProfData3* Src, SrtProfDims3* Dst)
		{
			*Dst = default(SrtProfDims3);
		}
	}
}
