using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(bn_banner)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class BannerInfo
    {
        /// <summary>
        /// Backing field for id; a plain int, so an instance not yet loaded reads as 0 rather than
        /// null.
        /// </summary>
        private int _id;
        ///<summary>
        /// åºå·,è¯·æ±çAPI, {ID}
        ///</summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        private string _pic;
        ///<summary>
        /// æ­è¯å¾çæä»¶åç§°
        ///</summary>
        public string pic
        {
            set { _pic = value; }
            get { return _pic; }
        }

        /// <summary>
        /// Kept as an int, unlike VerInfo.vver which is a double, so banner versions compare as
        /// whole numbers only.
        /// </summary>
        private int _ver;
        ///<summary>
        /// çæ¬å·
        ///</summary>
        public int ver
        {
            set { _ver = value; }
            get { return _ver; }
        }
    }
}
