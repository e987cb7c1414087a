/*
 * Holds one int32, NOpenBagCount, and moves it to and from the protobuf wire format as field 1.
 * WriteTo and CalculateSize must agree byte for byte, because a caller that sizes the message
 * first expects WriteTo to produce exactly the bytes CalculateSize counted. MergeFrom reads tags
 * until the input runs out and keeps the last value it sees for the field.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>初始化开宝箱次数</summary>
  public sealed class OpenBagInit_S2C : pb::IMessage
  {
    private static readonly pb::MessageParser<OpenBagInit_S2C> _parser = new pb::MessageParser<OpenBagInit_S2C>(() => new OpenBagInit_S2C());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OpenBagInit_S2C> Parser { get { return _parser; } }

    public const int NOpenBagCountFieldNumber = 1;
    private int nOpenBagCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NOpenBagCount {
      get { return nOpenBagCount_; }
      set {
        nOpenBagCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Proto3 leaves a zero out, so a count of 0 writes nothing and reads back as the default 0.
      if (NOpenBagCount != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NOpenBagCount);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (NOpenBagCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NOpenBagCount);
      }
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
          // Tag 8 is field 1 shifted left by three with wire type 0 (varint): 1 << 3 | 0 = 8; any
          // other tag is skipped.
          case 8: {
            NOpenBagCount = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
