/*
 * Lets FlatBuffers accessors be rebound to an offset within a ByteBuffer.
 */
using Google.FlatBuffers;

namespace FlatBuffers
{
public interface IFlatbufferObject
{
  void __init(int _i, ByteBuffer _bb);
  ByteBuffer ByteBuffer { get; }
}

}
