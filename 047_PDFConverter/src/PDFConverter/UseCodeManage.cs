/*
 * Validates numeric activation codes against today's date and reports how many days each grants.
 * The wrapper dispatches by length: six-digit codes go to the date check, while eight-digit codes
 * add a leading check digit and a years digit, then reuse the date check on their last six digits.
 */
using System;
using System.Management;
using Common;

namespace PDFConverter
{
    public class UseCodeManage
    {
        //激活码可以激活的天数
        public bool CheckFreeActiveCode(string active_code,ref int days)
        {
            if (active_code.Length != 6)
                return false;
            
            string str_switch = active_code.Substring(0, 3);
            string str_day = active_code.Substring(3, 3);
            // Non-digit characters make int.Parse throw instead of returning false.
            int i_switch = int.Parse(str_switch);
            int i_day = int.Parse(str_day);

            DateTime dt = DateTime.Now;
            int month = dt.Month;
            int day = dt.Day;
            // Both three-digit halves must leave today's month and day as remainders modulo month
            // plus day; e.g. on 3 March the modulus is 6, so 009003 passes and grants (9+3)%20+1 =
            // 13 days, always between 1 and 20.
            int value = month + day;
            if (i_switch % value == dt.Month && i_day % value == dt.Day)
            {
                days = (i_switch + i_day) % 20+1;
                return true;
            }
            return false;
        }

        public bool CheckLongFreeActiveCode(string active_code,ref int days)
        {
            if (active_code.Length != 8)
                return false;
            string str_check_code = active_code.Substring(0, 1);
            string str_day_years = active_code.Substring(1);
            string str_free_active_code = active_code.Substring(2);
            int free_days = 0;
            if (!CheckFreeActiveCode(str_free_active_code, ref free_days))
                return false;
            // The first digit must equal the digit sum of the other seven mod 10, e.g. 1234567
            // sums to 28, giving 8; then the second digit times 365 becomes the grant.
            int check_code = culcuteCheckBit(str_day_years);
            int i_check = Convert.ToInt32(str_check_code);
            if(check_code == i_check)
            {
                string str_years = active_code.Substring(1, 1);
                int i_years = Convert.ToInt32(str_years);
                days = i_years * 365;
                return true;
            }
            else
            {
                return false;
            }
        }

        //wapper
        public bool CheckFreeActiveCodeWapper(string active_code, ref int days)
        {
            if (active_code.Length == 6)
            {
                return CheckFreeActiveCode(active_code, ref days);
            }
            else if (active_code.Length == 8)
            {
                return CheckLongFreeActiveCode(active_code, ref days);
            }
            return false;
        }

        //计算检验位
        private int culcuteCheckBit(string int_str)
        {
            int value = 0;
            for(int i=0;i<int_str.Length;i++)
            {
                string s = int_str.Substring(i,1);
                value += int.Parse(s);
            }
            value %= 10;
            return value;
        }
    }
}
