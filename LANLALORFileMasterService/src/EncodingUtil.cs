/*
 * Guesses the text encoding of a byte array from byte patterns and returns an Encoding, or null
 * when no guess is made. A first pass counts control-range bytes. Any such byte ends the search,
 * giving Encoding.Unicode only if a zero byte followed an ASCII-range byte. Otherwise escape
 * sequences are checked next and return on the first match. Only then are separate Shift_JIS, EUC
 * and UTF-8 tallies built, and the strictly largest one decides.
 */
using System.Text;

namespace LANLALOR.FileMasterService
{
    public class EncodingUtil
    {
        /// <summary>
        /// Private so the class is used only through its static method.
        /// </summary>
        private EncodingUtil()
        {
        }

        /// <summary>
        /// A null array throws at byts.Length. An empty array skips every loop, leaves all tallies
        /// at zero, and returns null.
        /// </summary>
        public static Encoding GetCode(byte[] byts)
        {
            int len = byts.Length;
            int limit = 0;
            int unicodeCandidate = 0;
            int sjisCandidate = 0;
            int eucCandidate = 0;
            int utf8Candidate = 0;

            for (int i = 0; i < len; i++)
            {
                if (byts[i] <= 0x06 || byts[i] == 0x7F || byts[i] == 0xFF)
                {
                    //'binary'
                    limit++;
                    // Only a zero byte that is neither first nor last and follows a byte ≤ 0x7F
                    // counts. For example, 41 00 42 counts at index 1, but a leading 00 never
                    // does.
                    if (len - 1 > i && i > 0 && byts[i] == 0x00 && byts[i - 1] <= 0x7F)
                    {
                        //smells like raw unicode
                        unicodeCandidate++;
                    }
                }
            }

            // Any binary byte ends detection here, so the escape and tally scans never see such
            // data.
            if (limit > 0)
            {
                if (unicodeCandidate > 0)
                {
                    return Encoding.Unicode;
                }
                return null;
            }

            for (int i = 0; i < len - 1; i++)
            {
                byte c = byts[i];
                byte c2 = byts[i + 1];

                if (c == 0x1B) // jis/kybrd
                {
                    // An escape byte followed by a byte ≥ 0x80 returns ASCII before any of the
                    // sequence checks below are tried.
                    if (c2 >= 0x80)
                    {
                        return Encoding.ASCII;
                    }
                    // Each len - k > i test keeps byts[i + k] inside the array. For example, with
                    // len 3 and i 0, 1 > 0 allows reading index 2.
                    if (len - 2 > i && c2 == 0x24 && byts[i + 2] == 0x40)
                    {
                        return Encoding.GetEncoding(50220);
                    }
                    if (len - 2 > i && c2 == 0x24 && byts[i + 2] == 0x42)
                    {
                        return Encoding.GetEncoding(50220);
                    }
                    if (len - 5 > i && c2 == 0x26 && byts[i + 2] == 0x40 && byts[i + 3] == 0x1B && byts[i + 4] == 0x24 && byts[i + 5] == 0x42)
                    {
                        return Encoding.GetEncoding(50220);
                    }
                    if (len - 3 > i && c2 == 0x24 && byts[i + 2] == 0x28 && byts[i + 3] == 0x44)
                    {
                        return Encoding.GetEncoding(50220);
                    }
                    if (len - 2 > i && c2 == 0x28)
                    {
                        if (byts[i + 2] == 0x42 || byts[i + 2] == 0x4A)
                        {
                            return Encoding.GetEncoding(50220);
                        }
                    }
                    if (len - 2 > i && c2 == 0x28 && byts[i + 2] == 0x49)
                    {
                        return Encoding.GetEncoding(50220);
                    }
                }
            }

            // sjisチェック
            for (int i = 0; i < len - 1; i++)
            {
                byte c = byts[i];
                byte c2 = byts[i + 1];

                if ((c >= 0x81 && c <= 0x9F) || (c >= 0xE0 && c <= 0xFC))
                {
                    if ((c2 >= 0x40 && c2 <= 0x7E) || (c2 >= 0x80 && c2 <= 0xFC))
                    {
                        sjisCandidate += 2;
                        // Together with the loop's own increment, this skips the trail byte, so
                        // the tally counts bytes covered. For example, 82 A0 adds 2 and the next
                        // check starts at index 2.
                        i++;
                    }
                }
            }

            // eucチェック
            for (int i = 0; i < len - 1; i++)
            {
                byte c = byts[i];
                byte c2 = byts[i + 1];

                if ((c >= 0xA1 && c <= 0xFE && c2 >= 0xA1 && c2 <= 0xFE) || (c == 0x8E && c2 >= 0xA1 && c2 <= 0xDF))
                    //SS2
                {
                    eucCandidate += 2;
                    i++;
                }
                else if (len - 2 > i && c == 0x8F && c2 >= 0xA1 && c2 <= 0xFE && byts[i + 2] >= 0xA1 && byts[i + 2] <= 0xFE) //SS3 
                {
                    eucCandidate += 3;
                    i += 2;
                }
            }

            // utf8チェック
            for (int i = 0; i < len - 1; i++)
            {
                byte c = byts[i];
                byte c2 = byts[i + 1];

                if (c >= 0xC0 && c <= 0xDF && c2 >= 0x80 && c2 <= 0xBF)
                {
                    utf8Candidate += 2;
                    i++;
                }
                else if (len - 2 > i && c >= 0xE0 && c <= 0xEF && c2 >= 0x80 && c2 <= 0xBF && byts[i + 2] >= 0x80 && byts[i + 2] <= 0xBF)
                {
                    utf8Candidate += 3;
                    i += 2;
                }
            }
            // 決定
            if (eucCandidate > sjisCandidate && eucCandidate > utf8Candidate)
            {
                return Encoding.GetEncoding(51932);
            }
            if (sjisCandidate > eucCandidate && sjisCandidate > utf8Candidate)
            {
                return Encoding.GetEncoding(932);
            }
            if (utf8Candidate > eucCandidate && utf8Candidate > sjisCandidate)
            {
                return Encoding.UTF8;
            }
            return null;
        }
    }
}
