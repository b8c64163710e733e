using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// Advertisement entry
    /// </summary>
    [Serializable]
    public class AdvInfo
    {
        /// <summary>
        /// A plain int id that reads as 0 when unset.
        /// </summary>
        private int _id;
        ///<summary>
        /// ID
        ///</summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        private string _aname;
        ///<summary>
        /// Advertisement name
        ///</summary>
        public string aname
        {
            set { _aname = value; }
            get { return _aname; }
        }

        /// <summary>
        /// Free text, stored with no length check.
        /// </summary>
        private string _adetail;
        ///<summary>
        /// Advertisement text
        ///</summary>
        public string adetail
        {
            set { _adetail = value; }
            get { return _adetail; }
        }

        /// <summary>
        /// Stored as given; no URL format check.
        /// </summary>
        private string _aurl;
        ///<summary>
        /// Advertisement link
        ///</summary>
        public string aurl
        {
            set { _aurl = value; }
            get { return _aurl; }
        }
    }
}
