/*
 * Holds a single repeated field, Vo, a list of DriftingBottleVO messages encoded as protobuf field
 * 1. WriteTo and CalculateSize delegate entirely to the list and its codec. MergeFrom appends each
 * decoded entry, and an empty list round-trips as zero bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>漂流瓶-初始化响应</summary>
  public sealed class DriftingBottleInit_S2C : pb::IMessage
  {
    private static readonly pb::MessageParser<DriftingBottleInit_S2C> _parser = new pb::MessageParser<DriftingBottleInit_S2C>(() => new DriftingBottleInit_S2C());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DriftingBottleInit_S2C> Parser { get { return _parser; } }

    public const int VoFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2. Each DriftingBottleVO is written as its own
    /// length-prefixed entry and read back through DriftingBottleVO.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.DriftingBottleVO> _repeated_vo_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.DriftingBottleVO.Parser);
    /// <summary>
    /// Readonly and allocated at construction, so Vo is never null and is filled in place.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.DriftingBottleVO> vo_ = new pbc::RepeatedField<global::Proto.HotFix.DriftingBottleVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.DriftingBottleVO> Vo {
      get { return vo_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      vo_.WriteTo(output, _repeated_vo_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += vo_.CalculateSize(_repeated_vo_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // One entry is added per tag-10 occurrence, so entries from repeated merges accumulate
            // and duplicates are kept.
            vo_.AddEntriesFrom(input, _repeated_vo_codec);
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
