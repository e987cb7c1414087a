/*
 * Carries a list of RewardVO messages in field 1 plus two int32 values, ItemNum (field 2) and
 * NOpenBagCount (field 3). The Rewards list is created once and exposed only through a getter, so
 * callers fill it by adding to it rather than assigning a new list. WriteTo emits the fields in
 * field order. MergeFrom appends rewards rather than replacing them, so merging into a used
 * instance keeps the old entries.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>开宝箱返回</summary>
  public sealed class OpenBag_S2C : pb::IMessage
  {
    private static readonly pb::MessageParser<OpenBag_S2C> _parser = new pb::MessageParser<OpenBag_S2C>(() => new OpenBag_S2C());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OpenBag_S2C> Parser { get { return _parser; } }

    public const int RewardsFieldNumber = 1;
    /// <summary>
    /// Each reward is written with tag 10 (field 1, wire type 2, length-delimited) and parsed
    /// through RewardVO.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.RewardVO> _repeated_rewards_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.RewardVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.RewardVO> rewards_ = new pbc::RepeatedField<global::Proto.HotFix.RewardVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.RewardVO> Rewards {
      get { return rewards_; }
    }

    public const int ItemNumFieldNumber = 2;
    private int itemNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ItemNum {
      get { return itemNum_; }
      set {
        itemNum_ = value;
      }
    }

    public const int NOpenBagCountFieldNumber = 3;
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
      // An empty list writes no bytes; each entry goes out as its own tag, length and message
      // body.
      rewards_.WriteTo(output, _repeated_rewards_codec);
      if (ItemNum != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ItemNum);
      }
      if (NOpenBagCount != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(NOpenBagCount);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += rewards_.CalculateSize(_repeated_rewards_codec);
      if (ItemNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ItemNum);
      }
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
          case 10: {
            // Parsed rewards are added to the end of the list, after any entries it already holds.
            rewards_.AddEntriesFrom(input, _repeated_rewards_codec);
            break;
          }
          case 16: {
            ItemNum = input.ReadInt32();
            break;
          }
          // Tag 24 is field 3 as a varint: 3 << 3 | 0.
          case 24: {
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
