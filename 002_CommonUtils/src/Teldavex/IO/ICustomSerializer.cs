namespace Teldavex.IO
{
  /// <summary>
  /// An object that writes and reads itself through the simple object serializers
  /// </summary>
  public interface ICustomSerializer
  {
    bool Initialize(SimpleObjectSerializer serializer);

    bool Serialize(SimpleObjectSerializer serializer);

    bool Deserialize(SimpleObjectDeserializer deserializer);
  }
}
