using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace ElveRo.PG5
{
	/// <summary>
	/// Low level class for reading or writing INI files.
	/// </summary>
	public class IniFile
	{
		//---------------------------------------------------
		protected string			m_sPath;
		/// <summary>
		/// The leading comment lines of the file, each ending in "\n".
		/// </summary>
		protected StringBuilder		m_sbFileComment;
	
		/// <summary>
		/// The line currently being parsed, which skipwhite reads.
		/// </summary>
		protected string			m_sLine;
		/// <summary>
		/// A scratch buffer that Read and Write share; a new file is written without a Read first.
		/// </summary>
		protected StringBuilder		m_sbTemp = new StringBuilder();
		/// <summary>
		/// Sections are kept in file order. A duplicate name read from a file stays in the list,
		/// but lookups by name only ever find the first one.
		/// </summary>
		protected List<SECTION>		m_listSections;

		//---------------------------------------------------
		/// <summary>
		/// Skip past any white space
		/// </summary>
		/// <param name="ix">Starting index into m_sLine</param>
		/// <returns>Index of first non-white-space character, or -1</returns>
		protected int skipwhite(int ix)
		{
			// Returns -1 both for an index past the end and for a line that is all whitespace.
			char c;
			do
			{
				if	(ix >= m_sLine.Length)
				{
					return -1;
				}

				c = m_sLine[ix];
				if	(char.IsWhiteSpace(c))
				{
					ix++;
				}
			}
			while (char.IsWhiteSpace(c));

			return ix;

		}	//===============================

		/// <summary>
		/// Remove leading and trailing whitespace from a StringBuilder.
		/// </summary>
		/// <param name="sb">Reference to a StringBuilder to trim.</param>
		protected void trimwhite(ref StringBuilder	sb)
		{
			// Trim on the RHS first...
			int n = 0;
			// Example: "  a b  " becomes "a b". An empty builder is left unchanged.
			n = sb.Length;
			for	(; n > 0; n--)
			{
				if	(!char.IsWhiteSpace(sb[n-1]))
				{
					break;
				}
			}
			if	(n < sb.Length)
			{
				sb.Remove(n, sb.Length-n);
			}

			n = 0;
			for	(; n < sb.Length; n++)
			{
				if	(!char.IsWhiteSpace(sb[n]))
				{
					break;
				}
			}
			if	(n > 0)
			{
				sb.Remove(0, n);
			}

		}	//===============================


		#region Read methods

		/// <summary>
		/// Read an INI file.
		/// </summary>
		/// <param name="sPath">Name (and path) of the file to read.</param>
		public bool Read(string sPath)
		{
			m_sPath = sPath;

			// The buffers are created on the first Read only. Later reads empty them, so earlier
			// contents are discarded, not merged.
			if	(m_sbFileComment == null)
			{
				m_sbFileComment	= new StringBuilder();
				m_sbTemp		= new StringBuilder();
				m_listSections	= new List<SECTION>();
			}
			else
			{
				m_sbFileComment.Length	= 0;
				m_sbTemp.Length			= 0;
				m_listSections.Clear();
			}

			try
			{
				int ixLine = 0;
				using	(StreamReader sr = new StreamReader(sPath, Encoding.Default, false, 1024))
				{
					// Only comment lines before the first real line form the file comment. Blank
					// lines do not end it, and later comments are dropped and never written back.
					bool bInComment = true;
					while(true)
					{
						m_sLine = sr.ReadLine();
						if	(m_sLine == null)
						{	// end of stream
							break;
						}
						ixLine++;

						int n = skipwhite(0);
						if	(n == -1)
						{
							continue;
						}
						char c = m_sLine[n];
						if	(c == '#' || c == ';')
						{
							if	(bInComment == true)
							{
								m_sbFileComment.Append(m_sLine);
								m_sbFileComment.Append("\n");
							}
						}
						else
						{
							bInComment = false;

							if	(m_sLine[n] == '[')
							{
								n = skipwhite(n+1);
								// Without a ']' the line is ignored, and any text after ']' is
								// ignored too.
								int ixRB = m_sLine.IndexOf(']', n);
								if	(ixRB != -1)
								{
									m_sbTemp.Length = 0;
									m_sbTemp.Append(m_sLine, n, ixRB-n);
									trimwhite(ref m_sbTemp);

									SECTION task;
									task.sSection	= m_sbTemp.ToString();
									task.listEntries = new List<ENTRYVALUE>();

									m_listSections.Add(task);
								}
							}
							else
							{
								// Entry lines before any section, and lines without '=', are
								// dropped.
								if	(m_listSections.Count > 0)
								{
									// The split is at the first '=', so "a = b=c" gives entry "a"
									// and value "b=c".
									int ixEquals = m_sLine.IndexOf('=', n);
									if	(ixEquals != -1)
									{
										ENTRYVALUE	task;

										m_sbTemp.Length = 0;
										m_sbTemp.Append(m_sLine, n, ixEquals-n);
										trimwhite(ref m_sbTemp);
										task.sEntry = m_sbTemp.ToString();

										m_sbTemp.Length = 0;
										m_sbTemp.Append(m_sLine, ixEquals+1, m_sLine.Length-ixEquals-1);
										trimwhite(ref m_sbTemp);
										task.sValue = m_sbTemp.ToString();

										// The SECTION struct is a copy, but listEntries refers to
										// the shared list, so the Add reaches the stored section.
										m_listSections[m_listSections.Count-1].listEntries.Add(task);
									}
								}
							}
						}
					}
				}
			}
			catch(System.Exception)
			{
				return false;
			}

			return true;

		}	//===============================

		#endregion


		#region Write methods

		/// <summary>
		/// Write the current INI list to file.
		/// </summary>
		/// <param name="sPath">Path of the file to write to.</param>
		/// <returns></returns>
		public bool Write(string sPath)
		{
			if	(m_listSections == null)
				return false;

			m_sPath = sPath;

			try
			{
				using	(StreamWriter sw = new StreamWriter(sPath, false, System.Text.Encoding.Default))
				{
					if	(m_sbFileComment != null && m_sbFileComment.Length > 0)
					{
						sw.Write(m_sbFileComment.ToString());
						// The comment already ends in "\n", so this adds a blank line before the
						// first section.
						sw.WriteLine();
					}

					for(int ixSection = 0; ixSection < m_listSections.Count; ixSection++)
					{
						m_sbTemp.Length = 0;
						m_sbTemp.Append('[');
						m_sbTemp.Append(m_listSections[ixSection].sSection);
						m_sbTemp.Append(']');

						sw.WriteLine(m_sbTemp.ToString());

						List<ENTRYVALUE> listEntries = m_listSections[ixSection].listEntries;
						for(int ixEntry = 0; ixEntry <listEntries.Count; ixEntry++)
						{
							m_sbTemp.Length = 0;
							m_sbTemp.Append(listEntries[ixEntry].sEntry);
							m_sbTemp.Append('=');
							m_sbTemp.Append(listEntries[ixEntry].sValue);

							sw.WriteLine(m_sbTemp.ToString());
						}

						sw.WriteLine();
					}

					sw.Close();
				}
			}
			catch(System.Exception)
			{
				return false;
			}

			return true;

		}	//===============================

		#endregion


		#region Modify methods

		/// <summary>
		/// Set comment at the start of the INI file.
		/// </summary>
		/// <param name="sFileComment">Comment to set. Must begin with # or;</param>
		/// <returns></returns>
		public bool SetFileComment(string sFileComment)
		{
			// The comment is cleared before the checks, so a null, empty or rejected comment
			// leaves no file comment. Only the first character is checked.
			m_sbFileComment.Length = 0;

			if	(sFileComment == null || sFileComment.Length == 0)
				return true;				// If no comment or blank string, ignore, but its not an error

			if	(sFileComment[0] != '#' && sFileComment[0] != ';')
				return false;				// Big error if comment doesn't start with ; or #

			m_sbFileComment.Append(sFileComment);
			LanverexLib.TrimRight(ref m_sbFileComment);
			// A single "\n" ends the comment, matching the layout Read stores.
			m_sbFileComment.Append("\n");

			return true;

		}	//===============================

		/// <summary>
		/// Set (or create) a heading and then create an entry within that heading. 
		/// Heading or entry will be created if it doesn't already exist.
		/// </summary>
		/// <param name="sSection">Name (or creates) the heading for the INI entry</param>
		/// <param name="sEntry">Name (or create) the INI entry.</param>
		/// <param name="sValue">Set an INI value.</param>
		/// <returns>Index of the INI entry, or -1 if not found.</returns>
		public int SetEntryValue(string sSection, string sEntry, string sValue)
		{
			int ixSection = GetSectionIndex(sSection);
			if	(ixSection < 0)
			{
				// AddSection always returns a valid index here, so this overload does not return
				// -1.
				ixSection = AddSection(sSection);
			}

			return SetEntryValue(ixSection, sEntry, sValue);

		}	//===============================

		/// <summary>
		/// Set (or create) the value of an entry under a given heading.
		/// </summary>
		/// <param name="ixSection">gets the index of a secrtion in the INI list.</param>
		/// <param name="sEntry">The name of the entry e.g. Port Entry</param>
		/// <param name="sValue">The value to set the INI entry.</param>
		/// <returns>Index of the INI entry, or -1 if invalid ixSection specified.</returns>
		public int SetEntryValue(int ixSection, string sEntry, string sValue)
		{
			if	(ixSection < 0 || ixSection >= m_listSections.Count)
			{
				return -1;
			}

			ENTRYVALUE ev;
			ev.sValue = sValue;

			// The lookup ignores case. A match keeps its position but takes the spelling passed
			// in, so "port" replaces "Port".
			int ixEntry = GetEntryIndex(ixSection, sEntry);
			if	(ixEntry >= 0)
			{
				ev.sEntry = m_listSections[ixSection].listEntries[ixEntry].sEntry;
				if	(sEntry != ev.sEntry)
				{
					ev.sEntry = sEntry;
				}
				// ENTRYVALUE is a struct, so the list element must be replaced whole; changing a
				// copy would not update the list.
				m_listSections[ixSection].listEntries[ixEntry] = ev;
			}
			else
			{
				ev.sEntry = sEntry;
				// New entries are appended, so the returned index is the last position.
				ixEntry = m_listSections[ixSection].listEntries.Count;
				m_listSections[ixSection].listEntries.Add(ev);
			}

			return ixEntry;

		}	//===============================

		/// <summary>
		/// Create a new Entry type.
		/// </summary>
		/// <param name="sSection">Create a new INI Entry heading</param>
		/// <returns>the index of the section, or -1.</returns>
		public int AddSection(string sSection)
		{
			// An existing name, matched ignoring case, returns its index, so no duplicate section
			// is made.
			int ixSection = GetSectionIndex(sSection);
			if	(ixSection < 0)
			{
				if	(m_listSections == null)
				{
					// This shouldn't happen...
					m_listSections	= new List<SECTION>();
				}

				SECTION task;
				task.sSection	= sSection;
				task.listEntries = new List<ENTRYVALUE>();

				ixSection = m_listSections.Count;
				m_listSections.Add(task);
			}

			return ixSection;

		}	//===============================

		/// <summary>
		/// Remove an INI section
		/// </summary>
		/// <param name="sSection">an INI section</param>
		/// <returns>true if the ini name matches the sSection name.</returns>
		public bool RemoveSection(string sSection)
		{
			int ixSection = GetSectionIndex(sSection);
			if	(ixSection >= 0)
			{
				// Only the first match is removed, and later sections shift down by one, so any
				// saved indices become stale.
				m_listSections.RemoveAt(ixSection);
				return true;
			}

			return false;

		}	//===============================

		/// <summary>
		/// Removes an entry under the given ini name
		/// </summary>
		/// <param name="sSection">An INI name.</param>
		/// <param name="sEntry">Name of an INI task entry.</param>
		/// <returns>true if we have an ini name and entry name.</returns>
		public bool RemoveEntry(string sSection, string sEntry)
		{
			int ixSection = GetSectionIndex(sSection);
			if	(ixSection >= 0)
			{
				int ixEntry = GetEntryIndex(ixSection, sEntry);
				if	(ixEntry >= 0)
				{
					List<ENTRYVALUE> listEntries = m_listSections[ixSection].listEntries;
					listEntries.RemoveAt(ixEntry);

					return true;
				}
			}

			return false;

		}	//===============================


		#endregion


		#region Get methods

		public string GetPath()
		{
			return m_sPath;
		}

		public string GetFileComment()
		{
			if	(m_sbFileComment == null)
			{
				return string.Empty;
			}

			return m_sbFileComment.ToString();

		}	//===============================

		public int GetNumSections()
		{
			// Returns -1 before any Read or AddSection, which is distinct from a list with no
			// sections.
			if	(m_listSections == null)
			{
				return -1;
			}

			return m_listSections.Count;

		}	//===============================

		public int GetNumEntries(string sSection)
		{
			int ixSection = GetSectionIndex(sSection);
			if	(ixSection < 0)
			{
				return -1;
			}

			return m_listSections[ixSection].listEntries.Count;

		}	//===============================

		public int GetNumEntries(int ixSection)
		{
			if	(m_listSections != null && (ixSection >= 0 && ixSection < m_listSections.Count))
			{
				return m_listSections[ixSection].listEntries.Count;
			}

			return -1;

		}	//===============================

		public int GetSectionIndex(string sSection)
		{
			if	(m_listSections != null)
			{
				for(int ixSection = 0; ixSection < m_listSections.Count; ixSection++)
				{
					if	(String.Compare(sSection, m_listSections[ixSection].sSection, true) == 0)
					{
						return ixSection;
					}
				}
			}

			return -1;

		}	//===============================

		public int GetEntryIndex(int ixSection, string sEntry)
		{
			if	(m_listSections != null && (ixSection >= 0 && ixSection < m_listSections.Count))
			{
				List<ENTRYVALUE> listEntries = m_listSections[ixSection].listEntries;
				for(int ixEntry = 0; ixEntry < listEntries.Count; ixEntry++)
				{
					if	(String.Compare(sEntry, listEntries[ixEntry].sEntry, true) == 0)
					{
						return ixEntry;
					}
				}
			}

			return -1;

		}	//===============================

		public int GetEntryIndex(string sSection, string sEntry)
		{
			return GetEntryIndex(GetSectionIndex(sSection), sEntry);

		}	//===============================


		public string GetSectionName(int ixSection)
		{
			if	(m_listSections != null && (ixSection >= 0 && ixSection <m_listSections.Count))
			{
				return m_listSections[ixSection].sSection;
			}

			return string.Empty;

		}	//===============================

		public string GetEntryName(int ixSection, int ixEntry)
		{
			if	(m_listSections != null && (ixSection >= 0 && ixSection <m_listSections.Count))
			{
				List<ENTRYVALUE> listEntries = m_listSections[ixSection].listEntries;
				if	(ixEntry < listEntries.Count)
				{
					return listEntries[ixEntry].sEntry;
				}
			}

			return string.Empty;

		}	//===============================

		public string GetEntryValue(string sSection, string sEntry)
		{
			int ixSection = GetSectionIndex(sSection);
			if	(ixSection >= 0)
			{
				int ixEntry = GetEntryIndex(ixSection, sEntry);
				if	(ixEntry >= 0)
				{
					return GetEntryValue(ixSection, ixEntry);
				}
			}

			// A missing section or entry gives the same empty string as an empty value.
			return string.Empty;

		}	//===============================

		public string GetEntryValue(int ixSection, string sEntry)
		{
			if	(m_listSections != null && (ixSection >= 0 && ixSection < m_listSections.Count))
			{
				int ixEntry = GetEntryIndex(ixSection, sEntry);
				if	(ixEntry >= 0)
				{
					return GetEntryValue(ixSection, ixEntry);
				}
			}

			return string.Empty;

		}	//===============================

		public string GetEntryValue(int ixSection, int ixEntry)
		{
			if	(m_listSections != null && (ixSection >= 0 && ixSection < m_listSections.Count))
			{
				List<ENTRYVALUE> listEntries = m_listSections[ixSection].listEntries;
				if	(ixEntry < listEntries.Count)
				{
					return listEntries[ixEntry].sValue;
				}
			}

			return string.Empty;

		}	//===============================

		#endregion


		#region Protected data structures

		//---------------------------------------------------
		protected struct ENTRYVALUE
		{
			public string					sEntry;
			public string					sValue;
		}

		//---------------------------------------------------
		protected struct SECTION
		{
			public string					sSection;
			public List<ENTRYVALUE>			listEntries;
		}

		#endregion

	}	// End of class


}	// End of namespace
