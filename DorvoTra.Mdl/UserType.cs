namespace DorvoTra.Mdl
{
    /// <summary>
    /// User type
    /// </summary>
    public enum UserType
    {
        /// <summary>
        /// The values are not contiguous: Admin is 8, so loops or ranges over 0 to 2 leave it out.
        /// A stored uType outside these values still casts without error.
        /// </summary>
        Try = 0,
        Normal = 1,
        VIP = 2,
        Admin = 8
    }
}
