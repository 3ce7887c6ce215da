/*
 * Holds one directory listing returned as a Result: the path, a paging marker and truncation flag,
 * the child FileNode entries, quota and usage figures, access flags, a permission mask and change
 * counters. DataContractSerializer writes the properties by their Order values. FromJson fills
 * them from a parsed JSON dictionary: it lets Result read its own keys first, then copies each
 * known key that is present and leaves absent ones at their defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace user
{
	[DataContract(Namespace="")]
	public class DirResult:Result
	{
		string PathField = null;
		string MarkerField = null;
		bool IsTruncatedField = false;

		/// <summary>
		/// Stays null until a setter or FromJson assigns a list, so callers must handle a listing
		/// with no Contents.
		/// </summary>
		List<FileNode> ContentsField;

        long quota = 0;
        long used = 0;
        /// <summary>
        /// All access flags start permissive except IsGuest, so a listing that never sets them
        /// reports read and write access.
        /// </summary>
        bool _canwrite = true, _canread = true, _canwritefile = true, _isguest = false;
        bool _disablever = false;

        /// <summary>
        /// The default mask ORs four flags together; FromJson replaces the whole mask, not single
        /// bits.
        /// </summary>
        UInt32 perm = FileItemPermFlag.GLAD_PERM_READ | FileItemPermFlag.GLAD_PERM_WRITE | FileItemPermFlag.GLAD_PERM_DELETE | FileItemPermFlag.GLAD_PERM_LIST;
        Int64 changever = 0;
        Int64 dchangever = 0;
        bool _hasdeleted = false;
        bool _HasSupportPreviewFile = false;
        bool _versioned = false;

        [DataMember(Order = 3)]
		public string Path
		{
			get
			{
				return PathField;
			}
			set
			{
				PathField = value;
			}
		}
		[DataMember(Order=4)]
		public string Marker
		{
			get
			{
				return MarkerField;
			}
			set
			{
				MarkerField = value;
			}
		}
		[DataMember(Order=5)]
		public bool IsTruncated
		{
			get
			{
				return IsTruncatedField;
			}
			set
			{
				IsTruncatedField = value;
			}
		}
		[DataMember(Order=6)]
		public List<FileNode> Contents
		{
			get
			{
				return ContentsField;
			}
			set
			{
				ContentsField = value;
			}
		}

		[DataMember(Order = 7)]
		public Int64 Quota
		{
			get { return quota; }
			set { quota = value; }
		}
		[DataMember(Order = 8)]
		public Int64 Used
		{
			get { return used; }
			set { used = value; }
		}


		[DataMember(Order = 9)]
		public bool CanWrite
		{
			get { return _canwrite; }
			set { _canwrite = value; }
		}
		/// <summary>
		/// Four members share Order 9, and DataContractSerializer orders members with equal Order
		/// alphabetically: CanRead, CanWrite, CanWriteFile, IsGuest.
		/// </summary>
		[DataMember(Order=9)]
		public bool CanRead
		{
			get { return _canread; }
			set { _canread = value; }
		}

		[DataMember(Order = 9)]
		public bool CanWriteFile
		{
			get { return _canwritefile; }
			set { _canwritefile = value; }
		}

		[DataMember(Order = 9)]
		public bool IsGuest
		{
			get { return _isguest; }
			set { _isguest = value; }
		}
		/// <summary>
		/// Shares Order 5 with IsTruncated, so alphabetical order puts DisableVersionedFolder first
		/// within that group.
		/// </summary>
		[DataMember(Order = 5)]
		public bool DisableVersionedFolder
		{
			get { return _disablever; }
			set { _disablever = value; }
		}


		[DataMember(Order = 10)]
		public UInt32 Perm
		{
			get { return perm; }
			set { perm = value; }
		}

		[DataMember(Order = 11)]
		public Int64 ChangeVer
		{
			get { return changever; }
			set { changever = value; }
		}

		[DataMember(Order = 12)]
		public Int64 DChangeVer
		{
			get { return dchangever; }
			set { dchangever = value; }
		}

		[DataMember(Order = 13)]
		public bool HasDeleted
		{
			get { return _hasdeleted; }
			set { _hasdeleted = value; }
		}
		/// <summary>
		/// Order 20 is the highest here, so this member is written last.
		/// </summary>
		[DataMember(Order = 20)]
		public bool HasSupportPreviewFile
		{
			get { return _HasSupportPreviewFile; }
			set { _HasSupportPreviewFile = value; }
		}

		[DataMember(Order = 14)]
		public bool Versioned
		{
			get { return _versioned; }
			set { _versioned = value; }
		}

		#region JavascriptParser
		/// <summary>
		/// Each scalar key is optional, and a value of the wrong type is caught and ignored, so the
		/// property keeps its earlier value.
		/// </summary>
		public override void  FromJson(Dictionary<String, Object> JsonObj)
		{
			base.FromJson(JsonObj);
			// base.FromJson reads the dictionary as given; the keys below are then read from
			// whatever Unwrap returns.
			JsonObj = Unwrap(JsonObj);

			string jsonKey = "Path";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					// A JSON null casts to a null string without throwing, so a present null key
					// clears Path.
					this.Path = (string)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}

			jsonKey = "Marker";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					this.Marker = (string)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}

			jsonKey = "IsTruncated";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					this.IsTruncated = (bool)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}

			jsonKey = "Contents";
			if (JsonObj.ContainsKey(jsonKey))
			{
				// This block has no try, so a value that is not a List<Object>, or an element that
				// is not a dictionary, throws out of FromJson and skips all later keys.
				List<Object> fileNodeJsonObj = (List<Object>)JsonObj[jsonKey];

				// A new list replaces any earlier Contents instead of merging with it.
				Contents = new List<FileNode>();
                foreach (Object oneFileNode in fileNodeJsonObj)
                {
                    FileNode tNode = new FileNode();
                    tNode.FromJson((Dictionary<String, Object>)oneFileNode);
                    Contents.Add(tNode);
                }
			}


			jsonKey = "Quota";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					// Unboxing needs an exact match, so only a boxed Int64 is accepted; a boxed
					// Int32 throws, is caught, and leaves Quota unchanged.
					this.Quota = (Int64)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}

			jsonKey = "Used";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					this.Used = (Int64)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}

			jsonKey = "CanWrite";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					this.CanWrite = (bool)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}

			jsonKey = "CanRead";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					this.CanRead = (bool)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}
			jsonKey = "CanWriteFile";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					this.CanWriteFile = (bool)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}
			jsonKey = "IsGuest";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					this.IsGuest = (bool)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}

			jsonKey = "DisableVersionedFolder";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					this.DisableVersionedFolder = (bool)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}

			jsonKey = "Perm";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					// The value must arrive as a boxed Int64; the cast to uint keeps its low 32
					// bits in the default unchecked context, so 4294967296 + 5 becomes 5.
					this.Perm = (uint)(Int64)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}

			jsonKey = "ChangeVer";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					this.ChangeVer = (Int64)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}
			jsonKey = "DChangeVer";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					this.DChangeVer = (Int64)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}
			jsonKey = "HasDeleted";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					this.HasDeleted = (bool)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}


			jsonKey = "Versioned";
			if (JsonObj.ContainsKey(jsonKey))
			{
				try
				{
					this.Versioned = (bool)JsonObj[jsonKey];
				}
				catch (Exception) { }
			}
		}
		#endregion
	}
}
