/*
 * Holds one type entry: an id, a name, an int tType, a picture name, an int state and two int
 * flags, isSoft and isHard, all as plain properties that store any value.
 */
using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(pa_type)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class TypeInfo
    {
        private int _id;
        ///<summary>
        /// ????
        ///</summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        private string _tname;
        ///<summary>
        /// ????
        ///</summary>
        public string  tName
        {
            set { _tname = value; }
            get { return _tname; }
        }

        /// <summary>
        /// tType is an open int; what each code means is decided where it is read.
        /// </summary>
        private int _ttype;
        ///<summary>
        /// ??:0???????,1:????,2:??
        ///</summary>
        public int tType
        {
            set { _ttype = value; }
            get { return _ttype; }
        }

        private string _pic;
        ///<summary>
        /// ?????
        ///</summary>
        public string  pic
        {
            set { _pic = value; }
            get { return _pic; }
        }

        private int _state;
        ///<summary>
        /// ??(0+?1?2?9-1000??
        ///</summary>
        public int state
        {
            set { _state = value; }
            get { return _state; }
        }

        /// <summary>
        /// isSoft and isHard are ints rather than bools, so any number fits; code reading them as
        /// flags must decide how to treat values other than 0 and 1.
        /// </summary>
        private int _issoft;
        ///<summary>
        /// ??
        ///</summary>
        public int isSoft
        {
            set { _issoft = value; }
            get { return _issoft; }
        }

        private int _ishard;
        ///<summary>
        /// ??
        ///</summary>
        public int isHard
        {
            set { _ishard = value; }
            get { return _ishard; }
        }

    }
}
