/*
 * Models one entry in a folder listing, either a file or a folder, as a data contract that can
 * also be filled from a parsed JSON dictionary. Besides plain properties, it packs read and write
 * access into a two-bit AccessControl value that SetACE updates. There are three ways to build a
 * node: the default constructor gives an empty file node, one constructor makes a folder node from
 * a path, and the copy constructor takes another node and decodes suffixes packed into its Key.
 * Those suffixes are an updater Guid after '^' and, for files, an operation letter and version
 * number after '@' and '#'.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace user
{
    [DataContract(Namespace = "")]
    public class FileNode
    {
        bool IsFolderField;
        string KeyField;
        string LastModifiedField;
        string ETagField;
        Int64 SizeField;
        string iconCls;
        string context;

        /// <summary>
        /// This field has no DataMember attribute, so DataContractSerializer leaves it out; it
        /// starts null.
        /// </summary>
        public List<FileNode> VerList = null;
        Int64 versionField = 0;

        string OrigKeyField;
        /// <summary>
        /// Defaults to 'u'; the copy constructor overwrites it only for files whose Key holds an
        /// '@' suffix.
        /// </summary>
        char LastOpField = 'u';

        Int32 AttributeField = 0;
        string EDTTagField = "";

        /// <summary>
        /// A new node allows both reading and writing until SetACE clears a bit.
        /// </summary>
        Int32 AccessControlField = ACE_READ | ACE_WRITE;
        string _rawkey;

        /// <summary>
        /// The ATTR_ constants are the consecutive values 0 to 7, not powers of two.
        /// </summary>
        public const int ATTR_NORMAL = 0;
        public const int ATTR_MOUNT = 1;
        public const int ATTR_SHARE = 2;
        public const int ATTR_LOCAL = 3;
        public const int ATTR_PEERSHAREROOT = 4;
        public const int ATTR_PEERSHARE = 5;
        public const int ATTR_VERSIONED = 6;
        public const int ATTR_ATTACHED = 7;

        /// <summary>
        /// Read and write are separate bits 1 and 2, so AccessControl 3 means both, 1 read only, 2
        /// write only and 0 neither.
        /// </summary>
        public const int ACE_READ = 1;
        public const int ACE_WRITE = 2;

        string SPIDField = "";
        string SPVendorDataField = "";

        /// <summary>
        /// Starts with the same four-flag mask as DirResult; FromJson's "Perm" replaces it whole.
        /// </summary>
        UInt32 perm = FileItemPermFlag.GLAD_PERM_READ | FileItemPermFlag.GLAD_PERM_WRITE | FileItemPermFlag.GLAD_PERM_DELETE | FileItemPermFlag.GLAD_PERM_LIST;
        Int64 VCount = 0;

        Guid _LastUpdaterGuid = Guid.Empty;
        string _LastUpdateUserName = "";
        string _ItemVendorData = "";

        string _Ext = "";
        bool _SupportMove = true;
        bool _LocalOnlyVersion = false;
        long _LastUpdateSec = 0;
        bool _SupportFolderTimeStamp = false;
        bool _InplaceOpen = false;
        bool _SupportPreview = false;
        bool _SupportCut = true;

        [DataMember(Order = 0)]
        public bool IsFolder
        {
            get
            {
                return IsFolderField;
            }
            set
            {
                IsFolderField = value;
            }
        }
        [DataMember(Order = 1)]
        public string Key
        {
            get
            {
                return KeyField;
            }
            set
            {
                KeyField = value;
            }
        }
        [DataMember(Order = 2)]
        public string LastModified
        {
            get
            {
                return LastModifiedField;
            }
            set
            {
                LastModifiedField = value;
            }
        }
        [DataMember(Order = 3)]
        public string ETag
        {
            get
            {
                return ETagField;
            }
            set
            {
                ETagField = value;
            }
        }
        [DataMember(Order = 4)]
        public Int64 Size
        {
            get
            {
                return SizeField;
            }
            set
            {
                SizeField = value;
            }
        }
        [DataMember(Order = 5)]
        public string IconClass
        {
            get { return iconCls; }
            set { iconCls = value; }
        }

        [DataMember(Order = 6)]
        public string Context
        {
            get { return context; }
            set { context = value; }
        }
        [DataMember(Order = 7)]
        public Int64 Version
        {
            get { return versionField; }
            set { versionField = value; }
        }

        [DataMember(Order = 8)]
        public char LastOp
        {
            get { return this.LastOpField; }
            set { this.LastOpField = value; }
        }
        [DataMember(Order = 9)]
        public string OrigKey
        {
            get
            {
                return OrigKeyField;
            }
            set
            {
                OrigKeyField = value;
            }
        }
        [DataMember(Order = 10)]
        public Int32 Attribute
        {
            get { return AttributeField; }
            set { this.AttributeField = value; }
        }
        [DataMember(Order = 11)]
        public string SPID
        {
            get { return this.SPIDField; }
            set { this.SPIDField = value; }
        }
        [DataMember(Order = 12)]
        public string SPVendorData
        {
            get { return this.SPVendorDataField; }
            set { this.SPVendorDataField = value; }
        }
        [DataMember(Order = 13)]
        public string EDTTag
        {
            get { return EDTTagField; }
            set { EDTTagField = value; }
        }

        [DataMember(Order = 14)]
        public Int32 AccessControl
        {
            get { return AccessControlField; }
            set { AccessControlField = value; }
        }

        /// <summary>
        /// XmlIgnore affects only XmlSerializer; this member also has no DataMember attribute, so
        /// DataContractSerializer skips it too.
        /// </summary>
        [XmlIgnore]
        public string RawKey
        {
            get { return _rawkey; }
            set { _rawkey = value; }
        }


        [DataMember(Order = 15)]
        public UInt32 Perm
        {
            get { return perm; }
            set { perm = value; }
        }

        [DataMember(Order = 16)]
        public Int64 VersionCount
        {
            get { return VCount; }
            set { VCount = value; }
        }


        [DataMember(Order = 17)]
        public Guid LastUpdaterGuid
        {
            get { return _LastUpdaterGuid; }
            set { _LastUpdaterGuid = value; }
        }

        [DataMember(Order = 18)]
        public string LastUpdateUserName
        {
            get { return _LastUpdateUserName; }
            set { _LastUpdateUserName = value; }
        }

        [DataMember(Order = 19)]
        public string ItemVendorData
        {
            get { return _ItemVendorData; }
            set { _ItemVendorData = value; }
        }

        /// <summary>
        /// Shares Order 19 with ItemVendorData; equal orders are written alphabetically, so Ext
        /// comes first.
        /// </summary>
        [DataMember(Order = 19)]
        public string Ext
        {
            get
            {
                return _Ext;
            }
            set
            {
                _Ext = value;
            }
        }
        [DataMember(Order = 20)]
        public bool SupportMove
        {
            get
            {
                return _SupportMove;
            }
            set
            {
                _SupportMove = value;
            }
        }

        /// <summary>
        /// Order 20 is shared by five members here, and they are written alphabetically by member
        /// name.
        /// </summary>
        [DataMember(Order = 20)]
        public bool LocalOnly
        {
            get { return _LocalOnlyVersion; }
            set { _LocalOnlyVersion = value; }
        }

        [DataMember(Order = 21)]
        public Int64 LastUpdateSec
        {
            get { return _LastUpdateSec; }
            set { _LastUpdateSec = value; }
        }

        [DataMember(Order = 20)]
        public bool SupportFolderTimeStamp
        {
            get { return this._SupportFolderTimeStamp; }
            set { this._SupportFolderTimeStamp = value; }
        }

        [DataMember(Order = 20)]
        public bool InplaceOpen
        {
            get
            {
                return this._InplaceOpen;
            }
            set
            {
                this._InplaceOpen = value;
            }
        }

        [DataMember(Order = 20)]
        public bool SupportPreview
        {
            get { return this._SupportPreview; }
            set { this._SupportPreview = value; }
        }

        [DataMember(Order = 20)]
        public bool SupportCut
        {
            get { return this._SupportCut; }
            set { this._SupportCut = value; }
        }

        FileSysObjectType _ObjectType = FileSysObjectType.FSOT_HOME_FOLDER;
        
        /// <summary>
        /// A null argument leaves the bits unchanged. Otherwise read and write are each set or
        /// cleared on their own, and other bits are kept. Example: 3 with CanRead true and CanWrite
        /// false gives 3 | 1 = 3, then 3 &amp; ~2 = 1.
        /// </summary>
        public void SetACE(ACE AccessControl)
        {
            if (AccessControl == null)
                return;
            SetReadACE(AccessControl.CanRead);
            SetWriteACE(AccessControl.CanWrite);
        }

        private void SetReadACE(bool CanRead)
        {
            if (CanRead)
            {
                AccessControlField |= ACE_READ;
            }
            else
            {
                // ANDing with the complement clears only bit 1, for example 3 & ~1 = 2.
                AccessControlField &= ~ACE_READ;
            }
        }
        private void SetWriteACE(bool CanWrite)
        {
            if (CanWrite)
            {
                AccessControlField |= ACE_WRITE;
            }
            else
            {
                AccessControlField &= ~ACE_WRITE;
            }
                
        }

        /// <summary>
        /// IconClass becomes empty rather than null; every other field keeps its initializer.
        /// </summary>
        public FileNode()
        {
            IsFolderField = false;
            KeyField = null;
            LastModifiedField = null;
            ETagField = null;
            SizeField = 0;
            iconCls = "";
        }

        /// <summary>
        /// Keeps only the last path segment after dropping one trailing slash, so "a/b/c/" becomes
        /// Key "c" and "c" stays "c". A null DirName throws NullReferenceException.
        /// </summary>
        public FileNode(string DirName)
        {
            if (DirName.EndsWith("/"))
            {
                DirName = DirName.Substring(0, DirName.Length - 1);
            }

            int slashLoc = DirName.LastIndexOf("/");
            if (slashLoc >= 0)
            {
                DirName = DirName.Substring(slashLoc + 1);
            }

            ETag = "";
            Key = DirName;
            DateTime dateNow = DateTime.Now;
            // The "R" format writes the value as GMT but does not convert it, so the local time
            // must be made universal first or the text would be off by the local offset.
            dateNow = dateNow.ToUniversalTime();
            LastModified = dateNow.ToString("R");
            Size = 0;
            IsFolder = true;
        }

        /// <summary>
        /// Copies only some members; others such as Perm, Attribute and AccessControl keep their
        /// initializers. OrigKey gets the source Key before any suffix is stripped, and Key is then
        /// decoded in two steps: '^' first, then '@'. A null source or a null source Key throws.
        /// </summary>
        public FileNode(FileNode Node)
        {
            IsFolder = Node.IsFolder;
            Key = Node.Key;
            LastModified = Node.LastModified;
            ETag = Node.ETag;
            Context = Node.Context;
            Version = Node.Version;
            Size = Node.Size;
            OrigKey = Node.Key;
            this.SupportFolderTimeStamp = Node.SupportFolderTimeStamp;

            // The last '^' marks an updater Guid. For "doc.txt@m#12^g", the text "g" is parsed as
            // a Guid and Key becomes "doc.txt@m#12". If parsing fails, the Guid stays Empty but
            // the suffix is still removed.
            int lguidLoc = Key.LastIndexOf('^');
            if (lguidLoc != -1)
            {
                try
                {
                    string LastUpdaterGuidStr = Key.Substring(lguidLoc + 1);
                    this._LastUpdaterGuid = new Guid(LastUpdaterGuidStr);
                }
                catch (Exception)
                {
                }
                Key = Key.Substring(0, lguidLoc);
            }

            // Folders keep any '@' in their names; only file keys are split at the last '@'.
            if (!IsFolder)
            {
                int atLoc = Key.LastIndexOf("@");
                if (atLoc != -1)
                {
                    // The suffix keeps its '@'. With "@d#5", the character after '@' becomes
                    // LastOp 'd'; a bare "@x" has only two characters, so LastOp falls back to
                    // 'm'.
                    string tempEDTTag = Key.Substring(atLoc);

                    char[] chArr = tempEDTTag.ToCharArray();
                    if (chArr.Length > 2)
                        LastOp = chArr[1];
                    else
                        LastOp = 'm';
                    Key = Key.Substring(0, atLoc);

                    // Without a '#', Version and EDTTag keep their defaults, and the return ends
                    // the constructor.
                    int intLoc = tempEDTTag.IndexOf('#');
                    if (intLoc == -1)
                        return;

                    // EDTTag keeps only the text after '#', so "@u#17" gives EDTTag "17" and
                    // Version 17. Text that does not parse leaves Version 0 but still sets EDTTag.
                    tempEDTTag = tempEDTTag.Substring(intLoc + 1);
                    Int64 tempVersion = 0;

                    try
                    {
                        tempVersion = Int64.Parse(tempEDTTag);
                    }
                    catch (Exception)
                    {
                    }

                    // Values above Int32.MaxValue wrap to the negative 32-bit value, folded down by
                    // 4294967296, e.g. 4294967294 becomes -2 and 4294967295 becomes -1.
                    if (tempVersion > Int32.MaxValue)
                    {
                        tempVersion = tempVersion - 4294967296;
                    }
                    Version = tempVersion;

                    EDTTagField = tempEDTTag;
                }

            }

        }

        /// <summary>
        /// Each key is optional, and a value of the wrong type is caught and ignored, leaving the
        /// earlier value in place. Numbers must arrive as boxed Int64 and are narrowed where the
        /// property is smaller.
        /// </summary>
        public void FromJson(Dictionary<String, Object> JsonObj)
        {
             string jsonKey = "IsFolder";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.IsFolder = (bool)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "Key";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.Key = (string)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "LastModified";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.LastModified = (string)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "ETag";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.ETag = (string)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "Size";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.Size = (Int64)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "IconClass";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.IconClass = (string)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "Context";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.Context = (string)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }
            jsonKey = "Version";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.Version = (Int64)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "LastOp";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    // Only the first character is used, so "delete" gives 'd'. An empty string
                    // throws, is caught, and leaves LastOp unchanged.
                    this.LastOp = ((string)JsonObj[jsonKey]).ToCharArray()[0];
                }
                catch (Exception) { }
            }

            jsonKey = "OrigKey";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.OrigKey = (string)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "Attribute";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    // Keeps the low 32 bits of the Int64 in the default unchecked context.
                    this.Attribute = (int)(Int64)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "SPID";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.SPID = (string)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "SPVendorData";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.SPVendorData = (string)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }


            jsonKey = "EDTTag";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.EDTTag = (string)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "AccessControl";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.AccessControl = (int)(Int64)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "Perm";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.Perm = (uint)(Int64)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "VersionCount";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.VersionCount = (Int64)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "LastUpdaterGuid";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    // The string must be in a format the Guid constructor accepts; otherwise the
                    // exception is caught and the previous Guid remains.
                    this.LastUpdaterGuid = new Guid((string)JsonObj[jsonKey]);
                }
                catch (Exception) { }
            }

            jsonKey = "LastUpdateUserName";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.LastUpdateUserName = (string)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }
            jsonKey = "ItemVendorData";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.ItemVendorData = (string)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "Ext";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.Ext = (string)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

            jsonKey = "LastUpdateSec";
            if (JsonObj.ContainsKey(jsonKey))
            {
                try
                {
                    this.LastUpdateSec = (Int64)JsonObj[jsonKey];
                }
                catch (Exception) { }
            }

        }
    }
}
