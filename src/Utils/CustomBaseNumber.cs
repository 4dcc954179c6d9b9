/*
 * Converts between an int and its text in a base equal to the length of the digit string passed to
 * the constructor, where each character's index in that string is its digit value; DecBase holds
 * the number and CustomBase reads or writes its text.
 */
using System;

namespace FenneLia.Utils
{
    class CustomBaseNumber{
        public int DecBase { get; set; }
        private string _chars;
        public CustomBaseNumber( string chars ){
            this._chars = chars;
        }
        public string CustomBase{
            get{
                string result = "";
                int i,dBase = this.DecBase;
                // Zero needs its own case because the loop would emit nothing, while a negative
                // value skips the loop and gives ""; with the digits "0123456789ABCDEF", 255 gives
                // "FF".
                if(dBase == 0)
                    return new String(new char[]{_chars[0]});
                while (dBase > 0)
                {
                    i = dBase % _chars.Length;
                    result = _chars[i] + result;
                    dBase /= _chars.Length;
                }
                return result;
            }
            set{
                int result = 0;
                Func<char, int> charIdxFunc = (char x) => {
                    for (int y = 0; y < _chars.Length; y++)
                        if (x == _chars[y]) return y;
                    return 0;
                };
                for (int i = 0; i < value.Length; i++)
                {
                    result += Convert.ToInt32(Math.Pow(_chars.Length, value.Length - i - 1)
                                                 * charIdxFunc(value[i]));
                }
                DecBase = result;
            }
        }
    }
}
