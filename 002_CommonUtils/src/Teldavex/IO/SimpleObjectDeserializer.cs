/*
 * Wraps a stream in a BinaryReader that ICustomSerializer implementations read through Reader.
 */
using System.IO;

namespace Teldavex.IO
{
  public class SimpleObjectDeserializer
  {
    BinaryReader reader;

    public SimpleObjectDeserializer(Stream stream)
    {
      reader = new BinaryReader(stream);
    }

    public BinaryReader Reader => reader;
  }
}
