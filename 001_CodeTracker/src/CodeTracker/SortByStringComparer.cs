/*
 * Orders strings so that runs of digits compare by numeric value. For example, in "360.2" against
 * "360.10", the runs "360" are equal, the dots are equal, and then "2" beats "10" because it is
 * shorter. Leading zeros are dropped before runs compare, so numbers of any length work without
 * parsing or overflow.
 */
using System.Collections.Generic;

namespace CodeTracker
{
    /// <summary>
    /// Sorts codes such as "360.2" before "360.10": runs of digits compare by their number, the rest by ordinal text.
    /// </summary>
    public class SortByStringComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            // A null string sorts before any other string.
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return -1;
            if (y == null) return 1;

            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int si = i, sj = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    string a = x.Substring(si, i - si).TrimStart('0');
                    string b = y.Substring(sj, j - sj).TrimStart('0');
                    // After trimming, a run with more digits is the larger number. Equal-length
                    // runs compare digit by digit.
                    if (a.Length != b.Length) return a.Length < b.Length ? -1 : 1;
                    int c = string.CompareOrdinal(a, b);
                    if (c != 0) return c;
                }
                else
                {
                    // Non-digit characters compare by char code, so the order is case-sensitive:
                    // 'B' sorts before 'a'.
                    if (x[i] != y[j]) return x[i] < y[j] ? -1 : 1;
                    i++;
                    j++;
                }
            }
            // When one string is a prefix of the other, the shorter sorts first, so "360" comes
            // before "360.1".
            if (i < x.Length) return 1;
            if (j < y.Length) return -1;
            // This breaks ties between strings that differ only in leading zeros. For example,
            // "07" against "7": the runs are equal, and then '0' < '7' puts "07" first, keeping
            // the order consistent.
            return string.CompareOrdinal(x, y);
        }
    }
}
