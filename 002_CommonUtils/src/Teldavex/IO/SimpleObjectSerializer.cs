/*
 * Wraps a stream in a BinaryWriter that ICustomSerializer implementations write through Writer.
 */
using System.IO;

namespace Teldavex.IO
{
  public class SimpleObjectSerializer
  {
    BinaryWriter writer;

    public SimpleObjectSerializer(Stream stream)
    {
      writer = new BinaryWriter(stream);
    }

    public BinaryWriter Writer => writer;
  }
}
