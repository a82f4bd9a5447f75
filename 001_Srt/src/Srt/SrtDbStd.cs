/*
 * Holds the shared base of a section database: three binding lists for profiles, materials and
 * their combinations, plus document notes, images and three material constants that get a default
 * value when first read. A static factory picks a concrete subclass from a numeric type code and
 * can initialise it. Subclasses then supply containers, row types, columns, scripts and validation
 * through the abstract members. When the profile or material rows change, NormalizeCombs rebuilds
 * the combinations so every profile–material pair has one and none points at a removed row.
 * SaveState and LoadState must run in matching order, because combination links are stored as
 * integer ids rather than as object references. SwitchOffBool clears a shared flag for the length
 * of a using block and sets it back on disposal.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


using System.Runtime.Serialization.Formatters.Binary;
using Srt;

namespace Srt
{
internal unsafe abstract partial class SrtDbBase : IUndoable, IDisposable {
    public SrtDocNotes Notes = new SrtDocNotes();   
    /// <summary>
    /// LoadState passes this flag's Ref to all three loaded tables as their sort permission, so
    /// changing it affects sorting in every table at once.
    /// </summary>
    public readonly ValueRefAuto<bool> bAllowEdit = new ValueRefAuto<bool>();
    /// <summary>
    /// Starts as true; wrap code in a SwitchOffBool on this flag to turn it off for a while.
    /// </summary>
    public readonly ValueRefAuto<bool> bHandleModified = new ValueRefAuto<bool>(true);
    public bool bAutoCompleteMode;
    public bool bAutoValidateMode;
    static public bool bComputeTorsionShear;
    static public double fStep;
    protected System.ComponentModel.IBindingList m_Profs;
    protected System.ComponentModel.IBindingList m_Mats;
    protected System.ComponentModel.IBindingList m_Combs;
    protected Image[ ] m_Img = new Image[3];
    protected SrtKindEnum m_eKind;
    /// <summary>
    /// Zero in fE, fG and fRo means no value has been set yet; the getters then fill in a default,
    /// and the setters never store zero.
    /// </summary>
    private double fE;
    private double fG;
    private double fRo;
    public abstract Type GetColumnType(TableEnum eT, string Col);
    public abstract ViewAttribute GetViewAttributes(TableEnum eT, string Col);
    public abstract UnitsAttribute GetUnitsAttribute(TableEnum eT, string Col);
    public abstract bool AllowChangeMatPropCnt();
    public abstract Image GetPicture(TableEnum eT);
    public abstract Image CreateDefIcon();
    public abstract List<List<SrtPoint>> GetSketch(object Prof);
    public abstract void GetSketchMaxRect(double* pXneg, double* pYneg, double* pXpos, double* pYpos);
    public abstract void AutocompleteProf(int iRow);
    public abstract void SetNewSteelPropCount(int iNewCnt);
    public abstract bool CanCombBeAllowed();
    public abstract void AllowComb(int iRow, bool bAllow);
    public abstract bool SupportConstructorMode();
    public abstract void InsertColumn(TableEnum eT, string Title, string Descr, ColumnEnum eType,
      int iOrder, UnitsAttribute Atrs);
    public abstract bool CanEditCol(TableEnum eT, int iOrder);
    public abstract void GetColumnData(TableEnum eT, int iCol, ref string Title,ref string Descr,ColumnEnum* eCol,
      ref UnitsAttribute Atrs);
    public abstract void SetColumnData(TableEnum eT, int iCol, string Title, string Descr, ColumnEnum eCol,
 UnitsAttribute Atrs);
    public abstract void DeleteColumn(TableEnum eT, int iCol);
    public abstract bool SetPictureFromClipboard(TableEnum eT);
    public abstract string GetScript(ScriptEnum eScr);
    public abstract void SetScript(ScriptEnum eScr, string Scr);
    public abstract void ScriptsCompile(ref string CompileErrors);
    public abstract void ScriptOptionsDlg();
    public abstract void OnFontChanged(tagLOGFONTW * NewFont);
    public struct Error { public string Field, Text; }
    public abstract void Validate(TableEnum eT, int iRow, List<Error> Errs);
    public abstract void ValidationOptionsDlg();
    public abstract void SaveToFile (char* szPath);
    protected abstract void CreateNewProfContainer();
    protected abstract void CreateNewMatContainer();
    protected abstract void CreateNewCombContainer();
    protected abstract object CreateCombObj(int iProf, int iMat);
    protected abstract Type GetProfType();
    protected abstract Type GetMatType();
    protected abstract Type GetCombType();
    /// <summary>
    /// Computes the value only when the field is still zero, choosing 70e9 when Notes.MatId is
    /// "ALU" and 206e9 otherwise, and then keeps it, so a later change of MatId has no effect once
    /// the value is set.
    /// </summary>
    public double GetE()
    {
      if (fE==0.0)
        fE = (Notes.MatId=="ALU") ? 70e9 : 206e9;
      GC.KeepAlive(this);
      return fE;
    }
    public double GetG()
    {
      if (fG==0.0)
        fG = (Notes.MatId=="ALU") ? 26.5e9 : 78e9;
      GC.KeepAlive(this);
      return fG;
    }
    public double GetRo()
    {
      if (fRo==0.0)
        fRo = (Notes.MatId=="ALU") ? 2700 : 7850;
      GC.KeepAlive(this);
      return fRo;
    }
    /// <summary>
    /// Accepts only positive values and returns false for zero or negative input, leaving the old
    /// value in place; this keeps zero free to mean unset.
    /// </summary>
    public bool SetE (double fNewVal) 
    {
      if (fNewVal>0.0)
      {
        fE = fNewVal;
        return true;
      }
      return false;
    }
    public bool SetG(double fNewVal)
    {
      if (fNewVal>0.0)
      {
        fG = fNewVal;
        return true;
      }
      return false;
    }
    public bool SetRo (double fNewVal)
    {
      if (fNewVal>0.0)
      {
        fRo = fNewVal;
        return true;
      }
      return false;
    }
    /// <summary>
    /// Maps a type code to a subclass; any code not listed gives SrtDbCust. Only codes 1300, 10003
    /// and 20003 set m_eKind here, so the others keep the enum's default value unless a constructor
    /// sets it.
    /// </summary>
    public static SrtDbBase CreateNew(int iType, bool bInit) {
        SrtDbBase p;
        switch (iType) {
            case 100:
                p = new SrtDbStdLeq() ;
                break;
            case 200:
                p = new LunSectionDatabase() ;
                break;
            case 300:
                p = new SrtDbStdI() ;
                break;
            case 400:
                p = new SrtDbStdChannel() ;
                break;
            case 500:
                p = new SrtDbStdSheet() ;
                break;
            case 600:
                p = new TSectionDatabase() ;
                break;
            case 700:
                p = new SrtDbStdPipe() ;
                break;
            case 800:
                p = new SrtDbStdTubeSq() ;
                break;
            case 900:
                p = new SrtDbStdTubeRc() ;
                break;
            case 1000:
                p = new SrtDbStdClike() ;
                break;
            case 1100:
                p = new SrtDbStdRound() ;
                break;
            case 1200:
                p = new SrtDbStdSquare() ;
                break;
            case 1300:
                p = new SrtDbStdRope() ;
                p.m_eKind=SrtKindEnum.SkClosedBased;
                break;
            case 1400:
                p = new SrtDbStdZ() ;
                break;
            case 1500:
                p = new SrtDbStdP() ;
                break;
            // Codes 10003 and 20003 both build the same SrtDbStdI with SkOpenBased kind, so code
            // 300 and these two differ only in m_eKind.
            case 10003:
                p = new SrtDbStdI() ;
                p.m_eKind=SrtKindEnum.SkOpenBased;
                break;
            case 20003:
                p = new SrtDbStdI() ;
                p.m_eKind=SrtKindEnum.SkOpenBased;
                break;
            default:
                p = new SrtDbCust();
                break;
        }
        // Without bInit the tables stay null until LoadState fills them, so a caller that loads
        // from a stream should pass false.
        if (bInit)
            p.InitNew();
        return p;
    }
    public SrtKindEnum GetKind()
    {
        return m_eKind;
    }
    /// <summary>
    /// Any TableEnum value other than the three listed returns null.
    /// </summary>
    public virtual System.ComponentModel.IBindingList GetTable (TableEnum eT)
    {
        System.ComponentModel.IBindingList p=null;
        switch (eT)
        {
            case TableEnum.TeProfiles:
                p = this.m_Profs;
                break;
            case TableEnum.TeMaterials:
                p = this.m_Mats;
                break;
            case TableEnum.TeCombs:
                p = this.m_Combs;
                break;
        }
        return p;
    }
    public virtual Type GetRowType (TableEnum eT)
    {
        Type pRes = null;
        switch (eT)
        {
            case TableEnum.TeProfiles:
                pRes = GetProfType();
                break;
            case TableEnum.TeMaterials:
                pRes = GetMatType();
                break;
            case TableEnum.TeCombs:
                pRes = GetCombType();
                break;
        }
        return pRes;
    }
    public bool AllowAddRows (TableEnum eT)
    {
        return eT!=TableEnum.TeCombs;
    }
    /// <summary>
    /// Combinations can't be added by hand because NormalizeCombs derives them from the profile and
    /// material rows. A count of zero or less adds nothing, but the combinations are still
    /// normalised.
    /// </summary>
    public void AddRows(TableEnum eT, int iCnt)
    {
        if (eT==TableEnum.TeCombs)
            throw new InvalidOperationException();
        IBindingList pT = GetTable(eT);
        for ( ; iCnt>0; iCnt--) 
            pT.AddNew();
        // Adding profile or material rows makes new pairs, so this call creates their combination
        // rows straight away.
        OnRowsCountChanged(eT);
    }
    public virtual void AddProfs (System.Collections.IList Profs)
    {
    }
    /// <summary>
    /// Builds the sort label from the view attribute: its name if set, with the description in
    /// front when it isn't empty, so description "d" and name "n" give "d, n". Returns true only
    /// when the sort was recorded: any profile column, or the "Cost" column of the combinations.
    /// </summary>
    public virtual bool OnSorted(TableEnum eT, String Col) {
        ViewAttribute pVa = this.GetViewAttributes(eT, Col);
        String Name = Col;
        if (pVa != null) {
            if (pVa.GetName() != null)
                Name = pVa.GetName();
            if ((pVa.GetDescr() != null) && (pVa.GetDescr().Length > 0))
                Name = pVa.GetDescr() + ", " + Name;
        }
        bool bResult = true;
        if (eT == TableEnum.TeProfiles) {
            Notes.Sort = Name;
            Notes.bSortCost = false;
        } else if (eT == TableEnum.TeCombs && Col == "Cost") {
            Notes.Sort = Name;
            Notes.bSortCost = true;
        } else
            bResult = false;
        return bResult;
    }
    /// <summary>
    /// Changing the combinations table itself doesn't trigger normalisation, which stops
    /// NormalizeCombs from running again on its own adds and removes.
    /// </summary>
    public virtual void OnRowsCountChanged(TableEnum eTable)
    {
        if (eTable!=TableEnum.TeCombs) 
            NormalizeCombs();
    }
    /// <summary>
    /// Writes the notes and the three tables first, then one int per profile and per material, then
    /// a pair of ints for each combination.
    /// </summary>
    public virtual void SaveState(Stream Name, BinaryFormatter Bноф, BinaryWriter Bw)
    {
        // Записываем всеобще данные
        Bноф.Serialize(Name, this.Notes);
        // Записываем данные таблиц
        Bноф.Serialize(Name, this.m_Profs);
        Bноф.Serialize(Name, this.m_Mats);
        Bноф.Serialize(Name, this.m_Combs);
        // составим Id профилей
        // an Id is the row's place in the tables; hash codes may repeat
        Dictionary<Object,Int32> Ids = new Dictionary<Object,Int32>();
        // Profiles take ids 0 to P-1 and materials go on from P; with 2 profiles and 3 materials
        // the profiles get 0 and 1, the materials get 2, 3 and 4, and a combination of profile 1
        // with material 0 writes 1 and then 2.
        foreach (Object p in this.m_Profs)
        {
            Int32 i = Ids.Count;
            Ids.Add(p, i);
            Bw.Write(i);
        }
        foreach (Object p in this.m_Mats)
        {
            Int32 i = Ids.Count;
            Ids.Add(p, i);
            Bw.Write(i);
        }
        // Every combination's profile and material must still be in the tables, or the dictionary
        // lookup throws; NormalizeCombs keeps this true.
        foreach (SrtCombinationBase p in this.m_Combs)
        {
            Int32 j;
            Int32 i;
            i = Ids[p.m_Prof]; j = Ids[p.m_Mat];
            Bw.Write(i);
            Bw.Write(j);
        }
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Must read the same sequence SaveState wrote: notes, the three tables, the profile ids, the
    /// material ids, then the id pairs for each combination.
    /// </summary>
    public virtual void LoadState(Stream Name, BinaryFormatter Bноф, BinaryReader Br)
    {
        Notes = (SrtDocNotes) Bноф.Deserialize(Name);
        this.m_Profs = (IBindingList)Bноф.Deserialize(Name);
        this.m_Mats = (IBindingList)Bноф.Deserialize(Name);
        this.m_Combs = (IBindingList)Bноф.Deserialize(Name);
        ((ISortAllowable)this.m_Profs).SetAllowSortRef(this.bAllowEdit.Ref);
        ((ISortAllowable)this.m_Mats).SetAllowSortRef(this.bAllowEdit.Ref);
        ((ISortAllowable)this.m_Combs).SetAllowSortRef(this.bAllowEdit.Ref);
        // Profile ids and material ids go into separate maps from saved id to row position; in the
        // example above p becomes {0→0, 1→1} and m becomes {2→0, 3→1, 4→2}.
        Int32                   j;
        Dictionary<Int32,int>   p     = new Dictionary<Int32,int>();
        Dictionary<Int32,int>   m     = new  Dictionary<Int32,int>();

        j = 0;
        for (int i=0, k=this.m_Profs.Count; i<k; i++)
        {
            Int32   d=Br.ReadInt32();
            p[d] = j;
            j++;
        }
        j = 0;
        for (int i=0, k=this.m_Mats.Count; i<k; i++)
        {
            Int32   d=Br.ReadInt32();
            m[d] = j;
            j++;
        }
        // Sets each combination to the row objects in the loaded tables; the saved pair 1, 2 gives
        // profile row 1 and material row 0.
        foreach (SrtCombinationBase pC in this.GetTable(TableEnum.TeCombs)) {
            Int32       ip=Br.ReadInt32();
            Int32       im=Br.ReadInt32();
            int         i;
            i = p[ip];
            pC.m_Prof =  (SrtProfileBase)this.m_Profs[i];
            i = m[im];
            pC.m_Mat =  (SrtMaterialBase)this.m_Mats[i];
        }
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Makes sure every profile–material pair has one combination and that no combination points at
    /// a removed row.
    /// </summary>
    public void NormalizeCombs() {
        IBindingList      pProfs = this.GetTable(TableEnum.TeProfiles);
        IBindingList      pMats  = this.GetTable(TableEnum.TeMaterials);
        IBindingList      pCs   = this.GetTable(TableEnum.TeCombs);
        Dictionary<SrtProfileBase, Int32>  MpppToInt = new Dictionary<SrtProfileBase, Int32>();
        Dictionary<SrtMaterialBase, Int32> MmmToInt  = new Dictionary<SrtMaterialBase, Int32>();
        SortedDictionary<Tuple<Int32, Int32>, SrtCombinationBase> MpPm =
            new SortedDictionary<Tuple<Int32, Int32>, SrtCombinationBase>();

        // Maps each profile and material object to its current row position, which becomes its
        // part of the pair key.
        for (int i=0, k = pProfs.Count; i<k; i++)
            MpppToInt[(SrtProfileBase)pProfs[i]] = i;
        for (int i=0, k = pMats.Count; i<k; i++)
            MmmToInt[(SrtMaterialBase)pMats[i]] = i;
        // Fills in every pair as null, meaning no combination exists for it yet.
        foreach (Int32 iPindex in MpppToInt.Values)
            foreach (Int32 iMindex in MmmToInt.Values)
                MpPm[Tuple.Create(iPindex, iMindex)] = null;

        int iC = 0;
        // The counter moves on only when a row is kept, because RemoveAt shifts the next row into
        // the same position. If two combinations share a pair, both stay and the later one is the
        // one recorded.
        while (iC < this.m_Combs.Count)
        {
            SrtCombinationBase p = (SrtCombinationBase)this.m_Combs[iC];
            Int32   iPindex;
            Int32   iMindex;
            // With 2 profiles and 2 materials, a combination of P0 and M1 is kept, and one whose
            // profile was deleted is removed.
            if (MpppToInt.TryGetValue(p.m_Prof, out iPindex) && MmmToInt.TryGetValue(p.m_Mat, out iMindex))
            {
                MpPm[Tuple.Create(iPindex, iMindex)] = p;
                iC++;
            }
            else
            {
                // no such profile or material any more, removing
                pCs.RemoveAt(iC);
            }
        }
        // The SortedDictionary yields the pairs in ascending profile index and then material
        // index, so in the example new rows are added for (0,0), then (1,0), then (1,1).
        foreach (KeyValuePair<Tuple<Int32, Int32>, SrtCombinationBase> Pair in MpPm)
        {
            if (Pair.Value == null)
                pCs.Add(CreateCombObj(Pair.Key.Item1, Pair.Key.Item2));
        }
        GC.KeepAlive(this);
    }

#region Images
    /// <summary>
    /// Disposes whichever of the three image slots are filled and then drops the array.
    /// </summary>
    private void DisposeImages() {
        if (this.m_Img[0] != null)
            this.m_Img[0].Dispose();
        if (this.m_Img[1] != null)
            this.m_Img[1].Dispose();
        if (this.m_Img[2] != null)
            this.m_Img[2].Dispose();
        // Once this is done m_Img is null, so the images can't be used after disposal.
        this.m_Img = null;
    }
#endregion

    /// <summary>
    /// Gives a new document its font, empty containers and a default small icon; CreateNew calls it
    /// only when bInit is true.
    /// </summary>
    protected virtual void InitNew() {
        this.Notes.Font = new Font("Tahoma", calculateFontSize(11), FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(204)));

        this.CreateNewProfContainer();
        this.CreateNewMatContainer();
        this.CreateNewCombContainer();

        Image pDefIco = CreateDefIcon();
        this.Notes.SmallIcon = pDefIco;
    }

    /// <summary>
    /// The nested finally blocks make sure that both flags are disposed even when disposing the
    /// images or the first flag throws.
    /// </summary>
    protected virtual void Dispose(bool A_0)
    {
        if (A_0) 
            try {
                DisposeImages();
            } finally {
                try {
                    this.bHandleModified.Dispose();
                } finally {
                    this.bAllowEdit.Dispose();
                }
            }
    }
    /// <summary>
    /// Disposes the managed parts and tells the garbage collector that no finalizer needs to run.
    /// </summary>
    public void Dispose( )
    {
      try
      {
        this.Dispose(true);
        GC.SuppressFinalize(this);
      }
      finally
      {
        GC.KeepAlive(this);
      }
    }
} // SrtDbBase

} // namespace Srt

/// <summary>
/// Turns off a true boolean for as long as the object lives and turns it back on in Dispose, which
/// suits a using block.
/// </summary>
internal class SwitchOffBool : IDisposable {
    private ValueRef<bool> m_Ref=null;
    /// <summary>
    /// The reference is kept only when the flag was true. If it was already false, Dispose does
    /// nothing, so nested uses leave the restore to the outermost one.
    /// </summary>
    public SwitchOffBool(ValueRefAuto<bool> B) {
        ValueRef<bool> Ref=B.Ref;
        if (Ref.Value) {
            m_Ref=Ref;
            Ref.Value=false;
        }
    }
    public SwitchOffBool(ValueRef<bool> Ref) {
        if (Ref.Value) {
            m_Ref=Ref;
            Ref.Value=false;
        }
    }
    /// <summary>
    /// Always sets the value back to true rather than to a saved value, since a reference is only
    /// kept when the flag was true.
    /// </summary>
    private void RestoreValue() {
        ValueRef<bool> Ref=this.m_Ref;
        if (Ref!=null)
            Ref.Value=true;
    }
    protected virtual void Dispose(bool A_0)
    {
        if (A_0) 
            RestoreValue();
    }
    public void Dispose( )
    {
      try
      {
        this.Dispose(true);
        GC.SuppressFinalize(this);
      }
      finally
      {
        GC.KeepAlive(this);
      }
    }
} // SwitchOffBool
