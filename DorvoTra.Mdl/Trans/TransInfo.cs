namespace DorvoTra.Mdl.Trans
{
    /// <summary>
    /// Credentials passed along with a service request
    /// </summary>
    public class TransInfo
    {
        private string _uid;
        /// <summary>
        /// User ID
        /// </summary>
        public string uId
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private string _upwd;
        /// <summary>
        /// User password
        /// </summary>
        public string uPwd
        {
            get { return _upwd; }
            set { _upwd = value; }
        }

        /// <summary>
        /// Stored exactly as set; this class neither builds nor checks the signature.
        /// </summary>
        private string _usign;
        /// <summary>
        /// Request signature
        /// </summary>
        public string uSign
        {
            get { return _usign; }
            set { _usign = value; }
        }

        /// <summary>
        /// The output names the user only; uPwd and uSign are left out, so logging this object
        /// writes no password.
        /// </summary>
        public override string ToString()
        {
            return string.Format("uId={0}", uId);
        }
    }
}
