/*
 * Gives in-place substring operations on a StringBuilder by removing the characters outside the
 * kept range, so no new builder is created.
 */
using System.Text;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Web;

namespace ZalriRix.BusinessLogic
{
    public class AffLibrary
    {
        public AffLibrary()
        {
        }

        public static void SBSubstring(ref System.Text.StringBuilder SB, int startindex)
        {
            SB.Remove(0, startindex);
        }
        public static void SBSubstring(ref System.Text.StringBuilder SB, int startindex, int length)
        {
            // The tail is cut before the head so that startindex still points at the original
            // positions. For example, "abcdefgh" with startindex 2 and length 3 gives lastindex 5,
            // then "abcde", then "cde".
            int lastindex = startindex + length;
            SB.Remove(lastindex, SB.Length - lastindex);
            SB.Remove(0, startindex);
        }
        

    }
}
