/*
 * Holds seven integer settings, grouped by name into RegCode_N_*, RegCode_V_* and VIP_Price, each
 * a plain stored field. Nothing validates them, so zero or negative values are kept, and an unset
 * value reads 0.
 */
using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// Price settings
    /// </summary>
    [Serializable]
    public class SetDetailInfo
    {
        private int _regcode_n_n_price;
        public int RegCode_N_N_Price
        {
            set { _regcode_n_n_price = value; }
            get { return _regcode_n_n_price; }
        }

        /// <summary>
        /// The _T_Count and _T_Price fields are independent; changing a count leaves its price as
        /// it was.
        /// </summary>
        private int _regcode_n_t_count;
        public int RegCode_N_T_Count
        {
            set { _regcode_n_t_count = value; }
            get { return _regcode_n_t_count; }
        }

        private int _regcode_n_t_price;
        public int RegCode_N_T_Price
        {
            set { _regcode_n_t_price = value; }
            get { return _regcode_n_t_price; }
        }

        private int _regcode_v_n_price;
        public int RegCode_V_N_Price
        {
            set { _regcode_v_n_price = value; }
            get { return _regcode_v_n_price; }
        }

        private int _regcode_v_t_count;
        public int RegCode_V_T_Count
        {
            set { _regcode_v_t_count = value; }
            get { return _regcode_v_t_count; }
        }

        private int _regcode_v_t_price;
        public int RegCode_V_T_Price
        {
            set { _regcode_v_t_price = value; }
            get { return _regcode_v_t_price; }
        }

        /// <summary>
        /// VIP_Price is an int, so only whole amounts fit.
        /// </summary>
        private int _vip_price;
        public int VIP_Price
        {
            set { _vip_price = value; }
            get { return _vip_price; }
        }
    }
}
