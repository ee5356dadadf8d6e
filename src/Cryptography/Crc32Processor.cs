using System;


namespace LaunchGalrario.Cryptography
{
	/// <summary>
	/// The standard CRC-32 (reflected polynomial 0xEDB88320). The state carries over from one
	/// Process call to the next, so bytes given in pieces give the same value as given at once.
	/// </summary>
	public class Crc32Processor
	{
		#region Fields

		static readonly uint[] Table = Crc32.CreateTable(0xEDB88320);

		uint m_State = 0xFFFFFFFF;

		#endregion

		#region Process

		public void Process(byte[] bytes)
		{
			Process(bytes, 0, bytes.Length);
		}

		public void Process(byte[] buffer, int startIndex, int length)
		{
			for(int i = startIndex; i < startIndex + length; ++i)
				m_State = Table[(m_State ^ buffer[i]) & 0xFF] ^ (m_State >> 8);
		}

		#endregion

		#region Current

		public uint Current
		{
			get { return m_State ^ 0xFFFFFFFF; }
		}

		#endregion
	}
}
