/*
 * Holds one version entry as plain properties: an id, a double version number vver, an int vtype,
 * a folder name, an int vsize, a time and a state.
 */
using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(pa_ver)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class VerInfo
    {
        private int _id;
        ///<summary>
        /// åºå·,è¯·æ±çAPI, {ID}
        ///</summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        /// <summary>
        /// vver is a double, so 1.10 and 1.1 are the same number and compare equal, and 1.9
        /// compares greater than 1.10.
        /// </summary>
        private double _vver;
        ///<summary>
        /// çæ¬å·
        ///</summary>
        public double vver
        {
            set { _vver = value; }
            get { return _vver; }
        }

        private int _vtype;
        ///<summary>
        /// æ´æ°ç±»å
        ///</summary>
        public int vtype
        {
            set { _vtype = value; }
            get { return _vtype; }
        }

        private string _vfolder;
        ///<summary>
        /// çæ¬æä»¶å¤¹åç§°
        ///</summary>
        public string vfolder
        {
            set { _vfolder = value; }
            get { return _vfolder; }
        }

        /// <summary>
        /// vsize is an int, so values stop at int.MaxValue (2147483647).
        /// </summary>
        private int _vsize;
        ///<summary>
        /// çæ¬å¤§å° KB
        ///</summary>
        public int vsize
        {
            set { _vsize = value; }
            get { return _vsize; }
        }

        /// <summary>
        /// vtime reads DateTime.MinValue until it is set.
        /// </summary>
        private DateTime _vtime;
        ///<summary>
        /// çæ¬æ¶é´
        ///</summary>
        public DateTime vtime
        {
            set { _vtime = value; }
            get { return _vtime; }
        }

        /// <summary>
        /// state is a free int; any code is stored as given.
        /// </summary>
        private int _state;
        ///<summary>
        /// çæ¬ç¶æ
        ///</summary>
        public int state
        {
            set { _state = value; }
            get { return _state; }
        }

    }
}
