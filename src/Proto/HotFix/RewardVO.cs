/*
 * Describes one reward as four int fields and two flags, and converts it to and from protobuf
 * bytes. WriteTo emits only non-zero ints and true flags. CalculateSize sums exactly the same
 * fields, so the two always agree. MergeFrom overwrites each field whose tag appears and skips any
 * other tag. Fields absent from the input keep their present values, so reusing an instance can
 * carry over old data.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 奖励
  /// </summary>
  public sealed class RewardVO : pb::IMessage {
    /// <summary>
    /// Shared parser; the lambda supplies a new empty RewardVO for each parse.
    /// </summary>
    private static readonly pb::MessageParser<RewardVO> _parser = new pb::MessageParser<RewardVO>(() => new RewardVO());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RewardVO> Parser { get { return _parser; } }

    public const int TypeFieldNumber = 1;
    private int type_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public const int SnFieldNumber = 2;
    private int sn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sn {
      get { return sn_; }
      set {
        sn_ = value;
      }
    }

    public const int NumFieldNumber = 3;
    private int num_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Num {
      get { return num_; }
      set {
        num_ = value;
      }
    }

    public const int LvFieldNumber = 4;
    private int lv_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Lv {
      get { return lv_; }
      set {
        lv_ = value;
      }
    }

    public const int IsHighFieldNumber = 5;
    private bool isHigh_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsHigh {
      get { return isHigh_; }
      set {
        isHigh_ = value;
      }
    }

    public const int IsNewFieldNumber = 6;
    private bool isNew_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsNew {
      get { return isNew_; }
      set {
        isNew_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != 0) {
        // Fields go out in number order; tags 8, 16, 24, 32, 40 and 48 are fields 1 to 6, each
        // (number << 3) with varint wire type 0.
        output.WriteRawTag(8);
        output.WriteInt32(Type);
      }
      if (Sn != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Sn);
      }
      if (Num != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Num);
      }
      if (Lv != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Lv);
      }
      // Flags are written only when true, so false and absent look the same to a reader.
      if (IsHigh != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsHigh);
      }
      if (IsNew != false) {
        output.WriteRawTag(48);
        output.WriteBool(IsNew);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        // Worked example with Type 1, Sn 1001, Num 5 and IsNew true: 2 + (1 + 2) + 2 + 2 = 9
        // bytes, since 1001 needs a two-byte varint.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (Sn != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
      }
      if (Num != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Num);
      }
      if (Lv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lv);
      }
      if (IsHigh != false) {
        // A true flag costs one tag byte plus one value byte.
        size += 1 + 1;
      }
      if (IsNew != false) {
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are consumed without being stored.
            input.SkipLastField();
            break;
          case 8: {
            Type = input.ReadInt32();
            break;
          }
          case 16: {
            Sn = input.ReadInt32();
            break;
          }
          case 24: {
            Num = input.ReadInt32();
            break;
          }
          case 32: {
            Lv = input.ReadInt32();
            break;
          }
          case 40: {
            IsHigh = input.ReadBool();
            break;
          }
          case 48: {
            IsNew = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
