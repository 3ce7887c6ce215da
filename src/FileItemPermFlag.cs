namespace user
{
    /// <summary>
    /// Permission bits of a file item, one bit each.
    /// </summary>
    public class FileItemPermFlag
    {
        public const uint GLAD_PERM_READ = 0x1;
        public const uint GLAD_PERM_WRITE = 0x2;
        public const uint GLAD_PERM_DELETE = 0x4;
        public const uint GLAD_PERM_LIST = 0x8;
    }
}
