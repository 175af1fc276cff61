/*
 * Packs strings over a fixed alphabet into a compact bit stream and unpacks them again. Each
 * character is stored as its alphabet index plus one, using just enough bits for that range, least
 * significant bit first. Code zero is reserved as an end marker. Serialize leaves room for that
 * marker, and Deserialize stops when it reads it.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Teldavex.IO
{
  public class StringCompacter
  {        
    List<char> chars;
    int bits;
    StringBuilder sb;

    public StringCompacter()
    {
      chars = new List<char>();
      
      for(char c = 'A'; c < 'Z' + 1; c++)
      {
        chars.Add(c);
        chars.Add(char.ToLower(c));
      }

      chars.AddRange("`~!@#$%^&*()_+-|=\\][}{ '\";:/?.>,<0123456789");      
      CalcBits();
    }

    public StringCompacter(IEnumerable<char> chars)
    {
      this.chars = new List<char>(chars);
      CalcBits();
    }

    public StringCompacter(params char[] chars)
    {
      this.chars = new List<char>(chars);
      CalcBits();
    }

    void CalcBits()
    {
      // The count plus one leaves room for the zero marker; with a five-character alphabet,
      // log2(6) is about 2.58, so each character takes 3 bits.
      bits = (int)System.Math.Ceiling(System.Math.Log(chars.Count + 1, 2));
    }

    /// <summary>
    /// Get the alphabet as an array of chars
    /// </summary>
    /// <returns></returns>
    public char[] GetChars()
    {
      return chars.ToArray();
    }
    
    public byte[] Serialize(string s)
    {            
      BitArray bits = new BitArray(s.Length * this.bits);
      int bitPos = 0;

      foreach (char c in s)
      {
        int mask = 1;
        // IndexOf finds the first match, so a duplicated alphabet character always encodes to its
        // first position; characters not in the alphabet give -1, so pos is 0.
        int pos = chars.IndexOf(c) + 1;
        
        if (pos == 0)
          throw new System.ArgumentException();

        for(int i = 0; i < this.bits; i++)
        {
          if ((pos & mask) > 0)
            bits[bitPos] = true;

          mask = mask << 1;
          bitPos++;
        }
      }
            
      // One extra code width of zero bits is added so a full end marker fits; for "abc" over that
      // five-character alphabet this is ceil((9 + 3) / 8) = 2 bytes.
      byte[] result = new byte[(int)System.Math.Ceiling((bits.Length + this.bits) / 8.0)];
      bits.CopyTo(result, 0);

      return result;
    }

    public string Deserialize(BinaryReader b)
    {
      return Deserialize(ReadData(b));
    }

    IEnumerable<byte> ReadData(BinaryReader reader)
    {
      Stream s = reader.BaseStream;
      long max = s.Length;

      // This relies on the base stream reporting Length, and reads every remaining byte.
      while(s.Position < max)
      {
        yield return reader.ReadByte();
      }
    }

    public string Deserialize(IEnumerable<byte> data)
    {      
      if (sb == null)
        sb = new StringBuilder();
      else          
        sb.Length = 0;

      IEnumerator<byte> dataReader = data.GetEnumerator();
      // Starting above 128 forces the first pass to load a byte before testing any bit.
      int mask = 256;
      byte bitData = 0;
      
      while (true)
      {
        int arrayPos = 0;

        for (int i = 0; i < this.bits; i++)
        {
          if (mask > 128)
          {
            mask = 1;
            
            if (!dataReader.MoveNext())
              break;

            bitData = dataReader.Current;
          }
          
          if ((bitData & mask) > 0)
            arrayPos |= 1 << i;

          mask = mask << 1;          
        }
                
        // using 0 to define the end of the string
        if (arrayPos == 0)
          break;
        
        // The stored code is the index plus one, so it is decremented before the lookup.
        sb.Append(chars[--arrayPos]);
      }

      return sb.ToString();
    }
  }
}
