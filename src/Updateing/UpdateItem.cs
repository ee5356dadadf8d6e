/*
 * Holds the state of one file in an update: its source URL, its local and relative names, its
 * expected hash and length, and its check result and any error. Every property but Length simply
 * reads and writes its field, and Length is read lazily from disk.
 */
using System;
using System.IO;

namespace LaunchGalrario.Updateing
{
	public class UpdateItem
	{
		string m_FileUrl;
		string m_FileNameRelative;
		string m_FileName;
        string m_TargetFileName;
		string m_Hash;
		bool m_IsUpdateRequired;
		UpdateCheckStatus m_CheckStatus;
		long? m_LengthExpected;
		long? m_Length;

		UpdateError m_UpdateError;
		Exception m_Error;

		public UpdateItem()
		{
		}

		public string FileUrl
		{
			get { return m_FileUrl;}
			set { m_FileUrl = value;}
		}

		public string FileNameRelative
		{
			get { return m_FileNameRelative;}
			set { m_FileNameRelative = value;}
		}

		public string FileName
		{
			get { return m_FileName;}
			set { m_FileName = value;}
		}

        public string TargetFileName
        {
            get
            {
                // With no target name set, the target falls back to FileName, so assigning null
                // restores that default.
                if (m_TargetFileName == null)
                    return m_FileName;
                return m_TargetFileName;
            }
            set { m_TargetFileName = value; }
        }

		public string Hash
		{
			get { return m_Hash;}
			set { m_Hash = value;}
		}

		public bool IsUpdateRequired
		{
			get { return m_IsUpdateRequired;}
			set { m_IsUpdateRequired = value;}
		}

		public UpdateCheckStatus CheckStatus
		{
			get { return m_CheckStatus;}
			set { m_CheckStatus = value;}
		}

		public long? LengthExpected
		{
			get { return m_LengthExpected;}
			set { m_LengthExpected = value;}
		}

		public long Length
		{
			get
			{
				// The size is read from disk once and cached, so later changes to the file or to
				// FileName leave it unchanged, and a missing file gives 0.
				if (m_Length == null)
				{
					FileInfo fileInfo = new FileInfo( FileName );
					if ( false == fileInfo.Exists)
						m_Length = 0;
					else
						m_Length = fileInfo.Length;
				}
				return (long)m_Length;
			}
		}

		public UpdateError UpdateError
		{
			get { return m_UpdateError;}
			set { m_UpdateError = value;}
		}

		public Exception Error
		{
			get { return m_Error;}
			set { m_Error = value;}
		}
	}
}
