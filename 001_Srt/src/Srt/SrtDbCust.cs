using System;
using System.Collections.Generic;
using System.Drawing;

namespace Srt
{
	// database with user-defined columns; filled by the issue "Srt: custom databases"
	internal unsafe class SrtDbCust : SrtDbBase
	{
		public override Type GetColumnType(TableEnum eT, string Col) { throw new NotImplementedException("Srt: custom databases"); }
		public override ViewAttribute GetViewAttributes(TableEnum eT, string Col) { throw new NotImplementedException("Srt: custom databases"); }
		public override UnitsAttribute GetUnitsAttribute(TableEnum eT, string Col) { throw new NotImplementedException("Srt: custom databases"); }
		public override bool AllowChangeMatPropCnt() { throw new NotImplementedException("Srt: custom databases"); }
		public override Image GetPicture(TableEnum eT) { throw new NotImplementedException("Srt: custom databases"); }
		public override Image CreateDefIcon() { throw new NotImplementedException("Srt: custom databases"); }
		public override List<List<SrtPoint>> GetSketch(object Prof) { throw new NotImplementedException("Srt: custom databases"); }
		public override void GetSketchMaxRect(double* pXneg, double* pYneg, double* pXpos, double* pYpos) { throw new NotImplementedException("Srt: custom databases"); }
		public override void AutocompleteProf(int iRow) { throw new NotImplementedException("Srt: custom databases"); }
		public override void SetNewSteelPropCount(int iNewCnt) { throw new NotImplementedException("Srt: custom databases"); }
		public override bool CanCombBeAllowed() { throw new NotImplementedException("Srt: custom databases"); }
		public override void AllowComb(int iRow, bool bAllow) { throw new NotImplementedException("Srt: custom databases"); }
		public override bool SupportConstructorMode() { throw new NotImplementedException("Srt: custom databases"); }
		public override void InsertColumn(TableEnum eT, string Title, string Descr, ColumnEnum eType, int iOrder, UnitsAttribute Atrs) { throw new NotImplementedException("Srt: custom databases"); }
		public override bool CanEditCol(TableEnum eT, int iOrder) { throw new NotImplementedException("Srt: custom databases"); }
		public override void GetColumnData(TableEnum eT, int iCol, ref string Title, ref string Descr, ColumnEnum* eCol, ref UnitsAttribute Atrs) { throw new NotImplementedException("Srt: custom databases"); }
		public override void SetColumnData(TableEnum eT, int iCol, string Title, string Descr, ColumnEnum eCol, UnitsAttribute Atrs) { throw new NotImplementedException("Srt: custom databases"); }
		public override void DeleteColumn(TableEnum eT, int iCol) { throw new NotImplementedException("Srt: custom databases"); }
		public override bool SetPictureFromClipboard(TableEnum eT) { throw new NotImplementedException("Srt: custom databases"); }
		public override string GetScript(ScriptEnum eScr) { throw new NotImplementedException("Srt: custom databases"); }
		public override void SetScript(ScriptEnum eScr, string Scr) { throw new NotImplementedException("Srt: custom databases"); }
		public override void ScriptsCompile(ref string CompileErrors) { throw new NotImplementedException("Srt: custom databases"); }
		public override void ScriptOptionsDlg() { throw new NotImplementedException("Srt: custom databases"); }
		public override void OnFontChanged(tagLOGFONTW* NewFont) { throw new NotImplementedException("Srt: custom databases"); }
		public override void Validate(TableEnum eT, int iRow, List<Error> Errs) { throw new NotImplementedException("Srt: custom databases"); }
		public override void ValidationOptionsDlg() { throw new NotImplementedException("Srt: custom databases"); }
		public override void SaveToFile(char* szPath) { throw new NotImplementedException("Srt: custom databases"); }
		protected override void CreateNewProfContainer() { throw new NotImplementedException("Srt: custom databases"); }
		protected override void CreateNewMatContainer() { throw new NotImplementedException("Srt: custom databases"); }
		protected override void CreateNewCombContainer() { throw new NotImplementedException("Srt: custom databases"); }
		protected override object CreateCombObj(int iProf, int iMat) { throw new NotImplementedException("Srt: custom databases"); }
		protected override Type GetProfType() { throw new NotImplementedException("Srt: custom databases"); }
		protected override Type GetMatType() { throw new NotImplementedException("Srt: custom databases"); }
		protected override Type GetCombType() { throw new NotImplementedException("Srt: custom databases"); }
	}
}
