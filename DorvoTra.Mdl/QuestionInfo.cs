using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// Question entry
    /// </summary>
    [Serializable]
    public class QuestionInfo
    {
        private int _id;
        ///<summary>
        /// ID
        ///</summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        private string _qname;
        ///<summary>
        /// Question title
        ///</summary>
        public string qname
        {
            set { _qname = value; }
            get { return _qname; }
        }

        /// <summary>
        /// A plain int with no range check.
        /// </summary>
        private int _qtype;
        ///<summary>
        /// Question type
        ///</summary>
        public int qtype
        {
            set { _qtype = value; }
            get { return _qtype; }
        }

        private string _qdes;
        ///<summary>
        /// Question text
        ///</summary>
        public string qdes
        {
            set { _qdes = value; }
            get { return _qdes; }
        }

        /// <summary>
        /// uid is a string, in line with UserInfo.uId.
        /// </summary>
        private string _uid;
        ///<summary>
        /// Asking user ID
        ///</summary>
        public string uid
        {
            set { _uid = value; }
            get { return _uid; }
        }

        /// <summary>
        /// Unset time reads as DateTime.MinValue.
        /// </summary>
        private DateTime _qtime;
        ///<summary>
        /// Time asked
        ///</summary>
        public DateTime qtime
        {
            set { _qtime = value; }
            get { return _qtime; }
        }

        /// <summary>
        /// A plain int; the meaning of each value is kept outside this class.
        /// </summary>
        private int _state;
        ///<summary>
        /// State
        ///</summary>
        public int state
        {
            set { _state = value; }
            get { return _state; }
        }
    }
}
