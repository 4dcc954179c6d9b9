namespace FenneLia.Utils
{
    public class Util
    {
        /// <summary>
        /// A panel reply is Constants.PREBACK, a three-digit body length, then the body. Returns
        /// the body of the complete reply at the start of str, or null while str does not start
        /// with the prefix or the body has not all arrived.
        /// </summary>
        public static string cutVal(string str)
        {
            int start = Constants.PREBACK.Length + 3;
            int len;
            if (str == null || !str.StartsWith(Constants.PREBACK) || str.Length < start
                || !int.TryParse(str.Substring(Constants.PREBACK.Length, 3), out len)
                || str.Length < start + len)
            {
                return null;
            }
            return str.Substring(start, len);
        }
    }
}
