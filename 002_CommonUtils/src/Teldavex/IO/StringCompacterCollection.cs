using System;
using System.Collections.Generic;
using System.IO;

namespace Teldavex.IO
{
  public class StringCompacterCollection : ICustomSerializer
  {
    List<string> list = new List<string>();
    StringCompacter compacter;

    public int Count => list.Count;

    /// <summary>
    /// Adds a string to the collection, if the string already exists it is not added and the index of the existing string is returned
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public int Add(string s)
    {
      // A duplicate returns the existing index, so indices stay stable. The lookup is linear in
      // Count.
      int found = list.IndexOf(s);

      if (found == -1)
        list.Add(s);
      else
        return found;

      // A new string may bring characters the cached alphabet lacks, so the compacter is dropped
      // and rebuilt on the next Serialize.
      compacter = null;
      return list.Count - 1;
    }

    public string this[int index]
    {
      get
      {
        return list[index];
      }
    }

    public bool Serialize(SimpleObjectSerializer serializer)
    {
      BinaryWriter bw = serializer.Writer;

      // write number of strings stored
      int count = this.Count;
      bw.Write(count);

      // empty array; we're done
      if (this.Count == 0)
        return true;

      // Create a compacter for this set of strings
      if (compacter == null)
      {
        List<char> chars = new List<char>();
        
        // The alphabet keeps first-seen order and is written out, so the reader builds the same
        // compacter.
        foreach (string s in list)
          foreach (char c in s)
            if (!chars.Contains(c))
              chars.Add(c);
        
        compacter = new StringCompacter(chars);
      }

      // Write the alphabet used by the string
      serializer.Writer.Write(new string(compacter.GetChars()));

      // write each compact string sequentially
      foreach (string s in list)
      {
        serializer.Writer.Write(compacter.Serialize(s));
      }

      return true;
    }

    bool ICustomSerializer.Initialize(SimpleObjectSerializer s)
    {
      return true;
    }

    public bool SerializationHandled { get { return true; } }

    internal void ReadEntries(BinaryReader r)
    {
      list.Clear();
      compacter = null;

      // Read number of strings
      int count = r.ReadInt32();

      // This matches Serialize, which writes only the count for an empty collection, so nothing
      // follows it to read.
      if (count <= 0)
        return;

      // Read the alphabet used by the strings
      string chars = r.ReadString();
      compacter = new StringCompacter(chars);

      for (int i = 0; i < count; i++)
      {
        list.Add(compacter.Deserialize(r));
      }
    }

    public bool Deserialize(SimpleObjectDeserializer deserializer)
    {
      ReadEntries(deserializer.Reader);
      return true;
    }
  }
}
