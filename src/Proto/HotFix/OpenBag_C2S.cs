/*
 * Carries one int32, Count, as protobuf field 1. WriteTo writes it, CalculateSize sizes it, and
 * MergeFrom reads it back by looping over tags until ReadTag gives 0 at the end of the input.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>开宝箱请求</summary>
  public sealed class OpenBag_C2S : pb::IMessage
  {
    private static readonly pb::MessageParser<OpenBag_C2S> _parser = new pb::MessageParser<OpenBag_C2S>(() => new OpenBag_C2S());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OpenBag_C2S> Parser { get { return _parser; } }

    public const int CountFieldNumber = 1;
    private int count_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Count != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Count);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // The size is one byte for the tag plus the varint length of the value: a Count of 5 takes 1
      // + 1 = 2 bytes, and a negative Count takes 1 + 10, since int32 varints are sign-extended to
      // 64 bits.
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped, not kept, so re-encoding a parsed message drops them.
            input.SkipLastField();
            break;
          case 8: {
            Count = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
