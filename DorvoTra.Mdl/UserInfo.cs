/*
 * Holds one user account as plain get/set properties: uId and uName, the password, contact fields,
 * registration data, login statistics, balance, the isExp, expLevel, expType and vipEnd fields, a
 * session string and a state. Every property except ClsSign stores and returns its field
 * unchanged, with no checks. ClsSign is computed: each read rebuilds a text from ten of the string
 * fields, so it always reflects their current values. Unset ints read 0, strings null and
 * DateTimes DateTime.MinValue.
 */
using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(pa_user)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        private string _uid;
        ///<summary>
        /// ç¨æ·ï¼ID
        ///</summary>
        public string uId
        {
            set { _uid = value; }
            get { return _uid; }
        }

        private string _uname;
        ///<summary>
        /// ç¨æ·å
        ///</summary>
        public string uName
        {
            set { _uname = value; }
            get { return _uname; }
        }

        private string _upwd;
        ///<summary>
        /// ç¨æ·å¯ç 
        ///</summary>
        public string uPwd
        {
            set { _upwd = value; }
            get { return _upwd; }
        }

        /// <summary>
        /// uType is an int; UserType in this namespace defines 0, 1, 2 and 8, but nothing here
        /// restricts uType to those values.
        /// </summary>
        private int _utype;
        ///<summary>
        /// ç¨æ·ç±»å
        ///</summary>
        public int uType
        {
            set { _utype = value; }
            get { return _utype; }
        }

        private string _email;
        ///<summary>
        /// é®ç®±
        ///</summary>
        public string email
        {
            set { _email = value; }
            get { return _email; }
        }

        private string _phone;
        ///<summary>
        /// ææºå·ç 
        ///</summary>
        public string phone
        {
            set { _phone = value; }
            get { return _phone; }
        }

        private string _qq;
        ///<summary>
        /// QQ
        ///</summary>
        public string qq
        {
            set { _qq = value; }
            get { return _qq; }
        }

        private string _blog;
        ///<summary>
        /// å®¶å°é¡µ
        ///</summary>
        public string blog
        {
            set { _blog = value; }
            get { return _blog; }
        }

        private string _sign;
        public string sign
        {
            set { _sign = value; }
            get { return _sign; }
        }

        private string _img;
        ///<summary>
        /// å¾ç
        ///</summary>
        public string img
        {
            set { _img = value; }
            get { return _img; }
        }

        private string _regcode;
        ///<summary>
        /// æ³¨åç 
        ///</summary>
        public string regCode
        {
            set { _regcode = value; }
            get { return _regcode; }
        }

        private DateTime _regtime;
        ///<summary>
        /// æ³¨åæ¶é´
        ///</summary>
        public DateTime regTime
        {
            set { _regtime = value; }
            get { return _regtime; }
        }

        /// <summary>
        /// inTime and inCount are separate fields; neither is updated when the other changes.
        /// </summary>
        private DateTime _intime;
        ///<summary>
        /// æåç»å½æ¶é´
        ///</summary>
        public DateTime inTime
        {
            set { _intime = value; }
            get { return _intime; }
        }

        private int _incount;
        ///<summary>
        /// ç»å½æ¬¡æ°
        ///</summary>
        public int inCount
        {
            set { _incount = value; }
            get { return _incount; }
        }

        private string _inip;
        ///<summary>
        /// ç»å½IP
        ///</summary>
        public string inIp
        {
            set { _inip = value; }
            get { return _inip; }
        }

        /// <summary>
        /// balance is an int, so only whole units fit, and nothing here stops it from going
        /// negative.
        /// </summary>
        private int _balance;
        ///<summary>
        /// ä½é¢
        ///</summary>
        public int balance
        {
            set { _balance = value; }
            get { return _balance; }
        }

        /// <summary>
        /// isExp is an int used like a flag; any value is stored.
        /// </summary>
        private int _isexp;
        ///<summary>
        /// ç»éªç¨æ·(0:å¦ï¼1:æ¯)
        ///</summary>
        public int isExp
        {
            set { _isexp = value; }
            get { return _isexp; }
        }

        private int _explevel;
        ///<summary>
        /// ä¼åç­çº§ï¼ç»éªç¨æ·å±æ§ï¼
        ///</summary>
        public int expLevel
        {
            set { _explevel = value; }
            get { return _explevel; }
        }

        private string _exptype;
        public string expType
        {
            set { _exptype = value; }
            get { return _exptype; }
        }

        private string _pwdcode;
        ///<summary>
        /// ï¼ï¼ï¼åèº«ç
        ///</summary>
        public string pwdCode
        {
            set { _pwdcode = value; }
            get { return _pwdcode; }
        }

        /// <summary>
        /// vipEnd reads DateTime.MinValue until set, so comparing it with the current time treats
        /// an unset end date as already passed.
        /// </summary>
        private DateTime _vipend;
        ///<summary>
        /// VIPå°ææ¥
        ///</summary>
        public DateTime vipEnd
        {
            set { _vipend = value; }
            get { return _vipend; }
        }

        private string _loginsession;
        ///<summary>
        /// ç»å½SESSION
        ///</summary>
        public string loginSession
        {
            set { _loginsession = value; }
            get { return _loginsession; }
        }

        private int _state;
        ///<summary>
        /// ç¨æ·ç¶æ
        ///</summary>
        public int state
        {
            set { _state = value; }
            get { return _state; }
        }

        /// <summary>
        /// The getter overwrites this field on every read, so a value assigned through the setter
        /// is never what ClsSign returns.
        /// </summary>
        private string _clssign;
        //<summary>
        //ç¡®è®¤ç­¾åï¼å½åå.å½åï¼.å½åpwd.å½åemail
        //.å½åphone.å½åqq.å½åblog.å½åsign. å½åimg.å½åregCode
        ///</summary>
        public string ClsSign
        {
            set { _clssign = value; }
            get
            {
                // Builds the text from ten fields in a fixed order, and a null field is formatted
                // as empty: uId "u1" and uName "n1" with the rest null gives
                // "uId=u1,uName=n1,uPwd=,email=,phone=,qq=,blog=,sign=,img=,regCode=". uPwd is
                // part of the text, while fields such as inIp or balance are left out, so changing
                // those does not change the result.
                _clssign = string.Format("uId={0},uName={1},uPwd={2},email={3},phone={4},qq={5},blog={6},sign={7},img={8},regCode={9}",
                    uId, uName, uPwd, email, phone, qq, blog, sign, img, regCode);
                // Storing before returning leaves _clssign holding the text from the most recent
                // read.
                return _clssign;
            }
        }
    }
}
