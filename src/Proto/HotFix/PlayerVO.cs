/*
 * Holds an int64 Id, two int32 values Lv and Exp, and a repeated int32 list LvRewardRecord as
 * fields 1 to 4, and PlayerLogin_S2C nests it. WriteTo writes the three scalars only when they are
 * nonzero, then writes the list packed. CalculateSize adds the same terms in the same order.
 * PlayerLogin_S2C depends on this match, because it writes this message's length prefix from
 * CalculateSize before calling WriteTo.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>玩家信息</summary>
  public sealed class PlayerVO : pb::IMessage
  {
    private static readonly pb::MessageParser<PlayerVO> _parser = new pb::MessageParser<PlayerVO>(() => new PlayerVO());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerVO> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private long id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int LvFieldNumber = 2;
    private int lv_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Lv {
      get { return lv_; }
      set {
        lv_ = value;
      }
    }

    public const int ExpFieldNumber = 3;
    private int exp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Exp {
      get { return exp_; }
      set {
        exp_ = value;
      }
    }

    public const int LvRewardRecordFieldNumber = 4;
    private static readonly pb::FieldCodec<int> _repeated_lvRewardRecord_codec
        = pb::FieldCodec.ForInt32(34);
    private readonly pbc::RepeatedField<int> lvRewardRecord_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> LvRewardRecord {
      get { return lvRewardRecord_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Id);
      }
      if (Lv != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Lv);
      }
      if (Exp != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Exp);
      }
      // With LvRewardRecord [1, 2, 3] this writes tag 34, length 3 and bytes 1, 2, 3, five bytes
      // in all; an empty list writes none.
      lvRewardRecord_.WriteTo(output, _repeated_lvRewardRecord_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Id);
      }
      if (Lv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lv);
      }
      if (Exp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Exp);
      }
      size += lvRewardRecord_.CalculateSize(_repeated_lvRewardRecord_codec);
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
          case 8: {
            Id = input.ReadInt64();
            break;
          }
          case 16: {
            Lv = input.ReadInt32();
            break;
          }
          case 24: {
            Exp = input.ReadInt32();
            break;
          }
          // Tag 34 reads a packed run and tag 32 (field 4, wire type 0) reads a single value. Both
          // append to the list, so merging the same bytes twice repeats every entry.
          case 34:
          case 32: {
            lvRewardRecord_.AddEntriesFrom(input, _repeated_lvRewardRecord_codec);
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
