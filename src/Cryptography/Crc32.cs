/*
 * Computes CRC-32 checksums over byte arrays, array slices or streams, and can build the 256-entry
 * lookup table for a given polynomial. Every entry point creates a fresh Crc32Processor, feeds it
 * the data and returns its Current value. The stream overloads check their arguments and then
 * share one read loop.
 */
using System;
using System.IO;


namespace LaunchGalrario.Cryptography
{
	public static class Crc32
	{
		/// <summary>
		/// Each entry is the byte value shifted right eight times, XORing in the polynomial
		/// whenever the low bit was set, which is the reflected (least-significant-bit-first) table
		/// form; index 0 always yields 0.
		/// </summary>
		public static uint[] CreateTable(uint polynomial)
		{
			uint c;
			uint[] table = new uint[256];

			for(int i = 0; i < 256; ++i)
			{
				c = (uint)i;
				for(int j = 0; j < 8; ++j)
				{
					if((c & 1) == 1)
						c = (c >> 1) ^ polynomial;
					else
						c >>= 1;
				}
				table[i] = c;
			}

			return table;
		}


		public static uint Process(byte[] bytes)
		{
			Crc32Processor processor = new Crc32Processor();
			processor.Process(bytes);
			return processor.Current;
		}

		public static uint Process(byte[] buffer, int startIndex, int length)
		{
			Crc32Processor processor = new Crc32Processor();
			processor.Process(buffer, startIndex, length);
			return processor.Current;
		}


		public static uint ProcessStream(Stream stream)
		{
			if(stream == null)
				throw new ArgumentOutOfRangeException("stream");

			return Crc32.InternalProcessStream(stream, null, null);
		}

		public static uint ProcessStream(Stream stream, int bufferSize)
		{
			if(stream == null)
				throw new ArgumentOutOfRangeException("stream");

			if(bufferSize <= 0)
				throw new ArgumentOutOfRangeException("bufferSize");

			return Crc32.InternalProcessStream(stream, null, bufferSize);
		}

		public static uint ProcessStream(Stream stream, long maxLength)
		{
			if(stream == null)
				throw new ArgumentOutOfRangeException("stream");

			if(maxLength < 0)
				throw new ArgumentOutOfRangeException("maxLength");

			return Crc32.InternalProcessStream(stream, maxLength, null);
		}

		public static uint ProcessStream(Stream stream, long maxLength, int bufferSize)
		{
			if(stream == null)
				throw new ArgumentOutOfRangeException("stream");
			
			if(bufferSize <= 0)
				throw new ArgumentOutOfRangeException("bufferSize");

			if(maxLength < 0)
				throw new ArgumentOutOfRangeException("maxLength");

			return Crc32.InternalProcessStream(stream, maxLength, bufferSize);
		}


		/// <summary>
		/// A null bufferSize means a 4096-byte buffer, and a null maxLength means read until Read
		/// returns 0.
		/// </summary>
		private static uint InternalProcessStream(Stream stream, long? maxLength, int? bufferSize)
		{
			Crc32Processor processor = new Crc32Processor();
			byte[] buffer = new byte[bufferSize ?? 4096];
			long cur = 0;

			while(true)
			{
				// With a limit, each read asks only for what remains; for maxLength 10000 and a
				// 4096 buffer the reads request 4096, 4096 and then 1808.
				int len = stream.Read(buffer, 0, (maxLength.HasValue ? (int)Math.Min(buffer.Length, maxLength.Value - cur) : buffer.Length));
				processor.Process(buffer, 0, len);

				if(maxLength.HasValue)
				{
					cur += len;
					// Stops once the limit is reached, or earlier if the stream ends first, so a
					// short stream yields the checksum of what was available.
					if(cur >= maxLength.Value || len == 0)
						break;
				}
				else
				{
					if(len == 0)
						break;
				}
			}

			return processor.Current;
		}
	}
}
