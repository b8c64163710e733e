using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// Tool entry
    /// </summary>
    [Serializable]
    public class ToolsInfo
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

        private string _dname;
        ///<summary>
        /// Tool name
        ///</summary>
        public string dname
        {
            set { _dname = value; }
            get { return _dname; }
        }

        /// <summary>
        /// parid refers to another row by id; nothing here checks that it exists.
        /// </summary>
        private int _parid;
        ///<summary>
        /// Parent ID
        ///</summary>
        public int parid
        {
            set { _parid = value; }
            get { return _parid; }
        }

        private string _url;
        ///<summary>
        /// Download address
        ///</summary>
        public string url
        {
            set { _url = value; }
            get { return _url; }
        }

        /// <summary>
        /// Holds a name string only; nothing here runs it or checks the path.
        /// </summary>
        private string _exe;
        ///<summary>
        /// Executable name
        ///</summary>
        public string exe
        {
            set { _exe = value; }
            get { return _exe; }
        }

        /// <summary>
        /// Unset time reads as DateTime.MinValue.
        /// </summary>
        private DateTime _optime;
        ///<summary>
        /// Operation time
        ///</summary>
        public DateTime opTime
        {
            set { _optime = value; }
            get { return _optime; }
        }

        /// <summary>
        /// A plain int with no range check.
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

        /// <summary>
        /// A display field filled from a joined row; null unless the query that loads it sets it.
        /// </summary>
        private string _parname;
        ///<summary>
        /// Parent name
        ///</summary>
        public string parName
        {
            set { _parname = value; }
            get { return _parname; }
        }
    }
}
