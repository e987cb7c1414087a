/*
 * Uses the same single-field layout as the request message: one int32, Sn, as protobuf field 1,
 * with Parser creating a new instance per parse and MergeFrom filling it from the stream. An
 * instance with Sn of 0 writes nothing, so an empty payload parses to Sn == 0.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>领通关礼包回应</summary>
  public sealed class ChuangGuanGetReward_S2C : pb::IMessage
  {
    private static readonly pb::MessageParser<ChuangGuanGetReward_S2C> _parser = new pb::MessageParser<ChuangGuanGetReward_S2C>(() => new ChuangGuanGetReward_S2C());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChuangGuanGetReward_S2C> Parser { get { return _parser; } }

    public const int SnFieldNumber = 1;
    private int sn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sn {
      get { return sn_; }
      set {
        sn_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Field 1 with the varint wire type, hence tag 8.
      if (Sn != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Sn);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Sn != 0) {
        // Sn = 200 needs a 2-byte varint, so CalculateSize returns 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of input; if field 1 is repeated, Sn ends up
      // holding the last value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Sn = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
