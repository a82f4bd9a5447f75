using System;

namespace Srt
{
	/// <summary>
	/// A value held by reference, so several owners see one flag.
	/// </summary>
	internal class ValueRef<T>
	{
		public T Value { get; set; }
	}

	/// <summary>
	/// Owns a ValueRef; reads as its value and hands the reference on through Ref.
	/// </summary>
	internal class ValueRefAuto<T> : IDisposable
	{
		private ValueRef<T> m_Ref = new ValueRef<T>();

		public ValueRefAuto()
		{
		}
		public ValueRefAuto(T Val)
		{
			m_Ref.Value = Val;
		}

		public ValueRef<T> Ref
		{
			get { return m_Ref; }
		}

		public T op_Implicit()
		{
			return m_Ref.Value;
		}
		public static implicit operator T(ValueRefAuto<T> V)
		{
			return V.m_Ref.Value;
		}

		public void Dispose()
		{
			m_Ref = null;
		}
	}
}
