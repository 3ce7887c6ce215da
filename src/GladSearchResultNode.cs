/*
 * Describes one search hit as a data contract with name, full path, relevance score, last-modified
 * text and size text, each a plain get/set property.
 */
using System.Runtime.Serialization;

namespace user
{
	[DataContract(Namespace="")]
	public class GladSearchResultNode
	{
		string m_Name;
		string m_FullPath;
		float m_Score;
		string m_LastModified;
		string m_Size;

		[DataMember(Order=0)]
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}
		[DataMember(Order=1)]
		public string FullPath
		{
			get { return m_FullPath; }
			set { m_FullPath = value; }
		}
		[DataMember(Order=2)]
		public float Score
		{
			get { return m_Score; }
			set { m_Score = value; }
		}
		[DataMember(Order=3)]
		public string LastModified
		{
			get { return m_LastModified; }
			set { m_LastModified = value; }
		}
		/// <summary>
		/// Shares Order 0 with Name, and equal orders are written alphabetically, so Size follows
		/// Name.
		/// </summary>
		[DataMember(Order=0)]
		public string Size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}
	}
}
