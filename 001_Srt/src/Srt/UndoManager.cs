/*
 * Keeps an undo/redo history of an IUndoable document as serialized snapshots in one temporary
 * file that is reused as a ring. Each NewState writes the document's state after the previous
 * snapshot; once the write position has passed the size limit, the next snapshot starts at offset
 * 0 and evicts the oldest entries it overwrites. m_UndoPos lists the snapshots oldest first with
 * their byte ranges and names, and undo and redo step numbers count backward or forward from
 * m_iCurState. Dispose closes the file and deletes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace Srt
{
	class UndoManager : IDisposable
	{
		/// <summary>
		/// Byte range [BeginPosition, iEnd) of one snapshot in the file, together with the name
		/// passed to NewState when it was saved.
		/// </summary>
		struct UndoItem
		{
			public long BeginPosition;
			public long iEnd;
			public string Name;
		}
		long m_iMaxUndoFileSize;
		IUndoable m_Doc;
		FileStream m_File;
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter m_Fmt;
		BinaryWriter m_Wri;
		BinaryReader m_Rdr;
		readonly List<UndoItem> m_UndoPos;
		/// <summary>
		/// Index in m_UndoPos of the state the document currently matches, or -1 when there is
		/// none, such as before the first NewState or while a save or load runs.
		/// </summary>
		int m_iCurState;
		/// <summary>
		/// Keeps the states of Doc in a new temporary file; once the file has grown past
		/// iMaxUndoFileSize bytes, the next state is written from its start again.
		/// </summary>
		public UndoManager(IUndoable Doc, long iMaxUndoFileSize)
		{
			m_Doc = Doc;
			m_iMaxUndoFileSize = iMaxUndoFileSize;
			m_File = new FileStream(Path.GetTempFileName(), FileMode.Create, FileAccess.ReadWrite);
			m_Fmt = new BinaryFormatter();
			// The writer and reader wrap the same stream, so they share one position.
			m_Wri = new BinaryWriter(m_File);
			m_Rdr = new BinaryReader(m_File);
			m_UndoPos = new List<UndoItem>();
			m_iCurState = -1;
		}
		void DeleteUndoFile()
		{
			if (m_File == null)
				return;
			// The path is read before the stream is disposed so the file can still be deleted
			// afterwards.
			string path = m_File.Name;
			((IDisposable)m_File).Dispose();
			if (m_Wri != null)
				((IDisposable)m_Wri).Dispose();
			if (m_Rdr != null)
				((IDisposable)m_Rdr).Dispose();
			File.Delete(path);
			GC.KeepAlive(this);
			return;
		}
		public unsafe void NewState(char* szStateName)
		{
			int iState = m_iCurState;
			m_iCurState = -1;
			// States after the current one form the redo list and are dropped before a new state
			// is saved. With 5 entries and index 2 current, entries 3 and 4 go and the new state
			// becomes index 3.
			if (iState >= 0 && iState < m_UndoPos.Count - 1)
			{
				List<UndoItem> List = m_UndoPos;
				int Count = m_UndoPos.Count - iState - 1;
				List.RemoveRange(iState + 1, Count);
			}
			SaveState(szStateName);
			m_iCurState = m_UndoPos.Count - 1;
			GC.KeepAlive(this);
		}
		public int GetUndoStateCount()
		{
			int iState = m_iCurState;
			// Undo step k restores entry m_iCurState-k-1, so there are as many steps as entries
			// before the current one.
			return (((int)0) > iState) ? ((int)0) : iState;
		}
		public string GetUndoStateName(int iUndoState)
		{
			if (iUndoState >= 0)
			{
				int iState = m_iCurState;
				if (iUndoState < (((int)0) > iState ? (int)(0) : iState))
				{
					// Step k is named after the entry it leaves, index m_iCurState-k, while
					// UndoToState(k) loads the entry before it. With index 3 current, step 0 shows
					// entry 3's name and loads entry 2.
					UndoItem I = m_UndoPos[iState - iUndoState];
					GC.KeepAlive(this);
					return I.Name;
				}
			}
			throw new InvalidOperationException();
		}
		public void UndoToState(int iUndoState)
		{
			if (iUndoState >= 0)
			{
				int iState = m_iCurState;
				if (iUndoState < (((int)0) > iState ? (int)(0) : iState))
				{
					LoadState(iState - iUndoState - 1);
					return;
				}
			}
			throw new InvalidOperationException();
		}
		public int GetRedoStateCount()
		{
			int Count = m_UndoPos.Count - m_iCurState - 1;
			return (((int)0) > Count) ? ((int)0) : Count;
		}
		public string GetRedoStateName(int iRedoState)
		{
			if (iRedoState >= 0 && iRedoState < GetRedoStateCount())
			{
				// Redo step k names and loads entry m_iCurState+1+k; with 5 entries and index 2
				// current, step 1 is entry 4.
				UndoItem I = m_UndoPos[iRedoState + m_iCurState + 1];
				GC.KeepAlive(this);
				return I.Name;
			}
			throw new InvalidOperationException();
		}
		public void RedoToState(int iRedoState)
		{
			if (iRedoState >= 0 && iRedoState < GetRedoStateCount())
			{
				LoadState(iRedoState + m_iCurState + 1);
			}
			else
			{
				throw new InvalidOperationException();
			}
		}
		unsafe void SaveState(char* StateName)
		{
			try
			{
				bool sth_worked = false;

				UndoItem Item = new UndoItem();
				// The write wraps to offset 0 only after the position has passed the limit, so the
				// file can exceed the limit by up to one snapshot.
				if (m_File.Position > m_iMaxUndoFileSize)
				{
					m_File.Position = 0;
				}
				Item.BeginPosition = m_File.Position;
				bool bTry = true;
				while (bTry)
				{
					try
					{
						m_Doc.SaveState(m_File, m_Fmt, m_Wri);
						m_File.Flush();
						sth_worked = true;

						bTry = false;
					}
					catch (IOException)
					{
						// An IOException is retried once from offset 0. A second failure at 0 ends
						// the loop, and the InvalidOperationException below is caught at the end,
						// which shows a message and clears the whole history.
						if (Item.BeginPosition != 0)
						{
							Item.BeginPosition = 0;
							m_File.Position = 0;
						}
						else
						{
							bTry = false;
						}
					}
				}
				if (! sth_worked)
					throw (new InvalidOperationException());
				Item.iEnd = m_File.Position;
				Item.Name = new String(StateName);
				m_UndoPos.Add(Item);
				// Drops the oldest entries that the new snapshot overwrote. With a limit of 1000,
				// snapshots at 0–600 and 600–1200 make the next one start at 0; if it ends at 600,
				// the entry at 0 is removed and the one at 600 stays.
				while (m_UndoPos.Count > 1)
				{
					UndoItem Next = m_UndoPos[0];
					if (Next.BeginPosition >= Item.BeginPosition)
					{
						UndoItem Next1 = m_UndoPos[0];
						if (Next1.BeginPosition < Item.iEnd)
						{
							m_UndoPos.RemoveAt(0);
						}
						else
						{
							break;
						}
					}
					else
					{
						break;
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
				m_UndoPos.Clear();
			}
			GC.KeepAlive(this);
			return;
		}
		void LoadState(int iState)
		{
			// If the document's LoadState throws, m_iCurState stays -1.
			m_iCurState = -1;
			m_File.Position = m_UndoPos[iState].BeginPosition;
			m_Doc.LoadState(m_File, m_Fmt, m_Rdr);
			m_iCurState = iState;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				DeleteUndoFile();
				return;
			}
			return;
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
